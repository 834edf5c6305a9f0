/*
 * Saves and loads the AppSettings row for a premises, mapping Setting properties to table columns
 * with different names (ControlBackGroundColor to BtnsBordersColor, AppImageIcon to WindowIcon,
 * and so on). Insert and Update build a parameterised OleDbCommand and pass it to
 * SqlQueries.SqlCommandExec, which opens its own connection, runs the command and reports whether
 * any row changed. SelectSingleAppSetting opens its own connection, reads one row into a new
 * Setting and builds the window image from the stored icon path. The class keeps no fields, so its
 * methods can be called in any order.
 */
using System;
using System.Data.OleDb;

namespace POS.Model
{
    public class SettingsM
    {
        /// <summary>
        /// Adds a settings row for s.PremisesId and returns true when the provider reports at least
        /// one inserted row. ID and PCImage are not written.
        /// </summary>
        public bool Insert(Setting s)
        {
            OleDbCommand cmd = new OleDbCommand();

            // The column list and the VALUES list must stay in the same order: twenty columns,
            // each paired with the placeholder at the same position.
            cmd.CommandText = "INSERT INTO AppSettings (" +
                                            "[PremisesId]," +
                                            "[BtnsBordersColor], " +
                                            "[TextColor], " +
                                            "[WindowTopBarColor], " +

                                            "[IsEnabledCustomerReceipt], " +
                                            "[NumberOfCustomerReceipt], " +
                                            "[CustomerInvPrintOpt], " +
                                            "[CustomerInvPrinterName], " +
                                            "[CustomerInvPaperSize], " +

                                            "[IsEnabledKitchenReceipt], " +
                                            "[NumberOfKitchenReceipt], " +
                                            "[KitchenInvPrintOpt], " +
                                            "[KitchenInvPrinterName], " +
                                            "[KitchenInvPaperSize], " +

                                            "[IsEnabledPOSWithPV], " +
                                            "[IsEnablePOSPrintConfirmation], " +
                                            "[IsEnabledPOSWithDQW], " +
                                            "[IsEnabledPOSWithCS], " +
                                            "[CustomerScreenImgsDir]," +
                                            "[WindowIcon]" +

                                            ") " +

                                            "VALUES(" +
                                            "@PremisesId, " +
                                            "@BtnsBordersColor, " +
                                            "@TextColor, " +
                                            "@WindowTopBarColor, " +

                                            "@IsEnabledCustomerReceipt, " +
                                            "@NumberOfCustomerReceipt, " +
                                            "@CustomerInvPrintOpt, " +
                                            "@CustomerInvPrinterName, " +
                                            "@CustomerInvPaperSize, " +

                                            "@IsEnabledKitchenReceipt, " +
                                            "@NumberOfKitchenReceipt, " +
                                            "@KitchenInvPrintOpt, " +
                                            "@KitchenInvPrinterName, " +
                                            "@KitchenInvPaperSize, " +

                                            "@IsEnabledPOSWithPV, " +
                                            "@IsEnablePOSPrintConfirmation, " +
                                            "@IsEnabledPOSWithDQW, " +
                                            "@IsEnabledPOSWithCS, " +
                                            "@CustomerScreenImgsDir," +
                                            "@WindowIcon" +
                                            ")";

            // OleDbCommand binds text-command parameters by position, not by name, so this array
            // must follow the VALUES placeholders exactly. Moving one entry would silently write
            // its value into another column. The two receipt counts go in as int and every other
            // value as a string.
            cmd.Parameters.AddRange(new[] {
                new OleDbParameter("@PremisesId", s.PremisesId),

                new OleDbParameter("@BtnsBordersColor", s.ControlBackGroundColor),
                new OleDbParameter("@TextColor", s.ControlTextColor),
                new OleDbParameter("@WindowTopBarColor", s.ControlTopBarColor),

                new OleDbParameter("@IsEnabledCustomerReceipt", s.EnableCustomerReceipt),
                new OleDbParameter("@NumberOfCustomerReceipt", s.NumberOfCustomerReceipts),
                new OleDbParameter("@CustomerInvPrintOpt", s.CustomerInvPrintOpt),
                new OleDbParameter("@CustomerInvPrinterName", s.NameOfCustomerInvPrinter),
                new OleDbParameter("@CustomerInvPaperSize", s.CustomerInvPaperSize),

                new OleDbParameter("@IsEnabledKitchenReceipt", s.EnableKitchenReceipt),
                new OleDbParameter("@NumberOfKitchenReceipt", s.NumberOfKitchenReceipts),
                new OleDbParameter("@KitchenInvPrintOpt", s.KitchenInvPrintOpt),
                new OleDbParameter("@KitchenInvPrinterName", s.NameOfKitchenInvPrinter),
                new OleDbParameter("@KitchenInvPaperSize", s.KitchenInvPaperSize),

                new OleDbParameter("@IsEnabledPOSWithPV", s.EnablePOSWithPV),
                new OleDbParameter("@IsEnablePOSPrintConfirmation", s.EnablePOSPrintConfirmation),
                new OleDbParameter("@IsEnabledPOSWithDQW", s.EnablePOSWithDQW),
                new OleDbParameter("@IsEnabledPOSWithCS", s.EnablePOSWithCS),
                new OleDbParameter("@CustomerScreenImgsDir", s.CustomerScreenImgsDir),
                new OleDbParameter("@WindowIcon", s.AppImageIcon)
            });

            // The result only says whether a row was inserted; the new row's ID is not returned.
            return new SqlQueries().SqlCommandExec(cmd);
        }

