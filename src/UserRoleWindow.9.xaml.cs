using POS.Util;
using POS.Util.Logs;
using POS.ViewModel;
using System.Windows;
using System.Windows.Controls;
using POS.Data;
using MaterialDesignThemes.Wpf;

namespace POS
{
    public partial class UserRoleWindow : Window
    {
        /// <summary>
        /// Every control field is assigned only in InitializeComponent, so all of them stay null
        /// until the constructor has run it.
        /// </summary>
        internal Grid MainGrid;
        internal Button _WinBtnClose;
        internal TextBox UserRoleName;
        internal ComboBox Status;
        /// <summary>
        /// This master box sits above all the per-area groups. Each group below has its own
        /// select-all box and its own handler.
        /// </summary>
        internal CheckBox _AllPermissions;

        internal CheckBox _AllPermissionsForBrands;
        internal CheckBox _AddPermissionForBrand, _ViewPermissionForBrand, _EditPermissionForBrand, _DeletePermissionForBrand;

        internal CheckBox _AllPermissionsForClouds;
        internal CheckBox _AddPermissionForCloud, _ViewPermissionForCloud, _EditPermissionForCloud, _DeletePermissionForCloud;

        internal CheckBox _AllPermissionsForCurrencies;
        internal CheckBox _AddPermissionForCurrency, _ViewPermissionForCurrency, _EditPermissionForCurrency, _DeletePermissionForCurrency;

        internal CheckBox _AllPermissionsForCustomers;
        internal CheckBox _AddPermissionForCustomer, _ViewPermissionForCustomer, _EditPermissionForCustomer, _DeletePermissionForCustomer;

        internal CheckBox _AllPermissionsForEmployees;
        internal CheckBox _AddPermissionForEmployee, _ViewPermissionForEmployee, _EditPermissionForEmployee, _DeletePermissionForEmployee;

        internal CheckBox _AllPermissionsForFBRs;
        internal CheckBox _AddPermissionForFBR, _ViewPermissionForFBR, _EditPermissionForFBR, _DeletePermissionForFBR;

        internal CheckBox _AllPermissionsForManufacturers;
        internal CheckBox _AddPermissionForManufacturer, _ViewPermissionForManufacturer, _EditPermissionForManufacturer, _DeletePermissionForManufacturer;

        internal CheckBox _AllPermissionsForOrderType;
        internal CheckBox _AddPermissionForOrderType, _ViewPermissionForOrderType, _EditPermissionForOrderType, _DeletePermissionForOrderType;

        internal CheckBox _AllPermissionsForPaymentMethod;
        internal CheckBox _AddPermissionForPaymentMethod, _ViewPermissionForPaymentMethod, _EditPermissionForPaymentMethod, _DeletePermissionForPaymentMethod;

        internal CheckBox _AllPermissionsForPremises;
        internal CheckBox _AddPermissionForPremises, _ViewPermissionForPremises, _EditPermissionForPremises, _DeletePermissionForPremises;

        internal CheckBox _AllPermissionsForPRAs;
        internal CheckBox _AddPermissionForPRA, _ViewPermissionForPRA, _EditPermissionForPRA, _DeletePermissionForPRA;

        internal CheckBox _AllPermissionsForPremisesSettings;
        /// <summary>
        /// Premises settings has a single update box with its own handler, not the
        /// add/view/edit/delete set the other areas use.
        /// </summary>
        internal CheckBox _UpdatePermissionForPremises;

        internal CheckBox _AllPermissionsForProductCategories;
        internal CheckBox _AddPermissionForProductCategory, _ViewPermissionForProductCategory, _EditPermissionForProductCategory, _DeletePermissionForProductCategory;

        internal CheckBox _AllPermissionsForProductSubCategories;
        internal CheckBox _AddPermissionForProductSubCategory, _ViewPermissionForProductSubCategory, _EditPermissionForProductSubCategory, _DeletePermissionForProductSubCategory;

        internal CheckBox _AllPermissionsForProducts;
        internal CheckBox _AddPermissionForProduct, _ViewPermissionForProduct, _EditPermissionForProduct, _DeletePermissionForProduct;

        internal CheckBox _AllPermissionsForPurchaseOrders;
        internal CheckBox _AddPermissionForPurchaseOrder, _ViewPermissionForPurchaseOrder, _EditPermissionForPurchaseOrder, _DeletePermissionForPurchaseOrder;

        internal CheckBox _AllPermissionsForStocks;
        /// <summary>
        /// Stock offers only a view permission, so its select-all box governs this one box.
        /// </summary>
        internal CheckBox _ViewPermissionForStock;

