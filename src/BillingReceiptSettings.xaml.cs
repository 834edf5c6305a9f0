/*
 * Manages two sets of receipt custom-text records, type 1 shown in ListViewHTDetails and type 2 in
 * ListViewFTDetails, each loaded through RecieptM and each gated by its own view, add, edit and
 * delete permissions. Each set has the same controls: a select-all checkbox and per-row checkboxes
 * that set IsSelected on the records and decide whether the bulk-delete button is enabled. Add and
 * edit open RecieptCustomTextWindow modally and reload the set when it closes, and bulk delete
 * removes the ticked records before reloading. View opens ViewRecieptCustomTextWindow without
 * reloading, and refusals and errors appear through DialogBox.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace POS {
    /// <summary>
    /// Interaction logic for BillingReceiptSettings.xaml
    /// </summary>
    public partial class BillingReceiptSettings : Window {
        /// <summary>
        /// Type 1 records bound to ListViewHTDetails; it starts empty and stays empty when view
        /// permission is missing, so the selection handlers then count zero records.
        /// </summary>
        List<Reciept> hlist = new List<Reciept>();
        /// <summary>
        /// Same role as hlist for type 2 records and ListViewFTDetails.
        /// </summary>
        List<Reciept> flist = new List<Reciept>();

        public BillingReceiptSettings() {
            InitializeComponent();
            // Each set checks its own view permission, so one list can fill while the other stays
            // empty.
            LoadALLHT();
            LoadALLFT();
            new CommonUE().ApplyImgIcon(this);
        }

        private void _WinBtnClose_Click(object sender, RoutedEventArgs e) { Close(); }

        /// <summary>
        /// Reassigns both hlist and ItemsSource so that the field and the displayed rows are the
        /// same list, which the selection and delete handlers rely on when they read IsSelected.
        /// </summary>
        private void LoadALLHT() {
            var permission = new UsersM().GetCurrentUserPermissions();
            // Only an exact true grants access; otherwise the previous list and binding are left
            // as they were.
            if(permission.ViewPermissionForRHCT == true) {
                hlist = new RecieptM().AllRecords(false, 1);
                ListViewHTDetails.ItemsSource = hlist;
            }
        }

        /// <summary>
        /// Type 2 counterpart of LoadALLHT, gated by ViewPermissionForRFCT.
        /// </summary>
        private void LoadALLFT() {
            var permission = new UsersM().GetCurrentUserPermissions();
            if(permission.ViewPermissionForRFCT == true) {
                flist = new RecieptM().AllRecords(false, 2);
                ListViewFTDetails.ItemsSource = flist;
            }
        }

        /// <summary>
        /// Copies the select-all box's state onto every type 2 record, then enables bulk delete
        /// only if something ended up ticked; with an empty list nothing changes, not even the
        /// button.
        /// </summary>
        private void _delAllFTRecords_Click(object sender, RoutedEventArgs e) {
            if(flist.Count > 0) {
                if(_delAllFTRecords.IsChecked == true) {
                    flist.ForEach(s => s.IsSelected = true);
                    // Refresh redraws the rows so their checkboxes show the IsSelected values set
                    // in code.
                    ListViewFTDetails.Items.Refresh();
                }
                else {
                    flist.ForEach(s => s.IsSelected = false);
                    ListViewFTDetails.Items.Refresh();
                }

                if(flist.Count(s => s.IsSelected == true) > 0) {
                    _multiFTRecordDelete.IsEnabled = true;
                }
                else {
                    _multiFTRecordDelete.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Recomputes the delete button and the select-all box from counts after a row checkbox
        /// click. Example: 3 records with 2 ticked enables delete and unchecks select-all, and
        /// ticking the third gives 3 == 3 and checks it. An empty list gives 0 == 0, so select-all
        /// becomes checked.
        /// </summary>
        private void _recordFTMultiDelChecker_Click(object sender, RoutedEventArgs e) {
            if(flist.Count(s => s.IsSelected == true) > 0) {
                _multiFTRecordDelete.IsEnabled = true;
            }
            else {
                _multiFTRecordDelete.IsEnabled = false;
            }

            if(flist.Count(s => s.IsSelected == true) == flist.Count) {
                _delAllFTRecords.IsChecked = true;
            }
            else {
                _delAllFTRecords.IsChecked = false;
            }
        }

        /// <summary>
        /// Works on the highlighted row (SelectedItem), not on the IsSelected ticks, and reloads
        /// type 2 records after the modal editor closes so that changes show. With no highlighted
        /// row an error dialog appears instead.
        /// </summary>
        private void _editSingleFTRecord_Click(object sender, RoutedEventArgs e) {
            var permission = new UsersM().GetCurrentUserPermissions();
            if(permission.EditPermissionForRFCT == true) {
                Reciept record = ListViewFTDetails.SelectedItem as Reciept;
                if(record != null) {
                    // With the highlight cleared first, a later edit or view needs a fresh row
                    // click.
                    ListViewFTDetails.UnselectAll();
                    RecieptCustomTextWindow cs = new RecieptCustomTextWindow(2, Convert.ToInt32(record.ID));
                    cs.ShowDialog();
                    LoadALLFT();
                }
                else {
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to browse selected record.", "RecieptCustomTexts");
                }
            }
            else {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "RecieptCustomTexts");
            }
        }

        private void _addFooterText_Click(object sender, RoutedEventArgs e) {
            var permission = new UsersM().GetCurrentUserPermissions();
            if(permission.AddPermissionForRFCT == true) {
                // Passes 0 as the record id where edit passes the selected record's ID.
                RecieptCustomTextWindow cs = new RecieptCustomTextWindow(2, 0);
                cs.ShowDialog();
                LoadALLFT();
            }
            else {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "RecieptCustomTexts");
            }
        }

        /// <summary>
        /// Deletes each ticked record one call at a time by ID and then reloads. With permission
        /// but nothing ticked, nothing happens and no message appears. An exception from Delete
        /// ends the loop before the button is disabled and the list reloaded.
        /// </summary>
        private void _multiFTRecordDelete_Click(object sender, RoutedEventArgs e) {
            var permission = new UsersM().GetCurrentUserPermissions();
            if(permission.DeletePermissionForRFCT == true) {
                if(flist.Count(s => s.IsSelected == true) > 0) {
                    foreach(var item in flist) {
                        if(item.IsSelected == true) {
                            new RecieptM().Delete(Convert.ToInt32(item.ID));
                        }
                    }
                    // The select-all box is not reset here, so it keeps its earlier checked state
                    // after the reload.
                    _multiFTRecordDelete.IsEnabled = false;
                    LoadALLFT();
                }
            }
            else {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "RecieptCustomTexts");
            }
        }

        /// <summary>
        /// Type 1 mirror of _delAllFTRecords_Click, working on hlist and ListViewHTDetails.
        /// </summary>
        private void _delAllHTRecords_Click(object sender, RoutedEventArgs e) {
            if(hlist.Count > 0) {
                if(_delAllHTRecords.IsChecked == true) {
                    hlist.ForEach(s => s.IsSelected = true);
                    ListViewHTDetails.Items.Refresh();
                }
                else {
                    hlist.ForEach(s => s.IsSelected = false);
                    ListViewHTDetails.Items.Refresh();
                }

                if(hlist.Count(s => s.IsSelected == true) > 0) {
                    _multiHTRecordDelete.IsEnabled = true;
                }
                else {
                    _multiHTRecordDelete.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Type 1 mirror of _recordFTMultiDelChecker_Click; the same counts set the delete button
        /// and the select-all box.
        /// </summary>
        private void _recordHTMultiDelChecker_Click(object sender, RoutedEventArgs e) {
            if(hlist.Count(s => s.IsSelected == true) > 0) {
                _multiHTRecordDelete.IsEnabled = true;
            }
            else {
                _multiHTRecordDelete.IsEnabled = false;
            }

            if(hlist.Count(s => s.IsSelected == true) == hlist.Count) {
                _delAllHTRecords.IsChecked = true;
            }
            else {
                _delAllHTRecords.IsChecked = false;
            }
        }

        /// <summary>
        /// Type 1 mirror of the edit handler: the editor gets type 1 and the highlighted record's
        /// ID, and hlist reloads afterwards.
        /// </summary>
        private void _editSingleHTRecord_Click(object sender, RoutedEventArgs e) {
            var permission = new UsersM().GetCurrentUserPermissions();
            if(permission.EditPermissionForRHCT == true) {
                Reciept record = ListViewHTDetails.SelectedItem as Reciept;
                if(record != null) {
                    ListViewHTDetails.UnselectAll();
                    RecieptCustomTextWindow cs = new RecieptCustomTextWindow(1, Convert.ToInt32(record.ID));
                    cs.ShowDialog();
                    LoadALLHT();
                }
                else {
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to browse selected record.", "RecieptCustomTexts");
                }
            }
            else {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "RecieptCustomTexts");
            }
        }

        /// <summary>
        /// Opens the editor for type 1 with id 0 and reloads hlist once it closes.
        /// </summary>
        private void _addHeaderText_Click(object sender, RoutedEventArgs e) {
            var permission = new UsersM().GetCurrentUserPermissions();
            if(permission.AddPermissionForRHCT == true) {
                RecieptCustomTextWindow cs = new RecieptCustomTextWindow(1, 0);
                cs.ShowDialog();
                LoadALLHT();
            }
            else {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "RecieptCustomTexts");
            }
        }

        /// <summary>
        /// Type 1 mirror of the bulk delete, gated by DeletePermissionForRHCT instead.
        /// </summary>
        private void _multiHTRecordDelete_Click(object sender, RoutedEventArgs e) {
            var permission = new UsersM().GetCurrentUserPermissions();
            if(permission.DeletePermissionForRHCT == true) {
                if(hlist.Count(s => s.IsSelected == true) > 0) {
                    foreach(var item in hlist) {
                        if(item.IsSelected == true) {
                            new RecieptM().Delete(Convert.ToInt32(item.ID));
                        }
                    }
                    _multiHTRecordDelete.IsEnabled = false;
                    LoadALLHT();
                }
            }
            else {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "RecieptCustomTexts");
            }
        }

        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs) {
        }

        /// <summary>
        /// Gated by view permission rather than edit, and no reload follows because this handler
        /// saves nothing.
        /// </summary>
        private void _viewSingleHTRecord_Click(object sender, RoutedEventArgs e) {
            var permission = new UsersM().GetCurrentUserPermissions();
            if(permission.ViewPermissionForRHCT == true) {
                Reciept record = ListViewHTDetails.SelectedItem as Reciept;
                if(record != null) {
                    ListViewHTDetails.UnselectAll();
                    ViewRecieptCustomTextWindow cs = new ViewRecieptCustomTextWindow(1, Convert.ToInt32(record.ID));
                    cs.ShowDialog();
                }
                else {
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to browse selected record.", "RecieptCustomTexts");
                }
            }
            else {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "RecieptCustomTexts");
            }
        }

        /// <summary>
        /// Type 2 counterpart of the view handler, passing 2 and the highlighted record's ID.
        /// </summary>
        private void _viewSingleFTRecord_Click(object sender, RoutedEventArgs e) {
            var permission = new UsersM().GetCurrentUserPermissions();
            if(permission.ViewPermissionForRFCT == true) {
                Reciept record = ListViewFTDetails.SelectedItem as Reciept;
                if(record != null) {
                    ListViewFTDetails.UnselectAll();
                    ViewRecieptCustomTextWindow cs = new ViewRecieptCustomTextWindow(2, Convert.ToInt32(record.ID));
                    cs.ShowDialog();
                }
                else {
                    DialogBox.ShowMDDialogBox("Error Message", "Unable to browse selected record.", "RecieptCustomTexts");
                }
            }
            else {
                DialogBox.ShowMDDialogBox("Error Message", new CommonUE().accessErrorMsg, "RecieptCustomTexts");
            }
        }
    }
}
