/*
 * Handles the Save button of the user-role window. It checks that a role name was typed and a
 * status picked, then reads every permission checkbox into a UserRolePermissions object. It stores
 * that object and its JSON text on a UserRole and hands the role to UserRolesM for an insert or an
 * update. RecordID picks the branch: zero means a new record, and any other value is sent as the
 * ID of the record to update. After each successful save a shared timer, delayforlastmessage, is
 * started; while it stays enabled the handler ignores further clicks. Validation failures,
 * successes and caught errors are all reported through DialogBox.ShowMDDialogBox with the same
 * "UserRole" argument.
 */
using FoxLearn.License;
using MaterialDesignThemes.Wpf;
using POS.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Web.Script.Serialization;

namespace POS
{
    /// <summary>
    /// Interaction logic for userRoleWindow.xaml
    /// </summary>
    public partial class UserRoleWindow : Window
    {

        /// <summary>
        /// Runs when the Save button is clicked; sender and e are not read. The work runs in a
        /// fixed order: guard, validation, then build and persist, and any early return leaves
        /// stored data untouched. The insert and update branches build the role the same way. They
        /// differ only in the ID, the three date fields that only the insert sets, the UserRolesM
        /// call and the message wording. Because of this, a change to the permission mapping must
        /// be made in both branches.
        /// </summary>
        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            // Reentry guard: once a save has started delayforlastmessage, a further click returns
            // here without validating, saving or showing a message for as long as the timer stays
            // enabled. This check alone keeps a quick second click from sending a second insert or
            // update for the same input.
            if (delayforlastmessage.IsEnabled)
                return;
            // A name is rejected only when it is null or empty. The Equals("") test covers the
            // same empty case as IsNullOrEmpty, so a name made only of spaces, such as "   ",
            // passes both tests and is saved exactly as typed.
            if (UserRoleName.Text.Equals("") || string.IsNullOrEmpty(UserRoleName.Text)) {
                // The Save button is disabled on this failure, as on every other outcome in the
                // handler, and nothing in this method turns it back on.
                _SaveBtn.IsEnabled = false;
                // Focus goes to the name box before the dialog call, so the field that failed
                // validation is the one holding focus.
                UserRoleName.Focus();
                // The third argument, "UserRole", is the same on every dialog call in this
                // handler. Returning right after the dialog means no UserRole object is built when
                // the name is missing.
                DialogBox.ShowMDDialogBox("Error Message", "Please enter the name of the user's Role.", "UserRole");
                return;
            }

            // The status is judged by the control's Text, not by its selection: only the exact
            // placeholder text "Select a Status" is rejected. The name check runs first, so when
            // both fields are unset the user is told only about the name.
            if (Status.Text.Equals("Select a Status")) {
                _SaveBtn.IsEnabled = false;
                // Same pattern as the name check: disable Save, focus the control that failed,
                // show the message, and stop before anything is built.
                Status.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please select a Status.", "UserRole");
                return;
            }

