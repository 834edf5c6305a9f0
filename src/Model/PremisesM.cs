/*
 * Reads and writes premises records through OleDb, mapping them to and from Premise objects.
 * Insert, Update and Delete each build a parameterized command and hand it to
 * SqlQueries.SqlCommandExec, returning its Boolean. AllRecords serves one page of the list.
 * GetOneSelectCommand first calls GetTotalNumberOfRecords with the same search text to size the
 * last page, then builds a nested TOP query, which AllRecords runs on its own connection before
 * mapping each row. SelectSingleRecord loads one row by id with the ids and flags the list leaves
 * out. Each read opens and disposes its own connection, and the class holds no state between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;

namespace POS.Model
{
    /// <summary>
    /// Has no fields; every method creates the helpers it needs (SqlQueries, DbConn, CommonUE)
    /// afresh, so calls do not depend on each other's order.
    /// </summary>
    public class PremisesM
    {
        // Premise Insert
        public Boolean Insert(Premise pm)
        {
            #region "Insert Query"
            OleDbCommand cmd = new OleDbCommand();
            // pm_id is not among the inserted columns, so pm.ID plays no part in an insert.
            // isActivationPremise and the Date, Time and Year stamps are written here from the
            // object, and Update never changes them afterwards.
            cmd.CommandText = "INSERT INTO Premises ([Pm_type], [Pm_name], [Pm_address], [isStaticTaxEnabled], [Pm_taxid], [isTaxIncludedInProdPrice], [Pm_currencyid], [isVmsDefaultISF], [Pm_vmsid], [isFbrDefaultISF], [Pm_fbrid], [isPraDefaultISF], [Pm_praid], [isCloudEnabled], [Pm_cloudid], [Pm_ntn], [Pm_strn], [Pm_website], [Pm_phone], [Pm_city], [Pm_province], [Pm_zpCode], [Pm_country], [Pm_cpName], [Pm_cpPhone], [Pm_cpEmail], [Pm_cpDesignation], [Pm_image], [Pm_status], [isActivationPremise], [Date], [Time], [Year]) VALUES(@Pm_type, @Pm_name, @Pm_address, @isStaticTaxEnabled, @Pm_tax, @isTaxIncludedInProdPrice, @Pm_currecny, @isVmsDefaultISF, @Pm_vms, @isFbrDefaultISF, @Pm_fbr, @isPraDefaultISF, @Pm_pra, @isCloudEnabled, @CloudId, @Pm_ntn, @Pm_strn, @Pm_website, @Pm_Phone, @Pm_city, @Pm_province, @Pm_zpCode, @Pm_country, @Pm_cpName, @Pm_cpPhone, @Pm_cpEmail, @Pm_cpDesignation, @Image, @Status, @isActivationPremise, @Date, @Time, @Year)";
            // OleDb binds parameters by position, not by name, so the names below are labels only.
            // The values must follow the exact order of the placeholders in VALUES; swapping two
            // entries would silently store each value in the other's column.
            cmd.Parameters.AddRange(new OleDbParameter[] {
            new OleDbParameter("@Pm_type", pm.Type),
            new OleDbParameter("@Pm_name", pm.FullName),
            new OleDbParameter("@Pm_address", pm.Address),
            new OleDbParameter("@isStaticTaxEnabled", pm.isStaticTaxEnabled),
            new OleDbParameter("@Pm_tax", pm.TaxId),
            new OleDbParameter("@isTaxIncludedInProdPrice", pm.isTaxIncludedInProdPrice),
            new OleDbParameter("@Pm_currecny", pm.CurrencyId),
            new OleDbParameter("@isVmsDefaultISF", pm.isVmsDefaultISF),
            new OleDbParameter("@Pm_vms", pm.VMSId),
            new OleDbParameter("@isFbrDefaultISF", pm.isFbrDefaultISF),
            new OleDbParameter("@Pm_fbr", pm.FBRId),
            new OleDbParameter("@isPraDefaultISF", pm.isPraDefaultISF),
            new OleDbParameter("@Pm_pra", pm.PRAId),
            new OleDbParameter("@isCloudEnabled", pm.isCloudEnabled),
            new OleDbParameter("@CloudId", pm.CloudId),
            new OleDbParameter("@Pm_ntn", pm.NTN),
            new OleDbParameter("@Pm_strn", pm.STRN),
            new OleDbParameter("@Pm_website", pm.Website),
            new OleDbParameter("@Pm_Phone", pm.Phone),
            new OleDbParameter("@Pm_city", pm.City),
            new OleDbParameter("@Pm_province", pm.Province),
            new OleDbParameter("@Pm_zpCode", pm.Code),
            new OleDbParameter("@Pm_country", pm.Country),
            new OleDbParameter("@Pm_cpName", pm.CpName),
            new OleDbParameter("@Pm_cpPhone", pm.CpPhone),
            new OleDbParameter("@Pm_cpEmail", pm.CpEmail),
            new OleDbParameter("@Pm_cpDesignation", pm.CpDesignation),
            new OleDbParameter("@Image", pm._Image),
            new OleDbParameter("@Status", pm._Status),
            new OleDbParameter("@isActivationPremise", pm.isActivationPremise),
            new OleDbParameter("@Date", pm._Date),
            new OleDbParameter("@Time", pm._Time),
            new OleDbParameter("@Year", pm._Year),

            });
            #endregion

            // No connection is set on the command here; SqlQueries.SqlCommandExec runs it and its
            // Boolean is returned unchanged.
            return new SqlQueries().SqlCommandExec(cmd);
        } // Insert

        // Premise Update
        public Boolean Update(Premise pm)
        {
            #region "Update Query"
            OleDbCommand cmd = new OleDbCommand();
            // Rewrites every editable column of the row whose pm_id equals pm.ID. It leaves
            // isActivationPremise and the Date, Time and Year columns as they were. An ID that
            // matches no row changes nothing.
            cmd.CommandText = "Update Premises set Premises.Pm_type = @Pm_type, Premises.Pm_name = @Pm_name, Premises.Pm_address = @Pm_address, Premises.isStaticTaxEnabled = @isStaticTaxEnabled, Premises.Pm_taxid = @Pm_tax, Premises.isTaxIncludedInProdPrice = @isTaxIncludedInProdPrice, Premises.Pm_currencyid = @Pm_currecny, Premises.isVmsDefaultISF = @isVmsDefaultISF, Premises.Pm_vmsid = @Pm_vms, Premises.isFbrDefaultISF = @isFbrDefaultISF, Premises.Pm_fbrid = @Pm_fbr, Premises.isPraDefaultISF = @isPraDefaultISF, Premises.Pm_praid = @Pm_pra, Premises.isCloudEnabled = @isCloudEnabled, Premises.Pm_cloudid = @CloudId, Premises.Pm_ntn = @Pm_ntn, Premises.Pm_strn = @Pm_strn, Premises.Pm_website = @Pm_website, Premises.Pm_Phone = @Pm_Phone, Premises.Pm_city = @Pm_city, Premises.Pm_province = @Pm_province, Premises.Pm_zpCode = @Pm_zpCode, Premises.Pm_country = @Pm_country, Premises.Pm_cpName = @Pm_cpName, Premises.Pm_cpPhone = @Pm_cpPhone, Premises.Pm_cpEmail = @Pm_cpEmail, Premises.Pm_cpDesignation = @Pm_cpDesignation, Premises.Pm_image = @Pm_image, Premises.Pm_status = @Status where Premises.pm_id = @Id";
            // @Id comes last because its placeholder is the last one in the statement. With
            // positional binding, moving it earlier would shift every later value into the wrong
            // column and compare pm_id against the wrong value.
            cmd.Parameters.AddRange(new OleDbParameter[] {
            new OleDbParameter("@Pm_type", pm.Type),
            new OleDbParameter("@Pm_name", pm.FullName),
            new OleDbParameter("@Pm_address", pm.Address),
            new OleDbParameter("@isStaticTaxEnabled", pm.isStaticTaxEnabled),
            new OleDbParameter("@Pm_tax", pm.TaxId),
            new OleDbParameter("@isTaxIncludedInProdPrice", pm.isTaxIncludedInProdPrice),
            new OleDbParameter("@Pm_currecny", pm.CurrencyId),
            new OleDbParameter("@isVmsDefaultISF", pm.isVmsDefaultISF),
            new OleDbParameter("@Pm_vms", pm.VMSId),
            new OleDbParameter("@isFbrDefaultISF", pm.isFbrDefaultISF),
            new OleDbParameter("@Pm_fbr", pm.FBRId),
            new OleDbParameter("@isPraDefaultISF", pm.isPraDefaultISF),
            new OleDbParameter("@Pm_pra", pm.PRAId),
            new OleDbParameter("@isCloudEnabled", pm.isCloudEnabled),
            new OleDbParameter("@CloudId", pm.CloudId),
            new OleDbParameter("@Pm_ntn", pm.NTN),
            new OleDbParameter("@Pm_strn", pm.STRN),
            new OleDbParameter("@Pm_website", pm.Website),
            new OleDbParameter("@Pm_Phone", pm.Phone),
            new OleDbParameter("@Pm_city", pm.City),
            new OleDbParameter("@Pm_province", pm.Province),
            new OleDbParameter("@Pm_zpCode", pm.Code),
            new OleDbParameter("@Pm_country", pm.Country),
            new OleDbParameter("@Pm_cpName", pm.CpName),
            new OleDbParameter("@Pm_cpPhone", pm.CpPhone),
            new OleDbParameter("@Pm_cpEmail", pm.CpEmail),
            new OleDbParameter("@Pm_cpDesignation", pm.CpDesignation),
            new OleDbParameter("@Pm_image", pm._Image),
            new OleDbParameter("@Status", pm._Status),
            new OleDbParameter("@Id", pm.ID)
            });
            #endregion

            // As in Insert, the outcome is whatever SqlCommandExec reports for the command.
            return new SqlQueries().SqlCommandExec(cmd);
        } // Update

        //Load All data on DataGridView
        public List<Premise> AllRecords(Int32 CurrentPage, Int32 RecordsToLoad, String SearchParameters)
        {
            // Rows are added in the order the query returns them, ascending by pm_id; a page with
            // no rows yields an empty list, never null.
            List<Premise> FBR = new List<Premise>();
            // The command from GetOneSelectCommand is attached to this connection. That helper's
            // count query has already run on a separate connection before this one opens.
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            {
                //get command
                using (OleDbCommand cmd = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters))
                {
                    //join
                    cmd.Connection = conn;

                    // open the connection
                    if (conn.State != ConnectionState.Open)
                        conn.Open();

                    // get a data reader
                    using (OleDbDataReader reader = cmd.ExecuteReader())
                    {
                        // iterate through data
                        while (reader.Read())
                        {
                            // SELECT * over the join returns pm_id from both bar and t, so the id
                            // is read by its qualified name t.pm_id, while columns that appear
                            // once are read by plain name. Only the text forms of the flags are
                            // filled, isTaxIncludedInProdPrice excepted, so the other bool flags
                            // stay false, and the linked ids and _Image stay null on these
                            // objects. PImage comes from CommonUE.GetProfileImage, given the
                            // stored image text and a pack URI to a bundled premises picture.
                            FBR.Add(new Premise
                            {
                                ID = reader["t.pm_id"].ToString(),
                                Type = reader["Pm_type"].ToString(),
                                FullName = reader["Pm_name"].ToString(),
                                Address =  reader["Pm_address"].ToString(),
                                isStaticTaxEnabledText = new CommonUE().ConvertToBooleanVHE(reader["isStaticTaxEnabled"]) == true ? "Yes" : "No",
                                TaxName = reader["t_fullName"].ToString(),
                                isTaxIncludedInProdPrice = Convert.ToBoolean(reader["isTaxIncludedInProdPrice"]),
                                CurrencyName = reader["c_fullName"].ToString(),
                                isVmsDefaultISFText = new CommonUE().ConvertToBooleanVHE(reader["isVmsDefaultISF"]) == true ? "Yes" : "No",
                                VMSName = reader["v_fullname"].ToString(),
                                isFbrDefaultISFText = new CommonUE().ConvertToBooleanVHE(reader["isFbrDefaultISF"]) == true ? "Yes" : "No",
                                FBRName = reader["f_fullname"].ToString(),
                                isPraDefaultISFText = new CommonUE().ConvertToBooleanVHE(reader["isPraDefaultISF"]) == true ? "Yes" : "No",
                                PRAName = reader["p_fullname"].ToString(),
                                isCloudEnabledText = new CommonUE().ConvertToBooleanVHE(reader["isCloudEnabled"]) == true ? "Yes" : "No",
                                CloudName = reader["gc_fullname"].ToString(),
                                NTN = reader["Pm_ntn"].ToString(),
                                STRN = reader["Pm_strn"].ToString(),
                                Website = reader["Pm_website"].ToString(),
                                Phone = reader["Pm_phone"].ToString(),
                                City = reader["Pm_city"].ToString(),
                                Province = reader["Pm_province"].ToString(),
                                Code = reader["Pm_zpCode"].ToString(),
                                Country = reader["Pm_country"].ToString(),
                                CpName = reader["Pm_cpName"].ToString(),
                                CpPhone = reader["Pm_cpPhone"].ToString(),
                                CpEmail = reader["Pm_cpEmail"].ToString(),
                                CpDesignation = reader["Pm_cpDesignation"].ToString(),
                                PImage = new CommonUE().GetProfileImage(reader["Pm_image"].ToString(), "pack://application:,,,/assets/_imgs/pos_premises.png"),
                                _Status = reader["Pm_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                                _Date = reader["Date"].ToString(),
                                _Time = reader["Time"].ToString(),
                                _Year = reader["Year"].ToString(),
                                IsSelected = false
                            }
                            );
                        }
                    }
                }
            }
            return FBR;
        } // All Records

        // Get Select
        private OleDbCommand GetOneSelectCommand(Int32 CurrentPage, Int32 RecordsToLoad, string SearchParameters)
        {
            // Get Command
            OleDbCommand cmd = new OleDbCommand();

            // On the last page only the rows not shown on earlier pages are taken.
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters) - (CurrentPage - 1) * RecordsToLoad;
            // With 25 matching rows, page 3 and size 10, remaining is 25 - 20 = 5 and take is 5,
            // so the middle query keeps ranks 21 to 25. Taking 10 there would reach back to ranks
            // 16 to 20 and repeat page 2. When remaining is 0 or less, take stays RecordsToLoad.
            // For example, with 15 rows and page 3, the query returns ranks 6 to 15 rather than
            // nothing.
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;

            // Null and empty text both take the unfiltered query. Text made only of spaces counts
            // as a search and is matched as a substring like any other text.
            if (String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                // Access paging with nested TOP. The inner query takes the first
                // CurrentPage*RecordsToLoad ids ascending, and the middle query keeps the last
                // RecordsToLoad of them, or only the remaining ones on the last page. The outer
                // join brings back full rows, sorted ascending.
                // With page 3 and size 10, the inner query returns 30 ids, the middle one ids
                // ranked 21 to 30, and the output lists those ids in ascending order. Pages count
                // from 1.
                cmd.CommandText = "SELECT * FROM " +
                    "( " +
                    "SELECT TOP " + take.ToString() + " pm_id FROM " +
                    "( SELECT TOP " + (CurrentPage * RecordsToLoad).ToString() + " pm_id FROM PremisesView " +
                    "  ORDER BY pm_id ASC ) AS foo " +
                    "ORDER BY pm_id DESC " +
                    ") AS bar " +
                    "INNER JOIN " +
                    "PremisesView AS t " +
                    "ON " +
                    "bar.pm_id = t.pm_id " +
                    "ORDER BY bar.pm_id;";
            }
            else
            {
                // The search filter sits in the innermost query, so ranking and paging run over
                // matching rows only; the outer join back to the unfiltered view just fills in
                // full rows for the chosen ids. The TOP counts are built into the SQL as integers,
                // and only the search text travels as parameters. This filter must stay identical
                // to the one in GetTotalNumberOfRecords, or take is computed from a different row
                // count than the one being paged.
                cmd.CommandText = "SELECT * FROM " +
                   "( " +
                   "SELECT TOP " + take.ToString() + " pm_id FROM " +
                   "( SELECT TOP " + (CurrentPage * RecordsToLoad).ToString() + " pm_id FROM PremisesView where " +
                    "Pm_type like @Pm_type or " +
                    " Pm_name like @Pm_name or " +
                    " Pm_address like @Pm_address or " +
                    " t_fullname like @Pm_tax or " +
                    " v_fullname like @Pm_vms or " +
                    " f_fullname like @Pm_fbr or " +
                    " p_fullname like @Pm_pra or " +
                    " gc_fullname like @Pm_cloud or " +
                    " Pm_ntn like @Pm_ntn or " +
                    " Pm_strn like @Pm_strn or " +
                    " Pm_website like @Pm_website or " +
                    " Pm_phone like @Pm_Phone or " +
                    " Pm_city like @Pm_city or " +
                    " Pm_province like @Pm_province or " +
                    " Pm_zpCode like @Pm_zpCode or " +
                    " Pm_country like @Pm_country or " +
                    " Pm_cpName like @Pm_cpName or " +
                    " Pm_cpPhone like @Pm_cpPhone or " +
                    " Pm_cpEmail like @Pm_cpEmail or " +
                    " Pm_cpDesignation like @Pm_cpDesignation or " +
                    " Date like @Date or Time like @Time or Year like @Year " +
                    " ORDER BY pm_id ASC ) AS foo " +
                   "ORDER BY pm_id DESC " +
                   ")  " +
                    "AS bar " +
                   "INNER JOIN " +
                   "PremisesView AS t " +
                   "ON " +
                   "bar.pm_id = t.pm_id " +
                   "ORDER BY bar.pm_id;";

                // All 23 parameters carry the same %text% pattern, so each LIKE is a substring
                // match and a row qualifies if any listed column contains the text. Because
                // binding is positional, this list must follow the placeholders above one for one.
                // A % typed in the search text itself also acts as a wildcard.
                cmd.Parameters.AddRange(new OleDbParameter[] {
                    new OleDbParameter("@Pm_type", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_name", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_address", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_tax", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_vms", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_fbr", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_pra", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_cloud", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_ntn", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_strn", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_website", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_Phone", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_city", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_province", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_zpCode", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_country", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_cpName", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_cpPhone", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_cpEmail", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Pm_cpDesignation", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Date", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Time", "%"+ SearchParameters + "%"),
                    new OleDbParameter("@Year", "%"+ SearchParameters + "%")
                });
            }
            // The command is returned without a connection; AllRecords attaches its own and
            // disposes the command through its using block.
            return cmd;
        } // GetOneSelect

        // GetTotalNumberOfRecords
        public Double GetTotalNumberOfRecords(String SearchParameters)
        {
            Double Total = 0;
            using (OleDbCommand cmd = new OleDbCommand())
            {
                // Uses the same null-or-empty test as GetOneSelectCommand, so both methods pick
                // matching branches for a given search text.
                if (String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
                {
                    cmd.CommandText = "SELECT COUNT(*) FROM PremisesView";
                }
                else
                {
                    // This WHERE clause repeats the one in GetOneSelectCommand column for column.
                    // If either is changed alone, the count no longer matches the rows being
                    // paged, and the last-page size in take comes out wrong.
                    cmd.CommandText = " SELECT COUNT(*) FROM PremisesView where " +
                        " Pm_type like @Pm_type or " +
                        " Pm_name like @Pm_name or " +
                        " Pm_address like @Pm_address or " +
                        " t_fullname like @Pm_tax or " +
                        " v_fullname like @Pm_vms or " +
                        " f_fullname like @Pm_fbr or " +
                        " p_fullname like @Pm_pra or " +
                        " gc_fullname like @Pm_cloud or " +
                        " Pm_ntn like @Pm_ntn or " +
                        " Pm_strn like @Pm_strn or " +
                        " Pm_website like @Pm_website or " +
                        " Pm_phone like @Pm_Phone or " +
                        " Pm_city like @Pm_city or " +
                        " Pm_province like @Pm_province or " +
                        " Pm_zpCode like @Pm_zpCode or " +
                        " Pm_country like @Pm_country or " +
                        " Pm_cpName like @Pm_cpName or " +
                        " Pm_cpPhone like @Pm_cpPhone or " +
                        " Pm_cpEmail like @Pm_cpEmail or " +
                        " Pm_cpDesignation like @Pm_cpDesignation or " +
                        " Date like @Date or Time like @Time or Year like @Year ";

                    // The same 23 positional %text% values, in the same order as the placeholders
                    // above.
                    cmd.Parameters.AddRange(new OleDbParameter[] {
                            new OleDbParameter("@Pm_type", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_name", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_address", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_tax", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_vms", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_fbr", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_pra", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_cloud", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_ntn", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_strn", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_website", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_Phone", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_city", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_province", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_zpCode", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_country", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_cpName", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_cpPhone", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_cpEmail", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Pm_cpDesignation", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Date", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Time", "%"+ SearchParameters + "%"),
                            new OleDbParameter("@Year", "%"+ SearchParameters + "%")
                        });
                }
                // Each count opens its own connection, separate from the one AllRecords uses for
                // the page, so every page load makes two trips to the database.
                using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
                {
                    cmd.Connection = conn;
                    if (conn.State != ConnectionState.Open)
                        conn.Open();
                    // The cast unboxes the COUNT result as an int, so the provider must return a
                    // 32-bit integer here; the value is then widened to Double for the return.
                    Total = (int)cmd.ExecuteScalar();

                }
            }
            return Total;
        } //GetTotalNumberOfRecords

        // Delete 
        public Boolean Delete(Int32 Id)
        {
            #region "Delete Query"
            OleDbCommand cmd = new OleDbCommand();
            // Only a row whose isActivationPremise is '0' is removed. Deleting the activation
            // premise, or an id that does not exist, matches no row, and the Boolean returned in
            // that case is whatever SqlCommandExec reports.
            cmd.CommandText = "delete from Premises where Premises.pm_id = @Id and isActivationPremise = '0'";
            cmd.Parameters.AddRange(new OleDbParameter[] {
            new OleDbParameter("@Id", Id)
            });
            #endregion

            return new SqlQueries().SqlCommandExec(cmd);
        } // Delete

        /// <summary>
        /// Loads one row from PremisesView by id, filling the bool flags, the linked ids and names,
        /// and the raw image text that AllRecords leaves out. The Yes/No text members stay null on
        /// this object.
        /// </summary>
        public Premise SelectSingleRecord(Int32 id)
        {
            // Stays null when no row has the given id, and that null is what the caller receives.
            Premise entry = null;
            using (OleDbCommand cmd = new OleDbCommand())
            {
                cmd.CommandText = "select * from PremisesView where [pm_id] = " + id;
                using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
                {
                    cmd.Connection = conn;
                    if (conn.State != ConnectionState.Open)
                        conn.Open();
                    using (OleDbDataReader reader = cmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            // Only the first row is read; any further rows with the same id are
                            // ignored.
                            reader.Read();
                            // There is no join here, so pm_id appears once and is read by its
                            // plain name. PImage comes from CommonUE.GetAppIconImage with no
                            // default picture passed, unlike the list load. _Image keeps the
                            // stored text, so a later Update writes the same image value back
                            // unless it is changed. Status becomes display text exactly as in
                            // AllRecords.
                            entry = new Premise
                            {
                                ID = reader["pm_id"].ToString(),
                                Type = reader["Pm_type"].ToString(),
                                FullName = reader["Pm_name"].ToString(),
                                Address = reader["Pm_address"].ToString(),
                                isStaticTaxEnabled = new CommonUE().ConvertToBooleanVHE(reader["isStaticTaxEnabled"]),
                                TaxId = reader["Pm_taxid"].ToString(),
                                isTaxIncludedInProdPrice = Convert.ToBoolean(reader["isTaxIncludedInProdPrice"]),
                                TaxName = reader["t_fullname"].ToString(),
                                CurrencyId = reader["Pm_currencyid"].ToString(),
                                CurrencyName = reader["c_fullname"].ToString(),
                                isVmsDefaultISF = new CommonUE().ConvertToBooleanVHE(reader["isVmsDefaultISF"]),
                                VMSId = reader["Pm_vmsid"].ToString(),
                                VMSName = reader["v_fullname"].ToString(),
                                isFbrDefaultISF = new CommonUE().ConvertToBooleanVHE(reader["isFbrDefaultISF"]),
                                FBRId = reader["Pm_fbrid"].ToString(),
                                FBRName = reader["f_fullname"].ToString(),
                                isPraDefaultISF = new CommonUE().ConvertToBooleanVHE(reader["isPraDefaultISF"]),
                                PRAId = reader["Pm_praid"].ToString(),
                                PRAName = reader["p_fullname"].ToString(),
                                isCloudEnabled = new CommonUE().ConvertToBooleanVHE(reader["isCloudEnabled"]),
                                CloudId = reader["Pm_cloudid"].ToString(),
                                CloudName = reader["gc_fullname"].ToString(),
                                NTN = reader["Pm_ntn"].ToString() == null ? "" : reader["Pm_ntn"].ToString(),
                                STRN = reader["Pm_strn"].ToString() == null ? "" : reader["Pm_strn"].ToString(),
                                Website = reader["Pm_website"].ToString(),
                                Phone = reader["Pm_phone"].ToString(),
                                City = reader["Pm_city"].ToString(),
                                Province = reader["Pm_province"].ToString(),
                                Code = reader["Pm_zpCode"].ToString(),
                                Country = reader["Pm_country"].ToString(),
                                CpName = reader["Pm_cpName"].ToString(),
                                CpPhone = reader["Pm_cpPhone"].ToString(),
                                CpEmail = reader["Pm_cpEmail"].ToString(),
                                CpDesignation = reader["Pm_cpDesignation"].ToString(),
                                PImage = new CommonUE().GetAppIconImage(reader["Pm_image"].ToString()),
                                _Image = reader["Pm_image"].ToString(),
                                _Status = reader["Pm_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                                _Date = reader["Date"].ToString(),
                                _Time = reader["Time"].ToString(),
                                _Year = reader["Year"].ToString()
                            };
                        }
                    }
                }
            }
                return entry;
        } // SelectSingleRecord

    } // Class
}
