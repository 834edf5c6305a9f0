using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace POS.Model
{
    public class UnitsM
    {
        /// <summary>
        /// OleDb fills placeholders by position, so this array must follow the VALUES list exactly.
        /// </summary>
        public bool Insert(string fullName, string shortName, string Status, string Date, string Time, string Year)
        {
            //Declare and instantiate a new command.
            OleDbCommand cmd = new OleDbCommand();
            //The query that inserts records.
            cmd.CommandText = "INSERT INTO Units ([U_fullName], [U_shortName], [u_Status], [Date], [Time], [Year]) VALUES(@fullName, @shortName, @Status, @Date, @Time, @Year)";

            //Add parameters.
            cmd.Parameters.AddRange(new OleDbParameter[] {
                    new OleDbParameter("@fullName", fullName),
                    new OleDbParameter("@shortName", shortName),
                    new OleDbParameter("@Status", Status),
                    new OleDbParameter("@Date", Date),
                    new OleDbParameter("@Time", Time),
                    new OleDbParameter("@Year", Year)
                });

            //Call SqlCommandExec class.
            return new SqlQueries().SqlCommandExec(cmd);
        }

        public bool Update(int id, string fullName, string shortName, string Status)
        {
            //Declare and instantiate a new command.
            OleDbCommand cmd = new OleDbCommand();
            //The query that updates records.
            cmd.CommandText = "update Units set Units.U_fullName = @fullName, Units.U_shortName = @shortName, Units.u_Status = @Status where Units.u_id = @Id";

            //Add parameters.
            cmd.Parameters.AddRange(new OleDbParameter[] {
                    new OleDbParameter("@fullName", fullName),
                    new OleDbParameter("@shortName", shortName),
                    new OleDbParameter("@Status", Status),
                    new OleDbParameter("@Id", id)
                });

            //Call SqlCommandExec class.
            return new SqlQueries().SqlCommandExec(cmd);
        }

        /// <summary>
        /// OleDb binds by position, so this single parameter fills the single placeholder.
        /// </summary>
        public bool Delete(int Id)
        {
            //Declare and instantiate a new command.
            OleDbCommand cmd = new OleDbCommand();
            //The query that deletes records.
            cmd.CommandText = "delete from Units where Units.u_id = @Id ";

            //Add parameters.
            cmd.Parameters.AddRange(new OleDbParameter[] {
                    new OleDbParameter("@Id", Id)
                });

            //Call SqlCommandExec class.
            return new SqlQueries().SqlCommandExec(cmd);
        }

        //Get all records from Unit table.
        public List<Unit> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            //Create list to store Unit records.
            List<Unit> ListOfUnit = new List<Unit>();

            /* For people which uses the Numeric System to identify the placement of a number using the
             * positional value to identify location, "SQL techniques" works from row "zero" as the first row
             * or at bottom and not top (row 1).You start off with a number at the end and you search for it 
             * from bottom rows to top. The following query selects the top x records from the db and places it into
             * an array, then it flips the order so that it goes from 0 ( bottom row ) to the last row of the montly record
             */
            using (OleDbConnection oConn = new OleDbConnection(new DbConn().ConnectionString()))
            {
                // The helper returns an unconnected command; it is attached here and disposed when
                // the block ends.
                using (OleDbCommand cmd = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters))
                {
                    cmd.Connection = oConn;
                    if (oConn.State != System.Data.ConnectionState.Open)
                    {
                        oConn.Open();
                    }

                    using (OleDbDataReader idr = cmd.ExecuteReader())
                    {
                        // The join returns u_id from both bar and t, so the id is read by its
                        // qualified name. A stored status of "1" shows as inactive and any other
                        // value as active. With no rows the list comes back empty.
                        while (idr.Read())
                        {
                            //Add records. 
                            ListOfUnit.Add(new Unit
                            {
                                ID = idr["t.u_id"].ToString(),
                                FullName = idr["U_fullName"].ToString(),
                                ShortName = idr["U_shortName"].ToString(),
                                _Status = (idr["u_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable"),
                                _Date = idr["Date"].ToString(),
                                _Time = idr["Time"].ToString(),
                                _Year = idr["Year"].ToString(),
                                IsSelected = false
                            });

                        }
                    }
                }
            }
            return ListOfUnit;
        }

        //Get the specified select command.
        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            // CurrentPage counts from 1. The int values go straight into the query text, and
            // search text goes only through parameters.
            OleDbCommand cmd = new OleDbCommand();

            /* For people which uses the Numeric System to identify the placement of a number using the
             * positional value to identify location, "SQL techniques" works from row "zero" as the first row
             * or at bottom and not top (row 1).You start off with a number at the end and you search for it 
             * from bottom rows to top. The following query selects the top x records from the db and places it into
             * an array, then it flips the order so that it goes from 0 ( bottom row ) to the last row of the montly record
             */
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters) - (CurrentPage - 1) * RecordsToLoad;
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;
            if (String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                // Takes the first CurrentPage*RecordsToLoad ids ascending, keeps the highest
                // RecordsToLoad of them (only the remaining rows on a short last page), then joins
                // back for full rows in ascending order.
                // Example: page 2 at 20 per page takes ranks 1–40, then keeps 21–40. Units have no
                // status filter.
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " +
                                      take +
                                      " u_id FROM ( SELECT TOP " +
                                      CurrentPage * RecordsToLoad +
                                      " u_id FROM Units   ORDER BY u_id ASC ) AS foo ORDER BY u_id DESC ) AS bar INNER JOIN Units AS t ON bar.u_id = t.u_id ORDER BY bar.u_id;";
            }
            else
            {
                // Uses the same paging, limited to rows where any listed column contains the
                // search text.
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " +
                                      take +
                                      " u_id FROM ( SELECT TOP " +
                                      CurrentPage * RecordsToLoad +
                                      " u_id FROM Units where U_fullName like @fullName or " +
                                      " U_shortName like @shortName or " +
                                      " Date like @Date or Time like @Time or Year like @Year " +
                                      " ORDER BY u_id ASC ) AS foo ORDER BY u_id DESC ) " +
                                      " AS bar INNER JOIN Units AS t ON bar.u_id = t.u_id ORDER BY bar.u_id;";
                // Parameter order must follow placeholder order. The % around the text matches
                // anywhere, and a % or _ typed by the user also acts as a wildcard.
                cmd.Parameters.AddRange(new OleDbParameter[] {
                    new OleDbParameter("@fullName", '%' + SearchParameters + '%'),
                    new OleDbParameter("@shortName", '%' + SearchParameters + '%'),
                    new OleDbParameter("@Date", '%' + SearchParameters + '%'),
                    new OleDbParameter("@Time", '%' + SearchParameters + '%'),
                    new OleDbParameter("@Year", '%' + SearchParameters + '%')
                });
            }

            return cmd;
        }

        //Get the total number of Units.
        public double GetTotalNumberOfRecords(string SearchParameters)
        {
            //Declare and instantiate a new variable.
            double nOfRecords = 0;

            //Declare and instantiate a new command.
            OleDbCommand cmd = new OleDbCommand();

            // The filters here must match GetOneSelectCommand, so the count agrees with the pages
            // listed.
            if (String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                cmd.CommandText = "SELECT COUNT(*) FROM Units ";
            }
            else
            {
                cmd.CommandText = " SELECT COUNT(*) FROM Units where U_fullName like @fullName or " +
                                 " U_shortName like @shortName or " +
                                 " Date like @Date or Time like @Time or Year like @Year ";
                cmd.Parameters.AddRange(new OleDbParameter[] {
                    new OleDbParameter("@fullName", '%' + SearchParameters + '%'),
                    new OleDbParameter("@shortName", '%' + SearchParameters + '%'),
                    new OleDbParameter("@Date", '%' + SearchParameters + '%'),
                    new OleDbParameter("@Time", '%' + SearchParameters + '%'),
                    new OleDbParameter("@Year", '%' + SearchParameters + '%')
                });
            }

            using (OleDbConnection oConn = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand oCmd = cmd)
                {
                    oCmd.Connection = oConn;
                    if (oConn.State != System.Data.ConnectionState.Open)
                    {
                        oConn.Open();
                    }
                    // The cast assumes COUNT(*) comes back as a 32-bit integer. Any other boxed
                    // type throws InvalidCastException.
                    nOfRecords = (int)oCmd.ExecuteScalar();
                }
            }
            return nOfRecords;
        }

        //Get a single Unit.
        public Unit SelectSingleRecord(int id, string unitName)
        {
            //Declare and instantiate a new Unit.
            Unit OneUnit = null;

            //Declare and instantiate a new command.
            OleDbCommand cmd = new OleDbCommand();
            // A positive id looks up by id. Zero or less looks up by exact full name instead. TOP
            // 1 has no ORDER BY, so which of several same-named rows comes back is not fixed.
            cmd.CommandText = "select top 1 * from Units where "+(id > 0 ? "[u_id] = " + id: "[U_fullName] = @unitName");
            if (id <= 0)
            {
                // A null name becomes an empty string, so the placeholder always receives a value.
                cmd.Parameters.Add(new OleDbParameter("@unitName", unitName ?? ""));
            }

            //Create new connection.
            using (OleDbConnection oConn = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand oCmd = cmd)
                {
                    oCmd.Connection = oConn;
                    if (oConn.State != System.Data.ConnectionState.Open)
                    {
                        oConn.Open();
                    }

                    using (OleDbDataReader idr = oCmd.ExecuteReader())
                    {
                        // When no row matches, the method returns null.
                        if (idr.HasRows)
                        {
                            //Read the rows.
                            idr.Read();

                            //Add Unit to record.
                            OneUnit = new Unit
                            {
                                ID = idr["u_id"].ToString(),
                                FullName = idr["U_fullName"].ToString(),
                                ShortName = idr["U_shortName"].ToString(),
                                _Status = (idr["u_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable"),
                                _Date = idr["Date"].ToString(),
                                _Time = idr["Time"].ToString(),
                                _Year = idr["Year"].ToString(),
                                IsSelected = false
                            };
                        }
                    }
                }
            }
            return OneUnit;
        }
    }
}
