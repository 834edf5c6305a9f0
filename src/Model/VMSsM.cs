/*
 * Stores and reads VMS records in the Vmss table over OleDb. Insert, Update and Delete pass a
 * parameterised command to SqlQueries.SqlCommandExec and return its bool. The read methods open
 * their own DbConn connection and map rows into VMS, showing v_Status '1' as inactive and any
 * other value as active. AllRecords gets its page query from GetOneSelectCommand, which first
 * counts matching rows with GetTotalNumberOfRecords. The two read paths fill AskBeforeSubmit
 * differently: the page list converts it to "Yes" or "No", while SelectSingleRecord keeps the raw
 * column text.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace POS.Model
{
    public class VMSsM
    {
        public bool Insert(VMS v)
        {
            OleDbCommand com = new OleDbCommand();
            com.CommandText = "INSERT INTO Vmss ([fullname], [BaseAddress], [SubOfBaseAddress], [Pac], [InstalledCertificatename], [AskBeforeSubmit], [v_Status], [Date], [Time], [Year]) VALUES(@fullname, @BaseAddress, @SubOfBaseAddress, @Pac, @InstalledCertificatename, @AskBeforeSubmit, @Status, @Date, @Time, @Year)";
            com.Parameters.AddRange(new OleDbParameter[]{
            new OleDbParameter("@FullName", v.FullName ),
            new OleDbParameter("@BaseAddress", v.BaseAddress),
            new OleDbParameter("@SubOfBaseAddress", v.SubOfBaseAddress),
            new OleDbParameter("@Pac", v.PAC ),
            new OleDbParameter("@InstalledCertificatename", v.InstalledCertificateName ),
            new OleDbParameter("@AskBeforeSubmit", v.AskBeforeSubmit),
            new OleDbParameter("@Status", v._Status ),
            new OleDbParameter("@Date", v._Date ),
            new OleDbParameter("@Time", v._Time ),
            new OleDbParameter("@Year", v._Year ) });
            return new SqlQueries().SqlCommandExec(com);
        }
        /// <summary>
        /// Date, Time and Year are not changed. v.ID is bound last to fill the v_id test at the end
        /// of the statement.
        /// </summary>
        public bool Update(VMS v)
        {
            OleDbCommand com = new OleDbCommand();
            com.CommandText = "Update Vmss set Vmss.fullname = @fullname, Vmss.BaseAddress = @BaseAddress, Vmss.SubOfBaseAddress = @SubOfBaseAddress, Vmss.Pac = @Pac, Vmss.InstalledCertificatename = @InstalledCertificatename, Vmss.AskBeforeSubmit = @AskBeforeSubmit, Vmss.v_Status = @Status where Vmss.v_id = @Id";
            com.Parameters.AddRange(new OleDbParameter[]{
            new OleDbParameter("@fullname", v.FullName ),
            new OleDbParameter("@BaseAddress", v.BaseAddress),
            new OleDbParameter("@SubOfBaseAddress", v.SubOfBaseAddress),
            new OleDbParameter("@Pac", v.PAC ),
            new OleDbParameter("@InstalledCertificatename", v.InstalledCertificateName ),
            new OleDbParameter("@AskBeforeSubmit", v.AskBeforeSubmit ),
            new OleDbParameter("@Status", v._Status ),
            new OleDbParameter("@Id", v.ID ) });
            return new SqlQueries().SqlCommandExec(com);
        }
        public bool Delete(int Id)
        {
            OleDbCommand com = new OleDbCommand();
            com.CommandText = "delete from Vmss where Vmss.v_id = @tId ";
            com.Parameters.AddRange(new OleDbParameter[]{ new OleDbParameter("@Id", Id ) });
            return new SqlQueries().SqlCommandExec(com);
        }
        /// <summary>
        /// Returns one page of records in ascending v_id order, or an empty list. The join makes
        /// v_id appear twice, so the id is read through the alias as 't.v_id'.
        /// </summary>
        public List<VMS> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            List<VMS> Values = new List<VMS>();

            using (OleDbConnection ExpDataConn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand com = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters))
            {
                com.Connection = ExpDataConn;
                if (ExpDataConn.State != ConnectionState.Open)
                {
                    ExpDataConn.Open();
                }
                using (OleDbDataReader Read = com.ExecuteReader())
                {
                    while (Read.Read())
                    {
                        // AskBeforeSubmit becomes "Yes" only when ConvertToBooleanVHE returns
                        // true; every other result shows as "No".
                        Values.Add(new VMS
                        {
                            ID = Read["t.v_id"].ToString(),
                            FullName = Read["fullname"].ToString(),
                            BaseAddress = Read["BaseAddress"].ToString(),
                            SubOfBaseAddress = Read["SubOfBaseAddress"].ToString(),
                            PAC = Read["Pac"].ToString(),
                            InstalledCertificateName = Read["InstalledCertificatename"].ToString(),
                            AskBeforeSubmit = (new CommonUE().ConvertToBooleanVHE(Read["AskBeforeSubmit"]) == true ? "Yes" : "No"),
                            _Status = Read["v_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                            _Date = Read["Date"].ToString(),
                            _Time = Read["Time"].ToString(),
                            _Year = Read["Year"].ToString(),
                            IsSelected = false
                        });
                    }
                }
            }
            return Values;
        }
        /// <summary>
        /// Builds the page query. The innermost TOP takes the first CurrentPage × RecordsToLoad ids
        /// in ascending order, and the middle TOP keeps the last RecordsToLoad of those, or only the
        /// rows left when the last page is short. The outer
        /// join then fetches the full rows and restores ascending order. With page 3 at 10 per
        /// page, it takes ids ranked 1–30 and keeps 21–30. CurrentPage counts from 1; page 0 asks
        /// for TOP 0.
        /// </summary>
        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            OleDbCommand com = new OleDbCommand();
            // Uses the count of matching rows, not of the whole table. For example, 7 matches at 5
            // per page on page 2 leaves 7 − 5 = 2.
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters) - (CurrentPage - 1) * RecordsToLoad;
            // In that example take is 2, so the middle TOP keeps ids ranked 6–7. A page at or past
            // the end (remaining ≤ 0) keeps the full RecordsToLoad.
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;

            // This table has no status filter, so an empty search selects every row.
            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                com.CommandText = "SELECT * FROM ( SELECT TOP " + take.ToString() + " v_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad).ToString() + " v_id FROM Vmss   ORDER BY v_id ASC ) AS foo ORDER BY v_id DESC ) AS bar INNER JOIN Vmss AS t ON bar.v_id = t.v_id ORDER BY bar.v_id;";
            }
            else
            {
                // No condition is ANDed after the ORs here, so they need no parentheses. v_Status
                // and AskBeforeSubmit are not among the eight searched columns.
                com.CommandText = "SELECT * FROM ( SELECT TOP " + take.ToString() + " v_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad).ToString() + " v_id FROM Vmss  where fullname like @fullname or BaseAddress like @BaseAddress or SubOfBaseAddress like @SubOfBaseAddress or Pac like @Pac or InstalledCertificatename like @InstalledCertificatename or Date like @Date or Time like @Time or Year like @Year  ORDER BY v_id ASC ) AS foo ORDER BY v_id DESC )  AS bar INNER JOIN Vmss AS t ON bar.v_id = t.v_id ORDER BY bar.v_id;";
                // The eight values must stay in the order of the LIKE placeholders above, and each
                // one wraps the search text in % for a substring match.
                com.Parameters.AddRange(new OleDbParameter[]{new OleDbParameter("@fullname","%"+ SearchParameters +"%" ),
                new OleDbParameter("@BaseAddress","%"+ SearchParameters +"%" ),
                new OleDbParameter("@SubOfBaseAddress","%"+ SearchParameters +"%" ),
                new OleDbParameter("@Pac","%"+ SearchParameters +"%" ),
                new OleDbParameter("@InstalledCertificatename","%"+ SearchParameters +"%" ),
                new OleDbParameter("@Date","%"+ SearchParameters +"%" ),
                new OleDbParameter("@Time","%"+ SearchParameters +"%" ),
                new OleDbParameter("@Year","%"+ SearchParameters +"%" ) });
            }

            return com;
        }
        /// <summary>
        /// Must apply the same WHERE clause as GetOneSelectCommand, which uses this count to trim
        /// the last page.
        /// </summary>
        public double GetTotalNumberOfRecords(string SearchParameters)
        {
            double TotalRows = 0;
            OleDbCommand results = new OleDbCommand();

            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                results.CommandText = "SELECT COUNT(*) FROM Vmss ";
            }
            else
            {
                results.CommandText = " SELECT COUNT(*) FROM Vmss where fullname like @fullname or BaseAddress like @BaseAddress or SubOfBaseAddress like @SubOfBaseAddress or Pac like @Pac or InstalledCertificatename like @InstalledCertificatename or Date like @Date or Time like @Time or Year like @Year ";
                results.Parameters.AddRange(new OleDbParameter[]{new OleDbParameter("@fullname", "%" + SearchParameters + "%" ),
                new OleDbParameter("@BaseAddress", "%" + SearchParameters + "%" ),
                new OleDbParameter("@SubOfBaseAddress", "%" + SearchParameters + "%"),
                new OleDbParameter("@Pac", "%" + SearchParameters + "%" ),
                new OleDbParameter("@InstalledCertificatename", "%"+ SearchParameters +"%" ),
                new OleDbParameter("@Date", "%"+ SearchParameters +"%" ),
                new OleDbParameter("@Time", "%"+ SearchParameters +"%" ),
                new OleDbParameter("@Year", "%"+ SearchParameters +"%" ) });
            }

            using (OleDbConnection ExpDataConn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand com = results)
            {
                com.Connection = ExpDataConn;
                if (ExpDataConn.State != ConnectionState.Open)
                {
                    ExpDataConn.Open();
                }
                // The (int) cast unboxes COUNT(*) and depends on the provider returning a 32-bit
                // integer.
                TotalRows = (int)com.ExecuteScalar();
            }

            return TotalRows;
        }
        /// <summary>
        /// Returns the record with this v_id, or null when none exists. The id is written into the
        /// SQL as digits, so no parameter is needed.
        /// </summary>
        public VMS SelectSingleRecord(int id)
        {
            VMS Values = null;

            OleDbCommand results = new OleDbCommand();
            results.CommandText = "select * from Vmss where [v_id] = " + id.ToString();
            using (OleDbConnection ExpDataConn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand com = results)
            {
                com.Connection = ExpDataConn;
                if (ExpDataConn.State != ConnectionState.Open)
                {
                    ExpDataConn.Open();
                }
                using (OleDbDataReader Read = com.ExecuteReader())
                {
                    // Reads only the first row. Unlike AllRecords, AskBeforeSubmit is kept as the
                    // column's raw text instead of "Yes" or "No".
                    if (Read.HasRows)
                    {
                        Read.Read();

                        Values = new VMS
                        {
                            ID = Read["v_id"].ToString(),
                            FullName = Read["fullname"].ToString(),
                            BaseAddress = Read["BaseAddress"].ToString(),
                            SubOfBaseAddress = Read["SubOfBaseAddress"].ToString(),
                            PAC = Read["Pac"].ToString(),
                            InstalledCertificateName = Read["InstalledCertificatename"].ToString(),
                            AskBeforeSubmit = Read["AskBeforeSubmit"].ToString(),
                            _Status = Read["v_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                            _Date = Read["Date"].ToString(),
                            _Time = Read["Time"].ToString(),
                            _Year = Read["Year"].ToString(),
                            IsSelected = false
                        };
                    }
                }
            }

            return Values;
        }
    }
}
