/*
 * Declares the fields of a WPF window: a grid, a close button, a save button, a text box, a combo
 * box and many check boxes, plus a private integer record ID and a dispatcher timer. The check
 * boxes are declared in groups, each opening with an _AllPermissionsFor box for one area and
 * followed by that area's own boxes. Most groups hold Add, View, Edit and Delete boxes, but
 * several break that shape. Every control field is internal, so any type in the same assembly can
 * read or change it, not only this window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace POS
{
    public partial class UserRoleWindow : Window
    {
      #region Properties
      /// <summary>
      /// Private auto-property with no initializer, so it reads 0 until code inside UserRoleWindow
      /// assigns it; nothing outside the class can set it.
      /// </summary>
      private int RecordID { get; set; }
      #endregion Properties

      /// <summary>
      /// A DispatcherTimer raises Tick on the dispatcher thread it was created on, which for a
      /// window is normally the UI thread, so a Tick handler can touch these controls directly. The
      /// field is null until assigned, so calling Start or Stop on it before that throws
      /// NullReferenceException.
      /// </summary>
      private DispatcherTimer delayforlastmessage;

      /// <summary>
      /// From here down each control is an internal field that holds null until assigned, so
      /// reading one early throws rather than returning an empty control.
      /// </summary>
      internal Grid MainGrid;
      internal Button _WinBtnClose;
      /// <summary>
      /// UserRoleName and Status are the only text and selection inputs declared; every other input
      /// is a check box or a button.
      /// </summary>
      internal TextBox UserRoleName;
      internal ComboBox Status;
      /// <summary>
      /// The one check box whose name carries no area suffix, declared ahead of every per-area
      /// group.
      /// </summary>
      internal CheckBox _AllPermissions;
      /// <summary>
      /// Brand sets the usual five-field shape of an All box followed by Add, View, Edit and
      /// Delete. The same shape repeats unchanged for Cloud, Currency, Customer, Employee, FBR,
      /// Manufacturer, OrderType, PaymentMethod, Premises and PRA.
      /// </summary>
      internal CheckBox _AllPermissionsForBrands;
      internal CheckBox _AddPermissionForBrand;
      internal CheckBox _ViewPermissionForBrand;
      internal CheckBox _EditPermissionForBrand;
      internal CheckBox _DeletePermissionForBrand;
      internal CheckBox _AllPermissionsForClouds;
      internal CheckBox _AddPermissionForCloud;
      internal CheckBox _ViewPermissionForCloud;
      internal CheckBox _EditPermissionForCloud;
      internal CheckBox _DeletePermissionForCloud;
      internal CheckBox _AllPermissionsForCurrencies;
      internal CheckBox _AddPermissionForCurrency;
      internal CheckBox _ViewPermissionForCurrency;
      internal CheckBox _EditPermissionForCurrency;
      internal CheckBox _DeletePermissionForCurrency;
      internal CheckBox _AllPermissionsForCustomers;
      internal CheckBox _AddPermissionForCustomer;
      internal CheckBox _ViewPermissionForCustomer;
      internal CheckBox _EditPermissionForCustomer;
      internal CheckBox _DeletePermissionForCustomer;
      internal CheckBox _AllPermissionsForEmployees;
      internal CheckBox _AddPermissionForEmployee;
      internal CheckBox _ViewPermissionForEmployee;
      internal CheckBox _EditPermissionForEmployee;
      internal CheckBox _DeletePermissionForEmployee;
      internal CheckBox _AllPermissionsForFBRs;
      internal CheckBox _AddPermissionForFBR;
      internal CheckBox _ViewPermissionForFBR;
      internal CheckBox _EditPermissionForFBR;
      internal CheckBox _DeletePermissionForFBR;
      internal CheckBox _AllPermissionsForManufacturers;
      internal CheckBox _AddPermissionForManufacturer;
      internal CheckBox _ViewPermissionForManufacturer;
      internal CheckBox _EditPermissionForManufacturer;
      internal CheckBox _DeletePermissionForManufacturer;
      /// <summary>
      /// The area part of an All name is not always the item name plus "s": Brands and FBRs are
      /// plural, but OrderType, PaymentMethod and Premises keep the same form as their item boxes.
      /// </summary>
      internal CheckBox _AllPermissionsForOrderType;
      internal CheckBox _AddPermissionForOrderType;
      internal CheckBox _ViewPermissionForOrderType;
      internal CheckBox _EditPermissionForOrderType;
      internal CheckBox _DeletePermissionForOrderType;
      internal CheckBox _AllPermissionsForPaymentMethod;
      internal CheckBox _AddPermissionForPaymentMethod;
      internal CheckBox _ViewPermissionForPaymentMethod;
      internal CheckBox _EditPermissionForPaymentMethod;
      internal CheckBox _DeletePermissionForPaymentMethod;
      internal CheckBox _AllPermissionsForPremises;
      internal CheckBox _AddPermissionForPremises;
      internal CheckBox _ViewPermissionForPremises;
      internal CheckBox _EditPermissionForPremises;
      internal CheckBox _DeletePermissionForPremises;
      internal CheckBox _AllPermissionsForPRAs;
      internal CheckBox _AddPermissionForPRA;
      internal CheckBox _ViewPermissionForPRA;
      internal CheckBox _EditPermissionForPRA;
      internal CheckBox _DeletePermissionForPRA;
      /// <summary>
      /// Breaks the pattern with a single _UpdatePermissionForPremises box and no Add, View, Edit
      /// or Delete. Its name ends in Premises like the group above, yet it is declared under the
      /// settings group.
      /// </summary>
      internal CheckBox _AllPermissionsForPremisesSettings;
      internal CheckBox _UpdatePermissionForPremises;
      /// <summary>
      /// ProductCategory, ProductSubCategory, Product and PurchaseOrder return to the five-field
      /// shape.
      /// </summary>
      internal CheckBox _AllPermissionsForProductCategories;
      internal CheckBox _AddPermissionForProductCategory;
      internal CheckBox _ViewPermissionForProductCategory;
      internal CheckBox _EditPermissionForProductCategory;
      internal CheckBox _DeletePermissionForProductCategory;
      internal CheckBox _AllPermissionsForProductSubCategories;
      internal CheckBox _AddPermissionForProductSubCategory;
      internal CheckBox _ViewPermissionForProductSubCategory;
      internal CheckBox _EditPermissionForProductSubCategory;
      internal CheckBox _DeletePermissionForProductSubCategory;
      internal CheckBox _AllPermissionsForProducts;
      internal CheckBox _AddPermissionForProduct;
      internal CheckBox _ViewPermissionForProduct;
      internal CheckBox _EditPermissionForProduct;
      internal CheckBox _DeletePermissionForProduct;
      internal CheckBox _AllPermissionsForPurchaseOrders;
      internal CheckBox _AddPermissionForPurchaseOrder;
      internal CheckBox _ViewPermissionForPurchaseOrder;
      internal CheckBox _EditPermissionForPurchaseOrder;
      internal CheckBox _DeletePermissionForPurchaseOrder;
      /// <summary>
      /// Stocks holds only a View box under its All box.
      /// </summary>
      internal CheckBox _AllPermissionsForStocks;
      internal CheckBox _ViewPermissionForStock;
      /// <summary>
      /// Eight boxes sit under this All box: the four PosSale boxes, a View box for the screen
      /// itself, and three product search boxes by keyword, SKU and barcode.
      /// </summary>
      internal CheckBox _AllPermissionsForPosScreen;
      internal CheckBox _AddPermissionForPosSale;
      internal CheckBox _ViewPermissionForPosSale;
      internal CheckBox _EditPermissionForPosSale;
      internal CheckBox _DeletePermissionForPosSale;
      internal CheckBox _ViewPermissionForPosScreen;
      internal CheckBox _ProductSearchViaKeywordPermissionForPosScreen;
      internal CheckBox _ProductSearchViaSkuPermissionForPosScreen;
      internal CheckBox _ProductSearchViaBarcodePermissionForPosScreen;
      /// <summary>
      /// Reports nest one level deeper by declaration order: this box comes first, then the
      /// monthly, daily and export sets, each with its own All box.
      /// </summary>
      internal CheckBox _AllPermissionsForReports;
      /// <summary>
      /// Eighteen View boxes with an M prefix follow: ItemWise and OrderWise, then an Items and
      /// Order pair for each of Shift, Employee, Customer, Returned, Discount, Free, FBR and PRA,
      /// giving 2 + 8 × 2 = 18.
      /// </summary>
      internal CheckBox _AllPermissionsForMonthlyReports;
      internal CheckBox _ViewPermissionForMItemWiseSaleReportView;
      internal CheckBox _ViewPermissionForMOrderWiseSaleReportView;
      internal CheckBox _ViewPermissionForMShiftItemsWiseSaleReportView;
      internal CheckBox _ViewPermissionForMShiftOrderWiseSaleReportView;
      internal CheckBox _ViewPermissionForMEmployeeItemsWiseSaleReportView;
      internal CheckBox _ViewPermissionForMEmployeeOrderWiseSaleReportView;
      internal CheckBox _ViewPermissionForMCustomerItemsWiseSaleReportView;
      internal CheckBox _ViewPermissionForMCustomerOrderWiseSaleReportView;
      internal CheckBox _ViewPermissionForMReturnedItemsWiseSaleReportView;
      internal CheckBox _ViewPermissionForMReturnedOrderWiseSaleReportView;
      internal CheckBox _ViewPermissionForMDiscountItemsWiseSaleReportView;
      internal CheckBox _ViewPermissionForMDiscountOrderWiseSaleReportView;
      internal CheckBox _ViewPermissionForMFreeItemsWiseSaleReportView;
      internal CheckBox _ViewPermissionForMFreeOrderWiseSaleReportView;
      internal CheckBox _ViewPermissionForMFBRItemsWiseSaleReportView;
      internal CheckBox _ViewPermissionForMFBROrderWiseSaleReportView;
      internal CheckBox _ViewPermissionForMPRAItemsWiseSaleReportView;
      internal CheckBox _ViewPermissionForMPRAOrderWiseSaleReportView;
      /// <summary>
      /// The same eighteen names with D in place of M, so a new report kind needs one field in each
      /// set to keep them matched.
      /// </summary>
      internal CheckBox _AllPermissionsForDailyReports;
      internal CheckBox _ViewPermissionForDItemWiseSaleReportView;
      internal CheckBox _ViewPermissionForDOrderWiseSaleReportView;
      internal CheckBox _ViewPermissionForDShiftItemsWiseSaleReportView;
      internal CheckBox _ViewPermissionForDShiftOrderWiseSaleReportView;
      internal CheckBox _ViewPermissionForDEmployeeItemsWiseSaleReportView;
      internal CheckBox _ViewPermissionForDEmployeeOrderWiseSaleReportView;
      internal CheckBox _ViewPermissionForDCustomerItemsWiseSaleReportView;
      internal CheckBox _ViewPermissionForDCustomerOrderWiseSaleReportView;
      internal CheckBox _ViewPermissionForDReturnedItemsWiseSaleReportView;
      internal CheckBox _ViewPermissionForDReturnedOrderWiseSaleReportView;
      internal CheckBox _ViewPermissionForDDiscountItemsWiseSaleReportView;
      internal CheckBox _ViewPermissionForDDiscountOrderWiseSaleReportView;
      internal CheckBox _ViewPermissionForDFreeItemsWiseSaleReportView;
      internal CheckBox _ViewPermissionForDFreeOrderWiseSaleReportView;
      internal CheckBox _ViewPermissionForDFBRItemsWiseSaleReportView;
      internal CheckBox _ViewPermissionForDFBROrderWiseSaleReportView;
      internal CheckBox _ViewPermissionForDPRAItemsWiseSaleReportView;
      internal CheckBox _ViewPermissionForDPRAOrderWiseSaleReportView;
      /// <summary>
      /// Four export boxes, one for each pairing of ItemWise or OrderWise with Excel or Csv.
      /// </summary>
      internal CheckBox _AllPermissionsForReportExport;
      internal CheckBox _ExportPermissionForItemWiseExcelSaleReport;
      internal CheckBox _ExportPermissionForOrderWiseExcelSaleReport;
      internal CheckBox _ExportPermissionForItemWiseCsvSaleReport;
      internal CheckBox _ExportPermissionForOrderWiseCsvSaleReport;
      /// <summary>
      /// Shift, Table, Tax, Unit, Vendor, User, UserRole, VMS, RHCT and RFCT all use the five-field
      /// shape through to the end of the check boxes.
      /// </summary>
      internal CheckBox _AllPermissionsForShifts;
      internal CheckBox _AddPermissionForShift;
      internal CheckBox _ViewPermissionForShift;
      internal CheckBox _EditPermissionForShift;
      internal CheckBox _DeletePermissionForShift;
      internal CheckBox _AllPermissionsForTables;
      internal CheckBox _AddPermissionForTable;
      internal CheckBox _ViewPermissionForTable;
      internal CheckBox _EditPermissionForTable;
      internal CheckBox _DeletePermissionForTable;
      internal CheckBox _AllPermissionsForTaxes;
      internal CheckBox _AddPermissionForTax;
      internal CheckBox _ViewPermissionForTax;
      internal CheckBox _EditPermissionForTax;
      internal CheckBox _DeletePermissionForTax;
      internal CheckBox _AllPermissionsForUnits;
      internal CheckBox _AddPermissionForUnit;
      internal CheckBox _ViewPermissionForUnit;
      internal CheckBox _EditPermissionForUnit;
      internal CheckBox _DeletePermissionForUnit;
      internal CheckBox _AllPermissionsForVendors;
      internal CheckBox _AddPermissionForVendor;
      internal CheckBox _ViewPermissionForVendor;
      internal CheckBox _EditPermissionForVendor;
      internal CheckBox _DeletePermissionForVendor;
      internal CheckBox _AllPermissionsForUsers;
      internal CheckBox _AddPermissionForUser;
      internal CheckBox _ViewPermissionForUser;
      internal CheckBox _EditPermissionForUser;
      internal CheckBox _DeletePermissionForUser;
      internal CheckBox _AllPermissionsForUserRoles;
      internal CheckBox _AddPermissionForUserRole;
      internal CheckBox _ViewPermissionForUserRole;
      internal CheckBox _EditPermissionForUserRole;
      internal CheckBox _DeletePermissionForUserRole;
      internal CheckBox _AllPermissionsForVMSs;
      internal CheckBox _AddPermissionForVMS;
      internal CheckBox _ViewPermissionForVMS;
      internal CheckBox _EditPermissionForVMS;
      internal CheckBox _DeletePermissionForVMS;
      /// <summary>
      /// RHCT and RFCT use the same form in their All names as in their item names, while VMSs adds
      /// an s, so the area name must be taken as written.
      /// </summary>
      internal CheckBox _AllPermissionsForRHCT;
      internal CheckBox _AddPermissionForRHCT;
      internal CheckBox _ViewPermissionForRHCT;
      internal CheckBox _EditPermissionForRHCT;
      internal CheckBox _DeletePermissionForRHCT;
      internal CheckBox _AllPermissionsForRFCT;
      internal CheckBox _AddPermissionForRFCT;
      internal CheckBox _ViewPermissionForRFCT;
      internal CheckBox _EditPermissionForRFCT;
      internal CheckBox _DeletePermissionForRFCT;
      /// <summary>
      /// With _WinBtnClose, one of only two buttons declared; it is the last control field in the
      /// class.
      /// </summary>
      internal Button _SaveBtn;
    }
}
