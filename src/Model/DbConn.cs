/*
 * Builds the Jet OLE DB connection string that CurrenciesM and the other data classes read. The
 * database path comes from Config.ini beside the executable, or falls back to metadata.mdb in the
 * same folder. CreateDatabaseIfMissing uses that string to create an empty database and run
 * metadata.sql. CheckServerConn tests whether a connection opens, and BindGrid loads
 * dbo_Pos_Employees into a DataTable.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Windows;

namespace POS.Model
{
    public class DbConn
    {

        public string ConnectionString()
        {
            string dbPath = AppDomain.CurrentDomain.BaseDirectory + "Config.ini";
            string _DbPath = "";
            try
            {
                if (File.Exists(dbPath))
                {
                    _DbPath = File.ReadAllText(dbPath).Trim();
                }
                else
                {
                    // A missing Config.ini is created holding one blank line. The next call reads
                    // it, trims it to empty and still uses the default path.
                    using (StreamWriter sw = File.CreateText(dbPath))
                    {
                        sw.WriteLine("");
                    }
                }
            }
            catch (Exception ex)
            {
                // A read or create error is shown to the user, and the default path is used.
                MessageBox.Show(ex.Message, "Database Connection Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Config.ini text is used only if it is longer than 5 characters, and the trimmed file
            // text is taken as the path. The Jet 4.0 provider runs only in 32-bit processes.
            return @"Provider=Microsoft.Jet.Oledb.4.0; Data Source=" + ( !string.IsNullOrEmpty(_DbPath) && (_DbPath.Length > 5) ? _DbPath : AppDomain.CurrentDomain.BaseDirectory + "metadata.mdb") + ";Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER";
        }

        /// <summary>
        /// Creates the database file that ConnectionString names when it does not exist: an empty
        /// Jet database through ADOX, then each line of metadata.sql beside the exe as one statement.
        /// </summary>
        public void CreateDatabaseIfMissing()
        {
            string connString = ConnectionString();
            try
            {
                // DataSource is parsed back out of the full string, so this check follows the path
                // from Config.ini as well.
                if (File.Exists(new OleDbConnectionStringBuilder(connString).DataSource))
                    return;
                dynamic catalog = Activator.CreateInstance(Type.GetTypeFromProgID("ADOX.Catalog"));
                // ADOX.Catalog is late-bound COM reached through dynamic. Create writes the empty
                // file and opens a connection, which is closed before OleDb reopens the file.
                catalog.Create(connString);
                catalog.ActiveConnection.Close();
                using (OleDbConnection SqlConn = new OleDbConnection(connString))
                {
                    SqlConn.Open();
                    // Each non-blank line is one statement, so a statement cannot span lines; a
                    // trailing semicolon is stripped before the line runs as its own command.
                    foreach (string statement in File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + "metadata.sql"))
                        if (statement.Trim().Length > 0)
                            new OleDbCommand(statement.Trim().TrimEnd(';'), SqlConn).ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // A failure partway leaves the new file in place, and the next call returns early
                // because the file exists.
                MessageBox.Show(ex.Message, "Database Creation Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Returns true only if Open succeeds; any exception, such as a missing file or an
        /// unavailable provider, gives false.
        /// </summary>
        public Boolean CheckServerConn()
        {
            try
            {
                using (OleDbConnection SqlConn = new OleDbConnection())
                {
                    SqlConn.ConnectionString = ConnectionString();
                    if (SqlConn.State != System.Data.ConnectionState.Open)
                        SqlConn.Open();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns an empty table if anything fails.
        /// </summary>
        public DataTable BindGrid()
        {
            DataTable DT = new DataTable();
            try
            {
                using (OleDbConnection SqlConn = new OleDbConnection())
                using (OleDbCommand cmd = new OleDbCommand())
                {
                    SqlConn.ConnectionString = ConnectionString();
                    if (SqlConn.State != System.Data.ConnectionState.Open)
                        SqlConn.Open();
                    cmd.Connection = SqlConn;
                    cmd.CommandText = "SELECT * FROM dbo_Pos_Employees";
                    OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                    da.Fill(DT);
                }
            }
            catch (Exception)
            {

            }
            return DT;
        }
    }
}
