/*
 * Shows dashboard totals and a column chart of daily sales over a chosen period. On load, record
 * counts are fetched on a worker thread and then written to the text blocks on the UI thread. The
 * period drop-down's selection handler picks one loader by the option's value. Each loader clears
 * firstFSC and DS, then on a worker thread walks the dates of its range, sums that day's item
 * amounts, and appends one value and one date label per day. firstFSC also serves as the lock, and
 * loadGeneration lets a newer load stop an older one that is still running.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using LiveCharts.Wpf;
using LiveCharts;
using LiveCharts.Defaults;
using System.Collections.Generic;
using System.Linq;
using LiveCharts.Configurations;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for Dashboard.xaml
    /// </summary>
    public partial class Dashboard : UserControl
    {
        /// <summary>
        /// Chart values of the single column series, one daily sales total per date. It is also the
        /// lock object shared by every loader, so it must not be replaced while a load runs.
        /// </summary>
        public ChartValues<ObservableValue> firstFSC { get; set; } // First SeriesCollection
        /// <summary>
        /// Date labels kept in step with firstFSC: the value at index i belongs to the date string
        /// at index i, because both are appended together under the same lock.
        /// </summary>
        public ChartValues<string> DS { get; set; } // Data Series
        /// <summary>
        /// Holds one column series over firstFSC, built once in the constructor.
        /// </summary>
        public SeriesCollection firstFiveSeriesCollection { get; set; }
        /// <summary>
        /// Options for the period drop-down; each _Value is the string the selection handler
        /// compares against to pick a loader.
        /// </summary>
        public List<Model.ListsForCb> iocb { get; set; }
        /// <summary>
        /// Range bounds set by whichever loader ran last. They are written from worker threads and
        /// read only inside that same loader's lambda.
        /// </summary>
        DateTimeOffset startDateTimeOffsetValue;
        DateTimeOffset endDateTimeOffsetValue;
        // Incremented by each loader; only the latest loader may append to firstFSC and DS.
        private int loadGeneration;
        // For tooltip
        private DefaultTooltip dataToolTip { get; set; }

        public Dashboard()
        {
            InitializeComponent();

            firstFSC = new ChartValues<ObservableValue>();
            // The column series is bound to firstFSC, so values appended later show up in the
            // chart. Data labels print each Y with default double formatting.
            firstFiveSeriesCollection = new SeriesCollection
                {
                    new ColumnSeries {
                     Values = firstFSC, DataLabels = true,
                    LabelPoint = point => point.Y.ToString() ?? "" }
                };

            // The tooltip shows only the hovered point with its title, and hides the series info
            // and the bullet marker.
            dataToolTip = new DefaultTooltip
            {
                SelectionMode = TooltipSelectionMode.OnlySender,
                ShowTitle = true,
                ShowSeries = false,
                BulletSize = 0,
                IsWrapped = true,
            };

            graphsArea.DataTooltip = dataToolTip;
            DS = new ChartValues<string>();

            #region Drop Down For Sales Graph
            iocb = new List<Model.ListsForCb>();

            iocb.Add(new Model.ListsForCb { DisplayText = "Last 7 Days", _Value = "7" });
            iocb.Add(new Model.ListsForCb { DisplayText = "Last 14 Days", _Value = "14" });
            iocb.Add(new Model.ListsForCb { DisplayText = "Last 21 Days", _Value = "21" });
            // The one-month option maps to loadOMDaysSaleGraph, which steps back one calendar
            // month rather than exactly 30 days.
            iocb.Add(new Model.ListsForCb { DisplayText = "Last 1 Month", _Value = "30" });
            #endregion

            optionsForSalesGraph.SelectedIndex = 0;
            // Makes this control's own public properties, such as iocb and
            // firstFiveSeriesCollection, the binding source for its XAML.
            this.DataContext = this;
        }

        /// <summary>
        /// Fetches the ten totals one after another on a worker thread into locals. After the
        /// await, back on the UI thread, it copies them into the text blocks, so the worker never
        /// touches a control.
        /// </summary>
        private async void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            string totalShift = "";
            string totalPremise = "";
            string totalUser = "";
            string totalEmployee = "";
            string totalPurchase = "";
            string totalVendor = "";
            string totalInvoice = "";
            string totalCustomer = "";
            string totalProductCategory = "";
            string totalProduct = "";

            await Task.Run(() =>
            {
                totalShift = new Model.ShiftsM().GetTotalNumberOfRecords("").ToString();
                totalPremise = new Model.PremisesM().GetTotalNumberOfRecords("").ToString();
                totalUser = new Model.UsersM().GetTotalNumberOfRecords("").ToString();
                totalEmployee = new Model.ContactsM().GetTotalNumberOfContacts("", "Employee").ToString();
                totalPurchase = new Model.PurchaseOrdersM().GetTotalNumberOfRecords("").ToString();
                totalVendor = new Model.ContactsM().GetTotalNumberOfContacts("", "Vendor").ToString();
                totalInvoice = new Model.SalesM().GetTotalNumberOfRecords("", "").ToString();
                totalCustomer = new Model.ContactsM().GetTotalNumberOfContacts("", "Customer").ToString();
                totalProductCategory = new Model.ProductsCategoryM().GetTotalNumberOfProductCategories("", "").ToString();
                totalProduct = new Model.ProductsM().GetTotalNumberOfRecords("", 0, 0, "").ToString();
            });

            totalShifts.Text = totalShift;
            totalPremises.Text = totalPremise;
            totalUsers.Text = totalUser;
            totalEmployees.Text = totalEmployee;
            totalPurchases.Text = totalPurchase;
            totalVendors.Text = totalVendor;
            totalSaleInvoices.Text = totalInvoice;
            totalCustomers.Text = totalCustomer;
            totalProductCategories.Text = totalProductCategory;
            totalProducts.Text = totalProduct;
        }

        #region Load Graphs Area
        /// <summary>
        /// Loads daily totals from seven days before the current sale date up to that date. Every
        /// loader below repeats this flow; only the start and end bounds differ.
        /// </summary>
        public async void loadSevenDaysSaleGraph()
        {
            // Shows the spinner and hides the chart until the worker finishes.
            loadingIcon.Visibility = Visibility.Visible;
            graphsArea.Visibility = Visibility.Hidden;
            int gen;
            // Taking a new generation and clearing in one lock means an older worker either
            // appended before the clear or will see a changed generation and stop.
            lock (firstFSC)
            {
                gen = ++loadGeneration;
                firstFSC.Clear();
                DS.Clear();
            }
            await Task.Run(() =>
            {
                // The reference date comes from SalesM rather than the system clock.
                DateTime today_date = Convert.ToDateTime(new Model.SalesM().CurrentSaleDate());
                // Formatting to dd/MM/yyyy and parsing back drops the time of day, so both bounds
                // fall at midnight; using the same format on both sides keeps the round trip
                // consistent under the current culture. Example: a sale date at 14:30 on day D
                // gives a start of D minus 7 at 00:00 and an end of D at 00:00.
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(today_date.AddDays(-7).ToString("dd/MM/yyyy"), "dd/MM/yyyy", null);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(today_date.ToString("dd/MM/yyyy"), "dd/MM/yyyy", null);

                // Yields one string per date in the range; each string is later passed to
                // SelectOrdersOnlyDateWise and stored as the axis label.
                var dt_l = new Model.CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);

                foreach (string item in dt_l)
                {
                    // Issues one query per day, so the number of queries grows with the length of
                    // the range.
                    List<Model.POSSaleOrder> salesOnSampleDate = new Model.SalesM().SelectOrdersOnlyDateWise(item);

                    Model.ViewReportItemWise objItemsSale = new Model.ViewReportItemWise();
                    // pmList is read after this call, and its AmountValue entries are summed for
                    // the day.
                    objItemsSale.PopulateItemsList(salesOnSampleDate);
                    lock (firstFSC)
                    {
                        // A newer loader has bumped the generation. The return leaves only this
                        // worker lambda, and the method still goes on to reset the spinner and
                        // chart visibility.
                        if (gen != loadGeneration) return;
                        // The day total is rounded to two places: amounts 4.104 and 6.152 sum to
                        // 10.256 and chart as 10.26. An empty pmList sums to 0, so a day with no
                        // items still adds a zero column.
                        firstFSC.Add(new ObservableValue(Math.Round(objItemsSale.pmList.Sum(x => x.AmountValue), 2)));
                        DS.Add(item);
                    }
                }
            });
            loadingIcon.Visibility = Visibility.Hidden;
            graphsArea.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same flow as the seven-day loader, with the start moved back fourteen days.
        /// </summary>
        public async void loadFourteenDaysSaleGraph()
        {
            loadingIcon.Visibility = Visibility.Visible;
            graphsArea.Visibility = Visibility.Hidden;
            int gen;
            lock (firstFSC)
            {
                gen = ++loadGeneration;
                firstFSC.Clear();
                DS.Clear();
            }
            await Task.Run(() =>
            {
                DateTime today_date = Convert.ToDateTime(new Model.SalesM().CurrentSaleDate());
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(today_date.AddDays(-14).ToString("dd/MM/yyyy"), "dd/MM/yyyy", null);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(today_date.ToString("dd/MM/yyyy"), "dd/MM/yyyy", null);

                var dt_l = new Model.CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);

                foreach (string item in dt_l)
                {
                    List<Model.POSSaleOrder> salesOnSampleDate = new Model.SalesM().SelectOrdersOnlyDateWise(item);

                    Model.ViewReportItemWise objItemsSale = new Model.ViewReportItemWise();
                    objItemsSale.PopulateItemsList(salesOnSampleDate);
                    lock (firstFSC)
                    {
                        if (gen != loadGeneration) return;
                        firstFSC.Add(new ObservableValue(Math.Round(objItemsSale.pmList.Sum(x => x.AmountValue), 2)));
                        DS.Add(item);
                    }
                }
            });
            loadingIcon.Visibility = Visibility.Hidden;
            graphsArea.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same flow, with the start twenty-one days before the sale date.
        /// </summary>
        public async void loadTWDaysSaleGraph()
        {
            loadingIcon.Visibility = Visibility.Visible;
            graphsArea.Visibility = Visibility.Hidden;
            int gen;
            lock (firstFSC)
            {
                gen = ++loadGeneration;
                firstFSC.Clear();
                DS.Clear();
            }
            await Task.Run(() =>
            {
                DateTime today_date = Convert.ToDateTime(new Model.SalesM().CurrentSaleDate());
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(today_date.AddDays(-21).ToString("dd/MM/yyyy"), "dd/MM/yyyy", null);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(today_date.ToString("dd/MM/yyyy"), "dd/MM/yyyy", null);

                var dt_l = new Model.CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);

                foreach (string item in dt_l)
                {
                    List<Model.POSSaleOrder> salesOnSampleDate = new Model.SalesM().SelectOrdersOnlyDateWise(item);

                    Model.ViewReportItemWise objItemsSale = new Model.ViewReportItemWise();
                    objItemsSale.PopulateItemsList(salesOnSampleDate);
                    lock (firstFSC)
                    {
                        if (gen != loadGeneration) return;
                        firstFSC.Add(new ObservableValue(Math.Round(objItemsSale.pmList.Sum(x => x.AmountValue), 2)));
                        DS.Add(item);
                    }
                }
            });
            loadingIcon.Visibility = Visibility.Hidden;
            graphsArea.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same flow over one calendar month back from the sale date.
        /// </summary>
        public async void loadOMDaysSaleGraph()
        {
            loadingIcon.Visibility = Visibility.Visible;
            graphsArea.Visibility = Visibility.Hidden;
            int gen;
            lock (firstFSC)
            {
                gen = ++loadGeneration;
                firstFSC.Clear();
                DS.Clear();
            }
            await Task.Run(() =>
            {
                DateTime today_date = Convert.ToDateTime(new Model.SalesM().CurrentSaleDate());
                // AddMonths clamps to the target month's last day, so a sale date on the 31st that
                // follows a 30-day month starts on the 30th.
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(today_date.AddMonths(-1).ToString("dd/MM/yyyy"), "dd/MM/yyyy", null);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(today_date.ToString("dd/MM/yyyy"), "dd/MM/yyyy", null);

                var dt_l = new Model.CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);

                foreach (string item in dt_l)
                {
                    List<Model.POSSaleOrder> salesOnSampleDate = new Model.SalesM().SelectOrdersOnlyDateWise(item);

                    Model.ViewReportItemWise objItemsSale = new Model.ViewReportItemWise();
                    objItemsSale.PopulateItemsList(salesOnSampleDate);
                    lock (firstFSC)
                    {
                        if (gen != loadGeneration) return;
                        firstFSC.Add(new ObservableValue(Math.Round(objItemsSale.pmList.Sum(x => x.AmountValue), 2)));
                        DS.Add(item);
                    }
                }
            });
            loadingIcon.Visibility = Visibility.Hidden;
            graphsArea.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same flow over six calendar months back from the sale date.
        /// </summary>
        public async void loadSMDaysSaleGraph()
        {
            loadingIcon.Visibility = Visibility.Visible;
            graphsArea.Visibility = Visibility.Hidden;
            int gen;
            lock (firstFSC)
            {
                gen = ++loadGeneration;
                firstFSC.Clear();
                DS.Clear();
            }
            await Task.Run(() =>
            {
                DateTime today_date = Convert.ToDateTime(new Model.SalesM().CurrentSaleDate());
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(today_date.AddMonths(-6).ToString("dd/MM/yyyy"), "dd/MM/yyyy", null);
                endDateTimeOffsetValue = DateTimeOffset.ParseExact(today_date.ToString("dd/MM/yyyy"), "dd/MM/yyyy", null);

                var dt_l = new Model.CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);

                foreach (string item in dt_l)
                {
                    List<Model.POSSaleOrder> salesOnSampleDate = new Model.SalesM().SelectOrdersOnlyDateWise(item);

                    Model.ViewReportItemWise objItemsSale = new Model.ViewReportItemWise();
                    objItemsSale.PopulateItemsList(salesOnSampleDate);
                    lock (firstFSC)
                    {
                        if (gen != loadGeneration) return;
                        firstFSC.Add(new ObservableValue(Math.Round(objItemsSale.pmList.Sum(x => x.AmountValue), 2)));
                        DS.Add(item);
                    }
                }
            });
            loadingIcon.Visibility = Visibility.Hidden;
            graphsArea.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Same flow, starting twelve calendar months back; the end bound is the first day of the
        /// sale month instead of the sale date.
        /// </summary>
        public async void loadTMDaysSaleGraph()
        {
            loadingIcon.Visibility = Visibility.Visible;
            graphsArea.Visibility = Visibility.Hidden;
            int gen;
            lock (firstFSC)
            {
                gen = ++loadGeneration;
                firstFSC.Clear();
                DS.Clear();
            }
            await Task.Run(() =>
            {
                DateTime today_date = Convert.ToDateTime(new Model.SalesM().CurrentSaleDate());
                startDateTimeOffsetValue = DateTimeOffset.ParseExact(today_date.AddMonths(-12).ToString("dd/MM/yyyy"), "dd/MM/yyyy", null);
                // Prefixing "01/" to the month and year builds the first of the sale month at
                // midnight, so the range ends on that day.
                endDateTimeOffsetValue = DateTimeOffset.ParseExact("01/" + today_date.ToString("MM/yyyy"), "dd/MM/yyyy", null);

                var dt_l = new Model.CommonUE().GetDateListBtwRange(startDateTimeOffsetValue, endDateTimeOffsetValue);

                foreach (string item in dt_l)
                {
                    List<Model.POSSaleOrder> salesOnSampleDate = new Model.SalesM().SelectOrdersOnlyDateWise(item);

                    Model.ViewReportItemWise objItemsSale = new Model.ViewReportItemWise();
                    objItemsSale.PopulateItemsList(salesOnSampleDate);
                    lock (firstFSC)
                    {
                        if (gen != loadGeneration) return;
                        firstFSC.Add(new ObservableValue(Math.Round(objItemsSale.pmList.Sum(x => x.AmountValue), 2)));
                        DS.Add(item);
                    }
                }
            });
            loadingIcon.Visibility = Visibility.Hidden;
            graphsArea.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Dispatches on the selected option's value string; a value that matches none of the four
        /// leaves both the chart and the title unchanged. Each loader returns here once its worker
        /// has started, so the title is set while the data is still loading.
        /// </summary>
        private void optionsForSalesGraph_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (optionsForSalesGraph.SelectedValue.ToString().Equals("7"))
            {
                loadSevenDaysSaleGraph();
                optionsForSalesGraphTitle.Text = "Sales Last 7 Days";
            }
            else if (optionsForSalesGraph.SelectedValue.ToString().Equals("14"))
            {
                loadFourteenDaysSaleGraph();
                optionsForSalesGraphTitle.Text = "Sales Last 14 Days";
            }
            else if (optionsForSalesGraph.SelectedValue.ToString().Equals("21"))
            {
                loadTWDaysSaleGraph();
                optionsForSalesGraphTitle.Text = "Sales Last 21 Days";
            }
            else if (optionsForSalesGraph.SelectedValue.ToString().Equals("30"))
            {
                loadOMDaysSaleGraph();
                optionsForSalesGraphTitle.Text = "Sales Last One Month";
            }
        }
        #endregion
    }
}
