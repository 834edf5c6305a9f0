/*
 * Stores and reads PRA endpoint records in the Pras table through OleDb. Insert, Update and Delete
 * build parameterized commands and hand them to SqlQueries to run. The read methods open their own
 * connection from DbConn. AllRecords pages through the table with an optional search term.
 * GetOneSelectCommand first counts the matching rows with GetTotalNumberOfRecords, using the same
 * term, so the last page comes out the right size.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace POS.Model {
	public class PRAsM {

		public bool Insert(PRA v) {
			OleDbCommand cmd = new OleDbCommand();
			// OleDb binds parameters by position, not by name, so the order in which they are
			// added below must match the order of the VALUES list.
			cmd.CommandText = "INSERT INTO Pras ([fullname], [BaseAddress], [SubOfBaseAddress], [PosId], [AskBeforeSubmit], [p_Status], [Date], [Time], [Year]) VALUES(@fullname, @BaseAddress, @SubOfBaseAddress, @POSID, @AskBeforeSubmit, @Status, @Date, @Time, @Year)";
			cmd.Parameters.AddRange(new OleDbParameter[]{
				new OleDbParameter("@FullName", v.FullName),
				new OleDbParameter("@BaseAddress", v.BaseAddress),
				new OleDbParameter("@SubOfBaseAddress",v.SubOfBaseAddress),
				new OleDbParameter("@POSID",v.POSID),
				new OleDbParameter("@AskBeforeSubmit",v.AskBeforeSubmit),
				new OleDbParameter("@Status", v._Status),
				new OleDbParameter("@Date", v._Date),
				new OleDbParameter("@Time", v._Time),
				new OleDbParameter("@Year", v._Year)
				});
			SqlQueries sql = new SqlQueries();
			return sql.SqlCommandExec(cmd);
		}

		public bool Update(PRA v) {
			OleDbCommand cmd = new OleDbCommand();
			// Date, Time and Year are not touched, so a record keeps its creation stamps. The @Id
			// parameter is added last to line up with the WHERE clause.
			cmd.CommandText = "Update Pras set Pras.fullname = @fullname, Pras.BaseAddress = @BaseAddress, Pras.SubOfBaseAddress = @SubOfBaseAddress, Pras.PosId = @POSID, Pras.AskBeforeSubmit = @AskBeforeSubmit, Pras.p_Status = @Status where Pras.P_id = @Id";
			cmd.Parameters.AddRange(new OleDbParameter[] {
				new OleDbParameter("@fullname",v.FullName),
				new OleDbParameter("@BaseAddress", v.BaseAddress),
				new OleDbParameter("@SubOfBaseAddress",v.SubOfBaseAddress),
				new OleDbParameter("@POSID",v.POSID),
				new OleDbParameter("@AskBeforeSubmit",v.AskBeforeSubmit),
				new OleDbParameter("@Status", v._Status),
				new OleDbParameter("@Id", v.ID) });
			SqlQueries sql = new SqlQueries();
			return sql.SqlCommandExec(cmd);
		}

		public bool Delete(int Id) {
			OleDbCommand cmd = new OleDbCommand();
			// Removes the row whose P_id equals Id. The return value is whatever SqlQueries
			// reports for the command.
			cmd.CommandText = "delete from Pras where Pras.P_id = @pId ";
			cmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@pId", Id) });

			SqlQueries sql = new SqlQueries();
			return sql.SqlCommandExec(cmd);
		}

		public List<PRA> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters) {
			List<PRA> arows = new List<PRA>();

			using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
			using (OleDbCommand cmd = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters)) {
				cmd.Connection = conn;
				if (conn.State != ConnectionState.Open)
					conn.Open();

				using (OleDbDataReader reader = cmd.ExecuteReader()) {
					while (reader.Read()) {
						// The join returns p_id from both bar and t, so the id is read by its
						// alias-qualified name. A p_Status of 1 reads as inactive, and any other
						// value reads as active.
						arows.Add(new PRA {
							ID = reader["t.P_id"].ToString(),
							FullName = reader["fullname"].ToString(),
							BaseAddress = reader["BaseAddress"].ToString(),
							SubOfBaseAddress = reader["SubOfBaseAddress"].ToString(),
							POSID = Convert.ToInt64(reader["PosId"]),
							AskBeforeSubmit = (new CommonUE().ConvertToBooleanVHE(reader["AskBeforeSubmit"]) ? "Yes" : "No"),
							_Status = (reader["p_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable"),
							_Date = reader["Date"].ToString(),
							_Time = reader["Time"].ToString(),
							_Year = reader["Year"].ToString(),
							IsSelected = false,
						});
					}
				}
			}
			return arows;
		}

		/// <summary>
		/// Builds the paging query. The inner TOP keeps the first CurrentPage*RecordsToLoad ids in
		/// ascending order, the middle TOP keeps the last take of those, and the outer ORDER BY
		/// restores ascending order.
		/// </summary>
		private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters) {
			OleDbCommand cmd = new OleDbCommand();
			// Counting with the same search term as the page query makes remaining the number of
			// matching rows on this page and the pages after it.
			int remaining = (int)GetTotalNumberOfRecords(SearchParameters) - (CurrentPage - 1) * RecordsToLoad;
			// Shrinks the last page so it does not repeat rows from the page before. Example: with
			// 25 rows, 10 per page and page 3, remaining is 5. TOP 30 yields 25 ids, and TOP 5 of
			// them in descending order gives ranks 21 to 25; TOP 10 would have given 16 to 25. For
			// a page past the end, remaining is at or below zero, so take stays RecordsToLoad and
			// the last rows come back.
			int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;
			if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals("")) {
				cmd.CommandText = "SELECT * FROM ( SELECT TOP " + take + " p_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad) + " p_id FROM Pras " + "  ORDER BY p_id ASC ) AS foo ORDER BY p_id DESC ) AS bar INNER JOIN Pras AS t ON bar.p_id = t.p_id ORDER BY bar.p_id;";
			} else {
				// The one term, wrapped in % so it matches anywhere in a column, fills all seven
				// LIKE placeholders. The parameters are added in placeholder order because OleDb
				// binds them by position.
				cmd.CommandText = "SELECT * FROM ( SELECT TOP " + take + " p_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad) + " p_id FROM Pras " + " where fullname like @fullname or BaseAddress like @BaseAddress or SubOfBaseAddress like @SubOfBaseAddress or PosId like @POSID or Date like @Date or Time like @Time or Year like @Year " + " ORDER BY p_id ASC ) AS foo ORDER BY p_id DESC )  AS bar INNER JOIN Pras AS t ON bar.p_id = t.p_id ORDER BY bar.p_id;";
				cmd.Parameters.AddRange(new OleDbParameter[] {
					new OleDbParameter("@fullname", "%" + SearchParameters + "%"),
					new OleDbParameter("@BaseAddress", "%" + SearchParameters + "%"),
					new OleDbParameter("@SubOfBaseAddress", "%" + SearchParameters + "%"),
					new OleDbParameter("@POSID", "%" + SearchParameters + "%"),
					new OleDbParameter("@Date", "%" + SearchParameters + "%"),
					new OleDbParameter("@Time", "%" + SearchParameters + "%"),
					new OleDbParameter("@Year", "%" + SearchParameters + "%") });
			}
			return cmd;
		}

		/// <summary>
		/// Counts every row when the term is null or empty. Otherwise it counts rows where any of
		/// the seven columns contains the term.
		/// </summary>
		public double GetTotalNumberOfRecords(string SearchParameters) {
			double count = 0;
			OleDbCommand cmd = new OleDbCommand();
			if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals("")) {
				cmd.CommandText = "SELECT COUNT(*) FROM Pras ";
			} else {
				cmd.CommandText = " SELECT COUNT(*) FROM Pras where fullname like @fullname or BaseAddress like @BaseAddress or SubOfBaseAddress like @SubOfBaseAddress or PosId like @POSID or Date like @Date or Time like @Time or Year like @Year ";
				cmd.Parameters.AddRange(new OleDbParameter[] {
					new OleDbParameter("@fullname", "%" + SearchParameters + "%"),
					new OleDbParameter("@BaseAddress", "%" + SearchParameters + "%"),
					new OleDbParameter("@SubOfBaseAddress", "%" + SearchParameters + "%"),
					new OleDbParameter("@POSID", "%" + SearchParameters + "%"),
					new OleDbParameter("@Date", "%" + SearchParameters + "%"),
					new OleDbParameter("@Time", "%" + SearchParameters + "%"),
					new OleDbParameter("@Year", "%" + SearchParameters + "%") });
			}
			using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
			using (OleDbCommand command = cmd) {
				command.Connection = conn;
				if (conn.State != ConnectionState.Open)
					conn.Open();

				// The scalar is unboxed as int and then widened to the double result.
				count = (int)cmd.ExecuteScalar();
			}
			return count;
		}

		/// <summary>
		/// Returns the row whose p_id equals id, or null when no row matches. Unlike AllRecords, it
		/// returns AskBeforeSubmit as the raw stored text, not as Yes or No.
		/// </summary>
		public PRA SelectSingleRecord(int id) {
			PRA v = null;

			OleDbCommand cmd = new OleDbCommand();
			cmd.CommandText = "select * from Pras where [p_id] = " + id;

			using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
			using (OleDbCommand command = cmd) {
				command.Connection = conn;
				if (conn.State != ConnectionState.Open)
					conn.Open();

				using (OleDbDataReader reader = cmd.ExecuteReader()) {
					if (reader.HasRows) {
						reader.Read();
						v = new PRA {
							ID = reader["p_id"].ToString(),
							FullName = reader["fullname"].ToString(),
							BaseAddress = reader["BaseAddress"].ToString(),
							SubOfBaseAddress = reader["SubOfBaseAddress"].ToString(),
							POSID = Convert.ToInt64(reader["PosId"]),
							AskBeforeSubmit = reader["AskBeforeSubmit"].ToString(),
							_Status = (reader["p_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable"),
							_Date = reader["Date"].ToString(),
							_Time = reader["Time"].ToString(),
							_Year = reader["Year"].ToString(),
							IsSelected = false
						};
					}
				}
			}
			return v;
		}
	}
}
