/*
 * Manages the Tables table, which holds named tables with a status flag and the date parts of
 * their creation. TablesM builds one OleDb command per operation. Inserts, updates and deletes are
 * passed to SqlQueries().SqlCommandExec. Reads open their own DbConn connection. Paged listing
 * first counts the matching rows with GetTotalNumberOfRecords so that GetOneSelectCommand can trim
 * the last page, and then AllRecords runs the nested TOP query and maps each row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace POS.Model
{
    /// <summary>
    /// One Tables row for display. _Status holds a label rather than the stored flag, and
    /// IsSelected starts out false.
    /// </summary>
    public class Table
    {
        public string ID { get; set; }
        public bool IsSelected { get; set; }
        public string FullName { get; set; }
        public string _Status { get; set; }
        public string _Date { get; set; }
        public string _Time { get; set; }
        public string _Year { get; set; }
    }
    /// <summary>
    /// Declared without an access modifier, so it is internal to this assembly.
    /// </summary>
    class TablesM
    {
        #region CREATE OPERATION
        /// <summary>
        /// OleDb binds parameters by position, so the AddRange order must match the VALUES list.
        /// </summary>
        public bool Insert(string fullName, string Status, string Date, string Time, string Year)
        {
            OleDbCommand mySqlCommand = new OleDbCommand();
            // Insert Statement:
            mySqlCommand.CommandText = "INSERT INTO Tables ([t_fullName],[t_Status], [Date], [Time], [Year]) VALUES(@fullName, @Status, @Date, @Time, @Year)";

            mySqlCommand.Parameters.AddRange(new[] {
                new OleDbParameter("@fullName", fullName),
                new OleDbParameter("@Status", Status),
                new OleDbParameter("@Date",Date),
                new OleDbParameter("@Time",Time),
                new OleDbParameter("@Year",Year)
            });
            return new SqlQueries().SqlCommandExec(mySqlCommand);
        }
        #endregion
        #region UPDATE OPERATION
        /// <summary>
        /// Changes only the name and the status of the row that matches t_id. The date parts stay
        /// as inserted.
        /// </summary>
        public bool Update(int id, string fullName, string Status)
        {
            OleDbCommand mySqlCommand = new OleDbCommand();
            // Update Statement:
            mySqlCommand.CommandText = "update Tables set Tables.t_fullName = @fullName, Tables.t_Status = @Status where Tables.t_id = @Id";

            mySqlCommand.Parameters.AddRange(new[] {
                new OleDbParameter("@fullName", fullName),
                new OleDbParameter("@Status", Status),
                new OleDbParameter("@Id", id)
            });
            return new SqlQueries().SqlCommandExec(mySqlCommand);
        }
        #endregion
        #region DELETE OPERATION
        /// <summary>
        /// Deletes the single row whose t_id matches.
        /// </summary>
        public bool Delete(int Id)
        {
            OleDbCommand mySqlCommand = new OleDbCommand();
            // Delete Statement:
            mySqlCommand.CommandText = "delete from Tables where Tables.t_id = @Id ";

            mySqlCommand.Parameters.AddRange(new[] {
                new OleDbParameter("@Id", Id)
            });
            return new SqlQueries().SqlCommandExec(mySqlCommand);
        }
        #endregion
        #region READ OPERATION
        /// <summary>
        /// Returns one 1-based page of tables in ascending t_id order. Building the command first
        /// runs a COUNT query on its own connection.
        /// </summary>
        public List<Table> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            List<Table> tempRecord = new List<Table>();
            using (OleDbConnection mySqlConnection = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand mySqlCommand = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters))
                {
                    mySqlCommand.Connection = mySqlConnection;
                    if (mySqlConnection.State != ConnectionState.Open)
                    {
                        mySqlConnection.Open();
                    }
                    using (OleDbDataReader oleDbDataReader = mySqlCommand.ExecuteReader())
                    {
                        while (oleDbDataReader.Read())
                        {
                            // After the join, t_id exists in both bar and t, so it is read by the
                            // qualified name "t.t_id". A stored status of "1" shows as "Inactive /
                            // Disable", and any other value shows as "Active / Enable".
                            tempRecord.Add(new Table()
                            {
                                ID = oleDbDataReader["t.t_id"].ToString(),
                                FullName = oleDbDataReader["t_fullName"].ToString(),
                                _Status = oleDbDataReader["t_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                                _Date = oleDbDataReader["Date"].ToString(),
                                _Time = oleDbDataReader["Time"].ToString(),
                                _Year = oleDbDataReader["Year"].ToString(),
                                IsSelected = false
                            });
                        }
                    }
                }
            }
            return tempRecord;
        }
        /// <summary>
        /// The inner TOP takes every row up to the end of the page in ascending order. The middle
        /// TOP take, ordered descending, keeps that page's rows. The outer join, ordered ascending,
        /// restores display order and brings in all columns.
        /// </summary>
        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            OleDbCommand mySqlCommand = new OleDbCommand();
            // For example, 12 matching rows with page 2 and 10 per page give 12 - 10 = 2 rows
            // remaining.
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters) - (CurrentPage - 1) * RecordsToLoad;
            // With 2 remaining, take is 2, so the descending step keeps only rows 11 and 12
            // instead of rows 3 to 12. When remaining is zero or negative, take stays at
            // RecordsToLoad.
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;
            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                mySqlCommand.CommandText = "SELECT * FROM ( SELECT TOP " + take.ToString() + " t_id FROM ( SELECT TOP " +
                 (CurrentPage * RecordsToLoad).ToString() +
                 " t_id FROM Tables   ORDER BY t_id ASC ) AS foo ORDER BY t_id DESC ) AS bar INNER JOIN Tables AS t ON bar.t_id = t.t_id ORDER BY bar.t_id;";
            }
            else
            {
                // The search text is matched as a contains-pattern against the name and the three
                // date parts.
                mySqlCommand.CommandText = "SELECT * FROM ( SELECT TOP " + take.ToString() + " t_id FROM ( SELECT TOP " +
                 (CurrentPage * RecordsToLoad).ToString() +
                 " t_id FROM Tables where t_fullName like @fullName or  Date like @Date or Time like @Time or Year like @Year  ORDER BY t_id ASC ) AS foo ORDER BY t_id DESC )  AS bar INNER JOIN Tables AS t ON bar.t_id = t.t_id ORDER BY bar.t_id;";
                // The four parameters must follow the placeholder order, because OleDb binds them
                // by position.
                mySqlCommand.Parameters.AddRange(new[] {
                    new OleDbParameter("@fullName","%"+ SearchParameters+"%"),
                    new OleDbParameter("@Date","%"+ SearchParameters+"%") ,
                    new OleDbParameter("@Time","%"+ SearchParameters+"%") ,
                    new OleDbParameter("@Year","%"+ SearchParameters+"%")
                });
            }
            return mySqlCommand;
        }
        #endregion

        #region GET NUMBER OF RECORDS

        /// <summary>
        /// Counts rows with the same filter as the page query, so the page trimming in
        /// GetOneSelectCommand matches the rows that are returned.
        /// </summary>
        public double GetTotalNumberOfRecords(string SearchParameters)
        {
            double TotalNumberOfRecords = 0;
            OleDbCommand mySqlCommand = new OleDbCommand();
            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                mySqlCommand.CommandText = "SELECT COUNT(*) FROM Tables ";
            }
            else
            {
                mySqlCommand.CommandText = " SELECT COUNT(*) FROM Tables" +
                " where t_fullName like @fullName" +
                " or  Date like @Date or Time like @Time or Year like @Year ";
                mySqlCommand.Parameters.AddRange(new[] {
                    new OleDbParameter("@fullName","%"+ SearchParameters+"%"),
                    new OleDbParameter("@Date","%"+ SearchParameters+"%") ,
                    new OleDbParameter("@Time","%"+ SearchParameters+"%") ,
                    new OleDbParameter("@Year","%"+ SearchParameters+"%")
                });
            }

            using (OleDbConnection mySqlConnection = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand mySqlCommmand = mySqlCommand)
                {
                    mySqlCommmand.Connection = mySqlConnection;
                    if (mySqlConnection.State != ConnectionState.Open)
                    {
                        mySqlConnection.Open();
                    }
                    // The scalar is unboxed as int, so COUNT(*) must come back as an Int32.
                    TotalNumberOfRecords = (int)mySqlCommmand.ExecuteScalar();
                }
            }
            return TotalNumberOfRecords;
        }
        #endregion

        /// <summary>
        /// Returns null when no row matches. There is no join here, so the id is read from the
        /// plain t_id column.
        /// </summary>
        public Table SelectSingleRecord(int id)
        {
            Table tempRecord = null;
            OleDbCommand mySqlCommand = new OleDbCommand();
            mySqlCommand.CommandText = "select * from Tables where [t_id] = " + id.ToString();
            using (OleDbConnection mySqlConnection = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand mySqlCommmand = mySqlCommand)
                {
                    mySqlCommmand.Connection = mySqlConnection;
                    if (mySqlConnection.State != ConnectionState.Open)
                    {
                        mySqlConnection.Open();
                    }
                    using (OleDbDataReader oleDbDataReader = mySqlCommmand.ExecuteReader())
                    {
                        if (oleDbDataReader.HasRows)
                        {
                            oleDbDataReader.Read();
                            tempRecord = new Table()
                            {
                                ID = oleDbDataReader["t_id"].ToString(),
                                FullName = oleDbDataReader["t_fullName"].ToString(),
                                _Status = oleDbDataReader["t_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                                _Date = oleDbDataReader["Date"].ToString(),
                                _Time = oleDbDataReader["Time"].ToString(),
                                _Year = oleDbDataReader["Year"].ToString(),
                                IsSelected = false
                            };
                        }
                    }
                }
            }
            return tempRecord;
        }
    }
}