        /// <summary>
        /// Rewrites every stored setting except PremisesId. The WHERE clause compares the ID column
        /// with the value of s.PremisesId, so that property must hold the row's ID when this is
        /// called.
        /// </summary>
        public bool Update(Setting s)
        {
            OleDbCommand cmd = new OleDbCommand();

            // The SET clause has nineteen assignments, one for each column Insert writes except
            // PremisesId, and the WHERE placeholder comes last.
            cmd.CommandText = "Update AppSettings set " +
                "AppSettings.BtnsBordersColor = @BtnsBordersColor, " +
                "AppSettings.TextColor = @TextColor, " +
                "AppSettings.WindowTopBarColor = @WindowTopBarColor, " +
                "AppSettings.IsEnabledCustomerReceipt = @IsEnabledCustomerReceipt, " +
                "AppSettings.NumberOfCustomerReceipt = @NumberOfCustomerReceipt, " +
                "AppSettings.CustomerInvPrintOpt = @CustomerInvPrintOpt, " +
                "AppSettings.CustomerInvPrinterName = @CustomerInvPrinterName, " +
                "AppSettings.CustomerInvPaperSize = @CustomerInvPaperSize, " +
                "AppSettings.IsEnabledKitchenReceipt = @IsEnabledKitchenReceipt, " +
                "AppSettings.NumberOfKitchenReceipt = @NumberOfKitchenReceipt, " +
                "AppSettings.KitchenInvPrintOpt = @KitchenInvPrintOpt, " +
                "AppSettings.KitchenInvPrinterName = @KitchenInvPrinterName, " +
                "AppSettings.KitchenInvPaperSize = @KitchenInvPaperSize, " +
                "AppSettings.IsEnabledPOSWithPV = @IsEnabledPOSWithPV, " +
                "AppSettings.IsEnablePOSPrintConfirmation = @IsEnablePOSPrintConfirmation, " +
                "AppSettings.IsEnabledPOSWithDQW = @IsEnabledPOSWithDQW, " +
                "AppSettings.IsEnabledPOSWithCS = @IsEnabledPOSWithCS, " +
                "AppSettings.CustomerScreenImgsDir = @CustomerScreenImgsDir, " +
                "AppSettings.WindowIcon = @WindowIcon where AppSettings.ID = @PremisesId";

            // Parameters bind by position again. The nineteen SET values come first in SET-clause
            // order, and @PremisesId is added last because its placeholder is the last one in the
            // text. Putting it first, as in Insert, would shift every value one column along.
            cmd.Parameters.AddRange(new[] {
                new OleDbParameter("@BtnsBordersColor", s.ControlBackGroundColor),
                new OleDbParameter("@TextColor", s.ControlTextColor),
                new OleDbParameter("@WindowTopBarColor", s.ControlTopBarColor),

                new OleDbParameter("@IsEnabledCustomerReceipt", s.EnableCustomerReceipt),
                new OleDbParameter("@NumberOfCustomerReceipt", s.NumberOfCustomerReceipts),
                new OleDbParameter("@CustomerInvPrintOpt", s.CustomerInvPrintOpt),
                new OleDbParameter("@CustomerInvPrinterName", s.NameOfCustomerInvPrinter),
                new OleDbParameter("@CustomerInvPaperSize", s.CustomerInvPaperSize),

                new OleDbParameter("@IsEnabledKitchenReceipt", s.EnableKitchenReceipt),
                new OleDbParameter("@NumberOfKitchenReceipt", s.NumberOfKitchenReceipts),
                new OleDbParameter("@KitchenInvPrintOpt", s.KitchenInvPrintOpt),
                new OleDbParameter("@KitchenInvPrinterName", s.NameOfKitchenInvPrinter),
                new OleDbParameter("@KitchenInvPaperSize", s.KitchenInvPaperSize),

                new OleDbParameter("@IsEnabledPOSWithPV", s.EnablePOSWithPV),
                new OleDbParameter("@IsEnablePOSPrintConfirmation", s.EnablePOSPrintConfirmation),
                new OleDbParameter("@IsEnabledPOSWithDQW", s.EnablePOSWithDQW),
                new OleDbParameter("@IsEnabledPOSWithCS", s.EnablePOSWithCS),
                new OleDbParameter("@CustomerScreenImgsDir", s.CustomerScreenImgsDir),
                new OleDbParameter("@WindowIcon", s.AppImageIcon),
                
                new OleDbParameter("@PremisesId", s.PremisesId),
            });

            // False means no row had that ID. Database errors are not caught here or in
            // SqlCommandExec, so they reach the caller as exceptions.
            return new SqlQueries().SqlCommandExec(cmd);
        }

