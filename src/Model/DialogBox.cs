/*
 * Shows Material Design dialogs whose content is a DialogBox carrying a title and a message. Two
 * of the static entry points pass content to DialogHost.Show with the identifier of an existing
 * host. The Window overload instead builds a DialogBoxHost view and a new, uniquely named
 * DialogHost, and inserts it into the first Grid in the window's visual tree. It opens the dialog
 * once that host has loaded, then removes and unregisters the host after the dialog closes. The
 * static methods are async void, so callers do not wait for the dialog.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using POS.Views;
namespace POS.Model
{
    public class DialogBox
    {
        public String DlTitle { get; set; }
        public String DlContent { get; set; }

        public static async void ShowMDDialogBox(String title, String message, String identifier)
        {
            DialogBox dbh = new DialogBox();
            await dbh.MDDialogBoxBody(title, message, identifier);
        }

        public static async void ShowMDDialogBox(Window w, String title, String message, String identifier)
        {
            DialogBox dbh = new DialogBox();
            await dbh.MDDialogBoxBody(w, title, message, identifier);
        }
        
        public static async void ShowMDDialogBox(DialogBox content, String identifier)
        {
            DialogBox dbh = new DialogBox();
            await dbh.MDDialogBoxBody(content, identifier);
        }


        private async Task MDDialogBoxBody(String title, String message, String identifier)
        {
            await DialogHost.Show(new DialogBox()
            {
                DlTitle = title,
                DlContent = message
            }, identifier);
        }

        private async Task MDDialogBoxBody(Window w, String title, String message, String identifier)
        {
            // Task.Run only moves to a worker thread, which marshals straight back through
            // Dispatcher.Invoke, because controls must be created and added on the UI thread.
            await Task.Run(() =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    DialogBox dcontent = new DialogBox()
                    {
                        DlTitle = title,
                        DlContent = message
                    };
                    DialogBoxHost dbhc = new DialogBoxHost(dcontent);
                    // A random suffix keeps the name unique per host. RegisterName rejects a name already
                    // registered on w.
                    String DHostName = "db_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + "_" + Guid.NewGuid().ToString("N");
                    DialogHost dialogHost = new DialogHost();
                    dialogHost.CloseOnClickAway = true;
                    dialogHost.Name = DHostName;
                    w.RegisterName(dialogHost.Name, dialogHost);
                    dialogHost.Identifier = DHostName;
                    // Show needs the host to be in the visual tree with its identifier, so it
                    // waits for Loaded. Awaiting Show returns when the dialog closes, and the host
                    // is removed after that.
                    dialogHost.Loaded += new RoutedEventHandler(async (s, e) =>
                    {
                        DependencyObject parent = VisualTreeHelper.GetParent((DialogHost)w.FindName(DHostName));
                        // If the host's parent is not a Panel, the dialog is never shown and the
                        // host stays in the tree.
                        if (parent is Panel parentAsPanel)
                        {
                            await DialogHost.Show(dbhc, DHostName);
                            parentAsPanel.Children.Remove((DialogHost)w.FindName(DHostName));
                            w.UnregisterName(DHostName);
                        }
                    });
                    // ToList walks the whole tree, and the first Grid in depth-first order
                    // receives the host. If the window has no Grid, the host is never added and
                    // Loaded never fires.
                    var ttr = FindVisualChildren<Grid>(w).ToList();
                    if (ttr != null && ttr.Count > 0)
                    {
                        ttr[0].Children.Add(dialogHost);
                    }
                });
            });
        }

        private async Task MDDialogBoxBody(DialogBox content, String identifier)
        {
            await DialogHost.Show(content, identifier);
        }

        /// <summary>
        /// Walks depth-first, yielding each child before its descendants; matches nested inside
        /// other matches are yielded too. A null root yields nothing.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }
    }

  

}
