/*
 * Holds one role's access flags as plain boolean properties, each false by default, grouped by
 * area with an overall flag followed by per-action flags. UserRolesM.ConvertJSONToObject builds
 * instances by deserializing the JSON text from the userPermissions column with
 * JavaScriptSerializer, which fills each property whose name matches a key in that text. Keys
 * missing from the text leave their property false, and text that fails to deserialize yields an
 * instance with every flag false. No property reads or sets another, so any link between an
 * overall flag and the flags under it depends on the code that checks them.
 */
namespace POS.Model
{
    /// <summary>
    /// The property names act as the JSON keys. If one is renamed, stored role text that still uses
    /// the old key no longer sets it, and the property reads false. A newly added property reads
    /// false for roles whose stored text predates it.
    /// </summary>
    public class UserRolePermissions
    {
        /// <summary>
        /// This is the top-level flag, separate from every area group. Nothing in this class
        /// derives the area flags from it, so a role with only this flag set still reads false on
        /// each specific property.
        /// </summary>
        public bool AllPermissions { get; set; }

        /// <summary>
        /// Most areas follow this shape: one overall flag named with the plural, then Add, View,
        /// Edit and Delete flags named with the singular, as Brands then Brand. The exceptions are
        /// premises settings, stocks, the POS screen, reports and report exports.
        /// </summary>
        public bool AllPermissionsForBrands { get; set; }
        public bool AddPermissionForBrand { get; set; }
        public bool ViewPermissionForBrand { get; set; }
        public bool EditPermissionForBrand { get; set; }
        public bool DeletePermissionForBrand { get; set; }

        public bool AllPermissionsForCurrencies { get; set; }
        public bool AddPermissionForCurrency { get; set; }
        public bool ViewPermissionForCurrency { get; set; }
        public bool EditPermissionForCurrency { get; set; }
        public bool DeletePermissionForCurrency { get; set; }

        public bool AllPermissionsForCustomers { get; set; }
        public bool AddPermissionForCustomer { get; set; }
        public bool ViewPermissionForCustomer { get; set; }
        public bool EditPermissionForCustomer { get; set; }
        public bool DeletePermissionForCustomer { get; set; }
        
        public bool AllPermissionsForEmployees { get; set; }
        public bool AddPermissionForEmployee { get; set; }
        public bool ViewPermissionForEmployee { get; set; }
        public bool EditPermissionForEmployee { get; set; }
        public bool DeletePermissionForEmployee { get; set; }

        public bool AllPermissionsForManufacturers { get; set; }
        public bool AddPermissionForManufacturer { get; set; }
        public bool ViewPermissionForManufacturer { get; set; }
        public bool EditPermissionForManufacturer { get; set; }
        public bool DeletePermissionForManufacturer { get; set; }
        
        /// <summary>
        /// OrderType and PaymentMethod keep the singular in the overall flag too, so their keys
        /// cannot be built by the plural-then-singular rule.
        /// </summary>
        public bool AllPermissionsForOrderType { get; set; }
        public bool AddPermissionForOrderType { get; set; }
        public bool ViewPermissionForOrderType { get; set; }
        public bool EditPermissionForOrderType { get; set; }
        public bool DeletePermissionForOrderType { get; set; }

        public bool AllPermissionsForPaymentMethod { get; set; }
        public bool AddPermissionForPaymentMethod { get; set; }
        public bool ViewPermissionForPaymentMethod { get; set; }
        public bool EditPermissionForPaymentMethod { get; set; }
        public bool DeletePermissionForPaymentMethod { get; set; }

        /// <summary>
        /// Premises uses the same word in the overall flag and the item flags.
        /// </summary>
        public bool AllPermissionsForPremises { get; set; }
        public bool AddPermissionForPremises { get; set; }
        public bool ViewPermissionForPremises { get; set; }
        public bool EditPermissionForPremises { get; set; }
        public bool DeletePermissionForPremises { get; set; }

        /// <summary>
        /// This group has a single Update flag instead of Add, View, Edit and Delete. Its name ends
        /// in ForPremises, not ForPremisesSettings, so by name it matches the premises flags above.
        /// </summary>
        public bool AllPermissionsForPremisesSettings { get; set; }
        public bool UpdatePermissionForPremises { get; set; }

        public bool AllPermissionsForProductCategories { get; set; }
        public bool AddPermissionForProductCategory { get; set; }
        public bool ViewPermissionForProductCategory { get; set; }
        public bool EditPermissionForProductCategory { get; set; }
        public bool DeletePermissionForProductCategory { get; set; }

        public bool AllPermissionsForProductSubCategories { get; set; }
        public bool AddPermissionForProductSubCategory { get; set; }
        public bool ViewPermissionForProductSubCategory { get; set; }
        public bool EditPermissionForProductSubCategory { get; set; }
        public bool DeletePermissionForProductSubCategory { get; set; }
        
