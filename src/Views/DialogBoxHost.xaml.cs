/*
 * Shows a dialog by copying DlTitle into the title label and DlContent into the text block when
 * the control is constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for DialogBoxHost.xaml
    /// </summary>
    public partial class DialogBoxHost : UserControl
    {
        public DialogBoxHost(Model.DialogBox c)
        {
            InitializeComponent();
            _DlTitle.Content = c.DlTitle;
            _DlContent.Text = c.DlContent;
        }
    }
}
