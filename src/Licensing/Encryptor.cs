namespace POS.Licensing
{
    public enum AlgorithmKeyType
    {
        MD5,
        SHA1,
        SHA256,
        SHA384,
        SHA512
    }

    public enum TransformType
    {
        Encrypt,
        Decrypt
    }

    /// <summary>
    /// Base of the symmetric algorithms: the key and IV are derived from the secret key when the
    /// object is made.
    /// </summary>
    public abstract class Encryptor
    {
        protected Encryptor(string secretKey, AlgorithmKeyType algType)
        {
            GenerateKey(secretKey, algType);
        }

        public abstract void GenerateKey(string secretKey, AlgorithmKeyType type);

        public abstract byte[] Transform(byte[] data, TransformType type);
    }
}
