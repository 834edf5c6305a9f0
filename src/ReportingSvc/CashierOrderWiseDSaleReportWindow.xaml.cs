/*
 * Lets the user pick a date range and a cashier, loads that cashier's sale orders for each date,
 * and prints an order-wise report or opens it in an order-wise viewer. The click handlers disable
 * the window and show a progress indicator around an awaited getOrdersList, which validates the
 * inputs and queries SalesM per date on a background thread. The calendar handlers share the
 * isCalendarOpen flag so that focusing a date picker opens its calendar once.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using POS.PrintingSvc;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace POS.ReportingSvc
{
  /// <summary>
  /// Interaction logic for CashierOrderWiseDSaleReportWindow.xaml
  /// </summary>
  public partial class CashierOrderWiseDSaleReportWindow : Window
  {
    /// <summary>
    /// Orders from the last load; the print path clears the list after printing.
    /// </summary>
    private List<POSSaleOrder> dfl { get; set; }
    /// <summary>
    /// Set while a calendar drop-down is showing; the focus handlers skip reopening while it is
    /// true.
    /// </summary>
    private bool isCalendarOpen { get; set; }

    public CashierOrderWiseDSaleReportWindow()
    {
      InitializeComponent();
      List<ListsForCb> elst = new ListsForCb().EmployeesDefaultList();
      // getOrdersList treats Cashiers.Text equal to this placeholder as no cashier chosen, so both
      // strings must match.
      elst[0].DisplayText = "Select a Cashier";
      Cashiers.ItemsSource = elst;
      Cashiers.SelectedIndex = 0;
      // The UI thread's culture gets the short date pattern dd/MM/yyyy, the same pattern used by
      // ParseExact in getOrdersList.
      CultureInfo CI = CultureInfo.CreateSpecificCulture(CultureInfo.CurrentCulture.Name);
      CI.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
      Thread.CurrentThread.CurrentCulture = CI;
      isCalendarOpen = false;
      new CommonUE().ApplyImgIcon(this);
    }

    #region FUNCTIONS
    /// <summary>
    /// Re-enables the window when an error dialog shown by getOrdersList is closed.
    /// </summary>
    private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
    {
      enableAllButtons();
    }

    /// <summary>
    /// Unlike the item-wise windows, the printer here takes no trailing flag. A null or empty
    /// result is skipped.
    /// </summary>
    private async void _PrintBtn_Click(object sender, RoutedEventArgs e)
    {
      disableAllButtons();
      progIndc.Visibility = Visibility.Visible;
      dfl = await getOrdersList();
      enableAllButtons();
      progIndc.Visibility = Visibility.Collapsed;
      if (dfl != null)
      {
        if (dfl.Count > 0)
        {
          OrderWiseReportPrinting owrp = new OrderWiseReportPrinting();
          owrp.PrintReport(dfl, "Date Wise", "Cashier", " Cashier ", Cashiers.Text, dateTimePickerFrom.Text, dateTimePickerTo.Text);
          dfl.Clear();
        }
      }
    }

    /// <summary>
    /// The window closes before the order-wise viewer opens modally with the picker texts as range
    /// labels.
    /// </summary>
    private async void _ViewBtn_Click(object sender, RoutedEventArgs e)
    {
      disableAllButtons();
      progIndc.Visibility = Visibility.Visible;
      dfl = await getOrdersList();
      enableAllButtons();
      progIndc.Visibility = Visibility.Collapsed;
      if (dfl != null)
      {
        if (dfl.Count > 0)
        {
          this.Close();
          ViewOrderWiseReportWindow vrw = new ViewOrderWiseReportWindow(dfl, "Date Wise", "Cashier", " Cashier ", Cashiers.Text, dateTimePickerFrom.Text, dateTimePickerTo.Text);
          vrw.ShowDialog();
        }
      }
    }

    /// <summary>
    /// Validates start date, end date, cashier and range in that order; the first failure shows a
    /// dialog, focuses the control and returns null. Otherwise it returns the gathered orders, or
    /// an empty list with a no-data dialog.
    /// </summary>
    private async Task<List<POSSaleOrder>> getOrdersList()
    {
      List<POSSaleOrder> lst = null;
      if (string.IsNullOrEmpty(dateTimePickerFrom.Text))
      {
        disableAllButtons();
        DialogBox.ShowMDDialogBox("Error Message", "Please select a start Date of Report.", "ReportsErrorMsg");
        dateTimePickerFrom.Focus();
        return lst;
      }
      else if (string.IsNullOrEmpty(dateTimePickerTo.Text))
      {
        disableAllButtons();
        DialogBox.ShowMDDialogBox("Error Message", "Please select an end Date of Report.", "ReportsErrorMsg");
        dateTimePickerTo.Focus();
        return lst;
      }
      else if (Cashiers.Text.Equals("Select a Cashier"))
      {
        ParentWindow.IsEnabled = false;
        Cashiers.Focus();
        DialogBox.ShowMDDialogBox("Error Message", "Please select a Cashier.", "ReportsErrorMsg");
        return lst;
      }
      else
      {
        // A null provider means the current culture's formatting is used; text not in dd/MM/yyyy
        // form makes ParseExact throw.
        DateTimeOffset startDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerFrom.Text, "dd/MM/yyyy", null);
        DateTimeOffset endDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerTo.Text, "dd/MM/yyyy", null);
        // Equal start and end dates pass this check; only an end before the start is refused.
        if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
        {
          disableAllButtons();
          DialogBox.ShowMDDialogBox("Error Message", "Please set Report End Date greater than Report Starting Date.", "ReportsErrorMsg");
          dateTimePickerTo.Focus();
          return lst;
        }
        else
        {
          lst = new List<POSSaleOrder>();
          List<string> allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
          // The id is read before Task.Run because WPF controls belong to the UI thread.
          string cId = Cashiers.SelectedValue.ToString();
          // Dates are queried sequentially on one pool thread, so lst is never written
          // concurrently and keeps the order of allDates.
          await Task.Run(() =>
          {
            foreach (var tmpdt in allDates)
            {
              List<POSSaleOrder> tmpdfl = new SalesM().SelectCashierOrdersOnlyDateWise(tmpdt, cId);
              lst.AddRange(tmpdfl);
            }
          });
          if (lst.Count > 0)
          {
            dfl = lst;
          }
          else
          {
            disableAllButtons();
            DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
            dateTimePickerTo.Focus();
            return lst;
          }
        }
      }
      return lst;
    }

    private void _CancelBtn_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    private void disableAllButtons()
    {
      ParentWindow.IsEnabled = false;
    }

    private void enableAllButtons()
    {
      ParentWindow.IsEnabled = true;
    }

    /// <summary>
    /// Opens dateTimePickerFrom's calendar on focus unless one is already open, regardless of which
    /// control raised the event.
    /// </summary>
    private void dateTimePicker_GotFocus(object sender, RoutedEventArgs e)
    {
      base.OnGotFocus(e);
      if (!isCalendarOpen)
      {
        dateTimePickerFrom.IsDropDownOpen = true;
      }
    }

    private void dateTimePicker_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
      base.OnGotKeyboardFocus(e);
      if (!isCalendarOpen)
      {
        dateTimePickerFrom.IsDropDownOpen = true;
      }
    }

    private void dateTimePicker_CalendarOpened(object sender, RoutedEventArgs e)
    {
      isCalendarOpen = true;
    }

    private void dateTimePicker_CalendarClosed(object sender, RoutedEventArgs e)
    {
      // Dropping keyboard focus after the calendar closes lets the next click raise a focus event
      // and open the calendar again.
      isCalendarOpen = false;
      Keyboard.ClearFocus();
    }

    /// <summary>
    /// Same behaviour for the end-date picker.
    /// </summary>
    private void dateTimePickerTo_GotFocus(object sender, RoutedEventArgs e)
    {
      base.OnGotFocus(e);
      if (!isCalendarOpen)
      {
        dateTimePickerTo.IsDropDownOpen = true;
      }
    }

    private void dateTimePickerTo_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
    {
      base.OnGotKeyboardFocus(e);
      if (!isCalendarOpen)
      {
        dateTimePickerTo.IsDropDownOpen = true;
      }
    }
    #endregion
  }
}
