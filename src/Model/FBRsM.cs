/*
 * Stores and reads rows of the Fbrs table through OleDb. Insert, Update and Delete build parameter
 * commands and return the bool from SqlQueries.SqlCommandExec. AllRecords reads one page:
 * GetOneSelectCommand first calls GetTotalNumberOfRecords with the same search text to size the
 * last page, so each page costs a count query and a select, each on its own connection. Reads turn
 * f_Status "1" into "Inactive / Disable" and any other value into "Active / Enable". OleDb matches
 * parameters by position, not name, so each AddRange list must follow the order of the
 * placeholders in its SQL.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;

namespace POS.Model
{
    public class FBRsM
    {
        /// <summary>
        /// Writes the creation stamps Date, Time and Year along with the editable columns; F_id is
        /// left out of the column list.
        /// </summary>
        public bool Insert(FBR v)
        {
            OleDbCommand xcmd = new OleDbCommand();
            // The first parameter is named @FullName while the SQL says @fullname; it still binds
            // because OleDb goes by position.
            xcmd.CommandText = "INSERT INTO Fbrs ([fullname], [BaseAddress], [SubOfBaseAddress], [PosId], [AskBeforeSubmit], [f_Status], [Date], [Time], [Year]) " +
                "VALUES(@fullname, @BaseAddress, @SubOfBaseAddress, @POSID, @AskBeforeSubmit, @Status, @Date, @Time, @Year)";

            // apply parameter
            xcmd.Parameters.AddRange(new OleDbParameter[] {
                        new OleDbParameter("@FullName",v.FullName),
                        new OleDbParameter("@BaseAddress",v.BaseAddress),
                        new OleDbParameter("@SubOfBaseAddress",v.SubOfBaseAddress),
                        new OleDbParameter("@POSID",v.POSID),
						new OleDbParameter("@AskBeforeSubmit",v.AskBeforeSubmit),
						new OleDbParameter("@Status",v._Status),
						new OleDbParameter("@Date",v._Date),
                        new OleDbParameter("@Time",v._Time),
                        new OleDbParameter("@Year",v._Year)
            });

            return new SqlQueries().SqlCommandExec(xcmd);
        }

        public bool Update(FBR v)
        {
            OleDbCommand xcmd = new OleDbCommand();
            xcmd.CommandText = "Update Fbrs set Fbrs.fullname = @fullname, Fbrs.BaseAddress = @BaseAddress, " +
                "Fbrs.SubOfBaseAddress = @SubOfBaseAddress, Fbrs.PosId = @POSID, Fbrs.AskBeforeSubmit = @AskBeforeSubmit, Fbrs.f_Status = @Status where Fbrs.F_id = @Id";
            // apply parameter
            xcmd.Parameters.AddRange(new OleDbParameter[] {
                        new OleDbParameter("@fullname",v.FullName),
                        new OleDbParameter("@BaseAddress",v.BaseAddress),
                        new OleDbParameter("@SubOfBaseAddress",v.SubOfBaseAddress),
                        new OleDbParameter("@POSID",v.POSID),
						new OleDbParameter("@AskBeforeSubmit",v.AskBeforeSubmit),
						new OleDbParameter("@Status",v._Status),
                        new OleDbParameter("@Id", v.ID)
            });

            return new SqlQueries().SqlCommandExec(xcmd);
        }

        /// <summary>
        /// Removes the row whose F_id equals Id; when no row matches, nothing is deleted.
        /// </summary>
        public bool Delete(int Id)
        {
            OleDbCommand xcmd = new OleDbCommand();
            xcmd.CommandText = "delete from Fbrs where Fbrs.F_id = @fId ";
            xcmd.Parameters.AddRange(new OleDbParameter[] {
                    new OleDbParameter("@fId", Id)
            });

            return new SqlQueries().SqlCommandExec(xcmd);
        }

        /// <summary>
        /// Returns one page of at most RecordsToLoad rows in ascending F_id order. CurrentPage
        /// counts from 1, so page 1 with 10 per page gives TOP 10 in both inner layers.
        /// </summary>
        public List<FBR> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            var cuss = new List<FBR>();
            using (OleDbConnection con = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (var cmd = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters))
                {
                    cmd.Connection = con;
                    // A newly made connection starts closed, so this check always opens it.
                    if (con.State != System.Data.ConnectionState.Open) { con.Open(); }
                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            // The page query's SELECT * joins the id list bar with Fbrs aliased t,
                            // so f_id comes back twice and the id is read under the qualified name
                            // t.F_id. AskBeforeSubmit becomes "Yes" or "No" through
                            // CommonUE.ConvertToBooleanVHE. A null PosId makes Convert.ToInt64
                            // throw.
                            cuss.Add(new FBR { ID = rdr["t.F_id"].ToString(), FullName = rdr["fullname"].ToString(), BaseAddress = rdr["BaseAddress"].ToString(), SubOfBaseAddress = rdr["SubOfBaseAddress"].ToString(), POSID = Convert.ToInt64(rdr["PosId"]), AskBeforeSubmit = new CommonUE().ConvertToBooleanVHE(rdr["AskBeforeSubmit"]) == true ? "Yes" : "No", _Status = rdr["f_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable", _Date = rdr["Date"].ToString(), _Time = rdr["Time"].ToString(), _Year = rdr["Year"].ToString(), IsSelected = false });
                        }
                    }
                }
            }
            return cuss;
        }

        /// <summary>
        /// Pages by nested TOP. The inner query keeps the first CurrentPage*RecordsToLoad ids in
        /// ascending order. The middle query keeps the last RecordsToLoad of those. The outer query
        /// rejoins Fbrs and sorts ascending. For example, page 3 with 10 per page gives TOP 30,
        /// then TOP 10: ids ranked 21–30. On a short last page, the middle TOP takes only the ids
        /// that are left.
        /// </summary>
        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            OleDbCommand xcmd = new OleDbCommand();
            // remaining is the number of matching rows at or after this page's start. For example,
            // 45 rows, page 5, 10 per page gives 45 - 40 = 5, so take is 5. The inner TOP 50
            // yields all 45 ids, and the middle TOP 5 keeps ranks 41–45. If take stayed at 10, the
            // middle layer would return ranks 36–45 and repeat page 4's last five.
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters) - (CurrentPage - 1) * RecordsToLoad;
            // When remaining is zero or less, or fills a whole page, take stays RecordsToLoad.
            // Past the end, for example page 6 of 45 rows, the query returns ranks 36–45 again.
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;
            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                // Both TOP values are written into the SQL text from the two ints; only the search
                // text goes through parameters.
                xcmd.CommandText = "SELECT * FROM ( SELECT TOP " + take.ToString() + " f_id FROM ( SELECT TOP " +
                    (CurrentPage * RecordsToLoad).ToString() +
                    " f_id FROM Fbrs   ORDER BY f_id ASC ) AS foo ORDER BY f_id DESC ) AS bar INNER JOIN Fbrs AS t ON bar.f_id = t.f_id ORDER BY bar.f_id;";
            }
            else
            {
                // The filter sits only in the innermost query. The join back to Fbrs needs no
                // filter, because it only fetches rows for ids already chosen.
                xcmd.CommandText = "SELECT * FROM ( SELECT TOP " + take.ToString() + " f_id FROM (" +
                    " SELECT TOP " + (CurrentPage * RecordsToLoad).ToString() + " f_id FROM Fbrs " +
                    " where fullname like @fullname or BaseAddress like @BaseAddress or SubOfBaseAddress " +
                    " like @SubOfBaseAddress or PosId like @POSID or Date like @Date or Time like @Time or Year like @Year " +
                    " ORDER BY f_id ASC ) AS foo ORDER BY f_id DESC )  AS bar INNER JOIN Fbrs AS t ON bar.f_id = t.f_id ORDER BY bar.f_id;";
                // The same pattern is added seven times because each placeholder takes its own
                // positional parameter. The % on both sides makes every LIKE a substring match, so
                // a row matches when any one of the seven columns contains the text.
                xcmd.Parameters.AddRange(new OleDbParameter[] {
                    new OleDbParameter("@fullname", "%"+SearchParameters+"%"),
                    new OleDbParameter("@BaseAddress","%"+SearchParameters+"%"),
                    new OleDbParameter("@SubOfBaseAddress","%"+SearchParameters+"%"),
                    new OleDbParameter("@POSID","%"+SearchParameters+"%"),
                    new OleDbParameter("@Date","%"+SearchParameters+"%"),
                    new OleDbParameter("@Time","%"+SearchParameters+"%"),
                    new OleDbParameter("@Year","%"+SearchParameters+"%")
                });
            }
            return xcmd;
        }

        /// <summary>
        /// GetOneSelectCommand sizes the short last page from this count, so the filter here must
        /// stay identical to the one in the page query.
        /// </summary>
        public double GetTotalNumberOfRecords(string SearchParameters)
        {
            double nor = 0;
            OleDbCommand xcmd = new OleDbCommand();
            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                xcmd.CommandText = "SELECT COUNT(*) FROM Fbrs ";
            }
            else
            {
                xcmd.CommandText = " SELECT COUNT(*) FROM Fbrs where fullname like @fullname or BaseAddress like @BaseAddress or SubOfBaseAddress like @SubOfBaseAddress or PosId like @POSID or Date like @Date or Time like @Time or Year like @Year ";
                xcmd.Parameters.AddRange(new OleDbParameter[] {
                    new OleDbParameter("@fullname", "%"+SearchParameters+"%"),
                    new OleDbParameter("@BaseAddress","%"+SearchParameters+"%"),
                    new OleDbParameter("@SubOfBaseAddress","%"+SearchParameters+"%"),
                    new OleDbParameter("@POSID","%"+SearchParameters+"%"),
                    new OleDbParameter("@Date","%"+SearchParameters+"%"),
                    new OleDbParameter("@Time","%"+SearchParameters+"%"),
                    new OleDbParameter("@Year","%"+SearchParameters+"%")
                });
            }
            using (OleDbConnection con = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (var cmd = xcmd)
                {
                    cmd.Connection = con;
                    if (con.State != System.Data.ConnectionState.Open) { con.Open(); }
                    // The cast assumes the provider returns COUNT(*) as a boxed 32-bit int; the
                    // value is then widened to double.
                    nor = (int)cmd.ExecuteScalar();
                }
            }
            return nor;
        }

        /// <summary>
        /// Returns null when no row has this f_id.
        /// </summary>
        public FBR SelectSingleRecord(int id)
        {
            FBR v = null;
            OleDbCommand xcmd = new OleDbCommand();
            // id is an int, so its decimal digits go straight into the SQL text.
            xcmd.CommandText = "select * from Fbrs where [f_id] = " + id;
            using (OleDbConnection con = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (var cmd = xcmd)
                {
                    cmd.Connection = con;
                    if (con.State != System.Data.ConnectionState.Open) { con.Open(); }
                    using (var rdr = cmd.ExecuteReader())
                    {
                        if (rdr.HasRows)
                        {
                            // A single Read takes only the first row; any further row with the
                            // same f_id would be ignored.
                            rdr.Read();
                            // Unlike AllRecords, this keeps the raw AskBeforeSubmit text rather
                            // than "Yes" or "No", but _Status is still mapped to display text. The
                            // id is read as plain f_id because this query has no join.
                            v = new FBR { ID = rdr["f_id"].ToString(), FullName = rdr["fullname"].ToString(), BaseAddress = rdr["BaseAddress"].ToString(), SubOfBaseAddress = rdr["SubOfBaseAddress"].ToString(), POSID = Convert.ToInt64(rdr["PosId"]), AskBeforeSubmit = rdr["AskBeforeSubmit"].ToString(), _Status = rdr["f_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable", _Date = rdr["Date"].ToString(), _Time = rdr["Time"].ToString(), _Year = rdr["Year"].ToString(), IsSelected = false };
                        }
                    }
                }
            }
            return v;
        }

    }
}
