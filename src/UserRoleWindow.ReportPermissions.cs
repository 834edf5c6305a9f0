/*
 * Keeps the role window's permission checkboxes in step, group by group: each group has one master
 * "all" box and a set of child boxes. Clicking a master copies its checked state down to every
 * child in that group, and clicking a child sets the master to true only when every child in the
 * group is checked. The only shared state is the checkboxes' IsChecked values. After updating a
 * group, the report handlers call checkReportsPermissions and most others call
 * checkAllPermissions, always after the group's boxes already hold their final state.
 */
using POS.Model;

using System.Windows;
using System.Windows.Controls;

namespace POS
{
    public partial class UserRoleWindow : Window
    {
        /// <summary>
        /// Handles a click on the monthly-reports master box by pushing its state onto all 18
        /// M-prefixed report boxes: nine item-wise/order-wise pairs (general, Shift, Employee,
        /// Customer, Returned, Discount, Free, FBR, PRA).
        /// </summary>
        private void _AllPermissionsForMonthlyReports_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a bool?, so comparing with true sends both false and null
            // (indeterminate) to the else branch.
            if (_AllPermissionsForMonthlyReports.IsChecked == true)
            {
                // Setting IsChecked from code raises Checked/Unchecked but not Click, so the
                // children's own Click handlers do not run during this cascade.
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


            }
            else
            {
                // The master itself is forced to false here, so a master that was null also ends
                // up plainly unchecked rather than staying indeterminate.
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
            }
            // Runs in both branches, after every monthly child has been set, so it sees the
            // group's final state rather than a half-updated one.
            checkReportsPermissions();
        }

