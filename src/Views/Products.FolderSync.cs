using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using POS.Model;
using Mi = MaterialDesignThemes.Wpf;
using Microsoft.CSharp.RuntimeBinder;
using System.Linq;
using System.Threading.Tasks;
using ProductsM = POS.Model.ProductsM;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for Products.xaml
    /// </summary>
    public partial class Products : UserControl
    {
        /// <summary>
        /// Runs in order on each click: load the employee's contact and premises, then the
        /// premises' cloud record, then request a token, and only then write the products table to
        /// a per-premises folder as JSON.
        /// </summary>
        public async void OnClickSync(object sender, RoutedEventArgs e)
        {
            /// show loading screen
            App.splash.ShowSplash("Please wait...", 100);

            // These are assigned inside the background task and read after the await, so each
            // later step depends on the earlier task finishing first.
            Contact c1 = null;
            Model.Premise p = null;
            await Task.Run(() =>
            {
                ContactsM c = new ContactsM();
                // The employee id is read from the application-wide Properties under "EmployeeId",
                // and the contact's PremisesId then selects the premises.
                c1 = c.SelectSingleContact(Convert.ToInt32(Application.Current.Properties["EmployeeId"]));

                PremisesM pm = new PremisesM();
                p = pm.SelectSingleRecord(Convert.ToInt32(c1.PremisesId));
            });

            // get online login details
            GCloud gc = null;
            await Task.Run(() =>
            {
                GCloudsM gcm = new GCloudsM();
                // The premises' CloudId picks the record whose credentials and paths are used
                // below.
                gc = gcm.SelectSingleRecord(Convert.ToInt32(p.CloudId));
            });

            string token = null;
            CloudOnlineOps co = new CloudOnlineOps();
            // Body of an OAuth password-grant request.
            Dictionary<string, object> jsonObject = new Dictionary<string, object>();
            jsonObject.Add("username", gc.Username);
            jsonObject.Add("password", gc.Password);
            jsonObject.Add("grant_type", "password");
            await Task.Run(() =>
            {
                token = co.getToken(jsonObject, "/oauth/token", null, gc);
            });

            // Success is judged only by the returned text lacking "error"; otherwise nothing is
            // written.
            if (!token.Contains("error"))
            {
                /// GET THE DATA TO SEND
                DataTable dt_data = (DataTable)DataTable;

                /// CREATE FOLDER
                string sourcepath = gc.ServerPath + @"\" + gc.LocalFolderName + @"\" + p.PremisesName + @"\products";
                System.IO.Directory.CreateDirectory(sourcepath);
                string path_products = sourcepath + @"\sync-products.json";
                // Example: ServerPath "S", LocalFolderName "L", premises "Main" gives
                // S\L\Main\products\sync-products-prev.json.
                string path_prevProducts = sourcepath + @"\sync-products-prev.json";
                /// delete prev file is exist
                if (File.Exists(path_prevProducts))
                {
                    // The old backup must go first because File.Move throws when the destination
                    // already exists.
                    File.Delete(path_prevProducts);
                }
                /// check and rename if exists a file
                if (File.Exists(path_products))
                {
                    // Only one earlier snapshot is kept, since the current file becomes the -prev
                    // file before the new one is written.
                    File.Move(path_products, path_prevProducts);
                }

                /// WRITE DOWN DATA IN FILE
                StreamWriter file = new StreamWriter(path_products);
                file.Write(DataOps.ToJsonString(dt_data));
                file.Close();
            }
        }
    }
}
