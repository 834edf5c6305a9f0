/*
 * Keeps the role window's "all permissions" group checkboxes in step with their child permission
 * checkboxes for stock, POS sale and screen, and the monthly and daily reports. Group-box handlers
 * push their own state down to every child they cover. Child handlers and checkReportsPermissions
 * pull state up, so a group box is checked only when every child it covers is checked. Nothing is
 * stored beyond the checkboxes' IsChecked values, which act as the shared state. Every path ends
 * by calling checkAllPermissions after the group boxes are updated, so that call reads the new
 * values.
 */
using System.Windows;
using System.Windows.Controls;

namespace POS
{
    public partial class UserRoleWindow : Window
    {
       

        /// <summary>
        /// Handles clicks on the stock permission boxes. The stock group has only one child that
        /// this method reads, so the group box simply mirrors the view box: checked gives true, and
        /// unchecked or indeterminate gives false.
        /// </summary>
        private void _PermissionsForStock_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so "== true" treats both null and false as not
            // granted. The ternary then turns that plain bool into the nullable value the property
            // takes.
            this._AllPermissionsForStocks.IsChecked = (this._ViewPermissionForStock.IsChecked == true) ? true : false;
            // Runs after the stock group box is set, so checkAllPermissions sees the new stock
            // state rather than the old one.
            checkAllPermissions();
        }

        /// <summary>
        /// Handles clicks on the POS group box and copies its state down to all eight boxes it
        /// covers. These are the four sale actions (add, view, edit and delete), screen view, and
        /// product search by keyword, SKU and barcode.
        /// </summary>
        private void _AllPermissionsForPosScreen_Click(object sender, RoutedEventArgs e)
        {
            // Only an explicit true grants the permissions. An indeterminate (null) state falls
            // into the else branch and clears all eight boxes, just as unchecked does.
            if (this._AllPermissionsForPosScreen.IsChecked == true)
            {
                // Setting IsChecked in code does not go through _PermissionsForPosSale_Click. The
                // group box is therefore not recalculated here, and it stays as the user left it.
                this._AddPermissionForPosSale.IsChecked = true;
                this._ViewPermissionForPosSale.IsChecked = true;
                this._EditPermissionForPosSale.IsChecked = true;
                this._DeletePermissionForPosSale.IsChecked = true;
                this._ViewPermissionForPosScreen.IsChecked = true;
                this._ProductSearchViaKeywordPermissionForPosScreen.IsChecked = true;
                this._ProductSearchViaSkuPermissionForPosScreen.IsChecked = true;
                this._ProductSearchViaBarcodePermissionForPosScreen.IsChecked = true;
            }
            else
            {
                // Clearing mirrors the branch above box for box. Any box added to one list must
                // also be added to the other, or it will be granted but never revoked, or the
                // reverse.
                this._AddPermissionForPosSale.IsChecked = false;
                this._ViewPermissionForPosSale.IsChecked = false;
                this._EditPermissionForPosSale.IsChecked = false;
                this._DeletePermissionForPosSale.IsChecked = false;
                this._ViewPermissionForPosScreen.IsChecked = false;
                this._ProductSearchViaKeywordPermissionForPosScreen.IsChecked = false;
                this._ProductSearchViaSkuPermissionForPosScreen.IsChecked = false;
                this._ProductSearchViaBarcodePermissionForPosScreen.IsChecked = false;
            }
            // Called once, after all eight children are written, so the overall check sees a
            // consistent POS group.
            checkAllPermissions();
        }

