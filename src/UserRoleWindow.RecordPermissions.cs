/*
 * Keeps the user role window's permission check boxes in step, with one "all" box per record kind
 * and that kind's action boxes beneath it. A handler named _AllPermissionsFor... copies the state
 * of its "all" box onto the group's action boxes: Add, View, Edit and Delete in most groups, and a
 * single box for premises settings and for stocks. A handler named _PermissionsFor... works the
 * other way, rebuilding the "all" box from the current state of the group's action boxes. Every
 * handler here ends by calling checkAllPermissions, so it runs after the group's boxes have
 * reached their final state.
 */
using MaterialDesignThemes.Wpf;
using System.Windows;
using System.Windows.Controls;

namespace POS
{
    /// <summary>
    /// Interaction logic for UserRole.xaml
    /// </summary>
    public partial class UserRoleWindow : Window
    {

        /// <summary>
        /// Pushes the brand "all" box onto the four brand action boxes. IsChecked is a bool?, and
        /// only an exact true selects the first branch. A null (indeterminate) "all" box therefore
        /// clears every action box, just as false does. In WPF, setting IsChecked from code does
        /// not raise Click, so the action boxes' own Click handler does not run here and the two
        /// handlers cannot call each other in a loop.
        /// </summary>
        private void _AllPermissionsForBrands_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForBrands.IsChecked == true)
            {
                // The branches set plain true or false, so after this handler no brand action box
                // is left indeterminate.
                _AddPermissionForBrand.IsChecked = true;
                _ViewPermissionForBrand.IsChecked = true;
                _EditPermissionForBrand.IsChecked = true;
                _DeletePermissionForBrand.IsChecked = true;
            }
            else
            {
                _AddPermissionForBrand.IsChecked = false;
                _ViewPermissionForBrand.IsChecked = false;
                _EditPermissionForBrand.IsChecked = false;
                _DeletePermissionForBrand.IsChecked = false;
            }
            // This is called last so that checkAllPermissions sees the four brand boxes as just
            // set, not as they were before the click.
            checkAllPermissions();
        }

        /// <summary>
        /// The sender is never read, so this one handler can serve all four brand action boxes. It
        /// recomputes from all four boxes instead of from the clicked one. For example, with Add,
        /// View and Edit checked and Delete unchecked, the "all" box becomes false. Checking Delete
        /// then makes it true.
        /// </summary>
        private void _PermissionsForBrand_Click(object sender, RoutedEventArgs e)
        {
            // Each test compares with true, so an indeterminate action box counts as unchecked.
            // The conditional yields a plain bool, so the "all" box is set to true or false and
            // never to null.
            _AllPermissionsForBrands.IsChecked = _AddPermissionForBrand.IsChecked == true && _ViewPermissionForBrand.IsChecked == true && _EditPermissionForBrand.IsChecked == true && _DeletePermissionForBrand.IsChecked == true ? true : false;
            checkAllPermissions();
        }

        /// <summary>
        /// Applies the brand rule to currencies: the state of the "all" box, with null read as
        /// false, is copied to the four currency action boxes, and checkAllPermissions follows.
        /// </summary>
        private void _AllPermissionsForCurrencies_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForCurrencies.IsChecked == true)
            {
                _AddPermissionForCurrency.IsChecked = true;
                _ViewPermissionForCurrency.IsChecked = true;
                _EditPermissionForCurrency.IsChecked = true;
                _DeletePermissionForCurrency.IsChecked = true;
            }
            else
            {
                _AddPermissionForCurrency.IsChecked = false;
                _ViewPermissionForCurrency.IsChecked = false;
                _EditPermissionForCurrency.IsChecked = false;
                _DeletePermissionForCurrency.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Checks the currency "all" box only while Add, View, Edit and Delete for currency are all
        /// exactly true. If any of them is false or null, the "all" box is cleared.
        /// </summary>
        private void _PermissionsForCurrency_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForCurrencies.IsChecked = _AddPermissionForCurrency.IsChecked == true && _ViewPermissionForCurrency.IsChecked == true && _EditPermissionForCurrency.IsChecked == true && _DeletePermissionForCurrency.IsChecked == true ? true : false;
            checkAllPermissions();
        }

        /// <summary>
        /// Copies the cloud "all" box onto the cloud Add, View, Edit and Delete boxes. These are
        /// code-side changes, so they raise no Click and the cloud action handler below does not
        /// fire.
        /// </summary>
        private void _AllPermissionsForClouds_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForClouds.IsChecked == true)
            {
                _AddPermissionForCloud.IsChecked = true;
                _ViewPermissionForCloud.IsChecked = true;
                _EditPermissionForCloud.IsChecked = true;
                _DeletePermissionForCloud.IsChecked = true;
            }
            else
            {
                _AddPermissionForCloud.IsChecked = false;
                _ViewPermissionForCloud.IsChecked = false;
                _EditPermissionForCloud.IsChecked = false;
                _DeletePermissionForCloud.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Rebuilds the cloud "all" box from its four action boxes. Unchecking any one of them, say
        /// View, clears the "all" box even though the other three stay checked.
        /// </summary>
        private void _PermissionsForCloud_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForClouds.IsChecked = _AddPermissionForCloud.IsChecked == true && _ViewPermissionForCloud.IsChecked == true && _EditPermissionForCloud.IsChecked == true && _DeletePermissionForCloud.IsChecked == true ? true : false;
            checkAllPermissions();
        }

        /// <summary>
        /// Copies the customer "all" box onto the customer action boxes. The first branch needs an
        /// exact true; unchecked and indeterminate both take the clearing branch.
        /// </summary>
        private void _AllPermissionsForCustomers_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForCustomers.IsChecked == true)
            {
                _AddPermissionForCustomer.IsChecked = true;
                _ViewPermissionForCustomer.IsChecked = true;
                _EditPermissionForCustomer.IsChecked = true;
                _DeletePermissionForCustomer.IsChecked = true;
            }
            else
            {
                _AddPermissionForCustomer.IsChecked = false;
                _ViewPermissionForCustomer.IsChecked = false;
                _EditPermissionForCustomer.IsChecked = false;
                _DeletePermissionForCustomer.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Checks the customer "all" box only when all four customer action boxes hold true. The
        /// result then goes on to checkAllPermissions.
        /// </summary>
        private void _PermissionsForCustomer_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForCustomers.IsChecked = _AddPermissionForCustomer.IsChecked == true && _ViewPermissionForCustomer.IsChecked == true && _EditPermissionForCustomer.IsChecked == true && _DeletePermissionForCustomer.IsChecked == true ? true : false;
            checkAllPermissions();
        }

        /// <summary>
        /// Sets the four employee action boxes from the employee "all" box. This is done before
        /// checkAllPermissions so that call reads the updated group.
        /// </summary>
        private void _AllPermissionsForEmployees_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForEmployees.IsChecked == true)
            {
                _AddPermissionForEmployee.IsChecked = true;
                _ViewPermissionForEmployee.IsChecked = true;
                _EditPermissionForEmployee.IsChecked = true;
                _DeletePermissionForEmployee.IsChecked = true;
            }
            else
            {
                _AddPermissionForEmployee.IsChecked = false;
                _ViewPermissionForEmployee.IsChecked = false;
                _EditPermissionForEmployee.IsChecked = false;
                _DeletePermissionForEmployee.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Recomputes the employee "all" box from the current Add, View, Edit and Delete boxes,
        /// whichever one was clicked.
        /// </summary>
        private void _PermissionsForEmployee_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForEmployees.IsChecked = _AddPermissionForEmployee.IsChecked == true && _ViewPermissionForEmployee.IsChecked == true && _EditPermissionForEmployee.IsChecked == true && _DeletePermissionForEmployee.IsChecked == true ? true : false;
            checkAllPermissions();
        }

        /// <summary>
        /// Copies the FBR "all" box onto its four action boxes. As in every group, a null state is
        /// treated as unchecked.
        /// </summary>
        private void _AllPermissionsForFBRs_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForFBRs.IsChecked == true)
            {
                _AddPermissionForFBR.IsChecked = true;
                _ViewPermissionForFBR.IsChecked = true;
                _EditPermissionForFBR.IsChecked = true;
                _DeletePermissionForFBR.IsChecked = true;
            }
            else
            {
                _AddPermissionForFBR.IsChecked = false;
                _ViewPermissionForFBR.IsChecked = false;
                _EditPermissionForFBR.IsChecked = false;
                _DeletePermissionForFBR.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Checks the FBR "all" box only while all four FBR action boxes are exactly true.
        /// </summary>
        private void _PermissionsForFBR_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForFBRs.IsChecked = _AddPermissionForFBR.IsChecked == true && _ViewPermissionForFBR.IsChecked == true && _EditPermissionForFBR.IsChecked == true && _DeletePermissionForFBR.IsChecked == true ? true : false;
            checkAllPermissions();
        }

        /// <summary>
        /// Copies the manufacturer "all" box onto the manufacturer action boxes. The "all" box
        /// keeps whatever state the click gave it; only the action boxes are written.
        /// </summary>
        private void _AllPermissionsForManufacturers_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForManufacturers.IsChecked == true)
            {
                _AddPermissionForManufacturer.IsChecked = true;
                _ViewPermissionForManufacturer.IsChecked = true;
                _EditPermissionForManufacturer.IsChecked = true;
                _DeletePermissionForManufacturer.IsChecked = true;
            }
            else
            {
                _AddPermissionForManufacturer.IsChecked = false;
                _ViewPermissionForManufacturer.IsChecked = false;
                _EditPermissionForManufacturer.IsChecked = false;
                _DeletePermissionForManufacturer.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Rebuilds the manufacturer "all" box from its four action boxes, then calls
        /// checkAllPermissions.
        /// </summary>
        private void _PermissionsForManufacturer_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForManufacturers.IsChecked = _AddPermissionForManufacturer.IsChecked == true && _ViewPermissionForManufacturer.IsChecked == true && _EditPermissionForManufacturer.IsChecked == true && _DeletePermissionForManufacturer.IsChecked == true ? true : false;
            checkAllPermissions();
        }

        /// <summary>
        /// Copies the order type "all" box onto the order type Add, View, Edit and Delete boxes.
        /// </summary>
        private void _AllPermissionsForOrderType_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForOrderType.IsChecked == true)
            {
                _AddPermissionForOrderType.IsChecked = true;
                _ViewPermissionForOrderType.IsChecked = true;
                _EditPermissionForOrderType.IsChecked = true;
                _DeletePermissionForOrderType.IsChecked = true;
            }
            else
            {
                _AddPermissionForOrderType.IsChecked = false;
                _ViewPermissionForOrderType.IsChecked = false;
                _EditPermissionForOrderType.IsChecked = false;
                _DeletePermissionForOrderType.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Checks the order type "all" box only when all four order type action boxes are true. If
        /// any is false or null, it is cleared.
        /// </summary>
        private void _PermissionsForOrderType_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForOrderType.IsChecked = _AddPermissionForOrderType.IsChecked == true && _ViewPermissionForOrderType.IsChecked == true && _EditPermissionForOrderType.IsChecked == true && _DeletePermissionForOrderType.IsChecked == true ? true : false;
            checkAllPermissions();
        }

        /// <summary>
        /// Copies the payment method "all" box onto its four action boxes. A null state clears
        /// them, the same as unchecked.
        /// </summary>
        private void _AllPermissionsForPaymentMethod_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForPaymentMethod.IsChecked == true)
            {
                _AddPermissionForPaymentMethod.IsChecked = true;
                _ViewPermissionForPaymentMethod.IsChecked = true;
                _EditPermissionForPaymentMethod.IsChecked = true;
                _DeletePermissionForPaymentMethod.IsChecked = true;
            }
            else
            {
                _AddPermissionForPaymentMethod.IsChecked = false;
                _ViewPermissionForPaymentMethod.IsChecked = false;
                _EditPermissionForPaymentMethod.IsChecked = false;
                _DeletePermissionForPaymentMethod.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Recomputes the payment method "all" box from its action boxes, so it reads true only
        /// with every one of the four checked.
        /// </summary>
        private void _PermissionsForPaymentMethod_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForPaymentMethod.IsChecked = _AddPermissionForPaymentMethod.IsChecked == true && _ViewPermissionForPaymentMethod.IsChecked == true && _EditPermissionForPaymentMethod.IsChecked == true && _DeletePermissionForPaymentMethod.IsChecked == true ? true : false;
            checkAllPermissions();
        }

        /// <summary>
        /// Copies the premises "all" box onto the premises Add, View, Edit and Delete boxes. It
        /// does not touch _UpdatePermissionForPremises, which belongs to the separate premises
        /// settings group further down.
        /// </summary>
        private void _AllPermissionsForPremises_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForPremises.IsChecked == true)
            {
                _AddPermissionForPremises.IsChecked = true;
                _ViewPermissionForPremises.IsChecked = true;
                _EditPermissionForPremises.IsChecked = true;
                _DeletePermissionForPremises.IsChecked = true;
            }
            else
            {
                _AddPermissionForPremises.IsChecked = false;
                _ViewPermissionForPremises.IsChecked = false;
                _EditPermissionForPremises.IsChecked = false;
                _DeletePermissionForPremises.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Rebuilds the premises "all" box from its four action boxes only. The premises settings
        /// box has no part in this result.
        /// </summary>
        private void _PermissionsForPremises_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForPremises.IsChecked = _AddPermissionForPremises.IsChecked == true && _ViewPermissionForPremises.IsChecked == true && _EditPermissionForPremises.IsChecked == true && _DeletePermissionForPremises.IsChecked == true ? true : false;
            checkAllPermissions();
        }

        /// <summary>
        /// Copies the PRA "all" box onto its four action boxes, then calls checkAllPermissions.
        /// </summary>
        private void _AllPermissionsForPRAs_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForPRAs.IsChecked == true)
            {
                _AddPermissionForPRA.IsChecked = true;
                _ViewPermissionForPRA.IsChecked = true;
                _EditPermissionForPRA.IsChecked = true;
                _DeletePermissionForPRA.IsChecked = true;
            }
            else
            {
                _AddPermissionForPRA.IsChecked = false;
                _ViewPermissionForPRA.IsChecked = false;
                _EditPermissionForPRA.IsChecked = false;
                _DeletePermissionForPRA.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Checks the PRA "all" box only while all four PRA action boxes are exactly true.
        /// </summary>
        private void _PermissionsForPRA_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForPRAs.IsChecked = _AddPermissionForPRA.IsChecked == true && _ViewPermissionForPRA.IsChecked == true && _EditPermissionForPRA.IsChecked == true && _DeletePermissionForPRA.IsChecked == true ? true : false;
            checkAllPermissions();
        }

        /// <summary>
        /// The premises settings group has only one action box, so its "all" box is simply mirrored
        /// onto _UpdatePermissionForPremises. A null "all" box clears it.
        /// </summary>
        private void _AllPermissionsForPremisesSettings_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForPremisesSettings.IsChecked == true)
            {
                _UpdatePermissionForPremises.IsChecked = true;
            }
            else
            {
                _UpdatePermissionForPremises.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// With a single box in the group, the "all" box ends up matching it directly: checked
        /// gives true, and unchecked or indeterminate give false.
        /// </summary>
        private void _UpdatePermissionForPremises_Click(object sender, RoutedEventArgs e)
        {
            // The conditional turns a null into false, so the "all" box is never left
            // indeterminate by this handler.
            _AllPermissionsForPremisesSettings.IsChecked = _UpdatePermissionForPremises.IsChecked == true ? true : false;
            checkAllPermissions();
        }

        /// <summary>
        /// Copies the product category "all" box onto its four action boxes. These are separate
        /// controls from the product subcategory group below, which is not affected.
        /// </summary>
        private void _AllPermissionsForProductCategories_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForProductCategories.IsChecked == true)
            {
                _AddPermissionForProductCategory.IsChecked = true;
                _ViewPermissionForProductCategory.IsChecked = true;
                _EditPermissionForProductCategory.IsChecked = true;
                _DeletePermissionForProductCategory.IsChecked = true;
            }
            else
            {
                _AddPermissionForProductCategory.IsChecked = false;
                _ViewPermissionForProductCategory.IsChecked = false;
                _EditPermissionForProductCategory.IsChecked = false;
                _DeletePermissionForProductCategory.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Rebuilds the product category "all" box from its Add, View, Edit and Delete boxes, then
        /// calls checkAllPermissions.
        /// </summary>
        private void _PermissionsForProductCategory_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForProductCategories.IsChecked = _AddPermissionForProductCategory.IsChecked == true && _ViewPermissionForProductCategory.IsChecked == true && _EditPermissionForProductCategory.IsChecked == true && _DeletePermissionForProductCategory.IsChecked == true ? true : false;
            checkAllPermissions();
        }

        /// <summary>
        /// Copies the product subcategory "all" box onto its four action boxes. Checking the
        /// product category group does not change these boxes, and unchecking this group does not
        /// change that one.
        /// </summary>
        private void _AllPermissionsForProductSubCategories_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForProductSubCategories.IsChecked == true)
            {
                _AddPermissionForProductSubCategory.IsChecked = true;
                _ViewPermissionForProductSubCategory.IsChecked = true;
                _EditPermissionForProductSubCategory.IsChecked = true;
                _DeletePermissionForProductSubCategory.IsChecked = true;
            }
            else
            {
                _AddPermissionForProductSubCategory.IsChecked = false;
                _ViewPermissionForProductSubCategory.IsChecked = false;
                _EditPermissionForProductSubCategory.IsChecked = false;
                _DeletePermissionForProductSubCategory.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Checks the product subcategory "all" box only when all four subcategory action boxes are
        /// true.
        /// </summary>
        private void _PermissionsForProductSubCategory_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForProductSubCategories.IsChecked = _AddPermissionForProductSubCategory.IsChecked == true && _ViewPermissionForProductSubCategory.IsChecked == true && _EditPermissionForProductSubCategory.IsChecked == true && _DeletePermissionForProductSubCategory.IsChecked == true ? true : false;
            checkAllPermissions();
        }

        /// <summary>
        /// Copies the products "all" box onto the product Add, View, Edit and Delete boxes. Null
        /// counts as unchecked.
        /// </summary>
        private void _AllPermissionsForProducts_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForProducts.IsChecked == true)
            {
                _AddPermissionForProduct.IsChecked = true;
                _ViewPermissionForProduct.IsChecked = true;
                _EditPermissionForProduct.IsChecked = true;
                _DeletePermissionForProduct.IsChecked = true;
            }
            else
            {
                _AddPermissionForProduct.IsChecked = false;
                _ViewPermissionForProduct.IsChecked = false;
                _EditPermissionForProduct.IsChecked = false;
                _DeletePermissionForProduct.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Recomputes the products "all" box from its four action boxes, so one unchecked box is
        /// enough to clear it.
        /// </summary>
        private void _PermissionsForProduct_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForProducts.IsChecked = _AddPermissionForProduct.IsChecked == true && _ViewPermissionForProduct.IsChecked == true && _EditPermissionForProduct.IsChecked == true && _DeletePermissionForProduct.IsChecked == true ? true : false;
            checkAllPermissions();
        }

        /// <summary>
        /// Copies the purchase order "all" box onto its four action boxes. The matching handler in
        /// the other direction is the purchase order one at the end of the file; the order of
        /// methods in the file has no effect.
        /// </summary>
        private void _AllPermissionsForPurchaseOrders_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForPurchaseOrders.IsChecked == true)
            {
                _AddPermissionForPurchaseOrder.IsChecked = true;
                _ViewPermissionForPurchaseOrder.IsChecked = true;
                _EditPermissionForPurchaseOrder.IsChecked = true;
                _DeletePermissionForPurchaseOrder.IsChecked = true;
            }
            else
            {
                _AddPermissionForPurchaseOrder.IsChecked = false;
                _ViewPermissionForPurchaseOrder.IsChecked = false;
                _EditPermissionForPurchaseOrder.IsChecked = false;
                _DeletePermissionForPurchaseOrder.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// The stocks group drives only _ViewPermissionForStock: checking the stocks "all" box
        /// checks it, and unchecking or an indeterminate state clears it. checkAllPermissions
        /// follows.
        /// </summary>
        private void _AllPermissionsForStocks_Click(object sender, RoutedEventArgs e)
        {
            if (_AllPermissionsForStocks.IsChecked == true)
            {
                _ViewPermissionForStock.IsChecked = true;
            }
            else
            {
                _ViewPermissionForStock.IsChecked = false;
            }
            checkAllPermissions();
        }

        /// <summary>
        /// Checks the purchase order "all" box only when Add, View, Edit and Delete for purchase
        /// orders are all exactly true. The sender is not read, so any of the four boxes can use
        /// this handler.
        /// </summary>
        private void _PermissionsForPurchaseOrder_Click(object sender, RoutedEventArgs e)
        {
            _AllPermissionsForPurchaseOrders.IsChecked = _AddPermissionForPurchaseOrder.IsChecked == true && _ViewPermissionForPurchaseOrder.IsChecked == true && _EditPermissionForPurchaseOrder.IsChecked == true && _DeletePermissionForPurchaseOrder.IsChecked == true ? true : false;
            checkAllPermissions();
        }
    }
}
