/*
 * Builds the role editor in code: a scrolling stack holding name, status, permission check boxes
 * wired to click handlers, and a save button, plus a dialog host.
 */
using System.Windows;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;

namespace POS
{
    public partial class UserRoleWindow : Window
    {
        public UserRoleWindow()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            MainGrid = new Grid();
            var scrollViewer = new ScrollViewer();
            var panel = new StackPanel();

            _WinBtnClose = new Button();
            _WinBtnClose.Content = "X";
            _WinBtnClose.Click += _WinBtnClose_Click;
            panel.Children.Add(_WinBtnClose);

            UserRoleName = new TextBox();
            panel.Children.Add(UserRoleName);

            Status = new ComboBox { DisplayMemberPath = "DisplayText", SelectedValuePath = "_Value" };
            panel.Children.Add(Status);

            _AllPermissions = AddCheckBox(panel, _AllPermissions_Click);

            _AllPermissionsForBrands = AddCheckBox(panel, _AllPermissionsForBrands_Click);
            _AddPermissionForBrand = AddCheckBox(panel, _PermissionsForBrand_Click);
            _ViewPermissionForBrand = AddCheckBox(panel, _PermissionsForBrand_Click);
            _EditPermissionForBrand = AddCheckBox(panel, _PermissionsForBrand_Click);
            _DeletePermissionForBrand = AddCheckBox(panel, _PermissionsForBrand_Click);

            _AllPermissionsForClouds = AddCheckBox(panel, _AllPermissionsForClouds_Click);
            _AddPermissionForCloud = AddCheckBox(panel, _PermissionsForCloud_Click);
            _ViewPermissionForCloud = AddCheckBox(panel, _PermissionsForCloud_Click);
            _EditPermissionForCloud = AddCheckBox(panel, _PermissionsForCloud_Click);
            _DeletePermissionForCloud = AddCheckBox(panel, _PermissionsForCloud_Click);

            _AllPermissionsForCurrencies = AddCheckBox(panel, _AllPermissionsForCurrencies_Click);
            _AddPermissionForCurrency = AddCheckBox(panel, _PermissionsForCurrency_Click);
            _ViewPermissionForCurrency = AddCheckBox(panel, _PermissionsForCurrency_Click);
            _EditPermissionForCurrency = AddCheckBox(panel, _PermissionsForCurrency_Click);
            _DeletePermissionForCurrency = AddCheckBox(panel, _PermissionsForCurrency_Click);

            _AllPermissionsForCustomers = AddCheckBox(panel, _AllPermissionsForCustomers_Click);
            _AddPermissionForCustomer = AddCheckBox(panel, _PermissionsForCustomer_Click);
            _ViewPermissionForCustomer = AddCheckBox(panel, _PermissionsForCustomer_Click);
            _EditPermissionForCustomer = AddCheckBox(panel, _PermissionsForCustomer_Click);
            _DeletePermissionForCustomer = AddCheckBox(panel, _PermissionsForCustomer_Click);

            _AllPermissionsForEmployees = AddCheckBox(panel, _AllPermissionsForEmployees_Click);
            _AddPermissionForEmployee = AddCheckBox(panel, _PermissionsForEmployee_Click);
            _ViewPermissionForEmployee = AddCheckBox(panel, _PermissionsForEmployee_Click);
            _EditPermissionForEmployee = AddCheckBox(panel, _PermissionsForEmployee_Click);
            _DeletePermissionForEmployee = AddCheckBox(panel, _PermissionsForEmployee_Click);

            _AllPermissionsForFBRs = AddCheckBox(panel, _AllPermissionsForFBRs_Click);
            _AddPermissionForFBR = AddCheckBox(panel, _PermissionsForFBR_Click);
            _ViewPermissionForFBR = AddCheckBox(panel, _PermissionsForFBR_Click);
            _EditPermissionForFBR = AddCheckBox(panel, _PermissionsForFBR_Click);
            _DeletePermissionForFBR = AddCheckBox(panel, _PermissionsForFBR_Click);

            _AllPermissionsForManufacturers = AddCheckBox(panel, _AllPermissionsForManufacturers_Click);
            _AddPermissionForManufacturer = AddCheckBox(panel, _PermissionsForManufacturer_Click);
            _ViewPermissionForManufacturer = AddCheckBox(panel, _PermissionsForManufacturer_Click);
            _EditPermissionForManufacturer = AddCheckBox(panel, _PermissionsForManufacturer_Click);
            _DeletePermissionForManufacturer = AddCheckBox(panel, _PermissionsForManufacturer_Click);

