/*
 * Keeps the window's master permission checkbox in step with every individual and section-level
 * permission checkbox on the role form. A single private method in the UserRoleWindow partial
 * class reads the IsChecked state of each listed permission box and writes one combined result to
 * _AllPermissions. The method keeps no state of its own. The checkbox controls are the shared
 * state, so its result reflects the boxes only as they stand at the moment it is called.
 */
using System.Windows;
using System.Windows.Controls;
using log4net;
using Xceed.Wpf.Toolkit;
using Forms = System.Windows.Forms;
using POS.Model;

namespace POS
{
    // <summary>
    // Interaction logic for UserRoleWindow.xaml
    // </summary>
    public partial class UserRoleWindow : Window
    {
        /// <summary>
        /// Derives the master box's state as a logical AND over the whole permission tree. It reads
        /// the leaf boxes for add, view, edit, delete, update, export, search and report views, and
        /// also the section-level AllPermissionsFor boxes. The master box is therefore set only
        /// when each section box is ticked along with all of its leaves. A box left out of the
        /// condition has no effect on the master box, so any new permission box on the form needs a
        /// matching term here before it can influence _AllPermissions.
        /// </summary>
        private void checkAllPermissions()
        {
                 // IsChecked on a WPF CheckBox is a nullable bool, so comparing with == true
                 // treats both false and the indeterminate null state as unchecked. The && chain
                 // short-circuits and stops at the first box that is not true. Groups differ in
                 // size: the premises settings group has only an update box, and the stock group
                 // has only a view box. The RHCT and RFCT groups add their four leaf boxes with no
                 // section-level box. For example, if every box is ticked except
                 // _DeletePermissionForTax, the chain fails at that term and the else branch runs.
                 if(_AllPermissionsForBrands.IsChecked == true && _AddPermissionForBrand.IsChecked == true && _ViewPermissionForBrand.IsChecked == true && _EditPermissionForBrand.IsChecked == true && _DeletePermissionForBrand.IsChecked == true && 
_AllPermissionsForCurrencies.IsChecked == true && _AddPermissionForCurrency.IsChecked == true && _ViewPermissionForCurrency.IsChecked == true && _EditPermissionForCurrency.IsChecked == true && _DeletePermissionForCurrency.IsChecked == true && 
_AllPermissionsForClouds.IsChecked == true && _AddPermissionForCloud.IsChecked == true && _ViewPermissionForCloud.IsChecked == true && _EditPermissionForCloud.IsChecked == true && _DeletePermissionForCloud.IsChecked == true && 
_AllPermissionsForCustomers.IsChecked == true && _AddPermissionForCustomer.IsChecked == true && _ViewPermissionForCustomer.IsChecked == true && _EditPermissionForCustomer.IsChecked == true && _DeletePermissionForCustomer.IsChecked == true && 
_AllPermissionsForEmployees.IsChecked == true && _AddPermissionForEmployee.IsChecked == true && _ViewPermissionForEmployee.IsChecked == true && _EditPermissionForEmployee.IsChecked == true && _DeletePermissionForEmployee.IsChecked == true && 
_AllPermissionsForFBRs.IsChecked == true && _AddPermissionForFBR.IsChecked == true && _ViewPermissionForFBR.IsChecked == true && _EditPermissionForFBR.IsChecked == true && _DeletePermissionForFBR.IsChecked == true && 
_AllPermissionsForManufacturers.IsChecked == true && _AddPermissionForManufacturer.IsChecked == true && _ViewPermissionForManufacturer.IsChecked == true && _EditPermissionForManufacturer.IsChecked == true && _DeletePermissionForManufacturer.IsChecked == true && 
_AllPermissionsForPremises.IsChecked == true && _AddPermissionForPremises.IsChecked == true && _ViewPermissionForPremises.IsChecked == true && _EditPermissionForPremises.IsChecked == true && _DeletePermissionForPremises.IsChecked == true && 
_AllPermissionsForPRAs.IsChecked == true && _AddPermissionForPRA.IsChecked == true && _ViewPermissionForPRA.IsChecked == true && _EditPermissionForPRA.IsChecked == true && _DeletePermissionForPRA.IsChecked == true && 
_AllPermissionsForPremisesSettings.IsChecked == true && _UpdatePermissionForPremises.IsChecked == true && 
_AllPermissionsForProductCategories.IsChecked == true && _AddPermissionForProductCategory.IsChecked == true && _ViewPermissionForProductCategory.IsChecked == true && _EditPermissionForProductCategory.IsChecked == true && _DeletePermissionForProductCategory.IsChecked == true && 
_AllPermissionsForProductSubCategories.IsChecked == true && _AddPermissionForProductSubCategory.IsChecked == true && _ViewPermissionForProductSubCategory.IsChecked == true && _EditPermissionForProductSubCategory.IsChecked == true && _DeletePermissionForProductSubCategory.IsChecked == true && 
_AllPermissionsForProducts.IsChecked == true && _AddPermissionForProduct.IsChecked == true && _ViewPermissionForProduct.IsChecked == true && _EditPermissionForProduct.IsChecked == true && _DeletePermissionForProduct.IsChecked == true && 
_AllPermissionsForPurchaseOrders.IsChecked == true && _AddPermissionForPurchaseOrder.IsChecked == true && _ViewPermissionForPurchaseOrder.IsChecked == true && _EditPermissionForPurchaseOrder.IsChecked == true && _DeletePermissionForPurchaseOrder.IsChecked == true && 
_AllPermissionsForStocks.IsChecked == true && _ViewPermissionForStock.IsChecked == true && 
_AllPermissionsForPosScreen.IsChecked == true && _AddPermissionForPosSale.IsChecked == true && _ViewPermissionForPosSale.IsChecked == true && _EditPermissionForPosSale.IsChecked == true && _DeletePermissionForPosSale.IsChecked == true && _ViewPermissionForPosScreen.IsChecked == true && _ProductSearchViaKeywordPermissionForPosScreen.IsChecked == true && _ProductSearchViaSkuPermissionForPosScreen.IsChecked == true && _ProductSearchViaBarcodePermissionForPosScreen.IsChecked == true && 
_AllPermissionsForReports.IsChecked == true && _AllPermissionsForMonthlyReports.IsChecked == true && _ViewPermissionForMItemWiseSaleReportView.IsChecked == true && _ViewPermissionForMOrderWiseSaleReportView.IsChecked == true && _ViewPermissionForMShiftItemsWiseSaleReportView.IsChecked == true && _ViewPermissionForMShiftOrderWiseSaleReportView.IsChecked == true && _ViewPermissionForMEmployeeItemsWiseSaleReportView.IsChecked == true && _ViewPermissionForMEmployeeOrderWiseSaleReportView.IsChecked == true && _ViewPermissionForMCustomerItemsWiseSaleReportView.IsChecked == true && _ViewPermissionForMCustomerOrderWiseSaleReportView.IsChecked == true && _ViewPermissionForMReturnedItemsWiseSaleReportView.IsChecked == true && _ViewPermissionForMReturnedOrderWiseSaleReportView.IsChecked == true && _ViewPermissionForMDiscountItemsWiseSaleReportView.IsChecked == true && _ViewPermissionForMDiscountOrderWiseSaleReportView.IsChecked == true && _ViewPermissionForMFreeItemsWiseSaleReportView.IsChecked == true && _ViewPermissionForMFreeOrderWiseSaleReportView.IsChecked == true && _ViewPermissionForMFBRItemsWiseSaleReportView.IsChecked == true && _ViewPermissionForMFBROrderWiseSaleReportView.IsChecked == true && _ViewPermissionForMPRAItemsWiseSaleReportView.IsChecked == true && _ViewPermissionForMPRAOrderWiseSaleReportView.IsChecked == true && 
_AllPermissionsForDailyReports.IsChecked == true && _ViewPermissionForDItemWiseSaleReportView.IsChecked == true && _ViewPermissionForDOrderWiseSaleReportView.IsChecked == true && _ViewPermissionForDShiftItemsWiseSaleReportView.IsChecked == true && _ViewPermissionForDShiftOrderWiseSaleReportView.IsChecked == true && _ViewPermissionForDEmployeeItemsWiseSaleReportView.IsChecked == true && _ViewPermissionForDEmployeeOrderWiseSaleReportView.IsChecked == true && _ViewPermissionForDCustomerItemsWiseSaleReportView.IsChecked == true && _ViewPermissionForDCustomerOrderWiseSaleReportView.IsChecked == true && _ViewPermissionForDReturnedItemsWiseSaleReportView.IsChecked == true && _ViewPermissionForDReturnedOrderWiseSaleReportView.IsChecked == true && _ViewPermissionForDDiscountItemsWiseSaleReportView.IsChecked == true && _ViewPermissionForDDiscountOrderWiseSaleReportView.IsChecked == true && _ViewPermissionForDFreeItemsWiseSaleReportView.IsChecked == true && _ViewPermissionForDFreeOrderWiseSaleReportView.IsChecked == true && _ViewPermissionForDFBRItemsWiseSaleReportView.IsChecked == true && _ViewPermissionForDFBROrderWiseSaleReportView.IsChecked == true && _ViewPermissionForDPRAItemsWiseSaleReportView.IsChecked == true && _ViewPermissionForDPRAOrderWiseSaleReportView.IsChecked == true && 
_AllPermissionsForReportExport.IsChecked == true && _ExportPermissionForItemWiseExcelSaleReport.IsChecked == true && _ExportPermissionForOrderWiseExcelSaleReport.IsChecked == true && _ExportPermissionForItemWiseCsvSaleReport.IsChecked == true && _ExportPermissionForOrderWiseCsvSaleReport.IsChecked == true && 
_AllPermissionsForShifts.IsChecked == true && _AddPermissionForShift.IsChecked == true && _ViewPermissionForShift.IsChecked == true && _EditPermissionForShift.IsChecked == true && _DeletePermissionForShift.IsChecked == true && 
_AllPermissionsForTables.IsChecked == true && _AddPermissionForTable.IsChecked == true && _ViewPermissionForTable.IsChecked == true && _EditPermissionForTable.IsChecked == true && _DeletePermissionForTable.IsChecked == true && 
_AllPermissionsForTaxes.IsChecked == true && _AddPermissionForTax.IsChecked == true && _ViewPermissionForTax.IsChecked == true && _EditPermissionForTax.IsChecked == true && _DeletePermissionForTax.IsChecked == true && 
_AllPermissionsForUnits.IsChecked == true && _AddPermissionForUnit.IsChecked == true && _ViewPermissionForUnit.IsChecked == true && _EditPermissionForUnit.IsChecked == true && _DeletePermissionForUnit.IsChecked == true && 
_AllPermissionsForVendors.IsChecked == true && _AddPermissionForVendor.IsChecked == true && _ViewPermissionForVendor.IsChecked == true && _EditPermissionForVendor.IsChecked == true && _DeletePermissionForVendor.IsChecked == true && 
_AllPermissionsForUsers.IsChecked == true && _AddPermissionForUser.IsChecked == true && _ViewPermissionForUser.IsChecked == true && _EditPermissionForUser.IsChecked == true && _DeletePermissionForUser.IsChecked == true && 
_AllPermissionsForUserRoles.IsChecked == true && _AddPermissionForUserRole.IsChecked == true && _ViewPermissionForUserRole.IsChecked == true && _EditPermissionForUserRole.IsChecked == true && _DeletePermissionForUserRole.IsChecked == true && 
_AllPermissionsForVMSs.IsChecked == true && _AddPermissionForVMS.IsChecked == true && _ViewPermissionForVMS.IsChecked == true && _EditPermissionForVMS.IsChecked == true && _DeletePermissionForVMS.IsChecked == true && 
_AddPermissionForRHCT.IsChecked == true && _ViewPermissionForRHCT.IsChecked == true && _EditPermissionForRHCT.IsChecked == true && _DeletePermissionForRHCT.IsChecked == true && 
_AddPermissionForRFCT.IsChecked == true && _ViewPermissionForRFCT.IsChecked == true && _EditPermissionForRFCT.IsChecked == true && _DeletePermissionForRFCT.IsChecked == true )
                {
                    // Reached only when every listed box is exactly true. A plain true is assigned
                    // here rather than a copy of any child's nullable value, so this method never
                    // leaves the master box in the indeterminate state.
                    _AllPermissions.IsChecked = true;
                }
                else
                {
                    // Any single false or null box in any section clears the master box. This
                    // branch also runs when only a section-level box such as
                    // _AllPermissionsForReports is unchecked while all of its report view boxes
                    // are ticked, because section boxes are tested alongside their leaves. Writing
                    // false explicitly means a master box that was ticked before is cleared as
                    // soon as one permission is removed.
                    _AllPermissions.IsChecked = false;
                }
        }

    }
}
