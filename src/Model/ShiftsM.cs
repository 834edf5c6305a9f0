/*
 * Stores, pages, searches and looks up work shifts. Writes go to the dbo_Pos_Shifts table through
 * SqlQueries.SqlCommandExec, while listing and counting read ShiftsView, which also supplies the
 * premises name Pm_name. AllRecords calls GetOneSelectCommand, which first calls
 * GetTotalNumberOfRecords with the same search text, so the size of a short last page is known
 * before the paged query is built. GetShiftByPremise finds the shift of a premises whose time
 * window contains the current moment.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;

namespace POS.Model
{
    public class ShiftsM
    {
        /// <summary>
        /// Returns true when a row was inserted. _Status, _Date, _Time and _Year are written as
        /// given, so _Status must not carry the display text that the read methods put there.
        /// </summary>
        public bool Insert(Shift s)
        {
            OleDbCommand cmd = new OleDbCommand();

            cmd.CommandText = "INSERT INTO dbo_Pos_Shifts (" +
                                    "[shift_pmId], " +
                                    "[title], " +
                                    "[start_timing], " +
                                    "[start_timingPrd]," +
                                    "[end_timing], " +
                                    "[end_timingPrd], " +
                                    "[date_option], " +
                                    "[shift_status], " +
                                    "[Date], " +
                                    "[Time], " +
                                    "[Year]" +
                                    ") " +
                                "VALUES(" +
                                    "@shift_pmId, " +
                                    "@title, " +
                                    "@start_timing, " +
                                    "@start_timingPrd, " +
                                    "@end_timing, " +
                                    "@end_timingPrd, " +
                                    "@date_option, " +
                                    "@shift_status, " +
                                    "@Date, " +
                                    "@Time, " +
                                    "@Year" +
                                    ")";

            // There are eleven placeholders, and this list follows their VALUES order, because
            // binding is positional and the names are only labels.
            cmd.Parameters.AddRange(new[] {
                new OleDbParameter("@shift_pmId", s.PremisesId),
                new OleDbParameter("@title", s.FullName),
                new OleDbParameter("@start_timing", s.StartTime),
                new OleDbParameter("@start_timingPrd", s.StartTimePrd),
                new OleDbParameter("@end_timing", s.EndTime),
                new OleDbParameter("@end_timingPrd", s.EndTimePrd),
                new OleDbParameter("@date_option", s.DateOptions),
                new OleDbParameter("@shift_status", s._Status),
                new OleDbParameter("@Date", s._Date),
                new OleDbParameter("@Time", s._Time),
                new OleDbParameter("@Year", s._Year)
            });

            return new SqlQueries().SqlCommandExec(cmd);
        }

        /// <summary>
        /// Rewrites the premises, title, times, date option and status of the shift whose shift_id
        /// equals s.ID. Date, Time and Year keep their inserted values. Returns false when no row
        /// has that id.
        /// </summary>
        public bool Update(Shift s)
        {
            OleDbCommand cmd = new OleDbCommand();

            cmd.CommandText = "update dbo_Pos_Shifts set " +
                                "dbo_Pos_Shifts.shift_pmId = @shift_pmId, " +
                                "dbo_Pos_Shifts.title = @title, " +
                                "dbo_Pos_Shifts.start_timing = @start_timing, " +
                                "dbo_Pos_Shifts.start_timingPrd = @start_timingPrd, " +
                                "dbo_Pos_Shifts.end_timing = @end_timing, " +
                                "dbo_Pos_Shifts.end_timingPrd = @end_timingPrd, " +
                                "dbo_Pos_Shifts.date_option = @date_option, " +
                                "dbo_Pos_Shifts.shift_status = @shift_status " +
                                "where dbo_Pos_Shifts.shift_id = @Id";

            // @Id is added last because its placeholder follows the eight SET values. Anywhere
            // else, positional binding would put the id into a SET column.
            cmd.Parameters.AddRange(new[] {
                new OleDbParameter("@shift_pmId", s.PremisesId),
                new OleDbParameter("@title", s.FullName),
                new OleDbParameter("@start_timing", s.StartTime),
                new OleDbParameter("@start_timingPrd", s.StartTimePrd),
                new OleDbParameter("@end_timing", s.EndTime),
                new OleDbParameter("@end_timingPrd", s.EndTimePrd),
                new OleDbParameter("@date_option", s.DateOptions),
                new OleDbParameter("@shift_status", s._Status),

                new OleDbParameter("@Id", s.ID)
            });

            return new SqlQueries().SqlCommandExec(cmd);
        }

        /// <summary>
        /// Returns one page of shifts, filtered when SearchParameters is not empty, or an empty
        /// list when the page holds no rows. Building the command runs a COUNT query on a separate
        /// connection first, so each call makes two round trips.
        /// </summary>
        public List<Shift> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            List<Shift> list = new List<Shift>();

            using (OleDbConnection oCon = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand oCmd = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters))
                {
                    oCmd.Connection = oCon;
                    if (oCon.State != System.Data.ConnectionState.Open)
                    {
                        oCon.Open();
                    }
                    using (OleDbDataReader oResult = oCmd.ExecuteReader())
                    {
                        while (oResult.Read())
                        {
                            // The join yields shift_id from both bar and t, so the id is read as
                            // t.shift_id. A status of "1" becomes "Inactive / Disable", and any
                            // other value, empty included, becomes "Active / Enable".
                            list.Add(new Shift { ID = oResult["t.shift_id"].ToString(), PremisesId = oResult["shift_pmId"].ToString(), PremisesName = oResult["Pm_name"].ToString(), FullName = oResult["title"].ToString(), StartTime = oResult["start_timing"].ToString(), StartTimePrd = oResult["start_timingPrd"].ToString(), EndTime = oResult["end_timing"].ToString(), EndTimePrd = oResult["end_timingPrd"].ToString(), DateOptions = oResult["date_option"].ToString(), _Status = oResult["shift_status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable", _Date = oResult["Date"].ToString(), _Time = oResult["Time"].ToString(), _Year = oResult["Year"].ToString(), IsSelected = false });
                        }
                    }
                }
            }

            return list;
        }
        /// <summary>
        /// Builds one page with nested TOP queries. With CurrentPage 3 and RecordsToLoad 10, the
        /// inner query takes the first 30 ids ascending and the middle query keeps the last 10 of
        /// those, rows 21–30. The join then fetches full rows, re-sorted ascending. If only 25 rows
        /// exist, page 3 holds rows 21–25. CurrentPage starts at 1.
        /// </summary>
        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            OleDbCommand oCmd = new OleDbCommand();
            // Counts the matching rows left from the first row of this page. With 25 rows and
            // RecordsToLoad 10, page 3 gives 25 - 2*10 = 5 and page 4 gives -5.
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters) - (CurrentPage - 1) * RecordsToLoad;
            // take trims the middle TOP on a short last page. For page 3 of 25 rows it is 5: the
            // inner query finds only 25 ids, and TOP 10 of them in descending order would be rows
            // 16–25, repeating half of page 2. When remaining is zero or less, take stays
            // RecordsToLoad, so page 4 returns rows 16–25.
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;

            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                // @CurrentPage is the C# variable with a verbatim prefix, not an SQL parameter.
                // The product is computed in C# and goes into the text as a number, e.g. TOP 30.
                oCmd.CommandText = "SELECT * FROM ( SELECT TOP " + take + " shift_id FROM ( SELECT TOP " + @CurrentPage * RecordsToLoad + " shift_id FROM ShiftsView " +
                                   "  ORDER BY shift_id ASC ) AS foo ORDER BY shift_id DESC ) AS bar " +
                                   "INNER JOIN ShiftsView AS t ON bar.shift_id = t.shift_id ORDER BY bar.shift_id;";
            }
            else
            {
                // Uses the same nesting, but the inner query keeps only rows where any of ten
                // columns contains the term. The TOP counts then apply to matching rows only.
                oCmd.CommandText = "SELECT * FROM ( SELECT TOP " + take + " shift_id FROM ( SELECT TOP " + @CurrentPage * RecordsToLoad + @" shift_id FROM ShiftsView where " +
                                   @" Pm_name like @Pm_name or 
                                        title like @title or 
                                        start_timing like @start_timing or 
                                        start_timingPrd like @start_timingPrd or 
                                        end_timing like @end_timing or 
                                        end_timingPrd like @end_timingPrd or 
                                        date_option like @date_option or 
                                        Date like @Date or
                                        Time like @Time or
                                        Year like @Year 
                                   ORDER BY shift_id ASC ) AS foo ORDER BY shift_id DESC ) 
                                    AS bar INNER JOIN ShiftsView AS t ON bar.shift_id = t.shift_id ORDER BY bar.shift_id;";
                
                // There is one pattern per placeholder, in placeholder order. The term is wrapped
                // in % on both sides, so "Mor" becomes "%Mor%" and matches anywhere in a column.
                oCmd.Parameters.AddRange(new[] {
                    new OleDbParameter("@Pm_name", "%"+ SearchParameters +"%"),
                    new OleDbParameter("@title", "%"+SearchParameters+"%"),
                    new OleDbParameter("@start_timing", "%"+SearchParameters+"%"),
                    new OleDbParameter("@start_timingPrd", "%"+SearchParameters+"%"),
                    new OleDbParameter("@end_timing", "%"+SearchParameters+"%"),
                    new OleDbParameter("@end_timingPrd", "%"+SearchParameters+"%"),
                    new OleDbParameter("@date_option", "%"+SearchParameters+"%"),
                    new OleDbParameter("@Date", "%"+SearchParameters+"%"),
                    new OleDbParameter("@Time", "%"+SearchParameters+"%"),
                    new OleDbParameter("@Year", "%"+SearchParameters+"%")
                });
            }


            return oCmd;
        }
        /// <summary>
        /// Counts the ShiftsView rows matching the search, or all rows when it is null or empty.
        /// This filter must match the one in GetOneSelectCommand, or take would be computed from a
        /// different set of rows.
        /// </summary>
        public double GetTotalNumberOfRecords(string SearchParameters)
        {
            double Total = 0;

            OleDbCommand cmd = new OleDbCommand();

            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                cmd.CommandText = "SELECT COUNT(*) FROM ShiftsView";
            }
            else
            {
                cmd.CommandText = " SELECT COUNT(*) FROM ShiftsView where " +
                                   " Pm_name like @Pm_name or " +
                                   " title like @title or " +
                                   " start_timing like @start_timing or " +
                                   " start_timingPrd like @start_timingPrd or " +
                                   " end_timing like @end_timing or " +
                                   " end_timingPrd like @end_timingPrd or " +
                                   " date_option like @date_option or " +
                                   " Date like @Date or" +
                                   " Time like @Time or" +
                                   " Year like @Year" +
                                   " ";

                // The first parameter is named @shift_name while the text uses @Pm_name. Because
                // binding is positional, it still fills the Pm_name placeholder.
                cmd.Parameters.AddRange(new[] {
                    new OleDbParameter("@shift_name", "%"+SearchParameters+"%"),
                    new OleDbParameter("@title", "%"+SearchParameters+"%"),
                    new OleDbParameter("@start_timing", "%"+SearchParameters+"%"),
                    new OleDbParameter("@start_timingPrd", "%"+SearchParameters+"%"),
                    new OleDbParameter("@end_timing", "%"+SearchParameters+"%"),
                    new OleDbParameter("@end_timingPrd", "%"+SearchParameters+"%"),
                    new OleDbParameter("@date_option", "%"+SearchParameters+"%"),
                    new OleDbParameter("@Date", "%"+SearchParameters+"%"),
                    new OleDbParameter("@Time", "%"+SearchParameters+"%"),
                    new OleDbParameter("@Year", "%"+SearchParameters+"%")
                });
            }

            using (OleDbConnection oCon = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand oCmd = cmd)
                {
                    oCmd.Connection = oCon;
                    if (oCon.State != System.Data.ConnectionState.Open)
                    {
                        oCon.Open();
                    }

                    // The (int) cast unboxes the scalar, so the provider must return the count as
                    // Int32. The value is then widened to double.
                    Total = (int)oCmd.ExecuteScalar();
                }
            }

            return Total;
        }
        /// <summary>
        /// Returns false when no shift has this id.
        /// </summary>
        public bool Delete(int Id)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "delete from dbo_Pos_Shifts where dbo_Pos_Shifts.shift_id = @Id ";
            cmd.Parameters.AddRange(new[] {
                new OleDbParameter("@Id", Id),
            });

            return new SqlQueries().SqlCommandExec(cmd);
        }
        public Shift SelectSingleRecord(int id)
        {
            Shift s = null;

            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from dbo_Pos_Shifts where [shift_id] = " + @id;

            using (OleDbConnection oCon = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand oCmd = cmd)
                {
                    oCmd.Connection = oCon;
                    if (oCon.State != System.Data.ConnectionState.Open)
                    {
                        oCon.Open();
                    }

                    using (OleDbDataReader reader = oCmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            reader.Read();
                            // PremisesName is fetched by a second query through
                            // PremisesM.SelectSingleRecord while this reader is still open. A NULL
                            // shift_pmId makes Convert.ToInt32 throw. The status text is mapped as
                            // in AllRecords.
                            s = new Shift()
                            {
                                ID = reader["shift_id"].ToString(),
                                PremisesId = reader["shift_pmId"].ToString(),
                                PremisesName = new PremisesM().SelectSingleRecord(Convert.ToInt32(reader["shift_pmId"])).FullName,
                                FullName = reader["title"].ToString(),
                                StartTime = reader["start_timing"].ToString(),
                                StartTimePrd = reader["start_timingPrd"].ToString(),
                                EndTime = reader["end_timing"].ToString(),
                                EndTimePrd = reader["end_timingPrd"].ToString(),
                                DateOptions = reader["date_option"].ToString(),
                                _Status = reader["shift_status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                                _Date = reader["Date"].ToString(),
                                _Time = reader["Time"].ToString(),
                                _Year = reader["Year"].ToString(),
                                IsSelected = false
                            };
                        }
                    }
                }
            }

            return s;
        }

        /// <summary>
        /// shiftid is matched against shift_pmId, the premises column. Returns the first of that
        /// premises' shifts whose start–end window today contains the current time, or null when
        /// none does. Only ID and FullName are filled in.
        /// </summary>
        public Shift GetShiftByPremise(int shiftid)
        {
            Shift s = null;

            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from dbo_Pos_Shifts where [shift_pmId] = " + shiftid;

            using (OleDbConnection oCon = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand oCmd = cmd)
                {
                    oCmd.Connection = oCon;
                    if (oCon.State != System.Data.ConnectionState.Open)
                    {
                        oCon.Open();
                    }

                    using (OleDbDataReader reader = oCmd.ExecuteReader())
                    {
                        // The current time is read once, so every row is tested against the same
                        // instant.
                        DateTimeOffset dtNow = DateTimeOffset.Now;
                        while (reader.Read())
                        {
                            string start_timing = reader["start_timing"].ToString() + " " + reader["start_timingPrd"].ToString();
                            string end_timing = reader["end_timing"].ToString() + " " + reader["end_timingPrd"].ToString();
                            // Stored times are placed on today's date, so "09:00" with "AM"
                            // becomes "MM/dd/yyyy 09:00 AM". Parse reads this with the invariant
                            // culture, which reads the month first whatever the session's culture.
                            // A time it cannot read throws FormatException and ends the search.
                            DateTimeOffset epochStartTiming = DateTimeOffset.Parse(System.DateTime.Now.ToString("MM/dd/yyyy") + " " + start_timing, CultureInfo.InvariantCulture);
                            // The parsed text has no offset, so Parse gives both ends the local
                            // offset, the same one that dtNow carries.
                            DateTimeOffset epochEndTiming = DateTimeOffset.Parse(System.DateTime.Now.ToString("MM/dd/yyyy") + " " + end_timing, CultureInfo.InvariantCulture);
                            // Both bounds are inclusive. For a 09:00 AM to 05:00 PM window,
                            // exactly 05:00:00.000 PM matches, and one millisecond later does not.
                            if (dtNow.ToUnixTimeMilliseconds() >= epochStartTiming.ToUnixTimeMilliseconds() && dtNow.ToUnixTimeMilliseconds() <= epochEndTiming.ToUnixTimeMilliseconds())
                            {
                                s = new Shift()
                                {
                                    ID = reader["shift_id"].ToString(),
                                    FullName = reader["title"].ToString()
                                };
                                // Stops at the first match, so when windows overlap, the row the
                                // reader returns first wins.
                                break;
                            }
                        }
                    }
                }
            }

            return s;
        }

    }
}
