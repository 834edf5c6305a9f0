/*
 * Stores and reads custom text lines for invoices in the InvoiceCustomTexts table. Each line has a
 * placement (placeToShow) and a section setting. RecieptM builds one OleDb command per operation
 * and hands writes to SqlQueries().SqlCommandExec. Its reads open their own connection from
 * DbConn. AllRecords serves two callers: one gets the raw setting for rendering receipts, and the
 * other gets readable labels for a settings list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;

namespace POS.Model
{
    /// <summary>
    /// One custom invoice text. CustomTextSetting holds either the raw stored value or a display
    /// label, depending on which read method filled it.
    /// </summary>
    public class Reciept
    {
        public string ID { set; get; }
        public bool IsSelected { set; get; }
        public string CustomText { set; get; }
        public string CustomTextSetting { set; get; }
        public int PlaceToShow { set; get; }
        public string _Date { get; set; }
        public string _Time { get; set; }
        public string _Year { get; set; }
    }

    public class RecieptM
    {
        #region CREATE OPERATION
        /// <summary>
        /// Parameters are bound by position, so their order must follow the column list. The date
        /// parts are stored in the _Date, _Time and _Year columns.
        /// </summary>
        public bool Insert(Reciept r)
        {
            OleDbCommand mySqlCommand = new OleDbCommand();
            mySqlCommand.CommandText = "INSERT INTO InvoiceCustomTexts ([customText], [customTextSectionSetting], [placeToShow], [_Date], [_Time], [_Year]) VALUES (@customText, @customTextSectionSetting, @placeToShow, @Date, @Time, @Year)";
            mySqlCommand.Parameters.AddRange(new[] {
                new OleDbParameter("@customText", r.CustomText),
                new OleDbParameter("@customTextSectionSetting", r.CustomTextSetting),
                new OleDbParameter("@placeToShow", r.PlaceToShow),
                new OleDbParameter("@Date",r._Date),
                new OleDbParameter("@Time",r._Time),
                new OleDbParameter("@Year",r._Year)
            });
            return new SqlQueries().SqlCommandExec(mySqlCommand);
        }
        #endregion

        #region DELETE OPERATION
        /// <summary>
        /// Removes the single custom text whose ID matches.
        /// </summary>
        public bool Delete(int Id)
        {
            OleDbCommand mySqlCommand = new OleDbCommand();
            mySqlCommand.CommandText = "delete from InvoiceCustomTexts where InvoiceCustomTexts.ID = @Id ";
            mySqlCommand.Parameters.AddRange(new[] {
                new OleDbParameter("@Id", Id)
            });
            return new SqlQueries().SqlCommandExec(mySqlCommand);
        }
        #endregion

        #region UPDATE OPERATION
        public bool Update(Reciept r)
        {
            OleDbCommand mySqlCommand = new OleDbCommand();
            mySqlCommand.CommandText = "Update InvoiceCustomTexts set InvoiceCustomTexts.customText=@customText, InvoiceCustomTexts.customTextSectionSetting=@customTextSectionSetting where InvoiceCustomTexts.ID = @Id ";
            mySqlCommand.Parameters.AddRange(new[] {
                new OleDbParameter("@customText", r.CustomText),
                new OleDbParameter("@customTextSectionSetting", r.CustomTextSetting),
                new OleDbParameter("@Id", r.ID)
            });
            return new SqlQueries().SqlCommandExec(mySqlCommand);
        }
        #endregion

        #region READ OPERATION
        /// <summary>
        /// Returns null when no row has this ID. The setting is run through Convert.ToInt32 and
        /// back to a string, so a stored 1 comes back as "1".
        /// </summary>
        public Reciept SelectSingleRecord(int id)
        {
            Reciept tempRecord = null;
            OleDbCommand mySqlCommand = new OleDbCommand();
            mySqlCommand.CommandText = "select * from InvoiceCustomTexts where [ID] = " + id.ToString();
            if (!string.IsNullOrEmpty(mySqlCommand.CommandText))
            {
                using (OleDbConnection mySqlConnection = new OleDbConnection(new DbConn().ConnectionString()))
                {
                    using (OleDbCommand mySqlCommmand = mySqlCommand)
                    {
                        mySqlCommmand.Connection = mySqlConnection;
                        if (mySqlConnection.State != ConnectionState.Open)
                        {
                            mySqlConnection.Open();
                        }
                        using (OleDbDataReader oleDbDataReader = mySqlCommmand.ExecuteReader())
                        {
                            if (oleDbDataReader.HasRows)
                            {
                                oleDbDataReader.Read();
                                tempRecord = new Reciept()
                                {
                                    ID = oleDbDataReader["ID"].ToString(),
                                    CustomText = oleDbDataReader["customText"].ToString(),
                                    CustomTextSetting = Convert.ToInt32(oleDbDataReader["customTextSectionSetting"]).ToString()
                                };
                            }
                        }
                    }
                }
            }
            return tempRecord;
        }
        /// <summary>
        /// Lists every text whose placeToShow equals condition, which is inlined as an integer.
        /// When forreciept is true, only the text and the raw setting are filled. Otherwise the ID,
        /// the date parts and a readable setting label are filled as well.
        /// </summary>
        public List<Reciept> AllRecords(bool forreciept, int condition)
        {
            List<Reciept> tempRecord = new List<Reciept>();
            OleDbCommand mySqlCommand = new OleDbCommand();
            mySqlCommand.CommandText = "select * from InvoiceCustomTexts where [placeToShow] = " + condition.ToString();
            if (!string.IsNullOrEmpty(mySqlCommand.CommandText))
            {
                using (OleDbConnection mySqlConnection = new OleDbConnection(new DbConn().ConnectionString()))
                {
                    using (OleDbCommand mySqlCommmand = mySqlCommand)
                    {
                        mySqlCommmand.Connection = mySqlConnection;
                        if (mySqlConnection.State != ConnectionState.Open)
                        {
                            mySqlConnection.Open();
                        }
                        using (OleDbDataReader oleDbDataReader = mySqlCommmand.ExecuteReader())
                        {
                            while (oleDbDataReader.Read())
                            {
                                if (forreciept)
                                {
                                    tempRecord.Add(new Reciept()
                                    {
                                        CustomText = oleDbDataReader["customText"].ToString(),
                                        CustomTextSetting = oleDbDataReader["customTextSectionSetting"].ToString()
                                    });
                                }
                                else
                                {
                                    // A condition of 1 selects the header labels and any other
                                    // value selects the footer labels. A setting of 1 gives "Show
                                    // Before" and any other value gives "Show After". For example,
                                    // condition 2 with setting 0 gives "Show After Default Footer
                                    // Row/Values".
                                    tempRecord.Add(new Reciept()
                                    {
                                        ID = oleDbDataReader["ID"].ToString(),
                                        CustomText = oleDbDataReader["customText"].ToString(),
                                        CustomTextSetting = condition == 1 ? Convert.ToInt32(oleDbDataReader["customTextSectionSetting"]) == 1 ? "Show Before Default Header Row/Values" : "Show After Default Header Row/Values" : Convert.ToInt32(oleDbDataReader["customTextSectionSetting"]) == 1 ? "Show Before Default Footer Row/Values" : "Show After Default Footer Row/Values",
                                        _Date = oleDbDataReader["_Date"].ToString(),
                                        _Time = oleDbDataReader["_Time"].ToString(),
                                        _Year = oleDbDataReader["_Year"].ToString(),
                                        IsSelected = false
                                    });
                                }
                            }
                        }
                    }
                }
            }
            return tempRecord;
        }
        #endregion
    }
}
