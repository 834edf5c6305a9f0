/*
 * Pushes the state of the master _AllPermissions toggle down to every permission toggle in the
 * role window. When the master reads true, each group-level "All" toggle and each individual
 * permission toggle is set to true. Otherwise, including when the master is indeterminate (null),
 * all of them are set to false. The handler only changes control state and reads nothing back, so
 * the result depends solely on the master's value at the moment of the click. The two branches
 * list the same controls in the same order, so a permission toggle added to the window has to be
 * added to both to keep select-all and clear-all symmetric.
 */
using System.Windows;
using System.Windows.Media.Animation;
using FoxLearn.License;
using POS.Model;
using System.Windows.Controls;

namespace POS
{
    /// <summary>
    /// Interaction logic for UserRoleWindow.xaml
    /// </summary>
    public partial class UserRoleWindow
    {
        /// <summary>
        /// Runs after WPF has already flipped the master, because a toggle button updates IsChecked
        /// before it raises Click, so the value read below is the new state. For example, clicking
        /// an unchecked master makes IsChecked true and takes the first branch; clicking it again
        /// makes it false and takes the second. The sender and event arguments are not used,
        /// because the handler reads _AllPermissions by name.
        /// </summary>
        private void _AllPermissions_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so comparing with true sends both false and null into
            // the clearing branch. A master left in the indeterminate state therefore clears every
            // toggle instead of leaving them as they were.
            if (_AllPermissions.IsChecked == true)
            {
                // Each resource group follows the same shape: its group-level All toggle first,
                // then Add, View, Edit and Delete. Setting IsChecked from code raises Checked or
                // Unchecked on a control but never Click, so a Click handler on a group toggle
                // such as _AllPermissionsForBrands does not run because of this assignment. The
                // four children are therefore set directly so the group box and its leaves agree.
                _AllPermissionsForBrands.IsChecked = true;
                _AddPermissionForBrand.IsChecked = true;
                _ViewPermissionForBrand.IsChecked = true;
                _EditPermissionForBrand.IsChecked = true;
                _DeletePermissionForBrand.IsChecked = true;


                // None of these assignments reads another control, so the order of lines within a
                // group only decides the order in which any Checked handlers fire, not the final
                // state of the window.
                _AllPermissionsForClouds.IsChecked = true;
                _AddPermissionForCloud.IsChecked = true;
                _ViewPermissionForCloud.IsChecked = true;
                _EditPermissionForCloud.IsChecked = true;
                _DeletePermissionForCloud.IsChecked = true;


                // Group toggles use the plural resource name while their leaves use the singular,
                // as in _AllPermissionsForCurrencies over _AddPermissionForCurrency; searching for
                // a resource by one form alone will miss half its controls.
                _AllPermissionsForCurrencies.IsChecked = true;
                _AddPermissionForCurrency.IsChecked = true;
                _ViewPermissionForCurrency.IsChecked = true;
                _EditPermissionForCurrency.IsChecked = true;
                _DeletePermissionForCurrency.IsChecked = true;


                // Customers get the full four-action set. The value written is a literal true
                // rather than a copy of the master, so the null case never reaches these controls
                // as null.
                _AllPermissionsForCustomers.IsChecked = true;
                _AddPermissionForCustomer.IsChecked = true;
                _ViewPermissionForCustomer.IsChecked = true;
                _EditPermissionForCustomer.IsChecked = true;
                _DeletePermissionForCustomer.IsChecked = true;


                _AllPermissionsForEmployees.IsChecked = true;
                _AddPermissionForEmployee.IsChecked = true;
                _ViewPermissionForEmployee.IsChecked = true;
                _EditPermissionForEmployee.IsChecked = true;
                _DeletePermissionForEmployee.IsChecked = true;


                // FBR keeps its upper-case token in both the group and leaf names. Report toggles
                // later in this branch also carry FBR in their names, but they are separate
                // controls set in the report blocks, not through this group.
                _AllPermissionsForFBRs.IsChecked = true;
                _AddPermissionForFBR.IsChecked = true;
                _ViewPermissionForFBR.IsChecked = true;
                _EditPermissionForFBR.IsChecked = true;
                _DeletePermissionForFBR.IsChecked = true;


                _AllPermissionsForManufacturers.IsChecked = true;
                _AddPermissionForManufacturer.IsChecked = true;
                _ViewPermissionForManufacturer.IsChecked = true;
                _EditPermissionForManufacturer.IsChecked = true;
                _DeletePermissionForManufacturer.IsChecked = true;


                // Unlike most groups, the order-type and payment-method group toggles are named in
                // the singular, matching their leaves apart from the prefix.
                _AllPermissionsForOrderType.IsChecked = true;
                _AddPermissionForOrderType.IsChecked = true;
                _ViewPermissionForOrderType.IsChecked = true;
                _EditPermissionForOrderType.IsChecked = true;
                _DeletePermissionForOrderType.IsChecked = true;


                _AllPermissionsForPaymentMethod.IsChecked = true;
                _AddPermissionForPaymentMethod.IsChecked = true;
                _ViewPermissionForPaymentMethod.IsChecked = true;
                _EditPermissionForPaymentMethod.IsChecked = true;
                _DeletePermissionForPaymentMethod.IsChecked = true;


                // The premises group covers add, view, edit and delete only. The update toggle for
                // premises belongs to the separate _AllPermissionsForPremisesSettings group a few
                // lines down, so full premises access needs both groups checked.
                _AllPermissionsForPremises.IsChecked = true;
                _AddPermissionForPremises.IsChecked = true;
                _ViewPermissionForPremises.IsChecked = true;
                _EditPermissionForPremises.IsChecked = true;
                _DeletePermissionForPremises.IsChecked = true;


                // PRA mirrors the FBR group. As with FBR, report toggles that carry the PRA token
                // are handled separately in the monthly and daily report blocks.
                _AllPermissionsForPRAs.IsChecked = true;
                _AddPermissionForPRA.IsChecked = true;
                _ViewPermissionForPRA.IsChecked = true;
                _EditPermissionForPRA.IsChecked = true;
                _DeletePermissionForPRA.IsChecked = true;


                // Premises settings is a two-toggle group: the group box and a single Update leaf,
                // with no add, view, edit or delete controls.
                _AllPermissionsForPremisesSettings.IsChecked = true;
                _UpdatePermissionForPremises.IsChecked = true;


                // Product categories, sub-categories and products are three independent groups.
                // Only the master sets all three together; nothing in this handler links one group
                // to another.
                _AllPermissionsForProductCategories.IsChecked = true;
                _AddPermissionForProductCategory.IsChecked = true;
                _ViewPermissionForProductCategory.IsChecked = true;
                _EditPermissionForProductCategory.IsChecked = true;
                _DeletePermissionForProductCategory.IsChecked = true;


                _AllPermissionsForProductSubCategories.IsChecked = true;
                _AddPermissionForProductSubCategory.IsChecked = true;
                _ViewPermissionForProductSubCategory.IsChecked = true;
                _EditPermissionForProductSubCategory.IsChecked = true;
                _DeletePermissionForProductSubCategory.IsChecked = true;


                _AllPermissionsForProducts.IsChecked = true;
                _AddPermissionForProduct.IsChecked = true;
                _ViewPermissionForProduct.IsChecked = true;
                _EditPermissionForProduct.IsChecked = true;
                _DeletePermissionForProduct.IsChecked = true;


                // Purchase orders use the standard five-toggle shape.
                _AllPermissionsForPurchaseOrders.IsChecked = true;
                _AddPermissionForPurchaseOrder.IsChecked = true;
                _ViewPermissionForPurchaseOrder.IsChecked = true;
                _EditPermissionForPurchaseOrder.IsChecked = true;
                _DeletePermissionForPurchaseOrder.IsChecked = true;


                // Stock is view-only: the group toggle and a single View leaf, with no add, edit
                // or delete controls to set.
                _AllPermissionsForStocks.IsChecked = true;
                _ViewPermissionForStock.IsChecked = true;


                // The POS screen group holds eight leaves under one group toggle: four sale
                // actions, a view toggle for the screen itself, and three product-search modes by
                // keyword, SKU and barcode.
                _AllPermissionsForPosScreen.IsChecked = true;
                _AddPermissionForPosSale.IsChecked = true;
                _ViewPermissionForPosSale.IsChecked = true;
                _EditPermissionForPosSale.IsChecked = true;
                _DeletePermissionForPosSale.IsChecked = true;
                _ViewPermissionForPosScreen.IsChecked = true;
                _ProductSearchViaKeywordPermissionForPosScreen.IsChecked = true;
                _ProductSearchViaSkuPermissionForPosScreen.IsChecked = true;
                _ProductSearchViaBarcodePermissionForPosScreen.IsChecked = true;


                // Reports form a two-level tree. _AllPermissionsForReports sits above three
                // sub-groups (monthly, daily and export), and each sub-group has its own group
                // toggle. Every level is set directly, so a master click leaves the whole tree
                // consistent from top to bottom.
                _AllPermissionsForReports.IsChecked = true;
                _AllPermissionsForMonthlyReports.IsChecked = true;
                // The monthly block has eighteen view toggles: nine report kinds, each in an
                // item-wise and an order-wise variant, all M-prefixed after ViewPermissionFor. The
                // first pair spells ItemWise while the other pairs spell ItemsWise, which matters
                // when searching for these names.
                _ViewPermissionForMItemWiseSaleReportView.IsChecked = true;
                _ViewPermissionForMOrderWiseSaleReportView.IsChecked = true;
                _ViewPermissionForMShiftItemsWiseSaleReportView.IsChecked = true;
                _ViewPermissionForMShiftOrderWiseSaleReportView.IsChecked = true;
                _ViewPermissionForMEmployeeItemsWiseSaleReportView.IsChecked = true;
                _ViewPermissionForMEmployeeOrderWiseSaleReportView.IsChecked = true;
                _ViewPermissionForMCustomerItemsWiseSaleReportView.IsChecked = true;
                _ViewPermissionForMCustomerOrderWiseSaleReportView.IsChecked = true;
                _ViewPermissionForMReturnedItemsWiseSaleReportView.IsChecked = true;
                _ViewPermissionForMReturnedOrderWiseSaleReportView.IsChecked = true;
                _ViewPermissionForMDiscountItemsWiseSaleReportView.IsChecked = true;
                _ViewPermissionForMDiscountOrderWiseSaleReportView.IsChecked = true;
                _ViewPermissionForMFreeItemsWiseSaleReportView.IsChecked = true;
                _ViewPermissionForMFreeOrderWiseSaleReportView.IsChecked = true;
                _ViewPermissionForMFBRItemsWiseSaleReportView.IsChecked = true;
                _ViewPermissionForMFBROrderWiseSaleReportView.IsChecked = true;
                _ViewPermissionForMPRAItemsWiseSaleReportView.IsChecked = true;
                _ViewPermissionForMPRAOrderWiseSaleReportView.IsChecked = true;

                // The daily block repeats the monthly list one for one with D-prefixed names. A
                // report kind added to the monthly list has no daily counterpart unless one is
                // added here too, in both branches.
                _AllPermissionsForDailyReports.IsChecked = true;
                _ViewPermissionForDItemWiseSaleReportView.IsChecked = true;
                _ViewPermissionForDOrderWiseSaleReportView.IsChecked = true;
                _ViewPermissionForDShiftItemsWiseSaleReportView.IsChecked = true;
                _ViewPermissionForDShiftOrderWiseSaleReportView.IsChecked = true;
                _ViewPermissionForDEmployeeItemsWiseSaleReportView.IsChecked = true;
                _ViewPermissionForDEmployeeOrderWiseSaleReportView.IsChecked = true;
                _ViewPermissionForDCustomerItemsWiseSaleReportView.IsChecked = true;
                _ViewPermissionForDCustomerOrderWiseSaleReportView.IsChecked = true;
                _ViewPermissionForDReturnedItemsWiseSaleReportView.IsChecked = true;
                _ViewPermissionForDReturnedOrderWiseSaleReportView.IsChecked = true;
                _ViewPermissionForDDiscountItemsWiseSaleReportView.IsChecked = true;
                _ViewPermissionForDDiscountOrderWiseSaleReportView.IsChecked = true;
                _ViewPermissionForDFreeItemsWiseSaleReportView.IsChecked = true;
                _ViewPermissionForDFreeOrderWiseSaleReportView.IsChecked = true;
                _ViewPermissionForDFBRItemsWiseSaleReportView.IsChecked = true;
                _ViewPermissionForDFBROrderWiseSaleReportView.IsChecked = true;
                _ViewPermissionForDPRAItemsWiseSaleReportView.IsChecked = true;
                _ViewPermissionForDPRAOrderWiseSaleReportView.IsChecked = true;

                // Export has four leaves: item-wise and order-wise sale reports, each in an Excel
                // and a CSV form.
                _AllPermissionsForReportExport.IsChecked = true;
                _ExportPermissionForItemWiseExcelSaleReport.IsChecked = true;
                _ExportPermissionForOrderWiseExcelSaleReport.IsChecked = true;
                _ExportPermissionForItemWiseCsvSaleReport.IsChecked = true;
                _ExportPermissionForOrderWiseCsvSaleReport.IsChecked = true;


                // Shifts, tables, taxes, units and vendors each use the standard
                // group-plus-four-leaves shape.
                _AllPermissionsForShifts.IsChecked = true;
                _AddPermissionForShift.IsChecked = true;
                _ViewPermissionForShift.IsChecked = true;
                _EditPermissionForShift.IsChecked = true;
                _DeletePermissionForShift.IsChecked = true;


                _AllPermissionsForTables.IsChecked = true;
                _AddPermissionForTable.IsChecked = true;
                _ViewPermissionForTable.IsChecked = true;
                _EditPermissionForTable.IsChecked = true;
                _DeletePermissionForTable.IsChecked = true;


                _AllPermissionsForTaxes.IsChecked = true;
                _AddPermissionForTax.IsChecked = true;
                _ViewPermissionForTax.IsChecked = true;
                _EditPermissionForTax.IsChecked = true;
                _DeletePermissionForTax.IsChecked = true;


                _AllPermissionsForUnits.IsChecked = true;
                _AddPermissionForUnit.IsChecked = true;
                _ViewPermissionForUnit.IsChecked = true;
                _EditPermissionForUnit.IsChecked = true;
                _DeletePermissionForUnit.IsChecked = true;


                _AllPermissionsForVendors.IsChecked = true;
                _AddPermissionForVendor.IsChecked = true;
                _ViewPermissionForVendor.IsChecked = true;
                _EditPermissionForVendor.IsChecked = true;
                _DeletePermissionForVendor.IsChecked = true;


                // The master also covers the user and user-role groups, so selecting all grants
                // every user and role-management toggle along with the business-data groups.
                _AllPermissionsForUsers.IsChecked = true;
                _AddPermissionForUser.IsChecked = true;
                _ViewPermissionForUser.IsChecked = true;
                _EditPermissionForUser.IsChecked = true;
                _DeletePermissionForUser.IsChecked = true;


                _AllPermissionsForUserRoles.IsChecked = true;
                _AddPermissionForUserRole.IsChecked = true;
                _ViewPermissionForUserRole.IsChecked = true;
                _EditPermissionForUserRole.IsChecked = true;
                _DeletePermissionForUserRole.IsChecked = true;

                // VMS, RHCT and RFCT close the list with the standard five-toggle shape. They are
                // set last, so any Checked handlers on them fire after all the other groups.
                _AllPermissionsForVMSs.IsChecked = true;
                _AddPermissionForVMS.IsChecked = true;
                _ViewPermissionForVMS.IsChecked = true;
                _EditPermissionForVMS.IsChecked = true;
                _DeletePermissionForVMS.IsChecked = true;

                _AllPermissionsForRHCT.IsChecked = true;
                _AddPermissionForRHCT.IsChecked = true;
                _ViewPermissionForRHCT.IsChecked = true;
                _EditPermissionForRHCT.IsChecked = true;
                _DeletePermissionForRHCT.IsChecked = true;

                _AllPermissionsForRFCT.IsChecked = true;
                _AddPermissionForRFCT.IsChecked = true;
                _ViewPermissionForRFCT.IsChecked = true;
                _EditPermissionForRFCT.IsChecked = true;
                _DeletePermissionForRFCT.IsChecked = true;
            }
            else
            {
                // Clearing mirrors the grant branch line for line, group toggles included, so
                // after an unchecked or indeterminate master no group box is left checked over
                // cleared children. Unchecked is raised only on toggles whose value actually
                // changes to false; toggles that were already false raise no event.
                _AllPermissionsForBrands.IsChecked = false;
                _AddPermissionForBrand.IsChecked = false;
                _ViewPermissionForBrand.IsChecked = false;
                _EditPermissionForBrand.IsChecked = false;
                _DeletePermissionForBrand.IsChecked = false;


                _AllPermissionsForClouds.IsChecked = false;
                _AddPermissionForCloud.IsChecked = false;
                _ViewPermissionForCloud.IsChecked = false;
                _EditPermissionForCloud.IsChecked = false;
                _DeletePermissionForCloud.IsChecked = false;


                _AllPermissionsForCurrencies.IsChecked = false;
                _AddPermissionForCurrency.IsChecked = false;
                _ViewPermissionForCurrency.IsChecked = false;
                _EditPermissionForCurrency.IsChecked = false;
                _DeletePermissionForCurrency.IsChecked = false;


                _AllPermissionsForCustomers.IsChecked = false;
                _AddPermissionForCustomer.IsChecked = false;
                _ViewPermissionForCustomer.IsChecked = false;
                _EditPermissionForCustomer.IsChecked = false;
                _DeletePermissionForCustomer.IsChecked = false;


                _AllPermissionsForEmployees.IsChecked = false;
                _AddPermissionForEmployee.IsChecked = false;
                _ViewPermissionForEmployee.IsChecked = false;
                _EditPermissionForEmployee.IsChecked = false;
                _DeletePermissionForEmployee.IsChecked = false;


                // FBR is cleared here as a group; the FBR report toggles are cleared separately in
                // the monthly and daily blocks below.
                _AllPermissionsForFBRs.IsChecked = false;
                _AddPermissionForFBR.IsChecked = false;
                _ViewPermissionForFBR.IsChecked = false;
                _EditPermissionForFBR.IsChecked = false;
                _DeletePermissionForFBR.IsChecked = false;


                _AllPermissionsForManufacturers.IsChecked = false;
                _AddPermissionForManufacturer.IsChecked = false;
                _ViewPermissionForManufacturer.IsChecked = false;
                _EditPermissionForManufacturer.IsChecked = false;
                _DeletePermissionForManufacturer.IsChecked = false;


                _AllPermissionsForOrderType.IsChecked = false;
                _AddPermissionForOrderType.IsChecked = false;
                _ViewPermissionForOrderType.IsChecked = false;
                _EditPermissionForOrderType.IsChecked = false;
                _DeletePermissionForOrderType.IsChecked = false;


                _AllPermissionsForPaymentMethod.IsChecked = false;
                _AddPermissionForPaymentMethod.IsChecked = false;
                _ViewPermissionForPaymentMethod.IsChecked = false;
                _EditPermissionForPaymentMethod.IsChecked = false;
                _DeletePermissionForPaymentMethod.IsChecked = false;


                _AllPermissionsForPremises.IsChecked = false;
                _AddPermissionForPremises.IsChecked = false;
                _ViewPermissionForPremises.IsChecked = false;
                _EditPermissionForPremises.IsChecked = false;
                _DeletePermissionForPremises.IsChecked = false;


                _AllPermissionsForPRAs.IsChecked = false;
                _AddPermissionForPRA.IsChecked = false;
                _ViewPermissionForPRA.IsChecked = false;
                _EditPermissionForPRA.IsChecked = false;
                _DeletePermissionForPRA.IsChecked = false;


                // Premises settings is cleared separately from the premises group above, matching
                // the split in the grant branch.
                _AllPermissionsForPremisesSettings.IsChecked = false;
                _UpdatePermissionForPremises.IsChecked = false;


                _AllPermissionsForProductCategories.IsChecked = false;
                _AddPermissionForProductCategory.IsChecked = false;
                _ViewPermissionForProductCategory.IsChecked = false;
                _EditPermissionForProductCategory.IsChecked = false;
                _DeletePermissionForProductCategory.IsChecked = false;


                _AllPermissionsForProductSubCategories.IsChecked = false;
                _AddPermissionForProductSubCategory.IsChecked = false;
                _ViewPermissionForProductSubCategory.IsChecked = false;
                _EditPermissionForProductSubCategory.IsChecked = false;
                _DeletePermissionForProductSubCategory.IsChecked = false;


                _AllPermissionsForProducts.IsChecked = false;
                _AddPermissionForProduct.IsChecked = false;
                _ViewPermissionForProduct.IsChecked = false;
                _EditPermissionForProduct.IsChecked = false;
                _DeletePermissionForProduct.IsChecked = false;


                _AllPermissionsForPurchaseOrders.IsChecked = false;
                _AddPermissionForPurchaseOrder.IsChecked = false;
                _ViewPermissionForPurchaseOrder.IsChecked = false;
                _EditPermissionForPurchaseOrder.IsChecked = false;
                _DeletePermissionForPurchaseOrder.IsChecked = false;


                // Stock clears just its group box and single View leaf.
                _AllPermissionsForStocks.IsChecked = false;
                _ViewPermissionForStock.IsChecked = false;


                // All eight POS screen leaves are cleared along with their group, including the
                // three search modes.
                _AllPermissionsForPosScreen.IsChecked = false;
                _AddPermissionForPosSale.IsChecked = false;
                _ViewPermissionForPosSale.IsChecked = false;
                _EditPermissionForPosSale.IsChecked = false;
                _DeletePermissionForPosSale.IsChecked = false;
                _ViewPermissionForPosScreen.IsChecked = false;
                _ProductSearchViaKeywordPermissionForPosScreen.IsChecked = false;
                _ProductSearchViaSkuPermissionForPosScreen.IsChecked = false;
                _ProductSearchViaBarcodePermissionForPosScreen.IsChecked = false;


                // The reports master, each sub-group toggle and every report leaf are set to
                // false, so no report toggle keeps an earlier value.
                _AllPermissionsForReports.IsChecked = false;
                _AllPermissionsForMonthlyReports.IsChecked = false;
                _ViewPermissionForMItemWiseSaleReportView.IsChecked = false;
                _ViewPermissionForMOrderWiseSaleReportView.IsChecked = false;
                _ViewPermissionForMShiftItemsWiseSaleReportView.IsChecked = false;
                _ViewPermissionForMShiftOrderWiseSaleReportView.IsChecked = false;
                _ViewPermissionForMEmployeeItemsWiseSaleReportView.IsChecked = false;
                _ViewPermissionForMEmployeeOrderWiseSaleReportView.IsChecked = false;
                _ViewPermissionForMCustomerItemsWiseSaleReportView.IsChecked = false;
                _ViewPermissionForMCustomerOrderWiseSaleReportView.IsChecked = false;
                _ViewPermissionForMReturnedItemsWiseSaleReportView.IsChecked = false;
                _ViewPermissionForMReturnedOrderWiseSaleReportView.IsChecked = false;
                _ViewPermissionForMDiscountItemsWiseSaleReportView.IsChecked = false;
                _ViewPermissionForMDiscountOrderWiseSaleReportView.IsChecked = false;
                _ViewPermissionForMFreeItemsWiseSaleReportView.IsChecked = false;
                _ViewPermissionForMFreeOrderWiseSaleReportView.IsChecked = false;
                _ViewPermissionForMFBRItemsWiseSaleReportView.IsChecked = false;
                _ViewPermissionForMFBROrderWiseSaleReportView.IsChecked = false;
                _ViewPermissionForMPRAItemsWiseSaleReportView.IsChecked = false;
                _ViewPermissionForMPRAOrderWiseSaleReportView.IsChecked = false;

                // The daily report toggles are cleared in the same order in which the grant branch
                // sets them.
                _AllPermissionsForDailyReports.IsChecked = false;
                _ViewPermissionForDItemWiseSaleReportView.IsChecked = false;
                _ViewPermissionForDOrderWiseSaleReportView.IsChecked = false;
                _ViewPermissionForDShiftItemsWiseSaleReportView.IsChecked = false;
                _ViewPermissionForDShiftOrderWiseSaleReportView.IsChecked = false;
                _ViewPermissionForDEmployeeItemsWiseSaleReportView.IsChecked = false;
                _ViewPermissionForDEmployeeOrderWiseSaleReportView.IsChecked = false;
                _ViewPermissionForDCustomerItemsWiseSaleReportView.IsChecked = false;
                _ViewPermissionForDCustomerOrderWiseSaleReportView.IsChecked = false;
                _ViewPermissionForDReturnedItemsWiseSaleReportView.IsChecked = false;
                _ViewPermissionForDReturnedOrderWiseSaleReportView.IsChecked = false;
                _ViewPermissionForDDiscountItemsWiseSaleReportView.IsChecked = false;
                _ViewPermissionForDDiscountOrderWiseSaleReportView.IsChecked = false;
                _ViewPermissionForDFreeItemsWiseSaleReportView.IsChecked = false;
                _ViewPermissionForDFreeOrderWiseSaleReportView.IsChecked = false;
                _ViewPermissionForDFBRItemsWiseSaleReportView.IsChecked = false;
                _ViewPermissionForDFBROrderWiseSaleReportView.IsChecked = false;
                _ViewPermissionForDPRAItemsWiseSaleReportView.IsChecked = false;
                _ViewPermissionForDPRAOrderWiseSaleReportView.IsChecked = false;

                // The export group and its four Excel and CSV leaves are cleared last within the
                // report tree.
                _AllPermissionsForReportExport.IsChecked = false;
                _ExportPermissionForItemWiseExcelSaleReport.IsChecked = false;
                _ExportPermissionForOrderWiseExcelSaleReport.IsChecked = false;
                _ExportPermissionForItemWiseCsvSaleReport.IsChecked = false;
                _ExportPermissionForOrderWiseCsvSaleReport.IsChecked = false;

                _AllPermissionsForShifts.IsChecked = false;
                _AddPermissionForShift.IsChecked = false;
                _ViewPermissionForShift.IsChecked = false;
                _EditPermissionForShift.IsChecked = false;
                _DeletePermissionForShift.IsChecked = false;


                _AllPermissionsForTables.IsChecked = false;
                _AddPermissionForTable.IsChecked = false;
                _ViewPermissionForTable.IsChecked = false;
                _EditPermissionForTable.IsChecked = false;
                _DeletePermissionForTable.IsChecked = false;


                _AllPermissionsForTaxes.IsChecked = false;
                _AddPermissionForTax.IsChecked = false;
                _ViewPermissionForTax.IsChecked = false;
                _EditPermissionForTax.IsChecked = false;
                _DeletePermissionForTax.IsChecked = false;


                _AllPermissionsForUnits.IsChecked = false;
                _AddPermissionForUnit.IsChecked = false;
                _ViewPermissionForUnit.IsChecked = false;
                _EditPermissionForUnit.IsChecked = false;
                _DeletePermissionForUnit.IsChecked = false;


                _AllPermissionsForVendors.IsChecked = false;
                _AddPermissionForVendor.IsChecked = false;
                _ViewPermissionForVendor.IsChecked = false;
                _EditPermissionForVendor.IsChecked = false;
                _DeletePermissionForVendor.IsChecked = false;


                // Clearing also removes every user and user-role toggle.
                _AllPermissionsForUsers.IsChecked = false;
                _AddPermissionForUser.IsChecked = false;
                _ViewPermissionForUser.IsChecked = false;
                _EditPermissionForUser.IsChecked = false;
                _DeletePermissionForUser.IsChecked = false;


                _AllPermissionsForUserRoles.IsChecked = false;
                _AddPermissionForUserRole.IsChecked = false;
                _ViewPermissionForUserRole.IsChecked = false;
                _EditPermissionForUserRole.IsChecked = false;
                _DeletePermissionForUserRole.IsChecked = false;

                _AllPermissionsForVMSs.IsChecked = false;
                _AddPermissionForVMS.IsChecked = false;
                _ViewPermissionForVMS.IsChecked = false;
                _EditPermissionForVMS.IsChecked = false;
                _DeletePermissionForVMS.IsChecked = false;

                _AllPermissionsForRHCT.IsChecked = false;
                _AddPermissionForRHCT.IsChecked = false;
                _ViewPermissionForRHCT.IsChecked = false;
                _EditPermissionForRHCT.IsChecked = false;
                _DeletePermissionForRHCT.IsChecked = false;

                // The master _AllPermissions is never assigned in either branch, so its own state
                // stays whatever the click produced.
                _AllPermissionsForRFCT.IsChecked = false;
                _AddPermissionForRFCT.IsChecked = false;
                _ViewPermissionForRFCT.IsChecked = false;
                _EditPermissionForRFCT.IsChecked = false;
                _DeletePermissionForRFCT.IsChecked = false;
            }
        }
    }
}
