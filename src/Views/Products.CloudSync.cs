/*
 * Pulls the cloud product catalogue into the local product store for the premises of the signed-in
 * employee. OnlineProducts disables the dashboard and shows a progress icon, loads the premises
 * and its cloud profile, and gets an OAuth token with the password grant. It then fetches the
 * first product page and reads its meta total to work out how many pages follow. Each page goes to
 * DownloadCloudProducts, and the Added and Updated counts are summed into one dialog. The finally
 * block restores the dashboard and icons however the sync ends.
 */
using FoxLearn.License;
using POS.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using CompanyProfile = POS.Model.Premise;
using CloudProfile = POS.Model.GCloud;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for Products.xaml
    /// </summary>
    public partial class Products : UserControl
    {
        private async Task OnlineProducts()
        {
            // The host is cast to DashboardWindow, whose mainGrid stays disabled for the whole
            // sync so the user cannot start other actions meanwhile.
            var window = Window.GetWindow(this) as DashboardWindow;
            window.mainGrid.IsEnabled = false;
            cloudSyncIco.Visibility = Visibility.Collapsed;
            cloudSyncIcoPI.Visibility = Visibility.Visible;

            // There is no catch: an exception still re-enables the UI through finally and then
            // reaches the awaiting caller.
            try
            {
            dynamic services = null;
            CompanyProfile companyProfile = null;
            await Task.Run(() =>
            {
                // Chain: EmployeeId from the application properties, then that contact's
                // PremisesId, then the premises record. It runs on the thread pool so the database
                // calls do not block the UI thread.
                companyProfile = new PremisesM().SelectSingleRecord(Convert.ToInt32(new ContactsM().SelectSingleContact(Convert.ToInt32(Application.Current.Properties["EmployeeId"])).PremisesId));
            });
            if (companyProfile.isCloudEnabled)
            {
                CloudProfile CloudProfile = null;
                await Task.Run(() =>
                {
                    CloudProfile = new GCloudsM().SelectSingleRecord(Convert.ToInt32(companyProfile.CloudId));

                });
                // Password-grant form for the token endpoint, filled from the cloud profile's
                // client id, key, user name and password, with an empty scope.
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
                    // A null or empty token is treated as a failed login and leads to the profile
                    // or connection error dialog below.
                    token = co.getToken(jsonObject, "/oauth/token", null, CloudProfile);
                });
                if (!string.IsNullOrEmpty(token))
                {
                    // The first request has no page parameter; its data is stored as page 1, which
                    // is why the loop below starts at 2.
                    dynamic productPage = await co.CloudHttpGetReq("/connector/api/product", token, CloudProfile);
                    if (checkDataExists(co, productPage))
                    {
                        // meta.total is the product count over all pages, with pages taken as 10
                        // products each.
                        decimal total = productPage["meta"]["total"];
                        // Ten or fewer products fit on the page already fetched, so no more
                        // requests are made.
                        if (total <= 10)
                        {
                            IDictionary<string, int> products = await DownloadCloudProducts(co, productPage);
                            DialogBox.ShowMDDialogBox("Message", $"{products["Added"]} new Products are added and {products["Updated"]} Products are updated", "Dashboard");
                        }
                        else
                        {
                            // Example: total 25 gives 25 / 10 = 2.5, which is raised to 3, so
                            // pages 2 and 3 are fetched after the first.
                            var cloudTotalPages = Convert.ToInt32(Math.Ceiling(total / 10));
                            IDictionary<string, int> products = await DownloadCloudProducts(co, productPage);

                            for (int i = 2; i <= cloudTotalPages; i++)
                            {
                                // An empty page shows an error dialog and adds nothing to the
                                // counts, but the loop goes on to the next page.
                                var _productPage = await co.CloudHttpGetReq($"/connector/api/product?page={i}", token, CloudProfile);
                                if (checkDataExists(co, _productPage))
                                {
                                    IDictionary<string, int> _products = await DownloadCloudProducts(co, _productPage);
                                    products["Added"] = products["Added"] + _products["Added"];
                                    products["Updated"] = products["Updated"] + _products["Updated"];
                                }
                                else
                                {
                                    DialogBox.ShowMDDialogBox("Error Message", $"Nothing Loaded from cloud products page # {i}, it\'s look like cloud products page # {i} is empty, Contact Your System Administrator", "Dashboard");
                                }
                            }
                            // Unlike the other dialogs, this call passes the owning window.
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
            }
            finally
            {
            // Runs on success, on every error dialog path and on an exception.
            window.mainGrid.IsEnabled = true;
            cloudSyncIco.Visibility = Visibility.Visible;
            cloudSyncIcoPI.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Stores one page of cloud products. A product whose SKU is not found locally is added;
        /// one found is updated only when its cloud updated_at is later than the local one. The
        /// caller pages through the cloud and sums the counts.
        /// </summary>
        private async Task<IDictionary<string, int>> DownloadCloudProducts(CloudOnlineOps co, dynamic productPage)
        {
            // Both keys start at zero because the caller reads and adds both, even for an empty
            // page.
            IDictionary<string, int> counts = new Dictionary<string, int>() { { "Added", 0 }, { "Updated", 0 } };
            await Task.Run(() =>
            {
                foreach (dynamic product in productPage["data"])
                {
                    // The field as text, or null when the cloud leaves it out or empty.
                    Func<string, string> val = k => co.doesPropertyExist(product, k) && !string.IsNullOrWhiteSpace(Convert.ToString(product[k])) ? Convert.ToString(product[k]) : null;
                    // Missing values fall back in order. A product with no sku but id 42 gets SKU
                    // "42". The stamp falls back from updated_at to created_at, then to the
                    // current time in yyyy-MM-dd HH:mm:ss.
                    string sku = val("sku") ?? val("id"), now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), stamp = val("updated_at") ?? val("created_at") ?? now;
                    Model.Product local = new ProductsM().SelectSingleRecord(0, sku);
                    // A local copy as new as the cloud one is kept. The cloud's updated_at is stored as the
                    // local one, so an unchanged product is not updated again.
                    if (local != null && !string.IsNullOrWhiteSpace(local.UpdatedAt) && !compareDates(stamp, local.UpdatedAt)) continue;
                    // ID comes from the local record, so an update targets the existing row; it is
                    // null for a new product. Category, subcategory, unit and brand ids come from
                    // helpers reading the cloud record. Fields the cloud does not send get fixed
                    // defaults: a blank, 0 or False.
                    Model.Product p = new Model.Product()
                    {
                        ID = local?.ID, CategoryId = GetCatId(product), SubCategoryId = GetSubCatId(product), UnitId = GetUnitId(product), BrandId = GetBrandId(product),
                        Type = "Good / Item", FullName = val("name"), Sku = sku, SalePrice = val("sale_price") ?? "0", PurchasePrice = val("purchase_price") ?? "0",
                        Dimensions = " ", Weight = " ", UPC = " ", MPN = " ", EAN = " ", ISBN = " ", SalePriceDesc = " ", PurchasePriceDesc = " ", TaxLabels = "", _Image = " ",
                        ReturnableProduct = "False", CookableProduct = "False", CheckPriceVar = "False", CheckProductInStock = "False", ShowSubCatCon = "False", CustomStyling = "False", CustomPicStyling = "False",
                        OpeningStock = "0", OpeningStockValue = "0", ReorderValue = "0", CustomBtnBgColor = "0", CustomBtnBrdColor = "0", CustomBtnTxtColor = "0", priceVariances = new List<PriceVariance>(),
                        _Status = "2", _Date = DateTime.Now.ToString("MM/dd/yyyy"), _Time = DateTime.Now.ToString("HH:mm:ss"), _Year = DateTime.Now.ToString("yyyy"), CreatedAt = val("created_at") ?? now, UpdatedAt = stamp
                    };
                    // A product is counted only when Insert or Update returns true; a failed save
                    // is skipped silently and left out of the totals.
                    if (local == null ? new ProductsM().Insert(p) : new ProductsM().Update(p)) counts[local == null ? "Added" : "Updated"]++;
                }
            });
            return counts;
        }
    }
}
