/*
 * Back-office main window for the point-of-sale app. It hides or shows menu entries according to
 * the logged-in role's permissions, swaps pages into a shared content host, and opens report,
 * settings and sale-day dialogs. Role permissions are loaded on a worker thread while the
 * dashboard page, colors and window state are set up, so menu visibility is applied after the
 * window already exists. Page handlers share one pattern: set Title and the caption, size the side
 * column (250 px on the dashboard, 0 elsewhere), put a new view in
 * MultiUsersControlsLoader.DataContext and blank the sale-date labels. Session identity is read
 * from Application.Current.Properties (RoleId, EmployeeId, UserId), and logging out resets these
 * to 0.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace POS
{
    /// <summary>
    /// Interaction logic for DashboardWindow.xaml
    /// </summary>
    public partial class DashboardWindow : Window
    {
        // Application Initialization
        public DashboardWindow()
        {
            // InitializeComponent must run first, because every later step touches named elements
            // that exist only once the markup has loaded.
            InitializeComponent();
            // This call is not awaited. The method returns at its first await, so the dashboard
            // page, colors and window state below are set before any menu item's visibility
            // changes. Until the role data arrives, items keep the visibility the markup gives
            // them.
            CheckAllComponentsPermissions();
            // Loads the dashboard page, the logged-in employee's profile panel and the sale-date
            // status line. The Dashboard menu item reuses this same method.
            LoadDashboardComponent();
            // Theme colors and the window icon come from a shared helper that is handed this
            // window.
            new Model.CommonUE().ApplyColorsAndIcon(this);
            // Raising Click runs _MaxMinBtn_Click as if the user pressed the button, so the window
            // toggles from its markup state. From Normal it becomes Maximized and the icon
            // switches to ArrowCollapse.
            _MaxMinBtn.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        }

        /// <summary>
        /// Reads the current role's permissions and sets the Visibility of each menu entry and
        /// navigation list item it governs. Every permission value passes through
        /// Convert.ToBoolean, so a null value counts as denied. Single items are made Visible or
        /// Collapsed outright, while group headers follow the rule explained at each group check.
        /// </summary>
        public async void CheckAllComponentsPermissions()
        {
            // Both are filled on the worker thread and read after the await. The continuation
            // resumes on the UI thread because the await captures the WPF dispatcher context,
            // which is why the control updates below are allowed.
            Model.UserRole uR = null;
            Model.UserRolePermissions cP = null;
            // Database access and JSON parsing run on the thread pool so the window is not
            // blocked. No control is touched inside this lambda.
            await Task.Run(() =>
            {
                // User Role instance create and Select
                uR = new Model.UserRolesM().SelectSingleRecord(Convert.ToInt32(Application.Current.Properties["RoleId"]));
                // User Permissions
                System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                // AllUserPermissions holds a JSON object whose property names must match
                // Model.UserRolePermissions. If the role lookup returns null, this line throws;
                // because the method is async void, the exception is rethrown on the dispatcher
                // rather than to the constructor.
                cP = serializer.Deserialize<Model.UserRolePermissions>(uR.AllUserPermissions);
            });

            // First Part POS
            // POS Screen ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForPosScreen))
            {
                // The POS screen entry is the only item in its part, so no group header depends on
                // it.
                _POS_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForPosScreen))
            {
                // Setting Visible as well as Collapsed means the markup default does not matter
                // for single items.
                _POS_MI_.Visibility = Visibility.Visible;
            }

            // Second Part Contacts
            // Contacts - [Employee] - Customer - Vendor - User - UserRole ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForEmployee))
            {
                // Employee view permission; it is also one of the five flags tested by the
                // Contacts group check below.
                _Employees_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForEmployee))
            {
                _Employees_MI_.Visibility = Visibility.Visible;
            }

            // Contacts - Employee - [Customer] - Vendor - User - UserRole ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForCustomer))
            {
                // Customer view permission, the second of the five Contacts flags.
                _Customer_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForCustomer))
            {
                _Customer_MI_.Visibility = Visibility.Visible;
            }

            // Contacts - Employee - Customer - [Vendor] - User - UserRole ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForVendor))
            {
                // Vendor view permission, the third Contacts flag.
                _Vendor_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForVendor))
            {
                _Vendor_MI_.Visibility = Visibility.Visible;
            }

            // Contacts - Employee - Customer - Vendor - [User] - UserRole ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForUser))
            {
                // User view permission, the fourth Contacts flag.
                _User_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForUser))
            {
                _User_MI_.Visibility = Visibility.Visible;
            }

            // Contacts - Employee - Customer - Vendor - User - [UserRole] ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForUserRole))
            {
                // User role view permission, the last of the five Contacts flags.
                _User_Role_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForUserRole))
            {
                _User_Role_MI_.Visibility = Visibility.Visible;
            }

            // The Contacts header and its navigation list item are collapsed only when all five
            // Contacts flags are denied, and made visible only when all five are granted. Any mix,
            // such as Employee granted and Vendor denied, matches neither branch and leaves both
            // elements as they were.
            if (!Convert.ToBoolean(cP.ViewPermissionForEmployee) && !Convert.ToBoolean(cP.ViewPermissionForCustomer) && !Convert.ToBoolean(cP.ViewPermissionForVendor) 
                && !Convert.ToBoolean(cP.ViewPermissionForUser) && !Convert.ToBoolean(cP.ViewPermissionForUserRole))
            {
                // listViewItem is the navigation drawer's Contacts entry, so the drawer and the
                // menu stay in step for the all-denied and all-granted cases.
                _Contacts_MI_.Visibility = Visibility.Collapsed;
                listViewItem.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForEmployee) && Convert.ToBoolean(cP.ViewPermissionForCustomer) && Convert.ToBoolean(cP.ViewPermissionForVendor) 
                && Convert.ToBoolean(cP.ViewPermissionForUser) && Convert.ToBoolean(cP.ViewPermissionForUserRole))
            {
                _Contacts_MI_.Visibility = Visibility.Visible;
                listViewItem.Visibility = Visibility.Visible;
            }

            // Third Part ProductsAndMore
            // Products - SubCategory - Category - Manufacturer - Unit - Brand - Tax - Currency - PaymentMethod - OrderType - Table ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForProduct))
            {
                // Product view permission, the first of the eleven flags tested by the
                // Products-and-more group check.
                _Products_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForProduct))
            {
                _Products_MI_.Visibility = Visibility.Visible;
            }

            // Products - [SubCategory] - Category - Manufacturer - Unit - Brand - Tax - Currency - PaymentMethod - OrderType - Table ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForProductSubCategory))
            {
                // Sub category view permission, also part of the Products-and-more group.
                _SubCategory_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForProductSubCategory))
            {
                _SubCategory_MI_.Visibility = Visibility.Visible;
            }

            // Products - SubCategory - [Category] - Manufacturer - Unit - Brand - Tax - Currency - PaymentMethod - OrderType - Table ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForProductCategory))
            {
                // Category view permission, part of the Products-and-more group.
                _Category_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForProductCategory))
            {
                _Category_MI_.Visibility = Visibility.Visible;
            }

            // Products - SubCategory - Category - [Manufacturer] - Unit - Brand - Tax - Currency - PaymentMethod - OrderType - Table ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForManufacturer))
            {
                // Manufacturer view permission, part of the Products-and-more group.
                _Manufacturer_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForManufacturer))
            {
                _Manufacturer_MI_.Visibility = Visibility.Visible;
            }

            // Products - SubCategory - Category - Manufacturer - [Unit] - Brand - Tax - Currency - PaymentMethod - OrderType - Table ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForUnit))
            {
                // Unit view permission, part of the Products-and-more group.
                _Unit_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForUnit))
            {
                _Unit_MI_.Visibility = Visibility.Visible;
            }

            // Products - SubCategory - Category - Manufacturer - Unit - [Brand] - Tax - Currency - PaymentMethod - OrderType - Table ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForBrand))
            {
                // Brand view permission, part of the Products-and-more group.
                _Brand_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForBrand))
            {
                _Brand_MI_.Visibility = Visibility.Visible;
            }

            // Products - SubCategory - Category - Manufacturer - Unit - Brand - [Tax] - Currency - PaymentMethod - OrderType - Table ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForTax))
            {
                // Tax view permission, part of the Products-and-more group.
                _Tax_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForTax))
            {
                _Tax_MI_.Visibility = Visibility.Visible;
            }

            // Products - SubCategory - Category - Manufacturer - Unit - Brand - Tax - [Currency] - PaymentMethod - OrderType - Table ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForCurrency))
            {
                // Currency view permission, part of the Products-and-more group.
                _Currency_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForCurrency))
            {
                _Currency_MI_.Visibility = Visibility.Visible;
            }

            // Products - SubCategory - Category - Manufacturer - Unit - Brand - Tax - Currency - [PaymentMethod] - OrderType - Table ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForPaymentMethod))
            {
                // Payment method view permission, part of the Products-and-more group.
                _PaymentMethod_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForPaymentMethod))
            {
                _PaymentMethod_MI_.Visibility = Visibility.Visible;
            }

            // Products - SubCategory - Category - Manufacturer - Unit - Brand - Tax - Currency - PaymentMethod - [OrderType] - Table ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForOrderType))
            {
                // Order type view permission, part of the Products-and-more group.
                _OrderType_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForOrderType))
            {
                _OrderType_MI_.Visibility = Visibility.Visible;
            }

            // Products - SubCategory - Category - Manufacturer - Unit - Brand - Tax - Currency - PaymentMethod - OrderType - [Table] ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForTable))
            {
                // Table view permission, the last of the eleven Products-and-more flags.
                _Table_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForTable))
            {
                _Table_MI_.Visibility = Visibility.Visible;
            }

            // Same all-or-none rule over eleven flags: collapse only if every one is denied, show
            // only if every one is granted. Otherwise _ProductsAndMore_MI_ and listViewItem1 are
            // left untouched.
            if (!Convert.ToBoolean(cP.ViewPermissionForProduct) && !Convert.ToBoolean(cP.ViewPermissionForProductSubCategory) 
                && !Convert.ToBoolean(cP.ViewPermissionForProductCategory) && !Convert.ToBoolean(cP.ViewPermissionForManufacturer) && !Convert.ToBoolean(cP.ViewPermissionForUnit) 
                && !Convert.ToBoolean(cP.ViewPermissionForBrand) && !Convert.ToBoolean(cP.ViewPermissionForTax) && !Convert.ToBoolean(cP.ViewPermissionForCurrency)
                && !Convert.ToBoolean(cP.ViewPermissionForPaymentMethod) && !Convert.ToBoolean(cP.ViewPermissionForOrderType)
                && !Convert.ToBoolean(cP.ViewPermissionForTable))
            {
                // listViewItem1 is the drawer entry that opens the Products container page.
                _ProductsAndMore_MI_.Visibility = Visibility.Collapsed;
                listViewItem1.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForProduct) && Convert.ToBoolean(cP.ViewPermissionForProductSubCategory)
                && Convert.ToBoolean(cP.ViewPermissionForProductCategory) && Convert.ToBoolean(cP.ViewPermissionForManufacturer) && Convert.ToBoolean(cP.ViewPermissionForUnit)
                && Convert.ToBoolean(cP.ViewPermissionForBrand) && Convert.ToBoolean(cP.ViewPermissionForTax) && Convert.ToBoolean(cP.ViewPermissionForCurrency)
                && Convert.ToBoolean(cP.ViewPermissionForPaymentMethod) && Convert.ToBoolean(cP.ViewPermissionForOrderType)
                && Convert.ToBoolean(cP.ViewPermissionForTable))
            {
                _ProductsAndMore_MI_.Visibility = Visibility.Visible;
                listViewItem1.Visibility = Visibility.Visible;
            }

            // Fourth Part Inventory
            // Inventory - [Premises] - Purchase - Sale - Stock ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForPremises))
            {
                // Premises view permission, the first of three flags tested by the Inventory group
                // check.
                _Premises_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForPremises))
            {
                _Premises_MI_.Visibility = Visibility.Visible;
            }

            // Inventory - Premises - [Purchase] - Sale - Stock ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForPurchaseOrder))
            {
                // Purchase order view permission governs the Purchase entry and is the second
                // Inventory flag.
                _Purchase_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForPurchaseOrder))
            {
                _Purchase_MI_.Visibility = Visibility.Visible;
            }

            // Inventory - Premises - Purchase - [Sale] - Stock ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForPosSale))
            {
                // Sale view permission governs the Sale entry and is the third Inventory flag.
                _Sale_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForPosSale))
            {
                _Sale_MI_.Visibility = Visibility.Visible;
            }

            // The Inventory header and listViewItem2 use the same all-or-none rule over these
            // three flags. For example, Premises granted with Purchase and Sale denied changes
            // neither element.
            if (!Convert.ToBoolean(cP.ViewPermissionForPremises) && !Convert.ToBoolean(cP.ViewPermissionForPurchaseOrder) && !Convert.ToBoolean(cP.ViewPermissionForPosSale))
            {
                _Inventory_MI_.Visibility = Visibility.Collapsed;
                listViewItem2.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForPremises) && Convert.ToBoolean(cP.ViewPermissionForPurchaseOrder) && Convert.ToBoolean(cP.ViewPermissionForPosSale))
            {
                _Inventory_MI_.Visibility = Visibility.Visible;
                listViewItem2.Visibility = Visibility.Visible;
            }

            // More
            // More-Shift ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForShift))
            {
                // Shift view permission, one of the eight flags in the More group check.
                _Shift_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForShift))
            {
                _Shift_MI_.Visibility = Visibility.Visible;
            }

            // More-VMS ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForVMS))
            {
                // VMS view permission, part of the More group.
                _VMS_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForVMS))
            {
                _VMS_MI_.Visibility = Visibility.Visible;
            }

            // More-FBR ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForFBR))
            {
                // FBR view permission, part of the More group.
                _FBR_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForFBR))
            {
                _FBR_MI_.Visibility = Visibility.Visible;
            }

            //More-PRA ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForPRA))
            {
                // PRA view permission, part of the More group.
                _PRA_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForPRA))
            {
                _PRA_MI_.Visibility = Visibility.Visible;
            }

            // More-Cloud ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForCloud))
            {
                // Cloud view permission, part of the More group.
                _Cloud_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForCloud))
            {
                _Cloud_MI_.Visibility = Visibility.Visible;
            }

            // More-BRS ViewPermission
            if (!Convert.ToBoolean(cP.ViewPermissionForRHCT) && !Convert.ToBoolean(cP.ViewPermissionForRFCT))
            {
                // The billing receipt settings entry depends on two flags. It is collapsed when
                // both RHCT and RFCT are denied, visible when both are granted, and left as it was
                // when only one is granted.
                _BRS_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForRHCT) && Convert.ToBoolean(cP.ViewPermissionForRFCT))
            {
                _BRS_MI_.Visibility = Visibility.Visible;
            }

            // More-Setting ViewPermission
            if (!Convert.ToBoolean(cP.UpdatePermissionForPremises))
            {
                // The Setting entry is governed by the premises update permission, not a view
                // permission. _Setting_MI__Click checks that same flag again at click time.
                _Setting_MI_.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.UpdatePermissionForPremises))
            {
                _Setting_MI_.Visibility = Visibility.Visible;
            }

            // The More group's all-or-none rule spans eight flags, including both BRS flags and
            // the premises update flag. Granting only Shift, for instance, leaves _More_MI_ and
            // listViewItem4 in their previous state.
            if (!Convert.ToBoolean(cP.ViewPermissionForShift) && !Convert.ToBoolean(cP.ViewPermissionForVMS) && !Convert.ToBoolean(cP.UpdatePermissionForPremises) 
                && !Convert.ToBoolean(cP.ViewPermissionForRHCT) && !Convert.ToBoolean(cP.ViewPermissionForRFCT) && !Convert.ToBoolean(cP.ViewPermissionForPRA) && !Convert.ToBoolean(cP.ViewPermissionForFBR) && !Convert.ToBoolean(cP.ViewPermissionForCloud))
            {
                _More_MI_.Visibility = Visibility.Collapsed;
                listViewItem4.Visibility = Visibility.Collapsed;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForShift) && Convert.ToBoolean(cP.ViewPermissionForVMS) && Convert.ToBoolean(cP.UpdatePermissionForPremises) 
                && Convert.ToBoolean(cP.ViewPermissionForRHCT) && Convert.ToBoolean(cP.ViewPermissionForRFCT) && Convert.ToBoolean(cP.ViewPermissionForPRA) 
                && Convert.ToBoolean(cP.ViewPermissionForFBR) && Convert.ToBoolean(cP.ViewPermissionForCloud))
            {
                _More_MI_.Visibility = Visibility.Visible;
                listViewItem4.Visibility = Visibility.Visible;
            }

            // Fifth Part Reports
            // Miscellaneous Sale
            bool _HasMR__MR = false;
            // First column of Miscellaneous
            // Miscellaneous Accumulative Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMItemWiseSaleReportView))
            {
                // First Miscellaneous report check. A denial sets _HasMR__MR to true; every later
                // grant resets it to false, and later denials keep its value. As a result it ends
                // true only when all eighteen Miscellaneous report flags are denied.
                _Reports_MIW_MI_.Visibility = Visibility.Collapsed;
                // Worked case: item-wise denied sets true, order-wise denied keeps true, and shift
                // item-wise granted sets false. From then on no branch can set it back to true.
                _HasMR__MR = true;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMItemWiseSaleReportView))
            {
                // A grant on this first check means the Miscellaneous submenu will be shown
                // whatever the remaining flags say.
                _HasMR__MR = false;
                _Reports_MIW_MI_.Visibility = Visibility.Visible;
            }
            // Miscellaneous Accumulative Order Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMOrderWiseSaleReportView))
            {
                _Reports_MOW_MI_.Visibility = Visibility.Collapsed;
                // Assigning the flag to itself keeps the outcome of the earlier checks; only the
                // first check can make it true.
                _HasMR__MR = _HasMR__MR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMOrderWiseSaleReportView))
            {
                // Any single granted report clears the flag, which keeps the submenu visible.
                _HasMR__MR = false;
                _Reports_MOW_MI_.Visibility = Visibility.Visible;
            }
            // Second column of Miscellaneous
            // Miscellaneous Accumulative Shift Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMShiftItemsWiseSaleReportView))
            {
                // The shift item-wise and shift order-wise pair follows the same pattern: hide the
                // item, keep the flag on denial, clear it on grant.
                _Reports_SMIW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__MR = _HasMR__MR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMShiftItemsWiseSaleReportView))
            {
                _HasMR__MR = false;
                _Reports_SMIW_MI_.Visibility = Visibility.Visible;
            }
            // Miscellaneous Accumulative Shift Order Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMShiftOrderWiseSaleReportView))
            {
                _Reports_SMOW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__MR = _HasMR__MR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMShiftOrderWiseSaleReportView))
            {
                _HasMR__MR = false;
                _Reports_SMOW_MI_.Visibility = Visibility.Visible;
            }
            // Third column of Miscellaneous
            // Miscellaneous Accumulative Employee - Cashier Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMEmployeeItemsWiseSaleReportView))
            {
                // Employee (cashier) item-wise and order-wise Miscellaneous reports, handled the
                // same way.
                _Reports_ECMIW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__MR = _HasMR__MR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMEmployeeItemsWiseSaleReportView))
            {
                _HasMR__MR = false;
                _Reports_ECMIW_MI_.Visibility = Visibility.Visible;
            }
            // Miscellaneous Accumulative Employee - Cashier Order Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMEmployeeOrderWiseSaleReportView))
            {
                _Reports_ECMOW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__MR = _HasMR__MR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMEmployeeOrderWiseSaleReportView))
            {
                _HasMR__MR = false;
                _Reports_ECMOW_MI_.Visibility = Visibility.Visible;
            }
            // Fourth column of Miscellaneous
            // Miscellaneous Accumulative Customer Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMCustomerItemsWiseSaleReportView))
            {
                // Customer item-wise and order-wise Miscellaneous reports, handled the same way.
                _Reports_CMIW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__MR = _HasMR__MR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMCustomerItemsWiseSaleReportView))
            {
                _HasMR__MR = false;
                _Reports_CMIW_MI_.Visibility = Visibility.Visible;
            }
            // Miscellaneous Accumulative Customer Order Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMCustomerOrderWiseSaleReportView))
            {
                _Reports_CMOW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__MR = _HasMR__MR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMCustomerOrderWiseSaleReportView))
            {
                _HasMR__MR = false;
                _Reports_CMOW_MI_.Visibility = Visibility.Visible;
            }
            // Fifth column of Miscellaneous
            // Miscellaneous Accumulative Return Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMReturnedItemsWiseSaleReportView))
            {
                // Returned-sale item-wise and order-wise Miscellaneous reports, handled the same
                // way.
                _Reports_RMIW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__MR = _HasMR__MR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMReturnedItemsWiseSaleReportView))
            {
                _HasMR__MR = false;
                _Reports_RMIW_MI_.Visibility = Visibility.Visible;
            }
            // Miscellaneous Accumulative Return Order Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMReturnedOrderWiseSaleReportView))
            {
                _Reports_RMOW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__MR = _HasMR__MR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMReturnedOrderWiseSaleReportView))
            {
                _HasMR__MR = false;
                _Reports_RMOW_MI_.Visibility = Visibility.Visible;
            }
            // Sixth column of Miscellaneous
            // Miscellaneous Accumulative Discount Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMDiscountItemsWiseSaleReportView))
            {
                // Discounted-sale item-wise and order-wise Miscellaneous reports, handled the same
                // way.
                _Reports_DMIW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__MR = _HasMR__MR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMDiscountItemsWiseSaleReportView))
            {
                _HasMR__MR = false;
                _Reports_DMIW_MI_.Visibility = Visibility.Visible;
            }
            // Miscellaneous Accumulative Discount Order Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMDiscountOrderWiseSaleReportView))
            {
                _Reports_DMOW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__MR = _HasMR__MR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMDiscountOrderWiseSaleReportView))
            {
                _HasMR__MR = false;
                _Reports_DMOW_MI_.Visibility = Visibility.Visible;
            }
            // Seventh column of Miscellaneous
            // Miscellaneous Accumulative Free Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMFreeItemsWiseSaleReportView))
            {
                // Free-order item-wise and order-wise Miscellaneous reports, handled the same way.
                _Reports_FOMIW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__MR = _HasMR__MR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMFreeItemsWiseSaleReportView))
            {
                _HasMR__MR = false;
                _Reports_FOMIW_MI_.Visibility = Visibility.Visible;
            }
            // Miscellaneous Accumulative Free Order Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMFreeOrderWiseSaleReportView))
            {
                _Reports_FOMOW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__MR = _HasMR__MR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMFreeOrderWiseSaleReportView))
            {
                _HasMR__MR = false;
                _Reports_FOMOW_MI_.Visibility = Visibility.Visible;
            }
            // Eighth column of Miscellaneous
            // Miscellaneous Accumulative FBR Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMFBRItemsWiseSaleReportView))
            {
                // FBR item-wise and order-wise Miscellaneous reports, handled the same way.
                _Reports_FBROMIW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__MR = _HasMR__MR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMFBRItemsWiseSaleReportView))
            {
                _HasMR__MR = false;
                _Reports_FBROMIW_MI_.Visibility = Visibility.Visible;
            }
            // Miscellaneous Accumulative FBR Order Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMFBROrderWiseSaleReportView))
            {
                _Reports_FBROMOW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__MR = _HasMR__MR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMFBROrderWiseSaleReportView))
            {
                _HasMR__MR = false;
                _Reports_FBROMOW_MI_.Visibility = Visibility.Visible;
            }
            // Ninth column of Miscellaneous
            // Miscellaneous Accumulative PRA Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMPRAItemsWiseSaleReportView))
            {
                // PRA item-wise and order-wise Miscellaneous reports, the last pair feeding
                // _HasMR__MR.
                _Reports_PRAOMIW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__MR = _HasMR__MR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMPRAItemsWiseSaleReportView))
            {
                _HasMR__MR = false;
                _Reports_PRAOMIW_MI_.Visibility = Visibility.Visible;
            }
            // Miscellaneous Accumulative PRA Order Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForMPRAOrderWiseSaleReportView))
            {
                _Reports_PRAOMOW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__MR = _HasMR__MR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForMPRAOrderWiseSaleReportView))
            {
                _HasMR__MR = false;
                _Reports_PRAOMOW_MI_.Visibility = Visibility.Visible;
            }
            // Collapses the Miscellaneous reports submenu only when no Miscellaneous report is
            // permitted. Unlike the earlier group checks, this decision always picks one of the
            // two states.
            if (_HasMR__MR)
            {
                _Reports_M_MI_.Visibility = Visibility.Collapsed;
            }
            else
            {
                _Reports_M_MI_.Visibility = Visibility.Visible;
            }


            // Daily Sale
            bool _HasMR__DR = false;
            // First column of Daily
            // Daily Accumulative Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForDItemWiseSaleReportView))
            {
                // Daily reports use their own flag, _HasMR__DR, with the same rule over fourteen
                // flags. The first check may set it true, and any grant clears it.
                _Reports_DIW_MI_.Visibility = Visibility.Collapsed;
                // Only this first Daily check can set _HasMR__DR to true.
                _HasMR__DR = true;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForDItemWiseSaleReportView))
            {
                // Granting the daily item-wise report alone is enough to show the Daily submenu.
                _HasMR__DR = false;
                _Reports_DIW_MI_.Visibility = Visibility.Visible;
            }
            // Daily Accumulative Order Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForDOrderWiseSaleReportView))
            {
                _Reports_DOW_MI_.Visibility = Visibility.Collapsed;
                // Self-assignment keeps whatever the previous Daily checks decided.
                _HasMR__DR = _HasMR__DR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForDOrderWiseSaleReportView))
            {
                _HasMR__DR = false;
                _Reports_DOW_MI_.Visibility = Visibility.Visible;
            }
            // Second column of Daily
            // Daily Accumulative Shift Items Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForDShiftItemsWiseSaleReportView))
            {
                // Shift item-wise and shift order-wise Daily reports, same pattern.
                _Reports_SDIW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__DR = _HasMR__DR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForDShiftItemsWiseSaleReportView))
            {
                _HasMR__DR = false;
                _Reports_SDIW_MI_.Visibility = Visibility.Visible;
            }
            // Daily Accumulative Shift Order Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForDShiftOrderWiseSaleReportView))
            {
                _Reports_SDOW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__DR = _HasMR__DR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForDShiftOrderWiseSaleReportView))
            {
                _HasMR__DR = false;
                _Reports_SDOW_MI_.Visibility = Visibility.Visible;
            }
            // Third column of Daily
            // Daily Accumulative Employee - Cashier Item Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForDEmployeeItemsWiseSaleReportView))
            {
                // Employee (cashier) item-wise and order-wise Daily reports, same pattern.
                _Reports_ECDIW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__DR = _HasMR__DR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForDEmployeeItemsWiseSaleReportView))
            {
                _HasMR__DR = false;
                _Reports_ECDIW_MI_.Visibility = Visibility.Visible;
            }
            // Daily Accumulative Employee - Cashier Order Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForDEmployeeOrderWiseSaleReportView))
            {
                _Reports_ECDOW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__DR = _HasMR__DR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForDEmployeeOrderWiseSaleReportView))
            {
                _HasMR__DR = false;
                _Reports_ECDOW_MI_.Visibility = Visibility.Visible;
            }
            // Fourth column of Daily
            // Daily Accumulative Customer Items Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForDCustomerItemsWiseSaleReportView))
            {
                // Customer item-wise and order-wise Daily reports, same pattern.
                _Reports_CDIW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__DR = _HasMR__DR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForDCustomerItemsWiseSaleReportView))
            {
                _HasMR__DR = false;
                _Reports_CDIW_MI_.Visibility = Visibility.Visible;
            }
            // Daily Accumulative Customer Order Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForDCustomerOrderWiseSaleReportView))
            {
                _Reports_CDOW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__DR = _HasMR__DR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForDCustomerOrderWiseSaleReportView))
            {
                _HasMR__DR = false;
                _Reports_CDOW_MI_.Visibility = Visibility.Visible;
            }
            // Fifth column of Daily
            // Daily Accumulative Return Items Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForDReturnedItemsWiseSaleReportView))
            {
                // Returned-sale item-wise and order-wise Daily reports, same pattern.
                _Reports_RDIW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__DR = _HasMR__DR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForDReturnedItemsWiseSaleReportView))
            {
                _HasMR__DR = false;
                _Reports_RDIW_MI_.Visibility = Visibility.Visible;
            }
            // Daily Accumulative Return Order Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForDReturnedOrderWiseSaleReportView))
            {
                _Reports_RDOW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__DR = _HasMR__DR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForDReturnedOrderWiseSaleReportView))
            {
                _HasMR__DR = false;
                _Reports_RDOW_MI_.Visibility = Visibility.Visible;
            }
            // Sixth column of Daily
            // Daily Accumulative Discount Items Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForDDiscountItemsWiseSaleReportView))
            {
                // Discounted-sale item-wise and order-wise Daily reports, same pattern.
                _Reports_DDIW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__DR = _HasMR__DR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForDDiscountItemsWiseSaleReportView))
            {
                _HasMR__DR = false;
                _Reports_DDIW_MI_.Visibility = Visibility.Visible;
            }
            // Daily Accumulative Discount Order Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForDDiscountOrderWiseSaleReportView))
            {
                _Reports_DDOW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__DR = _HasMR__DR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForDDiscountOrderWiseSaleReportView))
            {
                _HasMR__DR = false;
                _Reports_DDOW_MI_.Visibility = Visibility.Visible;
            }
            // Seventh column of Daily
            // Daily Accumulative Free Items Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForDFreeItemsWiseSaleReportView))
            {
                // Free-order item-wise and order-wise Daily reports, the last pair feeding
                // _HasMR__DR.
                _Reports_FODIW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__DR = _HasMR__DR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForDFreeItemsWiseSaleReportView))
            {
                _HasMR__DR = false;
                _Reports_FODIW_MI_.Visibility = Visibility.Visible;
            }
            // Daily Accumulative Free Order Wise Sale
            if (!Convert.ToBoolean(cP.ViewPermissionForDFreeOrderWiseSaleReportView))
            {
                _Reports_FODOW_MI_.Visibility = Visibility.Collapsed;
                _HasMR__DR = _HasMR__DR;
            }
            else if (Convert.ToBoolean(cP.ViewPermissionForDFreeOrderWiseSaleReportView))
            {
                _HasMR__DR = false;
                _Reports_FODOW_MI_.Visibility = Visibility.Visible;
            }

            // The Daily submenu is hidden only when none of its fourteen reports is permitted.
            if (_HasMR__DR)
            {
                _Reports_D_MI_.Visibility = Visibility.Collapsed;
            }
            else
            {
                _Reports_D_MI_.Visibility = Visibility.Visible;
            }

            // The top Reports entry and listViewItem3 disappear only when both submenus have no
            // permitted report, meaning all thirty-two report flags checked above are denied. A
            // single granted report in either group keeps them visible.
            if (_HasMR__DR && _HasMR__MR)
            {
                // listViewItem3 is the drawer entry for the Reports container page, kept in step
                // with the menu header.
                _Reports_MI_.Visibility = Visibility.Collapsed;
                listViewItem3.Visibility = Visibility.Collapsed;
            }
            else
            {
                _Reports_MI_.Visibility = Visibility.Visible;
                listViewItem3.Visibility = Visibility.Visible;
            }

        }

        // Systems Header Menu Buttons Controlls Events
        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            // Shutdown ends the whole application, including any other open windows, not just this
            // one.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Toggles between Maximized and Normal, and keeps the icon showing the action the next
        /// click will take.
        /// </summary>
        private void _MaxMinBtn_Click(object sender, RoutedEventArgs e)
        {
            // The string test matches only Maximized; Normal and Minimized both fall to the else
            // branch and maximize.
            if (this.WindowState.ToString().ToLower().Contains("maximized"))
            {
                this.WindowState = WindowState.Normal;
                // ArrowExpand while the window is normal, since the next click would maximize.
                _win_minmax_icon.Kind = PackIconKind.ArrowExpand;
            }
            else
            {
                // The icon is set before the state change; the order has no effect on the result.
                _win_minmax_icon.Kind = PackIconKind.ArrowCollapse;
                this.WindowState = WindowState.Maximized;
            }
        }


        // Manu items Controls Events
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Restores the 250-pixel side column that page handlers shrink to 0.
            GridMain.ColumnDefinitions[1].Width = new GridLength(250, GridUnitType.Pixel);
            // Clearing DataContext empties the main content host, so no page is shown until
            // another item is chosen.
            MultiUsersControlsLoader.DataContext = null;
        }

        private void _Dashboard_MI__Click(object sender, RoutedEventArgs e)
        {
            // Rebuilds the dashboard page and profile panel from scratch, so the sale date and
            // status are re-read on every visit.
            LoadDashboardComponent();
        }

        /// <summary>
        /// Shows the home page: the dashboard view fills the main host, the 250-pixel side column
        /// shows the logged-in employee's profile, and the header shows the sale date and whether
        /// sale is open. Sale status is read separately for the menu header and the status text,
        /// each time from the store.
        /// </summary>
        private void LoadDashboardComponent()
        {
            // Loading Dashboard
            DashboardCT.Text = "Dashboard";
            // Column 1 holds the profile panel; other pages set it to 0, so it must be widened
            // again here.
            GridMain.ColumnDefinitions[1].Width = new GridLength(250, GridUnitType.Pixel);
            // A new Dashboard view is created on each visit and replaces whatever page was in the
            // host.
            Views.Dashboard dashboard = new Views.Dashboard();
            MultiUsersControlsLoader.DataContext = dashboard;

            // Loading LoggedIn User Profile
            Views.SingleContactRecord singleContact = new Views.SingleContactRecord();
            // The profile control is placed in its own host, separate from the main page host.
            MultiUsersControlsLoader1.DataContext = singleContact;
            // EmployeeId is stored in the application properties; ToString throws if the key was
            // never set.
            string _EmployeeId = Application.Current.Properties["EmployeeId"].ToString();
            // The header's profile picture comes from a separate image-only query, and PImage is
            // assigned straight to an ImageSource.
            profileImage.ImageSource = new Model.ContactsM().SelectSingleContactImg(Convert.ToInt32(_EmployeeId)).PImage;

            // Set after the control is created. SingleContactRecord reads RecordId in work it has
            // queued on the dispatcher, which runs only after this handler returns, so the id is
            // already in place when the contact is loaded.
            singleContact.RecordId = Convert.ToInt32(_EmployeeId);

            // The window title is reset because page handlers replace it.
            Title = "POS Dashboard";

            // The Open/Close menu header names the action available now: an open sale day offers
            // closing, and a closed one offers opening.
            if (new Model.SalesM().GerSaleOpeningClosingStatus() == true)
            {
                _COCD_MI_.Header = "Close Current Date Of Sale";
            }
            else
            {
                _COCD_MI_.Header = "Open New Date For Sale";
            }

            // The stored sale date is converted to DateTime; a value Convert cannot parse throws
            // here.
            DateTime _CrDateofSale = Convert.ToDateTime(new Model.SalesM().CurrentSaleDate());
            CurrenDayOfSaleText.Text = "Current Sale Date : ";
            // Formatted as a two-digit day, the full month name in the current culture, and a
            // four-digit year.
            CurrenDayOfSale.Text = _CrDateofSale.ToString("dd MMMM yyyy");

            CurrenStatusOfSaleText.Text = " - Sale Status : ";
            // The comparison chain reduces to status == true, so true shows Open and false shows
            // Close.
            CurrenStatusOfSale.Text = new Model.SalesM().GerSaleOpeningClosingStatus() == true == true ? "Open" : "Close";
        }

        /// <summary>
        /// The Employee, Customer and Vendor pages all reuse Views.Contacts and differ only in the
        /// ContactsType string passed in.
        /// </summary>
        private void _Employees_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS Employees";
            DashboardCT.Text = "Employees";
            // A width of 0 hides the profile column so the page gets the full width; the dashboard
            // restores it to 250.
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.Contacts contacts = new Views.Contacts();
            // ContactsType is set before the view is placed in the host.
            contacts.ContactsType = "Employee";
            MultiUsersControlsLoader.DataContext = contacts;
            // The sale-date and status labels belong to the dashboard only, so every other page
            // blanks all four.
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        private void _Customer_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS Customers";
            DashboardCT.Text = "Customers";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.Contacts contacts = new Views.Contacts();
            contacts.ContactsType = "Customer";
            MultiUsersControlsLoader.DataContext = contacts;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        private void _Vendor_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS Vendors";
            DashboardCT.Text = "Vendors";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.Contacts contacts = new Views.Contacts();
            contacts.ContactsType = "Vendor";
            MultiUsersControlsLoader.DataContext = contacts;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        // Window Refresh
        private async void _Products_MI__Click(object sender, RoutedEventArgs e)
        {
            // Task.Run immediately hands the work back to the UI thread through Dispatcher.Invoke
            // at ContextIdle priority. The view is therefore built only after pending input and
            // rendering at higher priorities have been processed, and all control access still
            // happens on the UI thread.
            await Task.Run(() =>
            {
                // Invoke blocks the worker until the UI-thread delegate finishes, so the await
                // completes only once the page has been swapped.
                this.Dispatcher.Invoke(() =>
                {
                    Title = "POS Products";
                    DashboardCT.Text = "Products";
                    GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
                    // A new Products view is created on each click, so nothing from a previous
                    // visit carries over.
                    Views.Products products = new Views.Products(0, 0);
                    MultiUsersControlsLoader.DataContext = products;
                    CurrenDayOfSaleText.Text = "";
                    CurrenDayOfSale.Text = "";
                    CurrenStatusOfSaleText.Text = "";
                    CurrenStatusOfSale.Text = "";

                }, System.Windows.Threading.DispatcherPriority.ContextIdle);
            });
        }

        /// <summary>
        /// Category page, following the shared page pattern.
        /// </summary>
        private void _Category_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS Product's Categories";
            DashboardCT.Text = "Product's Categories";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.ProductCategories productCategories = new Views.ProductCategories();
            MultiUsersControlsLoader.DataContext = productCategories;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        /// <summary>
        /// Sub category page; like the others, it hides the profile column and clears the sale
        /// labels.
        /// </summary>
        private void _SubCategory_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS Product's Sub Categories";
            DashboardCT.Text = "Product's Sub Categories";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.ProductSubCategories productSubCategories = new Views.ProductSubCategories(0);
            MultiUsersControlsLoader.DataContext = productSubCategories;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        /// <summary>
        /// Manufacturer page, following the shared page pattern.
        /// </summary>
        private void _Manufacturer_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS Product's Manufacturers";
            DashboardCT.Text = "Product's Manufacturers";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.Manufacturers manufacturers = new Views.Manufacturers();
            MultiUsersControlsLoader.DataContext = manufacturers;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        /// <summary>
        /// Unit page, following the shared page pattern.
        /// </summary>
        private void _Unit_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS Product's Units";
            DashboardCT.Text = "Product's Units";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.Units units = new Views.Units();
            MultiUsersControlsLoader.DataContext = units;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        /// <summary>
        /// Brand page, following the shared page pattern.
        /// </summary>
        private void _Brand_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS Product's Brands";
            DashboardCT.Text = "Product's Brands";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.Brands brands = new Views.Brands();
            MultiUsersControlsLoader.DataContext = brands;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        /// <summary>
        /// Tax page, following the shared page pattern.
        /// </summary>
        private void _Tax_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS Taxes";
            DashboardCT.Text = "Taxes";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.Taxes taxes = new Views.Taxes();
            MultiUsersControlsLoader.DataContext = taxes;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        /// <summary>
        /// Currency page, following the shared page pattern.
        /// </summary>
        private void _Currency_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS Product's Currencies";
            DashboardCT.Text = "Product's Currencies";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.Currencies currencies = new Views.Currencies();
            MultiUsersControlsLoader.DataContext = currencies;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        /// <summary>
        /// Purchase orders page, shown in the main host.
        /// </summary>
        private void _Purchase_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS Product's Purchases";
            DashboardCT.Text = "Product's Purchases";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.PurchasedOrders purchasedOrders = new Views.PurchasedOrders();
            MultiUsersControlsLoader.DataContext = purchasedOrders;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        /// <summary>
        /// Premises page, shown in the main host.
        /// </summary>
        private void _Premises_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS Premises / Locations";
            DashboardCT.Text = "Premises / Locations";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.Premises premises = new Views.Premises();
            MultiUsersControlsLoader.DataContext = premises;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        /// <summary>
        /// Shift page, shown in the main host.
        /// </summary>
        private void _Shift_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS Shifts";
            DashboardCT.Text = "Shifts";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.Shifts shifts = new Views.Shifts();
            MultiUsersControlsLoader.DataContext = shifts;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        /// <summary>
        /// Stock page, shown in the main host.
        /// </summary>
        private void _Stock_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS Product's Stock";
            DashboardCT.Text = "Product's Stock";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.Stock stock = new Views.Stock();
            MultiUsersControlsLoader.DataContext = stock;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        /// <summary>
        /// Opens settings only if the current user's permissions, fetched again at click time,
        /// allow updating premises. The visibility computed at startup is not relied on.
        /// </summary>
        private void _Setting_MI__Click(object sender, RoutedEventArgs e)
        {
            if (new Model.UsersM().GetCurrentUserPermissions().UpdatePermissionForPremises == true)
            {
                // The drawer is closed before ShowDialog, which blocks until the settings window
                // is closed.
                closeNavigationDrawer();

                // Setting Page View
                SettingWindow settingWindow = new SettingWindow();
                // Modal, so the dashboard cannot be used while settings are open.
                settingWindow.ShowDialog();
            }
            else
            {
                // On denial, a shared access error text is shown in a dialog identified as
                // Dashboard.
                Model.DialogBox.ShowMDDialogBox("Error Message", new Model.CommonUE().accessErrorMsg, "Dashboard");
            }
        }

        private void _POS_MI__Click(object sender, RoutedEventArgs e)
        {
            // Loads the logged-in employee to find which premises' settings apply.
            Model.Contact loggedInEMP = new Model.ContactsM().SelectSingleContact(Convert.ToInt32(Application.Current.Properties["EmployeeId"]));

            // EnablePOSWithPV is compared with the exact string True, so values such as true or 1
            // choose the other screen.
            if (new Model.SettingsM().SelectSingleAppSetting(Convert.ToInt32(loggedInEMP.PremisesId)).EnablePOSWithPV.Equals("True"))
            {
                // POS Page with Pre View
                POSWithPV posWithMenu = new POSWithPV();
                // The preview POS screen opens modally, blocking this window until it is closed.
                posWithMenu.ShowDialog();
            }
            else
            {
                // POS Page without Pre View
                Pos posWithoutMenu = new Pos();
                // The other POS screen opens modeless, so the dashboard stays usable alongside it.
                posWithoutMenu.Show();
            }
        }

        /// <summary>
        /// Logs out by opening a fresh login window first, then zeroing the session ids, then
        /// closing this window.
        /// </summary>
        private void _LogOut_MI__Click(object sender, RoutedEventArgs e)
        {
            LoginWindow loginWindow = new LoginWindow();
            // Showing the login window before Close keeps another window open while this one
            // closes.
            loginWindow.Show();
            // Zero replaces the ids rather than removing the keys, so later reads get 0 instead of
            // a missing key.
            Application.Current.Properties["UserId"] = 0;
            Application.Current.Properties["RoleId"] = 0;
            Application.Current.Properties["EmployeeId"] = 0;
            // Close is called last, after the login window is open and the ids are cleared.
            Close();
        }

        /// <summary>
        /// Users page, following the shared page pattern.
        /// </summary>
        private void _User_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS Users";
            DashboardCT.Text = "POS Users";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.Users users = new Views.Users();
            MultiUsersControlsLoader.DataContext = users;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        /// <summary>
        /// User roles page, following the shared page pattern.
        /// </summary>
        private void _User_Role_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS User's Roles";
            DashboardCT.Text = "POS User's Roles";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.UserRoles userroles = new Views.UserRoles();
            MultiUsersControlsLoader.DataContext = userroles;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        // Colors and Icon Apply Functions
        private void ApplyColors(string cbgc, string ctc, string cdbgc, string iconimg)
        {
            //For control background color
            var Color1 = new SolidColorBrush();
            // The hex string arrives without the leading #, so 3F51B5 becomes #3F51B5. An invalid
            // string makes ColorConverter throw.
            Color1.Color = (Color)ColorConverter.ConvertFromString("#" + cbgc);
            // Writing into Application.Current.Resources changes the Material Design primary
            // brushes for every window that references these keys dynamically, not only this one.
            Application.Current.Resources[@"PrimaryHueLightBrush"] = Color1;
            Application.Current.Resources[@"PrimaryHueMidBrush"] = Color1;


            //For controls's dark background color
            var Color2 = new SolidColorBrush();
            // The dark hue brush gets its own color, separate from the light and mid brushes.
            Color2.Color = (Color)ColorConverter.ConvertFromString("#" + cdbgc);
            Application.Current.Resources[@"PrimaryHueDarkBrush"] = Color2;

            //For controls's Main forground colors
            var Color3 = new SolidColorBrush();
            Color3.Color = (Color)ColorConverter.ConvertFromString("#" + ctc);
            // One foreground color is used for text on all three primary hue backgrounds.
            Application.Current.Resources[@"PrimaryHueLightForegroundBrush"] = Color3;
            Application.Current.Resources[@"PrimaryHueMidForegroundBrush"] = Color3;
            Application.Current.Resources[@"PrimaryHueDarkForegroundBrush"] = Color3;

            //Setting up the ICON of the APPLICATION
            Icon = new Model.CommonUE().GetAppIconImage(iconimg);

            // Getting the main grid background colors
            var w_color = (Color)ColorConverter.ConvertFromString("#" + cbgc);
            var tone = Color.FromRgb((byte)(w_color.R * 0.5), (byte)(w_color.G * 0.5), (byte)(w_color.B * 0.5));
        }

        /// <summary>
        /// Each report menu item opens its own report window modally, and the dashboard is blocked
        /// until it closes. This one is the Miscellaneous item-wise report.
        /// </summary>
        private void _Reports_MIW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.ItemWiseMSaleReportWindow miritvrw = new ReportingSvc.ItemWiseMSaleReportWindow();
            miritvrw.ShowDialog();
        }

        private void _Testing_MI__Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Sold orders page, following the shared page pattern.
        /// </summary>
        private void _Sale_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS Product's Sales";
            DashboardCT.Text = "Product's Sales";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.SoldOrders soldOrders = new Views.SoldOrders();
            MultiUsersControlsLoader.DataContext = soldOrders;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        /// <summary>
        /// VMS settings page, following the shared page pattern.
        /// </summary>
        private void _VMS_MI__Click(object sender, RoutedEventArgs e)
        {
            Title = "POS VMS";
            DashboardCT.Text = "VMS";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.VMSSettings vmsSettings = new Views.VMSSettings();
            MultiUsersControlsLoader.DataContext = vmsSettings;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        /// <summary>
        /// Daily item-wise report; its menu entry is the first flag of the Daily group.
        /// </summary>
        private void _Reports_DIW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.ItemWiseDSaleReportWindow dirdvrw = new ReportingSvc.ItemWiseDSaleReportWindow();
            dirdvrw.ShowDialog();
        }

        /// <summary>
        /// Miscellaneous order-wise report, modal.
        /// </summary>
        private void _Reports_MOW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.OrderWiseMSaleReportWindow morrvrw = new ReportingSvc.OrderWiseMSaleReportWindow();
            morrvrw.ShowDialog();
        }

        /// <summary>
        /// Daily order-wise report, modal.
        /// </summary>
        private void _Reports_DOW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.OrderWiseDSaleReportWindow dorrvrw = new ReportingSvc.OrderWiseDSaleReportWindow();
            dorrvrw.ShowDialog();
        }

        /// <summary>
        /// Miscellaneous shift order-wise report, modal.
        /// </summary>
        private void _Reports_SMOW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.ShiftOrderWiseMSaleReportWindow smorrvrw = new ReportingSvc.ShiftOrderWiseMSaleReportWindow();
            smorrvrw.ShowDialog();
        }

        /// <summary>
        /// Miscellaneous shift item-wise report, modal.
        /// </summary>
        private void _Reports_SMIW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.ShiftItemWiseMSaleReportWindow smirrvrw = new ReportingSvc.ShiftItemWiseMSaleReportWindow();
            smirrvrw.ShowDialog();
        }

        /// <summary>
        /// Daily shift order-wise report, modal.
        /// </summary>
        private void _Reports_SDOW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.ShiftOrderWiseDSaleReportWindow sdorrvrw = new ReportingSvc.ShiftOrderWiseDSaleReportWindow();
            sdorrvrw.ShowDialog();
        }

        /// <summary>
        /// Daily shift item-wise report, modal.
        /// </summary>
        private void _Reports_SDIW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.ShiftItemWiseDSaleReportWindow sdirrvrw = new ReportingSvc.ShiftItemWiseDSaleReportWindow();
            sdirrvrw.ShowDialog();
        }

        /// <summary>
        /// Miscellaneous cashier item-wise report, modal.
        /// </summary>
        private void _Reports_ECMIW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.CashierItemWiseMSaleReportWindow ecmirrvrw = new ReportingSvc.CashierItemWiseMSaleReportWindow();
            ecmirrvrw.ShowDialog();
        }

        /// <summary>
        /// Daily cashier order-wise report, modal.
        /// </summary>
        private void _Reports_ECDOW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.CashierOrderWiseDSaleReportWindow ecdorrvrw = new ReportingSvc.CashierOrderWiseDSaleReportWindow();
            ecdorrvrw.ShowDialog();
        }

        /// <summary>
        /// Daily cashier item-wise report, modal.
        /// </summary>
        private void _Reports_ECDIW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.CashierItemWiseDSaleReportWindow ecdirrvrw = new ReportingSvc.CashierItemWiseDSaleReportWindow();
            ecdirrvrw.ShowDialog();
        }

        /// <summary>
        /// Miscellaneous cashier order-wise report, modal.
        /// </summary>
        private void _Reports_ECMOW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.CashierOrderWiseMSaleReportWindow ecmorrvrw = new ReportingSvc.CashierOrderWiseMSaleReportWindow();
            ecmorrvrw.ShowDialog();
        }

        /// <summary>
        /// Miscellaneous customer order-wise report, modal.
        /// </summary>
        private void _Reports_CMOW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.CustomerOrderWiseMSaleReportWindow cmorrvrw = new ReportingSvc.CustomerOrderWiseMSaleReportWindow();
            cmorrvrw.ShowDialog();
        }

        /// <summary>
        /// Miscellaneous customer item-wise report, modal.
        /// </summary>
        private void _Reports_CMIW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.CustomerItemWiseMSaleReportWindow cmirrvrw = new ReportingSvc.CustomerItemWiseMSaleReportWindow();
            cmirrvrw.ShowDialog();
        }

        /// <summary>
        /// Daily customer order-wise report, modal.
        /// </summary>
        private void _Reports_CDOW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.CustomerOrderWiseDSaleReportWindow cdorrvrw = new ReportingSvc.CustomerOrderWiseDSaleReportWindow();
            cdorrvrw.ShowDialog();
        }

        /// <summary>
        /// Daily customer item-wise report, modal.
        /// </summary>
        private void _Reports_CDIW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.CustomerItemWiseDSaleReportWindow cdirrvrw = new ReportingSvc.CustomerItemWiseDSaleReportWindow();
            cdirrvrw.ShowDialog();
        }

        /// <summary>
        /// Miscellaneous returned item-wise report, modal.
        /// </summary>
        private void _Reports_RMIW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.ReturnedItemWiseMSaleReportWindow rmirvrw = new ReportingSvc.ReturnedItemWiseMSaleReportWindow();
            rmirvrw.ShowDialog();
        }

        /// <summary>
        /// Miscellaneous returned order-wise report, modal.
        /// </summary>
        private void _Reports_RMOW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.ReturnedOrderWiseMSaleReportWindow rmorrvrw = new ReportingSvc.ReturnedOrderWiseMSaleReportWindow();
            rmorrvrw.ShowDialog();
        }

        /// <summary>
        /// Daily returned item-wise report, modal.
        /// </summary>
        private void _Reports_RDIW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.ReturnedItemWiseDSaleReportWindow rdirvrw = new ReportingSvc.ReturnedItemWiseDSaleReportWindow();
            rdirvrw.ShowDialog();
        }

        /// <summary>
        /// Daily returned order-wise report, modal.
        /// </summary>
        private void _Reports_RDOW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.ReturnedOrderWiseDSaleReportWindow rdorrvrw = new ReportingSvc.ReturnedOrderWiseDSaleReportWindow();
            rdorrvrw.ShowDialog();
        }

        /// <summary>
        /// Miscellaneous discounted item-wise report, modal.
        /// </summary>
        private void _Reports_DMIW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.DiscountedItemWiseMSaleReportWindow dmirrvrw = new ReportingSvc.DiscountedItemWiseMSaleReportWindow();
            dmirrvrw.ShowDialog();
        }

        /// <summary>
        /// Miscellaneous discounted order-wise report, modal.
        /// </summary>
        private void _Reports_DMOW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.DiscountedOrderWiseMSaleReportWindow dmorrvrw = new ReportingSvc.DiscountedOrderWiseMSaleReportWindow();
            dmorrvrw.ShowDialog();
        }

        /// <summary>
        /// Daily discounted item-wise report, modal.
        /// </summary>
        private void _Reports_DDIW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.DiscountedItemWiseDSaleReportWindow ddirvrw = new ReportingSvc.DiscountedItemWiseDSaleReportWindow();
            ddirvrw.ShowDialog();
        }

        /// <summary>
        /// Daily discounted order-wise report, modal.
        /// </summary>
        private void _Reports_DDOW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.DiscountedOrderWiseDSaleReportWindow ddorrvrw = new ReportingSvc.DiscountedOrderWiseDSaleReportWindow();
            ddorrvrw.ShowDialog();
        }

        /// <summary>
        /// Miscellaneous free-order item-wise report, modal.
        /// </summary>
        private void _Reports_FOMIW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.FreeOrdersItemWiseMSaleReportWindow fomirrvrw = new ReportingSvc.FreeOrdersItemWiseMSaleReportWindow();
            fomirrvrw.ShowDialog();
        }

        /// <summary>
        /// Miscellaneous free-order order-wise report, modal.
        /// </summary>
        private void _Reports_FOMOW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.FreeOrdersOrderWiseMSaleReportWindow fomorrvrw = new ReportingSvc.FreeOrdersOrderWiseMSaleReportWindow();
            fomorrvrw.ShowDialog();
        }

        /// <summary>
        /// Daily free-order item-wise report, modal.
        /// </summary>
        private void _Reports_FODIW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.FreeOrdersItemWiseDSaleReportWindow fodirvrw = new ReportingSvc.FreeOrdersItemWiseDSaleReportWindow();
            fodirvrw.ShowDialog();
        }

        /// <summary>
        /// Daily free-order order-wise report, modal.
        /// </summary>
        private void _Reports_FODOW_MI__Click(object sender, RoutedEventArgs e)
        {
            ReportingSvc.FreeOrdersOrderWiseDSaleReportWindow fodorrvrw = new ReportingSvc.FreeOrdersOrderWiseDSaleReportWindow();
            fodorrvrw.ShowDialog();
        }

        /// <summary>
        /// Opens the change-password dialog modally, with no permission check.
        /// </summary>
        private void _CLP_MI__Click(object sender, RoutedEventArgs e)
        {
            ChangeUserLoginPasswordWindow changeUserLoginPW = new ChangeUserLoginPasswordWindow();
            changeUserLoginPW.ShowDialog();
        }

        /// <summary>
        /// Lets the logged-in employee edit their own contact record, gated by the employee edit
        /// permission read at click time.
        /// </summary>
        private void EditLoggedInEmployee_Click(object sender, RoutedEventArgs e)
        {
            // The comparison uses the current permissions, not the values loaded when the window
            // opened.
            if (new Model.UsersM().GetCurrentUserPermissions().EditPermissionForEmployee == true)
            {
                closeNavigationDrawer();
                // ContactWindow receives the contact type and the employee's own id from the
                // session properties.
                ContactWindow cw = new ContactWindow("Employee", Convert.ToInt32(Application.Current.Properties["EmployeeId"]));
                cw.ShowDialog();
            }
            else
            {
                // On denial, the same access error dialog is shown as for Settings.
                Model.DialogBox.ShowMDDialogBox("Error Message", new Model.CommonUE().accessErrorMsg, "Dashboard");
            }
        }


        // Navigation Drawer Buttons
        private void ContactsListItem_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Each drawer entry closes the drawer first so it does not cover the container page
            // that replaces the main content.
            closeNavigationDrawer();
            Title = "POS Contacts";
            DashboardCT.Text = "Contacts";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            // Contacts container page, shown with the profile column hidden.
            Views.ContactsC contacts = new Views.ContactsC();
            MultiUsersControlsLoader.DataContext = contacts;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        private void ProductsListItem_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            closeNavigationDrawer();
            Title = "POS Products";
            DashboardCT.Text = "Products";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            // Products container page, shown with the profile column hidden.
            Views.ProductsC productCs = new Views.ProductsC();
            MultiUsersControlsLoader.DataContext = productCs;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        private void InventoryListItem_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            closeNavigationDrawer();
            Title = "POS Inventory";
            DashboardCT.Text = "Inventory";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            // Inventory container page, shown with the profile column hidden.
            Views.InventoryC inventoryC = new Views.InventoryC();
            MultiUsersControlsLoader.DataContext = inventoryC;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        private void ReportsListItem_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            closeNavigationDrawer();
            Title = "POS Reports";
            DashboardCT.Text = "Reports";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            // Reports container page, shown with the profile column hidden.
            Views.ReportsC reportsC = new Views.ReportsC();
            MultiUsersControlsLoader.DataContext = reportsC;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        private void MoreListItem_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            closeNavigationDrawer();
            Title = "POS More Options";
            DashboardCT.Text = "More";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            // More container page, shown with the profile column hidden.
            Views.MoreC moreC = new Views.MoreC();
            MultiUsersControlsLoader.DataContext = moreC;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        //Dialog Opened Event.
        private void DialogHost_DialogOpened(object sender, DialogOpenedEventArgs eventArgs)
        {
            // While a dialog hosted by this window is open, the main grid is disabled so the
            // window ignores input behind it; DialogHost_DialogClosing re-enables it.
            mainGrid.IsEnabled = false;
        }

        private void _COCD_MI__Click(object sender, RoutedEventArgs e)
        {
            // Asks for confirmation before changing the sale day. The third argument identifies
            // which confirmation, closing or opening, is shown.
            if (new Model.SalesM().GerSaleOpeningClosingStatus() == true)
            {
                // Shown when the sale day is open, so the offered action is closing it.
                Model.DialogBox.ShowMDDialogBox("Message", "Do you Want to Close The Sale Of Current Sale Date ?", "DayClosingConfirmation");

            }
            else
            {
                Model.DialogBox.ShowMDDialogBox("Message", "Do you Want to Open a New Sale Date ?", "DayOpeningConfirmation");
            }
        }

        private void _CCDS_MI__Click(object sender, RoutedEventArgs e)
        {
            // The date and status are read again so the message reflects the store now.
            DateTime _CrDateofSale = Convert.ToDateTime(new Model.SalesM().CurrentSaleDate());
            // The message combines the formatted date with Open or Close from the current status.
            Model.DialogBox.ShowMDDialogBox("Message", "( Current Sale Date is " + _CrDateofSale.ToString("dd MMMM yyyy") + " and Sale Status is " + (new Model.SalesM().GerSaleOpeningClosingStatus() == true ? "Open" : "Close") + " ) ", "SaleDateStatus");
        }

        private void _acceptOpenDaySubmit_Click(object sender, RoutedEventArgs e)
        {
            // The header is switched before the update runs, without re-reading status.
            _COCD_MI_.Header = "Close Current Day/Date Of Sale";
            // Marks the sale day open in the store by passing the string True.
            new Model.SalesM().UpdateDayOpeningStatusAndDate("True");
            // The date and status are read back after the update so the labels show what was
            // stored.
            DateTime _CrDateofSale = Convert.ToDateTime(new Model.SalesM().CurrentSaleDate());
            CurrenDayOfSaleText.Text = "Current Sale Date : ";
            CurrenDayOfSale.Text = _CrDateofSale.ToString("dd MMMM yyyy");
            CurrenStatusOfSaleText.Text = " - Sale Status : ";
            CurrenStatusOfSale.Text = new Model.SalesM().GerSaleOpeningClosingStatus() == true == true ? "Open" : "Close";
        }

        private void _acceptCloseDaySubmit_Click(object sender, RoutedEventArgs e)
        {
            // The header is switched to the opening action before the store is updated.
            _COCD_MI_.Header = "Open New Day/Date For Sale";
            // Closes the sale day in the store by passing the string False.
            new Model.SalesM().UpdateDayClosing("False");
            DateTime _CrDateofSale = Convert.ToDateTime(new Model.SalesM().CurrentSaleDate());
            CurrenDayOfSaleText.Text = "Current Sale Date : ";
            CurrenDayOfSale.Text = _CrDateofSale.ToString("dd MMMM yyyy");
            CurrenStatusOfSaleText.Text = " - Sale Status : ";
            CurrenStatusOfSale.Text = new Model.SalesM().GerSaleOpeningClosingStatus() == true == true ? "Open" : "Close";
        }

        //Dialog Closed Event.
        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            // Re-enables the main grid that DialogHost_DialogOpened disabled.
            mainGrid.IsEnabled = true;
        }

        private void _BRS_MI__Click(object sender, RoutedEventArgs e)
        {
            // The title changes to the billing receipt text and stays so after the modal dialog
            // closes, until another page sets it.
            Title = "POS Add or Update Billing Reciept Settings";
            BillingReceiptSettings billingReceiptSettings = new BillingReceiptSettings();
            billingReceiptSettings.ShowDialog();
        }

        private void _PaymentMethod_MI__Click(object sender, RoutedEventArgs e)
        {
            // Payment methods page, following the shared page pattern.
            Title = "POS Payment Methods";
            DashboardCT.Text = "Payment Methods";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.PaymentMethods paymentMethods = new Views.PaymentMethods();
            MultiUsersControlsLoader.DataContext = paymentMethods;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        private void _OrderType_MI__Click(object sender, RoutedEventArgs e)
        {
            // Order types page, following the shared page pattern.
            Title = "POS Order Types";
            DashboardCT.Text = "Order Types";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.OrderTypes orderTypes = new Views.OrderTypes();
            MultiUsersControlsLoader.DataContext = orderTypes;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        private void _Table_MI__Click(object sender, RoutedEventArgs e)
        {
            // Tables page, following the shared page pattern.
            Title = "POS Tables";
            DashboardCT.Text = "Tables";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.Tables tables = new Views.Tables();
            MultiUsersControlsLoader.DataContext = tables;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        private void _FBR_MI__Click(object sender, RoutedEventArgs e)
        {
            // FBR settings page, following the shared page pattern.
            Title = "POS FBR";
            DashboardCT.Text = "FBR";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.FBRSettings fBRSettings = new Views.FBRSettings();
            MultiUsersControlsLoader.DataContext = fBRSettings;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        private void _PRA_MI__Click(object sender, RoutedEventArgs e)
        {
            // PRA settings page, following the shared page pattern.
            Title = "POS PRA";
            DashboardCT.Text = "PRA";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.PRASettings fBRSettings = new Views.PRASettings();
            MultiUsersControlsLoader.DataContext = fBRSettings;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        private void _Cloud_MI__Click(object sender, RoutedEventArgs e)
        {
            // Cloud profiles page, following the shared page pattern.
            Title = "Cloud Profiles";
            DashboardCT.Text = "Cloud";
            GridMain.ColumnDefinitions[1].Width = new GridLength(0, GridUnitType.Pixel);
            Views.GClouds gClouds = new Views.GClouds();
            MultiUsersControlsLoader.DataContext = gClouds;
            CurrenDayOfSaleText.Text = "";
            CurrenDayOfSale.Text = "";
            CurrenStatusOfSaleText.Text = "";
            CurrenStatusOfSale.Text = "";
        }

        private void _Reports_X1_MI__Click(object sender, RoutedEventArgs e)
        {
            // The X1 report opens modally with no sale-status check, unlike Z1 and Z2.
            ReportingSvc.XOneOrDailyBYPMnOTSaleShiftEndReportWindow x1DBYPMnOTSHEndRW = new ReportingSvc.XOneOrDailyBYPMnOTSaleShiftEndReportWindow();
            x1DBYPMnOTSHEndRW.ShowDialog();
        }

        private void _Reports_Z1_MI__Click(object sender, RoutedEventArgs e)
        {
            // Z1 opens only when the sale day is closed, that is, when the status is false.
            if (new Model.SalesM().GerSaleOpeningClosingStatus() == false)
            {
                // The grid is disabled for the modal report's lifetime and re-enabled after
                // ShowDialog returns.
                mainGrid.IsEnabled = false;
                ReportingSvc.ZOneOrDailyBYPMnOTSaleEndReportWindow z1DBYPMnOTSEndRW = new ReportingSvc.ZOneOrDailyBYPMnOTSaleEndReportWindow();
                z1DBYPMnOTSEndRW.ShowDialog();
                mainGrid.IsEnabled = true;
            }
            else
            {
                // On refusal, the grid stays disabled until something re-enables it, such as
                // DialogHost_DialogClosing when the message dialog is hosted by this window.
                mainGrid.IsEnabled = false;
                Model.DialogBox.ShowMDDialogBox("Error Message ", "Unable to Open Window, Please Close the day sale first to get Z1 Sale Reports at the end of Sale Day .", "Dashboard");
            }
        }

        private void _Reports_Z2_MI__Click(object sender, RoutedEventArgs e)
        {
            // Z2 has the same closed-day requirement and grid handling as Z1.
            if (new Model.SalesM().GerSaleOpeningClosingStatus() == false)
            {
                mainGrid.IsEnabled = false;
                ReportingSvc.ZTwoOrMonthlyByPMnOTSaleEndReportWindow z2MBYPMnOTSEndRW = new ReportingSvc.ZTwoOrMonthlyByPMnOTSaleEndReportWindow();
                z2MBYPMnOTSEndRW.ShowDialog();
                mainGrid.IsEnabled = true;
            }
            else
            {
                // Same refusal path as Z1, with Z2 wording.
                mainGrid.IsEnabled = false;
                Model.DialogBox.ShowMDDialogBox("Error Message ", "Unable to Open Window, Please Close the day sale first to get Z2 Sale Reports at the end of Sale Month .", "Dashboard");
            }
        }

        private void _TESTWINDOW__Click(object sender, RoutedEventArgs e)
        {
            // Opens TestWindow modally.
            TestWindow testWindow = new TestWindow();
            testWindow.ShowDialog();
        }

        public void closeNavigationDrawer()
        {
            // CloseDrawerCommand is a routed command. With a null target it is routed from the
            // element that holds keyboard focus and is handled by a DrawerHost among that
            // element's ancestors.
            DrawerHost.CloseDrawerCommand.Execute(null, null);
        }

        private void _Reports_FBROMOW_MI__Click(object sender, RoutedEventArgs e)
        {
            // Miscellaneous FBR order-wise report, modal.
            ReportingSvc.FBROrderWiseMSaleReportWindow fbromorw = new ReportingSvc.FBROrderWiseMSaleReportWindow();
            fbromorw.ShowDialog();
        }

        private void _Reports_PRAOMOW_MI__Click(object sender, RoutedEventArgs e)
        {
            // Miscellaneous PRA order-wise report, modal.
            ReportingSvc.PRAOrderWiseMSaleReportWindow fbromorw = new ReportingSvc.PRAOrderWiseMSaleReportWindow();
            fbromorw.ShowDialog();
        }

        private void _Reports_FBROMIW_MI__Click(object sender, RoutedEventArgs e)
        {
            // Miscellaneous FBR item-wise report, modal.
            ReportingSvc.FBRItemWiseMSaleReportWindow fbrirw = new ReportingSvc.FBRItemWiseMSaleReportWindow();
            fbrirw.ShowDialog();
        }

        private void _Reports_PRAOMIW_MI__Click(object sender, RoutedEventArgs e)
        {
            // Miscellaneous PRA item-wise report, modal.
            ReportingSvc.PRAItemWiseMSaleReportWindow fbrirw = new ReportingSvc.PRAItemWiseMSaleReportWindow();
            fbrirw.ShowDialog();
        }

        private void _Reports_FBRODOW_MI__Click(object sender, RoutedEventArgs e)
        {
            // Daily FBR order-wise report, modal.
            ReportingSvc.FBROrderWiseDSaleReportWindow fbrorw = new ReportingSvc.FBROrderWiseDSaleReportWindow();
            fbrorw.ShowDialog();
        }

        private void _Reports_FBRODIW_MI__Click(object sender, RoutedEventArgs e)
        {
            // Daily FBR item-wise report, modal.
            ReportingSvc.FBRItemWiseDSaleReportWindow fbrirw = new ReportingSvc.FBRItemWiseDSaleReportWindow();
            fbrirw.ShowDialog();
        }

        private void _Reports_PRAODOW_MI__Click(object sender, RoutedEventArgs e)
        {
            // Daily PRA order-wise report, modal.
            ReportingSvc.PRAOrderWiseDSaleReportWindow fbrorw = new ReportingSvc.PRAOrderWiseDSaleReportWindow();
            fbrorw.ShowDialog();
        }

        private void _Reports_PRAODIW_MI__Click(object sender, RoutedEventArgs e)
        {
            // Daily PRA item-wise report, modal.
            ReportingSvc.PRAItemWiseDSaleReportWindow fbrirw = new ReportingSvc.PRAItemWiseDSaleReportWindow();
            fbrirw.ShowDialog();
        }

    }
}
