/*
 * Runs one prepared non-query OleDbCommand on a new connection. SettingsM and ShiftsM send their
 * inserts, updates and deletes through it.
 */
using System.Data.OleDb;

namespace POS.Model
{
    public class SqlQueries
    {
        public bool SqlCommandExec(OleDbCommand cmd)
        {
            int result = 0;
            using (OleDbConnection oCon = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand oCmd = cmd)
                {
                    oCmd.Connection = oCon;
                    if (oCon.State != System.Data.ConnectionState.Open)
                    {
                        oCon.Open();
                    }

                    result = oCmd.ExecuteNonQuery();
                    oCmd.Dispose();
                }
                oCon.Close();
                oCon.Dispose();
            }

            // Zero affected rows, as from an update that matches nothing, gives false.
            return result > 0;
        }
    }
}