        /// <summary>
        /// Handles clicks on any of the eight POS child boxes and recomputes the POS group box from
        /// them. If any child is unchecked or indeterminate, the group box is cleared.
        /// </summary>
        private void _PermissionsForPosSale_Click(object sender, RoutedEventArgs e)
        {
            
            // Each of the eight terms must be exactly true. For example, with seven boxes checked
            // and barcode search unchecked, the chain fails on its last term and the group box
            // becomes false. The box list here must match the eight boxes set in
            // _AllPermissionsForPosScreen_Click, or the group state and its children can drift
            // apart.
            this._AllPermissionsForPosScreen.IsChecked = (this._AddPermissionForPosSale.IsChecked == true && this._ViewPermissionForPosSale.IsChecked == true && this._EditPermissionForPosSale.IsChecked == true && this._DeletePermissionForPosSale.IsChecked == true && this._ViewPermissionForPosScreen.IsChecked == true && this._ProductSearchViaKeywordPermissionForPosScreen.IsChecked == true && this._ProductSearchViaSkuPermissionForPosScreen.IsChecked == true && this._ProductSearchViaBarcodePermissionForPosScreen.IsChecked == true ) ? true : false;
            // Runs after the POS group box is recomputed, so checkAllPermissions sees the new
            // value.
            checkAllPermissions();
        }

        /// <summary>
        /// Handles clicks on the top-level reports box and sets 38 boxes to match it. These are the
        /// monthly group box with its 18 report views and the daily group box with its 18 report
        /// views.
        /// </summary>
        private void _AllPermissionsForReports_Click(object sender, RoutedEventArgs e)
        {
            // As with the POS group, only an explicit true grants access, and a null state clears
            // everything.
            if (this._AllPermissionsForReports.IsChecked == true)
            {
                // The monthly and daily group boxes are written directly along with their
                // children. This keeps the three levels consistent without recomputing them
                // through checkReportsPermissions.
                this._AllPermissionsForMonthlyReports.IsChecked = true;
                this._ViewPermissionForMItemWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForMOrderWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForMShiftItemsWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForMShiftOrderWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForMEmployeeItemsWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForMEmployeeOrderWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForMCustomerItemsWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForMCustomerOrderWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForMReturnedItemsWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForMReturnedOrderWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForMDiscountItemsWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForMDiscountOrderWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForMFreeItemsWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForMFreeOrderWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForMFBRItemsWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForMFBROrderWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForMPRAItemsWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForMPRAOrderWiseSaleReportView.IsChecked = true;
                // The daily block follows the same 18 report kinds in the same order as the
                // monthly block, with the D prefix instead of M.
                this._AllPermissionsForDailyReports.IsChecked = true;
                this._ViewPermissionForDItemWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForDOrderWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForDShiftItemsWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForDShiftOrderWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForDEmployeeItemsWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForDEmployeeOrderWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForDCustomerItemsWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForDCustomerOrderWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForDReturnedItemsWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForDReturnedOrderWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForDDiscountItemsWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForDDiscountOrderWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForDFreeItemsWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForDFreeOrderWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForDFBRItemsWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForDFBROrderWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForDPRAItemsWiseSaleReportView.IsChecked = true;
                this._ViewPermissionForDPRAOrderWiseSaleReportView.IsChecked = true;
            }
            else
            {
                // The clearing branch lists the same 38 boxes as the granting branch. Keep the two
                // lists identical when adding or removing a report type.
                this._AllPermissionsForMonthlyReports.IsChecked = false;
                this._ViewPermissionForMItemWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForMOrderWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForMShiftItemsWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForMShiftOrderWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForMEmployeeItemsWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForMEmployeeOrderWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForMCustomerItemsWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForMCustomerOrderWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForMReturnedItemsWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForMReturnedOrderWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForMDiscountItemsWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForMDiscountOrderWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForMFreeItemsWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForMFreeOrderWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForMFBRItemsWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForMFBROrderWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForMPRAItemsWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForMPRAOrderWiseSaleReportView.IsChecked = false;
                // Clears the daily group box before its children, matching the order used for the
                // monthly block above.
                this._AllPermissionsForDailyReports.IsChecked = false;
                this._ViewPermissionForDItemWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForDOrderWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForDShiftItemsWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForDShiftOrderWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForDEmployeeItemsWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForDEmployeeOrderWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForDCustomerItemsWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForDCustomerOrderWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForDReturnedItemsWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForDReturnedOrderWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForDDiscountItemsWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForDDiscountOrderWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForDFreeItemsWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForDFreeOrderWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForDFBRItemsWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForDFBROrderWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForDPRAItemsWiseSaleReportView.IsChecked = false;
                this._ViewPermissionForDPRAOrderWiseSaleReportView.IsChecked = false;
            }
            // Reached on both branches, so the overall check runs whether reports were granted or
            // revoked.
            checkAllPermissions();
        }

