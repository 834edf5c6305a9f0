/*
 * Stores and reads purchase orders in an OLE DB database, where each order is one PurchaseOrders
 * row plus one PurchaseOrderDetails row per product, linked by po_id. Writes go through
 * SqlQueries.SqlCommandExec one command at a time, with no enclosing transaction. Insert and
 * Update write the header first and then the details, and Delete removes the header before its
 * details. Listing pages through PurchaseOrdersView with nested TOP queries sized by
 * GetTotalNumberOfRecords. SelectSingleFullDetailRecord loads one order together with its products
 * and its vendor and premises names.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace POS.Model
{
    public class PurchaseOrdersM
    {
        /// <summary>
        /// Returns false if the header insert fails, and otherwise the result of the detail
        /// inserts. The insert does not hand back the new po_id, so the row is read back by
        /// CustomOrderNumber before the details are written.
        /// </summary>
        public bool Insert(PurchaseOrder po)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "INSERT INTO PurchaseOrders ([Custom_orderNumber], [Purchase_orderName], [Vendor_id], [Premises_id], [Is_fullyPaid], [Is_fullyReceived], [Date], [Time], [Year]) " +
                              "VALUES (@Custom_orderNumber, @Purchase_orderName, @Vendor_id, @Premises_id, @Is_fullyPaid, @Is_fullyReceived, @Date, @Time, @Year)";
            // OLE DB binds these parameters by position, not by name, so their order must follow
            // the placeholders in the VALUES list.
            cmd.Parameters.AddRange(new[]
                                        {
                                            new OleDbParameter("@Custom_orderNumber", po.CustomOrderNumber),
                                            new OleDbParameter("@Purchase_orderName", po.PoName),
                                            new OleDbParameter("@Vendor_id", po.VendorId),
                                            new OleDbParameter("@Premises_id", po.PremisesId),
                                            new OleDbParameter("@Is_fullyPaid", po.IsPaymentPaidFully),
                                            new OleDbParameter("@Is_fullyReceived", po.IsReceivedItemsCompletely),
                                            new OleDbParameter("@Date", po._Date),
                                            new OleDbParameter("@Time", po._Time),
                                            new OleDbParameter("@Year", po._Year),
                                        });
            bool getResult = new SqlQueries().SqlCommandExec(cmd);
            if (getResult == false) return false;
            // Passing 0 as the id means only the custom order number matches, provided no row has
            // po_id 0. If several orders share that number, the first row the reader returns
            // supplies the id.
            return Insertdetails(po.ProductsList, SelectSingleFullDetailRecord(0,po.CustomOrderNumber).ID);
        }
        /// <summary>
        /// Changes the name, vendor, premises and both status flags, but leaves the custom order
        /// number, Date, Time and Year as stored. The detail rows are then replaced as a whole by
        /// Updatedetails.
        /// </summary>
        public bool Update(PurchaseOrder po)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "update PurchaseOrders set PurchaseOrders.Purchase_orderName = @Purchase_orderName, PurchaseOrders.Vendor_id = @Vendor_id, " +
                              "PurchaseOrders.Premises_id = @Premises_id, PurchaseOrders.Is_fullyPaid = @Is_fullyPaid, PurchaseOrders.Is_fullyReceived = @Is_fullyReceived " +
                              "where PurchaseOrders.po_id = @Id";
            // @Id comes last because it is bound by position to the WHERE placeholder, which
            // follows the SET placeholders.
            cmd.Parameters.AddRange(new[]
                                        {
                                            new OleDbParameter("@Purchase_orderName", po.PoName),
                                            new OleDbParameter("@Vendor_id", po.VendorId),
                                            new OleDbParameter("@Premises_id", po.PremisesId),
                                            new OleDbParameter("@Is_fullyPaid", po.IsPaymentPaidFully),
                                            new OleDbParameter("@Is_fullyReceived", po.IsReceivedItemsCompletely),
                                            new OleDbParameter("@Id", po.ID)
                                        });
            bool getResult = new SqlQueries().SqlCommandExec(cmd);
            if (getResult == false) return false;
            return Updatedetails(po.ProductsList, po.ID);

        }


        /// <summary>
        /// Inserts one PurchaseOrderDetails row per product, each with its own command. The
        /// returned value is that of the last insert only. With an empty list it is false, and an
        /// earlier failed insert does not change the result when the last one succeeds.
        /// </summary>
        public bool Insertdetails(List<ProductPS> poi, string OrderId)
        {
            bool getResultOfAll = false;
            poi.ForEach((SpProduct) =>
            {
                OleDbCommand cmd = new OleDbCommand();
                cmd.CommandText = "INSERT INTO PurchaseOrderDetails ([po_id], [product_id], [quantity], [priceperunit], [isreceived]) " +
                                  "VALUES (@po_id, @product_id, @quantity, @priceperunit, @isreceived)";
                // isReceived.ToString() stores "True" or "False", the text that SingleRecordDetail
                // parses back with Convert.ToBoolean.
                cmd.Parameters.AddRange(new[]
                                            {
                                                new OleDbParameter("@po_id", OrderId),
                                                new OleDbParameter("@product_id", SpProduct.ProductId),
                                                new OleDbParameter("@quantity", SpProduct.Quantity),
                                                new OleDbParameter("@priceperunit", SpProduct.PricePerUnit),
                                                new OleDbParameter("@isreceived", SpProduct.isReceived.ToString()),
                                            });
                getResultOfAll = new SqlQueries().SqlCommandExec(cmd);
            });
            return getResultOfAll;
        }
        /// <summary>
        /// Replaces an order's products by deleting all its detail rows and inserting the list
        /// again. Returns false when the delete fails, in which case nothing is inserted, or when
        /// the list is empty. Otherwise it returns the result of the last insert.
        /// </summary>
        public bool Updatedetails(List<ProductPS> poi, string OrderId)
        {
            bool getResultOfAll = false;
            if (DeleteDetails(OrderId))
            {
                poi.ForEach((SpProduct) =>
                {
                    OleDbCommand cmd = new OleDbCommand();
                    cmd.CommandText = "INSERT INTO PurchaseOrderDetails ([po_id], [product_id], [quantity], [priceperunit], [isreceived]) " +
                                      "VALUES (@po_id, @product_id, @quantity, @priceperunit, @isreceived)";
                    cmd.Parameters.AddRange(new[]
                                                {
                                                    new OleDbParameter("@po_id", OrderId),
                                                    new OleDbParameter("@product_id", SpProduct.ProductId),
                                                    new OleDbParameter("@quantity", SpProduct.Quantity),
                                                    new OleDbParameter("@priceperunit", SpProduct.PricePerUnit),
                                                    new OleDbParameter("@isreceived", SpProduct.isReceived.ToString()),
                                                });
                    getResultOfAll = new SqlQueries().SqlCommandExec(cmd);
                });
            }
            return getResultOfAll;
        }

        /// <summary>
        /// Loads one page of orders, with CurrentPage counting from 1. The status flags are turned
        /// into "Yes"/"No" text here, unlike SelectSingleFullDetailRecord, which keeps the raw
        /// column text.
        /// </summary>
        public List<PurchaseOrder> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            List<PurchaseOrder> alllist = new List<PurchaseOrder>();
            using (OleDbConnection pgConnection = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand pgCommand = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters))
                {
                    pgCommand.Connection = pgConnection;
                    if (pgConnection.State != System.Data.ConnectionState.Open)
                        pgConnection.Open();
                    using (OleDbDataReader dataReader = pgCommand.ExecuteReader())
                        while (dataReader.Read())
                        {
                            // The join returns po_id from both the paging subquery and the view,
                            // so the view's column is read by its qualified name t.po_id.
                            alllist.Add(new PurchaseOrder
                                            {
                                                ID = dataReader["t.po_id"].ToString(),
                                                PoName = dataReader["Purchase_orderName"].ToString(),
                                                CustomOrderNumber = dataReader["Custom_orderNumber"].ToString(),
                                                VendorName = dataReader["VendorName"].ToString(),
                                                PremisesName = dataReader["Pm_name"].ToString(),
                                                IsPaymentPaidFully =
                                                    dataReader["Is_fullyPaid"].ToString().Equals("True") ? "Yes" : "No",
                                                IsReceivedItemsCompletely =
                                                    dataReader["Is_fullyReceived"].ToString().Equals("True") ? "Yes" : "No",
                                                _Date = dataReader["Date"].ToString(),
                                                _Time = dataReader["Time"].ToString(),
                                                _Year = dataReader["Year"].ToString(),
                                                IsSelected = false
                                            });
                        }

                }
            }
            return alllist;
        }

        /// <summary>
        /// Builds the paging query over PurchaseOrdersView ordered by po_id. The innermost TOP
        /// takes every row up to the end of the requested page. The middle TOP keeps the last take
        /// of them by sorting descending, and the outer join fetches those rows' full columns back
        /// in ascending order. The command has no connection, so the caller attaches one.
        /// </summary>
        OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            OleDbCommand cmd = new OleDbCommand();
            // This is the number of rows left from the start of this page. With 25 matching orders
            // and 10 per page, page 3 gives 25 - 2 * 10 = 5.
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters) - (CurrentPage - 1) * RecordsToLoad;
            // The last page shrinks to what remains (5 in that example), so the middle TOP doesn't
            // reach back into page 2. A full page, or a page past the end (remaining 0 or below),
            // uses RecordsToLoad, so page 4 there returns rows 16 to 25 again.
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;
            //Check if search is empty then no where clause or add search parameters
            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                // The TOP counts are written into the text as integers. With CurrentPage 2, 10 per
                // page and at least 20 rows, the inner query is TOP 20 and the middle one TOP 10,
                // giving rows 11 to 20.
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " + take + " po_id FROM ( SELECT TOP " +
                                  CurrentPage*RecordsToLoad + @" po_id FROM PurchaseOrdersView " +
                                  "  ORDER BY po_id ASC ) AS foo ORDER BY po_id DESC ) AS bar " +
                                  "INNER JOIN PurchaseOrdersView AS t ON bar.po_id = t.po_id ORDER BY bar.po_id;";
            }
            else
            {
                // Only the innermost query is filtered, and the outer join matches on po_id, so it
                // brings back exactly the filtered ids. This WHERE clause must stay the same as
                // the one in GetTotalNumberOfRecords, or the take computed above will not fit the
                // filtered rows.
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " + take + " po_id FROM ( SELECT TOP " +
                                  CurrentPage*RecordsToLoad + " po_id FROM PurchaseOrdersView " +
                                  @" where Custom_orderNumber like @Custom_orderNumber or 
                      Purchase_orderName like @Purchase_orderName or 
                      VendorName like @VendorName or 
                      Pm_name like @Pm_name or 
                      Date like @Date or Time like @Time or Year like @Year " +
                                  @" ORDER BY po_id ASC ) AS foo ORDER BY po_id DESC ) " +
                                  " AS bar INNER JOIN PurchaseOrdersView AS t ON bar.po_id = t.po_id ORDER BY bar.po_id;";
                // The same term, wrapped in % wildcards for a substring match, goes to all seven
                // placeholders. They are added in the order they appear in the WHERE clause,
                // because OLE DB binds by position.
                cmd.Parameters.AddRange(new[]
                                            {
                                                new OleDbParameter("@Custom_orderNumber", "%" + SearchParameters + "%"),
                                                new OleDbParameter("@Purchase_orderName", "%" + SearchParameters + "%"),
                                                new OleDbParameter("@VendorName", "%" + SearchParameters + "%"),
                                                new OleDbParameter("@Pm_name", "%" + SearchParameters + "%"),
                                                new OleDbParameter("@Date", "%" + SearchParameters + "%"),
                                                new OleDbParameter("@Time", "%" + SearchParameters + "%"),
                                                new OleDbParameter("@Year", "%" + SearchParameters + "%")
                                            });
            }
            return cmd;
        }

        /// <summary>
        /// Counts rows in PurchaseOrdersView under the same search filter as the listing query, and
        /// counts every row when the search is null or empty. GetOneSelectCommand calls it to size
        /// the last page, so each listing page runs this extra query.
        /// </summary>
        public double GetTotalNumberOfRecords(string SearchParameters)
        {
            double total = 0;
            OleDbCommand cmd = new OleDbCommand();

            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                cmd.CommandText = "SELECT COUNT(*) FROM PurchaseOrdersView";
            }
            else
            {
                cmd.CommandText = @" SELECT COUNT(*) FROM PurchaseOrdersView " +
                                  @" where Custom_orderNumber like @Custom_orderNumber or 
                      Purchase_orderName like @Purchase_orderName or 
                      VendorName like @VendorName or 
                      Pm_name like @Pm_name or 
                      Date like @Date or Time like @Time or Year like @Year ";
                cmd.Parameters.AddRange(new[]
                                            {
                                                new OleDbParameter("@Custom_orderNumber", "%" + SearchParameters + "%"),
                                                new OleDbParameter("@Purchase_orderName", "%" + SearchParameters + "%"),
                                                new OleDbParameter("@VendorName", "%" + SearchParameters + "%"),
                                                new OleDbParameter("@Pm_name", "%" + SearchParameters + "%"),
                                                new OleDbParameter("@Date", "%" + SearchParameters + "%"),
                                                new OleDbParameter("@Time", "%" + SearchParameters + "%"),
                                                new OleDbParameter("@Year", "%" + SearchParameters + "%")
                                            });
            }
            using (OleDbConnection pgConnection = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand pgCommand = cmd)
                {
                    pgCommand.Connection = pgConnection;
                    if (pgConnection.State != System.Data.ConnectionState.Open)
                        pgConnection.Open();
                    // The scalar is unboxed as int, so the provider must return COUNT(*) as a
                    // 32-bit integer before it is widened to double.
                    total =(int)pgCommand.ExecuteScalar();

                }
            }
            return total;
        }

        /// <summary>
        /// Deletes the header first and its detail rows second, each through its own command. If
        /// the header delete fails, the details are left in place and false is returned.
        /// </summary>
        public bool Delete(int Id)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = @"delete from PurchaseOrders where PurchaseOrders.po_id = @Id; ";
            cmd.Parameters.AddRange(new[]
                                        {
                                            new OleDbParameter("@Id", Id),
                                        });

            OleDbCommand cmd2 = new OleDbCommand();
            cmd2.CommandText = @"delete from PurchaseOrderDetails where PurchaseOrderDetails.po_id = @PoId; ";
            cmd2.Parameters.AddRange(new[]
                                         {
                                             new OleDbParameter("@PoId", Id),
                                         });
            bool getResult = new SqlQueries().SqlCommandExec(cmd);
            if (getResult == false) return false;
            return new SqlQueries().SqlCommandExec(cmd2);
        }

        /// <summary>
        /// Clears an order's detail rows. An order with no details counts as success without
        /// running the delete, so Updatedetails still inserts products for an order that had none.
        /// </summary>
        public bool DeleteDetails(string Id)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = @"delete from PurchaseOrderDetails where PurchaseOrderDetails.po_id = @PoId; ";
            cmd.Parameters.AddRange(new[]
                                        {
                                            new OleDbParameter("@PoId", Id),
                                        });
            // The existence check runs after the command is built and opens its own connection.
            // The delete itself only runs when rows are present.
            if (CheckIfRecordExist(Id) == false) return true;
            return new SqlQueries().SqlCommandExec(cmd);
        }
        /// <summary>
        /// Returns true when at least one PurchaseOrderDetails row has this po_id. Only HasRows is
        /// checked, and no row is read. A null id is sent as an empty string.
        /// </summary>
        public bool CheckIfRecordExist(string id)
        {
            bool isRecordFound = false;
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = @"select * from PurchaseOrderDetails where PurchaseOrderDetails.po_id = @PoId";
            cmd.Parameters.Add(new OleDbParameter("@PoId", id ?? string.Empty));
            using (OleDbConnection pgConnection = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand pgCommand = cmd)
                {
                    pgCommand.Connection = pgConnection;
                    if (pgConnection.State != System.Data.ConnectionState.Open)
                        pgConnection.Open();
                    using (OleDbDataReader dataReader = pgCommand.ExecuteReader())
                    {
                        if (dataReader.HasRows)
                        {
                            isRecordFound = true;
                        }
                    }
                }
            }
            return isRecordFound;
        }
        /// <summary>
        /// Finds an order by custom order number or by po_id, with 0 or null passed for the key
        /// that is not used. Only the first matching row is read, and null is returned when nothing
        /// matches.
        /// </summary>
        public PurchaseOrder SelectSingleFullDetailRecord(int id, string customordernumber)
        {
            PurchaseOrder obj = null;
            OleDbCommand cmd = new OleDbCommand();
            // The id is an int, so it goes into the text as a number, while the custom order
            // number is passed as a parameter.
            cmd.CommandText = @"select * from PurchaseOrders where [Custom_orderNumber] = @Custom_orderNumber or [po_id] = " + id;
            cmd.Parameters.Add(new OleDbParameter("@Custom_orderNumber", customordernumber ?? string.Empty));
            using (OleDbConnection pgConnection = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand pgCommand = cmd)
                {
                    pgCommand.Connection = pgConnection;
                    if (pgConnection.State != System.Data.ConnectionState.Open)
                        pgConnection.Open();
                    using (OleDbDataReader dataReader = pgCommand.ExecuteReader())
                    {
                        if (dataReader.HasRows)
                        {
                            dataReader.Read();
                            // Vendor and premises names come from ContactsM and PremisesM, and the
                            // products from SingleRecordDetail. Each of these runs its own query
                            // while this reader is still open. The status flags keep the column's
                            // own text here.
                            obj = new PurchaseOrder
                                      {
                                          ID = dataReader["po_id"].ToString(),
                                          PoName = dataReader["Purchase_orderName"].ToString(),
                                          VendorName = new ContactsM().SelectSingleContact(Convert.ToInt32(dataReader["Vendor_id"])).FullName,
                                          PremisesName = new PremisesM().SelectSingleRecord(Convert.ToInt32(dataReader["Premises_id"])).FullName,
                                          VendorId = dataReader["Vendor_id"].ToString(),
                                          PremisesId = dataReader["Premises_id"].ToString(),
                                          ProductsList =
                                              SingleRecordDetail(dataReader["po_id"].ToString()),
                                          IsPaymentPaidFully = dataReader["Is_fullyPaid"].ToString(),
                                          IsReceivedItemsCompletely = dataReader["Is_fullyReceived"].ToString(),
                                          _Date = dataReader["Date"].ToString(),
                                          _Time = dataReader["Time"].ToString(),
                                          _Year = dataReader["Year"].ToString(),
                                          IsSelected = false
                                      };
                        }
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Loads an order's products from PurchaseOrderDetails and looks up each product's name
        /// through ProductsM, one extra query per row. Returns an empty list when the order has no
        /// details.
        /// </summary>
        public List<ProductPS> SingleRecordDetail(string id)
        {
            List<ProductPS> pd = new List<ProductPS>();
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = @"select * from PurchaseOrderDetails where [po_id] = @PoId";
            cmd.Parameters.Add(new OleDbParameter("@PoId", id ?? string.Empty));
            using (OleDbConnection pgConnection = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand pgCommand = cmd)
                {
                    pgCommand.Connection = pgConnection;
                    if (pgConnection.State != System.Data.ConnectionState.Open)
                        pgConnection.Open();
                    using (OleDbDataReader dataReader = pgCommand.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            // Quantity and price are each rounded to two places. TotalPrice is
                            // computed from the unrounded values and then rounded, so quantity 2.5
                            // and price 4.2 give 10.5. The isreceived text must read as True or
                            // False, as Insertdetails writes it.
                            pd.Add(new ProductPS
                                       {
                                           ID = dataReader["pod_id"].ToString(),
                                           ProductId = dataReader["product_id"].ToString(),
                                           ProductName = new ProductsM().SelectSingleRecord(Convert.ToInt32(dataReader["product_id"]), null, null).FullName,
                                           Quantity = Math.Round(Convert.ToDouble(dataReader["quantity"]), 2),
                                           PricePerUnit = Math.Round(Convert.ToDouble(dataReader["priceperunit"]), 2),
                                           TotalPrice = Math.Round(Convert.ToDouble(dataReader["quantity"]) * Convert.ToDouble(dataReader["priceperunit"]), 2),
                                           isReceived = Convert.ToBoolean(dataReader["isreceived"].ToString()),
                                           IsSelected = false
                                       });
                        }
                    }
                }
            }
            return pd;
        }

    }
}
