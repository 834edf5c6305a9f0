/*
 * Shows a panel of 28 report tiles, hides each tile the current user has no permission to view,
 * and opens a modal report window when a visible tile is clicked. The tiles come in two families
 * of 14, one with M in its names and one with D. Each family covers item-wise and order-wise
 * reports for plain, shift, employee, customer, returned, discounted and free-order sales. The
 * constructor sets tile visibility once, and each click handler only builds and shows its own
 * window, so the handlers share no state with each other or with the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using POS.Model;
using POS.ReportingSvc;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for ReportsC.xaml
    /// </summary>
    public partial class ReportsC : UserControl
    {
        /// <summary>
        /// Visibility is decided only here, so a permission changed after construction reaches the
        /// tiles only in a newly built ReportsC. A flag that is true leaves the tile at whatever
        /// visibility the XAML gives it.
        /// </summary>
        public ReportsC()
        {
            // Must run before the checks: it assigns the named tile fields from the XAML, and
            // until then they are null, so any check placed above it would throw a
            // NullReferenceException.
            InitializeComponent();

            // Collapsed rather than Hidden, so the WrapPanel closes the gap and the remaining
            // tiles pack together. A collapsed grid also takes no mouse input, so its click
            // handler cannot fire. Each check makes its own UsersM and calls GetCurrentUserPermissions again, giving
            // 28 calls per construction, one per tile.
            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForMItemWiseSaleReportView)
                _Reports_MIW_MI_.Visibility = Visibility.Collapsed;

            // The checks go in pairs, item-wise first and then order-wise, for each category in
            // the same order as the click handlers below. If GetCurrentUserPermissions returned
            // null, the property read would throw and the control would not be built.
            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForMOrderWiseSaleReportView)
                _Reports_MOW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForMShiftItemsWiseSaleReportView)
                _Reports_SMIW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForMShiftOrderWiseSaleReportView)
                _Reports_SMOW_MI_.Visibility = Visibility.Collapsed;

            // The Employee-named permission flags gate the EC tiles, and the handlers for those
            // tiles open the Cashier report windows.
            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForMEmployeeItemsWiseSaleReportView)
                _Reports_ECMIW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForMEmployeeOrderWiseSaleReportView)
                _Reports_ECMOW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForMCustomerItemsWiseSaleReportView)
                _Reports_CMIW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForMCustomerOrderWiseSaleReportView)
                _Reports_CMOW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForMReturnedItemsWiseSaleReportView)
                _Reports_RMIW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForMReturnedOrderWiseSaleReportView)
                _Reports_RMOW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForMDiscountItemsWiseSaleReportView)
                _Reports_DMIW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForMDiscountOrderWiseSaleReportView)
                _Reports_DMOW_MI_.Visibility = Visibility.Collapsed;

            // In the free-order tiles the letters FO stand where the other tile names have a
            // single category letter.
            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForMFreeItemsWiseSaleReportView)
                _Reports_FOMIW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForMFreeOrderWiseSaleReportView)
                _Reports_FOMOW_MI_.Visibility = Visibility.Collapsed;

            // The fourteen D checks follow the M checks in the same category order, and every flag
            // is read on its own. For example, a true M item-wise flag with a false D item-wise
            // flag keeps _Reports_MIW_MI_ and collapses _Reports_DIW_MI_.
            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForDItemWiseSaleReportView)
                _Reports_DIW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForDOrderWiseSaleReportView)
                _Reports_DOW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForDShiftItemsWiseSaleReportView)
                _Reports_SDIW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForDShiftOrderWiseSaleReportView)
                _Reports_SDOW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForDEmployeeItemsWiseSaleReportView)
                _Reports_ECDIW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForDEmployeeOrderWiseSaleReportView)
                _Reports_ECDOW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForDCustomerItemsWiseSaleReportView)
                _Reports_CDIW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForDCustomerOrderWiseSaleReportView)
                _Reports_CDOW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForDReturnedItemsWiseSaleReportView)
                _Reports_RDIW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForDReturnedOrderWiseSaleReportView)
                _Reports_RDOW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForDDiscountItemsWiseSaleReportView)
                _Reports_DDIW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForDDiscountOrderWiseSaleReportView)
                _Reports_DDOW_MI_.Visibility = Visibility.Collapsed;

            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForDFreeItemsWiseSaleReportView)
                _Reports_FODIW_MI_.Visibility = Visibility.Collapsed;

            // If all 28 flags are false, every tile is collapsed and the panel shows nothing,
            // because this class adds no placeholder.
            if (!new UsersM().GetCurrentUserPermissions().ViewPermissionForDFreeOrderWiseSaleReportView)
                _Reports_FODOW_MI_.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Each handler takes the same two steps: build one report window and show it modally.
        /// PreviewMouseLeftButtonUp is a tunneling event raised when the button is released, so a
        /// tile opens on release over it, not on press.
        /// </summary>
        private void _Reports_MIW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A new window is built on every click, so nothing entered in one opening carries over
            // to the next.
            var icaw = new ItemWiseMSaleReportWindow();
            // ShowDialog blocks this handler and input to the owning UI until the window closes.
            // Its bool? result is discarded, so however the window is closed, nothing further
            // happens here.
            icaw.ShowDialog();
        }

        private void _Reports_MOW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var ocaw = new OrderWiseMSaleReportWindow();
            ocaw.ShowDialog();
        }

        private void _Reports_SMIW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var sicaw = new ShiftItemWiseMSaleReportWindow();
            sicaw.ShowDialog();
        }

        private void _Reports_SMOW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var socaw = new ShiftOrderWiseMSaleReportWindow();
            socaw.ShowDialog();
        }

        private void _Reports_ECMIW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opened from the employee tile, so what appears under that permission is the Cashier
            // window.
            var ecicaw = new CashierItemWiseMSaleReportWindow();
            ecicaw.ShowDialog();
        }

        private void _Reports_ECMOW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var ecocaw = new CashierOrderWiseMSaleReportWindow();
            ecocaw.ShowDialog();
        }

        private void _Reports_CMIW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var cicaw = new CustomerItemWiseMSaleReportWindow();
            cicaw.ShowDialog();
        }

        private void _Reports_CMOW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var cocaw = new CustomerOrderWiseMSaleReportWindow();
            cocaw.ShowDialog();
        }

        private void _Reports_RMIW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var ricaw = new ReturnedItemWiseMSaleReportWindow();
            ricaw.ShowDialog();
        }

        private void _Reports_RMOW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var rocaw = new ReturnedOrderWiseMSaleReportWindow();
            rocaw.ShowDialog();
        }

        private void _Reports_DMIW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var dicaw = new DiscountedItemWiseMSaleReportWindow();
            dicaw.ShowDialog();
        }

        private void _Reports_DMOW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var docaw = new DiscountedOrderWiseMSaleReportWindow();
            docaw.ShowDialog();
        }

        /// <summary>
        /// XAML attributes wire handlers to tiles by name. Renaming a handler means changing the
        /// matching attribute too, or the markup compile fails.
        /// </summary>
        private void _Reports_FMIW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var focicaw = new FreeOrdersItemWiseMSaleReportWindow();
            focicaw.ShowDialog();
        }

        private void _Reports_FMOW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var fococaw = new FreeOrdersOrderWiseMSaleReportWindow();
            fococaw.ShowDialog();
        }

        /// <summary>
        /// The D handlers mirror the M handlers above in the same category order, each opening the
        /// D counterpart of the window.
        /// </summary>
        private void _Reports_DIW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var idcaw = new ItemWiseDSaleReportWindow();
            idcaw.ShowDialog();
        }

        private void _Reports_DOW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var odcaw = new OrderWiseDSaleReportWindow();
            odcaw.ShowDialog();
        }

        private void _Reports_SDIW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var sidcaw = new ShiftItemWiseDSaleReportWindow();
            sidcaw.ShowDialog();
        }

        private void _Reports_SDOW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var sodcaw = new ShiftOrderWiseDSaleReportWindow();
            sodcaw.ShowDialog();
        }

        private void _Reports_ECDIW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Like the M employee handler, this opens a Cashier window for the D employee tile.
            var ecidcaw = new CashierItemWiseDSaleReportWindow();
            ecidcaw.ShowDialog();
        }

        private void _Reports_ECDOW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var ecodcaw = new CashierOrderWiseDSaleReportWindow();
            ecodcaw.ShowDialog();
        }

        private void _Reports_CDIW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var cidcaw = new CustomerItemWiseDSaleReportWindow();
            cidcaw.ShowDialog();
        }

        private void _Reports_CDOW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var codcaw = new CustomerOrderWiseDSaleReportWindow();
            codcaw.ShowDialog();
        }

        private void _Reports_RDIW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var ridcaw = new ReturnedItemWiseDSaleReportWindow();
            ridcaw.ShowDialog();
        }
        /// <summary>
        /// Same pattern: a new window per click, shown modally, with the result ignored.
        /// </summary>
        private void _Reports_RDOW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var rodcaw = new ReturnedOrderWiseDSaleReportWindow();
            rodcaw.ShowDialog();
        }

        private void _Reports_DDIW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var didcaw = new DiscountedItemWiseDSaleReportWindow();
            didcaw.ShowDialog();
        }

        private void _Reports_DDOW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var dodcaw = new DiscountedOrderWiseDSaleReportWindow();
            dodcaw.ShowDialog();
        }

        private void _Reports_FDIW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Like the M free-order handlers, these use a FreeOrders-prefixed window class.
            var fodicaw = new FreeOrdersItemWiseDSaleReportWindow();
            fodicaw.ShowDialog();
        }

        private void _Reports_FDOW_MI__PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The last handler. Adding a report tile means adding its permission check in the
            // constructor, a handler like this one, and the XAML wiring for both.
            var fododcaw = new FreeOrdersOrderWiseDSaleReportWindow();
            fododcaw.ShowDialog();
        }
    }
}
