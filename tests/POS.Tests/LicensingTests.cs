using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using POS.Licensing;
using POS.Model;
using Xunit;

namespace POS.Tests
{
    /// <summary>
    /// The licensing encryptors (key and IV derived from a secret).
    /// </summary>
    public class LicensingTests
    {
        private static Encryptor Make(string algorithm, string secret, AlgorithmKeyType type) =>
            algorithm == "DES" ? new AlgorithmDES(secret, type)
            : algorithm == "TripleDES" ? (Encryptor)new AlgorithmTripleDES(secret, type)
            : new AlgorithmRijndael(secret, type);

        public static IEnumerable<object[]> Algorithms() =>
            from a in new[] { "DES", "TripleDES", "Rijndael" }
            from t in (AlgorithmKeyType[])Enum.GetValues(typeof(AlgorithmKeyType))
            // TripleDES from MD5 leaves the third DES key zero, a weak DES key that Mono's
            // TripleDES refuses ("known weak key"); .NET Framework's only refuses K1=K2 or K2=K3.
            where !(a == "TripleDES" && t == AlgorithmKeyType.MD5 && Type.GetType("Mono.Runtime") != null)
            select new object[] { a, t };

        [Theory]
        [MemberData(nameof(Algorithms))]
        public void EncryptedDataComesBackOnlyWithTheSameSecret(string algorithm, AlgorithmKeyType type)
        {
            byte[] data = Encoding.UTF8.GetBytes("POS|licence|2031-12-31|machine-0042");
            byte[] sealedData = Make(algorithm, "secret-key", type).Transform(data, TransformType.Encrypt);
            Assert.NotEqual(data, sealedData);
            // A fresh object with the same secret derives the same key and IV.
            Assert.Equal(data, Make(algorithm, "secret-key", type).Transform(sealedData, TransformType.Decrypt));
            byte[] wrong = null;
            var error = Record.Exception(() => wrong = Make(algorithm, "secret-kez", type).Transform(sealedData, TransformType.Decrypt));
            Assert.True(error is CryptographicException || (wrong != null && !wrong.SequenceEqual(data)));
        }

        [Theory]
        [InlineData(null)]
        [InlineData(new byte[0])]
        public void NothingToTransformGivesNull(byte[] data)
        {
            Assert.All(new[] { "DES", "TripleDES", "Rijndael" }, a => Assert.Null(Make(a, "k", AlgorithmKeyType.SHA256).Transform(data, TransformType.Encrypt)));
        }
    }

    /// <summary>
    /// DatabaseFileVerification's registry record of the last sale order number (under Mono the
    /// registry is a folder of the user's). The program's own deleteRegistry cleans up.
    /// </summary>
    [Collection("Registry")]
    public class DatabaseFileVerificationTests : IDisposable
    {
        // The program's own key path, read from DatabaseFileVerification.
        private static readonly string KeyPath = (string)typeof(DatabaseFileVerification).GetField("keyPath", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(new DatabaseFileVerification());

        public DatabaseFileVerificationTests()
        {
            // Never overwrite a record the program itself made on this machine.
            Assert.False(new DatabaseFileVerification().checkIfRegistryExist(), "a real dbverify key exists: not touching it");
        }

        public void Dispose()
        {
            if (new DatabaseFileVerification().checkIfRegistryExist()) new DatabaseFileVerification().deleteRegistry();
        }

        [Fact]
        public void UpdateRegistryStoresTheOrderNumberAndReadsItBack()
        {
            Registry.CurrentUser.CreateSubKey(KeyPath).Close();
            var dfv = new DatabaseFileVerification();
            dfv.updateRegistry("INV-000123", new POSSaleOrder());
            using (var key = Registry.CurrentUser.OpenSubKey(KeyPath))
                Assert.Equal(Base32.ToBase32String(Encoding.ASCII.GetBytes("INV-000123"), false), key.GetValue("lr"));
            Assert.Equal("INV-000123", dfv.getLastSaleOrderNumber());
        }

        [Fact]
        public void WithoutTheKeyNothingIsWritten()
        {
            var dfv = new DatabaseFileVerification();
            dfv.updateRegistry("INV-000124", null);
            Assert.False(dfv.checkIfRegistryExist());
            Assert.Equal("", dfv.getLastSaleOrderNumber());
        }
    }
}