            // RecordID chooses between adding and editing. A value of 0 means the window is
            // creating a role; any other value, negative ones included, is treated as the ID of an
            // existing role. For example, RecordID 7 takes the update branch and is sent as ID
            // "7".
            if (RecordID == 0) {
                //save
                try {

                    // A fresh UserRole is built on each save instead of reusing one, so no value
                    // from an earlier click carries into this one. Fields not assigned here keep
                    // whatever defaults UserRole gives them.
                    UserRole _userRole = new UserRole();
                    _userRole.UserRoleName = UserRoleName.Text;
                    // The status value comes from SelectedValue, not from the Text checked above.
                    // If SelectedValue is null, ToString throws a NullReferenceException inside
                    // this try, and the catch below reports that the record could not be added.
                    _userRole._Status = Status.SelectedValue.ToString();

                    // The permissions object is created new and filled only from the checkboxes,
                    // so every flag reflects what the screen shows at save time. Each assignment
                    // below compares IsChecked with true. That gives false both for an unchecked
                    // box and for a null (indeterminate) state, so every stored flag is plain true
                    // or false.
                    _userRole.UserPermissions = new UserRolePermissions();
                    // The 183 assignments from here through the RFCT group each copy one checkbox
                    // into one property. The All... flags are copied as they are: nothing in this
                    // method sets the individual flags from them or checks that they agree. So
                    // AllPermissions true with every other box clear is saved exactly that way.
                    _userRole.UserPermissions.AllPermissions = this._AllPermissions.IsChecked == true;
                    // Brand group, which shows the usual shape of an area: one All... flag, then
                    // Add, View, Edit and Delete. Each is read from a control named like the
                    // property with a leading underscore.
                    _userRole.UserPermissions.AllPermissionsForBrands = this._AllPermissionsForBrands.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForBrand = this._AddPermissionForBrand.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForBrand = this._ViewPermissionForBrand.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForBrand = this._EditPermissionForBrand.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForBrand = this._DeletePermissionForBrand.IsChecked == true;
                    // Control and property names differ here: the checkbox is
                    // _AllPermissionsForClouds but the property is AllPermissionsForCloudS. The
                    // property spelling is what becomes the JSON key, so code reading the stored
                    // JSON must use AllPermissionsForCloudS. The same kind of mismatch appears for
                    // FBRs/FBRS, PRAs/PRAS, ReportExport/ReportExports and VMSs/VMSS.
                    _userRole.UserPermissions.AllPermissionsForCloudS = this._AllPermissionsForClouds.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForCloud = this._AddPermissionForCloud.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForCloud = this._ViewPermissionForCloud.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForCloud = this._EditPermissionForCloud.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForCloud = this._DeletePermissionForCloud.IsChecked == true;
                    // Currency, customer and employee groups follow the usual All plus
                    // Add/View/Edit/Delete shape, with control and property names matching apart
                    // from the underscore.
                    _userRole.UserPermissions.AllPermissionsForCurrencies = this._AllPermissionsForCurrencies.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForCurrency = this._AddPermissionForCurrency.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForCurrency = this._ViewPermissionForCurrency.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForCurrency = this._EditPermissionForCurrency.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForCurrency = this._DeletePermissionForCurrency.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForCustomers = this._AllPermissionsForCustomers.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForCustomer = this._AddPermissionForCustomer.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForCustomer = this._ViewPermissionForCustomer.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForCustomer = this._EditPermissionForCustomer.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForCustomer = this._DeletePermissionForCustomer.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForEmployees = this._AllPermissionsForEmployees.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForEmployee = this._AddPermissionForEmployee.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForEmployee = this._ViewPermissionForEmployee.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForEmployee = this._EditPermissionForEmployee.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForEmployee = this._DeletePermissionForEmployee.IsChecked == true;
                    // FBR group: the All flag is read from _AllPermissionsForFBRs and stored as
                    // AllPermissionsForFBRS; the four individual flags use matching names.
                    _userRole.UserPermissions.AllPermissionsForFBRS = this._AllPermissionsForFBRs.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForFBR = this._AddPermissionForFBR.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForFBR = this._ViewPermissionForFBR.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForFBR = this._EditPermissionForFBR.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForFBR = this._DeletePermissionForFBR.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForManufacturers = this._AllPermissionsForManufacturers.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForManufacturer = this._AddPermissionForManufacturer.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForManufacturer = this._ViewPermissionForManufacturer.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForManufacturer = this._EditPermissionForManufacturer.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForManufacturer = this._DeletePermissionForManufacturer.IsChecked == true;
                    // Order type and payment method keep their All flag names in the singular,
                    // AllPermissionsForOrderType and AllPermissionsForPaymentMethod, unlike most
                    // other areas; the control names match.
                    _userRole.UserPermissions.AllPermissionsForOrderType = this._AllPermissionsForOrderType.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForOrderType = this._AddPermissionForOrderType.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForOrderType = this._ViewPermissionForOrderType.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForOrderType = this._EditPermissionForOrderType.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForOrderType = this._DeletePermissionForOrderType.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForPaymentMethod = this._AllPermissionsForPaymentMethod.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForPaymentMethod = this._AddPermissionForPaymentMethod.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForPaymentMethod = this._ViewPermissionForPaymentMethod.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForPaymentMethod = this._EditPermissionForPaymentMethod.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForPaymentMethod = this._DeletePermissionForPaymentMethod.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForPremises = this._AllPermissionsForPremises.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForPremises = this._AddPermissionForPremises.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForPremises = this._ViewPermissionForPremises.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForPremises = this._EditPermissionForPremises.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForPremises = this._DeletePermissionForPremises.IsChecked == true;
                    // PRA group: the All flag is read from _AllPermissionsForPRAs and stored as
                    // AllPermissionsForPRAS; the rest follow the usual one-to-one names.
                    _userRole.UserPermissions.AllPermissionsForPRAS = this._AllPermissionsForPRAs.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForPRA = this._AddPermissionForPRA.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForPRA = this._ViewPermissionForPRA.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForPRA = this._EditPermissionForPRA.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForPRA = this._DeletePermissionForPRA.IsChecked == true;
                    // Premises settings break the usual shape: there is only the All flag and
                    // UpdatePermissionForPremises, with no Add, View, Edit or Delete.
                    // UpdatePermissionForPremises lives on the same object as the Premises group's
                    // four flags above, so keep the two groups apart when adding or renaming
                    // controls.
                    _userRole.UserPermissions.AllPermissionsForPremisesSettings = this._AllPermissionsForPremisesSettings.IsChecked == true;
                    _userRole.UserPermissions.UpdatePermissionForPremises = this._UpdatePermissionForPremises.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForProductCategories = this._AllPermissionsForProductCategories.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForProductCategory = this._AddPermissionForProductCategory.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForProductCategory = this._ViewPermissionForProductCategory.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForProductCategory = this._EditPermissionForProductCategory.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForProductCategory = this._DeletePermissionForProductCategory.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForProductSubCategories = this._AllPermissionsForProductSubCategories.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForProductSubCategory = this._AddPermissionForProductSubCategory.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForProductSubCategory = this._ViewPermissionForProductSubCategory.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForProductSubCategory = this._EditPermissionForProductSubCategory.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForProductSubCategory = this._DeletePermissionForProductSubCategory.IsChecked == true;
                    // Product categories, subcategories, products and purchase orders all follow
                    // the usual five-flag shape.
                    _userRole.UserPermissions.AllPermissionsForProducts = this._AllPermissionsForProducts.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForProduct = this._AddPermissionForProduct.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForProduct = this._ViewPermissionForProduct.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForProduct = this._EditPermissionForProduct.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForProduct = this._DeletePermissionForProduct.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForPurchaseOrders = this._AllPermissionsForPurchaseOrders.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForPurchaseOrder = this._AddPermissionForPurchaseOrder.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForPurchaseOrder = this._ViewPermissionForPurchaseOrder.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForPurchaseOrder = this._EditPermissionForPurchaseOrder.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForPurchaseOrder = this._DeletePermissionForPurchaseOrder.IsChecked == true;
                    // Stocks have only an All flag and a View flag; there is no add, edit or
                    // delete flag for them in this mapping.
                    _userRole.UserPermissions.AllPermissionsForStocks = this._AllPermissionsForStocks.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForStock = this._ViewPermissionForStock.IsChecked == true;
                    // The POS screen group mixes two kinds of flags under one
                    // AllPermissionsForPosScreen flag. The first kind is Add/View/Edit/Delete for
                    // sales. The second is a view flag for the screen itself plus three
                    // product-search flags, by keyword, SKU and barcode.
                    _userRole.UserPermissions.AllPermissionsForPosScreen = this._AllPermissionsForPosScreen.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForPosSale = this._AddPermissionForPosSale.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForPosSale = this._ViewPermissionForPosSale.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForPosSale = this._EditPermissionForPosSale.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForPosSale = this._DeletePermissionForPosSale.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForPosScreen = this._ViewPermissionForPosScreen.IsChecked == true;
                    _userRole.UserPermissions.ProductSearchViaKeywordPermissionForPosScreen = this._ProductSearchViaKeywordPermissionForPosScreen.IsChecked == true;
                    _userRole.UserPermissions.ProductSearchViaSkuPermissionForPosScreen = this._ProductSearchViaSkuPermissionForPosScreen.IsChecked == true;
                    _userRole.UserPermissions.ProductSearchViaBarcodePermissionForPosScreen = this._ProductSearchViaBarcodePermissionForPosScreen.IsChecked == true;
                    // AllPermissionsForReports is separate from the monthly, daily and export All
                    // flags that follow. Each is copied on its own, so checking the reports box
                    // does not set the others here.
                    _userRole.UserPermissions.AllPermissionsForReports = this._AllPermissionsForReports.IsChecked == true;
                    // Monthly reports hold 18 view flags with an M prefix: an item-wise and an
                    // order-wise view for each of sale, shift, employee, customer, returned,
                    // discount, free, FBR and PRA. The daily block below repeats the same 18 with
                    // a D prefix, and the two blocks are kept in the same order.
                    _userRole.UserPermissions.AllPermissionsForMonthlyReports = this._AllPermissionsForMonthlyReports.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMItemWiseSaleReportView = this._ViewPermissionForMItemWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMOrderWiseSaleReportView = this._ViewPermissionForMOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMShiftItemsWiseSaleReportView = this._ViewPermissionForMShiftItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMShiftOrderWiseSaleReportView = this._ViewPermissionForMShiftOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMEmployeeItemsWiseSaleReportView = this._ViewPermissionForMEmployeeItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMEmployeeOrderWiseSaleReportView = this._ViewPermissionForMEmployeeOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMCustomerItemsWiseSaleReportView = this._ViewPermissionForMCustomerItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMCustomerOrderWiseSaleReportView = this._ViewPermissionForMCustomerOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMReturnedItemsWiseSaleReportView = this._ViewPermissionForMReturnedItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMReturnedOrderWiseSaleReportView = this._ViewPermissionForMReturnedOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMDiscountItemsWiseSaleReportView = this._ViewPermissionForMDiscountItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMDiscountOrderWiseSaleReportView = this._ViewPermissionForMDiscountOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMFreeItemsWiseSaleReportView = this._ViewPermissionForMFreeItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMFreeOrderWiseSaleReportView = this._ViewPermissionForMFreeOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMFBRItemsWiseSaleReportView = this._ViewPermissionForMFBRItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMFBROrderWiseSaleReportView = this._ViewPermissionForMFBROrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMPRAItemsWiseSaleReportView = this._ViewPermissionForMPRAItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMPRAOrderWiseSaleReportView = this._ViewPermissionForMPRAOrderWiseSaleReportView.IsChecked == true;
                    // Daily reports: the same 18 views as the monthly block, with a D prefix in
                    // both control and property names.
                    _userRole.UserPermissions.AllPermissionsForDailyReports = this._AllPermissionsForDailyReports.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDItemWiseSaleReportView = this._ViewPermissionForDItemWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDOrderWiseSaleReportView = this._ViewPermissionForDOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDShiftItemsWiseSaleReportView = this._ViewPermissionForDShiftItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDShiftOrderWiseSaleReportView = this._ViewPermissionForDShiftOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDEmployeeItemsWiseSaleReportView = this._ViewPermissionForDEmployeeItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDEmployeeOrderWiseSaleReportView = this._ViewPermissionForDEmployeeOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDCustomerItemsWiseSaleReportView = this._ViewPermissionForDCustomerItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDCustomerOrderWiseSaleReportView = this._ViewPermissionForDCustomerOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDReturnedItemsWiseSaleReportView = this._ViewPermissionForDReturnedItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDReturnedOrderWiseSaleReportView = this._ViewPermissionForDReturnedOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDDiscountItemsWiseSaleReportView = this._ViewPermissionForDDiscountItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDDiscountOrderWiseSaleReportView = this._ViewPermissionForDDiscountOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDFreeItemsWiseSaleReportView = this._ViewPermissionForDFreeItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDFreeOrderWiseSaleReportView = this._ViewPermissionForDFreeOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDFBRItemsWiseSaleReportView = this._ViewPermissionForDFBRItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDFBROrderWiseSaleReportView = this._ViewPermissionForDFBROrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDPRAItemsWiseSaleReportView = this._ViewPermissionForDPRAItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDPRAOrderWiseSaleReportView = this._ViewPermissionForDPRAOrderWiseSaleReportView.IsChecked == true;
                    // Export flags: the All flag is read from _AllPermissionsForReportExport
                    // (singular) into AllPermissionsForReportExports (plural). The four flags
                    // below cover item-wise and order-wise sale reports, each in Excel and in CSV.
                    _userRole.UserPermissions.AllPermissionsForReportExports = this._AllPermissionsForReportExport.IsChecked == true;
                    _userRole.UserPermissions.ExportPermissionForItemWiseExcelSaleReport = this._ExportPermissionForItemWiseExcelSaleReport.IsChecked == true;
                    _userRole.UserPermissions.ExportPermissionForOrderWiseExcelSaleReport = this._ExportPermissionForOrderWiseExcelSaleReport.IsChecked == true;
                    _userRole.UserPermissions.ExportPermissionForItemWiseCsvSaleReport = this._ExportPermissionForItemWiseCsvSaleReport.IsChecked == true;
                    _userRole.UserPermissions.ExportPermissionForOrderWiseCsvSaleReport = this._ExportPermissionForOrderWiseCsvSaleReport.IsChecked == true;
                    // From here to the end of the mapping, every area again follows the All plus
                    // Add/View/Edit/Delete shape: shifts, tables, taxes, units, vendors, users,
                    // user roles, VMS, RHCT and RFCT.
                    _userRole.UserPermissions.AllPermissionsForShifts = this._AllPermissionsForShifts.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForShift = this._AddPermissionForShift.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForShift = this._ViewPermissionForShift.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForShift = this._EditPermissionForShift.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForShift = this._DeletePermissionForShift.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForTables = this._AllPermissionsForTables.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForTable = this._AddPermissionForTable.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForTable = this._ViewPermissionForTable.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForTable = this._EditPermissionForTable.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForTable = this._DeletePermissionForTable.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForTaxes = this._AllPermissionsForTaxes.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForTax = this._AddPermissionForTax.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForTax = this._ViewPermissionForTax.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForTax = this._EditPermissionForTax.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForTax = this._DeletePermissionForTax.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForUnits = this._AllPermissionsForUnits.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForUnit = this._AddPermissionForUnit.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForUnit = this._ViewPermissionForUnit.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForUnit = this._EditPermissionForUnit.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForUnit = this._DeletePermissionForUnit.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForVendors = this._AllPermissionsForVendors.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForVendor = this._AddPermissionForVendor.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForVendor = this._ViewPermissionForVendor.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForVendor = this._EditPermissionForVendor.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForVendor = this._DeletePermissionForVendor.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForUsers = this._AllPermissionsForUsers.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForUser = this._AddPermissionForUser.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForUser = this._ViewPermissionForUser.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForUser = this._EditPermissionForUser.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForUser = this._DeletePermissionForUser.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForUserRoles = this._AllPermissionsForUserRoles.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForUserRole = this._AddPermissionForUserRole.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForUserRole = this._ViewPermissionForUserRole.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForUserRole = this._EditPermissionForUserRole.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForUserRole = this._DeletePermissionForUserRole.IsChecked == true;
                    // VMS group: _AllPermissionsForVMSs maps to AllPermissionsForVMSS; the other
                    // four flags use the usual one-to-one names.
                    _userRole.UserPermissions.AllPermissionsForVMSS = this._AllPermissionsForVMSs.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForVMS = this._AddPermissionForVMS.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForVMS = this._ViewPermissionForVMS.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForVMS = this._EditPermissionForVMS.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForVMS = this._DeletePermissionForVMS.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForRHCT = this._AllPermissionsForRHCT.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForRHCT = this._AddPermissionForRHCT.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForRHCT = this._ViewPermissionForRHCT.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForRHCT = this._EditPermissionForRHCT.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForRHCT = this._DeletePermissionForRHCT.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForRFCT = this._AllPermissionsForRFCT.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForRFCT = this._AddPermissionForRFCT.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForRFCT = this._ViewPermissionForRFCT.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForRFCT = this._EditPermissionForRFCT.IsChecked == true;
                    // Last flag of the mapping. The update branch repeats the same list in the
                    // same order, and the two must stay identical or editing a role would save a
                    // different set of flags than adding one.
                    _userRole.UserPermissions.DeletePermissionForRFCT = this._DeletePermissionForRFCT.IsChecked == true;
                    
                    // Serialization must come after every flag is set. JavaScriptSerializer
                    // captures the object's public properties and fields into a JSON string at
                    // this moment, so a flag assigned later would appear in UserPermissions but
                    // not in AllUserPermissions. The result is one object of name/boolean pairs,
                    // such as {"AllPermissions":false,...}, keyed by the property spellings.
                    _userRole.AllUserPermissions = new JavaScriptSerializer().Serialize(_userRole.UserPermissions);
                   
                    // The creation stamp is stored as three strings taken from local time. In this
                    // custom format, MM and dd are zero-padded month and day, and the slash is
                    // replaced by the current culture's date separator. On a culture whose
                    // separator is a dot, the text would use dots instead of slashes.
                    _userRole._Date = DateTime.Now.ToString("MM/dd/yyyy");
                    // HH is the 24-hour clock, so 9:05:07 PM becomes 21:05:07; the colon is
                    // likewise the culture's time separator.
                    _userRole._Time = DateTime.Now.ToString("HH:mm:ss");
                    // The four-digit year is stored again on its own, apart from the date string
                    // above.
                    _userRole._Year = DateTime.Now.ToString("yyyy");

                    // The role reaches UserRolesM only after validation and after every field is
                    // filled. If Insert throws, the catch below shows the failure message and no
                    // timer is started, because the timer lines come after this call.
                    new UserRolesM().Insert(_userRole);

                    // Starting the timer is what turns on the guard at the top of the handler:
                    // while it is enabled, further clicks are ignored. The Tick handler is
                    // attached at this point of success, so a failed save never starts the timer.
                    delayforlastmessage.Tick += Delayforlastmessage_Tick;
                    // TimeSpan(0, 0, 1) means hours, minutes and seconds, so the first tick comes
                    // about one second after Start.
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1); //1 sec
                    delayforlastmessage.Start();

                    // Success message for a new record. Here the button is disabled after the
                    // dialog call, while the update branch disables it before its dialog.
                    DialogBox.ShowMDDialogBox("Message", "A new Record has been added.", "UserRole");
                    _SaveBtn.IsEnabled = false;
                } catch (Exception) {
                    // Any exception from reading SelectedValue, serializing, inserting or starting
                    // the timer lands here. The exception is discarded and the user sees only a
                    // generic message. No timer was started, so the guard at the top will not
                    // block the next click.
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to add this new Record.", "UserRole");
                }
            } else {
                //update

                try {

                    // The update branch builds a new UserRole the same way as the insert branch,
                    // adding the ID of the record being edited.
                    UserRole _userRole = new UserRole();
                    // The ID is sent as the decimal text of RecordID, so 42 becomes "42".
                    _userRole.ID = RecordID.ToString();
                    _userRole.UserRoleName = UserRoleName.Text;
                    // As in the insert branch, a null SelectedValue throws here and is reported by
                    // this branch's catch as a failed update.
                    _userRole._Status = Status.SelectedValue.ToString();
                    // Permissions are rebuilt in full from the checkboxes, not merged with stored
                    // ones, so the screen state at save time replaces the whole set. A box left
                    // unchecked clears that permission.
                    _userRole.UserPermissions = new UserRolePermissions();
                    // The following 183 assignments are the same list as in the insert branch, in
                    // the same order and with the same control-to-property name mismatches. Keep
                    // both lists in step when adding, removing or renaming a permission.
                    _userRole.UserPermissions.AllPermissions = this._AllPermissions.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForBrands = this._AllPermissionsForBrands.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForBrand = this._AddPermissionForBrand.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForBrand = this._ViewPermissionForBrand.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForBrand = this._EditPermissionForBrand.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForBrand = this._DeletePermissionForBrand.IsChecked == true;
                    // Same CloudS spelling as on insert, so the JSON key stays
                    // AllPermissionsForCloudS after an edit.
                    _userRole.UserPermissions.AllPermissionsForCloudS = this._AllPermissionsForClouds.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForCloud = this._AddPermissionForCloud.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForCloud = this._ViewPermissionForCloud.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForCloud = this._EditPermissionForCloud.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForCloud = this._DeletePermissionForCloud.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForCurrencies = this._AllPermissionsForCurrencies.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForCurrency = this._AddPermissionForCurrency.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForCurrency = this._ViewPermissionForCurrency.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForCurrency = this._EditPermissionForCurrency.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForCurrency = this._DeletePermissionForCurrency.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForCustomers = this._AllPermissionsForCustomers.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForCustomer = this._AddPermissionForCustomer.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForCustomer = this._ViewPermissionForCustomer.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForCustomer = this._EditPermissionForCustomer.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForCustomer = this._DeletePermissionForCustomer.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForEmployees = this._AllPermissionsForEmployees.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForEmployee = this._AddPermissionForEmployee.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForEmployee = this._ViewPermissionForEmployee.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForEmployee = this._EditPermissionForEmployee.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForEmployee = this._DeletePermissionForEmployee.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForFBRS = this._AllPermissionsForFBRs.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForFBR = this._AddPermissionForFBR.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForFBR = this._ViewPermissionForFBR.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForFBR = this._EditPermissionForFBR.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForFBR = this._DeletePermissionForFBR.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForManufacturers = this._AllPermissionsForManufacturers.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForManufacturer = this._AddPermissionForManufacturer.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForManufacturer = this._ViewPermissionForManufacturer.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForManufacturer = this._EditPermissionForManufacturer.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForManufacturer = this._DeletePermissionForManufacturer.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForOrderType = this._AllPermissionsForOrderType.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForOrderType = this._AddPermissionForOrderType.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForOrderType = this._ViewPermissionForOrderType.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForOrderType = this._EditPermissionForOrderType.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForOrderType = this._DeletePermissionForOrderType.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForPaymentMethod = this._AllPermissionsForPaymentMethod.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForPaymentMethod = this._AddPermissionForPaymentMethod.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForPaymentMethod = this._ViewPermissionForPaymentMethod.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForPaymentMethod = this._EditPermissionForPaymentMethod.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForPaymentMethod = this._DeletePermissionForPaymentMethod.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForPremises = this._AllPermissionsForPremises.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForPremises = this._AddPermissionForPremises.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForPremises = this._ViewPermissionForPremises.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForPremises = this._EditPermissionForPremises.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForPremises = this._DeletePermissionForPremises.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForPRAS = this._AllPermissionsForPRAs.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForPRA = this._AddPermissionForPRA.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForPRA = this._ViewPermissionForPRA.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForPRA = this._EditPermissionForPRA.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForPRA = this._DeletePermissionForPRA.IsChecked == true;
                    // Premises settings again carry only the All flag and
                    // UpdatePermissionForPremises.
                    _userRole.UserPermissions.AllPermissionsForPremisesSettings = this._AllPermissionsForPremisesSettings.IsChecked == true;
                    _userRole.UserPermissions.UpdatePermissionForPremises = this._UpdatePermissionForPremises.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForProductCategories = this._AllPermissionsForProductCategories.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForProductCategory = this._AddPermissionForProductCategory.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForProductCategory = this._ViewPermissionForProductCategory.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForProductCategory = this._EditPermissionForProductCategory.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForProductCategory = this._DeletePermissionForProductCategory.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForProductSubCategories = this._AllPermissionsForProductSubCategories.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForProductSubCategory = this._AddPermissionForProductSubCategory.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForProductSubCategory = this._ViewPermissionForProductSubCategory.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForProductSubCategory = this._EditPermissionForProductSubCategory.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForProductSubCategory = this._DeletePermissionForProductSubCategory.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForProducts = this._AllPermissionsForProducts.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForProduct = this._AddPermissionForProduct.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForProduct = this._ViewPermissionForProduct.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForProduct = this._EditPermissionForProduct.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForProduct = this._DeletePermissionForProduct.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForPurchaseOrders = this._AllPermissionsForPurchaseOrders.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForPurchaseOrder = this._AddPermissionForPurchaseOrder.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForPurchaseOrder = this._ViewPermissionForPurchaseOrder.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForPurchaseOrder = this._EditPermissionForPurchaseOrder.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForPurchaseOrder = this._DeletePermissionForPurchaseOrder.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForStocks = this._AllPermissionsForStocks.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForStock = this._ViewPermissionForStock.IsChecked == true;
                    // POS screen flags follow the same mixed layout as on insert: sale flags, a
                    // screen view flag, then the three search flags.
                    _userRole.UserPermissions.AllPermissionsForPosScreen = this._AllPermissionsForPosScreen.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForPosSale = this._AddPermissionForPosSale.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForPosSale = this._ViewPermissionForPosSale.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForPosSale = this._EditPermissionForPosSale.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForPosSale = this._DeletePermissionForPosSale.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForPosScreen = this._ViewPermissionForPosScreen.IsChecked == true;
                    _userRole.UserPermissions.ProductSearchViaKeywordPermissionForPosScreen = this._ProductSearchViaKeywordPermissionForPosScreen.IsChecked == true;
                    _userRole.UserPermissions.ProductSearchViaSkuPermissionForPosScreen = this._ProductSearchViaSkuPermissionForPosScreen.IsChecked == true;
                    _userRole.UserPermissions.ProductSearchViaBarcodePermissionForPosScreen = this._ProductSearchViaBarcodePermissionForPosScreen.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForReports = this._AllPermissionsForReports.IsChecked == true;
                    // Monthly and daily report blocks follow, each with the same 18 views as in
                    // the insert branch.
                    _userRole.UserPermissions.AllPermissionsForMonthlyReports = this._AllPermissionsForMonthlyReports.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMItemWiseSaleReportView = this._ViewPermissionForMItemWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMOrderWiseSaleReportView = this._ViewPermissionForMOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMShiftItemsWiseSaleReportView = this._ViewPermissionForMShiftItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMShiftOrderWiseSaleReportView = this._ViewPermissionForMShiftOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMEmployeeItemsWiseSaleReportView = this._ViewPermissionForMEmployeeItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMEmployeeOrderWiseSaleReportView = this._ViewPermissionForMEmployeeOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMCustomerItemsWiseSaleReportView = this._ViewPermissionForMCustomerItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMCustomerOrderWiseSaleReportView = this._ViewPermissionForMCustomerOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMReturnedItemsWiseSaleReportView = this._ViewPermissionForMReturnedItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMReturnedOrderWiseSaleReportView = this._ViewPermissionForMReturnedOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMDiscountItemsWiseSaleReportView = this._ViewPermissionForMDiscountItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMDiscountOrderWiseSaleReportView = this._ViewPermissionForMDiscountOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMFreeItemsWiseSaleReportView = this._ViewPermissionForMFreeItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMFreeOrderWiseSaleReportView = this._ViewPermissionForMFreeOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMFBRItemsWiseSaleReportView = this._ViewPermissionForMFBRItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMFBROrderWiseSaleReportView = this._ViewPermissionForMFBROrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMPRAItemsWiseSaleReportView = this._ViewPermissionForMPRAItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForMPRAOrderWiseSaleReportView = this._ViewPermissionForMPRAOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForDailyReports = this._AllPermissionsForDailyReports.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDItemWiseSaleReportView = this._ViewPermissionForDItemWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDOrderWiseSaleReportView = this._ViewPermissionForDOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDShiftItemsWiseSaleReportView = this._ViewPermissionForDShiftItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDShiftOrderWiseSaleReportView = this._ViewPermissionForDShiftOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDEmployeeItemsWiseSaleReportView = this._ViewPermissionForDEmployeeItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDEmployeeOrderWiseSaleReportView = this._ViewPermissionForDEmployeeOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDCustomerItemsWiseSaleReportView = this._ViewPermissionForDCustomerItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDCustomerOrderWiseSaleReportView = this._ViewPermissionForDCustomerOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDReturnedItemsWiseSaleReportView = this._ViewPermissionForDReturnedItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDReturnedOrderWiseSaleReportView = this._ViewPermissionForDReturnedOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDDiscountItemsWiseSaleReportView = this._ViewPermissionForDDiscountItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDDiscountOrderWiseSaleReportView = this._ViewPermissionForDDiscountOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDFreeItemsWiseSaleReportView = this._ViewPermissionForDFreeItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDFreeOrderWiseSaleReportView = this._ViewPermissionForDFreeOrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDFBRItemsWiseSaleReportView = this._ViewPermissionForDFBRItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDFBROrderWiseSaleReportView = this._ViewPermissionForDFBROrderWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDPRAItemsWiseSaleReportView = this._ViewPermissionForDPRAItemsWiseSaleReportView.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForDPRAOrderWiseSaleReportView = this._ViewPermissionForDPRAOrderWiseSaleReportView.IsChecked == true;
                    // Export flags use the same singular-control to plural-property mapping as on
                    // insert.
                    _userRole.UserPermissions.AllPermissionsForReportExports = this._AllPermissionsForReportExport.IsChecked == true;
                    _userRole.UserPermissions.ExportPermissionForItemWiseExcelSaleReport = this._ExportPermissionForItemWiseExcelSaleReport.IsChecked == true;
                    _userRole.UserPermissions.ExportPermissionForOrderWiseExcelSaleReport = this._ExportPermissionForOrderWiseExcelSaleReport.IsChecked == true;
                    _userRole.UserPermissions.ExportPermissionForItemWiseCsvSaleReport = this._ExportPermissionForItemWiseCsvSaleReport.IsChecked == true;
                    _userRole.UserPermissions.ExportPermissionForOrderWiseCsvSaleReport = this._ExportPermissionForOrderWiseCsvSaleReport.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForShifts = this._AllPermissionsForShifts.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForShift = this._AddPermissionForShift.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForShift = this._ViewPermissionForShift.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForShift = this._EditPermissionForShift.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForShift = this._DeletePermissionForShift.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForTables = this._AllPermissionsForTables.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForTable = this._AddPermissionForTable.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForTable = this._ViewPermissionForTable.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForTable = this._EditPermissionForTable.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForTable = this._DeletePermissionForTable.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForTaxes = this._AllPermissionsForTaxes.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForTax = this._AddPermissionForTax.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForTax = this._ViewPermissionForTax.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForTax = this._EditPermissionForTax.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForTax = this._DeletePermissionForTax.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForUnits = this._AllPermissionsForUnits.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForUnit = this._AddPermissionForUnit.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForUnit = this._ViewPermissionForUnit.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForUnit = this._EditPermissionForUnit.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForUnit = this._DeletePermissionForUnit.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForVendors = this._AllPermissionsForVendors.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForVendor = this._AddPermissionForVendor.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForVendor = this._ViewPermissionForVendor.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForVendor = this._EditPermissionForVendor.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForVendor = this._DeletePermissionForVendor.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForUsers = this._AllPermissionsForUsers.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForUser = this._AddPermissionForUser.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForUser = this._ViewPermissionForUser.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForUser = this._EditPermissionForUser.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForUser = this._DeletePermissionForUser.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForUserRoles = this._AllPermissionsForUserRoles.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForUserRole = this._AddPermissionForUserRole.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForUserRole = this._ViewPermissionForUserRole.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForUserRole = this._EditPermissionForUserRole.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForUserRole = this._DeletePermissionForUserRole.IsChecked == true;
                    // VMS flags map with the same VMSs/VMSS spelling difference as on insert.
                    _userRole.UserPermissions.AllPermissionsForVMSS = this._AllPermissionsForVMSs.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForVMS = this._AddPermissionForVMS.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForVMS = this._ViewPermissionForVMS.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForVMS = this._EditPermissionForVMS.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForVMS = this._DeletePermissionForVMS.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForRHCT = this._AllPermissionsForRHCT.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForRHCT = this._AddPermissionForRHCT.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForRHCT = this._ViewPermissionForRHCT.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForRHCT = this._EditPermissionForRHCT.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForRHCT = this._DeletePermissionForRHCT.IsChecked == true;
                    _userRole.UserPermissions.AllPermissionsForRFCT = this._AllPermissionsForRFCT.IsChecked == true;
                    _userRole.UserPermissions.AddPermissionForRFCT = this._AddPermissionForRFCT.IsChecked == true;
                    _userRole.UserPermissions.ViewPermissionForRFCT = this._ViewPermissionForRFCT.IsChecked == true;
                    _userRole.UserPermissions.EditPermissionForRFCT = this._EditPermissionForRFCT.IsChecked == true;
                    _userRole.UserPermissions.DeletePermissionForRFCT = this._DeletePermissionForRFCT.IsChecked == true;
                    // As on insert, the JSON copy is made only after the last flag is set, so
                    // UserPermissions and AllUserPermissions agree when Update is called. No date,
                    // time or year is set in this branch, so those fields reach Update with
                    // whatever defaults UserRole gives them.
                    _userRole.AllUserPermissions = new JavaScriptSerializer().Serialize(_userRole.UserPermissions);

                    // Update receives the fully rebuilt role; any exception it throws skips the
                    // timer start and is reported by the catch below.
                    new UserRolesM().Update(_userRole);

                    // Same timer start as after an insert, so a second click while the timer is
                    // enabled is ignored instead of sending another update.
                    delayforlastmessage.Tick += Delayforlastmessage_Tick;
                    delayforlastmessage.Interval = new TimeSpan(0, 0, 1); //1 sec
                    delayforlastmessage.Start();
                    // Disabled before the dialog here, unlike the insert branch; in both branches
                    // the button ends up disabled after a successful save.
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Message", "Record has been updated.", "UserRole");
                } catch (Exception) {
                    // Update failures are handled like insert failures: the exception is
                    // discarded, the button is disabled, a generic message is shown and the timer
                    // is not started. This message is shown for any failure in the update path,
                    // whatever its cause.
                    _SaveBtn.IsEnabled = false;
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to update this new Record.", "UserRole");
                }

            }

        }
    }
}
