using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace POS.Model
{
    public class TaxesM
    {
        /// <summary>
        /// OleDb fills placeholders by position, not by name, so this array must follow the VALUES
        /// list exactly. Every value, including Percentage and the default flag, is sent as text.
        /// </summary>
        public bool Insert(string fullName, string taxLabel, string percenTage, string defaultTaxMethodInDynamicSelection, string Status, string Date, string Time, string Year)
        {
            //Declare and instantiate a new command.
            OleDbCommand cmd = new OleDbCommand();
            //The query that inserts records.
            cmd.CommandText = "INSERT INTO Taxes ([T_fullName], [T_label], [Percentage], [isDefaultInDynamicSelection], [t_Status], [Date], [Time], [Year]) " +
                "VALUES(@fullName, @taxLabel, @percenTage, @isDefaultInDynamicSelection, @Status, @Date, @Time, @Year)";

            //Add parameters.
            cmd.Parameters.AddRange(new OleDbParameter[] {
                    new OleDbParameter("@fullName", fullName),
                    new OleDbParameter("@taxLabel", taxLabel),
                    new OleDbParameter("@percenTage", percenTage),
                    new OleDbParameter("@isDefaultInDynamicSelection", defaultTaxMethodInDynamicSelection),
                    new OleDbParameter("@Status", Status),
                    new OleDbParameter("@Date", Date),
                    new OleDbParameter("@Time", Time),
                    new OleDbParameter("@Year", Year)
                });

            //Call SqlCommandExec class.
            return new SqlQueries().SqlCommandExec(cmd);
        }

        public bool Update(int id, string fullName, string taxLabel, string percenTage, string defaultTaxMethodInDynamicSelection, string Status)
        {
            //Declare and instantiate a new command.
            OleDbCommand cmd = new OleDbCommand();
            //The query that updates records.
            cmd.CommandText = "update Taxes set Taxes.T_fullName = @fullName, T_label = @taxLabel, Taxes.Percentage = @percenTage, Taxes.isDefaultInDynamicSelection = @isDefaultInDynamicSelection, " +
                "Taxes.t_Status = @Status where Taxes.t_id = @Id";

            //Add parameters.
            cmd.Parameters.AddRange(new OleDbParameter[] {
                    new OleDbParameter("@fullName", fullName),
                    new OleDbParameter("@taxLabel", taxLabel),
                    new OleDbParameter("@percenTage", percenTage),
                    new OleDbParameter("@isDefaultInDynamicSelection", defaultTaxMethodInDynamicSelection),
                    new OleDbParameter("@Status", Status),
                    new OleDbParameter("@Id", id)
                });

            //Call SqlCommandExec class.
            return new SqlQueries().SqlCommandExec(cmd);
        }

        /// <summary>
        /// OleDb binds by position, so this single parameter fills the single placeholder whatever
        /// name it carries.
        /// </summary>
        public bool Delete(int Id)
        {
            //Declare and instantiate a new command.
            OleDbCommand cmd = new OleDbCommand();
            //The query that deletes records.
            cmd.CommandText = "delete from Taxes where Taxes.t_id = @tId ";

            //Add parameters.
            cmd.Parameters.AddRange(new OleDbParameter[] {
                    new OleDbParameter("@Id", Id)
                });

            //Call SqlCommandExec class.
            return new SqlQueries().SqlCommandExec(cmd);
        }


        //Get all records from Tax table.
        public List<Tax> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters, bool? activeStatus)
        {
            //Create list to store Taxes records.
            List<Tax> ListOfTaxes = new List<Tax>();

            /* For people which uses the Numeric System to identify the placement of a number using the
             * positional value to identify location, "SQL techniques" works from row "zero" as the first row
             * or at bottom and not top (row 1).You start off with a number at the end and you search for it 
             * from bottom rows to top. The following query selects the top x records from the db and places it into
             * an array, then it flips the order so that it goes from 0 ( bottom row ) to the last row of the montly record
             */
            using (OleDbConnection oConn = new OleDbConnection(new DbConn().ConnectionString()))
            {
                // The helper returns a command with no connection; it is attached here and
                // disposed when this block ends.
                using (OleDbCommand cmd = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters, activeStatus))
                {
                    cmd.Connection = oConn;
                    if (oConn.State != System.Data.ConnectionState.Open)
                    {
                        oConn.Open();
                    }

                    using (OleDbDataReader idr = cmd.ExecuteReader())
                    {
                        // The join returns t_id from both bar and t, so the id is read by its
                        // qualified name. A stored status of "1" shows as inactive and any other
                        // value as active. With no rows the list comes back empty, never null.
                        while (idr.Read())
                        {
                            //Add records. 
                            ListOfTaxes.Add(new Tax
                            {
                                ID = idr["t.t_id"].ToString(),
                                FullName = idr["T_fullName"].ToString(),
                                Label = idr["T_label"].ToString(),
                                Percentage = idr["Percentage"].ToString() + "%",
                                isDefaultInDynamicSelection = new CommonUE().ConvertToBooleanVHE(idr["isDefaultInDynamicSelection"].ToString()) ? "Yes" : "No",
                                _Status = (idr["t_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable"),
                                _Date = idr["Date"].ToString(),
                                _Time = idr["Time"].ToString(),
                                _Year           = idr["Year"].ToString(),
                                IsSelected = false
                            });

                        }
                    }
                }
            }
            return ListOfTaxes;
        }

        //Check existing record.
        public bool CheckAnyDefaultTaxTypeAlreadyExist(int id)
        {
            //Declare check variable.
            bool checkRecord = false;

            //Declare and instantiate new command.
            OleDbCommand oCmd = new OleDbCommand();
            // Leaves out the tax being edited, so a current default does not count against itself.
            // An id that matches no row checks every row. Only a stored text value of exactly
            // 'True' counts as a default.
            oCmd.CommandText = "select * from Taxes where Not ([t_id] = @tid) and [isDefaultInDynamicSelection] = 'True'";

            //Add parameters.
            oCmd.Parameters.AddRange(new OleDbParameter[] {
                new OleDbParameter("@tid", id)
            });

            //Create new connection.
            using (OleDbConnection oConn = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand cmd = oCmd)
                {
                    cmd.Connection = oConn;
                    if (oConn.State != System.Data.ConnectionState.Open)
                    {
                        oConn.Open();
                    }

                    using (OleDbDataReader idr = cmd.ExecuteReader())
                    {
                        // One matching row is enough; the rows themselves are never read.
                        if (idr.HasRows)
                        {
                            checkRecord = true;
                        }
                        else
                        {
                            checkRecord = false;
                        }
                    }
                }
            }
            return checkRecord;
        }

        //Get the specified select command.
        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters, bool? activeStatus)
        {
            // CurrentPage counts from 1. Both numbers are ints, so they go straight into the query
            // text. Search text goes only through parameters.
            OleDbCommand cmd = new OleDbCommand();
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters, activeStatus) - (CurrentPage - 1) * RecordsToLoad;
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;

            /* For people which uses the Numeric System to identify the placement of a number using the
             * positional value to identify location, "SQL techniques" works from row "zero" as the first row
             * or at bottom and not top (row 1).You start off with a number at the end and you search for it 
             * from bottom rows to top. The following query selects the top x records from the db and places it into
             * an array, then it flips the order so that it goes from 0 ( bottom row ) to the last row of the montly record
             */
            if (String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                // Paging runs in three steps. First take the first CurrentPage*RecordsToLoad ids
                // in ascending order. Then keep the highest RecordsToLoad of those. Finally join
                // back to Taxes for full rows and sort ascending. Example: page 3 at 10 per page
                // takes ranks 1–30, then keeps 21–30. With only 25 rows, page 3 returns ranks
                // 21–25. A null activeStatus adds no status clause.
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " +
                                      take +
                                      " t_id FROM ( SELECT TOP " +
                                      CurrentPage * RecordsToLoad +
                                      " t_id FROM Taxes " +
                                      (activeStatus == true || activeStatus == false ? " where " + new CommonUE().getRecordStatus("t_Status", activeStatus) : "") +
                                      "  ORDER BY t_id ASC ) AS foo ORDER BY t_id DESC ) AS bar INNER JOIN Taxes AS t ON bar.t_id = t.t_id ORDER BY bar.t_id;";
            }
            else
            {
                // Uses the same paging, limited to rows where any listed column contains the
                // search text.
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " +
                                      take +
                                      " t_id FROM ( SELECT TOP " +
                                      CurrentPage * RecordsToLoad +
                                      " t_id FROM Taxes where (T_fullName like @fullName or " +
                                      " T_label like @taxLabel or " +
                                      " Percentage like @percenTage or " +
                                      " Date like @Date or Time like @Time or Year like @Year) " +
                                      (activeStatus == true || activeStatus == false ? " and " + new CommonUE().getRecordStatus("t_Status", activeStatus) : "") +
                                      " ORDER BY t_id ASC ) AS foo ORDER BY t_id DESC ) " +
                                      " AS bar INNER JOIN Taxes AS t ON bar.t_id = t.t_id ORDER BY bar.t_id;";

                // There is one parameter per placeholder, in the order the placeholders appear in
                // the SQL. The surrounding % lets the text match anywhere. A % or _ typed by the
                // user also acts as a wildcard.
                cmd.Parameters.AddRange(new OleDbParameter[] {
                    new OleDbParameter("@fullName", '%' + SearchParameters + '%'),
                    new OleDbParameter("@taxLabel", '%' + SearchParameters + '%'),
                    new OleDbParameter("@percenTage", '%' + SearchParameters + '%'),
                    new OleDbParameter("@Date", '%' + SearchParameters + '%'),
                    new OleDbParameter("@Time", '%' + SearchParameters + '%'),
                    new OleDbParameter("@Year", '%' + SearchParameters + '%')
                });
            }

            return cmd;
        }

        //Get the total number of Taxes.
        public double GetTotalNumberOfRecords(string SearchParameters, bool? activeStatus)
        {
            //Declare and instantiate a new variable.
            double nOfRecords = 0;

            //Declare and instantiate a new command.
            OleDbCommand cmd = new OleDbCommand();

            // The filters here must match GetOneSelectCommand, or the page count will disagree
            // with the pages actually listed.
            if (String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                cmd.CommandText = "SELECT COUNT(*) FROM Taxes "+(activeStatus == true || activeStatus == false ? " where "+ new CommonUE().getRecordStatus("t_Status", activeStatus): "");
            }
            else
            {
                cmd.CommandText = " SELECT COUNT(*) FROM Taxes where (T_fullName like @fullName or " +
                                 "T_label like @taxLabel or " +
                                 "Percentage like @Percentage or " +
                                 " Date like @Date or Time like @Time or Year like @Year) " +
                                 (activeStatus == true || activeStatus == false ? " and " + new CommonUE().getRecordStatus("t_Status", activeStatus) : "");
                
                cmd.Parameters.AddRange(new OleDbParameter[] {
                    new OleDbParameter("@fullName", '%' + SearchParameters + '%'),
                    new OleDbParameter("@taxLabel", '%' + SearchParameters + '%'),
                    new OleDbParameter("@Percentage", '%' + SearchParameters + '%'),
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
        
        //Get a single Tax.
        public Tax SelectSingleRecord(int id)
        {
            //Declare and instantiate a new Tax.
            Tax OneTax = null;

            //Declare and instantiate a new command.
            OleDbCommand cmd = new OleDbCommand();
            // The id is an int, so only digits and a sign can reach the query text.
            cmd.CommandText = "select * from Taxes where [t_id] = " + id;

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
                        // When no row matches, the method returns null. Unlike AllRecords,
                        // Percentage and the default flag keep their stored text here, with no "%"
                        // and no Yes/No, so they can go back to Update unchanged.
                        if (idr.HasRows)
                        {
                            //Read the rows.
                            idr.Read();

                            //Add Taxes to record.
                            OneTax = new Tax
                            {
                                ID = idr["t_id"].ToString(),
                                FullName = idr["T_fullName"].ToString(),
                                Label = idr["T_label"].ToString(),
                                Percentage = idr["Percentage"].ToString(),
                                isDefaultInDynamicSelection = idr["isDefaultInDynamicSelection"].ToString(),
                                _Status = (idr["t_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable"),
                                _Date = idr["Date"].ToString(),
                                _Time = idr["Time"].ToString(),
                                _Year = idr["Year"].ToString(),
                                IsSelected = false
                            };
                        }
                    }
                }
            }
            return OneTax;
        }
    }
}
