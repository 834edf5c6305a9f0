/*
 * Each test runs with a fresh temporary folder as the process working directory, so that
 * Activation finds or misses a Key.lic there. The constructor creates the folder and switches into
 * it, and Dispose switches back before deleting it. The working directory is process-wide, which
 * is why the class shares the "WorkingFolder" collection: xUnit does not run tests of one
 * collection in parallel.
 */
using System;
using System.IO;
using POS.Model;
using Xunit;

namespace POS.Tests
{
    /// <summary>
    /// The licence gate of LoginWindow: an unlicensed machine stays locked, with or without a
    /// Key.lic in the working folder (Activation reads "{cwd}\Key.lic").
    /// </summary>
    [Collection("WorkingFolder")]
    public class LicenceGateTests : IDisposable
    {
        private readonly string oldFolder = Directory.GetCurrentDirectory();
        /// <summary>
        /// A new GUID per test instance gives each test its own empty folder, so a key written by
        /// one test cannot reach another.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "pos-licence-" + Guid.NewGuid().ToString("N"));

        public LicenceGateTests()
        {
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(oldFolder);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void WithoutKeyFileBothChecksFail()
        {
            // With no key file both checks throw rather than return false, so the test accepts any
            // exception.
            Assert.ThrowsAny<Exception>(() => new Activation().checkActivation());
            Assert.ThrowsAny<Exception>(() => new Activation().checkCloudActivation());
        }

        [Fact]
        public void AKeyFileWithAnUnissuedKeyStaysLocked()
        {
            // The file has the key=value layout of a licence file, but the key was never issued,
            // so both checks have to return false instead of throwing.
            File.WriteAllText(Path.Combine(folder, "Key.lic"), "ProductKey=ABCDE-FGHIJ-KLMNO-PQRST\r\nFullName=POS\r\n");
            Assert.False(new Activation().checkActivation());
            Assert.False(new Activation().checkCloudActivation());
        }

        [Fact]
        public void DeleteActivationFileRemovesTheKey()
        {
            string key = Path.Combine(folder, "Key.lic");
            File.WriteAllText(key, "ProductKey=X");
            new Activation().deleteActivationFile();
            Assert.False(File.Exists(key));
        }
    }
}