        /// <summary>
        /// Same cascade as the monthly handler, applied to the 18 D-prefixed daily report boxes in
        /// the same nine item-wise/order-wise pairs.
        /// </summary>
        private void _AllPermissionsForDailyReports_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForDailyReports.IsChecked == true)
            {
                // Checking the daily master turns on every daily report view, for example both
                // Shift boxes and both PRA boxes together.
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


            }
            else
            {
                // Unlike the monthly branch, the master is not written here, so a null master
                // keeps its null value while all 18 children become false.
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
            }
            // Called after the children are settled, in either branch, matching the monthly
            // handler.
            checkReportsPermissions();
        }

        /// <summary>
        /// Shared click handler for the individual report boxes; it leaves the masters untouched
        /// and passes all follow-up work to checkReportsPermissions.
        /// </summary>
        private void _PermissionsForSaleReportsView_Click(object sender, RoutedEventArgs e)
        {
            checkReportsPermissions();
        }

        /// <summary>
        /// Shift master: checking it grants Add, View, Edit and Delete on shifts; unchecking it, or
        /// a null state, clears all four.
        /// </summary>
        private void _AllPermissionsForShifts_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForShifts.IsChecked == true)
            {
                _AddPermissionForShift.IsChecked = true;
                _ViewPermissionForShift.IsChecked = true;
                _EditPermissionForShift.IsChecked = true;
                _DeletePermissionForShift.IsChecked = true;
            }
            else
            {
                _AddPermissionForShift.IsChecked = false;
                _ViewPermissionForShift.IsChecked = false;
                _EditPermissionForShift.IsChecked = false;
                _DeletePermissionForShift.IsChecked = false;
            }
            // Called once the four shift boxes hold their new values.
            checkAllPermissions();
        }

        /// <summary>
        /// Reads the _AllPermissionsForReportExport box and copies its state to the four export
        /// boxes: Excel and CSV, each in item-wise and order-wise form.
        /// </summary>
        private void _AllPermissionsForExports_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForReportExport.IsChecked == true)
            {
                _ExportPermissionForItemWiseExcelSaleReport.IsChecked = true;
                _ExportPermissionForOrderWiseExcelSaleReport.IsChecked = true;
                _ExportPermissionForItemWiseCsvSaleReport.IsChecked = true;
                _ExportPermissionForOrderWiseCsvSaleReport.IsChecked = true;
            }
            else
            {
                _ExportPermissionForItemWiseExcelSaleReport.IsChecked = false;
                _ExportPermissionForOrderWiseExcelSaleReport.IsChecked = false;
                _ExportPermissionForItemWiseCsvSaleReport.IsChecked = false;
                _ExportPermissionForOrderWiseCsvSaleReport.IsChecked = false;
            }
            // Follows the same pattern as the entity groups and calls checkAllPermissions, not
            // checkReportsPermissions.
            checkAllPermissions();
        }

        /// <summary>
        /// Recomputes the export master from its four children. Example: Excel item-wise, Excel
        /// order-wise and CSV item-wise checked, CSV order-wise unchecked gives false; checking CSV
        /// order-wise makes all four true, so the master becomes true.
        /// </summary>
        private void _PermissionsForExport_Click(object sender, RoutedEventArgs e)
        {
            // Each comparison with true treats a null child as unchecked, and the result of the &&
            // chain is a plain bool, so the master is never set to null here.
            _AllPermissionsForReportExport.IsChecked = _ExportPermissionForItemWiseExcelSaleReport.IsChecked == true && _ExportPermissionForOrderWiseExcelSaleReport.IsChecked == true &&
                                                       _ExportPermissionForItemWiseCsvSaleReport.IsChecked == true && _ExportPermissionForOrderWiseCsvSaleReport.IsChecked == true;
        }

        /// <summary>
        /// Recomputes the shift master as the AND of Add, View, Edit and Delete; this handler only
        /// updates the master and makes no further call.
        /// </summary>
        private void _PermissionsForShift_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForShifts.IsChecked = _AddPermissionForShift.IsChecked == true && _ViewPermissionForShift.IsChecked == true &&
                                                 _EditPermissionForShift.IsChecked == true && _DeletePermissionForShift.IsChecked == true;
        }

        /// <summary>
        /// Tables master: copies its checked state to the four table boxes, with false and null
        /// both clearing them.
        /// </summary>
        private void _AllPermissionsForTables_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForTables.IsChecked == true)
            {
                _AddPermissionForTable.IsChecked = true;
                _ViewPermissionForTable.IsChecked = true;
                _EditPermissionForTable.IsChecked = true;
                _DeletePermissionForTable.IsChecked = true;
            }
            else
            {
                _AddPermissionForTable.IsChecked = false;
                _ViewPermissionForTable.IsChecked = false;
                _EditPermissionForTable.IsChecked = false;
                _DeletePermissionForTable.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Table child handler. Example: with View and Edit checked and Add and Delete unchecked,
        /// the master becomes false; only all four checked gives true.
        /// </summary>
        private void _PermissionsForTable_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForTables.IsChecked = _AddPermissionForTable.IsChecked == true && _ViewPermissionForTable.IsChecked == true &&
                                                 _EditPermissionForTable.IsChecked == true && _DeletePermissionForTable.IsChecked == true;
            // The master is assigned before this call, so checkAllPermissions sees the table group
            // already consistent.
            checkAllPermissions();
        }

        /// <summary>
        /// Taxes master: cascades its state to Add, View, Edit and Delete for taxes, then runs the
        /// shared check.
        /// </summary>
        private void _AllPermissionsForTaxes_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForTaxes.IsChecked == true)
            {
                _AddPermissionForTax.IsChecked = true;
                _ViewPermissionForTax.IsChecked = true;
                _EditPermissionForTax.IsChecked = true;
                _DeletePermissionForTax.IsChecked = true;
            }
            else
            {
                _AddPermissionForTax.IsChecked = false;
                _ViewPermissionForTax.IsChecked = false;
                _EditPermissionForTax.IsChecked = false;
                _DeletePermissionForTax.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Tax child handler: unchecking any one of the four tax boxes drops the master to false,
        /// and rechecking it restores true only if the other three are still checked.
        /// </summary>
        private void _PermissionsForTax_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForTaxes.IsChecked = _AddPermissionForTax.IsChecked == true && _ViewPermissionForTax.IsChecked == true &&
                                                 _EditPermissionForTax.IsChecked == true && _DeletePermissionForTax.IsChecked == true;

            // Runs after the tax master has been recomputed.
            checkAllPermissions();
        }

        /// <summary>
        /// Units master: same all-or-nothing cascade over the four unit boxes.
        /// </summary>
        private void _AllPermissionsForUnits_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForUnits.IsChecked == true)
            {
                _AddPermissionForUnit.IsChecked = true;
                _ViewPermissionForUnit.IsChecked = true;
                _EditPermissionForUnit.IsChecked = true;
                _DeletePermissionForUnit.IsChecked = true;
            }
            else
            {
                _AddPermissionForUnit.IsChecked = false;
                _ViewPermissionForUnit.IsChecked = false;
                _EditPermissionForUnit.IsChecked = false;
                _DeletePermissionForUnit.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Unit child handler: the master mirrors whether all four unit boxes are checked, treating
        /// a null child as unchecked.
        /// </summary>
        private void _PermissionsForUnit_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForUnits.IsChecked = _AddPermissionForUnit.IsChecked == true && _ViewPermissionForUnit.IsChecked == true &&
                                                 _EditPermissionForUnit.IsChecked == true && _DeletePermissionForUnit.IsChecked == true;

            checkAllPermissions();
        }

        /// <summary>
        /// Vendors master: sets or clears the four vendor boxes together.
        /// </summary>
        private void _AllPermissionsForVendors_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForVendors.IsChecked == true)
            {
                _AddPermissionForVendor.IsChecked = true;
                _ViewPermissionForVendor.IsChecked = true;
                _EditPermissionForVendor.IsChecked = true;
                _DeletePermissionForVendor.IsChecked = true;
            }
            else
            {
                _AddPermissionForVendor.IsChecked = false;
                _ViewPermissionForVendor.IsChecked = false;
                _EditPermissionForVendor.IsChecked = false;
                _DeletePermissionForVendor.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Vendor child handler: recomputes the vendor master from the four boxes before handing
        /// off to checkAllPermissions.
        /// </summary>
        private void _PermissionsForVendor_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForVendors.IsChecked = _AddPermissionForVendor.IsChecked == true && _ViewPermissionForVendor.IsChecked == true &&
                                                  _EditPermissionForVendor.IsChecked == true && _DeletePermissionForVendor.IsChecked == true;

            checkAllPermissions();
        }

        /// <summary>
        /// Users master: grants or removes all four user operations at once.
        /// </summary>
        private void _AllPermissionsForUsers_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForUsers.IsChecked == true)
            {
                _AddPermissionForUser.IsChecked = true;
                _ViewPermissionForUser.IsChecked = true;
                _EditPermissionForUser.IsChecked = true;
                _DeletePermissionForUser.IsChecked = true;
            }
            else
            {
                _AddPermissionForUser.IsChecked = false;
                _ViewPermissionForUser.IsChecked = false;
                _EditPermissionForUser.IsChecked = false;
                _DeletePermissionForUser.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// User child handler: the master becomes true only when Add, View, Edit and Delete for
        /// users are all checked.
        /// </summary>
        private void _PermissionsForUser_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForUsers.IsChecked = _AddPermissionForUser.IsChecked == true && _ViewPermissionForUser.IsChecked == true &&
                                                  _EditPermissionForUser.IsChecked == true && _DeletePermissionForUser.IsChecked == true;

            checkAllPermissions();
        }

        /// <summary>
        /// User-roles master: cascades to the four user-role boxes, the same way as the other
        /// entity groups.
        /// </summary>
        private void _AllPermissionsForUserRoles_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForUserRoles.IsChecked == true)
            {
                _AddPermissionForUserRole.IsChecked = true;
                _ViewPermissionForUserRole.IsChecked = true;
                _EditPermissionForUserRole.IsChecked = true;
                _DeletePermissionForUserRole.IsChecked = true;
            }
            else
            {
                _AddPermissionForUserRole.IsChecked = false;
                _ViewPermissionForUserRole.IsChecked = false;
                _EditPermissionForUserRole.IsChecked = false;
                _DeletePermissionForUserRole.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// User-role child handler: keeps the user-roles master equal to the AND of its four
        /// children.
        /// </summary>
        private void _PermissionsForUserRole_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForUserRoles.IsChecked = _AddPermissionForUserRole.IsChecked == true && _ViewPermissionForUserRole.IsChecked == true &&
                                                    _EditPermissionForUserRole.IsChecked == true && _DeletePermissionForUserRole.IsChecked == true;

            checkAllPermissions();
        }

        /// <summary>
        /// VMSs master: sets or clears the four VMS boxes together.
        /// </summary>
        private void _AllPermissionsForVMSs_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForVMSs.IsChecked == true)
            {
                _AddPermissionForVMS.IsChecked = true;
                _ViewPermissionForVMS.IsChecked = true;
                _EditPermissionForVMS.IsChecked = true;
                _DeletePermissionForVMS.IsChecked = true;
            }
            else
            {
                _AddPermissionForVMS.IsChecked = false;
                _ViewPermissionForVMS.IsChecked = false;
                _EditPermissionForVMS.IsChecked = false;
                _DeletePermissionForVMS.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// VMS child handler: recomputes the VMS master from its four children, then calls
        /// checkAllPermissions.
        /// </summary>
        private void _PermissionsForVMS_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForVMSs.IsChecked = _AddPermissionForVMS.IsChecked == true && _ViewPermissionForVMS.IsChecked == true &&
                                               _EditPermissionForVMS.IsChecked == true && _DeletePermissionForVMS.IsChecked == true;

            checkAllPermissions();
        }

        /// <summary>
        /// RHCT master: cascades its checked state to Add, View, Edit and Delete for RHCT.
        /// </summary>
        private void _AllPermissionsForRHCT_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForRHCT.IsChecked == true)
            {
                _AddPermissionForRHCT.IsChecked = true;
                _ViewPermissionForRHCT.IsChecked = true;
                _EditPermissionForRHCT.IsChecked = true;
                _DeletePermissionForRHCT.IsChecked = true;
            }
            else
            {
                _AddPermissionForRHCT.IsChecked = false;
                _ViewPermissionForRHCT.IsChecked = false;
                _EditPermissionForRHCT.IsChecked = false;
                _DeletePermissionForRHCT.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// RHCT child handler: the master turns true only when all four RHCT boxes are checked, and
        /// false as soon as one is not.
        /// </summary>
        private void _PermissionsForRHCT_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForRHCT.IsChecked = _AddPermissionForRHCT.IsChecked == true && _ViewPermissionForRHCT.IsChecked == true &&
                                               _EditPermissionForRHCT.IsChecked == true && _DeletePermissionForRHCT.IsChecked == true;

            checkAllPermissions();
        }

        /// <summary>
        /// RFCT master: the last entity group, handled with the same cascade as the others.
        /// </summary>
        private void _AllPermissionsForRFCT_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForRFCT.IsChecked == true)
            {
                _AddPermissionForRFCT.IsChecked = true;
                _ViewPermissionForRFCT.IsChecked = true;
                _EditPermissionForRFCT.IsChecked = true;
                _DeletePermissionForRFCT.IsChecked = true;
            }
            else
            {
                _AddPermissionForRFCT.IsChecked = false;
                _ViewPermissionForRFCT.IsChecked = false;
                _EditPermissionForRFCT.IsChecked = false;
                _DeletePermissionForRFCT.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// RFCT child handler: recomputes the RFCT master as the AND of its four children before
        /// the shared check runs.
        /// </summary>
        private void _PermissionsForRFCT_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForRFCT.IsChecked = _AddPermissionForRFCT.IsChecked == true && _ViewPermissionForRFCT.IsChecked == true &&
                                               _EditPermissionForRFCT.IsChecked == true && _DeletePermissionForRFCT.IsChecked == true;

            checkAllPermissions();
        }
    }
}
