/*
 * Stores and reads point-of-sale orders in an OLE DB database. Each order is one header row in
 * PoSSale plus one PosSaleOrderDetails row per product line, and all reads go through the
 * PoSSaleView view, which adds joined names for tax, customer, premises, employee and shift.
 * Writes are built as parameterized OleDbCommand objects and passed to SqlQueries.SqlCommandExec.
 * Reads open their own connection from DbConn and map rows into POSSaleOrder objects, each of
 * which loads its product lines through SingleRecordDetail and its customer TIN through ContactsM.
 * AddSaleOrder runs the sequence in order: insert the header, read it back by order number to
 * learn its so_id, insert the lines, and delete the header again if a line fails. The other
 * writers set the VMS, FBR and PRA reference columns, mark a sale as returned, or update the
 * single DayOpeningClosing row that holds the trading day's status and date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using log4net;
using log4net.Repository.Hierarchy;

namespace POS.Model
{
    /// <summary>
    /// Has no instance fields. Every method builds its own command and connection, so one instance
    /// carries nothing from one call to the next.
    /// </summary>
    public class SalesM
    {
        /// <summary>
        /// Shared log4net logger. Only Insertdetails and SingleRecordDetail write to it, and each
        /// logs a caught exception instead of rethrowing it.
        /// </summary>
        private static ILog log = LogManager.GetLogger(typeof (SalesM));

        //Place an order
        public POSSaleOrder AddSaleOrder(POSSaleOrder so)
        {
            // Stays null if the header insert fails. It is set back to null when a failed detail
            // insert is rolled back successfully, so callers see null for an order that was not
            // stored.
            POSSaleOrder sp = null;
            // The command is handed to SqlCommandExec without a connection, so that call is
            // responsible for connecting and running it.
            OleDbCommand cmd = new OleDbCommand();
            // The column order mirrors the VALUES list. vmsRefundRefNum and refundPostedAt get the
            // literal '0', which VMSRefundOrderUpdate later overwrites. The date, time, month and
            // year parts come from the order object, not from the clock.
            cmd.CommandText =
                "INSERT INTO PoSSale ([OrderNum], [OrderTypeID], [PrimaryPaymentMethodID], [SecondaryPaymentMethodID], [Discount], " +
                "[AmountRcvdViaFPM], [AmountRcvdViaSPM], [AdjustedAmount], [BalanceOfCustomer], [TaxId], [ShiftId], [EmployeeId], [CustomerId], [PremisesId], " +
                "[IsSold], [saleOrderComments], [vmsSaleRefNum], [salePostedAt], [vmsRefundRefNum], [refundPostedAt], [fbrSaleRefNum], [praSaleRefNum], " +
                "[DateCreatedOn], [TimeCreatedOn], [MonthCreatedOn], [YearCreatedOn], [CreatedOn]) " +
                "VALUES (@OrderNum, @OrderType, @FirstPaymentMethodTypeID, @SecondPaymentMethodTypeID, @Discount, @AmountRcvdViaFPM, @AmountRcvdViaSPM, " +
                "@AdjustedAmount, @BalanceOfCustomer, @TaxId, @ShiftId, @EmployeeId, @CustomerId, @PremisesId, @IsSold, @SaleOrderComments, @VmsSaleRefNum, " +
                "@SalePostedAt, '0', '0', @FbrSaleRefNum, @PraSaleRefNum, @DateCreatedOn, @TimeCreatedOn, @MonthCreatedOn, @YearCreatedOn, @CreatedOn )";
            // OleDb binds parameters by position, not by name, so this array must stay in the same
            // order as the placeholders in VALUES, and the two literal '0' columns take no entry.
            // AdjustedAmount is always stored as "0" here, whatever the order object holds.
            cmd.Parameters.AddRange(new[] {     
                new OleDbParameter("@OrderNum", so.OrderNum),
                new OleDbParameter("@OrderType", so.OrderType),
                new OleDbParameter("@FirstPaymentMethodTypeID", so.FirstPaymentMethodTypeID),
                new OleDbParameter("@SecondPaymentMethodTypeID", so.SecondPaymentMethodTypeID),
                new OleDbParameter("@Discount", so.Discount),
                new OleDbParameter("@AmountRcvdViaFPM", so.AmountGivenByCustomerViaFirstPM),
                new OleDbParameter("@AmountRcvdViaSPM", so.AmountGivenByCustomerViaSecondPM),
                new OleDbParameter("@AdjustedAmount", "0"),
                new OleDbParameter("@BalanceOfCustomer", so.BalanceOfCustomer),
                new OleDbParameter("@TaxId", so.TaxId),
                new OleDbParameter("@ShiftId", so.ShiftId),
                new OleDbParameter("@EmployeeId", so.EmployeeId), 
                new OleDbParameter("@CustomerId", so.CustomerId),
                new OleDbParameter("@PremisesId", so.PremisesId),
                new OleDbParameter("@IsSold", so.isSold),
                new OleDbParameter("@SaleOrderComments", so.SaleOrderComments),
                new OleDbParameter("@VmsSaleRefNum", so.VmsSaleRefNum),
                new OleDbParameter("@SalePostedAt", so.SalePostedAt),
                new OleDbParameter("@FbrSaleRefNum", so.FbrSaleRefNum),
                new OleDbParameter("@PraSaleRefNum", so.PraSaleRefNum),
                new OleDbParameter("@DateCreatedOn", so._Date),
                new OleDbParameter("@TimeCreatedOn", so._Time),
                new OleDbParameter("@MonthCreatedOn", so._Month),
                new OleDbParameter("@YearCreatedOn", so._Year),
                new OleDbParameter("@CreatedOn", so._DateAndTime)
            });

            // Everything depends on the header insert. If it fails, no read-back or detail insert
            // happens and null is returned.
            if (new SqlQueries().SqlCommandExec(cmd))
            {
                // Passing id 0 leaves only the order number to match. The insert does not return
                // the new so_id, so reading the row back by OrderNum is how its key is learned.
                // The right row comes back only if order numbers are unique.
                sp = SelectSingleFullDetailRecord(0, so.OrderNum);
                // An empty ID skips the detail insert. The header is then returned with whatever
                // product list the read-back loaded.
                if (!String.IsNullOrEmpty(sp.ID))
                {
                    // Every line is written under the new so_id; any OrderId values already on the
                    // lines are not used.
                    bool result = Insertdetails(so.ProductsList, sp.ID);
                    // On success the lines are reloaded from the database, so the returned lines
                    // carry their stored ids and the product names built by SingleRecordDetail. On
                    // failure the list is set to null before the rollback.
                    sp.ProductsList = (result) ? this.SingleRecordDetail(sp.ID) : null;
                    if (!result)
                    {
                        // Rolls back by deleting the header and every detail row already written
                        // under this so_id. Insertdetails stops at the first failed line but keeps
                        // the lines it wrote before it.
                        result = Delete(Convert.ToInt32(sp.ID));
                        if (result)
                        {
                            // Only a successful rollback turns the result into null. If the delete
                            // also fails, the header object is still returned with a null product
                            // list, which is how a caller can tell the two outcomes apart.
                            sp = null;
                        }
                    }
                }
            }
            // The result is the order as read back through the view, not the object that was
            // passed in.
            return sp;
        }


        // INSERT SALE ORDER DETAIL
        // [OrderId], [ProdId], [CateId], [Quantity], [PricePerUnit], [TaxPercentage], [isTaxIncludedInPrice], [TaxAmount], [DiscountPercentage], [DiscountAmount], [PSNote], [DateCreatedOn], [TimeCreatedOn], [MonthCreatedOn], [YearCreatedOn], [CreatedOn]
        public bool Insertdetails(List<PosSaleOrderProducts> poi, string OrderId)
        {
            // Captured once, so every line written in one call shares the same timestamp strings.
            DateTime today = DateTime.Now;
            // Starts true, so an empty product list counts as success and writes nothing.
            bool getResultOfAll = true;
            // The try covers the whole loop, so an exception on any line ends the loop and the
            // method returns false.
            try
            {
                // Once getResultOfAll is false, the ternary below skips SqlCommandExec for all
                // remaining lines. Nothing more is written after the first failure, although the
                // loop still builds commands for those lines.
                poi.ForEach(SpProduct =>
                {
                    // Each line needs its own command, because parameters are added to the command
                    // and carry that line's values.
                    OleDbCommand cmd2 = new OleDbCommand();
                    // The column list and the VALUES placeholders must stay in the same order,
                    // because the parameters below are bound to them by position.
                    cmd2.CommandText =
                        "INSERT INTO PosSaleOrderDetails ([OrderId], [ProdId], [CateId], [Quantity], [PricePerUnit], [TaxPercentage], [isTaxIncludedInPrice], [TaxAmount], [DiscountPercentage], [DiscountAmount], [PSNote], [DateCreatedOn], [TimeCreatedOn], [MonthCreatedOn], " +
                            "[YearCreatedOn], [CreatedOn]) " +
                        "VALUES (@OrderId, @ProdId, @CateId, @Quantity, @PricePerUnit, @TaxPercentage, @isTaxIncludedInPrice, @TaxAmount, @DiscountPercentage, @DiscountAmount, @PSNote, @DateCreatedOn, @TimeCreatedOn, " +
                            "@MonthCreatedOn, @YearCreatedOn, @CreatedOn)";
                    // The order of this array must match the VALUES list. With an English culture,
                    // "HH:mm:ss tt" at a quarter past two in the afternoon gives "14:15:00 PM": a
                    // 24-hour clock followed by the designator. CreatedOn joins the date and that
                    // time with one space.
                    cmd2.Parameters.AddRange(new OleDbParameter[]
                    {
                        new OleDbParameter("@OrderId", OrderId),
                        new OleDbParameter("@ProdId", SpProduct.ProductId),
                        new OleDbParameter("@CateId", SpProduct.CategoryId),
                        new OleDbParameter("@Quantity", SpProduct.Quantity),
                        new OleDbParameter("@PricePerUnit", SpProduct.PricePerUnit),
                        new OleDbParameter("@TaxPercentage", SpProduct.TaxPercentage),
                        new OleDbParameter("@isTaxIncludedInPrice", SpProduct.isTaxIncludedInPrice),
                        new OleDbParameter("@TaxAmount", SpProduct.TaxAmount),
                        new OleDbParameter("@DiscountPercentage", SpProduct.DiscountPercentage),
                        new OleDbParameter("@DiscountAmount", SpProduct.DiscountAmount),
                        new OleDbParameter("@PSNote", SpProduct.SaleNote),
                        new OleDbParameter("@DateCreatedOn", today.ToString("yyyy-MM-dd")),
                        new OleDbParameter("@TimeCreatedOn", today.ToString("HH:mm:ss tt")),
                        new OleDbParameter("@MonthCreatedOn", today.ToString("MMM")), 
                        new OleDbParameter("@YearCreatedOn", today.ToString("yyyy")),
                        new OleDbParameter("@CreatedOn", today.ToString("yyyy-MM-dd") + " " + today.ToString("HH:mm:ss tt"))
                    });

                    // Keeps the first failure: after one line fails, later results cannot set the
                    // flag back to true.
                    getResultOfAll = (getResultOfAll) ? new SqlQueries().SqlCommandExec(cmd2) : false;
                });
            }
            catch (Exception ex)
            {
                // An exception, such as one from a null list or a throwing command, is logged
                // instead of propagated. Lines already written stay in the table.
                log.Error(ex);
                // A caught exception always makes the result false, even if every line written so
                // far succeeded.
                getResultOfAll = false;
            }
            // True only when every line was written, or when there were no lines.
            return getResultOfAll;
        }

        //Delete an order
        public bool Delete(int Id)
        {
            // Deletes the header by its key, so_id. The same Id is then used as OrderId for the
            // detail rows.
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText =
                "delete " +
                "from PoSSale " +
                "where PoSSale.so_id = @Id; ";
            cmd.Parameters.AddRange(new[] { 
                new OleDbParameter("@Id", Id)
            });

            // A separate command removes every product line stored under the same order id.
            OleDbCommand cmd2 = new OleDbCommand();
            cmd2.CommandText =
                "delete " +
                "from PosSaleOrderDetails " +
                "where PosSaleOrderDetails.OrderId = @PoId; ";
            cmd2.Parameters.AddRange(new[] { 
                new OleDbParameter("@PoId", Id)
            });

            // The header is deleted first. If that fails, the detail delete is not attempted and
            // false is returned. The two statements do not share a transaction, so a failure in
            // the second leaves the header already gone.
            if (!new SqlQueries().SqlCommandExec(cmd)) return false;
            // True only when both commands report success.
            return new SqlQueries().SqlCommandExec(cmd2);
        }

        //Return an order (which has been sold already)
        public bool ReturnSaleOrder(int Id, string refundComments)
        {
            // Marks a sale as returned by setting IsSold to 0 and storing the refund comments.
            // Detail rows and amounts are left unchanged, and
            // SelectReturnedOrdersOnlyDateWiseStatic finds returned orders by this flag.
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "update PoSSale " +
                              "set PoSSale.IsSold = 0, PoSSale.refundOrderComments = @refundComments " +
                              "where PoSSale.so_id = @Id ";
            // refundComments must come before Id, matching the order of the placeholders in the
            // statement.
            cmd.Parameters.AddRange(new[] {
                new OleDbParameter("@refundComments", refundComments), 
                new OleDbParameter("@Id", Id)
            });
            // The success flag is whatever SqlCommandExec reports for the update.
            return new SqlQueries().SqlCommandExec(cmd);
        }

        //VMS Sale order: Updating reference no
        public bool VMSSaleOrderUpdate(string id, string vRefNum, string vDAT, string vIC, string vUrl)
        {
            // For the order whose so_id equals id, writes the VMS sale reference, its date-time,
            // its invoice counter, and the value passed as vUrl into salePostedAt. These replace
            // the values AddSaleOrder stored at insert.
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "update PoSSale " +
                              "set PoSSale.vmsSaleRefNum = @vRefNum, PoSSale.vmsDateAndTime = @vDAT, PoSSale.vmsInvoiceCounter = @vIC, PoSSale.salePostedAt = @vUrl " +
                              "where PoSSale.so_id = @Id ";
            // Positional binding: the values are in the order the SET list and then the WHERE
            // clause use them.
            cmd.Parameters.AddRange(new[] {
                new OleDbParameter("@vRefNum", vRefNum), 
                new OleDbParameter("@vDAT", vDAT), 
                new OleDbParameter("@vIC", vIC), 
                new OleDbParameter("@vUrl", vUrl), 
                new OleDbParameter("@Id", id)
            });
            return new SqlQueries().SqlCommandExec(cmd);
        }

        //FBR Sale order: Updating reference no
        public bool FBRSaleOrderUpdate(string id, string fRefNum, string fDAT)
        {
            // Stores the FBR sale reference and its date-time for one order.
            // SelectFBROrdersDateWise later treats any fbrSaleRefNum other than '0' as posted.
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "update PoSSale " +
                              "set PoSSale.fbrSaleRefNum = @vRefNum, PoSSale.fbrSaleDateAndTime = @vDAT " +
                              "where PoSSale.so_id = @Id ";
            // These names differ from the @vRefNum and @vDAT placeholders in the SQL. OleDb
            // ignores parameter names and binds by position, so fRefNum, fDAT and id fill the
            // placeholders in that order. Reordering this array or the SET list changes which
            // column gets which value.
            cmd.Parameters.AddRange(new[] {
                new OleDbParameter("@fRefNum", fRefNum), 
                new OleDbParameter("@fDAT", fDAT), 
                new OleDbParameter("@Id", id)
            });
            return new SqlQueries().SqlCommandExec(cmd);
        }

        //PRA Sale order: Updating reference no
        public bool PRASaleOrderUpdate(string id, string fRefNum, string fDAT)
        {
            // The PRA counterpart of FBRSaleOrderUpdate. SelectPRAOrdersDateWise later selects
            // orders whose praSaleRefNum is not '0'.
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "update PoSSale " +
                              "set PoSSale.praSaleRefNum = @vRefNum, PoSSale.praSaleDateAndTime = @vDAT " +
                              "where PoSSale.so_id = @Id ";
            // The same positional binding applies: fRefNum and fDAT fill @vRefNum and @vDAT in
            // order, and id fills the WHERE placeholder.
            cmd.Parameters.AddRange(new[] {
                new OleDbParameter("@fRefNum", fRefNum), 
                new OleDbParameter("@fDAT", fDAT), 
                new OleDbParameter("@Id", id)
            });
            return new SqlQueries().SqlCommandExec(cmd);
        }

        //VMS Refund Update: Updating reference no
        public bool VMSRefundOrderUpdate(string id, string vRefNum, string vDAT, string vIC, string vUrl)
        {
            // Refund-side VMS update. It replaces the '0' that AddSaleOrder wrote into
            // vmsRefundRefNum and refundPostedAt, and also sets the refund date-time and invoice
            // counter. It does not change IsSold; ReturnSaleOrder does that separately.
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "update PoSSale " +
                              "set PoSSale.vmsRefundRefNum = @vRefNum, PoSSale.vmsRefundDateAndTime = @vDAT, " +
                              "PoSSale.vmsRefundInvoiceCounter = @vIC, PoSSale.refundPostedAt = @vUrl " +
                              "where PoSSale.so_id = @Id ";
            // The order must follow the statement: reference, date-time, counter, posted-at value,
            // then the order id.
            cmd.Parameters.AddRange(new[] {
                new OleDbParameter("@vRefNum", vRefNum), 
                new OleDbParameter("@vDAT", vDAT), 
                new OleDbParameter("@vIC", vIC), 
                new OleDbParameter("@vUrl", vUrl), 
                new OleDbParameter("@Id", id)
            });
            return new SqlQueries().SqlCommandExec(cmd);
        }

        //FBR Refund Update: Updating reference no
        public bool FBRRefundOrderUpdate(string id, string vRefNum, string vDAT)
        {
            // Refund-side FBR update of fbrRefundRefNum and fbrRefundDateAndTime, columns that
            // AddSaleOrder does not write at insert.
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "update PoSSale " +
                              "set PoSSale.fbrRefundRefNum = @vRefNum, PoSSale.fbrRefundDateAndTime = @vDAT " +
                              "where PoSSale.so_id = @Id ";
            // Here the parameter names match the placeholders, but binding is still by position.
            cmd.Parameters.AddRange(new[] {
                new OleDbParameter("@vRefNum", vRefNum), 
                new OleDbParameter("@vDAT", vDAT), 
                new OleDbParameter("@Id", id)
            });
            return new SqlQueries().SqlCommandExec(cmd);
        }

        //PRA Refund Update: Updating reference no
        public bool PRARefundOrderUpdate(string id, string vRefNum, string vDAT)
        {
            // The PRA refund counterpart, writing praRefundRefNum and praRefundDateAndTime for the
            // order with the given so_id.
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "update PoSSale " +
                              "set PoSSale.praRefundRefNum = @vRefNum, PoSSale.praRefundDateAndTime = @vDAT " +
                              "where PoSSale.so_id = @Id ";
            cmd.Parameters.AddRange(new[] {
                new OleDbParameter("@vRefNum", vRefNum), 
                new OleDbParameter("@vDAT", vDAT), 
                new OleDbParameter("@Id", id)
            });
            return new SqlQueries().SqlCommandExec(cmd);
        }


        // READ RECORD

        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters, string saleDate)
        {
            // Builds the query for one page of orders, numbering pages from 1. The caller attaches
            // the connection and disposes the command.
            OleDbCommand cmd = new OleDbCommand();
            // First runs a COUNT with the same filter, so every page load costs one extra query.
            // remaining is the number of matching rows from the start of the requested page
            // onward. Example: 45 matching rows, page 3, 20 per page gives 45 - 2*20 = 5.
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters, saleDate) - (CurrentPage - 1) * RecordsToLoad;
            // A last partial page takes only what is left (5 in that example). A full page takes
            // RecordsToLoad, and so does a page where remaining is zero or negative.
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;
            // Three cases. No search text and no date lists all orders. A date with no search text
            // filters to that date. Any search text uses the search and ignores the date.
            if ((String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals("")) && (String.IsNullOrEmpty(saleDate) || saleDate.Equals("")))
            {
                // Pages without OFFSET. The inner TOP takes the newest CurrentPage*RecordsToLoad
                // ids. The middle TOP reverses them and keeps the oldest take of those, which is
                // the requested page. The join back to PoSSaleView then fetches the full rows,
                // newest first. Example: 45 rows, page 3, 20 per page: the inner TOP 60 returns
                // all 45, and TOP 5 keeps the five oldest.
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " + take + " so_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad) +
                        " so_id FROM PoSSaleView   ORDER BY so_id DESC ) AS foo ORDER BY so_id ASC ) AS bar INNER JOIN PoSSaleView AS t ON bar.so_id = t.so_id ORDER BY bar.so_id DESC;";
            }
            else if ((String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals("")) && (!String.IsNullOrEmpty(saleDate) && saleDate.Length > 0 && !saleDate.Equals("")))
            {
                // Same nesting, with the date filter applied only in the innermost select. Binding
                // the same saleDate to both ends of BETWEEN turns it into a match on that single
                // date.
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " + take + " so_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad) +
                    " so_id FROM PoSSaleView  where PoSSaleView.DateCreatedOn between @startingDate and @endingDate ORDER BY so_id DESC ) AS foo ORDER BY so_id ASC ) AS bar INNER JOIN PoSSaleView AS t ON bar.so_id = t.so_id ORDER BY bar.so_id DESC;";
                // Two parameters carry the same value because each placeholder needs its own
                // positional entry.
                cmd.Parameters.AddRange(new[] { 
                    new OleDbParameter("@startingDate", saleDate),
                    new OleDbParameter("@endingDate", saleDate)
                });
            }
            else
            {
                // The search matches the text as a substring of any of 22 view columns joined with
                // OR, including amounts and date parts. A search such as "5" therefore also
                // matches orders whose amounts or times contain a 5.
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " + take + " so_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad) +
                        " so_id FROM PoSSaleView where OrderNum like @OrderNum or OrderTypeName like @OrderTypeName or PrimaryPaymentMethodName like @PrimaryPaymentMethodName or " +
                        "SecondaryPaymentMethodName like @SecondaryPaymentMethodName or Discount like @Discount or AmountRcvdViaFPM like @AmountRcvdViaFPM or " +
                        "AmountRcvdViaSPM like @AmountRcvdViaSPM or AdjustedAmount like @AdjustedAmount or BalanceOfCustomer like @BalanceOfCustomer or t_fullName like @TfullName or " +
                        "t_Percentage like @TPercentage or c_FullName like @CFullName or Pm_name like @Pm_name or e_FullName like @EFullName or shiftName like @ShiftName or " +
                        "saleOrderComments like @SaleComment or refundOrderComments like @RefundComment or  " +
                        "DateCreatedOn like @Date or TimeCreatedOn like @Time or MonthCreatedOn like @Month or YearCreatedOn like @Year or CreatedOn like @FullDate  " +
                        "ORDER BY so_id DESC ) AS foo ORDER BY so_id ASC )  AS bar INNER JOIN PoSSaleView AS t ON bar.so_id = t.so_id ORDER BY bar.so_id DESC;";
                // Each LIKE clause needs its own parameter because binding is positional, so 22
                // copies of the same pattern are added in clause order. A % or _ in the search
                // text acts as a wildcard.
                cmd.Parameters.AddRange(new[] { 
                    new OleDbParameter("@OrderNum", "%" + SearchParameters + "%"),
                    new OleDbParameter("@OrderTypeName", "%" + SearchParameters + "%"),
                    new OleDbParameter("@PrimaryPaymentMethodName", "%" + SearchParameters + "%"),
                    new OleDbParameter("@SecondaryPaymentMethodName", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Discount", "%" + SearchParameters + "%"),
                    new OleDbParameter("@AmountRcvdViaFPM", "%" + SearchParameters + "%"),
                    new OleDbParameter("@AmountRcvdViaSPM", "%" + SearchParameters + "%"),
                    new OleDbParameter("@AdjustedAmount", "%" + SearchParameters + "%"),
                    new OleDbParameter("@BalanceOfCustomer", "%" + SearchParameters + "%"),
                    new OleDbParameter("@TfullName", "%" + SearchParameters + "%"),
                    new OleDbParameter("@TPercentage", "%" + SearchParameters + "%"),
                    new OleDbParameter("@CFullName", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Pm_name", "%" + SearchParameters + "%"),
                    new OleDbParameter("@EFullName", "%" + SearchParameters + "%"),
                    new OleDbParameter("@ShiftName", "%" + SearchParameters + "%"),
                    new OleDbParameter("@SaleComment", "%" + SearchParameters + "%"),
                    new OleDbParameter("@RefundComment", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Date", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Time", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Month", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Year", "%" + SearchParameters + "%"),
                    new OleDbParameter("@FullDate", "%" + SearchParameters + "%")
                });
            }
            // The command is returned without a connection.
            return cmd;
        }

        /// <summary>
        /// Counts the rows the page query pages over, using the same three-way choice. These
        /// branches and WHERE clauses must stay in step with GetOneSelectCommand, or take is
        /// computed from the wrong total.
        /// </summary>
        public double GetTotalNumberOfRecords(string SearchParameters, string saleDate)
        {
            // Stays 0 only if the query fails to assign it; a successful COUNT always overwrites
            // it.
            double count = 0;
            OleDbCommand cmd = new OleDbCommand();
            if ((String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals("")) && (String.IsNullOrEmpty(saleDate) || saleDate.Equals("")))
            {
                // With no filter, the count covers every order in the view.
                cmd.CommandText = "SELECT COUNT(*) FROM PoSSaleView ";
            }
            else if ((String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals("")) && (!String.IsNullOrEmpty(saleDate) && !saleDate.Equals("") && saleDate.Length > 0))
            {
                // Same single-date BETWEEN as the page query, with both ends bound to saleDate.
                cmd.CommandText = "SELECT COUNT(*) FROM PoSSaleView where PoSSaleView.DateCreatedOn between @startingDate and @endingDate ";
                cmd.Parameters.AddRange(new[] { 
                    new OleDbParameter("@startingDate", saleDate),
                    new OleDbParameter("@endingDate", saleDate)
                });
            }
            else
            {
                // The same 22-column OR search as the page query; the pattern wraps the text in %
                // on both sides.
                cmd.CommandText = " SELECT COUNT(*) FROM PoSSaleView where OrderNum like @OrderNum or OrderTypeName like @OrderTypeName or PrimaryPaymentMethodName like @PrimaryPaymentMethodName or " +
                                  "SecondaryPaymentMethodName like @SecondaryPaymentMethodName or Discount like @Discount or AmountRcvdViaFPM like @AmountRcvdViaFPM or " +
                                  "AmountRcvdViaSPM like @AmountRcvdViaSPM or AdjustedAmount like @AdjustedAmount or BalanceOfCustomer like @BalanceOfCustomer or t_fullName like @TfullName or " +
                                  "t_Percentage like @TPercentage or c_FullName like @CFullName or Pm_name like @Pm_name or e_FullName like @EFullName or shiftName like @ShiftName or " +
                                  "saleOrderComments like @SaleComment or refundOrderComments like @RefundComment or  " +
                                  "DateCreatedOn like @Date or TimeCreatedOn like @Time or MonthCreatedOn like @Month or YearCreatedOn like @Year or CreatedOn like @FullDate;";

                // 22 copies of the pattern, in the order the LIKE clauses appear.
                cmd.Parameters.AddRange(new[] { 
                    new OleDbParameter("@OrderNum", "%" + SearchParameters + "%"),
                    new OleDbParameter("@OrderTypeName", "%" + SearchParameters + "%"),
                    new OleDbParameter("@PrimaryPaymentMethodName", "%" + SearchParameters + "%"),
                    new OleDbParameter("@SecondaryPaymentMethodName", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Discount", "%" + SearchParameters + "%"),
                    new OleDbParameter("@AmountRcvdViaFPM", "%" + SearchParameters + "%"),
                    new OleDbParameter("@AmountRcvdViaSPM", "%" + SearchParameters + "%"),
                    new OleDbParameter("@AdjustedAmount", "%" + SearchParameters + "%"),
                    new OleDbParameter("@BalanceOfCustomer", "%" + SearchParameters + "%"),
                    new OleDbParameter("@TfullName", "%" + SearchParameters + "%"),
                    new OleDbParameter("@TPercentage", "%" + SearchParameters + "%"),
                    new OleDbParameter("@CFullName", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Pm_name", "%" + SearchParameters + "%"),
                    new OleDbParameter("@EFullName", "%" + SearchParameters + "%"),
                    new OleDbParameter("@ShiftName", "%" + SearchParameters + "%"),
                    new OleDbParameter("@SaleComment", "%" + SearchParameters + "%"),
                    new OleDbParameter("@RefundComment", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Date", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Time", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Month", "%" + SearchParameters + "%"),
                    new OleDbParameter("@Year", "%" + SearchParameters + "%"),
                    new OleDbParameter("@FullDate", "%" + SearchParameters + "%")
                });
            }
            // Opens a new connection per call from DbConn. The using block disposes both the
            // connection and the command, so cmd cannot be reused afterwards.
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand command = cmd)
            {
                command.Connection = conn;
                // A newly constructed connection is closed, so this check always opens it here.
                if (conn.State != ConnectionState.Open) conn.Open();
                // The cast expects ExecuteScalar to return a boxed Int32 and throws on any other
                // type; the value then widens to double.
                count = (int)command.ExecuteScalar();
            }
            // The caller gets the count as a double, so paging arithmetic done with it by the
            // caller is floating-point.
            return count;
        }

        /// <summary>
        /// Counts the orders of one premises. A null PremiseId is sent as DBNull, and because a
        /// comparison with NULL is never true in SQL, the count is then 0.
        /// </summary>
        public double GetTotalNumberOfRecordsByPremises(string PremiseId)
        {
            double count = 0;
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "SELECT COUNT(*) FROM PoSSaleView where PremisesId = @PremiseId";
            cmd.Parameters.AddRange(new[] {
                new OleDbParameter("@PremiseId", (object)PremiseId ?? DBNull.Value)
            });
            // Same connection pattern as GetTotalNumberOfRecords; the command is disposed with the
            // connection.
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand command = cmd)
            {
                command.Connection = conn;
                if (conn.State != ConnectionState.Open) conn.Open();
                // Same boxed Int32 cast as the other count.
                count = (int)command.ExecuteScalar();
            }
            return count;
        }

        /// <summary>
        /// Loads one page for the order list. GetOneSelectCommand chooses the rows, and each row is
        /// mapped here.
        /// </summary>
        public List<POSSaleOrder> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters, string saleDate)
        {
            var list = new List<POSSaleOrder>();
            // The command is created inside the using, so the COUNT it runs first uses its own
            // separate connection.
            using (var conn1 = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand command = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters, saleDate))
            {
                // The page command arrives without a connection and gets this one.
                command.Connection = conn1;
                if (conn1.State != ConnectionState.Open) conn1.Open();
                using (OleDbDataReader dr = command.ExecuteReader())
                {
                    // Rows arrive newest first, and the list keeps that order.
                    while (dr.Read())
                    {
                        // The join returns so_id from both bar and t, so the key is read by its
                        // qualified name t.so_id. Unlike CustomRecords, this mapping leaves
                        // OrderType and the payment method ids at their defaults. For each row,
                        // SingleRecordDetail and ContactsM open further connections while this
                        // reader is still open.
                        list.Add(new POSSaleOrder
                        {
                            ID = dr["t.so_id"].ToString(),
                            ProductsList = SingleRecordDetail(dr["t.so_id"].ToString()),
                            OrderNum = dr["OrderNum"].ToString(),
                            OrderTypeName = dr["OrderTypeName"].ToString(),
                            PrimaryPaymentMethodName = dr["PrimaryPaymentMethodName"].ToString(),
                            SecondaryPaymentMethodName = dr["SecondaryPaymentMethodName"].ToString(),
                            Discount = Convert.ToDouble(dr["Discount"].ToString()),
                            AmountGivenByCustomerViaFirstPM = Convert.ToDouble(dr["AmountRcvdViaFPM"].ToString()),
                            AmountGivenByCustomerViaSecondPM = Convert.ToDouble(dr["AmountRcvdViaSPM"].ToString()),
                            AmountAfterOrderAdjustment = Convert.ToDouble(dr["AdjustedAmount"].ToString()),
                            BalanceOfCustomer = Convert.ToDouble(dr["BalanceOfCustomer"].ToString()),
                            TaxId = dr["TaxId"].ToString(),
                            TaxFullname = dr["t_fullName"].ToString(),
                            TaxPercentage = Convert.ToDouble(dr["t_Percentage"]),
                            CustomerFullName = dr["c_FullName"].ToString(),
                            CustomerTinNtn = new ContactsM().SelectSingleContact(Convert.ToInt32(dr["CustomerId"].ToString())).TinNtn,
                            PremisesFullName = dr["Pm_name"].ToString(),
                            EmployeeFullName = dr["e_FullName"].ToString(),
                            EmployeeTin = dr["tin_ntn"].ToString(),
                            ShiftFullName = dr["shiftName"].ToString(),
                            isSold = Convert.ToInt32(dr["IsSold"]),
                            SaleOrderComments = dr["saleOrderComments"].ToString(),
                            RefundOrderComments = dr["refundOrderComments"].ToString(),
                            _Date = dr["DateCreatedOn"].ToString(),
                            _Time = dr["TimeCreatedOn"].ToString(),
                            _Month = dr["MonthCreatedOn"].ToString(),
                            _Year = dr["YearCreatedOn"].ToString(),
                            _DateAndTime = dr["CreatedOn"].ToString(),
                            IsSelected = false
                        });
                    }
                }
            }
            // An empty list means no rows fell on the requested page.
            return list;
        }


        // DYNAMIC DATES RECORDS

        /// <summary>
        /// Returns the orders created on the given dates
        /// </summary>
        /// <param name="allDates">Dates to match</param>
        /// <returns>List of PoSSale</returns>
        public List<POSSaleOrder> SelectOrdersOnlyDateWiseDynamic(String allDates)
        {
            // Takes a comma-separated list of dates and matches DateCreatedOn exactly against each
            // entry, as stored.
            OleDbCommand cmd = new OleDbCommand();
            // Trimming makes "a, b" and "a,b" produce the same values. An empty string produces
            // one empty entry.
            var dates = allDates.Split(',').Select(d => d.Trim()).ToArray();
            // One numbered placeholder per date keeps the values out of the SQL text. For three
            // dates the clause becomes in(@allDates0,@allDates1,@allDates2).
            cmd.CommandText = "select * from PoSSaleView where PoSSaleView.DateCreatedOn in(" + String.Join(",", dates.Select((d, i) => "@allDates" + i)) + ")";
            for (int i = 0; i < dates.Length; i++)
            {
                // Parameters are added in index order, so positional binding pairs each
                // placeholder with its date.
                cmd.Parameters.Add(new OleDbParameter("@allDates" + i, dates[i]));
            }
            // CustomRecords runs the query, disposes the command and maps the rows.
            return CustomRecords(cmd);
        }

        /// <summary>
        /// Exact match on both the month and the year column, in whatever text form the header row
        /// stores.
        /// </summary>
        public List<POSSaleOrder> SelectOrdersOnlyMonthWiseDynamic(String month, String year)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from PoSSaleView where PoSSaleView.MonthCreatedOn = @monthCO and PoSSaleView.YearCreatedOn = @yearCO";
            // Month comes before year, matching the placeholder order.
            cmd.Parameters.AddRange(new[] { 
                new OleDbParameter("@monthCO", month), 
                new OleDbParameter("@yearCO", year) 
            });
            return CustomRecords(cmd);
        }

        /// <summary>
        /// Orders whose DateCreatedOn equals iDate exactly, compared as stored.
        /// </summary>
        public List<POSSaleOrder> SelectOrdersOnlyDateWiseStatic(String iDate)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from PoSSaleView where PoSSaleView.DateCreatedOn = @iDate";
            cmd.Parameters.AddRange(new[] { 
                new OleDbParameter("@iDate", iDate) 
            });
            return CustomRecords(cmd);
        }

        /// <summary>
        /// Returned orders on one date, found by IsSold being 0, which ReturnSaleOrder sets. The
        /// flag is compared with the text '0'.
        /// </summary>
        public List<POSSaleOrder> SelectReturnedOrdersOnlyDateWiseStatic(String iDate)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from PoSSaleView where PoSSaleView.isSold = '0' and PoSSaleView.DateCreatedOn = @iDate";
            cmd.Parameters.AddRange(new[] { 
                new OleDbParameter("@iDate", iDate) 
            });
            return CustomRecords(cmd);
        }

        /// <summary>
        /// Runs the same query as SelectOrdersOnlyDateWiseStatic.
        /// </summary>
        public List<POSSaleOrder> SelectOrdersOnlyDateWise(String iDate)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from PoSSaleView where PoSSaleView.DateCreatedOn = @iDate";
            cmd.Parameters.AddRange(new[] { 
                new OleDbParameter("@iDate", iDate) 
            });
            return CustomRecords(cmd);
        }

        /// <summary>
        /// Orders on one date whose fbrSaleRefNum is set to something other than '0'. Rows where
        /// the column is NULL are excluded too, because NOT of a NULL comparison is not true.
        /// </summary>
        public List<POSSaleOrder> SelectFBROrdersDateWise(String iDate)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from PoSSaleView where PoSSaleView.DateCreatedOn = @iDate and NOT (fbrSaleRefNum = '0')";
            cmd.Parameters.AddRange(new[] { 
                new OleDbParameter("@iDate", iDate) 
            });
            return CustomRecords(cmd);
        }

        /// <summary>
        /// Same as SelectFBROrdersDateWise, but for praSaleRefNum.
        /// </summary>
        public List<POSSaleOrder> SelectPRAOrdersDateWise(String iDate)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from PoSSaleView where PoSSaleView.DateCreatedOn = @iDate and NOT (praSaleRefNum = '0')";
            cmd.Parameters.AddRange(new[] { 
                new OleDbParameter("@iDate", iDate) 
            });
            return CustomRecords(cmd);
        }

        /// <summary>
        /// Filters a date range by optional order type and payment methods. An orderType of "-1",
        /// or a payment method of "0", means no filter on that field, and the branch is chosen from
        /// which fields are set. Example: orderType "-1", first "3", second "0" selects the
        /// primary-method-only query.
        /// </summary>
        public List<POSSaleOrder> SelectOrdersOnlyDateWiseOrPMWiseOrOTWise(String orderType, String firstPaymentMethod, String secondPaymentMethod, String startingDate, String endingDate)
        {
            // In these branches, a second-method filter appears only together with a first-method
            // filter.
            OleDbCommand cmd = new OleDbCommand();
            if (!orderType.Equals("-1") && firstPaymentMethod.Equals("0") && secondPaymentMethod.Equals("0"))
            {
                // Order type only, within the inclusive date range.
                cmd.CommandText = "select * from PoSSaleView where (PoSSaleView.OrderTypeID = @orderType) and (PoSSaleView.DateCreatedOn between @startingDate and @endingDate)";
                cmd.Parameters.AddRange(new[] { 
                    new OleDbParameter("@orderType", orderType),
                    new OleDbParameter("@startingDate", startingDate), 
                    new OleDbParameter("@endingDate", endingDate) 
                });
            }
            else if (orderType.Equals("-1") && !firstPaymentMethod.Equals("0") && secondPaymentMethod.Equals("0"))
            {
                // Primary payment method only.
                cmd.CommandText = "select * from PoSSaleView where (PoSSaleView.PrimaryPaymentMethodID = @firstPaymentMethod) and (PoSSaleView.DateCreatedOn between @startingDate and @endingDate)";
                cmd.Parameters.AddRange(new[] { 
                    new OleDbParameter("@firstPaymentMethod", firstPaymentMethod),
                    new OleDbParameter("@startingDate", startingDate), 
                    new OleDbParameter("@endingDate", endingDate) 
                });
            }
            else if (orderType.Equals("-1") && !firstPaymentMethod.Equals("0") && !secondPaymentMethod.Equals("0"))
            {
                // Both payment methods, no order type.
                cmd.CommandText = "select * from PoSSaleView where (PoSSaleView.PrimaryPaymentMethodID = @firstPaymentMethod) and (PoSSaleView.SecondaryPaymentMethodID = @secondPaymentMethod) and (PoSSaleView.DateCreatedOn between @startingDate and @endingDate)";
                cmd.Parameters.AddRange(new[] { 
                    new OleDbParameter("@firstPaymentMethod", firstPaymentMethod),
                    new OleDbParameter("@secondPaymentMethod", secondPaymentMethod),
                    new OleDbParameter("@startingDate", startingDate), 
                    new OleDbParameter("@endingDate", endingDate) 
                });
            }
            else if (!orderType.Equals("-1") && !firstPaymentMethod.Equals("0") && secondPaymentMethod.Equals("0"))
            {
                // Order type and primary method.
                cmd.CommandText = "select * from PoSSaleView where (PoSSaleView.OrderTypeID = @orderType) and (PoSSaleView.PrimaryPaymentMethodID = @firstPaymentMethod) and (PoSSaleView.DateCreatedOn between @startingDate and @endingDate)";
                cmd.Parameters.AddRange(new[] { 
                    new OleDbParameter("@orderType", orderType),
                    new OleDbParameter("@firstPaymentMethod", firstPaymentMethod),
                    new OleDbParameter("@startingDate", startingDate), 
                    new OleDbParameter("@endingDate", endingDate) 
                });
            }
            else if (!orderType.Equals("-1") && !firstPaymentMethod.Equals("0") && !secondPaymentMethod.Equals("0"))
            {
                // All three filters. The parameters follow the WHERE clause order, with the two
                // dates last.
                cmd.CommandText = "select * from PoSSaleView where (PoSSaleView.OrderTypeID = @orderType) and (PoSSaleView.PrimaryPaymentMethodID = @firstPaymentMethod) and (PoSSaleView.SecondaryPaymentMethodID = @secondPaymentMethod) and (PoSSaleView.DateCreatedOn between @startingDate and @endingDate)";
                cmd.Parameters.AddRange(new[] { 
                    new OleDbParameter("@orderType", orderType),
                    new OleDbParameter("@firstPaymentMethod", firstPaymentMethod),
                    new OleDbParameter("@secondPaymentMethod", secondPaymentMethod),
                    new OleDbParameter("@startingDate", startingDate), 
                    new OleDbParameter("@endingDate", endingDate) 
                });
            }
            else if (orderType.Equals("-1") && firstPaymentMethod.Equals("0") && secondPaymentMethod.Equals("0"))
            {
                // No filters beyond the date range.
                cmd.CommandText = "select * from PoSSaleView where (PoSSaleView.DateCreatedOn between @startingDate and @endingDate)";
                cmd.Parameters.AddRange(new[] { 
                    new OleDbParameter("@startingDate", startingDate), 
                    new OleDbParameter("@endingDate", endingDate) 
                });
            }
            return CustomRecords(cmd);
        }

        /// <summary>
        /// Uses the same "-1"/"0" scheme as the range version, but every branch matches
        /// DateCreatedOn equal to saleDate rather than a month.
        /// </summary>
        public List<POSSaleOrder> SelectOrdersOnlyMonthWiseOrPMWiseOrOTWise(String orderType, String firstPaymentMethod, String secondPaymentMethod, String saleDate)
        {
            OleDbCommand cmd = new OleDbCommand();
            if (!orderType.Equals("-1") && firstPaymentMethod.Equals("0") && secondPaymentMethod.Equals("0"))
            {
                // The SQL placeholder is @iDate while the parameter is named @saleDate. Because
                // binding is positional, the date must stay the last parameter, after the id
                // filters.
                cmd.CommandText = "select * from PoSSaleView where (PoSSaleView.OrderTypeID = @orderType) and (PoSSaleView.DateCreatedOn = @iDate)";
                cmd.Parameters.AddRange(new[] { 
                    new OleDbParameter("@orderType", orderType),
                    new OleDbParameter("@saleDate", saleDate)
                });
            }
            else if (orderType.Equals("-1") && !firstPaymentMethod.Equals("0") && secondPaymentMethod.Equals("0"))
            {
                // Primary payment method only, on that date.
                cmd.CommandText = "select * from PoSSaleView where (PoSSaleView.PrimaryPaymentMethodID = @firstPaymentMethod) and (PoSSaleView.DateCreatedOn = @iDate)";
                cmd.Parameters.AddRange(new[] { 
                    new OleDbParameter("@firstPaymentMethod", firstPaymentMethod),
                    new OleDbParameter("@saleDate", saleDate)
                });
            }
            else if (orderType.Equals("-1") && !firstPaymentMethod.Equals("0") && !secondPaymentMethod.Equals("0"))
            {
                // Both payment methods, on that date.
                cmd.CommandText = "select * from PoSSaleView where (PoSSaleView.PrimaryPaymentMethodID = @firstPaymentMethod) and (PoSSaleView.SecondaryPaymentMethodID = @secondPaymentMethod) and (PoSSaleView.DateCreatedOn = @iDate)";
                cmd.Parameters.AddRange(new[] { 
                    new OleDbParameter("@firstPaymentMethod", firstPaymentMethod),
                    new OleDbParameter("@secondPaymentMethod", secondPaymentMethod),
                    new OleDbParameter("@saleDate", saleDate)
                });
            }
            else if (!orderType.Equals("-1") && !firstPaymentMethod.Equals("0") && secondPaymentMethod.Equals("0"))
            {
                // Order type and primary method, on that date.
                cmd.CommandText = "select * from PoSSaleView where (PoSSaleView.OrderTypeID = @orderType) and (PoSSaleView.PrimaryPaymentMethodID = @firstPaymentMethod) and (PoSSaleView.DateCreatedOn = @iDate)";
                cmd.Parameters.AddRange(new[] { 
                    new OleDbParameter("@orderType", orderType),
                    new OleDbParameter("@firstPaymentMethod", firstPaymentMethod),
                    new OleDbParameter("@saleDate", saleDate)
                });
            }
            else if (!orderType.Equals("-1") && !firstPaymentMethod.Equals("0") && !secondPaymentMethod.Equals("0"))
            {
                // All three filters, with the date bound last.
                cmd.CommandText = "select * from PoSSaleView where (PoSSaleView.OrderTypeID = @orderType) and (PoSSaleView.PrimaryPaymentMethodID = @firstPaymentMethod) and (PoSSaleView.SecondaryPaymentMethodID = @secondPaymentMethod) and (PoSSaleView.DateCreatedOn = @iDate)";
                cmd.Parameters.AddRange(new[] { 
                    new OleDbParameter("@orderType", orderType),
                    new OleDbParameter("@firstPaymentMethod", firstPaymentMethod),
                    new OleDbParameter("@secondPaymentMethod", secondPaymentMethod),
                    new OleDbParameter("@saleDate", saleDate)
                });
            }
            else if (orderType.Equals("-1") && firstPaymentMethod.Equals("0") && secondPaymentMethod.Equals("0"))
            {
                // Date only.
                cmd.CommandText = "select * from PoSSaleView where (PoSSaleView.DateCreatedOn = @iDate)";
                cmd.Parameters.AddRange(new[] { 
                    new OleDbParameter("@saleDate", saleDate)
                });
            }
            return CustomRecords(cmd);
        }

        /// <summary>
        /// Orders of one shift within an inclusive date range. BETWEEN compares DateCreatedOn as
        /// stored, so for text dates the range follows the stored form's ordering.
        /// </summary>
        public List<POSSaleOrder> SelectShiftOrdersOnlyDateWise(String startingDate, String endingDate, String shiftId)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from PoSSaleView where PoSSaleView.DateCreatedOn between @startingDate and @endingDate and (ShiftId = @shiftId)";
            // The two dates come before shiftId, as in the WHERE clause.
            cmd.Parameters.AddRange(new[] { 
                new OleDbParameter("@startingDate", startingDate),
                new OleDbParameter("@endingDate", endingDate), 
                new OleDbParameter("@shiftId", shiftId) 
            });
            return CustomRecords(cmd);
        }

        /// <summary>
        /// One cashier's orders on one date, matched on EmployeeId.
        /// </summary>
        public List<POSSaleOrder> SelectCashierOrdersOnlyDateWise(String iDate, String cashierId)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from PoSSaleView where (PoSSaleView.DateCreatedOn = @iDate) and (EmployeeId = @cashierId)";
            cmd.Parameters.AddRange(new[] { 
                new OleDbParameter("@iDate", iDate),
                new OleDbParameter("@cashierId", cashierId) 
            });
            return CustomRecords(cmd);
        }

        /// <summary>
        /// Discount is compared with the text '0', and any other value counts as discounted.
        /// </summary>
        public List<POSSaleOrder> SelectDiscountedOrdersOnlyDateWiseStatic(String iDate)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from PoSSaleView where (PoSSaleView.DateCreatedOn = @iDate) and Not (Discount = '0')";
            cmd.Parameters.AddRange(new[] { 
                new OleDbParameter("@iDate", iDate)
            });
            return CustomRecords(cmd);
        }

        /// <summary>
        /// An order counts as free only when Discount is exactly '100'.
        /// </summary>
        public List<POSSaleOrder> SelectFreeOrdersOnlyDateWiseStatic(String iDate)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from PoSSaleView where (PoSSaleView.DateCreatedOn = @iDate) and (Discount = '100')";
            cmd.Parameters.AddRange(new[] { 
                new OleDbParameter("@iDate", iDate) 
            });
            return CustomRecords(cmd);
        }

        /// <summary>
        /// One customer's orders on one date, matched on CustomerId.
        /// </summary>
        public List<POSSaleOrder> SelectCustomerOrdersOnlyDateWise(String iDate, String customerId)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText =
                "select * " +
                "from PoSSaleView " +
                "where PoSSaleView.DateCreatedOn = @iDate and (CustomerId = @customerId)";
            cmd.Parameters.AddRange(new[] { 
                new OleDbParameter("@iDate", iDate),
                new OleDbParameter("@customerId", customerId) 
            });
            return CustomRecords(cmd);
        }

        /// <summary>
        /// Shared mapper for the date-wise queries. It runs the prepared command on a new
        /// connection, disposes the command, and maps each view row into a POSSaleOrder with its
        /// product lines and customer TIN.
        /// </summary>
        public List<POSSaleOrder> CustomRecords(OleDbCommand cmd)
        {
            var list = new List<POSSaleOrder>();
            using (var conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand command = cmd)
            {
                // The caller's command has no connection until this point.
                command.Connection = conn;
                if (conn.State != ConnectionState.Open) conn.Open();
                using (OleDbDataReader dr = command.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // Plain so_id works here because these queries read the view alone.
                        // OrderType and both payment method ids are filled, so callers can group
                        // by them. The Convert calls throw on DBNull or empty text, so the view's
                        // amount, id and IsSold columns need values for every row.
                        list.Add(new POSSaleOrder
                        {
                            ID = dr["so_id"].ToString(),
                            ProductsList = SingleRecordDetail(dr["so_id"].ToString()),
                            OrderNum = dr["OrderNum"].ToString(),
                            OrderType = Convert.ToInt32(dr["OrderTypeID"]),
                            OrderTypeName = dr["OrderTypeName"].ToString(),
                            FirstPaymentMethodTypeID = Convert.ToInt32(dr["PrimaryPaymentMethodID"]),
                            PrimaryPaymentMethodName = dr["PrimaryPaymentMethodName"].ToString(),
                            SecondPaymentMethodTypeID = Convert.ToInt32(dr["SecondaryPaymentMethodID"]),
                            SecondaryPaymentMethodName = dr["SecondaryPaymentMethodName"].ToString(),
                            Discount = Convert.ToDouble(dr["Discount"].ToString()),
                            AmountGivenByCustomerViaFirstPM = Convert.ToDouble(dr["AmountRcvdViaFPM"].ToString()),
                            AmountGivenByCustomerViaSecondPM = Convert.ToDouble(dr["AmountRcvdViaSPM"].ToString()),
                            AmountAfterOrderAdjustment = Convert.ToDouble(dr["AdjustedAmount"].ToString()),
                            BalanceOfCustomer = Convert.ToDouble(dr["BalanceOfCustomer"].ToString()),
                            TaxId = dr["TaxId"].ToString(),
                            TaxFullname = dr["t_fullName"].ToString(),
                            TaxPercentage = Convert.ToDouble(dr["t_Percentage"]),
                            CustomerFullName = dr["c_FullName"].ToString(),
                            CustomerTinNtn = new ContactsM().SelectSingleContact(Convert.ToInt32(dr["CustomerId"].ToString())).TinNtn,
                            PremisesFullName = dr["Pm_name"].ToString(),
                            EmployeeFullName = dr["e_FullName"].ToString(),
                            EmployeeTin = dr["tin_ntn"].ToString(),
                            ShiftFullName = dr["shiftName"].ToString(),
                            isSold = Convert.ToInt32(dr["IsSold"]),
                            SaleOrderComments = dr["saleOrderComments"].ToString(),
                            RefundOrderComments = dr["refundOrderComments"].ToString(),
                            _Date = dr["DateCreatedOn"].ToString(),
                            _Time = dr["TimeCreatedOn"].ToString(),
                            _Month = dr["MonthCreatedOn"].ToString(),
                            _Year = dr["YearCreatedOn"].ToString(),
                            _DateAndTime = dr["CreatedOn"].ToString(),
                            IsSelected = false
                        });
                    }
                }
            }
            // An empty list when nothing matched.
            return list;
        }

        //Select single record by order ID or order number, with all fields
        public POSSaleOrder SelectSingleFullDetailRecord(int id, String customordernumber)
        {
            // Stays null when no row matches.
            POSSaleOrder sp = null;
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText =
                "select * " +
                "from PoSSaleView " +
                "where [OrderNum] = @OrderNum or [so_id] = @Id";
            // OrderNum comes before Id, matching the WHERE clause. A null order number is sent as
            // DBNull and matches nothing, leaving the id alone to pick the row.
            cmd.Parameters.AddRange(new[] {
                new OleDbParameter("@OrderNum", (object)customordernumber ?? DBNull.Value),
                new OleDbParameter("@Id", id)
            });
            using (var conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand command = cmd)
            {
                command.Connection = conn;
                if (conn.State != ConnectionState.Open) conn.Open();
                using (OleDbDataReader dr = command.ExecuteReader())
                {
                    // With several matches, such as a duplicate order number, or one row matching
                    // the number and another the id, only the first row read is returned.
                    if (dr.HasRows)
                    {
                        dr.Read();
                        // The fullest mapping in this class. It adds PremisesId, every VMS, FBR
                        // and PRA reference and date field, and both posted-at columns, but leaves
                        // OrderType at its default.
                        sp = new POSSaleOrder
                        {
                            ID = dr["so_id"].ToString(),
                            ProductsList = SingleRecordDetail(dr["so_id"].ToString()),
                            OrderNum = dr["OrderNum"].ToString(),
                            OrderTypeName = dr["OrderTypeName"].ToString(),
                            FirstPaymentMethodTypeID = Convert.ToInt32(dr["PrimaryPaymentMethodID"]),
                            SecondPaymentMethodTypeID = Convert.ToInt32(dr["SecondaryPaymentMethodID"]),
                            PrimaryPaymentMethodName = dr["PrimaryPaymentMethodName"].ToString(),
                            SecondaryPaymentMethodName = dr["SecondaryPaymentMethodName"].ToString(),
                            Discount = Convert.ToDouble(dr["Discount"].ToString()),
                            AmountGivenByCustomerViaFirstPM = Convert.ToDouble(dr["AmountRcvdViaFPM"].ToString()),
                            AmountGivenByCustomerViaSecondPM = Convert.ToDouble(dr["AmountRcvdViaSPM"].ToString()),
                            AmountAfterOrderAdjustment = Convert.ToDouble(dr["AdjustedAmount"].ToString()),
                            BalanceOfCustomer = Convert.ToDouble(dr["BalanceOfCustomer"].ToString()),
                            TaxId = dr["TaxId"].ToString(),
                            TaxFullname = dr["t_fullName"].ToString(),
                            TaxPercentage = Convert.ToDouble(dr["t_Percentage"]),
                            CustomerFullName = dr["c_FullName"].ToString(),
                            CustomerTinNtn = new ContactsM().SelectSingleContact(Convert.ToInt32(dr["CustomerId"].ToString())).TinNtn,
                            PremisesId = dr["premisesId"].ToString(),
                            PremisesFullName = dr["Pm_name"].ToString(),
                            EmployeeFullName = dr["e_FullName"].ToString(),
                            EmployeeTin = dr["tin_ntn"].ToString(),
                            ShiftFullName = dr["shiftName"].ToString(),

                            VmsSaleRefNum = dr["vmsSaleRefNum"].ToString(),
                            VmsDateAndTime = dr["vmsDateAndTime"].ToString(),
                            VmsInvoiceCounter = dr["vmsInvoiceCounter"].ToString(),
                            VmsRefundRefNum = dr["vmsRefundRefNum"].ToString(),
                            VmsRefundDateAndTime = dr["vmsRefundDateAndTime"].ToString(),
                            VmsRefundInvoiceCounter = dr["vmsRefundInvoiceCounter"].ToString(),
                            FbrSaleRefNum = dr["fbrSaleRefNum"].ToString(),
                            FbrRefundRefNum = dr["fbrRefundRefNum"].ToString(),
                            PraSaleRefNum = dr["praSaleRefNum"].ToString(),
                            PraRefundRefNum = dr["praRefundRefNum"].ToString(),

                            // FBR, PRA Sales and Refunds date and time
                            FbrSaleDateAndTime = dr["fbrSaleDateAndTime"].ToString(),
                            FbrRefundDateAndTime = dr["fbrRefundDateAndTime"].ToString(),
                            PraSaleDateAndTime = dr["praSaleDateAndTime"].ToString(),
                            PraRefundDateAndTime = dr["praRefundDateAndTime"].ToString(),

                            isSold = Convert.ToInt32(dr["IsSold"]),
                            SaleOrderComments = dr["saleOrderComments"].ToString(),
                            RefundOrderComments = dr["refundOrderComments"].ToString(),
                            SalePostedAt = dr["salePostedAt"].ToString(),
                            RefundPostedAt = dr["refundPostedAt"].ToString(),
                            _Date = dr["DateCreatedOn"].ToString(),
                            _Time = dr["TimeCreatedOn"].ToString(),
                            _Month = dr["MonthCreatedOn"].ToString(),
                            _Year = dr["YearCreatedOn"].ToString(),
                            _DateAndTime = dr["CreatedOn"].ToString(),
                            IsSelected = false
                        };
                    }
                }
            }
            // Null when nothing matched.
            return sp;
        }

        // ******************************************************************************
        // ******************************************************************************
        //  DAY OPENING CLOSING
        // ******************************************************************************
        // ******************************************************************************

        public bool UpdateDayClosing(string status)
        {
            // DayOpeningClosing is used as a single row with id 1. This update changes only the
            // status and keeps the stored date.
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText =
                "update DayOpeningClosing " +
                "set DayOpeningClosing.day_Status = @status " +
                "where DayOpeningClosing.id = 1 ";
            cmd.Parameters.AddRange(new[] { 
                new OleDbParameter("@status", status)
            });
            return new SqlQueries().SqlCommandExec(cmd);
        }

        public bool UpdateDayOpeningStatusAndDate(string status)
        {
            // Opening also stamps today's date. In a custom format "/" is replaced by the current
            // culture's date separator, so the stored text depends on the machine's culture.
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText =
                "update DayOpeningClosing " +
                "set DayOpeningClosing.day_Date = @date, DayOpeningClosing.day_Status = @status " +
                "where DayOpeningClosing.id = 1 ";
            // The date comes before the status, matching the SET list.
            cmd.Parameters.AddRange(new[] { 
                new OleDbParameter("@date", DateTime.Now.ToString("MM/dd/yyyy")), 
                new OleDbParameter("@status", status)
            });
            return new SqlQueries().SqlCommandExec(cmd);
        }

        /// <summary>
        /// Reads the status of row 1, or false when that row is missing.
        /// </summary>
        public bool GerSaleOpeningClosingStatus()
        {
            bool isOpen = false;
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = 
                "select * " +
                "from DayOpeningClosing " + 
                "where [ID] = 1 ";
            using (var conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand command = cmd)
            {
                command.Connection = conn;
                if (conn.State != ConnectionState.Open) conn.Open();
                using (OleDbDataReader dr = command.ExecuteReader())
                {
                    if (dr.HasRows)
                    {
                        dr.Read();
                        // Convert.ToBoolean accepts a stored boolean, a number (nonzero is true),
                        // or the text "True" or "False"; other text throws.
                        isOpen = Convert.ToBoolean(dr["day_Status"]);
                    }
                }
            }
            return isOpen;
        }

        /// <summary>
        /// Returns row 1's stored day date as text, or an empty string when the row is missing.
        /// </summary>
        public string CurrentSaleDate()
        {
            String date = "";
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText =
                "select * " +
                "from DayOpeningClosing " +
                "where [ID] = 1 ";
            using (var conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand command = cmd)
            {
                command.Connection = conn;
                if (conn.State != ConnectionState.Open) conn.Open();
                using (OleDbDataReader dr = command.ExecuteReader())
                {
                    if (dr.HasRows)
                    {
                        dr.Read();
                        // The value is returned exactly as stored, without being parsed as a date.
                        date = dr["day_Date"].ToString();
                    }
                }
            }
            return date;
        }

        /// <summary>
        /// Returns the order with the highest so_id, taken as the newest, or null when the view is
        /// empty.
        /// </summary>
        public POSSaleOrder SelectLastNewOrder()
        {
            POSSaleOrder spf = null;
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText =
                "SELECT TOP 1 * " +
                "from PoSSaleView " +
                "ORDER BY [so_id] DESC";
            using (var conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand command = cmd)
            {
                command.Connection = conn;
                if (conn.State != ConnectionState.Open) conn.Open();
                using (OleDbDataReader dr = command.ExecuteReader())
                {
                    if (dr.HasRows)
                    {
                        dr.Read();
                        // Maps the same fields as SelectSingleFullDetailRecord, including the
                        // posting columns, and also leaves OrderType at its default.
                        spf = new POSSaleOrder
                        {
                            ID = dr["so_id"].ToString(),
                            ProductsList = SingleRecordDetail(dr["so_id"].ToString()),
                            OrderNum = dr["OrderNum"].ToString(),
                            OrderTypeName = dr["OrderTypeName"].ToString(),
                            FirstPaymentMethodTypeID = Convert.ToInt32(dr["PrimaryPaymentMethodID"]),
                            SecondPaymentMethodTypeID = Convert.ToInt32(dr["SecondaryPaymentMethodID"]),
                            PrimaryPaymentMethodName = dr["PrimaryPaymentMethodName"].ToString(),
                            SecondaryPaymentMethodName = dr["SecondaryPaymentMethodName"].ToString(),
                            Discount = Convert.ToDouble(dr["Discount"].ToString()),
                            AmountGivenByCustomerViaFirstPM = Convert.ToDouble(dr["AmountRcvdViaFPM"].ToString()),
                            AmountGivenByCustomerViaSecondPM = Convert.ToDouble(dr["AmountRcvdViaSPM"].ToString()),
                            AmountAfterOrderAdjustment = Convert.ToDouble(dr["AdjustedAmount"].ToString()),
                            BalanceOfCustomer = Convert.ToDouble(dr["BalanceOfCustomer"].ToString()),
                            TaxId = dr["TaxId"].ToString(),
                            TaxFullname = dr["t_fullName"].ToString(),
                            TaxPercentage = Convert.ToDouble(dr["t_Percentage"]),
                            CustomerFullName = dr["c_FullName"].ToString(),
                            CustomerTinNtn = new ContactsM().SelectSingleContact(Convert.ToInt32(dr["CustomerId"].ToString())).TinNtn,
                            PremisesId = dr["premisesId"].ToString(),
                            PremisesFullName = dr["Pm_name"].ToString(),
                            EmployeeFullName = dr["e_FullName"].ToString(),
                            EmployeeTin = dr["tin_ntn"].ToString(),
                            ShiftFullName = dr["shiftName"].ToString(),

                            VmsSaleRefNum = dr["vmsSaleRefNum"].ToString(),
                            VmsDateAndTime = dr["vmsDateAndTime"].ToString(),
                            VmsInvoiceCounter = dr["vmsInvoiceCounter"].ToString(),
                            VmsRefundRefNum = dr["vmsRefundRefNum"].ToString(),
                            VmsRefundDateAndTime = dr["vmsRefundDateAndTime"].ToString(),
                            VmsRefundInvoiceCounter = dr["vmsRefundInvoiceCounter"].ToString(),
                            isSold = Convert.ToInt32(dr["IsSold"]),
                            SaleOrderComments = dr["saleOrderComments"].ToString(),
                            RefundOrderComments = dr["refundOrderComments"].ToString(),
                            SalePostedAt = dr["salePostedAt"].ToString(),
                            RefundPostedAt = dr["refundPostedAt"].ToString(),
                            FbrSaleRefNum = dr["fbrSaleRefNum"].ToString(),
                            FbrSaleDateAndTime = dr["fbrSaleDateAndTime"].ToString(),
                            FbrRefundRefNum = dr["fbrRefundRefNum"].ToString(),
                            FbrRefundDateAndTime = dr["fbrRefundDateAndTime"].ToString(),
                            PraSaleRefNum = dr["praSaleRefNum"].ToString(),
                            PraSaleDateAndTime = dr["praSaleDateAndTime"].ToString(),
                            PraRefundRefNum = dr["praRefundRefNum"].ToString(),
                            PraRefundDateAndTime = dr["praRefundDateAndTime"].ToString(),
                            _Date = dr["DateCreatedOn"].ToString(),
                            _Time = dr["TimeCreatedOn"].ToString(),
                            _Month = dr["MonthCreatedOn"].ToString(),
                            _Year = dr["YearCreatedOn"].ToString(),
                            _DateAndTime = dr["CreatedOn"].ToString(),
                            IsSelected = false
                        };
                    }
                }
            }
            return spf;
        }
        //Get the record detail by order ID
        public List<PosSaleOrderProducts> SingleRecordDetail(String id)
        {
            // Returns one order's product lines, enriched with catalogue data. The list is empty
            // when there are no rows or when any error occurs.
            var list = new List<PosSaleOrderProducts>();
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from PosSaleOrderDetails where [OrderId] = @OrderId";
            // A null id is sent as DBNull and matches no rows.
            cmd.Parameters.AddRange(new[] {
                new OleDbParameter("@OrderId", (object)id ?? DBNull.Value)
            });
            // Errors are logged and swallowed, so a caller cannot tell a failed read from an order
            // with no lines. Lines added before the error are kept.
            try
            {
                using (var conn = new OleDbConnection(new DbConn().ConnectionString()))
                using (OleDbCommand command = cmd)
                {
                    command.Connection = conn;
                    if (conn.State != ConnectionState.Open) conn.Open();
                    using (OleDbDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // One product lookup per line, on a separate connection while this
                            // reader stays open.
                            var item = new ProductsM().SelectSingleRecord(Convert.ToInt32(dr["ProdId"]), null, null);

                            // Lines whose product no longer resolves are skipped, so the list can
                            // have fewer entries than the table holds.
                            if (item != null)
                            {
                                // ProductName gets the subcategory in parentheses when
                                // ShowSubCatCon is "Yes" and the subcategory is not empty: "Large"
                                // and "Tea" give "(Large)Tea". TotalPrice multiplies the unrounded
                                // quantity and price, then rounds to two places, so 2.5 times 4.2
                                // gives 10.5. ReturnableProduct is true only for the text "Yes".
                                list.Add(new PosSaleOrderProducts
                                {
                                    ID = dr["id"].ToString(),
                                    OrderId = dr["OrderId"].ToString(),
                                    ProductId = dr["ProdId"].ToString(),
                                    ProductCode = item.Sku,
                                    ProductName = ((item.ShowSubCatCon.Equals("Yes")) ? (item.SubCategoryName != null && item.SubCategoryName.Length > 0) ? "(" + item.SubCategoryName + ")" : "" : "") + item.FullName,
                                    CategoryId = dr["CateId"].ToString(),
                                    CategoryName = item.CategoryName,
                                    Quantity = Math.Round(Convert.ToDouble(dr["Quantity"]), 2),
                                    PricePerUnit = Math.Round(Convert.ToDouble(dr["PricePerUnit"]), 2),
                                    TaxPercentage = Convert.ToDouble(dr["TaxPercentage"]),
                                    isTaxIncludedInPrice = Convert.ToBoolean(dr["isTaxIncludedInPrice"]),
                                    TaxAmount = Convert.ToDouble(dr["TaxAmount"]),
                                    DiscountPercentage = Convert.ToDouble(dr["DiscountPercentage"]),
                                    DiscountAmount = Convert.ToDouble(dr["DiscountAmount"]),
                                    SaleNote = dr["PSNote"].ToString(),
                                    TaxName = item.TaxName,
                                    TaxLabels = item.TaxLabels,
                                    TotalPrice = Math.Round((Convert.ToDouble(dr["Quantity"]) * Convert.ToDouble(dr["PricePerUnit"])), 2),
                                    ReturnableProduct = (item.ReturnableProduct.ToString().Equals("Yes")) ? true : false,
                                    IsSelected = false
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only logged; the method still returns the partial list.
                log.Error(ex);
            }
            return list;
        }

    }
}
