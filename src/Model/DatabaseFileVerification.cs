/*
 * Keeps the number of the last new sale order, Base32-encoded, in the value lr under a
 * current-user registry key, and compares it with the newest order in the database. ReadRegistry()
 * reports whether the two match. updateRegistry logs the order as JSON, writes the new number, and
 * reads it back through the private overload. If the read-back differs, it rebuilds the key from
 * the database. createRegistry fills lr from SalesM.SelectLastNewOrder, or with an empty string
 * when there is no order.
 */
using FoxLearn.License;
using log4net;
using Microsoft.Win32;
using System;
using System.Web.Script.Serialization;

namespace POS.Model
{
    public class DatabaseFileVerification
    {
        private readonly string keyPath = @"SOFTWARE\EvvorixSolutionPOSSoftware\dbverify";
        private static readonly ILog log = LogManager.GetLogger(typeof(DatabaseFileVerification));

        public DatabaseFileVerification()
        {

        }

        /// <summary>
        /// Returns true when the key is absent or there is no last order, and false when the order
        /// number or lr is empty. Otherwise it returns true only if the decoded lr equals OrderNum
        /// exactly.
        /// </summary>
        public Boolean ReadRegistry()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (!(key is null))
                {
                    POSSaleOrder sq = new SalesM().SelectLastNewOrder();
                    String orderId = "";
                    if (sq != null)
                    {
                        orderId = sq.OrderNum;
                    }
                    else
                    {
                        key.Close();
                        return true;
                    }
                    if (!String.IsNullOrEmpty(orderId))
                    {
                        String lrnm = key.GetValue("lr").ToString();
                        if (!String.IsNullOrEmpty(lrnm))
                        {
                            // Decodes Base32 to bytes and reads them as ASCII, the reverse of the
                            // encoding in updateRegistry and createRegistry.
                            lrnm = System.Text.Encoding.ASCII.GetString(Licensing.Base32.FromBase32String(lrnm));
                                return lrnm.Equals(orderId) ? true : false;
                        }
                    }
                    key.Close();
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Runs the same comparison against a given number; updateRegistry uses it to confirm its
        /// write. An absent key counts as a match and an empty orderId as a mismatch.
        /// </summary>
        private bool ReadRegistry(String orderId)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (!(key is null))
                {
                    if (!String.IsNullOrEmpty(orderId))
                    {
                        String lrnm = key.GetValue("lr").ToString();
                        if (!String.IsNullOrEmpty(lrnm))
                        {
                            lrnm = System.Text.Encoding.ASCII.GetString(Licensing.Base32.FromBase32String(lrnm));
                            return lrnm.Equals(orderId) ? true : false;
                        }
                    }
                    key.Close();
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns the decoded lr value, or an empty string when the key is absent or lr is empty.
        /// </summary>
        public String getLastSaleOrderNumber()
        {
            String orderNum = "";
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (!(key is null))
                {
                    String lrnm = key.GetValue("lr").ToString();
                    if (!String.IsNullOrEmpty(lrnm))
                    {
                        orderNum = System.Text.Encoding.ASCII.GetString(Licensing.Base32.FromBase32String(lrnm));
                    }
                    key.Close();
                }
            }
            return orderNum;
        }

        public bool checkIfRegistryExist()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                if (!(key is null))
                {
                    return true;
                }
            }
            return false;
        }

        public void updateRegistry(String orderId, POSSaleOrder pOSSaleOrder)
        {
            try
            {
                log.Info("---------------------Order Info Starts Here---------------------------");
                log.Info(new JavaScriptSerializer().Serialize(pOSSaleOrder));
                log.Info("---------------------Order Info Ends Here-----------------------------");
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            try
            {
                using (RegistryKey skey = Registry.CurrentUser.OpenSubKey(keyPath, true))
                {
                    // Only an existing key is updated; when it is absent nothing is written, so
                    // createRegistry must have run first.
                    if (!(skey is null))
                    {
                        // An empty orderId leaves lr unchanged but still runs the read-back. That
                        // read-back returns false for an empty id, so the key is rebuilt from the
                        // database.
                        if (!string.IsNullOrEmpty(orderId))
                        {
                            String _SrKey = Licensing.Base32.ToBase32String(System.Text.Encoding.ASCII.GetBytes(orderId), false);
                            skey.SetValue("lr", _SrKey);
                        }
                        skey.Close();
                        if (!ReadRegistry(orderId))
                        {
                            // deleteRegistry removes the whole parent tree, so createRegistry then
                            // recreates the key with the current last order.
                            deleteRegistry();
                            createRegistry();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        public void createRegistry()
        {
            // CreateSubKey opens the key if it already exists, so this overwrites lr instead of
            // failing.
            RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath);
            if (!(key is null))
            {
                POSSaleOrder sq = new SalesM().SelectLastNewOrder();
                String orderId = "";
                if (sq != null)
                {
                    orderId = sq.OrderNum;
                }
                if (!String.IsNullOrEmpty(orderId))
                {
                    String _SrKey = Licensing.Base32.ToBase32String(System.Text.Encoding.ASCII.GetBytes(orderId), false);
                    key.SetValue("lr", _SrKey);
                }
                else
                    key.SetValue("lr", "");
                key.Close();
            }
        }


        public void deleteRegistry()
        {
            // Deletes the whole product subtree under SOFTWARE, including dbverify.
            // DeleteSubKeyTree throws ArgumentException if that subtree does not exist.
            using (RegistryKey skey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true))
            {
                if (!(skey is null))
                {
                    skey.DeleteSubKeyTree("EvvorixSolutionPOSSoftware");
                }
            }
        }

    }
}
