/*
 * Reads and writes rows of the OrderTypes table through OleDb and maps them into OrderType
 * objects. Insert, Update and Delete send parameterized commands to SqlQueries.SqlCommandExec.
 * AllRecords reads one page with a TOP query whose last-page size depends on
 * GetTotalNumberOfRecords. Both the page query and the count take an optional activeStatus that
 * adds a condition built by CommonUE.getRecordStatus for ot_Status.
 * CheckAnyDefaultOrderTypeAlreadyExist lets a caller see whether another row is already flagged as
 * the default.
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
    /// DefaultMethod holds "Yes" or "No" when filled by AllRecords, but the stored text when filled
    /// by SelectSingleRecord.
    /// </summary>
    public class OrderType
    {
        public string ID { get; set; } = null;
        public bool IsSelected { get; set; } = false;
        public string FullName { get; set; } = null;
        public string DefaultMethod { get; set; } = null;
        public string _Status { get; set; } = null;
        public int OrderTypesCount { get; set; } = 0;
        public string _Date { get; set; } = null;
        public string _Time { get; set; } = null;
        public string _Year { get; set; } = null;
    }
    public class OrderTypesM
    {
        public bool Insert(string fullName, string defaultOrderType, string Status, string Date, string Time, string Year)
        {
            OleDbCommand objCmd = new OleDbCommand();
            objCmd.CommandText =
                "INSERT INTO OrderTypes ([ot_FullName], [ot_defaultMethod], [ot_Status], [_Date], [_Time], [_Year]) VALUES(@fullName, @defaultPaymentMethod, @Status, @Date, @Time, @Year)"
                ;
            objCmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@fullName", fullName), new OleDbParameter("@defaultPaymentMethod", defaultOrderType), new OleDbParameter("@Status", Status), new OleDbParameter("@Date", Date), new OleDbParameter("@Time", Time), new OleDbParameter("@Year", Year) });
            return new SqlQueries().SqlCommandExec(objCmd);
        }

        /// <summary>
        /// Changes name, default flag and status; _Date, _Time and _Year keep their inserted
        /// values. The id is bound last to match the where-clause placeholder.
        /// </summary>
        public bool Update(int id, string fullName, string defaultOrderType, string Status)
        {
            OleDbCommand objCmd = new OleDbCommand();
            objCmd.CommandText =
                "update OrderTypes set OrderTypes.ot_FullName = @fullName, OrderTypes.ot_defaultMethod = @defaultPaymentMethod, OrderTypes.ot_Status = @Status where OrderTypes.ot_id = @Id";
            objCmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@fullName", fullName), new OleDbParameter("@defaultPaymentMethod", defaultOrderType), new OleDbParameter("@Status", Status), new OleDbParameter("@Id", id) });
            return new SqlQueries().SqlCommandExec(objCmd);
        }

        /// <summary>
        /// Removes the row whose ot_id equals Id.
        /// </summary>
        public bool Delete(int Id)
        {
            OleDbCommand objCmd = new OleDbCommand();
            objCmd.CommandText =
                "delete from OrderTypes where OrderTypes.ot_id = @Id "
                ;
            objCmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@Id", Id) });
            return new SqlQueries().SqlCommandExec(objCmd);
        }

        /// <summary>
        /// A null activeStatus lists rows of any status. A value limits rows to that status through
        /// the same condition the count uses, so the total and the page stay in step.
        /// </summary>
        public List<OrderType> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters, bool? activeStatus)
        {
            List<OrderType> records = new List<OrderType>();
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand cmd = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters, activeStatus))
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
                            // The join returns ot_id from both bar and t, so the id is read as
                            // t.ot_id. Only a stored default of "True" shows as "Yes"; anything
                            // else shows as "No". A status of "1" shows as inactive.
                            records.Add(new OrderType
                            {
                                ID = reader["t.ot_id"].ToString(),
                                FullName = reader["ot_FullName"].ToString(),
                                DefaultMethod = reader["ot_defaultMethod"].ToString().Equals("True") ? "Yes" : "No",
                                _Status = reader["ot_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                                _Date = reader["_Date"].ToString(),
                                _Time = reader["_Time"].ToString(),
                                _Year = reader["_Year"].ToString(),
                                IsSelected = false
                            });
                        }
                    }
                }
            }

            return records;
        }

        /// <summary>
        /// Uses three-level TOP paging: the inner TOP takes CurrentPage*RecordsToLoad filtered ids
        /// ascending, the middle TOP keeps the last take of them descending, and the outer join
        /// returns them ascending. With 7 matching rows, 5 per page, page 2: remaining = 7 - 5 = 2,
        /// take = 2, so only the 6th and 7th filtered rows come back.
        /// </summary>
        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters, bool? activeStatus)
        {
            OleDbCommand cmd = new OleDbCommand();
            // The count must use the same search text and activeStatus, so the total matches the
            // rows the inner TOP filters.
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters, activeStatus) - (CurrentPage - 1) * RecordsToLoad;
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;
            if (String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                // Without search text, the status condition, when given, is the only where clause;
                // with a null activeStatus the whole table is paged.
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " + take.ToString() + " ot_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad).ToString() + " ot_id FROM OrderTypes "
                    + (activeStatus.HasValue ? " where " + new CommonUE().getRecordStatus("ot_Status", activeStatus) : "")
                    + "  ORDER BY ot_id ASC ) AS foo ORDER BY ot_id DESC ) AS bar INNER JOIN OrderTypes AS t ON bar.ot_id = t.ot_id ORDER BY bar.ot_id;";
            }
            else
            {
                // In the search branch the status clause is joined to the four text matches with
                // AND.
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " + take.ToString() + " ot_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad).ToString() + " ot_id FROM OrderTypes"
                    + " where (ot_fullName like @fullName or "
                    + " _Date like @Date or _Time like @Time or _Year like @Year) "
                                        + (activeStatus.HasValue ? " and " + new CommonUE().getRecordStatus("ot_Status", activeStatus) : "")
                    + " ORDER BY ot_id ASC ) AS foo ORDER BY ot_id DESC )  AS bar INNER JOIN OrderTypes AS t ON bar.ot_id = t.ot_id ORDER BY bar.ot_id;";
                // Four copies of the term wrapped in %, in the order of the four LIKE
                // placeholders. No parameter is added for the status condition, which goes into
                // the SQL as text.
                cmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@fullName", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Date", "%" + SearchParameters + "%"), 
                    new OleDbParameter("@Time", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Year", "%" + SearchParameters + "%"),
                });
            }

            return cmd;
        }

        /// <summary>
        /// Mirrors the where clause of GetOneSelectCommand. The parentheses around the four LIKE
        /// tests make an added status condition apply to every match, not only to the last OR term.
        /// </summary>
        public double GetTotalNumberOfRecords(string SearchParameters, bool? activeStatus)
        {
            double recordCount = 0;

            OleDbCommand objCmd = new OleDbCommand();
            if (String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                objCmd.CommandText = "SELECT COUNT(*) FROM OrderTypes " + (activeStatus.HasValue ? " where " + new CommonUE().getRecordStatus("ot_Status", activeStatus) : "");
            }
            else
            {
                objCmd.CommandText = " SELECT COUNT(*) FROM OrderTypes" +
                    " where (ot_FullName like @fullName or " +
                    " _Date like @Date or _Time like @Time or _Year like @Year) " +
                    (activeStatus.HasValue ? " and " + new CommonUE().getRecordStatus("ot_Status", activeStatus) : "")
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
                    // The boxed COUNT(*) result is unboxed as int and widened to double.
                    recordCount = (int)cmd.ExecuteScalar();
                }
            }
            return recordCount;
        }

        /// <summary>
        /// Returns null when no row has this id. Unlike AllRecords, DefaultMethod keeps the stored
        /// text here, so a caller that compares it must use the stored form, not "Yes" or "No".
        /// </summary>
        public OrderType SelectSingleRecord(int id)
        {
            OrderType record = null;

            OleDbCommand objCmd = new OleDbCommand();
            objCmd.CommandText = "select * from OrderTypes where [ot_id] = " + id.ToString();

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
                            record = new OrderType
                            {
                                ID = reader["ot_id"].ToString(),
                                FullName = reader["ot_FullName"].ToString(),
                                DefaultMethod = reader["ot_defaultMethod"].ToString(),
                                _Status = reader["ot_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                                _Date = reader["_Date"].ToString(),
                                _Time = reader["_Time"].ToString(),
                                _Year = reader["_Year"].ToString(),
                                IsSelected = false
                            };
                        }
                    }
                }
            }
            return record;
        }

        /// <summary>
        /// Returns true when some row other than id has ot_defaultMethod equal to 'True'. Passing
        /// the id being edited leaves that row out, so re-saving the current default does not
        /// count. Passing an id that matches no row checks the whole table.
        /// </summary>
        public bool CheckAnyDefaultOrderTypeAlreadyExist(int id)
        {
            bool anyRecordAlreadyExist = false;

            OleDbCommand objCmd = new OleDbCommand();
            objCmd.CommandText = "select * from OrderTypes where Not ([ot_id] = @pmid) and [ot_defaultMethod] = 'True'";
            objCmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@pmid", id) });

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
                        // Only whether a row exists is tested; no row is read.
                        if (reader.HasRows)
                        {
                            anyRecordAlreadyExist = true;
                        }
                        else
                        {
                            anyRecordAlreadyExist = false;
                        }
                    }
                }
            }
            return anyRecordAlreadyExist;
        }

    }
}
