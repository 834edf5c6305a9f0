/*
 * Encrypts and decrypts byte arrays with Rijndael, using a 32-byte key and a 16-byte IV cut from a
 * hash of a secret string. GenerateKey fills the private Key and IV properties, and Transform
 * reads them, so GenerateKey has to run first. Each Transform call creates a new Rijndael
 * instance, runs the input through a CryptoStream into memory, and returns the bytes. It then
 * releases the instance, the transform and the stream.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace POS.Licensing
{
    public class AlgorithmRijndael : Encryptor
    {
        private byte[] Key { get; set; }
        private byte[] IV { get; set; }
        public AlgorithmRijndael(string secretKey, AlgorithmKeyType AlgType) : base(secretKey, AlgType) { }

        public override void GenerateKey(string secretKey, AlgorithmKeyType type)
        {
            // A 32-byte key selects 256-bit Rijndael, and the 16-byte IV matches the 128-bit block
            // size that Rijndael.Create uses by default.
            Key = new byte[32];
            IV = new byte[16];
            var sk = Encoding.UTF8.GetBytes(secretKey);
            // Digests shorter than 32 bytes fill only the front of the key. SHA-1 writes bytes 0
            // to 19 and MD5 writes bytes 0 to 15, and the remaining key bytes keep their initial
            // zero value.
            switch (type)
            {
                case AlgorithmKeyType.SHA1:
                    using (var sha1 = new SHA1Managed())
                    {
                        sha1.ComputeHash(sk);
                        var SHA1Hash = sha1.Hash;
                        for (var i = 0; i < 20; i++)
                        {
                            Key[i] = SHA1Hash[i];
                        }
                        // The IV runs from IV[0]=hash[16] to IV[15]=hash[1], reusing in reverse
                        // digest bytes that also sit in the key.
                        for (var i = 16; i > 0; i--)
                        {
                            IV[16 - i] = SHA1Hash[i];
                        }
                    }
                    break;
                case AlgorithmKeyType.SHA256:
                    using (var sha256 = new SHA256Managed())
                    {
                        sha256.ComputeHash(sk);
                        var SHA256Hash = sha256.Hash;
                        for (var i = 0; i < 32; i++)
                        {
                            Key[i] = SHA256Hash[i];
                        }
                        // The IV is the same reversed slice as in the SHA-1 case, hash[16] down to
                        // hash[1], and all of those bytes also appear in the 32-byte key.
                        for (var i = 16; i > 0; i--)
                        {
                            IV[16 - i] = SHA256Hash[i];
                        }
                    }
                    break;
                case AlgorithmKeyType.SHA384:
                    using (var sha384 = new SHA384Managed())
                    {
                        sha384.ComputeHash(sk);
                        var SHA384Hash = sha384.Hash;
                        for (var i = 0; i < 32; i++)
                        {
                            Key[i] = SHA384Hash[i];
                        }
                        // The key took hash[0] to hash[31], so the IV comes from the unused part
                        // of the digest, hash[47] down to hash[32].
                        for (var i = 47; i > 31; i--)
                        {
                            IV[47 - i] = SHA384Hash[i];
                        }
                    }
                    break;
                case AlgorithmKeyType.SHA512:
                    using (var sha512 = new SHA512Managed())
                    {
                        sha512.ComputeHash(sk);
                        var SHA512Hash = sha512.Hash;
                        for (var i = 0; i < 32; i++)
                        {
                            Key[i] = SHA512Hash[i];
                        }
                        // The IV is hash[63] down to hash[48], and bytes 32 to 47 of the digest go
                        // unused.
                        for (var i = 63; i > 47; i--)
                        {
                            IV[63 - i] = SHA512Hash[i];
                        }
                    }
                    break;
                case AlgorithmKeyType.MD5:
                    using (var md5 = new MD5CryptoServiceProvider())
                    {
                        md5.ComputeHash(sk);
                        var MD5Hash = md5.Hash;
                        for (var i = 0; i < 16; i++)
                        {
                            Key[i] = MD5Hash[i];
                        }
                        // The IV is the whole MD5 digest reversed, with IV[0]=hash[15] and
                        // IV[15]=hash[0], so it mirrors the 16 key bytes.
                        for (var i = 15; i >= 0; i--)
                        {
                            IV[15 - i] = MD5Hash[i];
                        }
                    }
                    break;
            }
        }

        public override byte[] Transform(byte[] data, TransformType type)
        {
            MemoryStream ms = null;
            ICryptoTransform ct = null;
            Rijndael rijn = Rijndael.Create();
            try
            {
                ms = new MemoryStream();
                rijn.Key = Key;
                rijn.IV = IV;
                // Encrypt selects the encryptor, and every other TransformType value decrypts.
                ct = type == TransformType.Encrypt ? rijn.CreateEncryptor() : rijn.CreateDecryptor();
                // Empty or null input yields null, not an empty array, and the finally block still
                // cleans up.
                if (data == null || data.Length == 0) return null;
                var cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
                cs.Write(data, 0, data.Length);
                //THIS IS THE KEY!!!!!!!!!!!! WITHOUT THIS YOU WILL GET AN EXCEPTION THROWN
                //WHEN DECRYPTING THE ENCRYPTED TEXT BECAUSE YOU WILL HAVE
                //AN INCOMPLETE BLOCK GIVEN TO THE FINAL DECRYPTION TRANSFORM
                cs.FlushFinalBlock();
                // With the default PKCS7 padding and 16-byte blocks, 10 plaintext bytes encrypt to
                // 16 bytes and 16 encrypt to 32.
                return ms.ToArray();
            }
            catch (CryptographicException ex)
            {
                // The new exception keeps only the message, so the inner exception and the
                // original stack trace are dropped.
                throw new CryptographicException(ex.Message);
            }
            finally
            {
                // This cleanup also runs after the early null return and after the rethrow above.
                rijn?.Clear();
                ct?.Dispose();
                ms.Close();
            }
        }
    }
}