            _AllPermissionsForOrderType = AddCheckBox(panel, _AllPermissionsForOrderType_Click);
            _AddPermissionForOrderType = AddCheckBox(panel, _PermissionsForOrderType_Click);
            _ViewPermissionForOrderType = AddCheckBox(panel, _PermissionsForOrderType_Click);
            _EditPermissionForOrderType = AddCheckBox(panel, _PermissionsForOrderType_Click);
            _DeletePermissionForOrderType = AddCheckBox(panel, _PermissionsForOrderType_Click);

            _AllPermissionsForPaymentMethod = AddCheckBox(panel, _AllPermissionsForPaymentMethod_Click);
            _AddPermissionForPaymentMethod = AddCheckBox(panel, _PermissionsForPaymentMethod_Click);
            _ViewPermissionForPaymentMethod = AddCheckBox(panel, _PermissionsForPaymentMethod_Click);
            _EditPermissionForPaymentMethod = AddCheckBox(panel, _PermissionsForPaymentMethod_Click);
            _DeletePermissionForPaymentMethod = AddCheckBox(panel, _PermissionsForPaymentMethod_Click);

            _AllPermissionsForPremises = AddCheckBox(panel, _AllPermissionsForPremises_Click);
            _AddPermissionForPremises = AddCheckBox(panel, _PermissionsForPremises_Click);
            _ViewPermissionForPremises = AddCheckBox(panel, _PermissionsForPremises_Click);
            _EditPermissionForPremises = AddCheckBox(panel, _PermissionsForPremises_Click);
            _DeletePermissionForPremises = AddCheckBox(panel, _PermissionsForPremises_Click);

            _AllPermissionsForPRAs = AddCheckBox(panel, _AllPermissionsForPRAs_Click);
            _AddPermissionForPRA = AddCheckBox(panel, _PermissionsForPRA_Click);
            _ViewPermissionForPRA = AddCheckBox(panel, _PermissionsForPRA_Click);
            _EditPermissionForPRA = AddCheckBox(panel, _PermissionsForPRA_Click);
            _DeletePermissionForPRA = AddCheckBox(panel, _PermissionsForPRA_Click);

            _AllPermissionsForPremisesSettings = AddCheckBox(panel, _AllPermissionsForPremisesSettings_Click);
            _UpdatePermissionForPremises = AddCheckBox(panel, _UpdatePermissionForPremises_Click);

            _AllPermissionsForProductCategories = AddCheckBox(panel, _AllPermissionsForProductCategories_Click);
            _AddPermissionForProductCategory = AddCheckBox(panel, _PermissionsForProductCategory_Click);
            _ViewPermissionForProductCategory = AddCheckBox(panel, _PermissionsForProductCategory_Click);
            _EditPermissionForProductCategory = AddCheckBox(panel, _PermissionsForProductCategory_Click);
            _DeletePermissionForProductCategory = AddCheckBox(panel, _PermissionsForProductCategory_Click);

            _AllPermissionsForProductSubCategories = AddCheckBox(panel, _AllPermissionsForProductSubCategories_Click);
            _AddPermissionForProductSubCategory = AddCheckBox(panel, _PermissionsForProductSubCategory_Click);
            _ViewPermissionForProductSubCategory = AddCheckBox(panel, _PermissionsForProductSubCategory_Click);
            _EditPermissionForProductSubCategory = AddCheckBox(panel, _PermissionsForProductSubCategory_Click);
            _DeletePermissionForProductSubCategory = AddCheckBox(panel, _PermissionsForProductSubCategory_Click);

            _AllPermissionsForProducts = AddCheckBox(panel, _AllPermissionsForProducts_Click);
            _AddPermissionForProduct = AddCheckBox(panel, _PermissionsForProduct_Click);
            _ViewPermissionForProduct = AddCheckBox(panel, _PermissionsForProduct_Click);
            _EditPermissionForProduct = AddCheckBox(panel, _PermissionsForProduct_Click);
            _DeletePermissionForProduct = AddCheckBox(panel, _PermissionsForProduct_Click);

            _AllPermissionsForPurchaseOrders = AddCheckBox(panel, _AllPermissionsForPurchaseOrders_Click);
            _AddPermissionForPurchaseOrder = AddCheckBox(panel, _PermissionsForPurchaseOrder_Click);
            _ViewPermissionForPurchaseOrder = AddCheckBox(panel, _PermissionsForPurchaseOrder_Click);
            _EditPermissionForPurchaseOrder = AddCheckBox(panel, _PermissionsForPurchaseOrder_Click);
            _DeletePermissionForPurchaseOrder = AddCheckBox(panel, _PermissionsForPurchaseOrder_Click);

