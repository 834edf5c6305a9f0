/*
 * Builds the value/text lists that feed combo boxes. Each method returns a fresh List<ListsForCb>.
 * Most lists begin with a placeholder row and then add either fixed entries or rows read from a
 * database table. The database-backed methods all follow one pattern: open a new OleDb connection
 * from DbConn's connection string, run a single SELECT, copy an id column into _Value and one or
 * more name columns into DisplayText, then dispose the reader, command and connection. No state is
 * shared between calls, so the methods can run in any order, and each call queries the database
 * again.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace POS.Model
{
    /// <summary>
    /// Each instance is both one list entry (the two properties) and the factory whose methods
    /// build lists of entries. The methods read no instance state, so a bare new ListsForCb() gives
    /// the same lists as any other instance.
    /// </summary>
    public class ListsForCb
    {
        /// <summary>
        /// Text shown to the user. For database rows it is built from name columns, and a NULL
        /// column becomes an empty string through ToString.
        /// </summary>
        public string DisplayText { get; set; }
        /// <summary>
        /// Key kept as a string whatever the source type. Database ids go through ToString, so an
        /// integer id 7 becomes "7". Fixed lists use codes such as "-1", "Mr." or "01".
        /// </summary>
        public string _Value { get; set; }

        /// <summary>
        /// Status choices: "2" is Active / Enable and "1" is Inactive / Disable. The
        /// status-filtered queries below test their status columns against this same "2".
        /// </summary>
        public List<ListsForCb> StatusDefaultList()
        {
            // A new list is built on every call, so a caller can add or remove items without
            // affecting later calls.
            var list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Status" },

                new ListsForCb { _Value = "2", DisplayText = "Active / Enable" },
                new ListsForCb { _Value = "1", DisplayText = "Inactive / Disable" }
            };
            // The placeholder comes back at index 0, ahead of the two real status codes.
            return list;
        }

        /// <summary>
        /// Placement of custom header text: "2" puts it after the default header rows and "1"
        /// before them. "-1" is the unselected placeholder.
        /// </summary>
        public List<ListsForCb> HeaderCustomTextSettings()
        {

            return new List<ListsForCb>
            {
                new ListsForCb { _Value = "-1", DisplayText = "Select a Setting" },
                new ListsForCb { _Value = "2", DisplayText = "Show After Default Header Row/Values" },
                new ListsForCb { _Value = "1", DisplayText = "Show Before Default Header Row/Values" }
            };

        }

        /// <summary>
        /// Uses the same codes as HeaderCustomTextSettings, worded for the footer, so code reading
        /// either setting can treat "1" as before and "2" as after.
        /// </summary>
        public List<ListsForCb> FooterCustomTextSettings()
        {

            return new List<ListsForCb>
            {
                new ListsForCb { _Value = "-1", DisplayText = "Select a Setting" },
                new ListsForCb { _Value = "2", DisplayText = "Show After Default Footer Row/Values" },
                new ListsForCb { _Value = "1", DisplayText = "Show Before Default Footer Row/Values" }
            };

        }

        /// <summary>
        /// Salutations use the title itself as the value, so the chosen _Value can be stored as is.
        /// Only the placeholder uses "-1", which cannot clash with any of the four titles.
        /// </summary>
        public List<ListsForCb> SalutationDefaultList()
        {
            var list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a salutation" },

                new ListsForCb { _Value = "Mr.", DisplayText = "Mr." },
                new ListsForCb { _Value = "Mrs.", DisplayText = "Mrs." },
                new ListsForCb { _Value = "Ms.", DisplayText = "Ms." },
                 new ListsForCb { _Value = "Miss", DisplayText = "Miss" }
            };
            // Returns five items: the placeholder plus four titles.
            return list;
        }

        /// <summary>
        /// No placeholder here: the first row, 25, is the starting choice. Each _Value is a plain
        /// number string, so int.Parse("100") gives a page size of 100.
        /// </summary>
        public List<ListsForCb> RecordsPerPageDefaultList()
        {
            var list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "25", DisplayText = "25 Records Per Page" },
                
                new ListsForCb { _Value = "50", DisplayText = "50 Records Per Page" },

                new ListsForCb { _Value = "100", DisplayText = "100 Records Per Page" },

                new ListsForCb { _Value = "200", DisplayText = "200 Records Per Page" },
            };
            // All four values parse as positive integers, so no "-1" check is needed for this
            // list.
            return list;
        }
        /// <summary>
        /// Product type values are the words "Good" and "Service", not numbers. The text "Good /
        /// Item" differs from its value "Good".
        /// </summary>
        public List<ListsForCb> ProductTypeDefaultList()
        {
            var list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Product Type" },

                new ListsForCb { _Value = "Good", DisplayText = "Good / Item" },
                new ListsForCb { _Value = "Service", DisplayText = "Service" }
            };
            return list;
        }

        /// <summary>
        /// Paper widths in millimetres, held as value strings "80" and "50". "-1" is the
        /// placeholder.
        /// </summary>
        public List<ListsForCb> PrinterPaperSize()
        {
            var list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Paper Size" },

                new ListsForCb { _Value = "80", DisplayText = "80 mm" },
                new ListsForCb { _Value = "50", DisplayText = "50 mm" }
            };
            // Three items; the real widths follow the placeholder in the order 80 then 50.
            return list;
        }

        /// <summary>
        ///  For specific months
        /// </summary>
        /// <param name="firstItemText"></param>
        /// <returns></returns>
        public List<ListsForCb> MonthsDefaultList(string firstItemText)
        {
            // The first row takes the caller's text, and a null firstItemText leaves that row's
            // DisplayText null. Month values are zero-padded two-digit strings, so January is "01"
            // and int.Parse("01") gives 1.
            var list = new List<ListsForCb>
            {
                 new ListsForCb { _Value = "-1", DisplayText = firstItemText },
                 new ListsForCb { _Value = "01", DisplayText = "Jan" },
                 new ListsForCb { _Value = "02", DisplayText = "Feb" },
                 new ListsForCb { _Value = "03", DisplayText = "Mar" },
                 new ListsForCb { _Value = "04", DisplayText = "Apr" },
                 new ListsForCb { _Value = "05", DisplayText = "May" },
                 new ListsForCb { _Value = "06", DisplayText = "Jun" },
                 new ListsForCb { _Value = "07", DisplayText = "Jul" },
                 new ListsForCb { _Value = "08", DisplayText = "Aug" },
                 new ListsForCb { _Value = "09", DisplayText = "Sep" },
                 new ListsForCb { _Value = "10", DisplayText = "Oct" },
                 new ListsForCb { _Value = "11", DisplayText = "Nov" },
                 new ListsForCb { _Value = "12", DisplayText = "Dec" }

            };
            // Returns 13 items: the caller's first row plus the twelve months in calendar order.
            return list;
        }

        /// <summary>
        /// For Specific year
        /// </summary>
        /// <param name="firstItemText"></param>
        /// <returns></returns>
        public List<ListsForCb> YearsDefaultList(string firstItemText)
        {
            // Covers 2000 through 2050 inclusive: 51 year rows plus the caller's first row, 52
            // items in all. Value and text are identical for each year, and years outside this
            // span cannot be picked from the list.
            var list = new List<ListsForCb>
            {
                new ListsForCb { _Value = "-1", DisplayText = firstItemText },
                new ListsForCb { _Value = "2000", DisplayText = "2000" },
                new ListsForCb { _Value = "2001", DisplayText = "2001" },
                new ListsForCb { _Value = "2002", DisplayText = "2002" },
                new ListsForCb { _Value = "2003", DisplayText = "2003" },
                new ListsForCb { _Value = "2004", DisplayText = "2004" },
                new ListsForCb { _Value = "2005", DisplayText = "2005" },
                new ListsForCb { _Value = "2006", DisplayText = "2006" },
                new ListsForCb { _Value = "2007", DisplayText = "2007" },
                new ListsForCb { _Value = "2008", DisplayText = "2008" },
                new ListsForCb { _Value = "2009", DisplayText = "2009" },
                new ListsForCb { _Value = "2010", DisplayText = "2010" },
                new ListsForCb { _Value = "2011", DisplayText = "2011" },
                new ListsForCb { _Value = "2012", DisplayText = "2012" },
                new ListsForCb { _Value = "2013", DisplayText = "2013" },
                new ListsForCb { _Value = "2014", DisplayText = "2014" },
                new ListsForCb { _Value = "2015", DisplayText = "2015" },
                new ListsForCb { _Value = "2016", DisplayText = "2016" },
                new ListsForCb { _Value = "2017", DisplayText = "2017" },
                new ListsForCb { _Value = "2018", DisplayText = "2018" },
                new ListsForCb { _Value = "2019", DisplayText = "2019" },
                new ListsForCb { _Value = "2020", DisplayText = "2020" },
                new ListsForCb { _Value = "2021", DisplayText = "2021" },
                new ListsForCb { _Value = "2022", DisplayText = "2022" },
                new ListsForCb { _Value = "2023", DisplayText = "2023" },
                new ListsForCb { _Value = "2024", DisplayText = "2024" },
                new ListsForCb { _Value = "2025", DisplayText = "2025" },
                new ListsForCb { _Value = "2026", DisplayText = "2026" },
                new ListsForCb { _Value = "2027", DisplayText = "2027" },
                new ListsForCb { _Value = "2028", DisplayText = "2028" },
                new ListsForCb { _Value = "2029", DisplayText = "2029" },
                new ListsForCb { _Value = "2030", DisplayText = "2030" },
                new ListsForCb { _Value = "2031", DisplayText = "2031" },
                new ListsForCb { _Value = "2032", DisplayText = "2032" },
                new ListsForCb { _Value = "2033", DisplayText = "2033" },
                new ListsForCb { _Value = "2034", DisplayText = "2034" },
                new ListsForCb { _Value = "2035", DisplayText = "2035" },
                new ListsForCb { _Value = "2036", DisplayText = "2036" },
                new ListsForCb { _Value = "2037", DisplayText = "2037" },
                new ListsForCb { _Value = "2038", DisplayText = "2038" },
                new ListsForCb { _Value = "2039", DisplayText = "2039" },
                new ListsForCb { _Value = "2040", DisplayText = "2040" },
                new ListsForCb { _Value = "2041", DisplayText = "2041" },
                new ListsForCb { _Value = "2042", DisplayText = "2042" },
                new ListsForCb { _Value = "2043", DisplayText = "2043" },
                new ListsForCb { _Value = "2044", DisplayText = "2044" },
                new ListsForCb { _Value = "2045", DisplayText = "2045" },
                new ListsForCb { _Value = "2046", DisplayText = "2046" },
                new ListsForCb { _Value = "2047", DisplayText = "2047" },
                new ListsForCb { _Value = "2048", DisplayText = "2048" },
                new ListsForCb { _Value = "2049", DisplayText = "2049" },
                new ListsForCb { _Value = "2050", DisplayText = "2050" }
            };
            // Years run in ascending order, so the placeholder is at index 0 and 2000 at index 1.
            return list;
        }
        /// <summary>
        /// Shift date options carry codes "1" to "4" after the "-1" placeholder; callers receive
        /// the codes as strings.
        /// </summary>
        public List<ListsForCb> ShiftDateOptionsDefaultList()
        {
            var list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Date Picking Option For This Shift" },

                new ListsForCb { _Value = "1", DisplayText = "Set Previous Day Date in POS for this Shift" },
                new ListsForCb { _Value = "2", DisplayText = "Set Current Day Date in POS for this Shift" },
                new ListsForCb { _Value = "3", DisplayText = "Set Current Day Date in POS for this Shift" },
                new ListsForCb { _Value = "4", DisplayText = "Set Current Active Date of POS for this Shift" },
            };
            return list;
        }

        /// <summary>
        /// Fixed payment type codes run from Cash "1" to Cheque "6". The "-1" placeholder's text
        /// asks the user to link one of these types to the payment method being edited.
        /// </summary>
        public List<ListsForCb> PaymentMethodsListFromPRAnFBRDefaultList()
        {
            return new List<ListsForCb>
            {
                new ListsForCb { _Value = "-1", DisplayText = "Select Any FBR & PRA Payment Method Type to be Linked With Your This Payment Method" },
                new ListsForCb { _Value = "1", DisplayText = "Cash" },
                new ListsForCb { _Value = "2", DisplayText = "Card" },
                new ListsForCb { _Value = "3", DisplayText = "Gift Voucher" },
                new ListsForCb { _Value = "4", DisplayText = "Loyalty Card" },
                new ListsForCb { _Value = "5", DisplayText = "Mixed" },
                new ListsForCb { _Value = "6", DisplayText = "Cheque" }
            };
        }
        /// <summary>
        /// Active product categories: the placeholder first, then each dbo_Pos_Cats_of_Prods row
        /// whose Pc_Status is '2', with pc_id as the value and Pc_name as the text.
        /// </summary>
        public List<ListsForCb> ProductCategoriesDefaultList()
        {
            var list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Product Category" }
            };
            // The filter is the quoted text '2', the same code StatusDefaultList offers as Active
            // / Enable.
            const string sqlSelectRecords = "select * from dbo_Pos_Cats_of_Prods where dbo_Pos_Cats_of_Prods.Pc_Status = '2'";
            // Creates a new connection per call. The using blocks close the reader, command and
            // connection even when a read throws, and the exception still reaches the caller.
            using (var conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (var dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                // A freshly created OleDbConnection starts closed, so this branch opens it on
                // every call.
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }
                // Rows are added in whatever order the database returns them, since the query has
                // no ORDER BY.
                using (var rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // Columns are looked up by name, so a column missing from the result makes
                        // the indexer throw. A NULL value converts to an empty string.
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["pc_id"].ToString(),
                            DisplayText = rdr["Pc_name"].ToString()
                        });
                    }
                }
            }
            // With no active categories, only the placeholder is returned.
            return list;
        }
        /// <summary>
        /// Sub-categories of one category: only the ProductSubCategories rows whose c_id equals cId
        /// and whose psc_Status is '2'.
        /// </summary>
        public List<ListsForCb> ProductSubCategoriesListByCategory(string cId)
        {
            var list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Product Sub Category" }
            };
            // OleDb binds ? markers by position, not by name, so this single ? takes the first and
            // only parameter added below.
            string sqlSelectRecords = "select * from ProductSubCategories where ProductSubCategories.c_id = ? and ProductSubCategories.psc_Status = '2'";
            using (var conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (var dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                // A null cId is sent as DBNull. The SQL test c_id = NULL is never true, so the
                // result is then just the placeholder.
                dCommand.Parameters.AddWithValue("?", (object)cId ?? DBNull.Value);
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }
                using (var rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // psc_id becomes the value and psc_name the text. The value is what a
                        // caller would pass on when a sub-category is picked.
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["psc_id"].ToString(),
                            DisplayText = rdr["psc_name"].ToString()
                        });
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Active units. The text joins the full and short names: u_fullName "Kilogram" with
        /// u_shortName "kg" gives "Kilogram (kg)", and a NULL short name gives "Kilogram ()".
        /// </summary>
        public List<ListsForCb> ProductUnitsDefaultList()
        {
            var list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Product Unit" }
            };

            // Only units whose u_Status is the text '2' are read.
            const string sqlSelectRecords = "select * from Units where Units.u_Status = '2'";

            using (var conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (var dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }

                using (var rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["u_id"].ToString(),
                            DisplayText = rdr["u_fullName"].ToString() + " (" + rdr["u_shortName"].ToString() + ")"
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Active manufacturers: rows with M_Status '2', using m_id as the value and m_fullName as
        /// the text.
        /// </summary>
        public List<ListsForCb> ProductManufacturersDefaultList()
        {
            var list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Product Manufacturer" }
            };

            const string sqlSelectRecords = "select * from Manufacturers where Manufacturers.M_Status = '2'";

            using (var conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (var dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }

                using (var rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // Only the full name is shown. Two manufacturers with the same name appear
                        // twice but keep different m_id values.
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["m_id"].ToString(),
                            DisplayText = rdr["m_fullName"].ToString()
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Active brands: rows with b_Status '2', using b_id as the value and b_fullname as the
        /// text.
        /// </summary>
        public List<ListsForCb> ProductBrandsDefaultList()
        {
            var list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Product Brand" }
            };

            const string sqlSelectRecords = "select * from Brands where Brands.b_Status = '2'";

            using (var conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (var dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }

                using (var rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["b_id"].ToString(),
                            DisplayText = rdr["b_fullname"].ToString()
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Active currencies: rows with c_Status '2', using c_id as the value and c_fullname as the
        /// text. The placeholder wording refers to a product currency.
        /// </summary>
        public List<ListsForCb> CurrenciesDefaultList()
        {
            var list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Product Currency" }
            };

            const string sqlSelectRecords = "select * from Currencies where Currencies.c_Status = '2'";

            using (var conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (var dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }

                using (var rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["c_id"].ToString(),
                            DisplayText = rdr["c_fullname"].ToString()
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Active taxes: rows with t_Status '2', using t_id as the value and t_fullname as the
        /// text.
        /// </summary>
        public List<ListsForCb> ProductTaxesDefaultList()
        {
            var list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Product Tax" }
            };

            const string sqlSelectRecords = "select * from Taxes where Taxes.t_Status = '2'";

            using (var conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (var dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }

                using (var rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["t_id"].ToString(),
                            DisplayText = rdr["t_fullname"].ToString()
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Active tables from the Tables table. It uses the same t_ column prefix as the Taxes
        /// query but a different table. Unlike the other database lists, it catches exceptions.
        /// </summary>
        public List<ListsForCb> TablesDefaultList()
        {
            var list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Table" }
            };
            const string sqlSelectRecords = "select * from Tables where Tables.t_Status = '2'";
            // Any exception from the connection, query or reading is caught and ignored. The
            // caller then gets the placeholder plus any rows added before the failure, and no
            // exception.
            try
            {
                using (var conn = new OleDbConnection(new DbConn().ConnectionString()))
                using (var dCommand = new OleDbCommand(sqlSelectRecords, conn))
                {
                    if (conn.State != System.Data.ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    using (var rdr = dCommand.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            list.Add(new ListsForCb
                            {
                                _Value = rdr["t_id"].ToString(),
                                DisplayText = rdr["t_fullname"].ToString()
                            });
                        }
                    }
                }
            }
            catch (Exception)
            {

            }

            // Always returns a list with at least the placeholder, even when the database could
            // not be reached.
            return list;
        }

      
        /// <summary>
        /// Active products: rows with p_Status '2', using p_id as the value and p_name as the text.
        /// The placeholder is the only fixed row.
        /// </summary>
        public List<ListsForCb> PurchaseOrdersProductsDefaultList()
        {
            var list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Product" }
            };

            const string sqlSelectRecords = "select * from products where products.p_Status = '2'";

            using (var conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (var dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }

                using (var rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["p_id"].ToString(),
                            DisplayText = rdr["p_name"].ToString()
                        });
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Vendors are rows in dbo_Pos_Employees with contact_type 'Vendor' and C_Status '2', keyed
        /// by contact_id.
        /// </summary>
        public List<ListsForCb> PurchaseAndProductsVendorsDefaultList()
        {
            var list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Vendor" }
            };

            const string sqlSelectRecords = "select * from dbo_Pos_Employees where dbo_Pos_Employees.contact_type = 'Vendor' and dbo_Pos_Employees.C_Status = '2'";

            using (var conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (var dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }

                using (var rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // The name joins three columns with single spaces. First_name "Sam", a
                        // NULL Middle_name and Last_name "Lee" give "Sam  Lee" with two spaces in
                        // the middle.
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["contact_id"].ToString(),
                            DisplayText = rdr["First_name"].ToString() + " " + rdr["Middle_name"].ToString() + " " + rdr["Last_name"].ToString(),
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Active premises, using pm_id as the value and Pm_name as the text.
        /// </summary>
        public List<ListsForCb> PremisesDefaultList()
        {

            var list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Premises" }
            };

            // Compares Pm_status with the numeric literal 2, not the quoted '2' used by the other
            // status filters.
            const string sqlSelectRecords = "select * from Premises where Premises.Pm_status = 2";

            using (var conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (var dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }

                using (var rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["pm_id"].ToString(),
                            DisplayText = rdr["Pm_name"].ToString()
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Customers come from the same dbo_Pos_Employees table as vendors. There is no C_Status
        /// condition here, so rows are returned whatever their status.
        /// </summary>
        public List<ListsForCb> CutomersDefaultList()
        {
            List<ListsForCb> list = new List<ListsForCb>
            {
                new ListsForCb { _Value = "-1", DisplayText = "Select a Cutomers" }
            };
            string sqlSelectRecords = "SELECT * FROM dbo_Pos_Employees where contact_type = 'Customer'";
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }
                using (OleDbDataReader rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        // The name is built the same way as for vendors, so a missing middle name
                        // leaves a double space.
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["contact_id"].ToString(),
                            DisplayText = rdr["First_name"].ToString() + " " + rdr["Middle_name"].ToString() + " " + rdr["Last_name"].ToString(),
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Employees are dbo_Pos_Employees rows with contact_type 'Employee'. Like the customer
        /// list, there is no status condition.
        /// </summary>
        public List<ListsForCb> EmployeesDefaultList()
        {
            List<ListsForCb> list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select an Employee" }
            };
            string sqlSelectRecords = "SELECT * FROM dbo_Pos_Employees where contact_type = 'Employee'";
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }
                using (OleDbDataReader rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["contact_id"].ToString(),
                            DisplayText = rdr["First_name"].ToString() + " " + rdr["Middle_name"].ToString() + " " + rdr["Last_name"].ToString(),
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Active roles: UserRoles rows with ur_status '2', using ur_id as the value and roleName
        /// as the text.
        /// </summary>
        public List<ListsForCb> RolesDefaultList()
        {
            List<ListsForCb> list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select an Role" }
            };
            string sqlSelectRecords = "SELECT * FROM UserRoles where ur_status = '2'";
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }
                using (OleDbDataReader rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["ur_id"].ToString(),
                            DisplayText = rdr["roleName"].ToString()
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Reads every row of ShiftsView with no filter, using shift_id as the value and title as
        /// the text.
        /// </summary>
        public List<ListsForCb> ShiftsDefaultList()
        {
            List<ListsForCb> list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Shift" }
            };
            string sqlSelectRecords = "SELECT * FROM ShiftsView";
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }
                using (OleDbDataReader rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["shift_id"].ToString(),
                            DisplayText = rdr["title"].ToString()
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Reads every row of Vmss, using v_id as the value and fullname as the text.
        /// </summary>
        public List<ListsForCb> VMSDefaultList()
        {
            List<ListsForCb> list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a VMS Profile Setting" }
            };
            string sqlSelectRecords = "SELECT * FROM Vmss";
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }
                using (OleDbDataReader rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["v_id"].ToString(),
                            DisplayText = rdr["fullname"].ToString()
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Reads every row of Fbrs, using f_id as the value and fullname as the text.
        /// </summary>
        public List<ListsForCb> FBRDefaultList()
        {
            List<ListsForCb> list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a FBR Profile Setting" }
            };
            string sqlSelectRecords = "SELECT * FROM Fbrs";
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }
                using (OleDbDataReader rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["f_id"].ToString(),
                            DisplayText = rdr["fullname"].ToString()
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Reads every row of Pras, using p_id as the value and fullname as the text. Here p_id is
        /// this table's key, not the product id of the same name used above.
        /// </summary>
        public List<ListsForCb> PRADefaultList()
        {
            List<ListsForCb> list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a PRA Profile Setting" }
            };
            string sqlSelectRecords = "SELECT * FROM Pras";
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }
                using (OleDbDataReader rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["p_id"].ToString(),
                            DisplayText = rdr["fullname"].ToString()
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Reads every row of GCloud, using c_id as the value and fullname as the text.
        /// </summary>
        public List<ListsForCb> CloudDefaultList()
        {
            List<ListsForCb> list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Cloud Profile" }
            };
            string sqlSelectRecords = "SELECT * FROM GCloud";
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }
                using (OleDbDataReader rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["c_id"].ToString(),
                            DisplayText = rdr["fullname"].ToString()
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Reads every payment method with no status filter, using pm_id as the value and
        /// pm_fullName as the text.
        /// </summary>
        public List<ListsForCb> PaymentMethodsDefaultList()
        {
            List<ListsForCb> list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select a Payment Method" }
            };
            string sqlSelectRecords = "SELECT * FROM PaymentMethods";
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }
                using (OleDbDataReader rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["pm_id"].ToString(),
                            DisplayText = rdr["pm_fullName"].ToString()
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Reads every order type, using ot_id as the value and ot_fullName as the text.
        /// </summary>
        public List<ListsForCb> OrderTypesDefaultList()
        {
            List<ListsForCb> list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "-1", DisplayText = "Select an Order Type" }
            };
            string sqlSelectRecords = "SELECT * FROM OrderTypes";
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }
                using (OleDbDataReader rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["ot_id"].ToString(),
                            DisplayText = rdr["ot_fullName"].ToString()
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Payment methods that the method with the given id can be split with. The method itself
        /// is left out.
        /// </summary>
        public List<ListsForCb> PMDefaultList(int id)
        {
            // The placeholder value here is "0", not "-1". This matches the 0 that the query
            // treats as no split partner in pm_splitFrom and pm_splitWith.
            List<ListsForCb> list = new List<ListsForCb>
            {
                //Default Row / First Row
                new ListsForCb { _Value = "0", DisplayText = "Select a Payment Method to Split Payments With" }
            };
            // The int id is appended as decimal text. For id 3 the query reads NOT (pm_id = 3), so
            // method 3 never appears among its own partners. A row is kept when either
            // pm_splitFrom or pm_splitWith is 0.
            string sqlSelectRecords = "SELECT * FROM PaymentMethods where NOT (pm_id = " + id + ") and (pm_splitFrom = 0 or pm_splitWith = 0)";
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand dCommand = new OleDbCommand(sqlSelectRecords, conn))
            {
                if (conn.State != System.Data.ConnectionState.Open)
                {
                    conn.Open();
                }
                using (OleDbDataReader rdr = dCommand.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        list.Add(new ListsForCb
                        {
                            _Value = rdr["pm_id"].ToString(),
                            DisplayText = rdr["pm_fullName"].ToString()
                        });
                    }
                }
            }
            // When no other method qualifies, only the "0" placeholder is returned.
            return list;
        }
    }
}
