/*
 * Lets the user pick a tax label from the product-tax list and hands the choice back through the
 * public LabelId, which the caller reads after the window closes. A non-empty id passed in marks
 * an edit. In that case the id is preselected, and Window_Closing refuses to close without a valid
 * choice and copies the choice into LabelId. New taxes can be added from here, and the list is
 * then reloaded.
 */
using POS.Model;
using System;
using System.Windows;

namespace POS
{
    public partial class TaxLabelWindow : Window
    {
        /// <summary>
        /// Holds the id passed in and later the chosen value. Empty or null means no id was given.
        /// </summary>
        public string LabelId { get; set; }

        public TaxLabelWindow(string Id)
        {
            this.InitializeComponent();
            new CommonUE().ApplyImgIcon(this);
            this.LabelId = Id;
            this.TaxLabelName.ItemsSource = new ListsForCb().ProductTaxesDefaultList();
            this.TaxLabelName.SelectedIndex = 0;
            if (string.IsNullOrEmpty(Id))
            {
                // Only the new-label case sets the button text here.
                this._SaveBtn.Content = "Save";
            }
            else
            {
                this.TaxLabelName.SelectedValue = this.LabelId;
            }
        }

        private void DialogHost_DialogClosing(object sender, MaterialDesignThemes.Wpf.DialogClosingEventArgs eventArgs)
        {
            this._SaveBtn.IsEnabled = true;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // In edit mode the window cannot close, even from the close button, while nothing or
            // the "-1" value is selected.
            if (!string.IsNullOrEmpty(this.LabelId))
            {
                if (this.TaxLabelName.SelectedValue == null || this.TaxLabelName.SelectedValue.ToString().Equals("-1"))
                {
                    e.Cancel = true;
                    this._SaveBtn.IsEnabled = false;                    
                    this.TaxLabelName.Focus();
                    DialogBox.ShowMDDialogBox("Error Message", "Please Select a Tax Label.", "TaxLabelUpdate");
                    return;
                }
            }

            if (!string.IsNullOrEmpty(this.LabelId))
            {
                // Invalid selections have already returned above, so the current choice is copied
                // into LabelId here. In edit mode, closing by any route returns the shown
                // selection.
                if (this.TaxLabelName.SelectedValue != null || !this.TaxLabelName.SelectedValue.ToString().Equals("-1"))
                {
                    this.LabelId = this.TaxLabelName.SelectedValue.ToString();
                    e.Cancel = false;
                }
            }            
            else
            {
                // With no starting id, closing is always allowed. LabelId keeps whatever Save set,
                // or stays empty.
                e.Cancel = false;
            }            
        }

        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {

            // This checks the shown text and the value. An empty text or the placeholder value means nothing is chosen.
            if (string.IsNullOrEmpty(this.TaxLabelName.Text) || this.TaxLabelName.SelectedValue == null || this.TaxLabelName.SelectedValue.ToString().Equals("-1"))
            {
                this._SaveBtn.IsEnabled = false;
                this.TaxLabelName.Focus();
                DialogBox.ShowMDDialogBox("Error Message", "Please Select a Tax Label.", "TaxLabelUpdate");
                return;
            }
            else
            {
                // LabelId is set before Close, so Window_Closing sees a non-empty id and accepts
                // the same valid choice.
                this.LabelId = this.TaxLabelName.SelectedValue.ToString();
                this.Close();                
            }
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void _addNewTax_Click(object sender, RoutedEventArgs e)
        {
            // Passing 0 opens TaxWindow for a new tax, and ShowDialog blocks until that window
            // closes.
            TaxWindow tWindow = new TaxWindow(0);
            tWindow.ShowDialog();

            // The list is reloaded so a newly added tax appears. The earlier choice is selected
            // again if there was one; otherwise the first entry stays selected.
            this.TaxLabelName.ItemsSource = null;
            this.TaxLabelName.ItemsSource = new ListsForCb().ProductTaxesDefaultList();
            this.TaxLabelName.SelectedIndex = 0;
            if (!string.IsNullOrEmpty(this.LabelId))
            {
                this.TaxLabelName.SelectedValue = this.LabelId;
            }
        }       
    }
}