            _AllPermissionsForStocks = AddCheckBox(panel, _AllPermissionsForStocks_Click);
            _ViewPermissionForStock = AddCheckBox(panel, _PermissionsForStock_Click);

            _AllPermissionsForPosScreen = AddCheckBox(panel, _AllPermissionsForPosScreen_Click);
            _AddPermissionForPosSale = AddCheckBox(panel, _PermissionsForPosSale_Click);
            _ViewPermissionForPosSale = AddCheckBox(panel, _PermissionsForPosSale_Click);
            _EditPermissionForPosSale = AddCheckBox(panel, _PermissionsForPosSale_Click);
            _DeletePermissionForPosSale = AddCheckBox(panel, _PermissionsForPosSale_Click);
            _ViewPermissionForPosScreen = AddCheckBox(panel, _PermissionsForPosSale_Click);
            _ProductSearchViaKeywordPermissionForPosScreen = AddCheckBox(panel, _PermissionsForPosSale_Click);
            _ProductSearchViaSkuPermissionForPosScreen = AddCheckBox(panel, _PermissionsForPosSale_Click);
            _ProductSearchViaBarcodePermissionForPosScreen = AddCheckBox(panel, _PermissionsForPosSale_Click);

            _AllPermissionsForReports = AddCheckBox(panel, _AllPermissionsForReports_Click);

            _AllPermissionsForMonthlyReports = AddCheckBox(panel, _AllPermissionsForMonthlyReports_Click);
            _ViewPermissionForMItemWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForMOrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForMShiftItemsWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForMShiftOrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForMEmployeeItemsWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForMEmployeeOrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForMCustomerItemsWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForMCustomerOrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForMReturnedItemsWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForMReturnedOrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForMDiscountItemsWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForMDiscountOrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForMFreeItemsWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForMFreeOrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForMFBRItemsWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForMFBROrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForMPRAItemsWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForMPRAOrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);

