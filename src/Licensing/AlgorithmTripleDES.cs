/*
 * Encrypts and decrypts byte arrays with Triple DES, deriving a 24-byte key and an 8-byte IV from
 * a hash of a secret string. GenerateKey is the only code that sets Key and IV, and Transform
 * depends on them, so the order of calls matters. A Transform call creates its own TripleDES
 * instance and writes the data through a CryptoStream into a memory buffer. It returns that
 * buffer's contents and frees the cipher objects in every case.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace POS.Licensing
{
    public class AlgorithmTripleDES : Encryptor
    {
        private byte[] Key { get; set; }
        private byte[] IV { get; set; }
        public AlgorithmTripleDES(string secretkey,AlgorithmKeyType AlgType):base(secretkey, AlgType) { }

        public override void GenerateKey(string secretKey, AlgorithmKeyType type)
        {
            // Twenty-four bytes form a three-key Triple DES key, and the IV is 8 bytes to match
            // the cipher's 64-bit block.
            Key = new byte[24];
            IV = new byte[8];
            var sk = Encoding.UTF8.GetBytes(secretKey);
            switch (type)
            {
                case AlgorithmKeyType.SHA1:
                    using (var sha1 = new SHA1Managed())
                    {
                        sha1.ComputeHash(sk);
                        var SHA1Hash = sha1.Hash;
                        // SHA-1's 20 bytes fill key positions 0 to 19, and the last 4 key bytes
                        // stay zero.
                        for (var i = 0; i < 20; i++)
                        {
                            Key[i] = SHA1Hash[i];
                        }
                        // The IV is hash[16] down to hash[9], all of which also appear in the key.
                        for (var i = 16; i > 8; i--)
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
                        for (var i = 0; i < 24; i++)
                        {
                            Key[i] = SHA256Hash[i];
                        }
                        // The IV comes from hash[31] down to hash[24], the digest bytes left after
                        // the 24-byte key.
                        for (var i = 31; i >= 24; i--)
                        {
                            IV[31 - i] = SHA256Hash[i];
                        }
                    }
                    break;
                case AlgorithmKeyType.SHA384:
                    using (var sha384 = new SHA384Managed())
                    {
                        sha384.ComputeHash(sk);
                        var SHA384Hash = sha384.Hash;
                        for (var i = 0; i < 24; i++)
                        {
                            Key[i] = SHA384Hash[i];
                        }
                        // The IV is hash[47] down to hash[40], and digest bytes 24 to 39 are not
                        // used.
                        for (var i = 47; i > 39; i--)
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
                        for (var i = 0; i < 24; i++)
                        {
                            Key[i] = SHA512Hash[i];
                        }
                        // The IV is hash[63] down to hash[56], skipping digest bytes 24 to 55.
                        for (var i = 63; i > 55; i--)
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
                        // MD5's 16 bytes fill only the first two thirds of the key, so the last 8
                        // key bytes stay zero.
                        for (var i = 0; i < 16; i++)
                        {
                            Key[i] = MD5Hash[i];
                        }
                        // The IV is hash[15] down to hash[8], the same bytes as key positions 8 to
                        // 15 but in reverse.
                        for (var i = 15; i >= 8; i--)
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
            TripleDES desD = TripleDES.Create();
            try
            {
                ms = new MemoryStream();
                desD.Key = Key;
                desD.IV = IV;
                // Encrypt gives an encryptor, and any other TransformType value gives a decryptor.
                ct = type == TransformType.Encrypt ? desD.CreateEncryptor() : desD.CreateDecryptor();
                // Null or empty input returns null, and the finally block still disposes what was
                // created.
                if (data == null || data.Length == 0) return null;
                var cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
                cs.Write(data, 0, data.Length);
                //THIS IS THE KEY!!!!!!!!!!!! WITHOUT THIS YOU WILL GET AN EXCEPTION THROWN
                //WHEN DECRYPTING THE ENCRYPTED TEXT BECAUSE YOU WILL HAVE
                //AN INCOMPLETE BLOCK GIVEN TO THE FINAL DECRYPTION TRANSFORM
                cs.FlushFinalBlock();
                // Encrypted output is padded to whole 8-byte blocks, so 5 input bytes give 8
                // output bytes and 8 give 16.
                return ms.ToArray();
            }
            catch (CryptographicException ex)
            {
                // A new CryptographicException is thrown with the original message only, without
                // the inner exception.
                throw new CryptographicException(ex.Message);
            }
            finally
            {
                // Clear releases the key material on every exit path, before the transform and the
                // stream are released.
                desD?.Clear();
                ct?.Dispose();
                ms.Close();
            }
        }
    }
}
