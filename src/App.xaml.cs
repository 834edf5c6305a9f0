using System.Windows;

namespace POS
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Order matters: logging is configured first, then the database is created, then base
        /// startup runs.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            // Reads the log4net section of App.config (POS.exe.config): error.log beside the exe.
            log4net.Config.XmlConfigurator.Configure();
            // At first start the database comes into being from metadata.sql.
            new Model.DbConn().CreateDatabaseIfMissing();
            base.OnStartup(e);
        }
    }
}
