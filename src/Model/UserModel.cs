/*
 * Stores and reads point-of-sale user accounts in an OLE DB database and checks a local Key.lic
 * licence file. User is a plain record carrying account columns, display text and many per-area
 * permission strings. UsersM builds parameterised commands against the dbo_Pos_Users table and the
 * UsersView view. It hands writes to SqlQueries.SqlCommandExec and runs reads on its own
 * short-lived connections from DbConn. Paging takes two steps: AllRecords asks GetOneSelectCommand
 * for a query, which first counts matches through GetTotalNumberOfRecords to size the last page.
 * Activation validates the licence key through two licensing libraries and can delete the key
 * file.
 */
using FoxLearn.License;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Windows;

namespace POS.Model
{
    /// <summary>
    /// Carries one user account between the database and the screens. Each reader in UsersM fills
    /// only the properties its own query needs, so the rest stay null or false.
    /// </summary>
    public class User
    {
        /// <summary>
        /// Holds the database id as text; Update uses it as the row key, while Delete and
        /// SelectSingleRecord take an int id instead.
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// No column backs this; AllRecords and SelectSingleRecord always start it as false.
        /// </summary>
        public Boolean IsSelected { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string EmployeeId { get; set; }
        public string RoleId { get; set; }
        /// <summary>
        /// Written only by Insert; Update never changes it. Delete removes a row only when the
        /// stored value equals '0', so any other stored value keeps that account out of reach of
        /// Delete.
        /// </summary>
        public Boolean isActivationUser { get; set; }
        public string EmployeeName { get; set; }
        public string RoleName { get; set; }
        public UserRolePermissions UP { get; set; }
        public string AllUserPermissions { get; set; }
        /// <summary>
        /// Insert and Update write this value to u_status as given, but the readers replace the
        /// stored code with display text: "1" becomes "Inactive / Disable" and anything else
        /// "Active / Enable". A User read here therefore carries text rather than the stored code.
        /// </summary>
        public string _Status { get; set; }
        /// <summary>
        /// Nothing in UsersM reads or writes these permission strings; GetCurrentUserPermissions
        /// returns the role's permissions as a UserRolePermissions object instead.
        /// </summary>
        public string AllPermissions { get; set; }
        public string AllPermissionsForBrands { get; set; }
        public string AddPermissionForBrand { get; set; }
        public string ViewPermissionForBrand { get; set; }
        public string EditPermissionForBrand { get; set; }
        public string DeletePermissionForBrand { get; set; }
        public string AllPermissionsForCurrencies { get; set; }
        public string AddPermissionForCurrency { get; set; }
        public string ViewPermissionForCurrency { get; set; }
        public string EditPermissionForCurrency { get; set; }
        public string DeletePermissionForCurrency { get; set; }
        public string AllPermissionsForCustomers { get; set; }
        public string AddPermissionForCustomer { get; set; }
        public string ViewPermissionForCustomer { get; set; }
        public string EditPermissionForCustomer { get; set; }
        public string DeletePermissionForCustomer { get; set; }
        public string AllPermissionsForEmployees { get; set; }
        public string AddPermissionForEmployee { get; set; }
        public string ViewPermissionForEmployee { get; set; }
        public string EditPermissionForEmployee { get; set; }
        public string DeletePermissionForEmployee { get; set; }
        public string AllPermissionsForManufacturers { get; set; }
        public string AddPermissionForManufacturer { get; set; }
        public string ViewPermissionForManufacturer { get; set; }
        public string EditPermissionForManufacturer { get; set; }
        public string DeletePermissionForManufacturer { get; set; }
        public string AllPermissionsForOrderType { get; set; }
        public string AddPermissionForOrderType { get; set; }
        public string ViewPermissionForOrderType { get; set; }
        public string EditPermissionForOrderType { get; set; }
        public string DeletePermissionForOrderType { get; set; }
        public string AllPermissionsForPaymentMethod { get; set; }
        public string AddPermissionForPaymentMethod { get; set; }
        public string ViewPermissionForPaymentMethod { get; set; }
        public string EditPermissionForPaymentMethod { get; set; }
        public string DeletePermissionForPaymentMethod { get; set; }
        public string AllPermissionsForPremises { get; set; }
        public string AddPermissionForPremises { get; set; }
        public string ViewPermissionForPremises { get; set; }
        public string EditPermissionForPremises { get; set; }
        public string DeletePermissionForPremises { get; set; }
        public string AllPermissionsForPremisesSettings { get; set; }
        public string UpdatePermissionForPremises { get; set; }
        public string AllPermissionsForProductCategories { get; set; }
        public string AddPermissionForProductCategory { get; set; }
        public string ViewPermissionForProductCategory { get; set; }
        public string EditPermissionForProductCategory { get; set; }
        public string DeletePermissionForProductCategory { get; set; }
        public string AllPermissionsForProducts { get; set; }
        public string AddPermissionForProduct { get; set; }
        public string ViewPermissionForProduct { get; set; }
        public string EditPermissionForProduct { get; set; }
        public string DeletePermissionForProduct { get; set; }
        public string AllPermissionsForPurchaseOrders { get; set; }
        public string AddPermissionForPurchaseOrder { get; set; }
        public string ViewPermissionForPurchaseOrder { get; set; }
        public string EditPermissionForPurchaseOrder { get; set; }
        public string DeletePermissionForPurchaseOrder { get; set; }
        public string AllPermissionsForStocks { get; set; }
        public string ViewPermissionForStock { get; set; }
        public string AllPermissionsForPosScreen { get; set; }
        public string AddPermissionForPosSale { get; set; }
        public string ViewPermissionForPosSale { get; set; }
        public string EditPermissionForPosSale { get; set; }
        public string DeletePermissionForPosSale { get; set; }
        public string ViewPermissionForPosScreen { get; set; }
        public string ProductSearchViaKeywordPermissionForPosScreen { get; set; }
        public string ProductSearchViaSkuPermissionForPosScreen { get; set; }
        public string ProductSearchViaBarcodePermissionForPosScreen { get; set; }
        public string AllPermissionsForReports { get; set; }
        public string AllPermissionsForMonthlyReports { get; set; }
        public string ViewPermissionForMItemWiseSaleReportView { get; set; }
        public string ViewPermissionForMOrderWiseSaleReportView { get; set; }
        public string ViewPermissionForMShiftItemsWiseSaleReportView { get; set; }
        public string ViewPermissionForMShiftOrderWiseSaleReportView { get; set; }
        public string ViewPermissionForMEmployeeItemsWiseSaleReportView { get; set; }
        public string ViewPermissionForMEmployeeOrderWiseSaleReportView { get; set; }
        public string ViewPermissionForMCustomerItemsWiseSaleReportView { get; set; }
        public string ViewPermissionForMCustomerOrderWiseSaleReportView { get; set; }
        public string ViewPermissionForMReturnedItemsWiseSaleReportView { get; set; }
        public string ViewPermissionForMReturnedOrderWiseSaleReportView { get; set; }
        public string ViewPermissionForMDiscountItemsWiseSaleReportView { get; set; }
        public string ViewPermissionForMDiscountOrderWiseSaleReportView { get; set; }
        public string ViewPermissionForMFreeItemsWiseSaleReportView { get; set; }
        public string ViewPermissionForMFreeOrderWiseSaleReportView { get; set; }
        public string AllPermissionsForDailyReports { get; set; }
        public string ViewPermissionForDItemWiseSaleReportView { get; set; }
        public string ViewPermissionForDOrderWiseSaleReportView { get; set; }
        public string ViewPermissionForDShiftItemsWiseSaleReportView { get; set; }
        public string ViewPermissionForDShiftOrderWiseSaleReportView { get; set; }
        public string ViewPermissionForDEmployeeItemsWiseSaleReportView { get; set; }
        public string ViewPermissionForDEmployeeOrderWiseSaleReportView { get; set; }
        public string ViewPermissionForDCustomerItemsWiseSaleReportView { get; set; }
        public string ViewPermissionForDCustomerOrderWiseSaleReportView { get; set; }
        public string ViewPermissionForDReturnedItemsWiseSaleReportView { get; set; }
        public string ViewPermissionForDReturnedOrderWiseSaleReportView { get; set; }
        public string ViewPermissionForDDiscountItemsWiseSaleReportView { get; set; }
        public string ViewPermissionForDDiscountOrderWiseSaleReportView { get; set; }
        public string ViewPermissionForDFreeItemsWiseSaleReportView { get; set; }
        public string ViewPermissionForDFreeOrderWiseSaleReportView { get; set; }
        public string AllPermissionsForShifts { get; set; }
        public string AddPermissionForShift { get; set; }
        public string ViewPermissionForShift { get; set; }
        public string EditPermissionForShift { get; set; }
        public string DeletePermissionForShift { get; set; }
        public string AllPermissionsForTaxes { get; set; }
        public string AddPermissionForTax { get; set; }
        public string ViewPermissionForTax { get; set; }
        public string EditPermissionForTax { get; set; }
        public string DeletePermissionForTax { get; set; }
        public string AllPermissionsForUnits { get; set; }
        public string AddPermissionForUnit { get; set; }
        public string ViewPermissionForUnit { get; set; }
        public string EditPermissionForUnit { get; set; }
        public string DeletePermissionForUnit { get; set; }
        public string AllPermissionsForVendors { get; set; }
        public string AddPermissionForVendor { get; set; }
        public string ViewPermissionForVendor { get; set; }
        public string EditPermissionForVendor { get; set; }
        public string DeletePermissionForVendor { get; set; }
        public string AllPermissionsForUsers { get; set; }
        public string AddPermissionForUser { get; set; }
        public string ViewPermissionForUser { get; set; }
        public string EditPermissionForUser { get; set; }
        public string DeletePermissionForUser { get; set; }
        public string AllPermissionsForVMSS { get; set; }
        public string AddPermissionForVMS { get; set; }
        public string ViewPermissionForVMS { get; set; }
        public string EditPermissionForVMS { get; set; }
        public string DeletePermissionForVMS { get; set; }
        public string AllPermissionsForRHCT { get; set; }
        public string AddPermissionForRHCT { get; set; }
        public string ViewPermissionForRHCT { get; set; }
        public string EditPermissionForRHCT { get; set; }
        public string DeletePermissionForRHCT { get; set; }
        public string AllPermissionsForRFCT { get; set; }
        public string AddPermissionForRFCT { get; set; }
        public string ViewPermissionForRFCT { get; set; }
        public string EditPermissionForRFCT { get; set; }
        public string DeletePermissionForRFCT { get; set; }
        /// <summary>
        /// Inserted and read back as text and included in both search filters; Update leaves their
        /// stored values unchanged.
        /// </summary>
        public string _Date { get; set; }
        public string _Time { get; set; }
        public string _Year { get; set; }
    }
    /// <summary>
    /// Each method builds its own command and, for reads, its own connection, so no state lives
    /// between calls. OLE DB binds parameters by position rather than by name, so every AddRange
    /// list must stay in the order its placeholders appear in the SQL.
    /// </summary>
    public class UsersM
    {
        /// <summary>
        /// The nine parameters follow the column order in VALUES. ID is not sent, so the new row's
        /// id comes from the database. The result is whatever SqlCommandExec reports.
        /// </summary>
        public bool Insert(User u)
        {

            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "INSERT INTO dbo_Pos_Users ([Username], [Userpass], [EmployeeId], [UserRoleId], [isActivationUser], [u_status], [_Date], [_Time], [_Year]) VALUES(@Username, @Password, @EmployeeId, @RoleId, @isActivationUser, @Status, @Date, @Time, @Year)";
            cmd.Parameters.AddRange(new OleDbParameter[]
            {
                new OleDbParameter("@Username", u.Username),
                new OleDbParameter("@Password", u.Password),
                new OleDbParameter("@EmployeeId", u.EmployeeId),
                new OleDbParameter("@RoleId", u.RoleId),
                new OleDbParameter("@isActivationUser", u.isActivationUser),
                new OleDbParameter("@Status",  u._Status),
                new OleDbParameter("@Date", u._Date),
                new OleDbParameter("@Time", u._Time),
                new OleDbParameter("@Year", u._Year),
            });
            SqlQueries SqlQueries = new SqlQueries();
            bool result = SqlQueries.SqlCommandExec(cmd);
            return result;
        }
        public bool Update(User u)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "Update dbo_Pos_Users set Username = @Username, Userpass = @Password, EmployeeId = @EmployeeId, UserRoleId = @RoleId, u_status = @Status where id = @Uid";
            cmd.Parameters.AddRange(new OleDbParameter[]
            {
                new OleDbParameter("@Username", u.Username),
                new OleDbParameter("@Password", u.Password),
                new OleDbParameter("@EmployeeId", u.EmployeeId),
                new OleDbParameter("@RoleId", u.RoleId),
                new OleDbParameter("@Status",  u._Status),
                new OleDbParameter("@Uid", u.ID),
            });
            SqlQueries SqlQueries = new SqlQueries();
            bool result = SqlQueries.SqlCommandExec(cmd);
            return result;
        }
        /// <summary>
        /// True when at least one UsersView row has both this employee id and exactly this
        /// password. Only HasRows is checked and no row is read, so an unknown employee or a wrong
        /// password both return false.
        /// </summary>
        public bool CheckIfCurrentPasswordMatch(string employeeId, string currentPassword)
        {
            bool recordExists = false;

            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from UsersView where UsersView.Userpass = @currentPassword and UsersView.EmployeeId = @id";
            cmd.Parameters.AddRange(new OleDbParameter[]
            {
                new OleDbParameter("@currentPassword", currentPassword),
                new OleDbParameter("@id", employeeId),
            });
            // Each read opens its own connection from DbConn's connection string; the using blocks
            // dispose the reader, the command and the connection on exit, even when a query
            // throws.
            DbConn Database = new DbConn();
            using (OleDbConnection conn = new OleDbConnection(Database.ConnectionString()))
            {
                using (cmd)
                {
                    cmd.Connection = conn;
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    using (OleDbDataReader dataReader = cmd.ExecuteReader())
                    {
                        if (dataReader.HasRows)
                        {
                            recordExists = true;
                        }
                    }
                }
            }
            return recordExists;
        }
        /// <summary>
        /// Matches on EmployeeId, so every account row tied to that employee gets the new password.
        /// Clearing password_ResetCode in the same statement means a code stored by
        /// updateResetPasswordCode no longer matches in VerifyResetPasswordVerificationCode
        /// afterwards.
        /// </summary>
        public bool ChangePassword( string employeeId, string newPassword)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "update dbo_Pos_Users set dbo_Pos_Users.Userpass = @NewPassword, password_ResetCode = '' where dbo_Pos_Users.EmployeeId = @Id";
            cmd.Parameters.AddRange(new OleDbParameter[]{
                new OleDbParameter("@NewPassword", newPassword),
                new OleDbParameter("@Id", employeeId),
            });
            SqlQueries SqlQueries = new SqlQueries();
            bool result = SqlQueries.SqlCommandExec(cmd);
            return result;
        }
        /// <summary>
        /// Removes the row with this id only when its isActivationUser column compares equal to
        /// '0'. For an unknown id or any other flag value, no row is removed. The returned bool is
        /// whatever SqlCommandExec reports.
        /// </summary>
        public bool Delete(int Id)
        {

            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "delete from dbo_Pos_Users where dbo_Pos_Users.id = @uId and dbo_Pos_Users.isActivationUser = '0'";
            cmd.Parameters.AddRange(new OleDbParameter[]{
                new OleDbParameter("@uId", Id),
            });
            SqlQueries SqlQueries = new SqlQueries();
            bool result = SqlQueries.SqlCommandExec(cmd);
            return result;
        }
        /// <summary>
        /// Stores the code on every row for the employee. VerifyResetPasswordVerificationCode later
        /// compares against it and ChangePassword clears it. A later call overwrites an earlier
        /// code, so only the latest one verifies.
        /// </summary>
        public bool updateResetPasswordCode(string employeeId, string code)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "update dbo_Pos_Users set dbo_Pos_Users.password_ResetCode = @code where dbo_Pos_Users.EmployeeId = @Id ";
            cmd.Parameters.AddRange(new OleDbParameter[]{
                new OleDbParameter("@code", code),
                new OleDbParameter("@Id", employeeId),
            });
            SqlQueries SqlQueries = new SqlQueries();
            bool result = SqlQueries.SqlCommandExec(cmd);
            return result;
        }
        /// <summary>
        /// Returns one page of UsersView rows, in ascending id order, with CurrentPage counted from
        /// 1. Each row becomes a User with display names and status text, and IsSelected is set to
        /// false.
        /// </summary>
        public List<User> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            List<User> records = new List<User>();
            DbConn Database = new DbConn();
            using (OleDbConnection conn = new OleDbConnection(Database.ConnectionString()))
            {
                // Building the command already runs the count query on a separate connection, so
                // each page load costs two round trips to the database.
                using (OleDbCommand cmd = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters))
                {
                    cmd.Connection = conn;
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    using (OleDbDataReader dataReader = cmd.ExecuteReader())
                    {
                        while (dataReader.Read())
                        {
                            // The join yields the id column twice, once from bar and once from t,
                            // so the view's own id is read under its alias-qualified name.
                            records.Add(new User
                            {
                                ID = dataReader["t.id"].ToString(),
                                Username = dataReader["Username"].ToString(),
                                Password = dataReader["Userpass"].ToString(),
                                EmployeeName = dataReader["FullName"].ToString(),
                                RoleName = dataReader["UserRoleName"].ToString(),
                                _Status = dataReader["u_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                                _Date = dataReader["_Date"].ToString(),
                                _Time = dataReader["_Time"].ToString(),
                                _Year = dataReader["_Year"].ToString(),
                                IsSelected = false
                            });
                        }
                    }
                }
            }
            return records;
        }
        /// <summary>
        /// Counts all UsersView rows, or, given a search term, the rows where any of six columns
        /// contains it. The term is wrapped in % on both sides, so "ad" matches both "admin" and
        /// "road". Whitespace is not trimmed, so a term made only of spaces still filters.
        /// </summary>
        public double GetTotalNumberOfRecords(string SearchParameters)
        {
            double totalRecords = 0;
            OleDbCommand cmd = new OleDbCommand();
            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                cmd.CommandText = "SELECT COUNT(*) FROM UsersView ";
            }
            else
            {
                // The same pattern is bound six times because each placeholder takes its own
                // positional value; the order must match the placeholders in the SQL.
                cmd.CommandText = " SELECT COUNT(*) FROM UsersView where FullName like @fullName or UserRoleName like @roleName or username like @username or  _Date like @Date or _Time like @Time or _Year like @Year ";
                cmd.Parameters.AddRange(new OleDbParameter[]
                {
                    new OleDbParameter("@fullName", "%"+SearchParameters+"%"),
                    new OleDbParameter("@roleName", "%"+SearchParameters+"%"),
                    new OleDbParameter("@username", "%"+SearchParameters+"%"),
                    new OleDbParameter("@Date", "%"+SearchParameters+"%"),
                    new OleDbParameter("@Time", "%"+SearchParameters+"%"),
                    new OleDbParameter("@Year", "%"+SearchParameters+"%"),
                });
            }
            DbConn Database = new DbConn();
            using (OleDbConnection conn = new OleDbConnection(Database.ConnectionString()))
            {
                using (cmd)
                {
                    cmd.Connection = conn;
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    // The scalar is unboxed as int, then widened to the double return type.
                    totalRecords = (int)cmd.ExecuteScalar();
                }
            }
            return totalRecords;
        }
        /// <summary>
        /// Builds the page with nested TOP queries. The innermost takes the first
        /// CurrentPage*RecordsToLoad ids in ascending order. The middle one reverses them and keeps
        /// the first take. The outer join restores ascending order and brings back full rows. For
        /// example, with 23 matches, page 3 and size 10: the inner TOP 30 yields all 23 ids,
        /// remaining = 23 - 20 = 3, so take is 3 and the page holds the 21st to 23rd ids.
        /// </summary>
        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            OleDbCommand cmd = new OleDbCommand();
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters) - (CurrentPage - 1) * RecordsToLoad;
            // Shrinking take on a short last page matters. With take 10 in the example above, the
            // reversal would return the last 10 ids and repeat seven rows of page 2. When
            // remaining is zero or negative, take stays at RecordsToLoad, so a page past the end
            // returns the last RecordsToLoad ids again.
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;
            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                // The TOP counts are concatenated into the SQL from ints; only the search term
                // travels as parameters.
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " + take + " id FROM ( SELECT TOP " + CurrentPage * RecordsToLoad +
                " id FROM UsersView   ORDER BY id ASC ) AS foo ORDER BY id DESC ) AS bar INNER JOIN UsersView AS t ON bar.id = t.id ORDER BY bar.id;";
            }
            else
            {
                // This filter must stay identical to the one in GetTotalNumberOfRecords. Otherwise
                // take would be sized against a different set of rows than the one being paged.
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " + take + " id FROM ( SELECT TOP " + CurrentPage * RecordsToLoad +
                   " id FROM UsersView where FullName like @Employeename or  UserRoleName like @roleName or  Username like @Username or  _Date like @Date or _Time like @Time or _Year like @Year  ORDER BY id ASC ) AS foo ORDER BY id DESC )  AS bar INNER JOIN UsersView AS t ON bar.id = t.id ORDER BY bar.id;";
                cmd.Parameters.AddRange(new OleDbParameter[]
                {
                    new OleDbParameter("@Employeename", "%"+SearchParameters+"%"),
                    new OleDbParameter("@roleName", "%"+SearchParameters+"%"),
                    new OleDbParameter("@Username", "%"+SearchParameters+"%"),
                    new OleDbParameter("@Date", "%"+SearchParameters+"%"),
                    new OleDbParameter("@Time", "%"+SearchParameters+"%"),
                    new OleDbParameter("@Year", "%"+SearchParameters+"%"),
                });
            }
            return cmd;
        }
        /// <summary>
        /// Returns null when no dbo_Pos_Users row has exactly this username and password. Otherwise
        /// only the first matching row is read, and only ID, EmployeeId and RoleId are filled.
        /// Comparison of the values happens in the database, so its text comparison rules apply.
        /// </summary>
        public User VerifyCredentials(string userName, string passWord)
        {
            User u = null;

            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from dbo_Pos_Users where [username] = @Username and [Userpass] = @Password";
            cmd.Parameters.AddRange(new OleDbParameter[]
            {
                new OleDbParameter("@Username", userName),
                new OleDbParameter("@Password", passWord)
            });
            DbConn Database = new DbConn();
            using (OleDbConnection conn = new OleDbConnection(Database.ConnectionString()))
            {
                using (cmd)
                {
                    cmd.Connection = conn;
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    using (OleDbDataReader dataReader = cmd.ExecuteReader())
                    {
                        if (dataReader.HasRows)
                        {
                            dataReader.Read();
                            u = new User
                            {
                                ID = dataReader["id"].ToString(),
                                EmployeeId = dataReader["EmployeeId"].ToString(),
                                RoleId = dataReader["UserRoleId"].ToString(),
                            };
                        }
                    }
                }
            }
            return u;
        }
        /// <summary>
        /// Returns a User with only ID and EmployeeId when UsersView has a row for this employee
        /// whose stored reset code equals code, otherwise null.
        /// </summary>
        public User VerifyResetPasswordVerificationCode(string employeeId, string code)
        {
            User u = null;

            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from UsersView where [EmployeeId] = @EmployeeId and password_ResetCode = @Code";
            cmd.Parameters.AddRange(new OleDbParameter[]
            {
                new OleDbParameter("@EmployeeId", employeeId),
                new OleDbParameter("@Code", code),
            });
            DbConn Database = new DbConn();
            using (OleDbConnection conn = new OleDbConnection(Database.ConnectionString()))
            {
                using (cmd)
                {
                    cmd.Connection = conn;
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    using (OleDbDataReader dataReader = cmd.ExecuteReader())
                    {
                        if (dataReader.HasRows)
                        {
                            dataReader.Read();
                            u = new User
                            {
                                ID = dataReader["id"].ToString(),
                                EmployeeId = dataReader["EmployeeId"].ToString(),
                            };
                        }
                    }
                }
            }
            return u;
        }
        /// <summary>
        /// Reads from the table rather than UsersView, so EmployeeName and RoleName stay null while
        /// EmployeeId and RoleId are filled. Returns null when no row has this id.
        /// </summary>
        public User SelectSingleRecord(int id)
        {
            User u = null;
            OleDbCommand cmd = new OleDbCommand();

            cmd.CommandText = "select * from dbo_Pos_Users where [id] = @id";
            cmd.Parameters.AddRange(new OleDbParameter[]{
                new OleDbParameter("@id", id),
            });
            DbConn Database = new DbConn();
            using (OleDbConnection conn = new OleDbConnection(Database.ConnectionString()))
            {
                using (cmd)
                {
                    cmd.Connection = conn;
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    using (OleDbDataReader dataReader = cmd.ExecuteReader())
                    {
                        if (dataReader.HasRows)
                        {
                            dataReader.Read();
                            u = new User
                            {
                                ID = dataReader["id"].ToString(),
                                Username = dataReader["Username"].ToString(),
                                Password = dataReader["Userpass"].ToString(),
                                EmployeeId = dataReader["EmployeeId"].ToString(),
                                RoleId = dataReader["UserRoleId"].ToString(),
                                _Status = dataReader["u_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                                _Date = dataReader["_Date"].ToString(),
                                _Time = dataReader["_Time"].ToString(),
                                _Year = dataReader["_Year"].ToString(),
                                IsSelected = false
                            };
                        }
                    }
                }
            }
            return u;
        }
        /// <summary>
        /// Looks up the role stored in the application-wide RoleId property and parses its
        /// AllUserPermissions text through UserRolesM.ConvertJSONToObject. RoleId must be placed in
        /// Application.Current.Properties before this call, because Convert.ToInt32 turns a missing
        /// entry into 0. Whenever the role lookup returns null, an empty UserRolePermissions is
        /// returned instead.
        /// </summary>
        public UserRolePermissions GetCurrentUserPermissions()
        {
            UserRolesM urm = new UserRolesM();

            int roleId = Convert.ToInt32(Application.Current.Properties["RoleId"]);

            UserRole ur = urm.SelectSingleRecord(roleId);

            UserRolePermissions currentUserGP;

            if (ur != null)
            {
                currentUserGP = urm.ConvertJSONToObject(ur.AllUserPermissions);
            }
            else
            {
                currentUserGP = new UserRolePermissions();
            }
            return currentUserGP;
        }
    }
    /// <summary>
    /// Both checks read Key.lic from the process's current working directory rather than the
    /// executable's folder, so the result depends on where the program was started.
    /// deleteActivationFile removes that same file.
    /// </summary>
    public class Activation
    {
        /// <summary>
        /// One static logger for the class, named after Activation through reflection; only
        /// deleteActivationFile writes to it.
        /// </summary>
        private static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Returns true only when the key loaded from Key.lic passes ValidKey for this machine's
        /// id, disassembles, is of type Trial and expires at least one day after today. Every other
        /// outcome, including a valid key of any other type, returns false.
        /// </summary>
        public bool checkActivation()
        {
            bool result = false;
            KeyManager km = new KeyManager(ComputerInfo.GetComputerId());
            LicenseInfo lic = new LicenseInfo();
            km.LoadSuretyFile(String.Format(@"{0}\" + @"Key.lic", Directory.GetCurrentDirectory()), ref lic);
            string licenseKey = lic.ProductKey;
            if (km.ValidKey(ref licenseKey))
            {
                KeyValuesClass kvc = new KeyValuesClass();
                if (km.DisassembleKey(licenseKey, ref kvc))
                {
                    if (kvc.Type == LicenseType.Trial)
                    {
                        // Subtracting today's date gives whole days left: an expiration equal to
                        // today gives 0 and fails, while tomorrow gives 1 and passes.
                        if ((kvc.Expiration - DateTime.Now.Date).Days > 0)
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            else
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// Uses the POS.Licensing library, keyed by the hex form of the machine id, to turn the key
        /// in Key.lic into a byte array. It then reads fields from that array in a fixed order:
        /// five single bytes, a four-byte expiry value, then two more single bytes.
        /// </summary>
        public bool checkCloudActivation()
        {
            bool result = false;
            POS.Licensing.KeyManager km2 = new POS.Licensing.KeyManager(POS.Licensing.ComputerInfo.GetHexString(POS.Licensing.ComputerInfo.GetComputerId()));
            POS.Licensing.LicenseInfo lic2 = new POS.Licensing.LicenseInfo();
            km2.LoadSuretyFile(String.Format(@"{0}\" + @"Key.lic", Directory.GetCurrentDirectory()), ref lic2);
            string licenseKey = lic2.ProductKey;
            byte[] _ProductKeyDigit = km2.ValidKey(ref licenseKey);
            // Each one-byte field is read into a two-byte buffer whose second byte stays zero, so
            // BitConverter.ToInt16 returns that byte's value on a little-endian machine. If the
            // key array is shorter than the reads need, the unread buffers stay zero.
            byte[] _ProductIdentifier = new byte[2];
            byte[] _ProductVersionMajor = new byte[2];
            byte[] _ProductVersionMinor = new byte[2];
            byte[] _ProductBuild = new byte[2];
            byte[] _Flags = new byte[2];
            byte[] _dwLicenseExpirationWeakKey = new byte[4];
            byte[] _wCRC16 = new byte[2];
            byte[] _Reserved = new byte[2];
            // The order of these Read calls defines the layout; reordering them would assign bytes
            // to the wrong fields.
            using (var localMemoryStream = new MemoryStream(_ProductKeyDigit))
            {
                localMemoryStream.Read(_ProductIdentifier, 0, 1);
                localMemoryStream.Read(_ProductVersionMajor, 0, 1);
                localMemoryStream.Read(_ProductVersionMinor, 0, 1);
                localMemoryStream.Read(_ProductBuild, 0, 1);
                localMemoryStream.Read(_Flags, 0, 1);
                localMemoryStream.Read(_dwLicenseExpirationWeakKey, 0, 4);
                localMemoryStream.Read(_wCRC16, 0, 1);
                localMemoryStream.Read(_Reserved, 0, 1);
            }

            var ProductIdentifier = BitConverter.ToInt16(_ProductIdentifier, 0);
            var ProductVersionMajor = BitConverter.ToInt16(_ProductVersionMajor, 0);
            var ProductVersionMinor = BitConverter.ToInt16(_ProductVersionMinor, 0);
            var Flags = BitConverter.ToInt16(_Flags, 0);
            var Reserved = BitConverter.ToInt16(_Reserved, 0);

            // The identifier, version, flag and reserved values are compared with fixed constants.
            // Any mismatch leaves result false without the expiry being examined.
            var IsProperProductKey = true;
            if (ProductIdentifier != 4)
                IsProperProductKey = false;
            if (ProductVersionMajor != 2)
                IsProperProductKey = false;
            if (ProductVersionMinor != 2)
                IsProperProductKey = false;
            if (ProductVersionMinor != 2)
                IsProperProductKey = false;
            if (Flags != 0)
                IsProperProductKey = false;
            if (Reserved != 1)
                IsProperProductKey = false;

            if (IsProperProductKey)
            {
                // The four expiry bytes are read as an unsigned integer, written in decimal and
                // left-padded to eight digits. They are then split as day (digits 0-1), month
                // (2-3) and year (4-7). For example, 1072031 becomes "01072031", giving 1 July
                // 2031. A day or month out of range makes the DateTime constructor throw
                // ArgumentOutOfRangeException, which this method does not catch.
                var KeyHex = BitConverter.ToUInt32(_dwLicenseExpirationWeakKey, 0).ToString().PadLeft(8, '0');
                DateTime expiryDate = new DateTime(Convert.ToInt16(KeyHex.Substring(4, 4)), Convert.ToInt16(KeyHex.Substring(2, 2)), Convert.ToInt16(KeyHex.Substring(0, 2)));

                // Same whole-day rule as checkActivation: an expiry of today fails, while tomorrow
                // passes.
                if ((expiryDate - DateTime.Now.Date).Days > 0)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// Removes Key.lic from the current working directory and logs the outcome at Info level,
        /// including when the file is absent. Only IOException is caught; other exceptions from
        /// File.Delete, such as UnauthorizedAccessException, reach the caller.
        /// </summary>
        public void deleteActivationFile()
        {
            try
            {
                if (File.Exists(Path.Combine(Directory.GetCurrentDirectory(), "Key.lic")))
                {
                    File.Delete(Path.Combine(Directory.GetCurrentDirectory(), "Key.lic"));
                    log.Info("Expired License file deleted successfully.");
                }
                else
                {
                    log.Info("License file delete request failed, License file not found.");
                }
            }
            catch (IOException e)
            {
                log.Info("Delete expired license file : " + e.Message);
            }
        }
    }
}