        public bool AllPermissionsForProducts { get; set; }
        public bool AddPermissionForProduct { get; set; }
        public bool ViewPermissionForProduct { get; set; }
        public bool EditPermissionForProduct { get; set; }
        public bool DeletePermissionForProduct { get; set; }

        public bool AllPermissionsForPurchaseOrders { get; set; }
        public bool AddPermissionForPurchaseOrder { get; set; }
        public bool ViewPermissionForPurchaseOrder { get; set; }
        public bool EditPermissionForPurchaseOrder { get; set; }
        public bool DeletePermissionForPurchaseOrder { get; set; }

        /// <summary>
        /// Stocks carry only a View flag after the overall flag.
        /// </summary>
        public bool AllPermissionsForStocks { get; set; }
        public bool ViewPermissionForStock { get; set; }

        /// <summary>
        /// The POS screen group mixes Add, View, Edit and Delete flags for sales with a flag for
        /// viewing the screen itself and three flags, one for each product search mode: keyword,
        /// SKU and barcode.
        /// </summary>
        public bool AllPermissionsForPosScreen { get; set; }
        public bool AddPermissionForPosSale { get; set; }
        public bool ViewPermissionForPosSale { get; set; }
        public bool EditPermissionForPosSale { get; set; }
        public bool DeletePermissionForPosSale { get; set; }
        public bool ViewPermissionForPosScreen { get; set; }
        public bool ProductSearchViaKeywordPermissionForPosScreen { get; set; }
        public bool ProductSearchViaSkuPermissionForPosScreen { get; set; }
        public bool ProductSearchViaBarcodePermissionForPosScreen { get; set; }

        /// <summary>
        /// Reports have two levels: this overall report flag, then three groups, each with its own
        /// overall flag. These are 18 M-prefixed view flags, 18 D-prefixed view flags and 4 export
        /// flags. The M and D lists name the same 18 reports in the same order, so each M flag
        /// pairs with the D flag at the same position.
        /// </summary>
        public bool AllPermissionsForReports { get; set; }
        public bool AllPermissionsForMonthlyReports { get; set; }
        public bool ViewPermissionForMItemWiseSaleReportView { get; set; }
        public bool ViewPermissionForMOrderWiseSaleReportView { get; set; }
        public bool ViewPermissionForMShiftItemsWiseSaleReportView { get; set; }
        public bool ViewPermissionForMShiftOrderWiseSaleReportView { get; set; }
        public bool ViewPermissionForMEmployeeItemsWiseSaleReportView { get; set; }
        public bool ViewPermissionForMEmployeeOrderWiseSaleReportView { get; set; }
        public bool ViewPermissionForMCustomerItemsWiseSaleReportView { get; set; }
        public bool ViewPermissionForMCustomerOrderWiseSaleReportView { get; set; }
        public bool ViewPermissionForMReturnedItemsWiseSaleReportView { get; set; }
        public bool ViewPermissionForMReturnedOrderWiseSaleReportView { get; set; }
        public bool ViewPermissionForMDiscountItemsWiseSaleReportView { get; set; }
        public bool ViewPermissionForMDiscountOrderWiseSaleReportView { get; set; }
        public bool ViewPermissionForMFreeItemsWiseSaleReportView { get; set; }
        public bool ViewPermissionForMFreeOrderWiseSaleReportView { get; set; }
        public bool ViewPermissionForMFBRItemsWiseSaleReportView { get; set; }
        public bool ViewPermissionForMFBROrderWiseSaleReportView { get; set; }
        public bool ViewPermissionForMPRAItemsWiseSaleReportView { get; set; }
        public bool ViewPermissionForMPRAOrderWiseSaleReportView { get; set; }

        public bool AllPermissionsForDailyReports { get; set; }
        public bool ViewPermissionForDItemWiseSaleReportView { get; set; }
        public bool ViewPermissionForDOrderWiseSaleReportView { get; set; }
        public bool ViewPermissionForDShiftItemsWiseSaleReportView { get; set; }
        public bool ViewPermissionForDShiftOrderWiseSaleReportView { get; set; }
        public bool ViewPermissionForDEmployeeItemsWiseSaleReportView { get; set; }
        public bool ViewPermissionForDEmployeeOrderWiseSaleReportView { get; set; }
        public bool ViewPermissionForDCustomerItemsWiseSaleReportView { get; set; }
        public bool ViewPermissionForDCustomerOrderWiseSaleReportView { get; set; }
        public bool ViewPermissionForDReturnedItemsWiseSaleReportView { get; set; }
        public bool ViewPermissionForDReturnedOrderWiseSaleReportView { get; set; }
        public bool ViewPermissionForDDiscountItemsWiseSaleReportView { get; set; }
        public bool ViewPermissionForDDiscountOrderWiseSaleReportView { get; set; }
        public bool ViewPermissionForDFreeItemsWiseSaleReportView { get; set; }
        public bool ViewPermissionForDFreeOrderWiseSaleReportView { get; set; }
        public bool ViewPermissionForDFBRItemsWiseSaleReportView { get; set; }
        public bool ViewPermissionForDFBROrderWiseSaleReportView { get; set; }
        public bool ViewPermissionForDPRAItemsWiseSaleReportView { get; set; }
        public bool ViewPermissionForDPRAOrderWiseSaleReportView { get; set; }