        /// <summary>
        /// Recomputes the three report group boxes from the 36 report view boxes, working
        /// bottom-up, then runs the overall check. The monthly and daily groups are computed first
        /// because the reports group reads them.
        /// </summary>
        void checkReportsPermissions()
        {
            // The monthly group is true only when all 18 monthly view boxes are exactly true. For
            // example, if only the returned-order monthly report is unchecked, this evaluates to
            // false.
            this._AllPermissionsForMonthlyReports.IsChecked = (this._ViewPermissionForMItemWiseSaleReportView.IsChecked == true && this._ViewPermissionForMOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForMShiftItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForMShiftOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForMEmployeeItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForMEmployeeOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForMCustomerItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForMCustomerOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForMReturnedItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForMReturnedOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForMDiscountItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForMDiscountOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForMFreeItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForMFreeOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForMFBRItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForMFBROrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForMPRAItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForMPRAOrderWiseSaleReportView.IsChecked == true) ? true : false;

            // The daily group box is computed the same way from its own 18 daily boxes and does
            // not depend on the monthly result. A gap in the daily list leaves the monthly group
            // box unchanged.
            this._AllPermissionsForDailyReports.IsChecked = (this._ViewPermissionForDItemWiseSaleReportView.IsChecked == true && this._ViewPermissionForDOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForDShiftItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForDShiftOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForDEmployeeItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForDEmployeeOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForDCustomerItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForDCustomerOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForDReturnedItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForDReturnedOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForDDiscountItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForDDiscountOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForDFreeItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForDFreeOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForDFBRItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForDFBROrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForDPRAItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForDPRAOrderWiseSaleReportView.IsChecked == true) ? true : false;
            
            // Reads the monthly and daily group boxes just set above, plus all 36 children. The
            // group boxes come from these same children, so the result equals "all 36 report views
            // checked." For example, one unchecked daily report clears both the daily group and
            // this box, while the monthly group stays checked.
            this._AllPermissionsForReports.IsChecked = (this._AllPermissionsForMonthlyReports.IsChecked == true && this._ViewPermissionForMItemWiseSaleReportView.IsChecked == true && this._ViewPermissionForMOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForMShiftItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForMShiftOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForMEmployeeItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForMEmployeeOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForMCustomerItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForMCustomerOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForMReturnedItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForMReturnedOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForMDiscountItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForMDiscountOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForMFreeItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForMFreeOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForMFBRItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForMFBROrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForMPRAItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForMPRAOrderWiseSaleReportView.IsChecked == true && this._AllPermissionsForDailyReports.IsChecked == true && this._ViewPermissionForDItemWiseSaleReportView.IsChecked == true && this._ViewPermissionForDOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForDShiftItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForDShiftOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForDEmployeeItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForDEmployeeOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForDCustomerItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForDCustomerOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForDReturnedItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForDReturnedOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForDDiscountItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForDDiscountOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForDFreeItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForDFreeOrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForDFBRItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForDFBROrderWiseSaleReportView.IsChecked == true && this._ViewPermissionForDPRAItemsWiseSaleReportView.IsChecked == true && this._ViewPermissionForDPRAOrderWiseSaleReportView.IsChecked == true) ? true : false;

            // Runs last, after all three report group boxes are final, so checkAllPermissions
            // reads the updated report state.
            checkAllPermissions();
        }

    }

}
