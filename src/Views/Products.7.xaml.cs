using FoxLearn.License;
using POS.Helper;
using POS.Model;
using POS.View_Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for Products.xaml
    /// </summary>
    public partial class Products : UserControl
    {
        private async Task OnlineProducts()
        {
            var window = Window.GetWindow(this) as DashboardWindow;
            // Disables the dashboard and swaps the cloud icon for a spinner while the sync runs.
            window.mainGrid.IsEnabled = false;
            cloudSyncIco.Visibility = Visibility.Collapsed;
            cloudSyncIcoPI.Visibility = Visibility.Visible;

            dynamic services = null;
            CompanyProfile companyProfile = null;
            // Reads from the database off the UI thread, so the spinner keeps turning.
            await Task.Run(() =>
            {
                companyProfile = DbOperation.GetObject<CompanyProfile>();
            });
            if (companyProfile.isCloudEnabled)
            {
                CloudProfile CloudProfile = null;
                await Task.Run(() =>
                {
                    CloudProfile = DbOperation.GetObject<CloudProfile>();

                });
                Dictionary<string, object> jsonObject = new Dictionary<string, object>()
                {
                  { "grant_type", "password" },
                  { "client_id", CloudProfile.POSID },
                  { "client_secret", CloudProfile.PosKey },
                  { "username", CloudProfile.GCUsername },
                  { "password", CloudProfile.GCPassword },
                  { "scope", "" }
                };
                CloudOnlineOps co = new CloudOnlineOps();
                // Get Token 
                string token = "";
                await Task.Run(() =>
                {
                    token = co.GetToken(jsonObject, CloudProfile);
                });
                // An empty token means login failed, and no product request is sent.
                if (!string.IsNullOrEmpty(token))
                {
                    var productPage = await co.CloudHttpGetReq("/connector/api/product", token, CloudProfile);
                    if (checkDataExists(co, productPage))
                    {
                        decimal total = productPage["meta"]["total"];
                        // Ten or fewer products fit on the first page, so no further page requests
                        // are made.
                        if (total <= 10)
                        {
                            IDictionary<string, int> products = await DownloadCloudProducts(co, productPage);
                            DialogBox.ShowMDDialogBox("Message", $"{products["Added"]} new Products are added and {products["Updated"]} Products are updated", "Dashboard");
                        }
                        else
                        {
                            // Assumes ten products per page and rounds up, so a total of 25 gives
                            // 3 pages. Decimal division keeps the remainder.
                            var cloudTotalPages = Convert.ToInt32(Math.Ceiling(total / 10));
                            IDictionary<string, int> products = await DownloadCloudProducts(co, productPage);

                            // Starts at page 2 because page 1 was already fetched and stored
                            // above.
                            for (int i = 2; i <= cloudTotalPages; i++)
                            {
                                var _productPage = await co.CloudHttpGetReq($"/connector/api/product?page={i}", token, CloudProfile);
                                // An empty page shows an error but does not stop the loop; later
                                // pages are still downloaded and counted.
                                if (checkDataExists(co, _productPage))
                                {
                                    IDictionary<string, int> _products = await DownloadCloudProducts(co, _productPage);
                                    // Adds each page's counts into the page-1 result, so the final
                                    // message covers all pages.
                                    products["Added"] = products["Added"] + _products["Added"];
                                    products["Updated"] = products["Updated"] + _products["Updated"];
                                }
                                else
                                {
                                    DialogBox.ShowMDDialogBox("Error Message", $"Nothing Loaded from cloud products page # {i}, it\'s look like cloud products page # {i} is empty, Contact Your System Administrator", "Dashboard");
                                }
                            }
                            DialogBox.ShowMDDialogBox(Window.GetWindow(this), "Message", $"{products["Added"]} new Products are added and {products["Updated"]} Products are updated", "Dashboard");
                        }
                    }
                    else
                    {
                        DialogBox.ShowMDDialogBox("Error Message", "Nothing Loaded from cloud, it\'s look like cloud is empty, Contact Your System Administrator", "Dashboard");
                    }
                }
                else
                {
                    DialogBox.ShowMDDialogBox("Error Message", "Looks like your Cloud Profile is not correct or your internet is not fine or stable, Contact Your System Administrator", "Dashboard");
                }
            }
            else
            {
                DialogBox.ShowMDDialogBox("Error Message", "You haven't enabled the cloud service or cloud profile doesn\'t exist, Contact Your System Administrator", "Dashboard");
            }
            // Every branch above ends here, so the dashboard and icon are restored whichever
            // message was shown.
            window.mainGrid.IsEnabled = true;
            cloudSyncIco.Visibility = Visibility.Visible;
            cloudSyncIcoPI.Visibility = Visibility.Collapsed;
        }
    }
}
