/*
 * Reads and writes product records through OLE DB. Inserts, updates and deletes go through
 * SqlQueries.SqlCommandExec as parameterized commands. Reads open their own connection from
 * DbConn, run a reader against the Productsview view or the PriceVar and ProductsCld tables, and
 * map each row onto Product or PriceVariance objects. A product's price variances travel with it:
 * Insert and Update finish by handing Product.priceVariances to insertPVs, and SelectSingleRecord
 * loads them back through loadAllPVs. Paged listing runs in two steps: GetOneSelectCommand first
 * calls GetTotalNumberOfRecords to size the last page, then nests two TOP queries to cut one page
 * of ids out before joining back to the view.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;

namespace POS.Model
{
    public class ProductsM
    {
        /// <summary>
        /// Writes one Products row from every editable field, plus the Date, Time, Year, created_at
        /// and updated_at stamps carried on p, then stores its price variances. Returns false when
        /// the insert reports failure, and in that case no variance is written. After a successful
        /// insert p.priceVariances is read for its Count, so it must not be null.
        /// </summary>
        public Boolean Insert(Product p)
        {
            OleDbCommand command = new OleDbCommand();
            // The column list, the VALUES list and the parameter array below are aligned by
            // position; adding a column means adding it at the same place in all three.
            command.CommandText = "INSERT INTO Products ([C_id], [SC_id], [P_type], [P_name], [P_sku], [P_currency], [P_unit], [P_dimen], [P_weight], [P_manu], [P_brand], [P_upc], [P_mpn], [P_ean], [P_isbn], [P_ra], [P_ca], [P_salePrice], [P_saleDesc], [P_purchasePrice], [P_purchaseDesc], [P_checkPriceVar], [isTaxable], [P_saleTax], [isTaxIncluded], [P_taxLabels], [P_openingStock], [P_openingStockValue], [P_reorderValue], [P_checkProductInStock], [P_showSubCatCon], [P_btnCustomStyle], [P_btnCustomPicStyle], [P_btnCustomBgClr], [P_btnCustomBrdClr], [P_btnCustomTxtClr], [P_image], [P_status], [Date], [Time], [Year], [created_at], [updated_at]) VALUES (@C_id, @SC_id, @P_type, @P_name, @P_sku, @P_currency, @P_unit, @P_dimen, @P_weight, @P_manu, @P_brand, @P_upc, @P_mpn, @P_ean, @P_isbn, @P_ra, @P_ca, @P_salePrice, @P_saleDesc, @P_purchasePrice, @P_purchaseDesc, @P_checkPriceVar, @isTaxable, @P_saleTax, @isTaxIncluded, @P_taxLabels, @P_openingStock, @P_openingStockValue, @P_reorderValue, @P_checkProductInStock, @P_showSubCatCon, @P_btnCustomStyle, @P_btnCustomPicStyle, @P_btnCustomBgClr, @P_btnCustomBrdClr, @P_btnCustomTxtClr, @P_image, @P_status, @Date, @Time, @Year, @CreatedAt, @UpdatedAt)";
            // Because binding is by order, the @names here only label the values. Swapping two
            // entries would write each value into the other's column, or fail on a type mismatch.
            command.Parameters.AddRange(new OleDbParameter[] {
                new OleDbParameter("@C_id",p.CategoryId)  ,
                new OleDbParameter("@SC_id",p.SubCategoryId)  ,
                new OleDbParameter("@P_type",p.Type)  ,
                new OleDbParameter("@P_name",p.FullName)  ,
                new OleDbParameter("@P_sku",p.Sku)  ,
                new OleDbParameter("@P_currency",p.CurrencyId) ,
                new OleDbParameter("@P_unit",p.UnitId) ,
                new OleDbParameter("@P_dimen",p.Dimensions) ,
                new OleDbParameter("@P_weight",p.Weight) ,
                new OleDbParameter("@P_manu",p.ManufecturerId)  ,
                new OleDbParameter("@P_brand",p.BrandId) ,
                new OleDbParameter("@P_upc",p.UPC) ,
                new OleDbParameter("@P_mpn",p.MPN) ,
                new OleDbParameter("@P_ean",p.EAN) ,
                new OleDbParameter("@P_isbn",p.ISBN) ,
                new OleDbParameter("@P_ra",p.ReturnableProduct) ,
                new OleDbParameter("@P_ca",p.CookableProduct) ,
                new OleDbParameter("@P_salePrice",p.SalePrice) ,
                new OleDbParameter("@P_saleDesc",p.SalePriceDesc) ,
                new OleDbParameter("@P_purchasePrice",p.PurchasePrice) ,
                new OleDbParameter("@P_purchaseDesc",p.PurchasePriceDesc) ,
                new OleDbParameter("@P_checkPriceVar",p.CheckPriceVar) ,
                new OleDbParameter("@isTaxable",p.isTaxable) ,
                new OleDbParameter("@P_saleTax",p.TaxId) ,
                new OleDbParameter("@isTaxIncluded",p.isTaxIncluded) ,
                new OleDbParameter("@P_taxLabels",p.TaxLabels) ,
                new OleDbParameter("@P_openingStock",p.OpeningStock) ,
                new OleDbParameter("@P_openingStockValue",p.OpeningStockValue) ,
                new OleDbParameter("@P_reorderValue",p.ReorderValue) ,
                new OleDbParameter("@P_checkProductInStock",p.CheckProductInStock) ,
                new OleDbParameter("@P_showSubCatCon",p.ShowSubCatCon) ,
                new OleDbParameter("@P_btnCustomStyle",p.CustomStyling) ,
                new OleDbParameter("@P_btnCustomPicStyle",p.CustomPicStyling) ,
                new OleDbParameter("@P_btnCustomBgClr",p.CustomBtnBgColor) ,
                new OleDbParameter("@P_btnCustomBrdClr",p.CustomBtnBrdColor) ,
                new OleDbParameter("@P_btnCustomTxtClr",p.CustomBtnTxtColor) ,
                new OleDbParameter("@P_image",p._Image) ,
                new OleDbParameter("@P_status",p._Status) ,
                new OleDbParameter("@Date",p._Date),
                new OleDbParameter("@Time",p._Time),
                new OleDbParameter("@Year",p._Year),
                 new OleDbParameter("@CreatedAt",p.CreatedAt),
                new OleDbParameter("@UpdatedAt",p.UpdatedAt),

            });

            // The command carries no connection here; only the bool that SqlCommandExec returns is
            // used, as the success flag for the product row.
            SqlQueries query = new SqlQueries();
            if (query.SqlCommandExec(command))
            {
                // The insert does not hand back the new P_id. So when there are variances, the
                // product is fetched again by its SKU to learn the id the variance rows must point
                // at.
                if (p.priceVariances.Count > 0)
                {
                    // SelectSingleRecord with id 0, a SKU and no UPC takes its SKU branch. An
                    // empty Sku, or no row found, gives null, and the .ID access then throws. If
                    // several rows share the SKU, the first row the reader returns supplies the
                    // id.
                    return insertPVs(p.priceVariances, SelectSingleRecord(0, p.Sku, null).ID);
                }
                else
                {
                    // No variances to store, so the successful product insert alone decides the
                    // result.
                    return true;
                }
                
            }
            else
                return false;
        }

        /// <summary>
        /// Adds a ProductsCld row linking the local product id p.ID to the pair p.C_Id and
        /// p.C_V_Id. p.ID is written as given. It is the value Delete later matches on prod_id, and
        /// the pair is what GetIfCloudIdExists searches by.
        /// </summary>
        public Boolean InsertCloudIds(Product p)
        {
            OleDbCommand command = new OleDbCommand();
            // Three placeholders, bound in the same order as the three entries below.
            command.CommandText = "INSERT INTO ProductsCld ([prod_id], [c_prod_id], [c_var_id]) VALUES (@Prod_id, @C_prod_id, @C_var_id)";
            command.Parameters.AddRange(new OleDbParameter[] {
                new OleDbParameter("@Prod_id",p.ID)  ,
                new OleDbParameter("@C_prod_id",p.C_Id)  ,
                new OleDbParameter("@C_var_id",p.C_V_Id)
            });

            // The result of the insert is passed straight back; no lookup follows.
            SqlQueries query = new SqlQueries();
            if (query.SqlCommandExec(command))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Rewrites all three link columns of the ProductsCld row whose pc_id equals pcId, the key
        /// that GetIfCloudIdExists returns. A pcId that matches no row changes nothing, and the
        /// result is then whatever SqlCommandExec reports for that statement.
        /// </summary>
        public Boolean UpdateCloudIds(Product p,int pcId)
        {
            OleDbCommand command = new OleDbCommand();
            // @PcId sits last in both the SQL text and the array, because the WHERE placeholder
            // comes after the three SET placeholders.
            command.CommandText = "Update ProductsCld set ProductsCld.prod_id = @Prod_id, ProductsCld.c_prod_id = @C_prod_id, ProductsCld.c_var_id = @C_var_id where ProductsCld.pc_id = @PcId";
            command.Parameters.AddRange(new OleDbParameter[] {
                new OleDbParameter("@Prod_id",p.ID)  ,
                new OleDbParameter("@C_prod_id",p.C_Id)  ,
                new OleDbParameter("@C_var_id",p.C_V_Id),
                new OleDbParameter("@PcId",pcId)
            });

            SqlQueries query = new SqlQueries();
            if (query.SqlCommandExec(command))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Sends each variance to the right statement by its ID. An ID of 0 marks one not yet
        /// stored, which InsertPV adds under prodId; any other ID is the pv_id of an existing row,
        /// which UpdatePV rewrites in place without touching its ProdId. For example, a list
        /// holding IDs 0, 12 and 0 gives two inserts for prodId and one update of row 12. An empty
        /// list does nothing; a null list throws at the foreach.
        /// </summary>
        private bool insertPVs(List<PriceVariance> pvs, string prodId)
        {
            foreach (var item in pvs)
            {
                if (item.ID == 0)
                {
                    InsertPV(item, prodId);
                }
                else
                {
                    UpdatePV(item);
                }
            }
            return true;
        }
      
        /// <summary>
        /// Overwrites the editable columns of the Products row whose P_id is p.ID and sets
        /// updated_at. Date, Time, Year and created_at keep the values Insert wrote. When the row
        /// update succeeds, the variances in p.priceVariances are inserted or updated through
        /// insertPVs, keyed to p.ID. Variances missing from the list are not removed here; DeletePV
        /// deletes them one at a time by pv_id.
        /// </summary>
        public Boolean Update(Product p)
        {
            OleDbCommand command = new OleDbCommand();
            // The SET placeholders follow the same order as the parameter array. @UpdatedAt and
            // then @Id come last because the WHERE clause follows the SET list.
            command.CommandText = "Update Products set Products.C_id = @C_id , Products.SC_id = @SC_id , Products.P_type = @P_type , Products.P_name = @P_name , Products.P_sku = @P_sku, Products.P_currency = @P_currency, Products.P_unit = @P_unit , Products.P_dimen = @P_dimen , Products.P_weight = @P_weight , Products.P_manu = @P_manu , Products.P_brand = @P_brand , Products.P_upc = @P_upc , Products.P_mpn = @P_mpn , Products.P_ean = @P_ean , Products.P_isbn = @P_isbn , Products.P_ra = @P_ra , Products.P_ca = @P_ca , Products.P_salePrice = @P_salePrice , Products.P_saleDesc = @P_saleDesc , Products.P_purchasePrice = @P_purchasePrice , Products.P_purchaseDesc = @P_purchaseDesc , Products.P_checkPriceVar = @P_checkPriceVar , Products.isTaxable = @isTaxable, Products.P_saleTax = @P_saleTax , Products.isTaxIncluded = @isTaxIncluded , Products.P_taxLabels = @P_taxLabels , Products.P_openingStock = @P_openingStock , Products.P_openingStockValue = @P_openingStockValue , Products.P_reorderValue = @P_reorderValue, Products.P_checkProductInStock = @P_checkProductInStock, Products.P_showSubCatCon = @P_showSubCatCon, Products.P_btnCustomStyle = @P_btnCustomStyle , Products.P_btnCustomPicStyle = @P_btnCustomPicStyle , Products.P_btnCustomBgClr = @P_btnCustomBgClr , Products.P_btnCustomBrdClr = @P_btnCustomBrdClr , Products.P_btnCustomTxtClr = @P_btnCustomTxtClr , Products.P_image = @P_image , Products.P_status = @P_status, Products.updated_at = @UpdatedAt where Products.P_id = @Id";
            command.Parameters.AddRange(new OleDbParameter[] {
                new OleDbParameter("@C_id",p.CategoryId)  ,
                new OleDbParameter("@SC_id",p.SubCategoryId)  ,
                new OleDbParameter("@P_type",p.Type)  ,
                new OleDbParameter("@P_name",p.FullName)  ,
                new OleDbParameter("@P_sku",p.Sku)  ,
                new OleDbParameter("@P_currency",p.CurrencyId) ,
                new OleDbParameter("@P_unit",p.UnitId) ,
                new OleDbParameter("@P_dimen",p.Dimensions) ,
                new OleDbParameter("@P_weight",p.Weight) ,
                new OleDbParameter("@P_manu",p.ManufecturerId)  ,
                new OleDbParameter("@P_brand",p.BrandId) ,
                new OleDbParameter("@P_upc",p.UPC) ,
                new OleDbParameter("@P_mpn",p.MPN) ,
                new OleDbParameter("@P_ean",p.EAN) ,
                new OleDbParameter("@P_isbn",p.ISBN) ,
                new OleDbParameter("@P_ra",p.ReturnableProduct) ,
                new OleDbParameter("@P_ca",p.CookableProduct) ,
                new OleDbParameter("@P_salePrice",p.SalePrice) ,
                new OleDbParameter("@P_saleDesc",p.SalePriceDesc) ,
                new OleDbParameter("@P_purchasePrice",p.PurchasePrice) ,
                new OleDbParameter("@P_purchaseDesc",p.PurchasePriceDesc) ,
                new OleDbParameter("@P_checkPriceVar",p.CheckPriceVar) ,
                new OleDbParameter("@isTaxable",p.isTaxable) ,
                new OleDbParameter("@P_saleTax",p.TaxId) ,
                new OleDbParameter("@isTaxIncluded",p.isTaxIncluded) ,
                new OleDbParameter("@P_taxLabels",p.TaxLabels) ,
                new OleDbParameter("@P_openingStock",p.OpeningStock) ,
                new OleDbParameter("@P_openingStockValue",p.OpeningStockValue) ,
                new OleDbParameter("@P_reorderValue",p.ReorderValue) ,
                new OleDbParameter("@P_checkProductInStock",p.CheckProductInStock) ,
                new OleDbParameter("@P_showSubCatCon",p.ShowSubCatCon) ,
                new OleDbParameter("@P_btnCustomStyle",p.CustomStyling) ,
                new OleDbParameter("@P_btnCustomPicStyle",p.CustomPicStyling) ,
                new OleDbParameter("@P_btnCustomBgClr",p.CustomBtnBgColor) ,
                new OleDbParameter("@P_btnCustomBrdClr",p.CustomBtnBrdColor) ,
                new OleDbParameter("@P_btnCustomTxtClr",p.CustomBtnTxtColor) ,
                new OleDbParameter("@P_image",p._Image) ,
                new OleDbParameter("@P_status",p._Status) ,
                new OleDbParameter("@UpdatedAt",p.UpdatedAt) ,
                new OleDbParameter("@Id",p.ID)

            });

            SqlQueries query = new SqlQueries();
            // A failed row update returns false before any variance is touched.
            if (query.SqlCommandExec(command))
            {
                // Unlike Insert, the product id is already known, so no SKU lookup is needed.
                // p.priceVariances must still be non-null, because insertPVs loops over it.
                return insertPVs(p.priceVariances, p.ID);
            }
            else
                return false;
        }
        /// <summary>
        /// Adds one PriceVar row for the product prodId, holding the variance's name, its purchase
        /// and sell prices and its isDefaultInDynamicSelection text. pv.ID is not part of the
        /// statement.
        /// </summary>
        public Boolean InsertPV(PriceVariance pv, string prodId)
        {
            OleDbCommand command = new OleDbCommand();
            // ProdId receives the string prodId, the same form in which Product.ID, loadAllPVs and
            // CheckPVExist handle the product key.
            command.CommandText = "INSERT INTO PriceVar ([ProdId], [FullName], [PurchasePrice], [SellPrice],[isDefaultInDynamicSelection]) VALUES (@ProdId, @FullName, @PurchasePrice, @SellPrice,@isDefaultInDynamicSelection)";
            command.Parameters.AddRange(new OleDbParameter[] {
                new OleDbParameter("@ProdId", prodId)  ,
                new OleDbParameter("@FullName", pv.FullName)  ,
                new OleDbParameter("@PurchasePrice", pv.PurchasePrice)  ,
                new OleDbParameter("@SellPrice", pv.SellPrice),
                new OleDbParameter("@isDefaultInDynamicSelection", pv.isDefaultInDynamicSelection)

            });

            // Only the bool from SqlCommandExec is used; the new row's pv_id is not read back.
            SqlQueries query = new SqlQueries();
            if (query.SqlCommandExec(command))
            {
                
                return true;
                
            }
            else
                return false;
        }
        /// <summary>
        /// Rewrites the name, prices and default flag of the PriceVar row whose pv_id equals pv.ID.
        /// ProdId stays as stored, so a variance cannot be moved to another product this way.
        /// </summary>
        public Boolean UpdatePV(PriceVariance pv)
        {
            OleDbCommand command = new OleDbCommand();
            // @ID is the last placeholder, after the four SET values, and it is also the last
            // entry in the array.
            command.CommandText = "update PriceVar set [FullName]=@FullName, [PurchasePrice]=@PurchasePrice, [SellPrice]=@SellPrice, [isDefaultInDynamicSelection]=@isDefaultInDynamicSelection where pv_id=@ID";
            command.Parameters.AddRange(new OleDbParameter[] {
 
                new OleDbParameter("@FullName", pv.FullName)  ,
                new OleDbParameter("@PurchasePrice", pv.PurchasePrice)  ,
                new OleDbParameter("@SellPrice", pv.SellPrice),
                 new OleDbParameter("@isDefaultInDynamicSelection", pv.isDefaultInDynamicSelection),
                new OleDbParameter("@ID", pv.ID)
            });

            SqlQueries query = new SqlQueries();
            if (query.SqlCommandExec(command))
            {

                return true;

            }
            else
                return false;
        }
        /// <summary>
        /// Removes one PriceVar row by its pv_id. The owning product and its other variances are
        /// untouched.
        /// </summary>
        public Boolean DeletePV(int Id)
        {
            OleDbCommand command = new OleDbCommand();
            command.CommandText = "delete from PriceVar where PriceVar.pv_id = @Id ";
            command.Parameters.AddRange(new OleDbParameter[] {

                new OleDbParameter("@Id", Id)
            });

            // The delete's outcome is returned as reported by SqlCommandExec.
            SqlQueries query = new SqlQueries();
            if (query.SqlCommandExec(command))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Removes a product and the rows keyed to it, in three statements run one after another on
        /// one SqlQueries instance: the Products row by p_id, its PriceVar rows by ProdId, then its
        /// ProductsCld rows by prod_id. The return value is the outcome of the ProductsCld delete.
        /// </summary>
        public Boolean Delete(int Id)
        {
            OleDbCommand command = new OleDbCommand();
            command.CommandText = "delete from Products where Products.p_id = @Id";
            command.Parameters.AddRange(new OleDbParameter[] {
                
                new OleDbParameter("@Id", Id)
            });

            SqlQueries query = new SqlQueries();
            query.SqlCommandExec(command);
            // A new command is built for each statement so that its parameter collection holds
            // only the one @Id. Reusing the old command would append a second parameter to it.
            command = new OleDbCommand();
            command.CommandText = "delete from PriceVar where PriceVar.ProdId = @Id";
            command.Parameters.AddRange(new OleDbParameter[] {

                new OleDbParameter("@Id", Id)
            });
            query.SqlCommandExec(command);
            command = new OleDbCommand();
            command.CommandText = "delete from ProductsCld where ProductsCld.prod_id = @Id";
            command.Parameters.AddRange(new OleDbParameter[] {

                new OleDbParameter("@Id", Id)
            });
            // The third statement's result becomes the method's result.
            if (query.SqlCommandExec(command))
            {
                return true;
            }

            else
                return false;
        }


        /// <summary>
        /// Returns one page of products for a list view, with display-ready values. Lookup names
        /// replace ids, boolean flags become Yes or No, tax ids become names through addTaxLabels,
        /// and status becomes text. GetOneSelectCommand picks the SQL from the filters. When
        /// AllSearchParameters is set, that query is not paged and every match comes back. The rows
        /// keep the order the chosen query sets.
        /// </summary>
        public List<Product> AllRecords(int CurrentPage, int RecordsToLoad, string LimitedSearchParameters, int categoryId, int subCategoryId, string AllSearchParameters, string isActive = "")
        {
            List<Product> classList = new List<Product>();

            // The connection and the command are disposed together when this block ends, which
            // also covers the return from inside the reader block.
            using (OleDbConnection connection = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand command = GetOneSelectCommand(CurrentPage, RecordsToLoad, LimitedSearchParameters, categoryId, subCategoryId, AllSearchParameters, isActive))
            {
                command.Connection = connection;
                // A new connection starts closed, so this opens it on every call.
                if (connection.State != System.Data.ConnectionState.Open) connection.Open();
                using (OleDbDataReader dataReader = command.ExecuteReader())
                {
                   
                    // Each row becomes one Product. P_name must be non-empty, because FirstAB
                    // takes its first character with Substring(0, 1), which throws on an empty
                    // string. isTaxable and isTaxIncluded go through Convert.ToBoolean, which
                    // throws on a DBNull value. Flag columns are compared with the text "True",
                    // the form a boolean value takes after ToString; any other value, DBNull
                    // included, shows as "No".
                    while (dataReader.Read())
                    {

                        // The paged queries join bar to Productsview AS t, so their result carries
                        // two p_id columns, named bar.p_id and t.p_id. The AllSearchParameters
                        // query reads the view alone, where the column is plain p_id. The test
                        // choosing the key here must therefore stay in step with the branch test
                        // in GetOneSelectCommand.
                        classList.Add(new Product
                        {
                                    ID = (string.IsNullOrEmpty(AllSearchParameters) ? dataReader["t.p_id"] : dataReader["p_id"]).ToString(),
                            CategoryName = dataReader["pc_name"].ToString(),
                            SubCategoryName = dataReader["psc_name"].ToString(),
                            Type = dataReader["P_type"].ToString(),
                            FirstAB = dataReader["P_name"].ToString().Substring(0,1),
                            FullName = dataReader["P_name"].ToString(),
                            Sku = dataReader["P_sku"].ToString(),
                            CurrencyName = dataReader["c_fullname"].ToString(),
                            CurrencySign = dataReader["c_sign"].ToString(),
                            UnitName = dataReader["u_fullname"].ToString(),
                            Dimensions = dataReader["P_dimen"].ToString(),
                            Weight = dataReader["P_weight"].ToString(),
                            ManufecturerName = dataReader["m_fullname"].ToString() ,
                            BrandName = dataReader["b_fullname"].ToString(),
                            UPC = dataReader["P_upc"].ToString(),
                            MPN = dataReader["P_mpn"].ToString(),
                            EAN = dataReader["P_ean"].ToString(),
                            ISBN = dataReader["P_isbn"].ToString(),
                            ReturnableProduct = dataReader["P_ra"].ToString().Equals("True")? "Yes":"No",
                            CookableProduct = dataReader["P_ca"].ToString().Equals("True") ? "Yes" : "No",
                            SalePrice = dataReader["P_salePrice"].ToString(),
                            SalePriceDesc = dataReader["P_saleDesc"].ToString(),
                            PurchasePrice = dataReader["P_purchasePrice"].ToString(),
                            PurchasePriceDesc = dataReader["P_purchaseDesc"].ToString(),
                            CheckPriceVar = dataReader["P_checkPriceVar"].ToString().Equals("True") ? "Yes" : "No",
                            isTaxable = Convert.ToBoolean(dataReader["isTaxable"]),
                            TaxName = dataReader["t_fullname"].ToString(),
                            isTaxIncluded = Convert.ToBoolean(dataReader["isTaxIncluded"]),
                            TaxLabels = addTaxLabels(dataReader["P_taxLabels"].ToString()),
                            OpeningStock = dataReader["P_openingStock"].ToString(),
                            OpeningStockValue = dataReader["P_openingStockValue"].ToString(),
                            ReorderValue = dataReader["P_reorderValue"].ToString(),
                            CheckProductInStock = dataReader["P_checkProductInStock"].ToString().Equals("True") ? "Yes" : "No",
                            ShowSubCatCon = dataReader["P_showSubCatCon"].ToString().Equals("True") ? "Yes" : "No",
                            CustomStyling = dataReader["P_btnCustomStyle"].ToString().Equals("True") ? "Yes" : "No",
                           
                            CustomPicStyling = dataReader["P_btnCustomPicStyle"].ToString().Equals("True") ? "Yes" : "No",
                            CustomBtnBgColor = dataReader["P_btnCustomBgClr"].ToString(),
                            CustomBtnBrdColor = dataReader["P_btnCustomBrdClr"].ToString(),
                            CustomBtnTxtColor = dataReader["P_btnCustomTxtClr"].ToString(),
                            PImage = new CommonUE().GetProfileImage(dataReader["P_Image"].ToString(), "pack://application:,,,/assets/_imgs/system_product_1.png"),
                            _Status = dataReader["p_Status"].ToString().Equals("1")?"Inactive / Disable":"Active / Enable",
                            _Date = dataReader["Date"].ToString(),
                            _Time = dataReader["Time"].ToString(),
                            _Year= dataReader["Year"].ToString(),
                           
                            IsSelected =false
                        });
                    }

                    // Reached after the last row; the list is empty when the query matches
                    // nothing.
                    return classList;
                }
            }
        }

        /// <summary>
        /// Turns a comma-separated list of tax ids into the matching tax names, joined by commas.
        /// Each id is looked up through TaxesM.SelectSingleRecord, and ids with no tax record are
        /// dropped. For example, "3,7" where only tax 3 exists gives tax 3's FullName alone, while
        /// null or empty input gives an empty string. Every id costs one lookup, and AllRecords
        /// calls this once per listed product.
        /// </summary>
        private string addTaxLabels(string tl)
        {
            string today;
            if (!string.IsNullOrEmpty(tl))
            {
                List<string> items = tl.Split(',').ToList<string>();
                List< string > temp = new List<string>();
                foreach (string t in items){
                    // Each piece must parse as an integer. A trailing comma leaves an empty piece,
                    // and Convert.ToInt32 then throws FormatException; whitespace around a number
                    // is accepted.
                    int i = Convert.ToInt32(t);
                    var tax = new TaxesM().SelectSingleRecord(i);
                    if (tax != null)
                        temp.Add(tax.FullName);
                }
                // Joining an empty list gives an empty string, the same result as the empty-input
                // branch.
                today = string.Join(",", temp.ToArray());
            }
            else
            {
                today = "";
            }
            return today;
        }


        //Create Select Command
        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters, int categoryId, int subCategoryId,string AllSearchParameters, string isActive)
        {

            // Builds the listing query without running it, choosing among six shapes by which
            // filters are set: no filter, category, category and sub category, AllSearchParameters
            // alone, and SearchParameters with or without a category. isActive "Yes" or "yes" adds
            // P_status = '2', "No" or "no" adds P_status = '1', and any other value adds no status
            // condition. The caller owns and disposes the returned command.
            OleDbCommand command = new OleDbCommand();
            // remaining is the number of records from the first row of the requested page onward.
            // It uses the count for the same SearchParameters, category, sub category and status.
            // For 23 records, 10 per page and page 3: 23 - 2 * 10 = 3.
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters, categoryId, subCategoryId, isActive) - (CurrentPage - 1) * RecordsToLoad;
            // take shrinks only the last, partial page: remaining 3 gives 3, while remaining of 10
            // or more, or of 0 or less, gives RecordsToLoad. This matters because the middle TOP
            // picks from the far end of the inner set. Asking for 10 on page 3 of 23 would return
            // 7 rows already shown on page 2, and a page past the end repeats the last rows.
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;

            //=== SELECT LIMITED DATA exclude search parameter ===
            if ((string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals("")) && (string.IsNullOrEmpty(AllSearchParameters) || AllSearchParameters.Equals("")) && (categoryId == 0 && subCategoryId == 0))
            {
                // Three nested levels do the paging. The inner TOP page*size takes the highest
                // p_id values. The middle TOP take keeps the lowest of those, which is the
                // requested page. The join back to Productsview then brings the full rows, sorted
                // ascending, so page 1 holds the highest ids. For 23 rows and page 3 of 10, the
                // inner TOP 30 gets all 23 and the middle TOP 3 keeps the three lowest.
                command.CommandText = "SELECT * FROM ( SELECT TOP " + take + " p_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad) + " p_id FROM Productsview " +
                    (string.IsNullOrEmpty(isActive) || isActive.Equals("")? "": (isActive.Equals("Yes") || isActive.Equals("yes"))? " where P_status = '2' " : ((isActive.Equals("No")) || isActive.Equals("no"))? " where P_status = '1' " : "")+ 
                    "" +
                    " ORDER BY p_id DESC ) AS foo ORDER BY p_id ASC ) AS bar INNER JOIN Productsview AS t ON bar.p_id = t.p_id ORDER BY bar.p_id ASC;" ;

            }
            //=== SELECT LIMITED DATA exclude limited search parameter, filter category ===
            else if ((string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals("")) && (string.IsNullOrEmpty(AllSearchParameters) || AllSearchParameters.Equals("")) && (categoryId != 0 && subCategoryId == 0))
            {
                // Same paging, restricted to c_id. The status text, when present, ends in "and" so
                // that the c_id condition completes the WHERE clause. GetTotalNumberOfRecords
                // applies the same category filter, so take fits this result.
                command.CommandText = "SELECT * FROM ( SELECT TOP " + take + " [p_id] FROM (  SELECT TOP " + (CurrentPage * RecordsToLoad) + " [p_id] FROM Productsview where " + 
                    (string.IsNullOrEmpty(isActive) || isActive.Equals("") ? "" : (isActive.Equals("Yes") || isActive.Equals("yes")) ? " P_status = '2' and " : ((isActive.Equals("No")) || isActive.Equals("no")) ? " P_status = '1' and " : "") +
                    " [c_id] = " + categoryId + " ORDER BY [p_id] DESC ) AS foo ORDER BY [p_id] ASC )  AS bar INNER JOIN Productsview AS t ON bar.p_id = t.p_id ORDER BY bar.p_id ASC;";

            }
            //=== SELECT LIMITED DATA filter category and sub category
            else if ((string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals("")) && (string.IsNullOrEmpty(AllSearchParameters) || AllSearchParameters.Equals("")) && (categoryId != 0 && subCategoryId != 0))
            {
                // Adds the SC_id match to the category condition. This branch needs both ids
                // nonzero, and the count side uses the same pair.
                command.CommandText = "SELECT * FROM ( SELECT TOP " + take + " [p_id] FROM (  SELECT TOP " + (CurrentPage * RecordsToLoad) + " [p_id] FROM Productsview where " +
                    (string.IsNullOrEmpty(isActive) || isActive.Equals("") ? "" : (isActive.Equals("Yes") || isActive.Equals("yes")) ? " P_status = '2' and " : ((isActive.Equals("No")) || isActive.Equals("no")) ? " P_status = '1' and " : "") +
                    " [c_id] = " + categoryId + " and [SC_id] = " + subCategoryId + "  ORDER BY [p_id] DESC ) AS foo ORDER BY [p_id] ASC )  AS bar INNER JOIN Productsview AS t ON bar.p_id = t.p_id ORDER BY bar.p_id ASC;";

            }
            //=== SELECT ONLY ALL SEARCH PARAMS
            else if ((string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals("")) && (!string.IsNullOrEmpty(AllSearchParameters) || !AllSearchParameters.Equals("")) && (categoryId == 0 ))
            {
                // One unpaged query returns every product in the view where any listed column
                // contains the text, highest p_id first. CurrentPage, RecordsToLoad and take play
                // no part. The plain p_id column in this result is why AllRecords reads "p_id"
                // here instead of "t.p_id". The status condition follows the closing parenthesis,
                // so the OR list stays grouped.
                command.CommandText = "SELECT * FROM Productsview where (pc_name like @CategoryName or psc_name like @SubCategoryName or  p_type like @Ptype or  p_name like @Pname or  p_sku like @Psku or  u_fullname like @PuName or  P_dimen like @Pdimen or  P_weight like @Pweight or  m_fullname like @PmName or  b_fullname like @PbName or  P_upc like @Pupc or  P_mpn like @Pmpn or  P_ean like @Pean or  P_isbn like @Pisbn or  P_ra like @Pra or  P_ca like @Pca or  P_salePrice like @PsalePrice or  P_saleDesc like @PsaleDesc or  P_purchasePrice like @PpurchasePrice or  P_purchaseDesc like @PpurchaseDesc or  t_fullname like @PtName or  P_openingStock like @PopeningStock or  P_openingStockValue like @PopeningStockValue or  P_reorderValue like @PreorderValue or  P_checkProductInStock like @PcheckProductInStock or  P_showSubCatCon like @PshowSubCatCon or  P_btnCustomStyle like @PbtnCustomStyle or  P_btnCustomPicStyle like @PbtnCustomPicStyle or  P_btnCustomBgClr like @PbtnCustomBgClr or  P_btnCustomBrdClr like @PbtnCustomBrdClr or  P_btnCustomTxtClr like @PbtnCustomTxtClr or  Date like @Date or Time like @Time or Year like @Year) "+
                    (string.IsNullOrEmpty(isActive) || isActive.Equals("") ? "" : (isActive.Equals("Yes") || isActive.Equals("yes")) ? " and P_status = '2' " : ((isActive.Equals("No")) || isActive.Equals("no")) ? " and P_status = '1' " : "") +
                    " ORDER BY p_id DESC";
                // Each placeholder gets the same %text% pattern, in the order the terms appear in
                // the WHERE clause.
                command.Parameters.AddRange(AllParametersOfQuery(AllSearchParameters));

            }
            //=== SELECT ALL DATA INCLUDE LIMITED SEARCH PARAMETERS, EXCLUDE ALL SEARCH PARAMETERS============
            else if ((!string.IsNullOrEmpty(SearchParameters) || !SearchParameters.Equals("")) && (string.IsNullOrEmpty(AllSearchParameters) || AllSearchParameters.Equals("")) && (categoryId == 0))
            {


                // Paging for a SearchParameters match runs in the opposite direction to the
                // unfiltered branches. The inner TOP takes the lowest matching p_id values, the
                // middle TOP take keeps the highest of those, and the page is sorted descending.
                // Page 1 therefore holds the lowest matching ids, shown highest first. The status
                // condition is appended after the closing parenthesis so the OR list stays
                // grouped.
                command.CommandText = "SELECT * FROM ( SELECT TOP " + take + " p_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad) + " p_id FROM Productsview where (pc_name like @CategoryName or psc_name like @SubCategoryName or  p_type like @Ptype or  p_name like @Pname or  p_sku like @Psku or  u_fullname like @PuName or  P_dimen like @Pdimen or  P_weight like @Pweight or  m_fullname like @PmName or  b_fullname like @PbName or  P_upc like @Pupc or  P_mpn like @Pmpn or  P_ean like @Pean or  P_isbn like @Pisbn or  P_ra like @Pra or  P_ca like @Pca or  P_salePrice like @PsalePrice or  P_saleDesc like @PsaleDesc or  P_purchasePrice like @PpurchasePrice or  P_purchaseDesc like @PpurchaseDesc or  t_fullname like @PtName or  P_openingStock like @PopeningStock or  P_openingStockValue like @PopeningStockValue or  P_reorderValue like @PreorderValue or  P_checkProductInStock like @PcheckProductInStock or  P_showSubCatCon like @PshowSubCatCon or  P_btnCustomStyle like @PbtnCustomStyle or  P_btnCustomPicStyle like @PbtnCustomPicStyle or  P_btnCustomBgClr like @PbtnCustomBgClr or  P_btnCustomBrdClr like @PbtnCustomBrdClr or  P_btnCustomTxtClr like @PbtnCustomTxtClr or  Date like @Date or Time like @Time or Year like @Year) " +
                    (string.IsNullOrEmpty(isActive) || isActive.Equals("") ? "" : (isActive.Equals("Yes") || isActive.Equals("yes")) ? " and P_status = '2' " : ((isActive.Equals("No")) || isActive.Equals("no")) ? " and P_status = '1' " : "") +
                    " ORDER BY p_id ASC ) AS foo ORDER BY p_id DESC )  AS bar INNER JOIN Productsview AS t ON bar.p_id = t.p_id ORDER BY bar.p_id DESC;";
                // The limited search text fills the 34 like placeholders, one parameter each.
                command.Parameters.AddRange(AllParametersOfQuery(SearchParameters));

            }//=== SELECT ALL DATA INCLUDE LIMITED SEARCH PARAMETERS, WITH FILTER CATEGORY IF A CATEGORY IS SELECTED =======
            else if ((!string.IsNullOrEmpty(SearchParameters) || !SearchParameters.Equals("")) && (string.IsNullOrEmpty(AllSearchParameters) || AllSearchParameters.Equals("")) && (categoryId != 0))
            {
                // Like the previous branch, but with c_id tested first. The category and status
                // tests are ANDed in front of the parenthesized OR list and carry no placeholders,
                // so the 34 parameters still line up from the first like term onward.
                // subCategoryId is not applied in this branch.
                command.CommandText = "SELECT * FROM ( SELECT TOP " + take + " p_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad) + " p_id FROM Productsview " +
                    "where ([c_id] = " + categoryId + ") and " +
                     (string.IsNullOrEmpty(isActive) || isActive.Equals("") ? "" : (isActive.Equals("Yes") || isActive.Equals("yes")) ? " P_status = '2' and " : ((isActive.Equals("No")) || isActive.Equals("no")) ? " P_status = '1' and " : "") +
                    "(pc_name like @CategoryName or psc_name like @SubCategoryName or " +
                    " p_type like @Ptype or  p_name like @Pname or  p_sku like @Psku or " +
                    " u_fullname like @PuName or  P_dimen like @Pdimen or  P_weight like @Pweight or " +
                    " m_fullname like @PmName or  b_fullname like @PbName or  P_upc like @Pupc or " +
                    " P_mpn like @Pmpn or  P_ean like @Pean or  P_isbn like @Pisbn or " +
                    " P_ra like @Pra or  P_ca like @Pca or  P_salePrice like @PsalePrice or " +
                    " P_saleDesc like @PsaleDesc or  P_purchasePrice like @PpurchasePrice or " +
                    " P_purchaseDesc like @PpurchaseDesc or " +
                    " t_fullname like @PtName or " +
                    " P_openingStock like @PopeningStock or " +
                    " P_openingStockValue like @PopeningStockValue or " +
                    " P_reorderValue like @PreorderValue or " +
                    " P_checkProductInStock like @PcheckProductInStock or " +
                    " P_showSubCatCon like @PshowSubCatCon or " +
                    " P_btnCustomStyle like @PbtnCustomStyle or " +
                    " P_btnCustomPicStyle like @PbtnCustomPicStyle or " +
                    " P_btnCustomBgClr like @PbtnCustomBgClr or " +
                    " P_btnCustomBrdClr like @PbtnCustomBrdClr or " +
                    " P_btnCustomTxtClr like @PbtnCustomTxtClr or " +
                    " Date like @Date or Time like @Time or Year like @Year)  ORDER BY p_id ASC ) AS foo ORDER BY p_id DESC )  AS bar INNER JOIN Productsview AS t ON bar.p_id = t.p_id ORDER BY bar.p_id DESC;";

                command.Parameters.AddRange(AllParametersOfQuery(SearchParameters));

            }

            return command;
        }
        /// <summary>
        /// Wraps the search text in % on both sides for every like placeholder, so a column matches
        /// when it contains the text anywhere; "abc" becomes "%abc%". A null or empty text gives
        /// "%%", which matches any non-null value. The array order is the order of the like terms
        /// in the queries above and in GetTotalNumberOfRecords, and a new term must be added at the
        /// same position in both.
        /// </summary>
        private OleDbParameter[] AllParametersOfQuery(string SearchParameters)
        {
            return new OleDbParameter[]
            {
                new OleDbParameter("@CategoryName", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@SubCategoryName", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Ptype", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pname", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Psku", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PuName", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pdimen", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pweight", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PmName", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PbName", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pupc", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pmpn", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pean", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pisbn", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pra", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pca", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PsalePrice", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PsaleDesc", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PpurchasePrice", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PpurchaseDesc", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PtName", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PopeningStock", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PopeningStockValue", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PreorderValue", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PcheckProductInStock", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PshowSubCatCon", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PbtnCustomStyle", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PbtnCustomPicStyle", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PbtnCustomBgClr", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PbtnCustomBrdClr", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PbtnCustomTxtClr", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Date", "%"+SearchParameters+"%"),
                new OleDbParameter("@Time", "%"+SearchParameters+"%"),
                new OleDbParameter("@Year", "%"+SearchParameters+"%")

            };
        }


        /// <summary>
        /// Counts the rows a listing would cover, using the same filter split as
        /// GetOneSelectCommand but without AllSearchParameters. An empty SearchParameters picks a
        /// count by category and sub category; a non-empty one counts like matches, with an
        /// optional category condition. GetOneSelectCommand uses this count only to size the final
        /// page. The count is returned as a double although it is read as an int.
        /// </summary>
        public double GetTotalNumberOfRecords(string SearchParameters, int categoryId, int subCategoryId, string isActive="")
        { double RecordsCount = 0.0;
            OleDbCommand command = new OleDbCommand();
            if ((string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals("")) && (categoryId == 0 && subCategoryId == 0))
            {
                // No filter: counts the whole view, and the optional status condition opens its
                // own WHERE.
                command.CommandText = "SELECT COUNT(*) FROM Productsview" +
                    (string.IsNullOrEmpty(isActive) || isActive.Equals("") ? "" : (isActive.Equals("Yes") || isActive.Equals("yes")) ? " where P_status = '2' " : ((isActive.Equals("No")) || isActive.Equals("no")) ? " where P_status = '1' " : "");

            }
            else if ((string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals("")) && (categoryId != 0 && subCategoryId == 0))
            {
                // Category only: the status text starts with "and" because the c_id test already
                // opened the WHERE clause.
                command.CommandText = "SELECT COUNT(*) FROM Productsview where c_id = " + categoryId +
                    (string.IsNullOrEmpty(isActive) || isActive.Equals("") ? "" : (isActive.Equals("Yes") || isActive.Equals("yes")) ? " and P_status = '2' " : ((isActive.Equals("No")) || isActive.Equals("no")) ? " and P_status = '1' " : "");

            }
            else if ((string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals("")) && (categoryId != 0 && subCategoryId != 0))
            {
                // Category plus sub category: counts rows of the Products table matching both c_id
                // and SC_id.
                command.CommandText = "SELECT COUNT(*) FROM Products where c_id = " + categoryId + " and SC_id = " + subCategoryId +
                    (string.IsNullOrEmpty(isActive) || isActive.Equals("") ? "" : (isActive.Equals("Yes") || isActive.Equals("yes")) ? " and P_status = '2' " : ((isActive.Equals("No")) || isActive.Equals("no")) ? " and P_status = '1' " : "");


            }
            else
            {

                // The count for a search covers every match, which is what the page arithmetic in
                // GetOneSelectCommand expects. The category test, when present, comes before the
                // OR list and holds no placeholder, so the parameter order is unchanged.
                command.CommandText = " SELECT COUNT(*) FROM Productsview where " + (categoryId != 0 ? "([c_id] = " + categoryId + ") and " : "") + "(pc_name like @CategoryName or psc_name like @SubCategoryName or" +
                    " p_type like @Ptype or  p_name like @Pname or  p_sku like @Psku or" +
                    " u_fullname like @PuName or  P_dimen like @Pdimen or  P_weight like @Pweight or" +
                    " m_fullname like @PmName or  b_fullname like @PbName or  P_upc like @Pupc or" +
                    " P_mpn like @Pmpn or  P_ean like @Pean or  P_isbn like @Pisbn or" +
                    " P_ra like @Pra or  P_ca like @Pca or  P_salePrice like @PsalePrice or" +
                    " P_saleDesc like @PsaleDesc or  P_purchasePrice like @PpurchasePrice or" +
                    " P_purchaseDesc like @PpurchaseDesc or" +
                    " t_fullname like @PtName or" +
                    " P_openingStock like @PopeningStock or" +
                    " P_openingStockValue like @PopeningStockValue or" +
                    " P_reorderValue like @PreorderValue or" +
                    " P_checkProductInStock like @PcheckProductInStock or" +
                    " P_showSubCatCon like @PshowSubCatCon or" +
                    " P_btnCustomStyle like @PbtnCustomStyle or" +
                    " P_btnCustomPicStyle like @PbtnCustomPicStyle or" +
                    " P_btnCustomBgClr like @PbtnCustomBgClr or" +
                    " P_btnCustomBrdClr like @PbtnCustomBrdClr or" +
                    " P_btnCustomTxtClr like @PbtnCustomTxtClr or" +
                    " Date like @Date or Time like @Time or Year like @Year) " +
                     (string.IsNullOrEmpty(isActive) || isActive.Equals("") ? "" : (isActive.Equals("Yes") || isActive.Equals("yes")) ? " and P_status = '2' " : ((isActive.Equals("No")) || isActive.Equals("no")) ? " and P_status = '1' " : "");
                // The same 34 patterns as AllParametersOfQuery, in the same order.
                command.Parameters.AddRange(new OleDbParameter[]
                {
                new OleDbParameter("@CategoryName", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@SubCategoryName", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Ptype", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pname", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Psku", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PuName", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pdimen", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pweight", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PmName", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PbName", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pupc", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pmpn", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pean", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pisbn", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pra", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Pca", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PsalePrice", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PsaleDesc", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PpurchasePrice", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PpurchaseDesc", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PtName", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PopeningStock", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PopeningStockValue", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PreorderValue", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PcheckProductInStock", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PshowSubCatCon", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PbtnCustomStyle", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PbtnCustomPicStyle", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PbtnCustomBgClr", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PbtnCustomBrdClr", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@PbtnCustomTxtClr", "%"+SearchParameters+"%")  ,
                new OleDbParameter("@Date", "%"+SearchParameters+"%"),
                new OleDbParameter("@Time", "%"+SearchParameters+"%"),
                new OleDbParameter("@Year", "%"+SearchParameters+"%")

                });
                }

            // The command built above is passed to a using block, so it is disposed together with
            // the connection.
            using (OleDbConnection connection = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand cmd = command)
            {
                cmd.Connection = connection;
                if (connection.State != System.Data.ConnectionState.Open) connection.Open();

                // The unboxing cast needs the provider to return COUNT(*) as a 32-bit integer; any
                // other boxed numeric type throws InvalidCastException.
                RecordsCount = (int)cmd.ExecuteScalar();
            }

            return RecordsCount;
        }



        /// <summary>
        /// Loads one product by exactly one key: a nonzero id with no SKU and no UPC, a SKU with id
        /// 0 and no UPC, or a UPC with id 0 and no SKU. Any other mix, such as all three empty or
        /// both SKU and UPC given, matches no branch; the method then returns null without touching
        /// the database. A key that matches no row also gives null. Unlike AllRecords, the result
        /// carries ids, the stored image path, created_at and the price variances.
        /// </summary>
        public Product SelectSingleRecord(int id,  string SKU = null, string UPC = null)
        {
            Product item = null;
            OleDbCommand command = new OleDbCommand();
            if (id != 0 && string.IsNullOrEmpty(SKU) && string.IsNullOrEmpty(UPC))
            {
                command.CommandText = "select * from ProductsView where [p_id] = " + id;
            }else if (id == 0 && !string.IsNullOrEmpty(SKU) && string.IsNullOrEmpty(UPC)){

                command.CommandText = "select * from ProductsView where [P_sku] = @SKU ";
                command.Parameters.AddRange(new OleDbParameter[]
{
                    new OleDbParameter("@SKU", SKU)

});
            }
            else if (id == 0 && string.IsNullOrEmpty(SKU) && !string.IsNullOrEmpty(UPC))
            {
                command.CommandText = "select * from ProductsView where [P_upc] = @UPC";
                command.Parameters.AddRange(new OleDbParameter[]
{

                    new OleDbParameter("@UPC", UPC)

});


            }
            
            // OleDbCommand.CommandText starts as an empty string, so this test detects that none
            // of the three branches ran.
            if (!string.IsNullOrEmpty(command.CommandText)) {
                using (OleDbConnection connection = new OleDbConnection(new DbConn().ConnectionString()))
                using (OleDbCommand cmd = command)
                {
                    cmd.Connection = connection;
                    if (connection.State != System.Data.ConnectionState.Open) connection.Open();

                    using (var reader = cmd.ExecuteReader())
                    {

                        // Only the first row is read; if several rows share the SKU or UPC, the
                        // rest are ignored.
                        if (reader.HasRows)
                        {
                            reader.Read();
                            item = new Product
                            {
                                ID = reader["p_id"].ToString(),
                                CategoryId = Convert.ToInt32(reader["c_id"]),
                                SubCategoryId = Convert.ToInt32(reader["sc_id"]),
                                CategoryName = reader["pc_name"].ToString(),
                                SubCategoryName = reader["psc_name"].ToString(),
                                Type = reader["P_type"].ToString(),
                                FullName = reader["P_name"].ToString(),
                                Sku = reader["P_sku"].ToString(),
                                CurrencyId = Convert.ToInt32(reader["P_currency"]),
                                CurrencyName = reader["c_fullname"].ToString(),
                                CurrencySign = reader["c_sign"].ToString(),
                                UnitId = Convert.ToInt32(reader["P_unit"]),
                                UnitName = reader["u_fullname"].ToString(),
                                Dimensions = reader["P_dimen"].ToString(),
                                Weight = reader["P_weight"].ToString(),
                                ManufecturerId = Convert.ToInt32(reader["P_manu"]),
                                ManufecturerName = reader["m_fullname"].ToString(),
                                BrandId = Convert.ToInt32(reader["P_brand"]),
                                BrandName = reader["b_fullname"].ToString(),
                                UPC = reader["P_upc"].ToString(),
                                MPN = reader["P_mpn"].ToString(),
                                EAN = reader["P_ean"].ToString(),
                                ISBN = reader["P_isbn"].ToString(),
                                ReturnableProduct = reader["P_ra"].ToString().Equals("True") ? "Yes" : "No",
                                CookableProduct = reader["P_ca"].ToString().Equals("True") ? "Yes" : "No",
                                SalePrice = reader["P_salePrice"].ToString(),
                                SalePriceDesc = reader["P_saleDesc"].ToString(),
                                PurchasePrice = reader["P_purchasePrice"].ToString(),
                                PurchasePriceDesc = reader["P_purchaseDesc"].ToString(),
                                CheckPriceVar = reader["P_checkPriceVar"].ToString().Equals("True") ? "Yes" : "No",
                                isTaxable = Convert.ToBoolean(reader["isTaxable"]),
                                TaxId = Convert.ToInt32(reader["P_saleTax"]),
                                isTaxIncluded = Convert.ToBoolean(reader["isTaxIncluded"]),
                                TaxLabels = reader["P_taxLabels"].ToString(),
                                TaxName = reader["t_fullname"].ToString(),
                                TaxPercentage = Convert.ToDouble(reader["t_percentage"]),
                                OpeningStock = reader["P_openingStock"].ToString(),
                                OpeningStockValue = reader["P_openingStockValue"].ToString(),
                                ReorderValue = reader["P_reorderValue"].ToString(),
                                CheckProductInStock = reader["P_checkProductInStock"].ToString().Equals("True") ? "Yes" : "No",
                                ShowSubCatCon = reader["P_showSubCatCon"].ToString().Equals("True") ? "Yes" : "No",
                                CustomStyling = reader["P_btnCustomStyle"].ToString().Equals("True") ? "Yes" : "No",

                                CustomPicStyling = reader["P_btnCustomPicStyle"].ToString().Equals("True") ? "Yes" : "No",
                                CustomBtnBgColor = reader["P_btnCustomBgClr"].ToString(),
                                CustomBtnBrdColor = reader["P_btnCustomBrdClr"].ToString(),
                                CustomBtnTxtColor = reader["P_btnCustomTxtClr"].ToString(),
                                PImage = new CommonUE().GetProfileImage(reader["P_Image"].ToString(), "pack://application:,,,/assets/_imgs/system_product.png"),
                                _Image = reader["P_Image"].ToString(),  
                                priceVariances = loadAllPVs(reader["p_id"].ToString()),

                                _Status = reader["p_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                                _Date = reader["Date"].ToString(),
                                _Time = reader["Time"].ToString(),
                                _Year = reader["Year"].ToString(),
                                CreatedAt = reader["created_at"].ToString(),
                                UpdatedAt = reader["updated_at"].ToString(),
                                IsSelected = false
                            };

                        }

                    }
                }
            }
            // null when no branch applied or no row matched.
            return item;

        }
        //==============================PV SECTION======================

        public double GetTotalNumberOfPVRecords( int productId)
        {
            // Counts the PriceVar rows of one product; GetPVOneSelectCommand uses it to size the
            // last page. Here productId is an int, while the other variance methods pass the
            // product key as a string.
            double RecordsCount = 0.0;
            OleDbCommand command = new OleDbCommand();
            command.CommandText = "SELECT COUNT(*) FROM PriceVar where [ProdId] = " + productId;

            using (OleDbConnection connection = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand cmd = command)
            {
                cmd.Connection = connection;
                if (connection.State != System.Data.ConnectionState.Open) connection.Open();

                // Same 32-bit unboxing rule as in GetTotalNumberOfRecords.
                RecordsCount = (int)cmd.ExecuteScalar();
            }

            return RecordsCount;
        }

        //Create Select Command
        private OleDbCommand GetPVOneSelectCommand(int CurrentPage, int RecordsToLoad, int productId)
        {

            // Builds the paged query for one product's variances, using the same scheme as the
            // unfiltered product list. The inner TOP page*size takes the highest pv_id values, the
            // middle TOP take keeps the lowest of them, and a join back to PriceVar sorts the page
            // ascending. For 12 variances, 5 per page, page 3: remaining = 12 - 10 = 2 and take =
            // 2; the inner TOP 15 gets all 12 and the middle step keeps the two lowest pv_id
            // values.
            OleDbCommand command = new OleDbCommand();
            int remaining = (int)GetTotalNumberOfPVRecords(productId) - (CurrentPage - 1) * RecordsToLoad;
            // A page past the end gives remaining of 0 or less. take then falls back to
            // RecordsToLoad, and the middle step returns the lowest rows again; page 4 of the
            // example yields the five lowest.
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;

            //=== SELECT LIMITED DATA of one product ===

            command.CommandText = "SELECT * FROM ( SELECT TOP " + take + " [pv_id] FROM (  SELECT TOP " + (CurrentPage * RecordsToLoad) + " [pv_id] FROM PriceVar " +
                    " where [ProdId] = " + productId +
                    " ORDER BY [pv_id] DESC ) AS foo ORDER BY [pv_id] ASC )  AS bar INNER JOIN PriceVar AS t ON bar.pv_id = t.pv_id ORDER BY bar.pv_id ASC;";

           


            return command;
        }
       
        /// <summary>
        /// Runs GetPVOneSelectCommand and maps each row to a PriceVariance. The id is read as
        /// "t.pv_id" because the join returns both bar.pv_id and t.pv_id; the other columns occur
        /// once and keep plain names. isDefaultInDynamicSelection stays "Yes" only for the exact
        /// text "Yes", and any other value becomes "No".
        /// </summary>
        public List<PriceVariance> AllPVRecords(int CurrentPage, int RecordsToLoad,int productId)
        {
            List<PriceVariance> classList = new List<PriceVariance>();

            using (OleDbConnection connection = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand command = GetPVOneSelectCommand(CurrentPage, RecordsToLoad, productId))
            {
                command.Connection = connection;
                if (connection.State != System.Data.ConnectionState.Open) connection.Open();
                using (OleDbDataReader dataReader = command.ExecuteReader())
                {

                    while (dataReader.Read())
                    {

                        classList.Add(new PriceVariance
                        {
                            ID = Convert.ToInt32(dataReader["t.pv_id"]),
                            ProdId = dataReader["ProdId"].ToString(),
                            FullName = dataReader["FullName"].ToString(),
                            PurchasePrice = Convert.ToDouble(dataReader["PurchasePrice"]),
                            SellPrice = Convert.ToDouble(dataReader["SellPrice"]),
                            isDefaultInDynamicSelection = dataReader["isDefaultInDynamicSelection"].ToString().Equals("Yes")? "Yes":"No",
                            IsSelected = false
                        });
                    }

                    // Returned from inside the reader block; the using statements still close the
                    // reader, the command and the connection.
                    return classList;
                }
            }
        }



        /// <summary>
        /// Returns every variance of the product prodId, unpaged and with no ORDER BY, so the row
        /// order is whatever the database yields. SelectSingleRecord uses it to fill
        /// Product.priceVariances. A product with no variances gives an empty list, never null.
        /// </summary>
        public List<PriceVariance> loadAllPVs(string prodId)
        {
            List<PriceVariance> classList  = new List<PriceVariance>();
            using (OleDbConnection connection = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand cmd = new OleDbCommand("select * from PriceVar where PriceVar.ProdId = @ProdId"))
            {
                // The product key is passed as a parameter in its string form, matching how
                // InsertPV stored it.
                cmd.Parameters.Add(new OleDbParameter("@ProdId", prodId));
                cmd.Connection = connection;
                if (connection.State != System.Data.ConnectionState.Open) connection.Open();

                using (var reader = cmd.ExecuteReader())
                {

                    while (reader.Read())
                    {

                        classList.Add(new PriceVariance
                            {
                                ID = Convert.ToInt32(reader["pv_id"]),
                                ProdId = reader["ProdId"].ToString(),
                                FullName = reader["FullName"].ToString(),
                                PurchasePrice = Convert.ToDouble(reader["PurchasePrice"]),
                                SellPrice = Convert.ToDouble(reader["SellPrice"]),
                                isDefaultInDynamicSelection = reader["isDefaultInDynamicSelection"].ToString().Equals("Yes") ? "Yes" : "No",
                                IsSelected = false
                            });
                    }

                   
                }
            }
            return classList;

        }

        /// <summary>
        /// Loads one variance by pv_id, or returns null when no row has that id. The field mapping
        /// matches loadAllPVs.
        /// </summary>
        public PriceVariance SelectSingleRecordPVs(int id)
        {
            PriceVariance item = null;
 
            using (OleDbConnection connection = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand cmd = new OleDbCommand("select * from PriceVar where PriceVar.pv_id =" + id))
                {
                    cmd.Connection = connection;
                    if (connection.State != System.Data.ConnectionState.Open) connection.Open();

                    using (var reader = cmd.ExecuteReader())
                    {

                        // Only the first row is read; a pv_id identifies at most the row asked
                        // for.
                        if (reader.HasRows)
                        {
                            reader.Read();
                            item = new PriceVariance
                            {
                                ID = Convert.ToInt32(reader["pv_id"]),
                                ProdId = reader["ProdId"].ToString(),
                                FullName = reader["FullName"].ToString(),
                                PurchasePrice = Convert.ToDouble(reader["PurchasePrice"]),
                                SellPrice = Convert.ToDouble(reader["SellPrice"]),
                                isDefaultInDynamicSelection = reader["isDefaultInDynamicSelection"].ToString().Equals("Yes") ? "Yes" : "No",
                                IsSelected = false
                            };
                        }
                    }
                }
            return item;

        }

        /// <summary>
        /// Looks up the ProductsCld row for the pair c_prod_id = pId and c_var_id = vId and returns
        /// its pc_id, or 0 when none exists. A nonzero result is the key that UpdateCloudIds takes.
        /// If several rows hold the same pair, the first one read is returned.
        /// </summary>
        public int GetIfCloudIdExists(int pId,int vId)
        {
            int item = 0;
           
            using (OleDbConnection connection = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand cmd = new OleDbCommand("Select * from ProductsCld where ProductsCld.c_prod_id ="+ pId + " and ProductsCld.c_var_id = " + vId))
            {
                cmd.Connection = connection;
                if (connection.State != System.Data.ConnectionState.Open) connection.Open();

                using (var reader = cmd.ExecuteReader())
                {

                    if (reader.HasRows)
                    {
                        reader.Read();
                        // pc_id is read from the first matching row only.
                        item = Convert.ToInt32(reader["pc_id"]);
                    }
                }
            }
            return item;

        }



        /// <summary>
        /// True when at least one row of ProductsView has exactly this P_sku; only HasRows is
        /// checked and no row is read. Insert later finds the new product again by its SKU, and
        /// this test shows whether that SKU is already present beforehand.
        /// </summary>
        public bool CheckProductAlreadyExistSku(string sku)
        {
            bool item = false;
            OleDbCommand command = new OleDbCommand();
            command.CommandText = "select * from ProductsView where [P_sku] = @Sku";
            command.Parameters.AddRange(new OleDbParameter[]
{
                    new OleDbParameter("@Sku", sku)

});
            using (OleDbConnection connection = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand cmd = command)
            {
                cmd.Connection = connection;
                if (connection.State != System.Data.ConnectionState.Open) connection.Open();

                using (var reader = cmd.ExecuteReader())
                {
                    // Any matching row counts, whatever its status.
                    if (reader.HasRows)
                    {

                        item = true;
                    }
                    else
                        item = false;
                }
            }
            return item;

        }

        /// <summary>
        /// The same test on P_upc. A UPC is also one of the keys that SelectSingleRecord accepts.
        /// </summary>
        public bool CheckProductAlreadyExistUpc(string upc)
        {
            bool item = false;
            OleDbCommand command = new OleDbCommand();
            command.CommandText = "select * from ProductsView where [P_upc] = @Upc";
            command.Parameters.AddRange(new OleDbParameter[]
{
     

                    new OleDbParameter("@Upc", upc)

});
            using (OleDbConnection connection = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand cmd = command)
            {
                cmd.Connection = connection;
                if (connection.State != System.Data.ConnectionState.Open) connection.Open();

                using (var reader = cmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {

                        item = true;
                    }
                    else
                        item = false;
                }
            }
            return item;

        }

        /// <summary>
        /// True when the product pId has at least one PriceVar row. pId is compared with ProdId as
        /// given, in the string form used by InsertPV and loadAllPVs.
        /// </summary>
        public bool CheckPVExist(string pId)
        {
            bool item = false;
            OleDbCommand command = new OleDbCommand();
            command.CommandText = "select * from PriceVar where [ProdId] = @Pid";
            command.Parameters.AddRange(new OleDbParameter[]
{



                    new OleDbParameter("@Pid", pId)

});
            using (OleDbConnection connection = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand cmd = command)
            {
                cmd.Connection = connection;
                if (connection.State != System.Data.ConnectionState.Open) connection.Open();

                using (var reader = cmd.ExecuteReader())
                {
                    // Only whether a row exists matters; the variance rows themselves are not
                    // read.
                    if (reader.HasRows)
                    {

                        item = true;
                    }
                    else
                        item = false;
                }
            }
            return item;

        }
    }
}
