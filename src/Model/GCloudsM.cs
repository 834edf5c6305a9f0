/*
 * Stores and reads rows of the GCloud table through OleDb, in the same shape as FBRsM. Insert,
 * Update and Delete return the bool from SqlQueries.SqlCommandExec. AllRecords pages through
 * GetOneSelectCommand, which first counts the matching rows to size the last page. Besides the
 * columns Fbrs has, each row keeps a POS key, a user name and a password. Reads turn c_Status "1"
 * into "Inactive / Disable" and anything else into "Active / Enable". OleDb binds parameters by
 * position, so each AddRange list must follow its SQL's placeholder order.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;

namespace POS.Model
{
    public class GCloudsM
    {
        /// <summary>
        /// Writes all twelve listed columns, including the creation stamps Date, Time and Year;
        /// c_id is left out of the column list.
        /// </summary>
        public bool Insert(GCloud gc)
        {
            OleDbCommand xcmd = new OleDbCommand();
            xcmd.CommandText = "INSERT INTO GCloud ([fullname], [BaseAddress], [SubOfBaseAddress], [PosId], [Poskey], [Username], [Password], [AskBeforeSubmit], [c_Status], [Date], [Time], [Year]) " +
                "VALUES(@fullname, @BaseAddress, @SubOfBaseAddress, @POSID, @POSKey, @Username, @Password, @AskBeforeSubmit, @Status, @Date, @Time, @Year)";

            // apply parameter
            xcmd.Parameters.AddRange(new OleDbParameter[] {
                        new OleDbParameter("@FullName",gc.FullName),
                        new OleDbParameter("@BaseAddress",gc.BaseAddress),
                        new OleDbParameter("@SubOfBaseAddress",gc.SubOfBaseAddress),
                        new OleDbParameter("@POSID",gc.POSID),
						new OleDbParameter("@POSKey", gc.PosKey),
						new OleDbParameter("@Username",gc.GCUsername),
						new OleDbParameter("@Password",gc.GCPassword),
						new OleDbParameter("@AskBeforeSubmit",gc.AskBeforeSubmit),
						new OleDbParameter("@Status",gc._Status),
						new OleDbParameter("@Date",gc._Date),
                        new OleDbParameter("@Time",gc._Time),
                        new OleDbParameter("@Year",gc._Year)
            });

            return new SqlQueries().SqlCommandExec(xcmd);
        }

        /// <summary>
        /// Rewrites the nine editable columns of the row with this c_id and keeps Date, Time and
        /// Year from the insert. Every call writes Poskey and Password as well. The object should
        /// therefore come from SelectSingleRecord, which fills them, rather than from AllRecords,
        /// which does not.
        /// </summary>
        public bool Update(GCloud gc)
        {
            OleDbCommand xcmd = new OleDbCommand();
            xcmd.CommandText = "Update GCloud set GCloud.fullname = @fullname, GCloud.BaseAddress = @BaseAddress, " +
                "GCloud.SubOfBaseAddress = @SubOfBaseAddress, GCloud.PosId = @POSID, GCloud.Poskey = @POSKey, GCloud.Username = @Username, " +
				"GCloud.Password = @Password, GCloud.AskBeforeSubmit = @AskBeforeSubmit, GCloud.c_Status = @Status " +
				"where GCloud.c_id = @Id";
            // apply parameter
            xcmd.Parameters.AddRange(new OleDbParameter[] {
                        new OleDbParameter("@fullname", gc.FullName),
                        new OleDbParameter("@BaseAddress", gc.BaseAddress),
                        new OleDbParameter("@SubOfBaseAddress", gc.SubOfBaseAddress),
                        new OleDbParameter("@POSID", gc.POSID),
						new OleDbParameter("@POSKey", gc.PosKey),
						new OleDbParameter("@Username", gc.GCUsername),
						new OleDbParameter("@Password", gc.GCPassword),
						new OleDbParameter("@AskBeforeSubmit", gc.AskBeforeSubmit),
						new OleDbParameter("@Status", gc._Status),
                        new OleDbParameter("@Id", gc.ID)
            });

            // @Id is the last parameter added, matching the WHERE placeholder, which comes after
            // the nine SET values.
            return new SqlQueries().SqlCommandExec(xcmd);
        }

        public bool Delete(int Id)
        {
            OleDbCommand xcmd = new OleDbCommand();
            xcmd.CommandText = "delete from GCloud where GCloud.c_id = @tId ";
            xcmd.Parameters.AddRange(new OleDbParameter[] {
                    new OleDbParameter("@tId", Id)
            });

            return new SqlQueries().SqlCommandExec(xcmd);
        }

        /// <summary>
        /// Returns one page in ascending c_id order. PosKey and GCPassword are not read, so these
        /// objects suit display but not Update.
        /// </summary>
        public List<GCloud> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            var cuss = new List<GCloud>();
            using (OleDbConnection con = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (var cmd = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters))
                {
                    cmd.Connection = con;
                    // A new connection starts closed, so it is always opened here.
                    if (con.State != System.Data.ConnectionState.Open) { con.Open(); }
                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            // The join in the page query returns c_id from both bar and t, so the
                            // id is read as t.c_id. Username is shown, but Poskey and Password are
                            // not read. AskBeforeSubmit becomes "Yes" only when
                            // CommonUE.ConvertToBooleanVHE returns true.
                            cuss.Add(new GCloud { ID = rdr["t.c_id"].ToString(), FullName = rdr["fullname"].ToString(), BaseAddress = rdr["BaseAddress"].ToString(), SubOfBaseAddress = rdr["SubOfBaseAddress"].ToString(), POSID = rdr["PosId"].ToString(), GCUsername = rdr["Username"].ToString(), AskBeforeSubmit = new CommonUE().ConvertToBooleanVHE(rdr["AskBeforeSubmit"]) == true ? "Yes" : "No", _Status = rdr["c_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable", _Date = rdr["Date"].ToString(), _Time = rdr["Time"].ToString(), _Year = rdr["Year"].ToString(), IsSelected = false });
                        }
                    }
                }
            }
            return cuss;
        }

        /// <summary>
        /// Nested TOP paging works in three steps. First it takes CurrentPage*RecordsToLoad ids in
        /// ascending order. Then it keeps the last RecordsToLoad of those. Finally it rejoins
        /// GCloud and sorts ascending. For example, page 2 with 25 per page gives TOP 50, then TOP
        /// 25: ids ranked 26–50. A short last page takes only the ids that are left.
        /// </summary>
        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            OleDbCommand xcmd = new OleDbCommand();
            // For example, 53 matching rows, page 3, 25 per page gives remaining = 53 - 50 = 3, so
            // take = 3. The inner TOP 75 yields all 53 ids, and the middle TOP 3 keeps ranks
            // 51–53. TOP 25 would instead give ranks 29–53 and repeat page 2.
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters) - (CurrentPage - 1) * RecordsToLoad;
            // Past the last page, remaining is zero or negative and take stays RecordsToLoad, so
            // the last RecordsToLoad matching rows come back again.
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;
            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                xcmd.CommandText = "SELECT * FROM ( SELECT TOP " + take.ToString() + " c_id FROM ( SELECT TOP " +
                    (CurrentPage * RecordsToLoad).ToString() +
                    " c_id FROM GCloud   ORDER BY c_id ASC ) AS foo ORDER BY c_id DESC ) AS bar INNER JOIN GCloud AS t ON bar.c_id = t.c_id ORDER BY bar.c_id;";
            }
            else
            {
                // The search adds Username to the seven columns searched in Fbrs, giving eight
                // placeholders, all in the innermost query.
                xcmd.CommandText = "SELECT * FROM ( SELECT TOP " + take.ToString() + " c_id FROM (" +
                    " SELECT TOP " + (CurrentPage * RecordsToLoad).ToString() + " c_id FROM GCloud " +
                    " where fullname like @fullname or BaseAddress like @BaseAddress or SubOfBaseAddress " +
                    " like @SubOfBaseAddress or PosId like @POSID or Username like @Username or Date like @Date or Time like @Time or Year like @Year " +
                    " ORDER BY c_id ASC ) AS foo ORDER BY c_id DESC )  AS bar INNER JOIN GCloud AS t ON bar.c_id = t.c_id ORDER BY bar.c_id;";
                // Eight copies of the %text% pattern are added, one per placeholder in order. This
                // list must stay in step with the count query's list so that both see the same
                // rows.
                xcmd.Parameters.AddRange(new OleDbParameter[] {
                    new OleDbParameter("@fullname", "%"+SearchParameters+"%"),
                    new OleDbParameter("@BaseAddress","%"+SearchParameters+"%"),
                    new OleDbParameter("@SubOfBaseAddress","%"+SearchParameters+"%"),
                    new OleDbParameter("@POSID","%"+SearchParameters+"%"),
                    new OleDbParameter("@Username","%"+SearchParameters+"%"),
                    new OleDbParameter("@Date","%"+SearchParameters+"%"),
                    new OleDbParameter("@Time","%"+SearchParameters+"%"),
                    new OleDbParameter("@Year","%"+SearchParameters+"%")
                });
            }
            return xcmd;
        }

        /// <summary>
        /// GetOneSelectCommand sizes the last page from this count, so this filter must match the
        /// page query's filter exactly.
        /// </summary>
        public double GetTotalNumberOfRecords(string SearchParameters)
        {
            double nor = 0;
            OleDbCommand xcmd = new OleDbCommand();
            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                xcmd.CommandText = "SELECT COUNT(*) FROM GCloud ";
            }
            else
            {
                xcmd.CommandText = " SELECT COUNT(*) FROM GCloud where fullname like @fullname or BaseAddress like @BaseAddress or SubOfBaseAddress like @SubOfBaseAddress or PosId like @POSID or Username like @Username or Date like @Date or Time like @Time or Year like @Year ";
                xcmd.Parameters.AddRange(new OleDbParameter[] {
                    new OleDbParameter("@fullname", "%"+SearchParameters+"%"),
                    new OleDbParameter("@BaseAddress","%"+SearchParameters+"%"),
                    new OleDbParameter("@SubOfBaseAddress","%"+SearchParameters+"%"),
                    new OleDbParameter("@POSID","%"+SearchParameters+"%"),
                    new OleDbParameter("@Username","%"+SearchParameters+"%"),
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
                    // The cast assumes COUNT(*) comes back as a boxed 32-bit int; the value is
                    // then widened to double.
                    nor = (int)cmd.ExecuteScalar();
                }
            }
            return nor;
        }

        /// <summary>
        /// Returns null when no row has this c_id. Unlike AllRecords, it fills PosKey and
        /// GCPassword.
        /// </summary>
        public GCloud SelectSingleRecord(int id)
        {
            GCloud v = null;
            OleDbCommand xcmd = new OleDbCommand();
            // id is an int, so its digits go straight into the SQL text.
            xcmd.CommandText = "select * from GCloud where [c_id] = " + id;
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
                            // Only the first row is read. The id is read as plain c_id because no
                            // join is involved.
                            rdr.Read();
                            // AskBeforeSubmit keeps the raw column text here rather than "Yes" or
                            // "No", while _Status is still mapped to display text.
                            v = new GCloud { ID = rdr["c_id"].ToString(), FullName = rdr["fullname"].ToString(), BaseAddress = rdr["BaseAddress"].ToString(), SubOfBaseAddress = rdr["SubOfBaseAddress"].ToString(), POSID = rdr["PosId"].ToString(), PosKey = rdr["PosKey"].ToString(), GCUsername = rdr["Username"].ToString(), GCPassword = rdr["Password"].ToString(), AskBeforeSubmit = rdr["AskBeforeSubmit"].ToString(), _Status = rdr["c_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable", _Date = rdr["Date"].ToString(), _Time = rdr["Time"].ToString(), _Year = rdr["Year"].ToString(), IsSelected = false };
                        }
                    }
                }
            }
            return v;
        }

    }
}
