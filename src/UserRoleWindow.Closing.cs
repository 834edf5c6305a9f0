/*
 * Closes the user-role window from a close button or after the third tick of a delay timer, and
 * re-enables saving whenever a dialog closes.
 */
using System;
using System.Windows.Controls;
using MaterialDesignThemes.Wpf;
using System.Windows;
using Xceed.Wpf.Toolkit;
using System.Windows.Threading;

namespace POS
{
    /// <summary>
    /// Interaction logic for UserRoleWindow.xaml
    /// </summary>
    public partial class UserRoleWindow : Window
    {
        private void _WinBtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Delayforlastmessage_Tick(object sender, EventArgs e)
        {
            alarmCounter++;
            // The timer stops and the window closes on the third tick only; earlier ticks just
            // count.
            if (alarmCounter == 3)
            {
                delayforlastmessage.Stop();
                Close();
            }
        }

        private void DialogHost_DialogClosing(object sender, DialogClosingEventArgs eventArgs)
        {
            // Runs for any dialog closing in this host, whatever its result.
            _SaveBtn.IsEnabled = true;
        }
    }
}
