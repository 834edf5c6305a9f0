/*
 * Reads and writes rows of the Manufacturers table through OleDb and turns them into Manufacturer
 * objects for display. Insert, Update and Delete build parameterized commands and hand them to
 * SqlQueries.SqlCommandExec, returning its bool result. AllManufacturers reads one page of rows
 * with the command from GetOneSelectCommand. That method first calls GetTotalNumberOfManufacturers
 * with the same search text, so the count query and the page query must filter alike. Each read
 * opens and disposes its own connection from DbConn, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Data.OleDb;
using System.Data;

namespace POS.Model
{
    /// <summary>
    /// Values are kept as the text read from the row, except _Status, which holds a display label
    /// instead of the stored code.
    /// </summary>
    public class Manufacturer
    {
        public string ID { get; set; } = null;
        public bool IsSelected { get; set; } = false;
        public string FullName { get; set; } = null;
        public string _Status { get; set; } = null;
        public string _Date { get; set; } = null;
        public string _Time { get; set; } = null;
        public string _Year { get; set; } = null;
    }
    public class ManufacturersM
    {
        /// <summary>
        /// OleDb binds parameters by position, not by name, so the AddRange order must follow the
        /// placeholder order in the VALUES list. Date, Time and Year are stored as the caller's
        /// strings, without reformatting.
        /// </summary>
        public bool Insert(string fullName, string Status, string Date, string Time, string Year)
        {
            OleDbCommand objCmd = new OleDbCommand();
            objCmd.CommandText =
                "INSERT INTO Manufacturers ([M_fullName],[M_Status], [Date], [Time], [Year]) VALUES(@fullName, @Status, @Date, @Time, @Year)"
                ;
            objCmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@fullName", fullName), new OleDbParameter("@Status", Status), new OleDbParameter("@Date", Date), new OleDbParameter("@Time", Time), new OleDbParameter("@Year", Year) });
            return new SqlQueries().SqlCommandExec(objCmd);
        }

        /// <summary>
        /// Only name and status change; Date, Time and Year keep the values written by Insert. The
        /// id goes last because it fills the last placeholder, in the where clause.
        /// </summary>
        public bool Update(int id, string fullName, string Status)
        {
            OleDbCommand objCmd = new OleDbCommand();
            objCmd.CommandText =
                "update Manufacturers set Manufacturers.M_fullName = @fullName,Manufacturers.M_Status = @Status where Manufacturers.m_id = @Id";
            objCmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@fullName", fullName), new OleDbParameter("@Status", Status), new OleDbParameter("@Id", id) });
            return new SqlQueries().SqlCommandExec(objCmd);
        }

        /// <summary>
        /// Removes the row whose m_id equals Id; the single parameter fills the single placeholder
        /// by position.
        /// </summary>
        public bool Delete(int Id)
        {
            OleDbCommand objCmd = new OleDbCommand();
            objCmd.CommandText =
                "delete from Manufacturers where Manufacturers.m_id = @tId "
                ;
            objCmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@Id", Id) });
            return new SqlQueries().SqlCommandExec(objCmd);
        }

        /// <summary>
        /// Returns one page of rows in ascending m_id order, or an empty list when there are none.
        /// CurrentPage counts from 1: page 1 with RecordsToLoad 10 covers the first 10 ids.
        /// </summary>
        public List<Manufacturer> AllManufacturers(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            List<Manufacturer> records = new List<Manufacturer>();
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand cmd = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters))
                {
                    cmd.Connection = conn;
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    using (OleDbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // SELECT * over the join returns m_id from both bar and t, so the id
                            // is read by its qualified name t.m_id. A stored status of "1" shows
                            // as inactive; any other value, including an empty one, shows as
                            // active.
                            records.Add(new Manufacturer
                            {
                                ID = reader["t.m_id"].ToString(),
                                FullName = reader["M_fullName"].ToString(),
                                _Status = reader["m_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                                _Date = reader["Date"].ToString(),
                                _Time = reader["Time"].ToString(),
                                _Year = reader["Year"].ToString(),
                                IsSelected =false
                            });
                        }
                    }
                }
            }

            return records;
        }

        /// <summary>
        /// Builds a three-level TOP query. The inner TOP takes the first CurrentPage*RecordsToLoad
        /// ids ascending, the middle TOP keeps the last take of them by sorting descending, and the
        /// outer join fetches the full rows in ascending order again. For 23 rows, page 3 of 10:
        /// remaining = 23 - 20 = 3, so take = 3, and ids 21 to 23 come back.
        /// </summary>
        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            OleDbCommand cmd = new OleDbCommand();
            // The middle TOP takes only the rows left for this page, so a short last page holds no earlier rows.
            int remaining = (int)GetTotalNumberOfManufacturers(SearchParameters) - (CurrentPage - 1) * RecordsToLoad;
            // When remaining is zero or negative, as on a page past the end, take stays
            // RecordsToLoad; the inner TOP then yields every row and the middle TOP returns the
            // last RecordsToLoad of them.
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;
            // Null and empty search text both take the unfiltered branch.
            if (String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " + take.ToString() + " m_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad).ToString() + " m_id FROM Manufacturers "
                    + "  ORDER BY m_id ASC ) AS foo ORDER BY m_id DESC ) AS bar INNER JOIN Manufacturers AS t ON bar.m_id = t.m_id ORDER BY bar.m_id;";
            }
            else
            {
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " + take.ToString() + " m_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad).ToString() + " m_id FROM Manufacturers"
                    + " where M_fullName like @fullName or "
                    + " Date like @Date or Time like @Time or Year like @Year "
                    + " ORDER BY m_id ASC ) AS foo ORDER BY m_id DESC )  AS bar INNER JOIN Manufacturers AS t ON bar.m_id = t.m_id ORDER BY bar.m_id;";
                // The term is wrapped in % on both sides so LIKE matches it anywhere in the name,
                // date, time or year text. The four parameters follow the placeholder order
                // because binding is by position.
                cmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@fullName", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Date", "%" + SearchParameters + "%"), 
                    new OleDbParameter("@Time", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Year", "%" + SearchParameters + "%"),
                });
            }

            return cmd;
        }

        /// <summary>
        /// Counts the rows the page query will filter, using the same where clause as
        /// GetOneSelectCommand. A change to one filter must be made in both, or take is worked out
        /// from a different total.
        /// </summary>
        public double GetTotalNumberOfManufacturers(string SearchParameters)
        {
            double recordCount = 0;

            OleDbCommand objCmd = new OleDbCommand();
            if (String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                objCmd.CommandText = "SELECT COUNT(*) FROM Manufacturers ";
            }
            else
            {
                objCmd.CommandText = " SELECT COUNT(*) FROM Manufacturers" +
                    " where M_fullName like @fullName or " +
                    " Date like @Date or Time like @Time or Year like @Year "
                    ;
                objCmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@fullName", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Date", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Time", "%" + SearchParameters + "%"),

                    new OleDbParameter("@Year", "%" + SearchParameters + "%"),});
            }
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand cmd = objCmd)
                {
                    cmd.Connection = conn;
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    // The COUNT(*) result comes back boxed; it is unboxed as int and widened to
                    // the double the method returns.
                    recordCount = (int)cmd.ExecuteScalar();
                }
            }
            return recordCount;
        }

        /// <summary>
        /// Returns null when no row has this id, otherwise the first row read. Because id is an
        /// int, the concatenated text holds only its digits.
        /// </summary>
        public Manufacturer SelectSingleManufacturer(int id)
        {
            Manufacturer record = null;

            OleDbCommand objCmd = new OleDbCommand();
            objCmd.CommandText = "select * from Manufacturers where [m_id] = " + id.ToString();

            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand cmd = objCmd)
                {
                    cmd.Connection = conn;
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }

                    using (OleDbDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            reader.Read();
                            record = new Manufacturer
                            {
                                ID = reader["m_id"].ToString(),
                                FullName = reader["M_fullName"].ToString(),
                                _Status = reader["m_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                                _Date = reader["Date"].ToString(),
                                _Time = reader["Time"].ToString(),
                                _Year = reader["Year"].ToString(),
                                IsSelected = false
                            };
                        }
                    }
                }
            }
            return record;
        }

    }
}
