/*
 * Stores contacts in dbo_Pos_Employees and reads them back through ContactsView, over OleDb. It
 * covers create, update, delete, paged search, counts and single-record lookups. Insert, Update
 * and Delete build a parameterized command with no connection and return whatever bool
 * SqlQueries.SqlCommandExec gives back. Each read method opens its own connection from DbConn,
 * disposes it when done, and maps rows into Contact objects. A c_Status of "1" becomes an inactive
 * label, and the profile image is loaded with a default pack URI as fallback. Paging is two steps:
 * AllContacts asks GetOneSelectCommand for the page query, which first runs
 * GetTotalNumberOfContacts with the same search and type to size a short last page.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace POS.Model
{
    /// <summary>
    /// Has no fields, so calls share no state; every method creates its own command, and every read
    /// creates its own connection.
    /// </summary>
    public class ContactsM
    {
        /// <summary>
        /// Adds one row with every column supplied by the caller, including isActivationContact,
        /// which Delete later checks before removing a row.
        /// </summary>
        public bool Insert(string premisesId, string salutation, string firstName, string middleName, string lastName, string designation, string contactNum, string optlContactNum, string tinNtn, string emailAddr, string cnicNicn, string contactType, string address, string Image, string Status, bool isActivationContact, string Date, string Time, string Year)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "INSERT INTO dbo_Pos_Employees ([premises_id], [c_salutation], [First_name], [Middle_name], [Last_name], [Designation], [cntct_num], [optnl_cntct_num], [tin_ntn], [email_addr], [cnic_nicn], [contact_type], [address], [c_Image], [c_Status], [isActivationContact], [Date], [Time], [Year]) " +
                "VALUES(@PremisesId, @salutation, @firstName, @middleName, @lastName, @designation, @contactNum, @optlContactNum, @tinNtn, @emailAddr, @cnicNicn, @contactType, @address, @Image, @Status, @isActivationContact, @Date, @Time, @Year)";
            // OleDb binds parameters by position, not by name, so this array must stay in the same
            // order as the VALUES list above; reordering one side only silently stores values in
            // the wrong columns.
            cmd.Parameters.AddRange(new OleDbParameter[] {
                new OleDbParameter ("@PremisesId", premisesId),
                new OleDbParameter ("@salutation", salutation),
                new OleDbParameter ("@firstName", firstName),
                new OleDbParameter ("@middleName", middleName),
                new OleDbParameter ("@lastName", lastName),
                new OleDbParameter ("@designation", designation),
                new OleDbParameter ("@contactNum", contactNum),
                new OleDbParameter ("@optlContactNum", optlContactNum),
                new OleDbParameter ("@tinNtn", tinNtn),
                new OleDbParameter ("@emailAddr", emailAddr),
                new OleDbParameter ("@cnicNicn", cnicNicn),
                new OleDbParameter ("@contactType", contactType),
                new OleDbParameter ("@address", address),
                new OleDbParameter ("@Image", Image),
                new OleDbParameter ("@Status", Status),
                new OleDbParameter ("@isActivationContact", isActivationContact),
                new OleDbParameter ("@Date", Date),
                new OleDbParameter ("@Time", Time),
                new OleDbParameter ("@Year", Year)
            });
            SqlQueries sqlQueries = new SqlQueries();
            return sqlQueries.SqlCommandExec(cmd);
        }
        /// <summary>
        /// Changes every stored column except contact_type, isActivationContact, Date, Time and
        /// Year. contactType is used only in the WHERE clause, so the row is touched only when both
        /// its id and its type match.
        /// </summary>
        public bool Update(int Id, string premisesId, string salutation, string firstName, string middleName, string lastName, string designation, string contactNum, string optlContactNum, string tinNtn, string emailAddr, string cnicNicn, string contactType, string address, string Image, string Status)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "UPDATE dbo_Pos_Employees " +
                "SET dbo_Pos_Employees.premises_id = @PremisesId," +
                "dbo_Pos_Employees.c_salutation = @salutation, " +
                "dbo_Pos_Employees.First_name = @firstName, " +
                "dbo_Pos_Employees.Middle_name = @middleName, " +
                "dbo_Pos_Employees.Last_name = @lastName, " +
                "dbo_Pos_Employees.Designation = @designation, " +
                "dbo_Pos_Employees.cntct_num = @contactNum, " +
                "dbo_Pos_Employees.optnl_cntct_num = @optlContactNum, " +
                "dbo_Pos_Employees.tin_ntn = @tinNtn, " +
                "dbo_Pos_Employees.email_addr = @emailAddr, " +
                "dbo_Pos_Employees.cnic_nicn = @cnicNicn, " +
                "dbo_Pos_Employees.address = @address, " +
                "dbo_Pos_Employees.c_Image = @Image, " +
                "dbo_Pos_Employees.c_Status = @Status "+
                "where dbo_Pos_Employees.contact_id = @ContactId and dbo_Pos_Employees.contact_type = @contactType";
            // The positional order here is the fourteen SET values, then @ContactId, then
            // @contactType, matching the order in which the placeholders appear in the SQL text.
            cmd.Parameters.AddRange(new OleDbParameter[]{
                    new OleDbParameter("@PremisesId", premisesId),
                    new OleDbParameter("@salutation", salutation),
                    new OleDbParameter("@firstName", firstName),
                    new OleDbParameter("@middleName", middleName),
                    new OleDbParameter("@lastName",lastName),
                    new OleDbParameter("@designation", designation),
                    new OleDbParameter("@contactNum", contactNum),
                    new OleDbParameter("@optlContactNum", optlContactNum),
                    new OleDbParameter("@tinNtn", tinNtn),
                    new OleDbParameter("@emailAddr", emailAddr),
                    new OleDbParameter("@cnicNicn", cnicNicn),
                    new OleDbParameter("@address", address),
                    new OleDbParameter("@Image", Image),
                    new OleDbParameter("@Status", Status),
                    new OleDbParameter("@ContactId", Id),
                    new OleDbParameter("@contactType", contactType),
                });
            SqlQueries sqlQueries = new SqlQueries();
            return sqlQueries.SqlCommandExec(cmd);
        }
        /// <summary>
        /// The extra isActivationContact = '0' condition means a row whose flag is set is kept even
        /// when its id matches.
        /// </summary>
        public bool Delete(int Id)
        {
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "delete from dbo_Pos_Employees where dbo_Pos_Employees.contact_id = @ContactId and dbo_Pos_Employees.isActivationContact = '0' ";
            cmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@ContactId", Id) });
            SqlQueries sqlQueries = new SqlQueries();
            return sqlQueries.SqlCommandExec(cmd);
        }
        /// <summary>
        /// Returns one page of contacts of a single type, optionally filtered by a search text.
        /// CurrentPage is 1-based, as in the paging query. ContactType and _Image are not filled
        /// here, unlike SelectSingleContact. FullName joins the three name parts with single
        /// spaces, so an empty middle name leaves two spaces between first and last name.
        /// </summary>
        public List<Contact> AllContacts(int CurrentPage, int RecordsToLoad, string SearchParameters, string ContactsType)
        {
            List<Contact> records = new List<Contact>();
            // A new connection is made for every call and closed when this using block ends;
            // nothing is pooled or kept by the class.
            using (OleDbConnection conndb = new OleDbConnection(new DbConn().ConnectionString()))
            {
                // Building the command already runs a separate count query on its own connection,
                // before this connection is opened.
                using (OleDbCommand cmd = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters, ContactsType))
                {
                    cmd.Connection = conndb;

                    // The connection was just created and is still closed, so this always opens
                    // it.
                    if (conndb.State != ConnectionState.Open)
                    {
                        conndb.Open();
                    }
                    using (OleDbDataReader sqlReader = cmd.ExecuteReader())
                    {
                        while (sqlReader.Read())
                        {
                            // The id is read as t.contact_id because SELECT * over the join
                            // returns a contact_id from both the paging subquery bar and the view
                            // t; the other columns come only from t.
                            records.Add(new Contact()
                            {
                                ID = sqlReader["t.contact_id"].ToString(),


                                PremisesId = sqlReader["premises_id"].ToString(),
                                PremisesName = sqlReader["pm_name"].ToString(),
                                Salutation = sqlReader["c_salutation"].ToString(),
                                FirstName = sqlReader["First_name"].ToString(),
                                MiddleName = sqlReader["Middle_name"].ToString(),
                                LastName = sqlReader["Last_name"].ToString(),
                                FullName = sqlReader["First_name"].ToString() + " " + sqlReader["Middle_name"].ToString() + " " + sqlReader["Last_name"].ToString(),
                                Designation = sqlReader["Designation"].ToString(),
                                ContactNum = sqlReader["cntct_num"].ToString(),
                                OptlContactNum = sqlReader["optnl_cntct_num"].ToString(),
                                TinNtn = sqlReader["tin_ntn"].ToString(),
                                EmailAddr = sqlReader["email_addr"].ToString(),
                                CnicNicn = sqlReader["cnic_nicn"].ToString(),
                                Address = sqlReader["address"].ToString(),
                                PImage = new CommonUE().GetProfileImage(sqlReader["C_Image"].ToString(), "pack://application:,,,/assets/_imgs/system_user.png"),
                                _Status = (sqlReader["C_Status"].ToString().Equals("1")) ? "Inactive / Disable" : "Active / Enable",
                                _Date = sqlReader["Date"].ToString(),
                                _Time = sqlReader["Time"].ToString(),
                                _Year = sqlReader["Year"].ToString(),
                                IsSelected = false
                            });
                        }
                    }
                }
            }
            return records;
        }
        /// <summary>
        /// Builds a paging query from nested TOP clauses. The inner query takes the first
        /// CurrentPage*RecordsToLoad ids in ascending order. The middle query keeps the last
        /// RecordsToLoad of those (only the remaining ones on a short last page) by reversing the
        /// order. The outer join fetches the full rows and
        /// puts them back in ascending order. Example: page 3 with 10 per page takes the first 30
        /// ids, keeps positions 21 to 30, and returns them ascending. Page 1 is simply the first
        /// RecordsToLoad ids.
        /// </summary>
        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters, string ContactsType)
        {
            OleDbCommand cmd = new OleDbCommand();
            // remaining is how many matching rows exist from the start of this page onward, and
            // take shrinks the middle TOP to that count on a short last page. Example: 25 matches,
            // page 3, 10 per page gives remaining = 25 - 20 = 5 and take = 5. The inner TOP 30
            // yields 25 ids and the middle TOP 5 keeps ids ranked 21 to 25. With TOP 10 there,
            // ranks 16 to 20 of page 2 would be shown again.
            int remaining = (int)GetTotalNumberOfContacts(SearchParameters, ContactsType) - (CurrentPage - 1) * RecordsToLoad;
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;
            // IsNullOrEmpty already covers the Equals("") test, so a null search text also takes
            // the unfiltered branch.
            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                // Only the two computed integers are put into the SQL text; the contact type goes
                // in as a parameter. This WHERE clause must match the one in
                // GetTotalNumberOfContacts, or take will be worked out from a different row count
                // than this query sees.
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " + (take.ToString()) + " contact_id " +
                   "FROM ( SELECT TOP " + ((CurrentPage * RecordsToLoad).ToString()) + " contact_id " +
                               "FROM ContactsView  where contact_type = @contactType ORDER BY contact_id ASC ) AS foo ORDER BY contact_id DESC ) AS bar " +
                   "INNER JOIN ContactsView AS t ON bar.contact_id = t.contact_id ORDER BY bar.contact_id;";
                // A null contact type is bound as an empty string so the parameter always has a
                // value.
                cmd.Parameters.AddRange(new OleDbParameter[]
                 {
                       new OleDbParameter("@contactType", ContactsType ?? "")
                 });
            }
            else
            {
                // The same %text% pattern is tested against fifteen columns joined by OR, and the
                // whole group is then ANDed with the contact type. Any match in any one column
                // includes the row.
                cmd.CommandText = "SELECT * FROM ( SELECT TOP " + (take.ToString()) + " contact_id " +
                    "FROM ( SELECT TOP " + ((CurrentPage * RecordsToLoad).ToString()) + " contact_id FROM ContactsView where (pm_name like @premisesName " +
                   "or c_salutation like @salutation or First_name like @firstName or Middle_name like @middleName or " +
                   " Last_name like @lastName or Designation like @designation or cntct_num like @contactNum or optnl_cntct_num like @optlContactNum " +
                   "or tin_ntn like @tinNtn or " +
                   " email_addr like @emailAddr or cnic_nicn like @cnicNicn or address like @address or " +
                   " Date like @Date or Time like @Time or Year like @Year) and contact_type = @contactType ORDER BY contact_id ASC ) AS foo ORDER BY contact_id DESC )  AS bar " +
                   "INNER JOIN ContactsView AS t ON bar.contact_id = t.contact_id ORDER BY bar.contact_id;";
                // Bound by position: the fifteen LIKE values in the order their columns appear in
                // the WHERE clause, then @contactType last, because the type test comes after the
                // OR group.
                cmd.Parameters.AddRange(new OleDbParameter[]
                 {
                       new OleDbParameter("@premisesName", "%" + SearchParameters + "%"),
                       new OleDbParameter("@salutation", "%" + SearchParameters + "%"),
                       new OleDbParameter("@firstName", "%" + SearchParameters + "%"),
                       new OleDbParameter("@middleName", "%" + SearchParameters + "%"),
                       new OleDbParameter("@lastName", "%" + SearchParameters + "%"),
                       new OleDbParameter("@designation", "%" + SearchParameters + "%"),
                       new OleDbParameter("@contactNum", "%" + SearchParameters + "%"),
                       new OleDbParameter("@optlContactNum", "%" + SearchParameters + "%"),
                       new OleDbParameter("@tinNtn", "%" + SearchParameters + "%"),
                       new OleDbParameter("@emailAddr", "%" + SearchParameters + "%"),
                       new OleDbParameter("@cnicNicn", "%" + SearchParameters + "%"),
                       new OleDbParameter("@address", "%" + SearchParameters + "%"),
                       new OleDbParameter("@Date", "%" + SearchParameters + "%"),
                       new OleDbParameter("@Time", "%" + SearchParameters + "%"),
                       new OleDbParameter("@Year", "%" + SearchParameters + "%"),
                       new OleDbParameter("@contactType", ContactsType ?? "")
                 });

            }
            // The command is returned without a connection; the caller sets one and disposes the
            // command.
            return cmd;
        }
        /// <summary>
        /// Counts contacts of one type that match the search text, using the same two filters as
        /// GetOneSelectCommand. It returns a double, although the database count is an integer.
        /// </summary>
        public double GetTotalNumberOfContacts(string SearchParameters, string ContactsType)
        {
            double Count = 0.0;
            OleDbCommand cmd = new OleDbCommand();

            if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                cmd.CommandText = "SELECT COUNT(*) FROM ContactsView where contact_type = @contactType";
                cmd.Parameters.AddRange(new OleDbParameter[]
                 {
                       new OleDbParameter("@contactType", ContactsType ?? "")
                 });
            }
            else
            {
                cmd.CommandText = " SELECT COUNT(*) FROM ContactsView where (pm_name like @premisesName " +
                   "or c_salutation like @salutation or First_name like @firstName or Middle_name like @middleName or " +
                   " Last_name like @lastName or Designation like @designation or cntct_num like @contactNum or optnl_cntct_num like @optlContactNum " +
                   "or tin_ntn like @tinNtn or " +
                   " email_addr like @emailAddr or cnic_nicn like @cnicNicn or address like @address or " +
                   " Date like @Date or Time like @Time or Year like @Year) and contact_type = @contactType";
                cmd.Parameters.AddRange(new OleDbParameter[]
                 {
                       new OleDbParameter("@premisesName", "%" + SearchParameters + "%"),
                       new OleDbParameter("@salutation", "%" + SearchParameters + "%"),
                       new OleDbParameter("@firstName", "%" + SearchParameters + "%"),
                       new OleDbParameter("@middleName", "%" + SearchParameters + "%"),
                       new OleDbParameter("@lastName", "%" + SearchParameters + "%"),
                       new OleDbParameter("@designation", "%" + SearchParameters + "%"),
                       new OleDbParameter("@contactNum", "%" + SearchParameters + "%"),
                       new OleDbParameter("@optlContactNum", "%" + SearchParameters + "%"),
                       new OleDbParameter("@tinNtn", "%" + SearchParameters + "%"),
                       new OleDbParameter("@emailAddr", "%" + SearchParameters + "%"),
                       new OleDbParameter("@cnicNicn", "%" + SearchParameters + "%"),
                       new OleDbParameter("@address", "%" + SearchParameters + "%"),
                       new OleDbParameter("@Date", "%" + SearchParameters + "%"),
                       new OleDbParameter("@Time", "%" + SearchParameters + "%"),
                       new OleDbParameter("@Year", "%" + SearchParameters + "%"),
                       new OleDbParameter("@contactType", ContactsType ?? "")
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

                    // The unboxing cast only works if the provider returns COUNT(*) as a 32-bit
                    // integer; any other boxed type throws InvalidCastException. The int is then
                    // widened to double.
                    Count = (int)sqlcmd.ExecuteScalar();

                }
            }
            return Count;
        }
        /// <summary>
        /// Counts contacts of every type linked to one premises id. A null id is bound as an empty
        /// string.
        /// </summary>
        public double GetTotalNumberOfContactsByPremises(string PremiseId)
        {
            double Count = 0.0;
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "SELECT COUNT(*) FROM ContactsView where premises_id = @PremisesId";
            cmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@PremisesId", PremiseId ?? "") });
            using (OleDbConnection conndb = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand sqlcmd = cmd)
                {
                    sqlcmd.Connection = conndb;
                    if (conndb.State != ConnectionState.Open)
                    {
                        conndb.Open();
                    }
                    // The same 32-bit integer unboxing applies as in GetTotalNumberOfContacts.
                    Count = (int)sqlcmd.ExecuteScalar();
                }
            }
            return Count;
        }
        /// <summary>
        /// Returns the contact with this id, or null when no row matches. Unlike the paged list, it
        /// also fills ContactType and _Image, the stored image value as text, alongside the loaded
        /// PImage.
        /// </summary>
        public Contact SelectSingleContact(int id)
        {
            Contact contact = null;
            OleDbCommand cmd = new OleDbCommand();
            // The int id is appended as its decimal text rather than bound as a parameter.
            cmd.CommandText = "select * from ContactsView where [contact_id] = " + id;
            using (OleDbConnection conndb = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand sqlcmd = cmd)
                {
                    sqlcmd.Connection = conndb;
                    if (conndb.State != ConnectionState.Open)
                    {
                        conndb.Open();
                    }
                    using (OleDbDataReader reader = sqlcmd.ExecuteReader())
                    {
                        // When the reader has no rows the method returns null, so callers must
                        // check before use; if several rows matched, only the first is read.
                        if (reader.HasRows)
                        {
                            reader.Read();
                            contact = new Contact()
                            {
                                ID = reader["contact_id"].ToString(),
                                PremisesId = reader["premises_id"].ToString(),
                                PremisesName = reader["pm_name"].ToString(),
                                Salutation = reader["c_salutation"].ToString(),
                                FirstName = reader["First_name"].ToString(),
                                MiddleName = reader["Middle_name"].ToString(),
                                LastName = reader["Last_name"].ToString(),
                                FullName = reader["First_name"].ToString() + " " + reader["Middle_name"].ToString() + " " + reader["Last_name"].ToString(),
                                Designation = reader["Designation"].ToString(),
                                ContactNum = reader["cntct_num"].ToString(),
                                OptlContactNum = reader["optnl_cntct_num"].ToString(),
                                TinNtn = reader["tin_ntn"].ToString(),
                                EmailAddr = reader["email_addr"].ToString(),
                                CnicNicn = reader["cnic_nicn"].ToString(),
                                Address = reader["address"].ToString(),
                                ContactType = reader["contact_type"].ToString(),
                                PImage = new CommonUE().GetProfileImage(reader["c_Image"].ToString(), "pack://application:,,,/assets/_imgs/system_user.png"),
                                _Image = reader["c_Image"].ToString(),
                                _Status = (reader["c_Status"].ToString().Equals("1")) ? "Inactive / Disable" : "Active / Enable",
                                _Date = reader["Date"].ToString(),
                                _Time = reader["Time"].ToString(),
                                _Year = reader["Year"].ToString(),
                                IsSelected = false
                            };

                        }
                    }
                }
            }
            return contact;
        }
        /// <summary>
        /// Looks up a contact by exact e-mail address, limited to the 'Employee' contact type. It
        /// returns null when nothing matches, and only the first row when several share the
        /// address. A null address is bound as an empty string.
        /// </summary>
        public Contact SelectSingleContactByEmail(string emailId)
        {
            Contact contact = null;
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from ContactsView where [email_addr] = @emailAddr and contact_type = 'Employee'";
            cmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@emailAddr", emailId ?? "") });
            using (OleDbConnection conndb = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand sqlcmd = cmd)
                {
                    sqlcmd.Connection = conndb;
                    if (conndb.State != ConnectionState.Open)
                    {
                        conndb.Open();
                    }
                    using (OleDbDataReader reader = sqlcmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            reader.Read();
                            contact = new Contact()
                            {
                                ID = reader["contact_id"].ToString(),
                                PremisesId = reader["premises_id"].ToString(),
                                PremisesName = reader["pm_name"].ToString(),
                                Salutation = reader["c_salutation"].ToString(),
                                FirstName = reader["First_name"].ToString(),
                                MiddleName = reader["Middle_name"].ToString(),
                                LastName = reader["Last_name"].ToString(),
                                FullName = reader["First_name"].ToString() + " " + reader["Middle_name"].ToString() + " " + reader["Last_name"].ToString(),
                                Designation = reader["Designation"].ToString(),
                                ContactNum = reader["cntct_num"].ToString(),
                                OptlContactNum = reader["optnl_cntct_num"].ToString(),
                                TinNtn = reader["tin_ntn"].ToString(),
                                EmailAddr = reader["email_addr"].ToString(),
                                CnicNicn = reader["cnic_nicn"].ToString(),
                                Address = reader["address"].ToString(),
                                ContactType = reader["contact_type"].ToString(),
                                PImage = new CommonUE().GetProfileImage(reader["c_Image"].ToString(), "pack://application:,,,/assets/_imgs/system_user.png"),
                                _Image = reader["c_Image"].ToString(),
                                _Status = (reader["c_Status"].ToString().Equals("1")) ? "Inactive / Disable" : "Active / Enable",
                                _Date = reader["Date"].ToString(),
                                _Time = reader["Time"].ToString(),
                                _Year = reader["Year"].ToString(),
                                IsSelected = false
                            };

                        }
                    }
                }
            }
            return contact;
        }
        /// <summary>
        /// Runs the same query as SelectSingleContact but sets only PImage. All other Contact
        /// properties keep their defaults, and null is returned when the id is not found.
        /// </summary>
        public Contact SelectSingleContactImg(int id)
        {
            Contact contact = null;
            OleDbCommand cmd = new OleDbCommand();
            cmd.CommandText = "select * from ContactsView where [contact_id] = " + id;
            using (OleDbConnection conndb = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand sqlcmd = cmd)
                {
                    sqlcmd.Connection = conndb;
                    if (conndb.State != ConnectionState.Open)
                    {
                        conndb.Open();
                    }
                    using (OleDbDataReader reader = sqlcmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            reader.Read();
                            contact = new Contact()
                            {
                                PImage = new CommonUE().GetProfileImage(reader["c_Image"].ToString(), "pack://application:,,,/assets/_imgs/system_user.png"),
                            };

                        }
                    }
                }
            }
            return contact;
        }
    }
}
