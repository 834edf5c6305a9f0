/*
 * Stores and reads payment methods through OleDb. Writes go to the PaymentMethods table through
 * SqlQueries. List reads come from PaymentMethodsView, which also supplies the names of the
 * split-from and split-with methods. AllRecords asks GetOneSelectCommand for a page query, and
 * that method first counts matches with GetTotalNumberOfRecords using the same search term and
 * status filter. Other queries find the default cash-in-hand method and check whether another row
 * already holds a default flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

namespace POS.Model {
	public class PaymentMethodsM {

		/// <summary>
		/// Inserts one row. A tax-type value of "-1" is stored as "0", and a null
		/// PaymentMethodTypeForFBRnPRA throws before the command is built. Parameters are added in
		/// column order because OleDb binds them by position.
		/// </summary>
		public bool Insert(string fullName, string splitPaymentFrom, string splitPaymentWith, string defaultPaymentMethod, string DefaultCashInHandPaymentMethod,string PaymentMethodTypeForFBRnPRA,  string Status, string Date, string Time, string Year) {
			OleDbCommand cmd = new OleDbCommand();
			cmd.CommandText = "INSERT INTO PaymentMethods ([pm_FullName], [pm_splitFrom], [pm_splitWith], [pm_defaultMethod], [pm_defaultCashMethod], [PaymentMethodTypeForFBRnPRA], [pm_Status], [_Date], [_Time], [_Year]) VALUES(@fullName, @splitFrom, @splitWith, @defaultPaymentMethod, @DefaultCashInHandPaymentMethod, @PaymentMethodTypeForFBRnPRA, @Status, @Date, @Time, @Year)";
			cmd.Parameters.AddRange(new OleDbParameter[]{
				new OleDbParameter("@fullName", fullName),
				new OleDbParameter("@splitFrom", splitPaymentFrom),
				new OleDbParameter("@splitWith",splitPaymentWith),
				new OleDbParameter("@defaultPaymentMethod",defaultPaymentMethod),
				new OleDbParameter("@DefaultCashInHandPaymentMethod",DefaultCashInHandPaymentMethod),
				new OleDbParameter("@PaymentMethodTypeForFBRnPRA",(PaymentMethodTypeForFBRnPRA.Equals("-1")? "0": PaymentMethodTypeForFBRnPRA)),
				new OleDbParameter("@Status", Status),
				new OleDbParameter("@Date", Date),
				new OleDbParameter("@Time", Time),
				new OleDbParameter("@Year", Year)
				});
			SqlQueries sql = new SqlQueries();
			return sql.SqlCommandExec(cmd);
		}

		public bool Update(int id, string fullName, string splitPaymentFrom, string splitPaymentWith, string defaultPaymentMethod, string DefaultCashInHandPaymentMethod, string PaymentMethodTypeForFBRnPRA, string Status) {
			OleDbCommand cmd = new OleDbCommand();
			cmd.CommandText = "update PaymentMethods set PaymentMethods.pm_FullName = @fullName, PaymentMethods.pm_splitFrom = @splitFrom, PaymentMethods.pm_splitWith = @splitWith, PaymentMethods.pm_defaultMethod = @defaultPaymentMethod, PaymentMethods.pm_defaultCashMethod = @DefaultCashInHandPaymentMethod, PaymentMethods.PaymentMethodTypeForFBRnPRA = @PaymentMethodTypeForFBRnPRA, PaymentMethods.pm_Status = @Status where PaymentMethods.pm_id = @Id";
			cmd.Parameters.AddRange(new OleDbParameter[]{
				new OleDbParameter("@fullName", fullName),
				new OleDbParameter("@splitFrom", splitPaymentFrom),
				new OleDbParameter("@splitWith",splitPaymentWith),
				new OleDbParameter("@defaultPaymentMethod",defaultPaymentMethod),
				new OleDbParameter("@DefaultCashInHandPaymentMethod",DefaultCashInHandPaymentMethod),
				new OleDbParameter("@PaymentMethodTypeForFBRnPRA",(PaymentMethodTypeForFBRnPRA.Equals("-1")? "0": PaymentMethodTypeForFBRnPRA)),
				new OleDbParameter("@Status", Status),
				new OleDbParameter("@Id", id)
				});
			SqlQueries sql = new SqlQueries();
			return sql.SqlCommandExec(cmd);
		}

		public bool Delete(int Id) {
			OleDbCommand cmd = new OleDbCommand();
			// Deletes the row whose pm_id equals Id and returns the result that SqlQueries
			// reports.
			cmd.CommandText = "delete from PaymentMethods where PaymentMethods.pm_id = @Id ";
			cmd.Parameters.AddRange(new OleDbParameter[] { new OleDbParameter("@Id", Id) });

			SqlQueries sql = new SqlQueries();
			return sql.SqlCommandExec(cmd);
		}

		/// <summary>
		/// Returns one page of view rows with the flags turned into display text. A default flag
		/// reads Yes only when its stored text is True, and a status of 1 reads as inactive.
		/// </summary>
		public List<PaymentMethod> AllRecords(int CurrentPage, int RecordsToLoad, string SearchParameters, bool? activeStatus) {
			List<PaymentMethod> arows = new List<PaymentMethod>();

			using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
			using (OleDbCommand cmd = GetOneSelectCommand(CurrentPage, RecordsToLoad, SearchParameters, activeStatus)) {
				cmd.Connection = conn;
				if (conn.State != ConnectionState.Open)
					conn.Open();

				using (OleDbDataReader reader = cmd.ExecuteReader()) {
					while (reader.Read()) {
						// The stored tax-type value is looked up in the default list from
						// ListsForCb, which is built again for each lookup. A value missing from
						// the list gives an empty name. The id is read as t.pm_id because the join
						// returns pm_id from both bar and t.
						arows.Add(new PaymentMethod {
							ID = reader["t.pm_id"].ToString(),
							FullName = reader["pm_FullName"].ToString(),
							SplitFromName = reader["psf_fullName"].ToString(),
							SplitWithName = reader["psw_fullName"].ToString(),
							DefaultMethod = (reader["pm_defaultMethod"].ToString().Equals("True") ? "Yes" : "No"),
							DefaultCashInHandPaymentMethod = (reader["pm_defaultCashMethod"].ToString().Equals("True") ? "Yes" : "No"),
							PaymentMethodTypeNameForFBRnPRA = ((new ListsForCb()).PaymentMethodsListFromPRAnFBRDefaultList().Find(x => x._Value.Equals(reader["PaymentMethodTypeForFBRnPRA"].ToString()))) != null ? ((new ListsForCb()).PaymentMethodsListFromPRAnFBRDefaultList().Find(x => x._Value.Equals(reader["PaymentMethodTypeForFBRnPRA"].ToString())).DisplayText): "",
							_Status = (reader["pm_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable"),
							_Date = reader["_Date"].ToString(),
							_Time = reader["_Time"].ToString(),
							_Year = reader["_Year"].ToString(),
							IsSelected = false,
						});
					}
				}
			}
			return arows;
		}

		/// <summary>
		/// This pages without OFFSET. The inner TOP takes the first CurrentPage*RecordsToLoad ids
		/// in ascending order. The middle TOP takes the last RecordsToLoad of those, and the outer
		/// ORDER BY restores ascending order. Example: page 3 of 10 selects ranks 21–30. With only
		/// 25 rows, it returns ranks 21–25.
		/// </summary>
		private OleDbCommand GetOneSelectCommand(int CurrentPage, int RecordsToLoad, string SearchParameters, bool? activeStatus) {
			OleDbCommand cmd = new OleDbCommand();
			// Counting with the same term and status filter keeps take in step with the rows the
			// page query can see. Take shrinks only a last partial page; a page past the end keeps
			// RecordsToLoad and returns the final rows.
			int remaining = (int)GetTotalNumberOfRecords(SearchParameters, activeStatus) - (CurrentPage - 1) * RecordsToLoad;
			int take = remaining > 0 && remaining < RecordsToLoad ? remaining : RecordsToLoad;
			if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals("")) {
				// A null activeStatus adds no status clause. True or false adds the clause that
				// getRecordStatus builds for pm_Status.
				cmd.CommandText = "SELECT * FROM ( SELECT TOP " + take + " pm_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad) + " pm_id FROM PaymentMethodsView " + (activeStatus == true || activeStatus == false ? " where " + new CommonUE().getRecordStatus("pm_Status", activeStatus) + "" : "") + "  ORDER BY pm_id ASC ) AS foo ORDER BY pm_id DESC ) AS bar INNER JOIN PaymentMethodsView AS t ON bar.pm_id = t.pm_id ORDER BY bar.pm_id;";
			} else {
				// The LIKE terms are grouped in parentheses so that the appended status clause
				// applies to every match, not only to the last LIKE. The six parameters follow in
				// placeholder order, each holding the term wrapped in %.
				cmd.CommandText = "SELECT * FROM ( SELECT TOP " + take + " pm_id FROM ( SELECT TOP " + (CurrentPage * RecordsToLoad) + " pm_id FROM PaymentMethodsView where ( pm_fullName like @fullName or psf_fullName like @psf_fullName or  psw_fullName like @psw_fullName or  _Date like @Date or _Time like @Time or _Year like @Year ) " + (activeStatus == true || activeStatus == false ? " and " + new CommonUE().getRecordStatus("pm_Status", activeStatus) + "" : "") + " ORDER BY pm_id ASC ) AS foo ORDER BY pm_id DESC )  AS bar INNER JOIN PaymentMethodsView AS t ON bar.pm_id = t.pm_id ORDER BY bar.pm_id;";
				cmd.Parameters.AddRange(new OleDbParameter[] {
					new OleDbParameter("@fullName", "%" + SearchParameters + "%"),
					new OleDbParameter("@psf_fullName", "%" + SearchParameters + "%"),
					new OleDbParameter("@psw_fullName", "%" + SearchParameters + "%"),
					new OleDbParameter("@Date", "%" + SearchParameters + "%"),
					new OleDbParameter("@Time", "%" + SearchParameters + "%"),
					new OleDbParameter("@Year", "%" + SearchParameters + "%") });
			}
			return cmd;
		}

		/// <summary>
		/// Counts view rows under the same rules as the page query. A change to one WHERE clause
		/// needs the same change in the other, or take no longer matches the rows the page query
		/// returns.
		/// </summary>
		public double GetTotalNumberOfRecords(string SearchParameters, bool? activeStatus) {
			double count = 0;
			OleDbCommand cmd = new OleDbCommand();
			if (string.IsNullOrEmpty(SearchParameters) || SearchParameters.Equals("")) {
				cmd.CommandText = "SELECT COUNT(*) FROM PaymentMethodsView " + (activeStatus == true || activeStatus == false ? " where " + new CommonUE().getRecordStatus("pm_Status", activeStatus) + "" : "");
			} else {
				cmd.CommandText = " SELECT COUNT(*) FROM PaymentMethodsView where ( pm_FullName like @fullName or psf_FullName like @psf_fullName or psw_FullName like @psw_fullName or  _Date like @Date or _Time like @Time or _Year like @Year ) " + (activeStatus == true || activeStatus == false ? " and " + new CommonUE().getRecordStatus("pm_Status", activeStatus) + "" : "");
				cmd.Parameters.AddRange(new OleDbParameter[] {
					new OleDbParameter("@fullName", "%" + SearchParameters + "%"),
					new OleDbParameter("@psf_fullName", "%" + SearchParameters + "%"),
					new OleDbParameter("@psw_fullName", "%" + SearchParameters + "%"),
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
		/// Reads the raw row from the table, not the view. Split fields therefore come back as ids
		/// rather than names, and the default flags keep their stored text. Returns null when no
		/// row matches.
		/// </summary>
		public PaymentMethod SelectSingleRecord(int id) {
			PaymentMethod PMObject = null;

			OleDbCommand cmd = new OleDbCommand();
			cmd.CommandText = "select * from PaymentMethods where [pm_id] = " + id;

			using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
			using (OleDbCommand command = cmd) {
				command.Connection = conn;
				if (conn.State != ConnectionState.Open)
					conn.Open();

				using (OleDbDataReader reader = cmd.ExecuteReader()) {
					if (reader.HasRows) {
						reader.Read();
						// Convert.ToInt32 throws on DBNull, so pm_splitFrom, pm_splitWith and
						// PaymentMethodTypeForFBRnPRA must hold numbers for this read to succeed.
						PMObject = new PaymentMethod {
							ID = reader["pm_id"].ToString(),
							FullName = reader["pm_FullName"].ToString(),
							SplitFrom = Convert.ToInt32(reader["pm_splitFrom"]),
							SplitWith = Convert.ToInt32(reader["pm_splitWith"]),
							DefaultMethod = reader["pm_defaultMethod"].ToString(),
							DefaultCashInHandPaymentMethod = reader["pm_defaultCashMethod"].ToString(),
							PaymentMethodTypeForFBRnPRA = Convert.ToInt32(reader["PaymentMethodTypeForFBRnPRA"]),
							_Status = (reader["pm_Status"].ToString().Equals("1") ? "Inactive / Disable" : "Active / Enable"),
							_Date = reader["_Date"].ToString(),
							_Time = reader["_Time"].ToString(),
							_Year = reader["_Year"].ToString(),
							IsSelected = false
						};
					}
				}
			}
			return PMObject;
		}

		/// <summary>
		/// Returns the pm_id of the first row whose cash-in-hand flag is the text True, or an empty
		/// string when no row is flagged.
		/// </summary>
		public string GetDefaultCashInHandMethod() {
			string id = "";

			OleDbCommand cmd = new OleDbCommand();
			// The query has no ORDER BY, so when several rows are flagged, the one the database
			// returns first wins.
			cmd.CommandText = "select * from PaymentMethods where [pm_defaultCashMethod] = 'True'";

			using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
			using (OleDbCommand command = cmd) {
				command.Connection = conn;
				if (conn.State != ConnectionState.Open)
					conn.Open();

				using (OleDbDataReader reader = cmd.ExecuteReader()) {
					if (reader.HasRows) {
						reader.Read();
						id = reader["pm_id"].ToString();
					}
				}
			}
			return id;
		}

		/// <summary>
		/// Reports whether any row other than id carries the default flag, so a record being edited
		/// does not count itself. An id that no row has makes the check cover every row.
		/// </summary>
		public bool CheckAnyDefaultPaymentMethodAlreadyExist(int id) {
			bool res = false;
			OleDbCommand cmd = new OleDbCommand();
			cmd.CommandText = "select * from PaymentMethods where Not ([pm_id] = @pmid) and [pm_defaultMethod] = 'True'";
			cmd.Parameters.AddRange(new OleDbParameter[] {
				new OleDbParameter("@pmid", id)
			});
			using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
			using (OleDbCommand command = cmd) {
				command.Connection = conn;
				if (conn.State != ConnectionState.Open)
					conn.Open();

				using (OleDbDataReader reader = cmd.ExecuteReader()) {
					if (reader.HasRows) {
						res = true;
					} else {
						res = false;
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Runs the same check as the method above, but for the cash-in-hand default flag.
		/// </summary>
		public bool CheckAnyDefaultCashInHandPaymentMethodAlreadyExist(int id) {
			bool res = false;
			OleDbCommand cmd = new OleDbCommand();
			cmd.CommandText = "select * from PaymentMethods where Not ([pm_id] = @pmid) and [pm_defaultCashMethod] = 'True'";
			cmd.Parameters.AddRange(new OleDbParameter[] {
				new OleDbParameter("@pmid", id)
			});
			using (OleDbConnection conn = new OleDbConnection(new DbConn().ConnectionString()))
			using (OleDbCommand command = cmd) {
				command.Connection = conn;
				if (conn.State != ConnectionState.Open)
					conn.Open();

				using (OleDbDataReader reader = cmd.ExecuteReader()) {
					if (reader.HasRows) {
						res = true;
					} else {
						res = false;
					}
				}
			}
			return res;
		}

	}
}
