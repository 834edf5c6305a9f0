/*
 * Builds a monthly, cashier-wise item report from a from-month/year, a to-month/year and a
 * cashier, then prints it or opens it in a viewer. getOrdersList checks each combo box against its
 * placeholder text and turns the chosen months into a range from the first day of the from-month
 * to the last day of the to-month. It then collects the cashier's orders day by day on a
 * background thread. On success it rewrites fromDate and toDate as month-year labels, which the
 * click handlers read after the await for the report header.
 */
using MaterialDesignThemes.Wpf;
using POS.Model;
using POS.PrintingSvc;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace POS.ReportingSvc
{
  /// <summary>
  /// Interaction logic for CashierItemWiseMSaleReportWindow.xaml
  /// </summary>
  public partial class CashierItemWiseMSaleReportWindow : Window
  {
    private List<POSSaleOrder> dfl { get; set; }
    /// <summary>
    /// fromDate and toDate first hold dd/MM/yyyy strings for parsing. After a successful load they
    /// are replaced by labels such as the month name, a dash and the year, so their meaning depends
    /// on how far getOrdersList got.
    /// </summary>
    private string fromDate { get; set; }
    private string toDate { get; set; }
    private DateTimeOffset startDateTimeOffsetValue;
    private DateTimeOffset endDateTimeOffsetValue;

    public CashierItemWiseMSaleReportWindow()
    {
      InitializeComponent();
      new CommonUE().ApplyImgIcon(this);
      // Each month and year list has its own placeholder text; getOrdersList compares each combo
      // box's Text with exactly these strings.
      fromMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a From Month");
      fromYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a From Year");
      toMonth.ItemsSource = new ListsForCb().MonthsDefaultList("Select a To Month");
      toYear.ItemsSource = new ListsForCb().YearsDefaultList("Select a To Year");

      List<ListsForCb> elst = new ListsForCb().EmployeesDefaultList();
      elst[0].DisplayText = "Select a Cashier";
      Cashiers.ItemsSource = elst;
      // Index 0 selects the placeholder entry in every combo box, so nothing counts as chosen
      // until the user picks a value.
      fromMonth.SelectedIndex = 0; fromYear.SelectedIndex = 0;
      toMonth.SelectedIndex = 0; toYear.SelectedIndex = 0;
      Cashiers.SelectedIndex = 0;
    }

    #region FUNCTIONS
    private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
    {
      enableAllButtons();
    }

    /// <summary>
    /// fromDate and toDate are read only after the await, once getOrdersList has turned them into
    /// month-year labels. Null or empty results print nothing.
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
          iwrp.PrintReport(dfl, "Monthly", "Cashier Wise", " Cashier ", Cashiers.Text, fromDate, toDate, false);
          dfl.Clear();
        }
      }
    }

    /// <summary>
    /// Closes this window before showing the viewer modally with the same labels and orders.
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
          ViewItemWiseReportWindow vrw = new ViewItemWiseReportWindow(dfl, "Monthly", "Cashier Wise", " Cashier ", Cashiers.Text, fromDate, toDate, false);
          vrw.ShowDialog();
        }
      }
    }

    /// <summary>
    /// Returns null on a failed check, an empty list when no orders exist, or the cashier's orders
    /// for the whole month range. The checks run in the order from month, from year, to month, to
    /// year, cashier.
    /// </summary>
    private async Task<List<POSSaleOrder>> getOrdersList()
    {
      List<POSSaleOrder> lst = null;
      if (fromMonth.Text.Equals("Select a From Month"))
      {
        ParentWindow.IsEnabled = false;
        fromMonth.Focus();
        DialogBox.ShowMDDialogBox("Error Message", "Please select a from Month.", "ReportsErrorMsg");
        return lst;
      }
      else if (fromYear.Text.Equals("Select a From Year"))
      {
        ParentWindow.IsEnabled = false;
        fromYear.Focus();
        DialogBox.ShowMDDialogBox("Error Message", "Please select a from Year.", "ReportsErrorMsg");
        return lst;
      }
      else if (toMonth.Text.Equals("Select a To Month"))
      {
        ParentWindow.IsEnabled = false;
        toMonth.Focus();
        DialogBox.ShowMDDialogBox("Error Message", "Please select a to Month.", "ReportsErrorMsg");
        return lst;
      }
      else if (toYear.Text.Equals("Select a To Year"))
      {
        ParentWindow.IsEnabled = false;
        toYear.Focus();
        DialogBox.ShowMDDialogBox("Error Message", "Please select a to Year.", "ReportsErrorMsg");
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
        // The start is always day 01 of the from-month. The month and year values must form text
        // that ParseExact accepts as dd/MM/yyyy.
        fromDate = "01/" + fromMonth.SelectedValue?.ToString() + "/" + fromYear.SelectedValue?.ToString();
        // The end uses the real month length: for month 02 of a leap year DaysInMonth gives 29, so
        // toDate becomes 29/02/ followed by the year.
        toDate = DateTime.DaysInMonth(Convert.ToInt32(toYear.SelectedValue), Convert.ToInt32(toMonth.SelectedValue)).ToString()
          + "/" + toMonth.SelectedValue?.ToString() + "/" + toYear.SelectedValue?.ToString();
        // Unlike the daily windows, parsing here uses the invariant culture, so the / in the
        // pattern matches a literal slash.
        startDateTimeOffsetValue = DateTimeOffset.ParseExact(fromDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
        endDateTimeOffsetValue = DateTimeOffset.ParseExact(toDate, "dd/MM/yyyy", CultureInfo.InvariantCulture);
        // A to-month earlier than the from-month is rejected; the same month in the same year
        // passes, because the end day is never before day 01.
        if (endDateTimeOffsetValue.ToUnixTimeMilliseconds() < startDateTimeOffsetValue.ToUnixTimeMilliseconds())
        {
          ParentWindow.IsEnabled = false;
          toMonth.Focus();
          DialogBox.ShowMDDialogBox("Error Message", "Please set End Month and Year greater than Starting Month and Year.", "ReportsErrorMsg");
          return lst;
        }
        else
        {
          lst = new List<POSSaleOrder>();
          List<string> allDates = new CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);
          // The cashier id is captured on the UI thread because the worker task cannot read WPF
          // controls.
          string cashierId = Cashiers.SelectedValue.ToString();
          await Task.Run(() =>
          {
            foreach (var tmpdt in allDates)
            {
              List<POSSaleOrder> tmpdfl = new SalesM().SelectCashierOrdersOnlyDateWise(tmpdt, cashierId);
              lst.AddRange(tmpdfl);
            }
          });
          if (lst.Count > 0)
          {
            // The dd/MM/yyyy strings are no longer needed, so they are overwritten with display
            // labels built from the month text and the year value.
            fromDate = fromMonth.Text + "-" + fromYear.SelectedValue?.ToString();
            toDate = toMonth.Text + "-" + toYear.SelectedValue?.ToString();
            dfl = lst;
          }
          else
          {
            // Returns the empty list; in this case fromDate and toDate keep their dd/MM/yyyy form.
            ParentWindow.IsEnabled = false;
            toMonth.Focus();
            DialogBox.ShowMDDialogBox("Error Message", "No Any Data Found.", "ReportsErrorMsg");
            return lst;
          }
        }
      }
      return lst;
    }

    private void disableAllButtons()
    {
      ParentWindow.IsEnabled = false;
    }

    private void enableAllButtons()
    {
      ParentWindow.IsEnabled = true;
    }
    #endregion
  }
}