        internal CheckBox _AllPermissionsForPosScreen;
        internal CheckBox _AddPermissionForPosSale, _ViewPermissionForPosSale, _EditPermissionForPosSale, _DeletePermissionForPosSale;
        /// <summary>
        /// The screen-view box and the three product-search boxes are wired to the same handler as
        /// the four sale boxes. That handler sees all nine boxes of the POS screen group.
        /// </summary>
        internal CheckBox _ViewPermissionForPosScreen;
        internal CheckBox _ProductSearchViaKeywordPermissionForPosScreen, _ProductSearchViaSkuPermissionForPosScreen, _ProductSearchViaBarcodePermissionForPosScreen;

        /// <summary>
        /// This box has no leaf boxes directly under it. The monthly, daily and export groups that
        /// follow carry their own select-all boxes.
        /// </summary>
        internal CheckBox _AllPermissionsForReports;

        internal CheckBox _AllPermissionsForMonthlyReports;
        /// <summary>
        /// All 36 monthly and daily report boxes share one click handler. Only the sender tells
        /// that handler which box was clicked.
        /// </summary>
        internal CheckBox _ViewPermissionForMItemWiseSaleReportView, _ViewPermissionForMOrderWiseSaleReportView;
        internal CheckBox _ViewPermissionForMShiftItemsWiseSaleReportView, _ViewPermissionForMShiftOrderWiseSaleReportView;
        internal CheckBox _ViewPermissionForMEmployeeItemsWiseSaleReportView, _ViewPermissionForMEmployeeOrderWiseSaleReportView;
        internal CheckBox _ViewPermissionForMCustomerItemsWiseSaleReportView, _ViewPermissionForMCustomerOrderWiseSaleReportView;
        internal CheckBox _ViewPermissionForMReturnedItemsWiseSaleReportView, _ViewPermissionForMReturnedOrderWiseSaleReportView;
        internal CheckBox _ViewPermissionForMDiscountItemsWiseSaleReportView, _ViewPermissionForMDiscountOrderWiseSaleReportView;
        internal CheckBox _ViewPermissionForMFreeItemsWiseSaleReportView, _ViewPermissionForMFreeOrderWiseSaleReportView;
        internal CheckBox _ViewPermissionForMFBRItemsWiseSaleReportView, _ViewPermissionForMFBROrderWiseSaleReportView;
        internal CheckBox _ViewPermissionForMPRAItemsWiseSaleReportView, _ViewPermissionForMPRAOrderWiseSaleReportView;

        internal CheckBox _AllPermissionsForDailyReports;
        internal CheckBox _ViewPermissionForDItemWiseSaleReportView, _ViewPermissionForDOrderWiseSaleReportView;
        internal CheckBox _ViewPermissionForDShiftItemsWiseSaleReportView, _ViewPermissionForDShiftOrderWiseSaleReportView;
        internal CheckBox _ViewPermissionForDEmployeeItemsWiseSaleReportView, _ViewPermissionForDEmployeeOrderWiseSaleReportView;
        internal CheckBox _ViewPermissionForDCustomerItemsWiseSaleReportView, _ViewPermissionForDCustomerOrderWiseSaleReportView;
        internal CheckBox _ViewPermissionForDReturnedItemsWiseSaleReportView, _ViewPermissionForDReturnedOrderWiseSaleReportView;
        internal CheckBox _ViewPermissionForDDiscountItemsWiseSaleReportView, _ViewPermissionForDDiscountOrderWiseSaleReportView;
        internal CheckBox _ViewPermissionForDFreeItemsWiseSaleReportView, _ViewPermissionForDFreeOrderWiseSaleReportView;
        internal CheckBox _ViewPermissionForDFBRItemsWiseSaleReportView, _ViewPermissionForDFBROrderWiseSaleReportView;
        internal CheckBox _ViewPermissionForDPRAItemsWiseSaleReportView, _ViewPermissionForDPRAOrderWiseSaleReportView;

        internal CheckBox _AllPermissionsForReportExport;
        internal CheckBox _ExportPermissionForItemWiseExcelSaleReport, _ExportPermissionForOrderWiseExcelSaleReport;
        internal CheckBox _ExportPermissionForItemWiseCsvSaleReport, _ExportPermissionForOrderWiseCsvSaleReport;

        internal CheckBox _AllPermissionsForShifts;
        internal CheckBox _AddPermissionForShift, _ViewPermissionForShift, _EditPermissionForShift, _DeletePermissionForShift;

        internal CheckBox _AllPermissionsForTables;
        internal CheckBox _AddPermissionForTable, _ViewPermissionForTable, _EditPermissionForTable, _DeletePermissionForTable;

