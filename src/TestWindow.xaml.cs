using MaterialDesignThemes.Wpf;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace POS
{
    /// <summary>
    /// Interaction logic for TestWindow.xaml
    /// </summary>
    public partial class TestWindow : Window
    {

        /// <summary>
        /// Identifier of the last host created, built from the current time (yyyy_MM_dd_HH_mm_ss)
        /// and a random suffix. It is empty until Create Dialog Host is clicked.
        /// </summary>
        string iN = "";

        public TestWindow()
        {
            InitializeComponent();
        }

        private void Sample2_DialogHost_OnDialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            Console.WriteLine($"SAMPLE 2: Closing dialog with parameter: {eventArgs.Parameter ?? string.Empty}");
        }

        private void _SaveBtn_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            iN = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + "_" + Guid.NewGuid().ToString("N");

            DialogHost db = (DialogHost)FindName("lbw");
            DialogHost dblb1 = new DialogHost();
            dblb1.CloseOnClickAway = true;
            // A WPF name may not start with a digit, hence the "db_" prefix. The random suffix keeps
            // the name unique, as RegisterName throws on a name already registered.
            dblb1.Name = "db_" + iN;
            RegisterName(dblb1.Name, dblb1);

            dblb1.Identifier = iN;

            mainWin.Children.Add(dblb1);

            MessageBox.Show("done");
        }

        private async void Button_Click(object sender, RoutedEventArgs e)
        {
            var view = new Views.DialogBoxHost(new Model.DialogBox() { DlTitle = "Error Message", DlContent = "Nothing Loaded from cloud, it's look like cloud is empty, Contact Your System Administrator" });

            // Show finds the host by Identifier, so it needs the host from Button_Click_1. The
            // await ends when the dialog closes.
            object result = await DialogHost.Show(view, iN);

            DialogHost _DialogHost = (DialogHost)this.FindName("db_" + iN);
            // After closing, the host is removed from its panel and its name released, so the same
            // name can be registered again.
            if (VisualTreeHelper.GetParent(_DialogHost) is Panel Pn)
            {
                Pn.Children.Remove(_DialogHost);
                UnregisterName("db_" + iN);
            }
        }
    }
}
