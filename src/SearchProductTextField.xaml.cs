using System.Windows.Controls;

namespace POS
{
    /// <summary>
    /// Interaction logic for SearchProductTextField.xaml
    /// </summary>
    /// <remarks>
    /// Only a container: Pos and POSWithPV find productSearchParameters, productSearchPopup and
    /// searchedProductsListViewDetails by name, hook their events and fill the grid themselves.
    /// </remarks>
    public partial class SearchProductTextField : UserControl
    {
        public SearchProductTextField()
        {
            InitializeComponent();
        }
    }
}
