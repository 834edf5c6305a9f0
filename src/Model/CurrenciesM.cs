/*
 * Reads and writes the Currencies table through OleDb: add, edit, delete, paged listing with
 * optional search, and single-row lookup. Writes build a parameterised command and hand it to
 * SqlQueries.SqlCommandExec, while reads open their own connection from DbConn.ConnectionString.
 * AllRecords calls GetOneSelectCommand, which first runs GetTotalNumberOfRecords with the same
 * search text so that the last page asks only for the rows left. Status is stored as text: "1" is
 * shown as inactive and any other value as active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;

namespace POS.Model
{
    public class CurrenciesM
    {
        public bool Insert(String fullName, String CurrencySign, String Status, String Date, String Time, String Year)
        {
            OleDbCommand sqlCmd = new OleDbCommand();
            // OleDb binds parameters by position, not by name, so the AddRange order must match
            // the order of the placeholders in the SQL.
            sqlCmd.CommandText = "INSERT INTO Currencies ([C_fullName], [C_Sign], [c_Status], [Date], [Time], [Year]) VALUES(@fullName, @CurrencySign, @Status, @Date, @Time, @Year)";
            sqlCmd.Parameters.AddRange(new OleDbParameter[]{ 
                      // Param List
                      new OleDbParameter("@fullName", fullName), 
                      new OleDbParameter("@CurrencySign", CurrencySign), 
                      new OleDbParameter("@Status", Status), 
                      new OleDbParameter("@Date", Date),
                      new OleDbParameter("@Time", Time), 
                      new OleDbParameter("@Year", Year)

                  });
            SqlQueries sqlMgr = new SqlQueries();
            return sqlMgr.SqlCommandExec(sqlCmd);
        }

        public bool Update(int id, String fullName, String CurrencySign, String Status)
        {
            OleDbCommand sqlCmd = new OleDbCommand();
            // Positional binding applies here too, so @Id stays last to match the WHERE clause.
            sqlCmd.CommandText = @"update Currencies set Currencies.C_fullName = @fullName, Currencies.C_Sign = @CurrencySign, Currencies.c_Status = @Status where Currencies.c_id = @Id";
            sqlCmd.Parameters.AddRange(new OleDbParameter[]{ 
                      // Param List
                      new OleDbParameter("@fullName", fullName), 
                      new OleDbParameter("@CurrencySign", CurrencySign), 
                      new OleDbParameter("@Status", Status), 
                      new OleDbParameter("@Id", id)
                  });
            SqlQueries sqlMgr = new SqlQueries();
            return sqlMgr.SqlCommandExec(sqlCmd);
        }

        public bool Delete(int Id)
        {
            OleDbCommand sqlCmd = new OleDbCommand();
            sqlCmd.CommandText = @"delete from Currencies where Currencies.c_id = @Id ";
            sqlCmd.Parameters.AddRange(new OleDbParameter[]{ 
                      // Param List
                      new OleDbParameter("@Id", Id)
                  });
            SqlQueries sqlMgr = new SqlQueries();
            return sqlMgr.SqlCommandExec(sqlCmd);
        }

        /// <summary>
        /// CurrentPage is 1-based and RecordsToLoad is the page size. Each call runs two queries:
        /// the count inside GetOneSelectCommand, then the page select.
        /// </summary>
        public List<Currency> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {

            List<Currency> allRecords = new List<Currency>(); ;
            DbConn conn = new DbConn();
            using (var sqlConn = new OleDbConnection(conn.ConnectionString()))
            using (var sqlCmd = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters))
            {
                sqlCmd.Connection = sqlConn;
                if (sqlConn.State != System.Data.ConnectionState.Open)
                    sqlConn.Open();
                using (OleDbDataReader sqlReader = sqlCmd.ExecuteReader())
                {
                    while (sqlReader.Read())
                    {
                        allRecords.Add(new Currency
                        {
                            ID = sqlReader["t.c_id"].ToString(),
                            FullName = sqlReader["C_fullName"].ToString(),
                            CurrencySign = sqlReader["C_sign"].ToString(),
                            _Status = (sqlReader["c_Status"].ToString().Equals("1")) ? "Inactive / Disable" : "Active / Enable",
                            _Date = sqlReader["Date"].ToString(),
                            _Time = sqlReader["Time"].ToString(),
                            _Year = sqlReader["Year"].ToString(),
                            IsSelected = false
                        });
                    }
                }
            }

            return allRecords;
        }

        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, String SearchParameters)
        {
            OleDbCommand sqlCmd = new OleDbCommand();
            // remaining counts the rows from the start of this page to the end. When it is below a
            // full page, take shrinks to it, so the descending slice does not reach back into the
            // previous page. With 25 rows, page 2 and size 10, remaining is 15 and take stays 10.
            // When remaining is 0 or less, take stays RecordsToLoad.
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters) - (CurrentPage - 1) * RecordsToLoad;
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;
            if (String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                // Example: page 3 with 10 per page takes TOP 30 ids, keeps the highest 10, then
                // joins back and sorts ascending. With 25 rows in total, page 3 keeps only the
                // highest 5, ids 21 to 25 in position order.
                sqlCmd.CommandText = @"SELECT * FROM ( SELECT TOP " + take + " c_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad) + " c_id FROM Currencies " +
                      "  ORDER BY c_id ASC ) AS foo ORDER BY c_id DESC ) AS bar INNER JOIN Currencies AS t ON bar.c_id = t.c_id "
                      + "ORDER BY bar.c_id;";
            }
            else
            {
                // Page sizes are written into the SQL text as integers, while the search text is
                // bound through parameters.
                sqlCmd.CommandText = @"SELECT * FROM ( SELECT TOP " + take + " c_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad)
                    + " c_id FROM Currencies where C_fullName like @fullName or  C_Sign like @CurrencySign or  Date like @Date or Time like @Time or Year like @Year " +
                      " ORDER BY c_id ASC ) AS foo ORDER BY c_id DESC )  AS bar INNER JOIN Currencies AS t ON bar.c_id = t.c_id "
                      + "ORDER BY bar.c_id;";
                // The same term, wrapped in %, fills each of the five LIKE placeholders in order,
                // so searching Rs matches any name, sign, date, time or year that contains Rs.
                sqlCmd.Parameters.AddRange(new OleDbParameter[]{ 
                      // Param List
                      new OleDbParameter("@fullName", "%" + SearchParameters + "%"), 
                      new OleDbParameter("@CurrencySign", "%" + SearchParameters + "%"), 
                      new OleDbParameter("@Date", "%" + SearchParameters + "%"),
                      new OleDbParameter("@Time", "%" + SearchParameters + "%"),
                      new OleDbParameter("@Year", "%" + SearchParameters + "%")
                  });
            }
            return sqlCmd;
        }

        /// <summary>
        /// Applies the same filter as the page query, so the page arithmetic in GetOneSelectCommand
        /// agrees with the rows it selects.
        /// </summary>
        public double GetTotalNumberOfRecords(String SearchParameters)
        {
            double recordCount = 0;
            OleDbCommand sqlCmd = new OleDbCommand();
            if (String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                sqlCmd.CommandText = @"SELECT COUNT(*) FROM Currencies ";
            }
            else
            {
                sqlCmd.CommandText = @" SELECT COUNT(*) FROM Currencies where C_fullName like @fullName or C_Sign like @CurrencySign or  Date like @Date or Time like @Time or Year like @Year ";
                sqlCmd.Parameters.AddRange(new OleDbParameter[]{ 
                      new OleDbParameter("@fullName", "%" + SearchParameters + "%"), 
                      new OleDbParameter("@CurrencySign", "%" + SearchParameters + "%"), 
                      new OleDbParameter("@Date", "%" + SearchParameters + "%"),
                      new OleDbParameter("@Time", "%" + SearchParameters + "%"),
                      new OleDbParameter("@Year", "%" + SearchParameters + "%")
                  });
            }
            DbConn conn = new DbConn();
            using (var sqlConn = new OleDbConnection(conn.ConnectionString()))
            using (var sqlCommand = sqlCmd)
            {
                sqlCommand.Connection = sqlConn;
                if (sqlConn.State != System.Data.ConnectionState.Open)
                    sqlConn.Open();
                // The cast unboxes the scalar as Int32 before it widens to double; any other boxed
                // type would throw InvalidCastException.
                recordCount = (Int32)sqlCommand.ExecuteScalar();
            }
            return recordCount;
        }

        /// <summary>
        /// Returns null when no row has this c_id; only the first matching row is read.
        /// </summary>
        public Currency SelectSingleRecord(int id)
        {
            Currency currencyObj = null;
            OleDbCommand sqlCmd = new OleDbCommand();
            sqlCmd.CommandText = @"select * from Currencies where [c_id] = " + id;
            DbConn conn = new DbConn();
            using (var sqlConn = new OleDbConnection(conn.ConnectionString()))
            using (var sqlCommand = sqlCmd)
            {
                sqlCommand.Connection = sqlConn;
                if (sqlConn.State != System.Data.ConnectionState.Open)
                    sqlConn.Open();
                using (OleDbDataReader sqlReader = sqlCommand.ExecuteReader())
                {
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        currencyObj = new Currency
                        {
                            ID = sqlReader["c_id"].ToString(),
                            FullName = sqlReader["C_fullName"].ToString(),
                            CurrencySign = sqlReader["C_Sign"].ToString(),
                            _Status = (sqlReader["c_Status"].ToString().Equals("1")) ? "Inactive / Disable" : "Active / Enable",
                            _Date = sqlReader["Date"].ToString(),
                            _Time = sqlReader["Time"].ToString(),
                            _Year = sqlReader["Year"].ToString(),
                            IsSelected = false
                        };
                    }
                }
            }
            return currencyObj;
        }

    }
}
