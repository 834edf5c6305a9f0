// Stand-in for FoxLearn.License, an outside vendor's licence library. It accepts no key:
// ValidKey and DisassembleKey always fail, so the program's licence check stays in force. The
// licence file is a plain file of the LicenseInfo fields, and the computer id is a hash of
// facts of this machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace FoxLearn.License
{
    public enum LicenseType { Trial, TimeLimit }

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
        /// <summary>identifier is the computer id keys are made for; as no key is accepted,
        /// it is not needed.</summary>
        public KeyManager(string identifier) { }

        /// <summary>No key is valid: always false, and productKey is left as it was.</summary>
        public bool ValidKey(ref string productKey) => false;

        /// <summary>No key can be read: always false, and keyValues is left as it was.</summary>
        public bool DisassembleKey(string productKey, ref KeyValuesClass keyValues) => false;

        /// <summary>Writes the licence fields to fileName, one "Name=value" line each.</summary>
        public bool SaveSuretyFile(string fileName, LicenseInfo licenseInfo)
        {
            if (licenseInfo == null) throw new ArgumentNullException(nameof(licenseInfo));
            File.WriteAllLines(fileName, new[]
            {
                "ProductKey=" + licenseInfo.ProductKey,
                "FullName=" + licenseInfo.FullName,
                "Day=" + licenseInfo.Day.ToString(CultureInfo.InvariantCulture),
                "Month=" + licenseInfo.Month.ToString(CultureInfo.InvariantCulture),
                "Year=" + licenseInfo.Year.ToString(CultureInfo.InvariantCulture),
            }, Encoding.UTF8);
            return true;
        }

        /// <summary>
        /// Reads a file written by SaveSuretyFile into licenseInfo. A missing file throws
        /// FileNotFoundException, as reading it would. Returns false when the file holds no
        /// product key.
        /// </summary>
        public bool LoadSuretyFile(string fileName, ref LicenseInfo licenseInfo)
        {
            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(fileName, Encoding.UTF8))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) fields[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
            }
            int Number(string name) =>
                fields.TryGetValue(name, out var s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : 0;
            licenseInfo = new LicenseInfo
            {
                ProductKey = fields.TryGetValue("ProductKey", out var key) ? key : null,
                FullName = fields.TryGetValue("FullName", out var name) ? name : null,
                Day = Number("Day"),
                Month = Number("Month"),
                Year = Number("Year"),
            };
            return !string.IsNullOrEmpty(licenseInfo.ProductKey);
        }
    }

    public static class ComputerInfo
    {
        /// <summary>
        /// A stable id of this machine: a SHA-256 hash of its name, processor count, operating
        /// system family and system folder, shown as five groups of four hex digits.
        /// </summary>
        public static string GetComputerId()
        {
            string facts = string.Join("|", Environment.MachineName, Environment.ProcessorCount,
                Environment.OSVersion.Platform, Environment.SystemDirectory);
            byte[] hash;
            using (var sha = SHA256.Create()) hash = sha.ComputeHash(Encoding.UTF8.GetBytes(facts));
            string hex = string.Concat(hash.Take(10).Select(b => b.ToString("X2")));
            return string.Join("-", Enumerable.Range(0, 5).Select(i => hex.Substring(i * 4, 4)));
        }
    }
}
