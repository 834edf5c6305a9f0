/*
 * Lets the user pick a start date, an end date and a cashier, then loads that cashier's sale
 * orders for every date in the range and either prints an item-wise report or opens it in a viewer
 * window. Both button handlers disable the window, await getOrdersList and then re-enable it.
 * getOrdersList checks the inputs, queries SalesM once per date on a background thread, and
 * returns null, an empty list or the orders. The isCalendarOpen flag links the focus handlers to
 * the calendar open and close events, so focusing a picker pops up its calendar only once.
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
  /// Interaction logic for CashierItemWiseDSaleReportWindow.xaml
  /// </summary>
  public partial class CashierItemWiseDSaleReportWindow : Window
  {
    /// <summary>
    /// Holds the orders from the latest getOrdersList call; both click handlers overwrite it, and
    /// the print path empties it after printing.
    /// </summary>
    private List<POSSaleOrder> dfl { get; set; }
    /// <summary>
    /// True from CalendarOpened to CalendarClosed; the focus handlers check it so a focus event
    /// raised while a calendar is showing doesn't reopen it.
    /// </summary>
    private bool isCalendarOpen { get; set; }

    public CashierItemWiseDSaleReportWindow()
    {
      InitializeComponent();
      List<ListsForCb> elst = new ListsForCb().EmployeesDefaultList();
      // The first employee entry is relabelled as a placeholder; getOrdersList compares
      // Cashiers.Text with this exact string to detect that no cashier was chosen, so the two
      // strings must stay identical.
      elst[0].DisplayText = "Select a Cashier";
      Cashiers.ItemsSource = elst;
      Cashiers.SelectedIndex = 0;

      // Copies the current culture with its short date pattern set to dd/MM/yyyy and installs it
      // on the UI thread; getOrdersList parses the picker text with this same pattern.
      CultureInfo CI = CultureInfo.CreateSpecificCulture(CultureInfo.CurrentCulture.Name);
      CI.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
      Thread.CurrentThread.CurrentCulture = CI;
      isCalendarOpen = false;
      new CommonUE().ApplyImgIcon(this);
    }

    #region FUNCTIONS
    /// <summary>
    /// Runs when any dialog hosted in this window closes, including the error dialogs from
    /// getOrdersList, and turns the window back on.
    /// </summary>
    private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
    {
      enableAllButtons();
    }

    /// <summary>
    /// A null result means a check failed and an empty list means no orders; neither is printed.
    /// After printing, the shared list is cleared.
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
          ItemWiseReportPrinting iwrp = new ItemWiseReportPrinting();
          iwrp.PrintReport(dfl, "Date Wise", "Cashier", " Cashier ", Cashiers.Text, dateTimePickerFrom.Text, dateTimePickerTo.Text, false);
          dfl.Clear();
        }
      }
    }

    /// <summary>
    /// Closes this window first and then shows the viewer modally, passing the orders, the cashier
    /// name and the picker texts as report header values.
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
          ViewItemWiseReportWindow vrw = new ViewItemWiseReportWindow(dfl, "Date Wise", "Cashier", " Cashier ", Cashiers.Text, dateTimePickerFrom.Text, dateTimePickerTo.Text, false);
          vrw.ShowDialog();
        }
      }
    }

    /// <summary>
    /// The checks run in a fixed order: start date, end date, cashier, then the range. The first
    /// one that fails shows an error dialog, moves focus to the offending control and returns null.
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
        // With a null provider the current culture is used; text that doesn't match dd/MM/yyyy
        // makes ParseExact throw a FormatException.
        DateTimeOffset startDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerFrom.Text, "dd/MM/yyyy", null);
        DateTimeOffset endDateTimeOffsetValue = DateTimeOffset.ParseExact(dateTimePickerTo.Text, "dd/MM/yyyy", null);
        // Only an end date strictly earlier than the start is rejected, so equal dates pass and
        // give a single-day range.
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
          // Each date string in this list becomes one separate query below.
          List<string> allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
          // The cashier id is read here on the UI thread because WPF controls may only be accessed
          // from their owning thread, not from the Task.Run worker.
          string cId = Cashiers.SelectedValue.ToString();
          // The per-date queries run one after another on a thread-pool thread so the window stays
          // responsive. lst is written only inside this task and read after the await, so the
          // appends never overlap. Orders come back in the order of allDates.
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
            // Returns the empty, non-null list, which the callers' count check turns into a no-op.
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
    /// Opens the start picker's calendar on focus unless a calendar is already open. This handler
    /// always opens dateTimePickerFrom, whichever control raised the event.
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
      // Clearing keyboard focus means the picker no longer holds focus, so the next click on it
      // raises a focus event again and reopens its calendar.
      isCalendarOpen = false;
      Keyboard.ClearFocus();
    }

    /// <summary>
    /// Same as the start picker handlers, but for dateTimePickerTo.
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
