using System.Windows;
using System.Windows.Controls;
using POS.Model;
using System.Net.NetworkInformation;
using log4net;
using Microsoft.Win32;
using Xceed.Wpf.Toolkit;
using MaterialDesignThemes.Wpf;

namespace POS.Views
{
    /// <summary>
    /// Interaction logic for Products.xaml
    /// </summary>
    public partial class Products : UserControl
    {
    }
}
