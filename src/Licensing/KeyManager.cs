// Stand-in for the licence machinery (key validation, licence file, computer id and the online
// activation service). It accepts no key and activates nothing: the licence checks stay in force.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace POS.Licensing
{
    public enum LicenseType
    {
        Trial,
        TimeLimit
    }

    public class KeyValuesClass
    {
        public LicenseType Type { get; set; }
        public DateTime Expiration { get; set; }
    }

    public class LicenseInfo
    {
        public string ProductKey { get; set; }
        public string FullName { get; set; }
        public int Day { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
    }

    public class KeyManager
    {
        public KeyManager(string identifier)
        {
        }

        /// <summary>
        /// Returns the decoded key bytes of a valid key; no key is valid here, so no bytes.
        /// </summary>
        public byte[] ValidKey(ref string productKey)
        {
            return new byte[0];
        }

        public bool DisassembleKey(string productKey, ref KeyValuesClass keyValues)
        {
            return false;
        }

        public bool SaveSuretyFile(string fileName, LicenseInfo licenseInfo)
        {
            File.WriteAllLines(fileName, new[] { licenseInfo.ProductKey, licenseInfo.FullName,
                licenseInfo.Day.ToString(), licenseInfo.Month.ToString(), licenseInfo.Year.ToString() });
            return true;
        }

        /// <summary>
        /// Throws when the file is missing.
        /// </summary>
        public bool LoadSuretyFile(string fileName, ref LicenseInfo licenseInfo)
        {
            string[] lines = File.ReadAllLines(fileName);
            licenseInfo.ProductKey = lines.Length > 0 ? lines[0] : "";
            return true;
        }
    }

    public static class ComputerInfo
    {
        public static string GetComputerId()
        {
            string facts = Environment.MachineName + "|" + Environment.ProcessorCount + "|" + Environment.OSVersion.Platform;
            using (var sha1 = SHA1.Create())
            {
                return BitConverter.ToString(sha1.ComputeHash(Encoding.UTF8.GetBytes(facts))).Replace("-", "").Substring(0, 16);
            }
        }

        public static string GetHexString(string text)
        {
            return BitConverter.ToString(Encoding.UTF8.GetBytes(text)).Replace("-", "");
        }
    }

    /// <summary>
    /// The licence activation server is not rebuilt: every request is refused.
    /// </summary>
    public class CloudLicesneActivation
    {
        public Dictionary<string, object> SubmitSoftwareId(string softwareId)
        {
            return Refusal();
        }

        public Dictionary<string, object> SubmitSoftwareProductId(object productId)
        {
            return Refusal();
        }

        private static Dictionary<string, object> Refusal()
        {
            return new Dictionary<string, object> { { "error", true }, { "message", "Activation refused." } };
        }
    }
}