        /// <summary>
        /// Loads the settings row whose PremisesId column equals pId, or returns null when there is
        /// none. If several rows share the premises, only the first is read.
        /// </summary>
        public Setting SelectSingleAppSetting(int pId)
        {
            Setting s = null;

            OleDbCommand cmd = new OleDbCommand();
            // pId is an int, so the concatenated text holds only a number, e.g. 3 gives "... where
            // PremisesId = 3".
            cmd.CommandText = "select * from AppSettings where PremisesId = " + pId;

            // SqlQueries only runs non-queries, so this method opens its own connection for the
            // reader. The connection and the command are disposed when these blocks end.
            using (OleDbConnection oCon = new OleDbConnection(new DbConn().ConnectionString()))
            {
                using (OleDbCommand oCmd = cmd)
                {
                    oCmd.Connection = oCon;
                    // A newly created connection starts closed, so this check always leads to
                    // Open.
                    if(oCon.State != System.Data.ConnectionState.Open)
                    {
                        oCon.Open();
                    }

                    using (OleDbDataReader reader = oCmd.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            // HasRows is checked first, so an empty result leaves s null and
                            // nothing is read.
                            reader.Read();
                            // Columns are read by name. A DBNull text column becomes an empty
                            // string through ToString, but a NULL in either receipt count makes
                            // Convert.ToInt32 throw InvalidCastException. PremisesId is not read
                            // back, so it is null on the returned object. PCImage comes from
                            // CommonUE.GetProfileImage, given the same WindowIcon text and a pack
                            // URI for the bundled app logo.
                            s = new Setting()
                            {
                                ID = reader["ID"].ToString(),
                                ControlBackGroundColor = reader["BtnsBordersColor"].ToString(),
                                ControlTextColor = reader["TextColor"].ToString(),
                                ControlTopBarColor = reader["WindowTopBarColor"].ToString(),

                                EnableCustomerReceipt = reader["IsEnabledCustomerReceipt"].ToString(),
                                NumberOfCustomerReceipts = Convert.ToInt32(reader["NumberOfCustomerReceipt"]),

                                CustomerInvPaperSize = reader["CustomerInvPaperSize"].ToString(),
                                CustomerInvPrintOpt = reader["CustomerInvPrintOpt"].ToString(),
                                NameOfCustomerInvPrinter = reader["CustomerInvPrinterName"].ToString(),

                                EnableKitchenReceipt = reader["IsEnabledKitchenReceipt"].ToString(),
                                NumberOfKitchenReceipts = Convert.ToInt32(reader["NumberOfKitchenReceipt"]),

                                KitchenInvPaperSize = reader["KitchenInvPaperSize"].ToString(),
                                KitchenInvPrintOpt = reader["KitchenInvPrintOpt"].ToString(),
                                NameOfKitchenInvPrinter = reader["KitchenInvPrinterName"].ToString(),

                                EnablePOSWithPV = reader["IsEnabledPOSWithPV"].ToString(),
                                EnablePOSPrintConfirmation = reader["IsEnablePOSPrintConfirmation"].ToString(),
                                EnablePOSWithDQW = reader["IsEnabledPOSWithDQW"].ToString(),
                                EnablePOSWithCS = reader["IsEnabledPOSWithCS"].ToString(),
                                CustomerScreenImgsDir = reader["CustomerScreenImgsDir"].ToString(),
                                AppImageIcon = reader["WindowIcon"].ToString(),
                                PCImage = new CommonUE().GetProfileImage(reader["WindowIcon"].ToString(), "pack://application:,,,/assets/_imgs/appLogo.ico")
                            };
                        }
                    }
                }
            }

            // Null here means the premises has no settings row, so callers must check before using
            // the result.
            return s;
        }
    }
}
