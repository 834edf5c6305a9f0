/*
 * Stores and reads product categories in the dbo_Pos_Cats_of_Prods table over OleDb. Insert,
 * Update and Delete each build a parameterised command and return the bool from
 * SqlQueries.SqlCommandExec. The read methods open their own DbConn connection, run a query and
 * map rows into ProductCategory, turning status '1' into the inactive label and any other value
 * into the active one. AllProductsCategories gets its query from GetOneSelectCommand, which first
 * calls GetTotalNumberOfProductCategories with the same search and status filter so that the last
 * page can be trimmed to the rows that remain.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace POS.Model
{
    public class ProductsCategoryM
    {
        /// <summary>
        /// The parameters follow the column order of the statement because OleDb binds placeholders
        /// by position, not by name. Reordering one list without the other would put values in the
        /// wrong columns. Date, Time and Year are stored exactly as the caller passes them.
        /// </summary>
        public bool Insert(string pcName, string pcHsnCode, string pcDesc, string btnBgClr, string btnBClr, string btnTClr, string Image, string Status, string Date, string Time, string Year)
        {
            OleDbCommand com = new OleDbCommand();
            com.CommandText = "INSERT INTO dbo_Pos_Cats_of_Prods ([Pc_name], [Pc_hsncode], [Pc_desc], [Btn_bgclr], [Btn_brdrclr], [Btn_txtclr], [Btn_Image], [Pc_Status], [Date], [Time], [Year]) VALUES(@Pc_name, @Pc_hsncode, @Pc_desc, @Btn_bgclr, @Btn_brdrclr, @Btn_txtclr, @Btn_Image, @Status, @Date, @Time, @Year)";
            com.Parameters.AddRange(new OleDbParameter[]{
            new OleDbParameter("@Pc_name", pcName ),
            new OleDbParameter("@Pc_hsncode", pcHsnCode ),
            new OleDbParameter("@Pc_desc", pcDesc ),
            new OleDbParameter("@Btn_bgclr", btnBgClr ),
            new OleDbParameter("@Btn_brdrclr", btnBClr ),
            new OleDbParameter("@Btn_txtclr", btnTClr ),
            new OleDbParameter("@Btn_Image", Image ),
            new OleDbParameter("@Status", Status ),
            new OleDbParameter("@Date", Date ),
            new OleDbParameter("@Time", Time ),
            new OleDbParameter("@Year", Year ) });
            return new SqlQueries().SqlCommandExec(com);
        }

        public bool Update(int id, string pcName, string pcHsnCode, string pcDesc, string btnBgClr, string btnBClr, string btnTClr, string Image, string Status)
        {
            OleDbCommand com = new OleDbCommand();
            com.CommandText = "Update dbo_Pos_Cats_of_Prods set dbo_Pos_Cats_of_Prods.Pc_name = @Pc_name, dbo_Pos_Cats_of_Prods.Pc_hsncode = @Pc_hsncode, dbo_Pos_Cats_of_Prods.Pc_desc = @Pc_desc, dbo_Pos_Cats_of_Prods.Btn_bgclr = @Btn_bgclr, dbo_Pos_Cats_of_Prods.Btn_brdrclr = @Btn_brdrclr, dbo_Pos_Cats_of_Prods.Btn_txtclr = @Btn_txtclr, dbo_Pos_Cats_of_Prods.Btn_Image = @Btn_Image, dbo_Pos_Cats_of_Prods.Pc_Status = @Status where dbo_Pos_Cats_of_Prods.pc_id = @Id";
            com.Parameters.AddRange(new OleDbParameter[]{
            new OleDbParameter("@Pc_name", pcName ),
            new OleDbParameter("@Pc_hsncode", pcHsnCode ),
            new OleDbParameter("@Pc_desc", pcDesc ),
            new OleDbParameter("@Btn_bgclr", btnBgClr ),
            new OleDbParameter("@Btn_brdrclr", btnBClr ),
            new OleDbParameter("@Btn_txtclr", btnTClr ),
            new OleDbParameter("@Btn_Image", Image ),
            new OleDbParameter("@Status", Status ),
            new OleDbParameter("@Id", id ) });
            return new SqlQueries().SqlCommandExec(com);
        }

        /// <summary>
        /// Removes the row whose pc_id matches, and returns whatever SqlCommandExec reports.
        /// </summary>
        public bool Delete(int Id)
        {
            OleDbCommand com = new OleDbCommand();
            com.CommandText = "delete from dbo_Pos_Cats_of_Prods where dbo_Pos_Cats_of_Prods.pc_id = @PcId ";
            com.Parameters.AddRange(new OleDbParameter[]{ new OleDbParameter("@PcId", Id ) });
            return new SqlQueries().SqlCommandExec(com);
        }

        /// <summary>
        /// Returns one page of categories in ascending pc_id order, or an empty list when nothing
        /// matches. The page query joins an id-only subquery to the table under alias t, so both
        /// sides carry a pc_id column and the reader uses the qualified name 't.pc_id'.
        /// </summary>
        public List<ProductCategory> AllProductsCategories(int CurrentPage, int RecordsToLoad, string SearchParameters, string Active)
        {
            List<ProductCategory> Values = new List<ProductCategory>();

            using (OleDbConnection ExpDataConn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand com = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters, Active))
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
                        // IsSelected always starts false, so every freshly loaded page has nothing
                        // selected.
                        Values.Add(new ProductCategory
                        {
                            ID = Read["t.pc_id"].ToString(),
                            ProductCategoryName = Read["Pc_name"].ToString(),
                            ProductCategoryHsnCode = Read["Pc_hsncode"].ToString(),
                            ProductCategoryDescription = Read["Pc_desc"].ToString(),
                            BtnBgClr = Read["Btn_bgclr"].ToString(),
                            BtnBorderClr = Read["Btn_brdrclr"].ToString(),
                            BtnTextClr = Read["Btn_txtclr"].ToString(),
                            PCImage = new CommonUE().GetProfileImage(Read["Btn_Image"].ToString(), "pack://application:,,,/assets/_imgs/items_category.png"),
                            _Image = Read["Btn_Image"].ToString(),
                            _Status = Read["Pc_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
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
        /// Pages with nested TOP queries. The innermost query takes the first CurrentPage ×
        /// RecordsToLoad ids in ascending order. The middle query reverses them and keeps the last
        /// `take` ids. The outer join then fetches the full rows and restores ascending order.
        /// CurrentPage counts from 1. The count query runs on its own connection before this
        /// command is ever executed.
        /// </summary>
        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters, string Active)
        {
            OleDbCommand com = new OleDbCommand();
            // Rows left from the start of this page onward. For example, 25 matches with page 3 at
            // 10 per page leaves 25 − 20 = 5.
            int remaining = (int)GetTotalNumberOfProductCategories(SearchParameters, Active) - (CurrentPage - 1) * RecordsToLoad;
            // Take is trimmed only for a short last page. With 5 rows remaining it takes 5, so the
            // middle TOP yields ids ranked 21–25 instead of 16–25. When remaining is 0 or less,
            // take stays at RecordsToLoad. For example, page 4 of 25 rows takes 10 and returns ids
            // ranked 16–25.
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;

            // With no search text, only the status filter can apply. "Yes" or "yes" selects
            // Pc_status '2', "No" or "no" selects '1', and any other value (or empty) adds no
            // filter.
            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                // TOP needs a literal count, so take and the page product are joined into the SQL
                // text. Both are ints, so only digits reach the statement.
                com.CommandText = "SELECT * FROM ( SELECT TOP " + take.ToString() + " pc_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad).ToString() + " pc_id FROM dbo_Pos_Cats_of_Prods " + (string.IsNullOrEmpty(Active) || Active.Equals("") ? "" : (Active.Equals("Yes") || Active.Equals("yes")) ? " where Pc_status = '2' " : (Active.Equals("No") || Active.Equals("no") ? " where Pc_status = '1' " : "")) + " ORDER BY pc_id ASC ) AS foo ORDER BY pc_id DESC ) AS bar INNER JOIN dbo_Pos_Cats_of_Prods AS t ON bar.pc_id = t.pc_id ORDER BY bar.pc_id;";
            }
            else
            {
                // The optional status test follows the grouped search tests but carries
                // no placeholder. The nine parameters therefore stay positionally aligned either
                // way.
                com.CommandText = "SELECT * FROM ( SELECT TOP " + take.ToString() + " pc_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad).ToString() + " pc_id FROM dbo_Pos_Cats_of_Prods where ( Pc_name like @Pc_name or Pc_hsncode like @Pc_hsncode or Pc_desc like @Pc_desc or Btn_bgclr like @Btn_bgclr or  Btn_brdrclr like @Btn_brdrclr or Btn_txtclr like @Btn_txtclr or Date like @Date or Time like @Time or Year like @Year ) " + (string.IsNullOrEmpty(Active) || Active.Equals("") ? "" : (Active.Equals("Yes") || Active.Equals("yes")) ? " and Pc_status = '2' " : (Active.Equals("No") || Active.Equals("no") ? " and Pc_status = '1' " : "")) + " ORDER BY pc_id ASC ) AS foo ORDER BY pc_id DESC )  AS bar INNER JOIN dbo_Pos_Cats_of_Prods AS t ON bar.pc_id = t.pc_id ORDER BY bar.pc_id;";
                // Each value wraps the search text in % wildcards, so every one of the nine
                // columns matches on a substring of its contents.
                com.Parameters.AddRange(new OleDbParameter[]{new OleDbParameter("@Pc_name","%"+ SearchParameters +"%" ),
                new OleDbParameter("@Pc_hsncode","%"+ SearchParameters +"%" ),
                new OleDbParameter("@Pc_desc","%"+ SearchParameters +"%" ),
                new OleDbParameter("@Btn_bgclr","%"+ SearchParameters +"%" ),
                new OleDbParameter("@Btn_brdrclr","%"+ SearchParameters +"%" ),
                new OleDbParameter("@Btn_txtclr","%"+ SearchParameters +"%" ),
                new OleDbParameter("@Date","%"+ SearchParameters +"%" ),
                new OleDbParameter("@Time","%"+ SearchParameters +"%" ),
                new OleDbParameter("@Year","%"+ SearchParameters +"%" ) });
            }

            // The caller owns the returned command and must attach a connection and dispose it, as
            // AllProductsCategories does with using.
            return com;
        }

        /// <summary>
        /// Counts rows under the same search and status filter as the page query.
        /// GetOneSelectCommand relies on this to size the last page, so the two WHERE clauses must
        /// change together.
        /// </summary>
        public double GetTotalNumberOfProductCategories(string SearchParameters, string Active)
        {
            double TotalRows = 0;
            OleDbCommand results = new OleDbCommand();

            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                results.CommandText = "SELECT COUNT(*) FROM dbo_Pos_Cats_of_Prods " + (string.IsNullOrEmpty(Active) || Active.Equals("") ? "" : (Active.Equals("Yes") || Active.Equals("yes")) ? " where Pc_status = '2' " : (Active.Equals("No") || Active.Equals("no") ? " where Pc_status = '1' " : ""));
            }
            else
            {
                results.CommandText = " SELECT COUNT(*) FROM dbo_Pos_Cats_of_Prods  where ( Pc_name like @Pc_name or Pc_hsncode like @Pc_hsncode or Pc_desc like @Pc_desc or Btn_bgclr like @Btn_bgclr or  Btn_brdrclr like @Btn_brdrclr or Btn_txtclr like @Btn_txtclr or Date like @Date or Time like @Time or Year like @Year ) " + (string.IsNullOrEmpty(Active) || Active.Equals("") ? "" : (Active.Equals("Yes") || Active.Equals("yes")) ? " and Pc_status = '2' " : (Active.Equals("No") || Active.Equals("no") ? " and Pc_status = '1' " : ""));
                results.Parameters.AddRange(new OleDbParameter[]{new OleDbParameter("@Pc_name", "%" + SearchParameters + "%" ),
                new OleDbParameter("@Pc_hsncode", "%" + SearchParameters + "%" ),
                new OleDbParameter("@Pc_desc", "%" + SearchParameters + "%"),
                new OleDbParameter("@Btn_bgclr", "%" + SearchParameters + "%" ),
                new OleDbParameter("@Btn_brdrclr", "%" + SearchParameters + "%" ),
                new OleDbParameter("@Btn_txtclr", "%"+ SearchParameters +"%" ),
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
                // The (int) cast unboxes the scalar, so it relies on the provider returning
                // COUNT(*) as a 32-bit integer. The result is then widened to double.
                TotalRows = (int)com.ExecuteScalar();
            }

            return TotalRows;
        }

        /// <summary>
        /// Looks a category up by pc_id when id is above 0, and otherwise by exact HSN code, with a
        /// null hsn sent as an empty string. Returns null when no row matches. When several rows
        /// share an HSN code, only the first one read is returned.
        /// </summary>
        public ProductCategory SelectSingleProductCategory(int id, string hsn)
        {
            ProductCategory Values = null;

            OleDbCommand results = new OleDbCommand();
            // In the id branch the int is written into the SQL text as digits, so no parameter is
            // added.
            results.CommandText = "select * from dbo_Pos_Cats_of_Prods where " + (id > 0 ? " [pc_id] = " + id.ToString() : " [Pc_hsncode] = @Hsn");
            if (id <= 0)
            {
                results.Parameters.AddRange(new OleDbParameter[]{new OleDbParameter("@Hsn", hsn ?? "" ) });
            }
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
                    // HasRows guards the single Read, so an empty result leaves Values null
                    // instead of failing on a column read.
                    if (Read.HasRows)
                    {
                        Read.Read();
                        Values = new ProductCategory
                        {
                            ID = Read["pc_id"].ToString(),
                            ProductCategoryName = Read["Pc_name"].ToString(),
                            ProductCategoryHsnCode = Read["Pc_hsncode"].ToString(),
                            ProductCategoryDescription = Read["Pc_desc"].ToString(),
                            BtnBgClr = Read["Btn_bgclr"].ToString(),
                            BtnBorderClr = Read["Btn_brdrclr"].ToString(),
                            BtnTextClr = Read["Btn_txtclr"].ToString(),
                            PCImage = new CommonUE().GetProfileImage(Read["Btn_Image"].ToString(), "pack://application:,,,/assets/_imgs/items_category.png"),
                            _Image = Read["Btn_Image"].ToString(),
                            _Status = Read["Pc_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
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

        /// <summary>
        /// Returns true when at least one row has exactly this HSN code. The match is exact
        /// equality, not a LIKE pattern.
        /// </summary>
        public bool CheckProductCategoryHSNCodeAlreadyExists(string hsn)
        {
            bool Values = false;

            OleDbCommand results = new OleDbCommand();
            results.CommandText = "select * from dbo_Pos_Cats_of_Prods where [Pc_hsncode] = @Hsn";
            results.Parameters.AddRange(new OleDbParameter[]{new OleDbParameter("@Hsn", hsn ) });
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
                    if (Read.HasRows)
                    {
                        Values = true;
                    }
                    else
                    {
                        Values = false;
                    }
                }
            }

            return Values;
        }
    }
}