            _AllPermissionsForDailyReports = AddCheckBox(panel, _AllPermissionsForDailyReports_Click);
            _ViewPermissionForDItemWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForDOrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForDShiftItemsWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForDShiftOrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForDEmployeeItemsWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForDEmployeeOrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForDCustomerItemsWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForDCustomerOrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForDReturnedItemsWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForDReturnedOrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForDDiscountItemsWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForDDiscountOrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForDFreeItemsWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForDFreeOrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForDFBRItemsWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForDFBROrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForDPRAItemsWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);
            _ViewPermissionForDPRAOrderWiseSaleReportView = AddCheckBox(panel, _PermissionsForSaleReportsView_Click);

            _AllPermissionsForReportExport = AddCheckBox(panel, _AllPermissionsForExports_Click);
            _ExportPermissionForItemWiseExcelSaleReport = AddCheckBox(panel, _PermissionsForExport_Click);
            _ExportPermissionForOrderWiseExcelSaleReport = AddCheckBox(panel, _PermissionsForExport_Click);
            _ExportPermissionForItemWiseCsvSaleReport = AddCheckBox(panel, _PermissionsForExport_Click);
            _ExportPermissionForOrderWiseCsvSaleReport = AddCheckBox(panel, _PermissionsForExport_Click);

            _AllPermissionsForShifts = AddCheckBox(panel, _AllPermissionsForShifts_Click);
            _AddPermissionForShift = AddCheckBox(panel, _PermissionsForShift_Click);
            _ViewPermissionForShift = AddCheckBox(panel, _PermissionsForShift_Click);
            _EditPermissionForShift = AddCheckBox(panel, _PermissionsForShift_Click);
            _DeletePermissionForShift = AddCheckBox(panel, _PermissionsForShift_Click);

            _AllPermissionsForTables = AddCheckBox(panel, _AllPermissionsForTables_Click);
            _AddPermissionForTable = AddCheckBox(panel, _PermissionsForTable_Click);
            _ViewPermissionForTable = AddCheckBox(panel, _PermissionsForTable_Click);
            _EditPermissionForTable = AddCheckBox(panel, _PermissionsForTable_Click);
            _DeletePermissionForTable = AddCheckBox(panel, _PermissionsForTable_Click);

            _AllPermissionsForTaxes = AddCheckBox(panel, _AllPermissionsForTaxes_Click);
            _AddPermissionForTax = AddCheckBox(panel, _PermissionsForTax_Click);
            _ViewPermissionForTax = AddCheckBox(panel, _PermissionsForTax_Click);
            _EditPermissionForTax = AddCheckBox(panel, _PermissionsForTax_Click);
            _DeletePermissionForTax = AddCheckBox(panel, _PermissionsForTax_Click);

            _AllPermissionsForUnits = AddCheckBox(panel, _AllPermissionsForUnits_Click);
            _AddPermissionForUnit = AddCheckBox(panel, _PermissionsForUnit_Click);
            _ViewPermissionForUnit = AddCheckBox(panel, _PermissionsForUnit_Click);
            _EditPermissionForUnit = AddCheckBox(panel, _PermissionsForUnit_Click);
            _DeletePermissionForUnit = AddCheckBox(panel, _PermissionsForUnit_Click);

            _AllPermissionsForVendors = AddCheckBox(panel, _AllPermissionsForVendors_Click);
            _AddPermissionForVendor = AddCheckBox(panel, _PermissionsForVendor_Click);
            _ViewPermissionForVendor = AddCheckBox(panel, _PermissionsForVendor_Click);
            _EditPermissionForVendor = AddCheckBox(panel, _PermissionsForVendor_Click);
            _DeletePermissionForVendor = AddCheckBox(panel, _PermissionsForVendor_Click);

            _AllPermissionsForUsers = AddCheckBox(panel, _AllPermissionsForUsers_Click);
            _AddPermissionForUser = AddCheckBox(panel, _PermissionsForUser_Click);
            _ViewPermissionForUser = AddCheckBox(panel, _PermissionsForUser_Click);
            _EditPermissionForUser = AddCheckBox(panel, _PermissionsForUser_Click);
            _DeletePermissionForUser = AddCheckBox(panel, _PermissionsForUser_Click);

            _AllPermissionsForUserRoles = AddCheckBox(panel, _AllPermissionsForUserRoles_Click);
            _AddPermissionForUserRole = AddCheckBox(panel, _PermissionsForUserRole_Click);
            _ViewPermissionForUserRole = AddCheckBox(panel, _PermissionsForUserRole_Click);
            _EditPermissionForUserRole = AddCheckBox(panel, _PermissionsForUserRole_Click);
            _DeletePermissionForUserRole = AddCheckBox(panel, _PermissionsForUserRole_Click);

            _AllPermissionsForVMSs = AddCheckBox(panel, _AllPermissionsForVMSs_Click);
            _AddPermissionForVMS = AddCheckBox(panel, _PermissionsForVMS_Click);
            _ViewPermissionForVMS = AddCheckBox(panel, _PermissionsForVMS_Click);
            _EditPermissionForVMS = AddCheckBox(panel, _PermissionsForVMS_Click);
            _DeletePermissionForVMS = AddCheckBox(panel, _PermissionsForVMS_Click);

            _AllPermissionsForRHCT = AddCheckBox(panel, _AllPermissionsForRHCT_Click);
            _AddPermissionForRHCT = AddCheckBox(panel, _PermissionsForRHCT_Click);
            _ViewPermissionForRHCT = AddCheckBox(panel, _PermissionsForRHCT_Click);
            _EditPermissionForRHCT = AddCheckBox(panel, _PermissionsForRHCT_Click);
            _DeletePermissionForRHCT = AddCheckBox(panel, _PermissionsForRHCT_Click);

            _AllPermissionsForRFCT = AddCheckBox(panel, _AllPermissionsForRFCT_Click);
            _AddPermissionForRFCT = AddCheckBox(panel, _PermissionsForRFCT_Click);
            _ViewPermissionForRFCT = AddCheckBox(panel, _PermissionsForRFCT_Click);
            _EditPermissionForRFCT = AddCheckBox(panel, _PermissionsForRFCT_Click);
            _DeletePermissionForRFCT = AddCheckBox(panel, _PermissionsForRFCT_Click);

            // Each permission box shows the name of the field it is kept in, less the leading "_".
            foreach (var field in typeof(UserRoleWindow).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic))
                if (field.GetValue(this) is CheckBox box) box.Content = field.Name.TrimStart('_');

            _SaveBtn = new Button();
            _SaveBtn.Content = "Save";
            _SaveBtn.Click += _SaveBtn_Click;
            panel.Children.Add(_SaveBtn);

            scrollViewer.Content = panel;
            MainGrid.Children.Add(scrollViewer);

            var dialogHost = new DialogHost();
            dialogHost.Identifier = "UserRole";
            dialogHost.DialogClosing += DialogHost_DialogClosing;
            MainGrid.Children.Add(dialogHost);

            Content = MainGrid;
        }

        /// <summary>
        /// Boxes appear on screen in the order this is called.
        /// </summary>
        private static CheckBox AddCheckBox(Panel panel, RoutedEventHandler clickHandler)
        {
            var checkBox = new CheckBox();
            checkBox.Click += clickHandler;
            panel.Children.Add(checkBox);
            return checkBox;
        }
    }
}
