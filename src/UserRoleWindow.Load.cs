/*
 * Fills the role-editing window as it is built. It binds the status choices and, when given a
 * non-zero id, loads that role's stored record. From the record it copies the name, a JSON-encoded
 * permission set and the status onto the form. The permission string is deserialized into
 * UserRolePermissions and copied flag by flag onto checkboxes, grouped per area as an 'All' box
 * followed by its individual boxes. RecordID is set only when a record is found. Any exception
 * while filling is swallowed, so controls already set keep their values and the rest keep their
 * initial state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using POS.Model;
using System.Windows.Threading;
using System.Net.Http;
using System.Web.Script.Serialization;
namespace POS
{
    /// <summary>
    /// Interaction logic for UserRoleWindow.xaml
    /// </summary>
    public partial class UserRoleWindow : Window
    {
        /// <summary>
        /// Per-window counter that starts at 1; the constructor does not touch it, so every new
        /// window begins from 1.
        /// </summary>
        int alarmCounter = 1;
        /// <summary>
        /// Builds the window for one user role. An id of 0 means a new role: only the status list
        /// is filled and every checkbox keeps its initial state. Any other id is looked up and, if
        /// found, its stored values are copied onto the form.
        /// </summary>
        public UserRoleWindow(int id)
        {
            // Must run first because it creates the named controls, so every reference to
            // this.Status, this.UserRoleName and the checkboxes below would be null before it.
            InitializeComponent();
            // Applies the shared window icon through CommonUE; it only needs the window itself, so
            // it can run before any data is loaded.
            new CommonUE().ApplyImgIcon(this);
            // Creates the timer without starting or configuring it. The parameterless
            // DispatcherTimer binds to the current thread's dispatcher, which is the UI thread
            // building this window, so its Tick handlers can touch controls directly.
            this.delayforlastmessage = new DispatcherTimer();
            // Binds the status combo box to the default status list; the same list is rebuilt at
            // the end to find the stored status by DisplayText.
            this.Status.ItemsSource = new ListsForCb().StatusDefaultList();
            // A new role defaults to the first status entry. An edit overwrites this at the end of
            // the try block, and it stays at 0 if loading throws before that point.
            this.Status.SelectedIndex = 0;
            // Zero is kept for creating a role, so no lookup is made for it.
            if (id != 0)
            {
                // Loads the stored role by id through the UserRolesM model.
                var record = new UserRolesM().SelectSingleRecord(id);
                // A null record skips the whole try block, leaving the form as for a new role and
                // RecordID at its field value.
                if(record!=null)
                {
                    // Every step from here to the status selection runs inside one try. If any
                    // step throws, the steps before it keep their effect and the rest are skipped,
                    // because the catch only swallows the exception.
                    try
                    {
                        // Set before anything that can throw, so RecordID holds the id even when
                        // the permission JSON later fails to deserialize.
                        RecordID = id;
                        // The name is shown before the JSON is parsed, so it stays on screen even
                        // when parsing fails.
                        this.UserRoleName.Text = record.UserRoleName;
                        // AllUserPermissions holds the whole permission set as one JSON string,
                        // which JavaScriptSerializer maps onto UserRolePermissions properties by
                        // key name. A null or malformed string makes Deserialize throw, which ends
                        // filling here with only the id and name set. Keys absent from the JSON
                        // leave their properties at default values.
                        UserRolePermissions u = new JavaScriptSerializer().Deserialize<UserRolePermissions>(record.AllUserPermissions);

                        // From here on, each property is copied onto the checkbox of the same name
                        // with a leading underscore. WPF raises Checked or Unchecked whenever
                        // IsChecked changes, so any handler on these boxes runs during the copy,
                        // one assignment at a time, in exactly this order.
                        this._AllPermissions.IsChecked = u.AllPermissions;
                        // Each area lists its 'All' box first, then Add, View, Edit and Delete.
                        // Because the individual boxes are assigned after the 'All' box, their
                        // stored values are what remain on screen even if a handler on the 'All'
                        // box changes them.
                        this._AllPermissionsForBrands.IsChecked = u.AllPermissionsForBrands;
                        this._AddPermissionForBrand.IsChecked = u.AddPermissionForBrand;
                        this._ViewPermissionForBrand.IsChecked = u.ViewPermissionForBrand;
                        this._EditPermissionForBrand.IsChecked = u.EditPermissionForBrand;
                        this._DeletePermissionForBrand.IsChecked = u.DeletePermissionForBrand;
                        this._AllPermissionsForCurrencies.IsChecked = u.AllPermissionsForCurrencies;
                        this._AddPermissionForCurrency.IsChecked = u.AddPermissionForCurrency;
                        this._ViewPermissionForCurrency.IsChecked = u.ViewPermissionForCurrency;
                        this._EditPermissionForCurrency.IsChecked = u.EditPermissionForCurrency;
                        this._DeletePermissionForCurrency.IsChecked = u.DeletePermissionForCurrency;
                        // Control and property names differ in case here: the box is
                        // _AllPermissionsForClouds but the property is AllPermissionsForCloudS.
                        // FBRs/FBRS, PRAs/PRAS and VMSs/VMSS differ the same way, so renaming
                        // either side means matching these pairs by hand.
                        this._AllPermissionsForClouds.IsChecked = u.AllPermissionsForCloudS;
                        this._AddPermissionForCloud.IsChecked = u.AddPermissionForCloud;
                        this._ViewPermissionForCloud.IsChecked = u.ViewPermissionForCloud;
                        this._EditPermissionForCloud.IsChecked = u.EditPermissionForCloud;
                        this._DeletePermissionForCloud.IsChecked = u.DeletePermissionForCloud;
                        this._AllPermissionsForCustomers.IsChecked = u.AllPermissionsForCustomers;
                        this._AddPermissionForCustomer.IsChecked = u.AddPermissionForCustomer;
                        this._ViewPermissionForCustomer.IsChecked = u.ViewPermissionForCustomer;
                        this._EditPermissionForCustomer.IsChecked = u.EditPermissionForCustomer;
                        this._DeletePermissionForCustomer.IsChecked = u.DeletePermissionForCustomer;
                        this._AllPermissionsForEmployees.IsChecked = u.AllPermissionsForEmployees;
                        this._AddPermissionForEmployee.IsChecked = u.AddPermissionForEmployee;
                        this._ViewPermissionForEmployee.IsChecked = u.ViewPermissionForEmployee;
                        this._EditPermissionForEmployee.IsChecked = u.EditPermissionForEmployee;
                        this._DeletePermissionForEmployee.IsChecked = u.DeletePermissionForEmployee;
                        // A case-mismatched pair: _AllPermissionsForFBRs reads
                        // AllPermissionsForFBRS.
                        this._AllPermissionsForFBRs.IsChecked = u.AllPermissionsForFBRS;
                        this._AddPermissionForFBR.IsChecked = u.AddPermissionForFBR;
                        this._ViewPermissionForFBR.IsChecked = u.ViewPermissionForFBR;
                        this._EditPermissionForFBR.IsChecked = u.EditPermissionForFBR;
                        this._DeletePermissionForFBR.IsChecked = u.DeletePermissionForFBR;
                        this._AllPermissionsForManufacturers.IsChecked = u.AllPermissionsForManufacturers;
                        this._AddPermissionForManufacturer.IsChecked = u.AddPermissionForManufacturer;
                        this._ViewPermissionForManufacturer.IsChecked = u.ViewPermissionForManufacturer;
                        this._EditPermissionForManufacturer.IsChecked = u.EditPermissionForManufacturer;
                        this._DeletePermissionForManufacturer.IsChecked = u.DeletePermissionForManufacturer;
                        this._AllPermissionsForOrderType.IsChecked = u.AllPermissionsForOrderType;
                        this._AddPermissionForOrderType.IsChecked = u.AddPermissionForOrderType;
                        this._ViewPermissionForOrderType.IsChecked = u.ViewPermissionForOrderType;
                        this._EditPermissionForOrderType.IsChecked = u.EditPermissionForOrderType;
                        this._DeletePermissionForOrderType.IsChecked = u.DeletePermissionForOrderType;
                        this._AllPermissionsForPaymentMethod.IsChecked = u.AllPermissionsForPaymentMethod;
                        this._AddPermissionForPaymentMethod.IsChecked = u.AddPermissionForPaymentMethod;
                        this._ViewPermissionForPaymentMethod.IsChecked = u.ViewPermissionForPaymentMethod;
                        this._EditPermissionForPaymentMethod.IsChecked = u.EditPermissionForPaymentMethod;
                        this._DeletePermissionForPaymentMethod.IsChecked = u.DeletePermissionForPaymentMethod;
                        this._AllPermissionsForPremises.IsChecked = u.AllPermissionsForPremises;
                        this._AddPermissionForPremises.IsChecked = u.AddPermissionForPremises;
                        this._ViewPermissionForPremises.IsChecked = u.ViewPermissionForPremises;
                        this._EditPermissionForPremises.IsChecked = u.EditPermissionForPremises;
                        this._DeletePermissionForPremises.IsChecked = u.DeletePermissionForPremises;
                        // A case-mismatched pair: _AllPermissionsForPRAs reads
                        // AllPermissionsForPRAS.
                        this._AllPermissionsForPRAs.IsChecked = u.AllPermissionsForPRAS;
                        this._AddPermissionForPRA.IsChecked = u.AddPermissionForPRA;
                        this._ViewPermissionForPRA.IsChecked = u.ViewPermissionForPRA;
                        this._EditPermissionForPRA.IsChecked = u.EditPermissionForPRA;
                        this._DeletePermissionForPRA.IsChecked = u.DeletePermissionForPRA;
                        // Premises settings has a single Update box under its 'All' box, unlike
                        // the five-box areas around it.
                        this._AllPermissionsForPremisesSettings.IsChecked = u.AllPermissionsForPremisesSettings;
                        this._UpdatePermissionForPremises.IsChecked = u.UpdatePermissionForPremises;
                        this._AllPermissionsForProductCategories.IsChecked = u.AllPermissionsForProductCategories;
                        this._AddPermissionForProductCategory.IsChecked = u.AddPermissionForProductCategory;
                        this._ViewPermissionForProductCategory.IsChecked = u.ViewPermissionForProductCategory;
                        this._EditPermissionForProductCategory.IsChecked = u.EditPermissionForProductCategory;
                        this._DeletePermissionForProductCategory.IsChecked = u.DeletePermissionForProductCategory;
                        this._AllPermissionsForProductSubCategories.IsChecked = u.AllPermissionsForProductSubCategories;
                        this._AddPermissionForProductSubCategory.IsChecked = u.AddPermissionForProductSubCategory;
                        this._ViewPermissionForProductSubCategory.IsChecked = u.ViewPermissionForProductSubCategory;
                        this._EditPermissionForProductSubCategory.IsChecked = u.EditPermissionForProductSubCategory;
                        this._DeletePermissionForProductSubCategory.IsChecked = u.DeletePermissionForProductSubCategory;
                        this._AllPermissionsForProducts.IsChecked = u.AllPermissionsForProducts;
                        this._AddPermissionForProduct.IsChecked = u.AddPermissionForProduct;
                        this._ViewPermissionForProduct.IsChecked = u.ViewPermissionForProduct;
                        this._EditPermissionForProduct.IsChecked = u.EditPermissionForProduct;
                        this._DeletePermissionForProduct.IsChecked = u.DeletePermissionForProduct;
                        this._AllPermissionsForPurchaseOrders.IsChecked = u.AllPermissionsForPurchaseOrders;
                        this._AddPermissionForPurchaseOrder.IsChecked = u.AddPermissionForPurchaseOrder;
                        this._ViewPermissionForPurchaseOrder.IsChecked = u.ViewPermissionForPurchaseOrder;
                        this._EditPermissionForPurchaseOrder.IsChecked = u.EditPermissionForPurchaseOrder;
                        this._DeletePermissionForPurchaseOrder.IsChecked = u.DeletePermissionForPurchaseOrder;
                        // Stocks has only a View box under its 'All' box.
                        this._AllPermissionsForStocks.IsChecked = u.AllPermissionsForStocks;
                        this._ViewPermissionForStock.IsChecked = u.ViewPermissionForStock;
                        // The POS screen area holds two sets under one 'All' box: four sale boxes,
                        // then a screen View box and three product-search boxes for keyword, SKU
                        // and barcode.
                        this._AllPermissionsForPosScreen.IsChecked = u.AllPermissionsForPosScreen;
                        this._AddPermissionForPosSale.IsChecked = u.AddPermissionForPosSale;
                        this._ViewPermissionForPosSale.IsChecked = u.ViewPermissionForPosSale;
                        this._EditPermissionForPosSale.IsChecked = u.EditPermissionForPosSale;
                        this._DeletePermissionForPosSale.IsChecked = u.DeletePermissionForPosSale;
                        this._ViewPermissionForPosScreen.IsChecked = u.ViewPermissionForPosScreen;
                        this._ProductSearchViaKeywordPermissionForPosScreen.IsChecked = u.ProductSearchViaKeywordPermissionForPosScreen;
                        this._ProductSearchViaSkuPermissionForPosScreen.IsChecked = u.ProductSearchViaSkuPermissionForPosScreen;
                        this._ProductSearchViaBarcodePermissionForPosScreen.IsChecked = u.ProductSearchViaBarcodePermissionForPosScreen;
                        // Reports nest 'All' boxes: a top-level one, then the monthly and daily
                        // groups each with their own 'All' box, then the export group.
                        this._AllPermissionsForReports.IsChecked = u.AllPermissionsForReports;
                        // In the monthly group, an M follows ViewPermissionFor in each box name.
                        // Each report kind has an item-wise and an order-wise box, 18 boxes in
                        // all.
                        this._AllPermissionsForMonthlyReports.IsChecked = u.AllPermissionsForMonthlyReports;
                        this._ViewPermissionForMItemWiseSaleReportView.IsChecked = u.ViewPermissionForMItemWiseSaleReportView;
                        this._ViewPermissionForMOrderWiseSaleReportView.IsChecked = u.ViewPermissionForMOrderWiseSaleReportView;
                        this._ViewPermissionForMShiftItemsWiseSaleReportView.IsChecked = u.ViewPermissionForMShiftItemsWiseSaleReportView;
                        this._ViewPermissionForMShiftOrderWiseSaleReportView.IsChecked = u.ViewPermissionForMShiftOrderWiseSaleReportView;
                        this._ViewPermissionForMEmployeeItemsWiseSaleReportView.IsChecked = u.ViewPermissionForMEmployeeItemsWiseSaleReportView;
                        this._ViewPermissionForMEmployeeOrderWiseSaleReportView.IsChecked = u.ViewPermissionForMEmployeeOrderWiseSaleReportView;
                        this._ViewPermissionForMCustomerItemsWiseSaleReportView.IsChecked = u.ViewPermissionForMCustomerItemsWiseSaleReportView;
                        this._ViewPermissionForMCustomerOrderWiseSaleReportView.IsChecked = u.ViewPermissionForMCustomerOrderWiseSaleReportView;
                        this._ViewPermissionForMReturnedItemsWiseSaleReportView.IsChecked = u.ViewPermissionForMReturnedItemsWiseSaleReportView;
                        this._ViewPermissionForMReturnedOrderWiseSaleReportView.IsChecked = u.ViewPermissionForMReturnedOrderWiseSaleReportView;
                        this._ViewPermissionForMDiscountItemsWiseSaleReportView.IsChecked = u.ViewPermissionForMDiscountItemsWiseSaleReportView;
                        this._ViewPermissionForMDiscountOrderWiseSaleReportView.IsChecked = u.ViewPermissionForMDiscountOrderWiseSaleReportView;
                        this._ViewPermissionForMFreeItemsWiseSaleReportView.IsChecked = u.ViewPermissionForMFreeItemsWiseSaleReportView;
                        this._ViewPermissionForMFreeOrderWiseSaleReportView.IsChecked = u.ViewPermissionForMFreeOrderWiseSaleReportView;
                        this._ViewPermissionForMFBRItemsWiseSaleReportView.IsChecked = u.ViewPermissionForMFBRItemsWiseSaleReportView;
                        this._ViewPermissionForMFBROrderWiseSaleReportView.IsChecked = u.ViewPermissionForMFBROrderWiseSaleReportView;
                        this._ViewPermissionForMPRAItemsWiseSaleReportView.IsChecked = u.ViewPermissionForMPRAItemsWiseSaleReportView;
                        this._ViewPermissionForMPRAOrderWiseSaleReportView.IsChecked = u.ViewPermissionForMPRAOrderWiseSaleReportView;
                        // The daily group mirrors the monthly one box for box, with D in place of
                        // M: the same 18 report kinds in the same order.
                        this._AllPermissionsForDailyReports.IsChecked = u.AllPermissionsForDailyReports;
                        this._ViewPermissionForDItemWiseSaleReportView.IsChecked = u.ViewPermissionForDItemWiseSaleReportView;
                        this._ViewPermissionForDOrderWiseSaleReportView.IsChecked = u.ViewPermissionForDOrderWiseSaleReportView;
                        this._ViewPermissionForDShiftItemsWiseSaleReportView.IsChecked = u.ViewPermissionForDShiftItemsWiseSaleReportView;
                        this._ViewPermissionForDShiftOrderWiseSaleReportView.IsChecked = u.ViewPermissionForDShiftOrderWiseSaleReportView;
                        this._ViewPermissionForDEmployeeItemsWiseSaleReportView.IsChecked = u.ViewPermissionForDEmployeeItemsWiseSaleReportView;
                        this._ViewPermissionForDEmployeeOrderWiseSaleReportView.IsChecked = u.ViewPermissionForDEmployeeOrderWiseSaleReportView;
                        this._ViewPermissionForDCustomerItemsWiseSaleReportView.IsChecked = u.ViewPermissionForDCustomerItemsWiseSaleReportView;
                        this._ViewPermissionForDCustomerOrderWiseSaleReportView.IsChecked = u.ViewPermissionForDCustomerOrderWiseSaleReportView;
                        this._ViewPermissionForDReturnedItemsWiseSaleReportView.IsChecked = u.ViewPermissionForDReturnedItemsWiseSaleReportView;
                        this._ViewPermissionForDReturnedOrderWiseSaleReportView.IsChecked = u.ViewPermissionForDReturnedOrderWiseSaleReportView;
                        this._ViewPermissionForDDiscountItemsWiseSaleReportView.IsChecked = u.ViewPermissionForDDiscountItemsWiseSaleReportView;
                        this._ViewPermissionForDDiscountOrderWiseSaleReportView.IsChecked = u.ViewPermissionForDDiscountOrderWiseSaleReportView;
                        this._ViewPermissionForDFreeItemsWiseSaleReportView.IsChecked = u.ViewPermissionForDFreeItemsWiseSaleReportView;
                        this._ViewPermissionForDFreeOrderWiseSaleReportView.IsChecked = u.ViewPermissionForDFreeOrderWiseSaleReportView;
                        this._ViewPermissionForDFBRItemsWiseSaleReportView.IsChecked = u.ViewPermissionForDFBRItemsWiseSaleReportView;
                        this._ViewPermissionForDFBROrderWiseSaleReportView.IsChecked = u.ViewPermissionForDFBROrderWiseSaleReportView;
                        this._ViewPermissionForDPRAItemsWiseSaleReportView.IsChecked = u.ViewPermissionForDPRAItemsWiseSaleReportView;
                        this._ViewPermissionForDPRAOrderWiseSaleReportView.IsChecked = u.ViewPermissionForDPRAOrderWiseSaleReportView;
                        // A name mismatch: the box _AllPermissionsForReportExport reads
                        // AllPermissionsForReportExports. Its four boxes cover item-wise and
                        // order-wise sale reports, each in Excel and CSV.
                        this._AllPermissionsForReportExport.IsChecked = u.AllPermissionsForReportExports;
                        this._ExportPermissionForItemWiseExcelSaleReport.IsChecked = u.ExportPermissionForItemWiseExcelSaleReport;
                        this._ExportPermissionForOrderWiseExcelSaleReport.IsChecked = u.ExportPermissionForOrderWiseExcelSaleReport;
                        this._ExportPermissionForItemWiseCsvSaleReport.IsChecked = u.ExportPermissionForItemWiseCsvSaleReport;
                        this._ExportPermissionForOrderWiseCsvSaleReport.IsChecked = u.ExportPermissionForOrderWiseCsvSaleReport;
                        // Every area from shifts through RFCT follows the same pattern of one
                        // 'All' box plus Add, View, Edit and Delete.
                        this._AllPermissionsForShifts.IsChecked = u.AllPermissionsForShifts;
                        this._AddPermissionForShift.IsChecked = u.AddPermissionForShift;
                        this._ViewPermissionForShift.IsChecked = u.ViewPermissionForShift;
                        this._EditPermissionForShift.IsChecked = u.EditPermissionForShift;
                        this._DeletePermissionForShift.IsChecked = u.DeletePermissionForShift;
                        this._AllPermissionsForTables.IsChecked = u.AllPermissionsForTables;
                        this._AddPermissionForTable.IsChecked = u.AddPermissionForTable;
                        this._ViewPermissionForTable.IsChecked = u.ViewPermissionForTable;
                        this._EditPermissionForTable.IsChecked = u.EditPermissionForTable;
                        this._DeletePermissionForTable.IsChecked = u.DeletePermissionForTable;
                        this._AllPermissionsForTaxes.IsChecked = u.AllPermissionsForTaxes;
                        this._AddPermissionForTax.IsChecked = u.AddPermissionForTax;
                        this._ViewPermissionForTax.IsChecked = u.ViewPermissionForTax;
                        this._EditPermissionForTax.IsChecked = u.EditPermissionForTax;
                        this._DeletePermissionForTax.IsChecked = u.DeletePermissionForTax;
                        this._AllPermissionsForUnits.IsChecked = u.AllPermissionsForUnits;
                        this._AddPermissionForUnit.IsChecked = u.AddPermissionForUnit;
                        this._ViewPermissionForUnit.IsChecked = u.ViewPermissionForUnit;
                        this._EditPermissionForUnit.IsChecked = u.EditPermissionForUnit;
                        this._DeletePermissionForUnit.IsChecked = u.DeletePermissionForUnit;
                        this._AllPermissionsForVendors.IsChecked = u.AllPermissionsForVendors;
                        this._AddPermissionForVendor.IsChecked = u.AddPermissionForVendor;
                        this._ViewPermissionForVendor.IsChecked = u.ViewPermissionForVendor;
                        this._EditPermissionForVendor.IsChecked = u.EditPermissionForVendor;
                        this._DeletePermissionForVendor.IsChecked = u.DeletePermissionForVendor;
                        this._AllPermissionsForUsers.IsChecked = u.AllPermissionsForUsers;
                        this._AddPermissionForUser.IsChecked = u.AddPermissionForUser;
                        this._ViewPermissionForUser.IsChecked = u.ViewPermissionForUser;
                        this._EditPermissionForUser.IsChecked = u.EditPermissionForUser;
                        this._DeletePermissionForUser.IsChecked = u.DeletePermissionForUser;
                        this._AllPermissionsForUserRoles.IsChecked = u.AllPermissionsForUserRoles;
                        this._AddPermissionForUserRole.IsChecked = u.AddPermissionForUserRole;
                        this._ViewPermissionForUserRole.IsChecked = u.ViewPermissionForUserRole;
                        this._EditPermissionForUserRole.IsChecked = u.EditPermissionForUserRole;
                        this._DeletePermissionForUserRole.IsChecked = u.DeletePermissionForUserRole;
                        // The last case-mismatched pair, _AllPermissionsForVMSs reading
                        // AllPermissionsForVMSS; the RHCT and RFCT names below match exactly.
                        this._AllPermissionsForVMSs.IsChecked = u.AllPermissionsForVMSS;
                        this._AddPermissionForVMS.IsChecked = u.AddPermissionForVMS;
                        this._ViewPermissionForVMS.IsChecked = u.ViewPermissionForVMS;
                        this._EditPermissionForVMS.IsChecked = u.EditPermissionForVMS;
                        this._DeletePermissionForVMS.IsChecked = u.DeletePermissionForVMS;
                        this._AllPermissionsForRHCT.IsChecked = u.AllPermissionsForRHCT;
                        this._AddPermissionForRHCT.IsChecked = u.AddPermissionForRHCT;
                        this._ViewPermissionForRHCT.IsChecked = u.ViewPermissionForRHCT;
                        this._EditPermissionForRHCT.IsChecked = u.EditPermissionForRHCT;
                        this._DeletePermissionForRHCT.IsChecked = u.DeletePermissionForRHCT;
                        this._AllPermissionsForRFCT.IsChecked = u.AllPermissionsForRFCT;
                        this._AddPermissionForRFCT.IsChecked = u.AddPermissionForRFCT;
                        this._ViewPermissionForRFCT.IsChecked = u.ViewPermissionForRFCT;
                        this._EditPermissionForRFCT.IsChecked = u.EditPermissionForRFCT;
                        // This is the last permission copy; the steps below only restore the
                        // status.
                        this._DeletePermissionForRFCT.IsChecked = u.DeletePermissionForRFCT;

                        // Looks up the stored status text in a freshly built default list.
                        // FindIndex returns -1 when _Status matches no DisplayText, for example an
                        // empty or unlisted value. The index is applied to the list bound earlier,
                        // so both calls to StatusDefaultList must return entries in the same
                        // order.
                        int findIndexOfGender = new ListsForCb().StatusDefaultList().FindIndex(a => a.DisplayText == record._Status);
                        // An index of -1 clears the selection instead of keeping the first entry
                        // set earlier, while a match at 1 selects the second status. This runs
                        // last, so if any step above threw, the status stays at the first entry.
                        this.Status.SelectedIndex = findIndexOfGender;
                    }
                    catch(Exception ex)
                    {

                    }
                }
            }
        }
    }
}
