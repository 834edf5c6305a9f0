/*
 * Computes stock on hand for products: opening stock from ProductsView, plus received
 * purchase-order quantities, minus quantities on sale orders marked sold. AllRecords pages through
 * products with the same nested-TOP scheme used for contacts, keyed on p_id, and
 * GetOneSelectCommand calls GetTotalNumberOfRecords first to size a short last page. For each
 * product row, GetTotalQuantityOfProduct and GetTotalQuantityOfSoldProduct are each called twice,
 * once to check the value and once to use it. Each call opens its own connection while the outer
 * reader stays open. SingleRecords also loads every purchase order that contains the product
 * through PurchaseOrdersM.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Windows.Media.Imaging;

namespace POS.Model
{

    /// <summary>
    /// Holds one product's stock figures for display; the quantity is kept as text.
    /// </summary>
    public class Stock
    {
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        /// <summary>
        /// Holds a double result formatted with ToString under the current culture, so fractional
        /// values keep their decimals and a negative balance keeps its sign.
        /// </summary>
        public string QuantityInStock { get; set; }
       
        public BitmapImage PImage { get; set; }
        /// <summary>
        /// Filled only by SingleRecords; AllRecords and CheckSingleProductInStockForPOSScreen leave
        /// it null.
        /// </summary>
        public List<PurchaseOrder> PurchaseOrderList { get; set; }
    }
    public class StocksM
    {
        /// <summary>
        /// Returns one 1-based page of products, optionally filtered by product name, each with its
        /// computed stock.
        /// </summary>
        public List<Stock> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            List<Stock> records = new List<Stock>();
            using (OleDbConnection conndb = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand cmd = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters))
                {
                    cmd.Connection = conndb;
                    if (conndb.State != ConnectionState.Open)
                    {
                        conndb.Open();
                    }
                    using (OleDbDataReader sqlReader = cmd.ExecuteReader())
                    {
                        while (sqlReader.Read())
                        {
                            // Stock is opening + received - sold, with each part read as a double.
                            // An opening value that is empty or not numeric counts as 0, and so
                            // does a helper result that fails the numeric check. Example: opening
                            // "10", received "25", sold "7" gives 10 + 25 - 7 = 28, stored as
                            // "28". The id is read as t.p_id because both bar and t supply a p_id
                            // column.
                            records.Add(new Stock()
                            {
                                ProductId = sqlReader["t.p_id"].ToString(),
                                ProductName = sqlReader["P_name"].ToString(),
                                PImage = new CommonUE().GetProfileImage(sqlReader["P_Image"].ToString(), "pack://application:,,,/assets/_imgs/system_product.png"),
                                QuantityInStock = (Convert.ToDouble(String.IsNullOrEmpty(sqlReader["P_openingStock"].ToString())?"0" : ( CheckDoubleNumber(sqlReader["P_openingStock"].ToString())?sqlReader["P_openingStock"].ToString():"0")) + Convert.ToDouble(CheckDoubleNumber(GetTotalQuantityOfProduct(sqlReader["t.p_id"].ToString())) ? GetTotalQuantityOfProduct(sqlReader["t.p_id"].ToString()) : "0") - Convert.ToDouble(CheckDoubleNumber(GetTotalQuantityOfSoldProduct(sqlReader["t.p_id"].ToString())) ? GetTotalQuantityOfSoldProduct(sqlReader["t.p_id"].ToString()) : "0")).ToString()
                            });
                        }
                    }
                }
            }
            return records;
        }
        private bool CheckDoubleNumber(string val)
        {
            double out_p;
            bool isDouble = true;
            isDouble = Double.TryParse(val, out out_p);
            return isDouble;
        }
        /// <summary>
        /// Returns a new, empty Stock rather than null when the product id is not found, so every
        /// property is then null. When found, the quantity is computed as in AllRecords and all
        /// purchase orders for the product are attached.
        /// </summary>
        public Stock SingleRecords(string productId)
        {
            Stock record = new Stock();
            using (OleDbConnection conndb = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand cmd = new OleDbCommand("SELECT * FROM ProductsView WHERE ProductsView.p_id = @ProductId"))
                {
                    cmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@ProductId", productId ?? "") });
                    cmd.Connection = conndb;
                    if (conndb.State != ConnectionState.Open)
                    {
                        conndb.Open();
                    }
                    using (OleDbDataReader sqlReader = cmd.ExecuteReader())
                    {
                        if (sqlReader.HasRows && sqlReader.Read())
                        {
                            record = new Stock()
                            {
                                ProductId = sqlReader["p_id"].ToString(),
                                ProductName = sqlReader["P_name"].ToString(),
                                PImage = new CommonUE().GetProfileImage(sqlReader["P_Image"].ToString(), "pack://application:,,,/assets/_imgs/system_product.png"),
                                QuantityInStock = (Convert.ToDouble(String.IsNullOrEmpty(sqlReader["P_openingStock"].ToString()) ? "0" : (CheckDoubleNumber(sqlReader["P_openingStock"].ToString()) ? sqlReader["P_openingStock"].ToString() : "0")) + Convert.ToDouble(CheckDoubleNumber(GetTotalQuantityOfProduct(sqlReader["p_id"].ToString())) ? GetTotalQuantityOfProduct(sqlReader["p_id"].ToString()) : "0") - Convert.ToDouble(CheckDoubleNumber(GetTotalQuantityOfSoldProduct(sqlReader["p_id"].ToString())) ? GetTotalQuantityOfSoldProduct(sqlReader["p_id"].ToString()) : "0")).ToString(),
                                PurchaseOrderList = GetAllPurchaseOrdersOfSingleProduct(sqlReader["p_id"].ToString())
                            };
                        }
                    }
                }
            }
            return record;
        }
        /// <summary>
        /// Computes only the stock quantity for one product. Every other property stays null. When
        /// the product is missing, the returned Stock has a null QuantityInStock as well.
        /// </summary>
        public Stock CheckSingleProductInStockForPOSScreen( string productId)
        {
            Stock record = new Stock();
            using (OleDbConnection conndb = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand cmd = new OleDbCommand("SELECT * FROM ProductsView WHERE ProductsView.p_id = @ProductId"))
                {
                    cmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@ProductId", productId ?? "") });
                    cmd.Connection = conndb;
                    if (conndb.State != ConnectionState.Open)
                    {
                        conndb.Open();
                    }
                    using (OleDbDataReader sqlReader = cmd.ExecuteReader())
                    {
                        if (sqlReader.HasRows && sqlReader.Read())
                        {
                            record = new Stock()
                            {
                                QuantityInStock = (Convert.ToDouble(String.IsNullOrEmpty(sqlReader["P_openingStock"].ToString()) ? "0" : (CheckDoubleNumber(sqlReader["P_openingStock"].ToString()) ? sqlReader["P_openingStock"].ToString() : "0")) + Convert.ToDouble(CheckDoubleNumber(GetTotalQuantityOfProduct(sqlReader["p_id"].ToString())) ? GetTotalQuantityOfProduct(sqlReader["p_id"].ToString()) : "0") - Convert.ToDouble(CheckDoubleNumber(GetTotalQuantityOfSoldProduct(sqlReader["p_id"].ToString())) ? GetTotalQuantityOfSoldProduct(sqlReader["p_id"].ToString()) : "0")).ToString()
                            };
                        }
                    }
                }
            }
            return record;
        }
        /// <summary>
        /// Collects each purchase order that has at least one line for this product. DISTINCT keeps
        /// an order with several such lines from appearing twice.
        /// </summary>
        public List<PurchaseOrder> GetAllPurchaseOrdersOfSingleProduct(string productId)
        {
            List<PurchaseOrder> records = new List<PurchaseOrder>();
            using (OleDbConnection conndb = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand cmd = new OleDbCommand("SELECT DISTINCT PurchaseOrderDetails.po_id FROM PurchaseOrderDetails WHERE PurchaseOrderDetails.product_id = @ProductId"))
                {
                    cmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@ProductId", productId ?? "") });
                    cmd.Connection = conndb;
                    if (conndb.State != ConnectionState.Open)
                    {
                        conndb.Open();
                    }
                    using (OleDbDataReader sqlReader = cmd.ExecuteReader())
                    {
                        while (sqlReader.Read())
                        {
                            // Each order is loaded in full by a separate PurchaseOrdersM call
                            // while this reader is still open, so one product with N orders costs
                            // N further lookups. The stored po_id must convert to Int32.
                            PurchaseOrder record = new PurchaseOrdersM().SelectSingleFullDetailRecord(Convert.ToInt32(sqlReader["po_id"]), null);
                            records.Add(record);
                        }
                    }
                }
            }
            return records;
        }
        /// <summary>
        /// Sums quantity over this product's purchase-order lines whose isreceived is the text
        /// 'True', so lines not yet received do not count toward stock.
        /// </summary>
        public string GetTotalQuantityOfProduct(string productId)
        {
            string quantity = "0";
            using (OleDbConnection conndb = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand cmd = new OleDbCommand("SELECT sum(quantity) as TQ FROM PurchaseOrderDetails WHERE PurchaseOrderDetails.product_id = @ProductId and isreceived = 'True'"))
                {
                    cmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@ProductId", productId ?? "") });
                    cmd.Connection = conndb;
                    if (conndb.State != ConnectionState.Open)
                    {
                        conndb.Open();
                    }
                    using (OleDbDataReader sqlReader = cmd.ExecuteReader())
                    {
                        if (sqlReader.HasRows && sqlReader.Read())
                        {
                            // SUM over no matching lines returns a database null, whose ToString
                            // is an empty string, so a product with no received lines yields "0".
                            quantity = String.IsNullOrEmpty(sqlReader[0].ToString()) ? "0" : sqlReader[0].ToString();
                        }
                    }
                }
            }
            return quantity;
        }
        /// <summary>
        /// Sums quantity over sale-order lines for this product whose sale is marked isSold = '1'
        /// in PoSSaleView. The comma join pairs each line with its sale by converting the text
        /// OrderId to a number with Val.
        /// </summary>
        public string GetTotalQuantityOfSoldProduct(string productId)
        {
            string quantity = "0";
            using (OleDbConnection conndb = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand cmd = new OleDbCommand("SELECT sum(Quantity) as TQ FROM PosSaleOrderDetails , PoSSaleView WHERE PosSaleOrderDetails.ProdId = @ProductId and PoSSaleView.so_id = Val(PosSaleOrderDetails.OrderId) and PoSSaleView.isSold = '1'"))
                {
                    cmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@ProductId", productId ?? "") });
                    cmd.Connection = conndb;
                    if (conndb.State != ConnectionState.Open)
                    {
                        conndb.Open();
                    }
                    using (OleDbDataReader sqlReader = cmd.ExecuteReader())
                    {
                        if (sqlReader.HasRows && sqlReader.Read())
                        {
                            // As with received quantities, a null sum for a product never sold
                            // becomes "0".
                            quantity = String.IsNullOrEmpty(sqlReader[0].ToString()) ? "0" : sqlReader[0].ToString();
                        }
                    }
                }
            }
            return quantity;
        }
        /// <summary>
        /// Builds the product page query with the same three nested levels as the contacts paging,
        /// using p_id for ordering. Example: 23 products, page 3, 10 per page. remaining = 23 - 20
        /// = 3, so take = 3. The inner TOP 30 yields all 23 ids, the middle TOP 3 keeps ids ranked
        /// 21 to 23, and the outer join returns those rows in ascending order.
        /// </summary>
        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            OleDbCommand cmd = new OleDbCommand();
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters) - (CurrentPage - 1) * RecordsToLoad;
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;
            // A search text filters only on the product name; null and empty both list every
            // product.
            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " + (take.ToString()) + " p_id " +
                   "FROM ( SELECT TOP " + ((CurrentPage * RecordsToLoad).ToString()) + " p_id " +
                               "FROM Productsview   ORDER BY p_id ASC ) AS foo ORDER BY p_id DESC ) AS bar " +
                   "INNER JOIN Productsview AS t ON bar.p_id = t.p_id ORDER BY bar.p_id;";
            }
            else
            {
                // This name filter must stay identical to the one in GetTotalNumberOfRecords,
                // because take is derived from that count.
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " + (take.ToString()) + " p_id " +
                    "FROM ( SELECT TOP " + ((CurrentPage * RecordsToLoad).ToString()) + " p_id FROM Productsview where p_name like @Pname " +
                    "ORDER BY p_id ASC ) AS foo ORDER BY p_id DESC )  AS bar " +
                   "INNER JOIN Productsview AS t ON bar.p_id = t.p_id ORDER BY bar.p_id;";
                cmd.Parameters.AddRange(new OleDbParameter[]
                 {
                       new OleDbParameter("@Pname", "%" + SearchParameters + "%")
                 });

            }
            return cmd;
        }
        /// <summary>
        /// Counts all products, or only those whose name contains the search text, and is used to
        /// size the last page.
        /// </summary>
        public double GetTotalNumberOfRecords(string SearchParameters)
        {
            double Count = 0.0;
            OleDbCommand cmd = new OleDbCommand();

            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                cmd.CommandText = "SELECT COUNT(*) FROM Productsview";
            }
            else
            {
                cmd.CommandText = " SELECT COUNT(*) FROM Productsview where  p_name like @Pname ";
                cmd.Parameters.AddRange(new OleDbParameter[]
                 {
                       new OleDbParameter("@Pname", "%" + SearchParameters + "%")
                 });
            }
            using (OleDbConnection conndb = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand sqlcmd = cmd)
                {
                    sqlcmd.Connection = conndb;

                    if (conndb.State != ConnectionState.Open)
                    {
                        conndb.Open();
                    }

                    // The cast requires the provider to return COUNT(*) as a 32-bit integer;
                    // otherwise the unbox throws InvalidCastException.
                    Count = (int)sqlcmd.ExecuteScalar();

                }
            }
            return Count;
        }
    }
}