        internal CheckBox _AllPermissionsForTaxes;
        internal CheckBox _AddPermissionForTax, _ViewPermissionForTax, _EditPermissionForTax, _DeletePermissionForTax;

        internal CheckBox _AllPermissionsForUnits;
        internal CheckBox _AddPermissionForUnit, _ViewPermissionForUnit, _EditPermissionForUnit, _DeletePermissionForUnit;

        internal CheckBox _AllPermissionsForVendors;
        internal CheckBox _AddPermissionForVendor, _ViewPermissionForVendor, _EditPermissionForVendor, _DeletePermissionForVendor;

        internal CheckBox _AllPermissionsForUsers;
        internal CheckBox _AddPermissionForUser, _ViewPermissionForUser, _EditPermissionForUser, _DeletePermissionForUser;

        internal CheckBox _AllPermissionsForUserRoles;
        internal CheckBox _AddPermissionForUserRole, _ViewPermissionForUserRole, _EditPermissionForUserRole, _DeletePermissionForUserRole;

        internal CheckBox _AllPermissionsForVMSs;
        internal CheckBox _AddPermissionForVMS, _ViewPermissionForVMS, _EditPermissionForVMS, _DeletePermissionForVMS;

        internal CheckBox _AllPermissionsForRHCT;
        internal CheckBox _AddPermissionForRHCT, _ViewPermissionForRHCT, _EditPermissionForRHCT, _DeletePermissionForRHCT;

        internal CheckBox _AllPermissionsForRFCT;
        internal CheckBox _AddPermissionForRFCT, _ViewPermissionForRFCT, _EditPermissionForRFCT, _DeletePermissionForRFCT;

        internal Button _SaveBtn;

        /// <summary>
        /// The layout is built entirely in code here, so any new box must be created and wired in
        /// InitializeComponent.
        /// </summary>
        public UserRoleWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order of the panel adds is the on-screen order, top to bottom. The stack panel sits
        /// inside a scroll viewer because the full list is far taller than the window. The dialog
        /// host is added last to the same grid cell, so it layers above the scroll viewer.
        /// </summary>
        private void InitializeComponent()
        {
            MainGrid = new Grid();
            var scrollViewer = new ScrollViewer();
            var panel = new StackPanel();

            _WinBtnClose = new Button();
            _WinBtnClose.Click += _WinBtnClose_Click;
            panel.Children.Add(_WinBtnClose);

            UserRoleName = new TextBox();
            panel.Children.Add(UserRoleName);

            Status = new ComboBox();
            panel.Children.Add(Status);

            _AllPermissions = AddCheckBox(panel, _AllPermissions_Click);

            _AllPermissionsForBrands = AddCheckBox(panel, _AllPermissionsForBrands_Click);
            _AddPermissionForBrand = AddCheckBox(panel, _PermissionsForBrand_Click);
            _ViewPermissionForBrand = AddCheckBox(panel, _PermissionsForBrand_Click);
            _EditPermissionForBrand = AddCheckBox(panel, _PermissionsForBrand_Click);
            _DeletePermissionForBrand = AddCheckBox(panel, _PermissionsForBrand_Click);

            _AllPermissionsForClouds = AddCheckBox(panel, _AllPermissionsForCustomers_Click);
            _AddPermissionForCloud = AddCheckBox(panel, _PermissionsForCustomer_Click);
            _ViewPermissionForCloud = AddCheckBox(panel, _PermissionsForCustomer_Click);
            _EditPermissionForCloud = AddCheckBox(panel, _PermissionsForCustomer_Click);
            _DeletePermissionForCloud = AddCheckBox(panel, _PermissionsForCustomer_Click);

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

            _SaveBtn = new Button();
            _SaveBtn.Click += _SaveBtn_Click;
            panel.Children.Add(_SaveBtn);

            scrollViewer.Content = panel;
            MainGrid.Children.Add(scrollViewer);

            var dialogHost = new DialogHost();
            dialogHost.DialogClosing += DialogHost_DialogClosing;
            MainGrid.Children.Add(dialogHost);

            Content = MainGrid;
        }

        /// <summary>
        /// This helper subscribes the handler, appends the box to the panel and returns it so the
        /// caller can keep it in its field.
        /// </summary>
        private static CheckBox AddCheckBox(Panel panel, RoutedEventHandler clickHandler)
        {
            var checkBox = new CheckBox();
            // Click is raised only by user interaction. Setting IsChecked from code raises Checked
            // or Unchecked but not Click, so a select-all handler that sets child boxes does not
            // re-enter these handlers.
            checkBox.Click += clickHandler;
            panel.Children.Add(checkBox);
            return checkBox;
        }
    }
}
