/*
 * Provides the data access layer for product sub-categories, which are stored in the
 * ProductSubCategories table and read through ProductSubCategoryView. ProductSubCategory is the
 * row shape that the list and detail screens bind to. ProductSubCategoryM builds one OleDb command
 * per operation. Inserts, updates and deletes are handed to SqlQueries().SqlCommandExec. The read
 * methods open their own connection from DbConn and map each row. Paged listing runs in two steps:
 * GetTotalNumberOfRecords is queried first so that GetOneSelectCommand can size the last page, and
 * then AllRecords runs the page query. The count query and the page query must apply the same
 * filter, or the computed page size will not match the rows that are actually returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;

namespace POS.Model
{
    /// <summary>
    /// A single sub-category row as the UI sees it. IsSelected is always reset to false when a row
    /// is loaded, and the underscore fields hold text that is ready for display.
    /// </summary>
    public class ProductSubCategory
    {
        public string ID { get; set; }
        public bool IsSelected { get; set; }

        public int CategoryId { get; set; }
        public string CategoryName { get; set; }

        public string CategoryHsnCode { get; set; }

        public string SubCategoryName { get; set; }

        public string SubCategoryDescription { get; set; }

        /// <summary>
        /// Built by CommonUE().GetProfileImage from the stored Btn_Image text, with the bundled
        /// items_category.png pack URI passed in as the default. _Image keeps the raw stored
        /// string.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage PCImage { get; set; }
        public string _Image { get; set; }
        /// <summary>
        /// Display text rather than the stored flag. A stored value of "1" becomes "Inactive /
        /// Disable" and any other value becomes "Active / Enable".
        /// </summary>
        public string _Status { get; set; }
        public string _Date { get; set; }
        public string _Time { get; set; }
        public string _Year { get; set; }
    }

    /// <summary>
    /// Each method creates a fresh command and keeps no state between calls, so instances can be
    /// created per use.
    /// </summary>
    public class ProductSubCategoryM
    {
        #region CREATE OPERATION
        /// <summary>
        /// OleDb binds parameters by position, not by name. The AddRange order must therefore match
        /// the VALUES list exactly, and the @ names only serve as labels. The category id is passed
        /// as a string.
        /// </summary>
        public bool Insert(string cId, string pscName, string pscHsnCode, string pscDesc, string Image, string Status, string Date, string Time, string Year)
        {
            OleDbCommand mySqlCommand = new OleDbCommand();
            mySqlCommand.CommandText = "INSERT INTO ProductSubCategories ([c_id], [psc_name], [psc_hsncode], [psc_desc], [btn_Image], [psc_Status], [Date], [Time], [Year]) VALUES(@C_id, @Psc_name, @Psc_hsncode, @Psc_desc, @Btn_Image, @Status, @Date, @Time, @Year)";
            mySqlCommand.Parameters.AddRange(new[] {
                new OleDbParameter("@C_id", cId),
                new OleDbParameter("@Psc_name", pscName),
                new OleDbParameter("@Psc_hsncode", pscHsnCode),
                new OleDbParameter("@Psc_desc", pscDesc),
                new OleDbParameter("@Btn_Image", Image),
                new OleDbParameter("@Status", Status),
                new OleDbParameter("@Date", Date),
                new OleDbParameter("@Time", Time),
                new OleDbParameter("@Year", Year)
            });
            // The command is built without a connection, so executing it is left entirely to
            // SqlCommandExec, whose result is returned unchanged.
            return new SqlQueries().SqlCommandExec(mySqlCommand);
        }
        #endregion
        #region UPDATE OPERATION
        public bool Update(int id, string cId, string pscName, string pscHsnCode, string pscDesc, string Image, string Status)
        {
            OleDbCommand mySqlCommand = new OleDbCommand();
            mySqlCommand.CommandText = "Update ProductSubCategories set ProductSubCategories.c_id = @C_id, ProductSubCategories.psc_name = @Psc_name, ProductSubCategories.psc_hsncode = @Psc_hsncode, ProductSubCategories.psc_desc = @Psc_desc, ProductSubCategories.btn_Image = @Btn_Image, ProductSubCategories.psc_Status = @Status where ProductSubCategories.psc_id = @Id";
            mySqlCommand.Parameters.AddRange(new[] {
                new OleDbParameter("@C_id", cId),
                new OleDbParameter("@Psc_name", pscName),
                new OleDbParameter("@Psc_hsncode", pscHsnCode),
                new OleDbParameter("@Psc_desc", pscDesc),
                new OleDbParameter("@Btn_Image", Image),
                new OleDbParameter("@Status", Status),
                new OleDbParameter("@Id", id)
            });
            return new SqlQueries().SqlCommandExec(mySqlCommand);
        }
        #endregion
        #region DELETE OPERATION
        /// <summary>
        /// Removes the single row whose psc_id matches. The id is bound as a parameter.
        /// </summary>
        public bool Delete(int Id)
        {
            OleDbCommand mySqlCommand = new OleDbCommand();
            mySqlCommand.CommandText = "delete from ProductSubCategories where ProductSubCategories.psc_id = @PscId ";
            mySqlCommand.Parameters.AddRange(new[] {
                new OleDbParameter("@PscId", Id)
            });
            return new SqlQueries().SqlCommandExec(mySqlCommand);
        }
        #endregion
        #region READ OPERATION
        /// <summary>
        /// Returns one page, and pages start at 1: page 1 covers the first RecordsToLoad rows by
        /// ascending psc_id. Building the command already runs a COUNT query on its own connection,
        /// so each call makes two round trips.
        /// </summary>
        public List<ProductSubCategory> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters, int categoryId)
        {
            List<ProductSubCategory> tempRecord = new List<ProductSubCategory>();
            using (OleDbConnection mySqlConnection = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand mySqlCommand = GetOneSelectCommand(CurrentPage, RecordsToLoad, categoryId, SearchParameters))
                {
                    mySqlCommand.Connection = mySqlConnection;
                    if (mySqlConnection.State != ConnectionState.Open)
                    {
                        mySqlConnection.Open();
                    }
                    using (OleDbDataReader oleDbDataReader = mySqlCommand.ExecuteReader())
                    {
                        while (oleDbDataReader.Read())
                        {
                            // CategoryName comes from Pc_name in the joined view. CategoryId goes
                            // through Convert.ToInt32, so a row whose c_id is null would throw
                            // here.
                            tempRecord.Add(new ProductSubCategory()
                            {
                                ID = oleDbDataReader["t.psc_id"].ToString(),
                                CategoryId = Convert.ToInt32(oleDbDataReader["c_id"]),
                                CategoryName = oleDbDataReader["Pc_name"].ToString(),
                                SubCategoryName = oleDbDataReader["psc_name"].ToString(),
                                CategoryHsnCode = oleDbDataReader["psc_hsncode"].ToString(),
                                SubCategoryDescription = oleDbDataReader["psc_desc"].ToString(),
                                PCImage = new CommonUE().GetProfileImage(oleDbDataReader["Btn_Image"].ToString(), "pack://application:,,,/assets/_imgs/items_category.png"),
                                _Image = oleDbDataReader["Btn_Image"].ToString(),
                                _Status = oleDbDataReader["psc_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                                _Date = oleDbDataReader["Date"].ToString(),
                                _Time = oleDbDataReader["Time"].ToString(),
                                _Year = oleDbDataReader["Year"].ToString(),
                                IsSelected = false
                            });
                        }
                    }
                }
            }
            return tempRecord;
        }
        /// <summary>
        /// Builds the nested TOP query that emulates paging. The inner TOP
        /// (CurrentPage*RecordsToLoad) takes every row up to the end of the requested page in
        /// ascending order. The middle TOP take, ordered descending, keeps only the last rows of
        /// that set. The outer join back to the view, ordered ascending, restores display order and
        /// brings in all columns.
        /// </summary>
        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, int categoryId, string SearchParameters)
        {
            OleDbCommand mySqlCommand = new OleDbCommand();
            // This is the number of matching rows left from the start of the requested page. For
            // example, 23 rows, page 3 and 10 per page give 23 - 20 = 3.
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters, categoryId) - (CurrentPage - 1) * RecordsToLoad;
            // This trims the last page. With remaining 3 the middle TOP takes 3, which yields rows
            // 21 to 23. Taking 10 would pull rows 14 to 23 and repeat rows from page 2. When
            // remaining is zero or negative, take falls back to RecordsToLoad.
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;
            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                // A categoryId of 0 lists every category. Any other value is inlined as an integer
                // into a c_id filter.
                if (categoryId == 0)
                {
                    // psc_id appears in both bar and t after the join, which is why AllRecords
                    // reads the id through the qualified name "t.psc_id".
                    mySqlCommand.CommandText = "SELECT * FROM ( SELECT TOP " + take.ToString() + " psc_id FROM ( SELECT TOP " +
                 (CurrentPage * RecordsToLoad).ToString() +
                 " psc_id FROM ProductSubCategoryView  ORDER BY psc_id ASC ) AS foo ORDER BY psc_id DESC ) AS bar INNER JOIN ProductSubCategoryView AS t ON bar.psc_id = t.psc_id ORDER BY bar.psc_id;";
                }
                else
                {
                    mySqlCommand.CommandText = "SELECT * FROM ( SELECT TOP " + take.ToString() + " psc_id FROM ( SELECT TOP " +
                 (CurrentPage * RecordsToLoad).ToString() +
                 " psc_id FROM ProductSubCategoryView  where c_id = " + categoryId.ToString() + " ORDER BY psc_id ASC ) AS foo ORDER BY psc_id DESC ) AS bar INNER JOIN ProductSubCategoryView AS t ON bar.psc_id = t.psc_id ORDER BY bar.psc_id;";
                }
            }
            else
            {
                // As in GetTotalNumberOfRecords, search text filters every category and categoryId
                // plays no part.
                // Every placeholder gets the same %text% contains-pattern. Because binding is
                // positional, all seven must be supplied even though they repeat.
                mySqlCommand.CommandText = "SELECT * FROM ( SELECT TOP " + take.ToString() + " psc_id FROM ( SELECT TOP " +
                 (CurrentPage * RecordsToLoad).ToString() +
                 " psc_id FROM ProductSubCategoryView where Pc_name like @Pc_name or psc_name like @Psc_name or  psc_hsncode like @Psc_hsncode or psc_desc like @Psc_desc or  Date like @Date or Time like @Time or Year like @Year  ORDER BY psc_id ASC ) AS foo ORDER BY psc_id DESC )  AS bar INNER JOIN ProductSubCategoryView AS t ON bar.psc_id = t.psc_id ORDER BY bar.psc_id;";
                mySqlCommand.Parameters.AddRange(new[] {
                    new OleDbParameter("@Pc_name","%"+ SearchParameters+"%"),
                    new OleDbParameter("@Psc_name","%"+ SearchParameters+"%"),
                    new OleDbParameter("@Psc_hsncode", "%" + SearchParameters+"%"),
                    new OleDbParameter("@Psc_desc","%"+ SearchParameters+"%"),
                    new OleDbParameter("@Date","%"+ SearchParameters+"%") ,
                    new OleDbParameter("@Time","%"+ SearchParameters+"%") ,
                    new OleDbParameter("@Year","%"+ SearchParameters+"%")
                });
            }
            return mySqlCommand;
        }
        #endregion

        #region GET NUMBER OF RECORDS

        /// <summary>
        /// Counts the rows that GetOneSelectCommand will page over, using the same choice between
        /// empty search, category filter and text search. The result is returned as a double, while
        /// callers here cast it back to int.
        /// </summary>
        public double GetTotalNumberOfRecords(string SearchParameters, int categoryId)
        {
            double TotalNumberOfRecords = 0;
            OleDbCommand mySqlCommand = new OleDbCommand();
            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                if (categoryId == 0)
                {
                    // With no search text and no category, every sub-category row is counted.
                    mySqlCommand.CommandText = "SELECT COUNT(*) FROM ProductSubCategories";
                }
                else
                {
                    // The category id is inlined as an integer, which matches the c_id filter in
                    // the page query.
                    mySqlCommand.CommandText = "SELECT COUNT(*) FROM ProductSubCategories where [c_id] = " + categoryId.ToString();
                }
            }
            else
            {
                // The search counts against ProductSubCategoryView, the same source and the same
                // seven LIKE conditions as the page query, so the total and the pages agree.
                mySqlCommand.CommandText = " SELECT COUNT(*) FROM ProductSubCategoryView " +
                " where Pc_name like @Pc_name or psc_name like @Psc_name or psc_hsncode like @Psc_hsncode or psc_desc like @Psc_desc" +
                " or  Date like @Date or Time like @Time or Year like @Year ";
                mySqlCommand.Parameters.AddRange(new[] {
                    new OleDbParameter("@Pc_name","%"+ SearchParameters+"%"),
                    new OleDbParameter("@Psc_name","%"+ SearchParameters+"%"),
                    new OleDbParameter("@Psc_hsncode", "%" + SearchParameters+"%"),
                    new OleDbParameter("@Psc_desc","%"+ SearchParameters+"%"),
                    new OleDbParameter("@Date","%"+ SearchParameters+"%") ,
                    new OleDbParameter("@Time","%"+ SearchParameters+"%") ,
                    new OleDbParameter("@Year","%"+ SearchParameters+"%")
                });
            }
            using (OleDbConnection mySqlConnection = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand mySqlCommmand = mySqlCommand)
                {
                    mySqlCommmand.Connection = mySqlConnection;
                    if (mySqlConnection.State != ConnectionState.Open)
                    {
                        mySqlConnection.Open();
                    }
                    // Unboxes the scalar directly as int, so the provider must return COUNT(*) as
                    // an Int32 or this cast throws.
                    TotalNumberOfRecords = (int)mySqlCommmand.ExecuteScalar();
                }
            }
            return TotalNumberOfRecords;
        }
        #endregion

        /// <summary>
        /// Looks up one sub-category either by id or, when id is 0 or less, by HSN code. It returns
        /// null when nothing matches.
        /// </summary>
        public ProductSubCategory SelectSingleProductSubCategory(int id, string hsn)
        {
            ProductSubCategory tempRecord = null;
            OleDbCommand mySqlCommand = new OleDbCommand();
            // A positive id is inlined as an integer. Otherwise the HSN code goes through the @Hsn
            // parameter.
            mySqlCommand.CommandText = "select * from ProductSubCategories where " +
                (id > 0 ? " [psc_id] = " + id.ToString() : " [psc_hsncode] = @Hsn");
            if (id <= 0)
            {
                // A null hsn is sent as an empty string, so the lookup becomes an equality test
                // against "".
                mySqlCommand.Parameters.Add(new OleDbParameter("@Hsn", hsn ?? ""));
            }
            using (OleDbConnection mySqlConnection = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand mySqlCommmand = mySqlCommand)
                {
                    mySqlCommmand.Connection = mySqlConnection;
                    if (mySqlConnection.State != ConnectionState.Open)
                    {
                        mySqlConnection.Open();
                    }
                    using (OleDbDataReader oleDbDataReader = mySqlCommmand.ExecuteReader())
                    {
                        // Only the first matching row is read. If several rows share the same HSN
                        // code, the rest are ignored.
                        if (oleDbDataReader.HasRows)
                        {
                            oleDbDataReader.Read();
                            // This reads the base table rather than the view, and CategoryName is
                            // not filled.
                            tempRecord = new ProductSubCategory()
                            {
                                ID = oleDbDataReader["psc_id"].ToString(),
                                CategoryId = Convert.ToInt32(oleDbDataReader["c_id"]),
                                SubCategoryName = oleDbDataReader["psc_name"].ToString(),
                                CategoryHsnCode = oleDbDataReader["psc_hsncode"].ToString(),
                                SubCategoryDescription = oleDbDataReader["psc_desc"].ToString(),
                                PCImage = new CommonUE().GetProfileImage(oleDbDataReader["Btn_Image"].ToString(), "pack://application:,,,/assets/_imgs/items_category.png"),
                                _Image = oleDbDataReader["Btn_Image"].ToString(),
                                _Status = oleDbDataReader["psc_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                                _Date = oleDbDataReader["Date"].ToString(),
                                _Time = oleDbDataReader["Time"].ToString(),
                                _Year = oleDbDataReader["Year"].ToString(),
                                IsSelected = false
                            };
                        }
                    }
                }
            }
            return tempRecord;
        }

        /// <summary>
        /// Returns true when at least one sub-category row has this c_id. The rows themselves are
        /// never read.
        /// </summary>
        public bool CheckCategoryExistsInSubCategories(int cId)
        {
            bool isExists = false;
            OleDbCommand mySqlCommand = new OleDbCommand();
            mySqlCommand.CommandText = "select * from ProductSubCategories where [c_id] = @Cid";
            mySqlCommand.Parameters.AddRange(new[] {
                new OleDbParameter("@Cid", cId)
            });
            using (OleDbConnection mySqlConnection = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand mySqlCommmand = mySqlCommand)
                {
                    mySqlCommmand.Connection = mySqlConnection;
                    if (mySqlConnection.State != ConnectionState.Open)
                    {
                        mySqlConnection.Open();
                    }
                    using (OleDbDataReader oleDbDataReader = mySqlCommmand.ExecuteReader())
                    {
                        if (oleDbDataReader.HasRows)
                        {
                            isExists = true;
                        }
                        else
                        {
                            isExists = false;
                        }
                    }
                }
            }
            return isExists;
        }

        /// <summary>
        /// Returns true when at least one sub-category has exactly this HSN code. The test is an
        /// equality match, not LIKE.
        /// </summary>
        public bool CheckHSNExistsInSubCategories(string hsn)
        {
            bool isExists = false;
            OleDbCommand mySqlCommand = new OleDbCommand();
            mySqlCommand.CommandText = "select * from ProductSubCategories where [psc_hsncode] = @Hsn";
            mySqlCommand.Parameters.AddRange(new[] {
                new OleDbParameter("@Hsn", hsn)
            });
            using (OleDbConnection mySqlConnection = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand mySqlCommmand = mySqlCommand)
                {
                    mySqlCommmand.Connection = mySqlConnection;
                    if (mySqlConnection.State != ConnectionState.Open)
                    {
                        mySqlConnection.Open();
                    }
                    using (OleDbDataReader oleDbDataReader = mySqlCommmand.ExecuteReader())
                    {
                        if (oleDbDataReader.HasRows)
                        {
                            isExists = true;
                        }
                        else
                        {
                            isExists = false;
                        }
                    }
                }
            }
            return isExists;
        }
    }
}