        /// <summary>
        /// The export flags form a two-by-two grid: item-wise and order-wise sale reports, each as
        /// Excel or Csv.
        /// </summary>
        public bool AllPermissionsForReportExports { get; set; }
        public bool ExportPermissionForItemWiseExcelSaleReport { get; set; }
        public bool ExportPermissionForOrderWiseExcelSaleReport { get; set; }
        public bool ExportPermissionForItemWiseCsvSaleReport { get; set; }
        public bool ExportPermissionForOrderWiseCsvSaleReport { get; set; }

        public bool AllPermissionsForShifts { get; set; }
        public bool AddPermissionForShift { get; set; }
        public bool ViewPermissionForShift { get; set; }
        public bool EditPermissionForShift { get; set; }
        public bool DeletePermissionForShift { get; set; }

        public bool AllPermissionsForTables { get; set; }
        public bool AddPermissionForTable { get; set; }
        public bool ViewPermissionForTable { get; set; }
        public bool EditPermissionForTable { get; set; }
        public bool DeletePermissionForTable { get; set; }

        public bool AllPermissionsForTaxes { get; set; }
        public bool AddPermissionForTax { get; set; }
        public bool ViewPermissionForTax { get; set; }
        public bool EditPermissionForTax { get; set; }
        public bool DeletePermissionForTax { get; set; }

        public bool AllPermissionsForUnits { get; set; }
        public bool AddPermissionForUnit { get; set; }
        public bool ViewPermissionForUnit { get; set; }
        public bool EditPermissionForUnit { get; set; }
        public bool DeletePermissionForUnit { get; set; }

        public bool AllPermissionsForVendors { get; set; }
        public bool AddPermissionForVendor { get; set; }
        public bool ViewPermissionForVendor { get; set; }
        public bool EditPermissionForVendor { get; set; }
        public bool DeletePermissionForVendor { get; set; }

        public bool AllPermissionsForUsers { get; set; }
        public bool AddPermissionForUser { get; set; }
        public bool ViewPermissionForUser { get; set; }
        public bool EditPermissionForUser { get; set; }
        public bool DeletePermissionForUser { get; set; }
        
        public bool AllPermissionsForUserRoles { get; set; }
        public bool AddPermissionForUserRole { get; set; }
        public bool ViewPermissionForUserRole { get; set; }
        public bool EditPermissionForUserRole { get; set; }
        public bool DeletePermissionForUserRole { get; set; }
        
        /// <summary>
        /// In this group and the next three, the overall flag's name ends in an extra S that the
        /// item flags lack: VMSS and VMS, FBRS and FBR, PRAS and PRA, CloudS and Cloud. JSON keys
        /// must be copied exactly rather than built from one stem.
        /// </summary>
        public bool AllPermissionsForVMSS { get; set; }
        public bool AddPermissionForVMS { get; set; }
        public bool ViewPermissionForVMS { get; set; }
        public bool EditPermissionForVMS { get; set; }
        public bool DeletePermissionForVMS { get; set; }
        
        public bool AllPermissionsForFBRS { get; set; }
        public bool AddPermissionForFBR { get; set; }
        public bool ViewPermissionForFBR { get; set; }
        public bool EditPermissionForFBR { get; set; }
        public bool DeletePermissionForFBR { get; set; }
        
        public bool AllPermissionsForPRAS { get; set; }
        public bool AddPermissionForPRA { get; set; }
        public bool ViewPermissionForPRA { get; set; }
        public bool EditPermissionForPRA { get; set; }
        public bool DeletePermissionForPRA { get; set; }
        
        public bool AllPermissionsForCloudS { get; set; }
        public bool AddPermissionForCloud { get; set; }
        public bool ViewPermissionForCloud { get; set; }
        public bool EditPermissionForCloud { get; set; }
        public bool DeletePermissionForCloud { get; set; }

        /// <summary>
        /// RHCT and RFCT use the same stem for the overall flag and the item flags, with no added
        /// S.
        /// </summary>
        public bool AllPermissionsForRHCT { get; set; }
        public bool AddPermissionForRHCT { get; set; }
        public bool ViewPermissionForRHCT { get; set; }
        public bool EditPermissionForRHCT { get; set; }
        public bool DeletePermissionForRHCT { get; set; }
        
        public bool AllPermissionsForRFCT { get; set; }
        public bool AddPermissionForRFCT { get; set; }
        public bool ViewPermissionForRFCT { get; set; }
        public bool EditPermissionForRFCT { get; set; }
        public bool DeletePermissionForRFCT { get; set; }
    }
}
