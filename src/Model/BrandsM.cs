/*
 * Keeps brand rows in an OLE DB database. Insert, Update and Delete each build a parameterized
 * command and pass it to SqlQueries.SqlCommandExec. The reads open their own connection from
 * DbConn and turn rows into Brand objects through Read. AllRecords pages with nested TOP queries
 * and uses GetTotalNumberOfRecords to size the last page. SelectSingleRecord keeps only the first
 * matching row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace POS.Model
{
    /// <summary>
    /// ID and _Status hold display text, as Read fills them. ID is the id column as a string, and
    /// _Status is a label rather than the stored flag.
    /// </summary>
    public class Brand
    {
        public string ID { get; set; } = null;
        public bool IsSelected { get; set; } = false;
        public string FullName { get; set; } = null;
        public string _Status { get; set; } = null;
    }

    /// <summary>
    /// Brands(b_id, b_fullname, b_Status, Date, Time, Year), kept the way ManufacturersM keeps
    /// Manufacturers.
    /// </summary>
    public class BrandsM
    {
        public bool Insert(string fullName, string Status, string Date, string Time, string Year)
        {
            OleDbCommand objCmd = new OleDbCommand("INSERT INTO Brands ([b_fullname],[b_Status], [Date], [Time], [Year]) VALUES(@fullName, @Status, @Date, @Time, @Year)");
            // OLE DB binds these parameters by position, not by name, so the array must follow the
            // order of the placeholders in the SQL.
            objCmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@fullName", fullName), new OleDbParameter("@Status", Status), new OleDbParameter("@Date", Date), new OleDbParameter("@Time", Time), new OleDbParameter("@Year", Year) });
            return new SqlQueries().SqlCommandExec(objCmd);
        }

        public bool Update(int id, string fullName, string Status)
        {
            OleDbCommand objCmd = new OleDbCommand("update Brands set Brands.b_fullname = @fullName, Brands.b_Status = @Status where Brands.b_id = @Id");
            // Id comes last here because its placeholder is last in the statement.
            objCmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@fullName", fullName), new OleDbParameter("@Status", Status), new OleDbParameter("@Id", id) });
            return new SqlQueries().SqlCommandExec(objCmd);
        }

        public bool Delete(int Id)
        {
            OleDbCommand objCmd = new OleDbCommand("delete from Brands where Brands.b_id = @Id");
            objCmd.Parameters.Add(new OleDbParameter("@Id", Id));
            return new SqlQueries().SqlCommandExec(objCmd);
        }

        /// <summary>
        /// One page of brands in ascending id order; CurrentPage is 1-based.
        /// </summary>
        public List<Brand> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters)
        {
            // Example with 23 matching rows, page 3 and 10 per page: remaining is 23 - 20 = 3, so
            // take is 3. The innermost TOP 30 ascending gets all 23 ids. TOP 3 descending keeps
            // the last 3, and the join re-sorts them ascending.
            int remaining = (int)GetTotalNumberOfRecords(SearchParameters) - (CurrentPage - 1) * RecordsToLoad;
            int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;
            // The search filter and its parameter are added only together. The count uses the same
            // filter, so the page sizing matches the rows actually searched.
            string where = String.IsNullOrEmpty(SearchParameters) ? "" : " where b_fullname like @fullName";
            OleDbCommand cmd = new OleDbCommand("SELECT * FROM ( SELECT TOP " + take + " b_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad) + " b_id FROM Brands" + where
                + " ORDER BY b_id ASC ) AS foo ORDER BY b_id DESC ) AS bar INNER JOIN Brands AS t ON bar.b_id = t.b_id ORDER BY bar.b_id;");
            if (where.Length > 0)
                cmd.Parameters.Add(new OleDbParameter("@fullName", "%" + SearchParameters + "%"));
            // The join yields b_id twice, so Read is told to take the one from the Brands alias t.
            return Read(cmd, "t.b_id");
        }

        public double GetTotalNumberOfRecords(string SearchParameters)
        {
            OleDbCommand objCmd = new OleDbCommand("SELECT COUNT(*) FROM Brands" + (String.IsNullOrEmpty(SearchParameters) ? "" : " where b_fullname like @fullName"));
            if (!String.IsNullOrEmpty(SearchParameters))
                objCmd.Parameters.Add(new OleDbParameter("@fullName", "%" + SearchParameters + "%"));
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand cmd = objCmd)
            {
                cmd.Connection = conn;
                conn.Open();
                // ExecuteScalar gives the count as an int. It is widened to double for callers,
                // and AllRecords casts it back.
                return (int)cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Looks the brand up by id, or by name when the id is 0. Returns null when none matches.
        /// </summary>
        public Brand SelectSingleRecord(int id, string fullName)
        {
            // Any id above 0 selects by id. Zero or a negative id selects by exact name, and a
            // null name becomes "", which only matches rows with an empty name.
            OleDbCommand cmd = new OleDbCommand(id > 0 ? "select * from Brands where [b_id] = @Id" : "select * from Brands where [b_fullname] = @fullName");
            cmd.Parameters.Add(id > 0 ? new OleDbParameter("@Id", id) : new OleDbParameter("@fullName", fullName ?? ""));
            List<Brand> records = Read(cmd, "b_id");
            return records.Count > 0 ? records[0] : null;
        }

        /// <summary>
        /// Read disposes the command it is given, so a caller cannot reuse it afterwards.
        /// </summary>
        private List<Brand> Read(OleDbCommand objCmd, string idColumn)
        {
            List<Brand> records = new List<Brand>();
            using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
            using (OleDbCommand cmd = objCmd)
            {
                cmd.Connection = conn;
                if (conn.State != ConnectionState.Open)
                    conn.Open();
                using (OleDbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        records.Add(new Brand
                        {
                            ID = reader[idColumn].ToString(),
                            FullName = reader["b_fullname"].ToString(),
                            _Status = reader["b_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable"
                        });
                    }
                }
            }
            // If no row matches, the result is an empty list, never null.
            return records;
        }
    }
}
