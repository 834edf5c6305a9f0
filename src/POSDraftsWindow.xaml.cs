/*
 * Shows the caller's drafted sale orders in a list view and lets the user delete one, pick one to
 * load, or clear them all before closing. The window keeps the caller's own list instance, so
 * deletions and clearing change that list. After the window closes, the caller reads the flags and
 * the picked order.
 */
using POS.Model;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace POS
{
    /// <summary>
    /// Interaction logic for POSDraftsWindow.xaml
    /// </summary>
    public partial class POSDraftsWindow : Window
    {
        #region "Public Properties"
        public bool LoadDraftSaleOrder { get; set; }
        public bool LoadDraftSaleList { get; set; }
        public POSSaleOrder LoadDraftedSaleOrder { get; set; }
        #endregion
        #region "Private Variables"
        public List<POSSaleOrder> _tpo = new List<Model.POSSaleOrder>();
    #endregion
    public POSDraftsWindow(List<POSSaleOrder> tpo)
        {
            InitializeComponent();
            _tpo = tpo;
            // The view is bound straight to the plain list, which raises no change notifications,
            // so each removal needs a manual refresh.
            this.PosDraftsListViewDetails.ItemsSource = _tpo;
        }
        #region "Form Controls"

        private void _delPosSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            // Set even when no row is selected and nothing gets removed.
            this.LoadDraftSaleList = true;
            POSSaleOrder pp = (POSSaleOrder)this.PosDraftsListViewDetails.SelectedItem;

            if(pp != null)
            {
                _tpo.Remove(pp);
            }
            this.PosDraftsListViewDetails.Items.Refresh();


        }

        private void _loadPosSingleRecord_Click(object sender, RoutedEventArgs e)
        {
            this.LoadDraftSaleOrder = true;
             // With no selection this is null, yet LoadDraftSaleOrder is still true.
             POSSaleOrder pp = (POSSaleOrder)this.PosDraftsListViewDetails.SelectedItem;

           
            this.LoadDraftedSaleOrder = pp;
            this.Close();
        }

        private void _CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void _ClearAndCloseBtn_Click(object sender, RoutedEventArgs e)
        {
            // Empties the caller's list as well, because both refer to the same instance.
            this._tpo.Clear();
            this.Close();
        }

        #endregion
    }
}
