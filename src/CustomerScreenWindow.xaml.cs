/*
 * Drives a customer-facing display that mirrors the sale in progress and shows a picture slide
 * show. The cashier side calls the public methods to add, change, remove or clear items and to set
 * discount, tax and cash given. Each of them ends by refreshing the list view and recalculating
 * the totals in ChangeTotalPriceandItemsCount. When loaded, the window moves to a second screen if
 * one exists and cycles .jpg and .png files from the given folder with a fade every nine seconds.
 * The size handler scales font size and column widths from the grid width.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using POS.Model;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Controls;

namespace POS
{
    /// <summary>
    /// Interaction logic for CustomerScreenWindow.xaml
    /// </summary>
    public partial class CustomerScreenWindow : Window
    {
        /// <summary>
        /// Bound as the list view's ItemsSource; a plain List raises no change notifications, so
        /// every change is followed by Items.Refresh.
        /// </summary>
        private List<PosSaleOrderProducts> _ps_ = new List<PosSaleOrderProducts>();
        /// <summary>
        /// TotalNetPriceOfSale holds the amount due after discount and tax, and it is also used to
        /// work out change.
        /// </summary>
        private double TotalNetPriceOfSale, TotalGrossPriceOfSale;
        private double discountValue, taxValue;
        /// <summary>
        /// Set when the premises has a fixed tax rate, which keeps _clearItems from resetting the
        /// tax title to 0%.
        /// </summary>
        private bool staticTax;

        DispatcherTimer PictureTimer = new DispatcherTimer();

        List<BitmapImage> Images = new List<BitmapImage>();
        int ImageNumber;

        public string _imagesDirectory = "";

        public CustomerScreenWindow(int premisesId, string ImagesDirectory)
        {
            InitializeComponent();
            new CommonUE().ApplyImgIcon(this);

            PosCsListViewDetails.ItemsSource = _ps_;

            Premise pr = new PremisesM().SelectSingleRecord(premisesId);
            // With a fixed tax, the rate comes from the premises' tax record; an empty percentage
            // counts as 0.
            if (pr.isStaticTaxEnabled)
            {
                Tax trec = new TaxesM().SelectSingleRecord(Convert.ToInt32(pr.TaxId));
                if (trec != null)
                {
                    taxValue = !string.IsNullOrEmpty(trec.Percentage) ? Convert.ToDouble(trec.Percentage):0;
                    staticTax = true;
                    TaxTitle.Text = "Tax (" + taxValue.ToString() + "%)";
                }
            }

            // Without a folder the path stays empty, and the slide show setup in Window_Loaded
            // fails and is skipped.
            if (!string.IsNullOrEmpty(ImagesDirectory) && ImagesDirectory.Length > 0)
            {
                _imagesDirectory = ImagesDirectory;
            }
        }

        public void AddItemToCustomerDisplayList(PosSaleOrderProducts p)
        {
            _ps_.Add(p);
            PosCsListViewDetails.Items.Refresh();
            ChangeTotalPriceandItemsCount();
        }

        public void _increaseQty(int PId)
        {
            if (PId > 0)
            {
                // Product ids are held as strings, so the numeric id is converted before
                // comparing; only the first matching line is changed.
                int lk = _ps_.FindIndex(x => x.ProductId.Equals(PId.ToString()));
                if (lk > -1)
                {
                    _ps_[lk].Quantity += 1;
                    _ps_[lk].TotalPrice = _ps_[lk].Quantity * _ps_[lk].PricePerUnit;
                    // The call below recalculates the discount and tax amounts of every line from
                    // the discounted price, replacing this value.
                    _ps_[lk].TaxAmount = _ps_[lk].TotalPrice * (_ps_[lk].TaxPercentage / 100);
                }
            }

            PosCsListViewDetails.Items.Refresh();
            ChangeTotalPriceandItemsCount();
        }

        public void _decreaseQty(int PId)
        {
            if (PId > 0)
            {
                int lk = _ps_.FindIndex(x => x.ProductId.Equals(PId.ToString()));
                if (lk > -1)
                {
                    _ps_[lk].Quantity -= 1;
                    // When the quantity drops to zero, the line is removed instead of showing a
                    // zero quantity.
                    if (_ps_[lk].Quantity == 0)
                    {
                        _ps_.Remove(_ps_[lk]);
                    }
                    else
                    {
                        _ps_[lk].TotalPrice = _ps_[lk].Quantity * _ps_[lk].PricePerUnit;
                        _ps_[lk].TaxAmount = _ps_[lk].TotalPrice * (_ps_[lk].TaxPercentage / 100);
                    }
                }
            }

            PosCsListViewDetails.Items.Refresh();
            ChangeTotalPriceandItemsCount();
        }

        public void _detItem(int PId)
        {
            if (PId > 0)
            {
                int lk = _ps_.FindIndex(x => x.ProductId.Equals(PId.ToString()));
                if (lk > -1)
                {
                    _ps_.Remove(_ps_[lk]);             
                }
            }
            PosCsListViewDetails.Items.Refresh();
            ChangeTotalPriceandItemsCount();
        }

        public void _clearItems()
        {
            _ps_.Clear();
            PosCsListViewDetails.Items.Refresh();
            // The discount goes back to 0 for the next sale, but the tax rate in taxValue is kept.
            discountValue = 0;
            ChangeTotalPriceandItemsCount();
            if (!staticTax)
            {
                TaxTitle.Text = "Tax (0%)";
            }

            TaxPrice.Text = "0";
            DiscountTitle.Text = "Discount (0%)";
            DiscountPrice.Text = "0";
            TotalPrice.Text = "0";
            CustomerCash.Text = "0";
            CustomerChange.Text = "0";
        }

        public void _discountValue(string value)
        {
            if (!string.IsNullOrEmpty(value) && value.Length > 0)
            {
                discountValue = Convert.ToDouble(value);
                DiscountTitle.Text = "Discount ("+value+"%)";
                foreach (PosSaleOrderProducts p in _ps_)
                {
                    p.DiscountPercentage = taxValue;
                }
                // The recalculation copies discountValue into every line, so the new percentage
                // reaches all items.
                ChangeTotalPriceandItemsCount();
            }
        }

        public void _taxValue(int value)
        {
            if (value > 0)
            {
                // The argument is a tax record id, not a percentage; 0 or a negative id leaves the
                // tax unchanged.
                Tax trec = new TaxesM().SelectSingleRecord(value);
                if (trec != null)
                {
                    taxValue = !string.IsNullOrEmpty(trec.Percentage) ? Convert.ToDouble(trec.Percentage) : 0;
                    TaxTitle.Text = "Tax (" + trec.Percentage + "%)";
                    foreach (PosSaleOrderProducts p in _ps_)
                    {
                        p.TaxPercentage = taxValue;
                    }
                    ChangeTotalPriceandItemsCount();
                }
            }
        }

        public void _customerCash(string value)
        {
            if (!string.IsNullOrEmpty(value) && value.Length > 0)
            {
                double valu2 = Convert.ToDouble(value);
                CustomerCash.Text = value;
                // Change is shown only when the cash covers the total; otherwise the previous
                // change text stays.
                if (valu2 >= TotalNetPriceOfSale)
                {
                    CustomerChange.Text = (valu2 - TotalNetPriceOfSale).ToString();
                }
            }
        }

        /// <summary>
        /// For each line, the discount is a percentage of its total price, and tax is taken on the
        /// discounted price for taxable lines only. Tax is not added again when it is included in
        /// the price. For example, a line of 100 with a 10% discount and 5% tax gives a discount of
        /// 10 and tax of 4.5, adding 94.5 to the net total, or 90 if tax is included.
        /// </summary>
        private void ChangeTotalPriceandItemsCount()
        {
            TotalGrossPriceOfSale = 0; TotalNetPriceOfSale = 0;
            double pTaxPrice = 0, pDiscountPrice = 0;
            foreach (PosSaleOrderProducts p in _ps_)
            {
                p.DiscountPercentage = discountValue;
                p.DiscountAmount = p.TotalPrice * (p.DiscountPercentage / 100);
                p.TaxAmount = p.isTaxable ? (p.TotalPrice - p.DiscountAmount) * (p.TaxPercentage / 100) : 0;

                TotalNetPriceOfSale += (p.isTaxIncludedInPrice) ?
                    p.TotalPrice - p.DiscountAmount : p.TotalPrice + p.TaxAmount - p.DiscountAmount;
                pTaxPrice += p.TaxAmount;
                pDiscountPrice += p.DiscountAmount;
            }

            TaxPrice.Text = Math.Round(pTaxPrice, 2).ToString();
            DiscountPrice.Text = Math.Round(pDiscountPrice, 2).ToString();
            TotalPrice.Text = Math.Round(TotalNetPriceOfSale, 2).ToString();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // With more than one monitor, the second screen's working-area corner is converted
            // into coordinates relative to this window and added to Left and Top, so the window
            // moves there before it is maximized.
            if (System.Windows.Forms.Screen.AllScreens.Length > 1)
            {
                System.Windows.Point pw = PointFromScreen(new System.Windows.Point(System.Windows.Forms.Screen.AllScreens[1].WorkingArea.X, 
                    System.Windows.Forms.Screen.AllScreens[1].WorkingArea.Y));
                Left += pw.X;
                Top += pw.Y;
                WindowState = WindowState.Maximized;
            }
            else
            {
                WindowState = WindowState.Maximized;
            }

            // A missing or empty folder path, or a folder with no .jpg or .png file, throws before
            // the timer starts, which leaves the slide show off without any message.
            try
            {
                DirectoryInfo d = new DirectoryInfo(_imagesDirectory);
                foreach (FileInfo file in d.GetFiles())
                {
                    if (file.Extension.ToLower() == ".jpg" || file.Extension.ToLower() == ".png")
                        Images.Add(new BitmapImage(new Uri(file.FullName)));
                }

                csImages.Source = Images[0];

                PictureTimer.Interval = TimeSpan.FromSeconds(9);
                PictureTimer.Tick += Tick;
                PictureTimer.Start();
            }
            catch (Exception) { }
        }

        private void Tick(object sender, EventArgs e)
        {
            // Wraps back to the first image: with three images and image 0 shown first, the order
            // is 1, 2, 0, 1.
            ImageNumber = (ImageNumber + 1) % Images.Count;
            ShowNextImage(csImages);
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Raises the grid's Loaded event again so its Loaded handlers rerun on each resize.
            customerScreenGrid.RaiseEvent(new RoutedEventArgs(Grid.LoadedEvent));

            // Font size grows by five for each full 400 pixels of width, starting only at two
            // steps. A width of 1300 gives 3 steps, so 15 plus 10 makes 25, while any width under
            // 800 gives 10.
            double picW = Math.Floor(customerScreenGrid.ActualWidth / 400);
            picW = picW > 1 ? picW * 5 : 0;
            picW = picW + 10.0;

            this.Resources["myFontSize"] = picW;

            // The step count is recovered from the font size, with 1 as the minimum. At 1300 wide
            // it is 3, so the columns become 90, 135 and 135; under 800 wide they are 30, 45 and
            // 45.
            picW = picW - 10;
            picW = picW > 0.0 ? picW /5 : 1;

            PosCsListViewDetails.Columns[1].Width = picW * 30;
            PosCsListViewDetails.Columns[2].Width = picW * 45;
            PosCsListViewDetails.Columns[3].Width = picW * 45;

            // Above 650 pixels, the image margin is removed and the bottom area spans one column;
            // nothing here restores them at smaller widths.
            if (customerScreenGrid.ActualWidth > 650)
            {
                csImages.Margin = new Thickness(0, 0, 0, 0);
                CsItemsBottomArea.SetValue(Grid.ColumnSpanProperty, 1);
            }
        }

        private void ShowNextImage(Image img)
        {
            // Fades the image out over 0.9 seconds, swaps in Images[ImageNumber] at 0.9 seconds,
            // then fades back in by 1.8 seconds, well inside the nine-second timer interval.
            Storyboard sb = new Storyboard();

            DoubleAnimation fadeOutAnimation =
                new DoubleAnimation(1, 0, TimeSpan.FromSeconds(.90));
            fadeOutAnimation.BeginTime = TimeSpan.FromSeconds(0);
            Storyboard.SetTarget(fadeOutAnimation, img);
            Storyboard.SetTargetProperty(fadeOutAnimation,
                new PropertyPath(OpacityProperty));
            sb.Children.Add(fadeOutAnimation);

            ObjectAnimationUsingKeyFrames sourceSwitchAnimation =
                new ObjectAnimationUsingKeyFrames();
            sourceSwitchAnimation.BeginTime = TimeSpan.FromSeconds(.90);
            // The key frame time counts from the animation's 0.9-second BeginTime, so the switch
            // happens just as the fade-out ends.
            DiscreteObjectKeyFrame frame = new DiscreteObjectKeyFrame(
                Images[ImageNumber],
                TimeSpan.Zero);
            sourceSwitchAnimation.KeyFrames.Add(frame);
            Storyboard.SetTarget(sourceSwitchAnimation, img);
            Storyboard.SetTargetProperty(sourceSwitchAnimation,
                new PropertyPath(Image.SourceProperty));
            sb.Children.Add(sourceSwitchAnimation);

            DoubleAnimation fadeInAnimation =
                new DoubleAnimation(0, 1, TimeSpan.FromSeconds(.90));
            fadeInAnimation.BeginTime = TimeSpan.FromSeconds(.90);
            Storyboard.SetTarget(fadeInAnimation, img);
            Storyboard.SetTargetProperty(fadeInAnimation,
                new PropertyPath(OpacityProperty));
            sb.Children.Add(fadeInAnimation);

            sb.Begin(img);
        }
    }
}
