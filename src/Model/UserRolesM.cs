/*
 * Reads and writes rows of the UserRoles table through OleDb, mapping each row to a UserRole.
 * Insert, Update and Delete build parameterized commands and return the bool result of
 * SqlQueries.SqlCommandExec. The reads open their own connection from DbConn, which the using
 * blocks close. For paging, GetOneSelectCommand first calls GetTotalNumberOfRecords with the same
 * search text to size the last page. AllRecords then runs that page query and parses each row's
 * userPermissions JSON through ConvertJSONToObject.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Web.Script.Serialization;

namespace POS.Model
{
    public class UserRolesM
    {

        /// <summary>
        /// OleDb binds parameters by position, not by name, so the order in AddRange must match the
        /// order of the placeholders in VALUES. AllUserPermissions is stored as the role's JSON
        /// text.
        /// </summary>
        public bool Insert(UserRole u)
        {
            OleDbCommand command = new OleDbCommand();
            command.CommandText = @"INSERT INTO UserRoles ([roleName], [userPermissions], [ur_status], [_Date], [_Time], [_Year]) VALUES(@UserRoleName, @AllPermissions, @Status, @Date, @Time, @Year)";
            command.Parameters.AddRange(new OleDbParameter[]
            {
                new OleDbParameter("@UserRoleName", u.UserRoleName),
                new OleDbParameter("@AllPermissions", u.AllUserPermissions),
                new OleDbParameter("@Status", u._Status),
                new OleDbParameter("@Date", u._Date),
                new OleDbParameter("@Time", u._Time),
                new OleDbParameter("@Year", u._Year),
            });

            return new SqlQueries().SqlCommandExec(command);
        }

        public bool Update(UserRole u)
        {
            OleDbCommand command = new OleDbCommand();
            command.CommandText = "Update UserRoles set roleName = @UserRoleName, userPermissions = @AllPermissions, ur_status = @Status where ur_id = @Rid";
            command.Parameters.AddRange(new OleDbParameter[]
            {
                new OleDbParameter("@UserRoleName",u.UserRoleName),
                new OleDbParameter("@AllPermissions",u.AllUserPermissions),
                new OleDbParameter("@Status", u._Status),
                new OleDbParameter("@Rid", u.ID)
            });

            return new SqlQueries().SqlCommandExec(command);
        }

        /// <summary>
        /// Removes the row with this ur_id and returns SqlCommandExec's result.
        /// </summary>
        public bool Delete(int Id)
        {
            OleDbCommand command = new OleDbCommand();
            command.CommandText = "delete from UserRoles where UserRoles.ur_id = @rId";
            command.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@rId", Id), });

            return new SqlQueries().SqlCommandExec(command);
        }

        /// <summary>
        /// Returns null when no row has this id; otherwise it maps the row read. Unlike AllRecords,
        /// it leaves UserPermissions and the date, time and year fields unset, so callers get only
        /// the raw JSON in AllUserPermissions.
        /// </summary>
        public UserRole SelectSingleRecord(int id)
        {
            UserRole u = null;
            OleDbCommand command = new OleDbCommand();
            command.CommandText = "select * from UserRoles where [ur_id] = " + id;
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand cmd = command)
                {
                    cmd.Connection = conn;
                    if (conn.State != System.Data.ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    using (OleDbDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            dr.Read();
                            // A status of "1" becomes "Inactive / Disable"; any other value,
                            // including an empty one, becomes "Active / Enable".
                            u = new UserRole
                            {
                                ID = dr["ur_id"].ToString(),
                                UserRoleName = dr["roleName"].ToString(),
                                AllUserPermissions = dr["userPermissions"].ToString(),
                                _Status = dr["ur_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                                IsSelected = false
                            };
                        }
                    }
                }
            }

            return u;
        }

        /// <summary>
        /// A null or empty search counts every row. Otherwise a row counts when the text appears
        /// anywhere in roleName, _Date, _Time or _Year, since it is wrapped in % wildcards, so % or
        /// _ typed into the search also act as wildcards.
        /// </summary>
        public double GetTotalNumberOfRecords(string SearchParameters)
        {
            double totalNumberOfRecords = 0;
            OleDbCommand command = new OleDbCommand();
            if (String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                command.CommandText = "SELECT COUNT(*) FROM UserRoles ";
            }
            else
            {
                // This is the same filter as in GetOneSelectCommand; the page size only agrees
                // with this count while the two stay identical. Parameters are added in the order
                // of their placeholders.
                command.CommandText = " SELECT COUNT(*) FROM UserRoles where roleName like @RoleName or  _Date like @Date or _Time like @Time or _Year like @Year ";
                command.Parameters.Add(new OleDbParameter("@RoleName", "%" + SearchParameters + "%"));
                command.Parameters.Add(new OleDbParameter("@Date", "%" + SearchParameters + "%"));
                command.Parameters.Add(new OleDbParameter("@Time", "%" + SearchParameters + "%"));
                command.Parameters.Add(new OleDbParameter("@Year", "%" + SearchParameters + "%"));

            }

            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand cmd = command)
                {
                    cmd.Connection = conn;
                    if (conn.State != System.Data.ConnectionState.Open)
                    {
                        conn.Open();
                    }

                    totalNumberOfRecords = (int)cmd.ExecuteScalar();
                }
            }

            return totalNumberOfRecords;
        }

        /// <summary>
        /// Builds one page with nested TOP queries; pages start at 1. Example with CurrentPage 3
        /// and RecordsToLoad 10: the inner query takes the first 30 ids in ascending order. The
        /// middle query takes the highest 10 of those, positions 21 to 30. The join then returns
        /// their full rows in ascending order. When fewer than CurrentPage × RecordsToLoad rows
        /// match, the page holds only the rows left after the earlier pages.
        /// </summary>
        private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            OleDbCommand command = new OleDbCommand();
            // Example: with 25 matching rows, CurrentPage 3 and RecordsToLoad 10, remaining is 25
            // − 20 = 5 and take is 5, so the middle query keeps positions 21 to 25. On page 2,
            // remaining is 15, so take stays 10.
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters) - (CurrentPage - 1) * RecordsToLoad;
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;
            if (String.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals(""))
            {
                command.CommandText = @"SELECT * FROM ( SELECT TOP " + take + " ur_id FROM ( SELECT TOP " + ((CurrentPage * RecordsToLoad)) + " ur_id FROM UserRoles   ORDER BY ur_id ASC ) AS foo ORDER BY ur_id DESC ) AS bar INNER JOIN UserRoles AS t ON bar.ur_id = t.ur_id ORDER BY bar.ur_id;"; ;
            }
            else
            {
                command.CommandText = @"SELECT * FROM ( SELECT TOP " + take + " ur_id FROM ( SELECT TOP " + ((CurrentPage * RecordsToLoad)) + " ur_id FROM UserRoles where roleName like @RoleName or  _Date like @Date or _Time like @Time or _Year like @Year  ORDER BY ur_id ASC ) AS foo ORDER BY ur_id DESC )  AS bar INNER JOIN UserRoles AS t ON bar.ur_id = t.ur_id ORDER BY bar.ur_id;";
                command.Parameters.Add(new OleDbParameter("@RoleName", "%" + SearchParameters + "%"));
                command.Parameters.Add(new OleDbParameter("@Date", "%" + SearchParameters + "%"));
                command.Parameters.Add(new OleDbParameter("@Time", "%" + SearchParameters + "%"));
                command.Parameters.Add(new OleDbParameter("@Year", "%" + SearchParameters + "%"));

            }


            return command;
        }

        /// <summary>
        /// Returns an empty list when the page query yields no rows. Name and status are mapped as
        /// in SelectSingleRecord, and the date, time and year columns and the parsed permissions
        /// are added.
        /// </summary>
        public List<UserRole> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            List<UserRole> UserRolesList = new List<UserRole>();
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))//Connection
            {
                using (OleDbCommand command = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters))//Command
                {
                    command.Connection = conn;
                    if (conn.State != System.Data.ConnectionState.Open)
                    {
                        conn.Open();
                    }
                    using (OleDbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The join returns ur_id from both bar and t, so the id is read by its
                            // qualified name. The raw JSON is kept in AllUserPermissions and also
                            // parsed into UserPermissions.
                            UserRolesList.Add(new UserRole
                            {
                                ID = reader["t.ur_id"].ToString(),
                                UserRoleName = reader["roleName"].ToString(),
                                AllUserPermissions = reader["userPermissions"].ToString(),
                                UserPermissions = ConvertJSONToObject(reader["userPermissions"].ToString()),
                                _Status = reader["ur_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable",
                                _Date = reader["_Date"].ToString(),
                                _Time = reader["_Time"].ToString(),
                                _Year = reader["_Year"].ToString(),
                                IsSelected = Convert.ToBoolean(false)
                            });
                        }
                    }
                }
            }

            return UserRolesList;
        }

        /// <summary>
        /// Any exception while parsing, such as from malformed text, is caught and yields a
        /// UserRolePermissions with every flag false, so a role with unreadable permissions has
        /// none.
        /// </summary>
        public UserRolePermissions ConvertJSONToObject(string userRolePermissions)
        {
            try
            {
                return new JavaScriptSerializer().Deserialize<UserRolePermissions>(userRolePermissions);
            }
            catch (Exception)
            {
                return new UserRolePermissions();
            }
        }
    }
}
