/*
 * Saves and reads AcMast account records used as books, together with their AcExtra, AcSub and
 * AcSubSum data. post checks and numbers the account, records its number in LogMast and writes the
 * dataset in one transaction. The getters build SELECTs from escaped IDs or caller-supplied
 * conditions and return DataSets or a single ID. getBookMastBalance sums AcSubSum balances per
 * sub-account and attaches address and local-language name fields.
 */
using System;
using System.Data;
using DataAccess;
using Common;
using Mid.DS;

namespace Mid.DAL
{
    public class BookMastDB
    {
        /// <summary>
        /// The dataset must hold an AcMast row and a LogMast row. prepareDsForUpdation runs before
        /// the connection opens, so it is outside the transaction.
        /// </summary>
        public bool post( BookMastDS bookMastDS, EntryEnum entry)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction tran = null;
            NomastDB nomastDB = new NomastDB();
            try
            {
                DataRow acMastRow = bookMastDS.Tables["Acmast"].Rows[0];
                dataBase.prepareDsForUpdation(bookMastDS, "AcMast", entry);
                using (IDbConnection cn = dataBase.GetConnection())
                {
                    tran = cn.BeginTransaction(IsolationLevel.ReadCommitted);
                    // A new number is created before the duplicate check, so a freshly generated
                    // number is checked as well.
                    if (entry == EntryEnum.Added)
                        nomastDB.createNewAccountNumber(acMastRow, tran, dataBase);

                    // A false result throws before any update, so Commit is never reached and
                    // nothing is written.
                    if (!nomastDB.validateDuplicateAccountNumber(acMastRow, entry, tran, dataBase))
                    {
                        throw new Exception("DUPLICATE ACCOUNT NUMBER: " + acMastRow["Account"].ToString());
                    }
                    dataBase.TrackUpdate(bookMastDS, entry, tran, "AcMast", "AcMastId");

                    // Copies the account number into the log row after TrackUpdate and before
                    // UpdateDataset, so the value is in the dataset when the rows are written.
                    bookMastDS.Tables["LogMast"].Rows[0]["LogDesc"] = bookMastDS.Tables["AcMast"].Rows[0]["Account"];
                    dataBase.UpdateDataset(bookMastDS, entry, tran, "AcMast", "AcMastId");
                    dataBase.UpdateDataForHO(bookMastDS, entry, tran, "AcMast", "AcMastId");
                    tran.Commit();
                    return true;
                }
            }
            catch (Exception e)
            {
                // Errors go to the caller as they are, not wrapped in DALException.
                throw e;
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }



        }
        public void fillByID(BookMastDS bookMastDS, string acMastID)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(bookMastDS, cn, "AcMastId", acMastID);
            }
        }
        /// <summary>
        /// Single quotes in acMastID are doubled and null becomes an empty string; only rows with R
        /// = 0 and T = 0 are returned.
        /// </summary>
        public DataSet getByAcMastID(string acMastID)
        {
            string sql = "SELECT AcMast.* FROM AcMast " + Settings.dbNoLockString +
                " WHERE AcMast.R = 0 and AcMast.T=0 AND AcMast.AcMastId='" + (acMastID ?? string.Empty).Replace("'", "''") + "'";
            DataBase db = new DataBase();
            using (IDbConnection cn = db.GetConnection())
            {
                return db.ExecuteDataset(cn, CommandType.Text, sql);
            }
        }
        /// <summary>
        /// Same as getByAcMastID except that T is not filtered, so rows with T set are also
        /// returned.
        /// </summary>
        public DataSet getEntityProperty(string acMastID)
        {
            string sql = "SELECT AcMast.* FROM AcMast " + Settings.dbNoLockString +
                " WHERE (AcMast.R = 0) AND AcMast.AcMastId='" + (acMastID ?? string.Empty).Replace("'", "''") + "'";
            DataBase db = new DataBase();
            using (IDbConnection cn = db.GetConnection())
            {
                return db.ExecuteDataset(cn, CommandType.Text, sql);
            }
        }        
        /// <summary>
        /// The inner join leaves out accounts without an AcExtra row; T is returned as a column,
        /// not filtered.
        /// </summary>
        internal DataSet getBookMastListByCondi(string strCondi)
        {
            string sql = "SELECT AcMast.AcMastId, AcMast.Name, AcMast.PName, AcMast.MobileNo, AcMast.CategoryId, AcExtra.LicExpDt, AcMast.T FROM AcMast " + Settings.dbNoLockString + " inner join AcExtra on AcMast.AcMastId=AcExtra.AcMastId  WHERE AcMast.R = 0 AND " + strCondi;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(cn, CommandType.Text, sql);
            }
        }
        public DataSet getBookingDateList(string strCondi)
        {
            string sql = "SELECT AcMast.AcMastId, AcMast.Name, AcExtra.LicExpDt" +
                " FROM AcMast " + Settings.dbNoLockString +
                " inner join AcExtra on AcMast.AcMastId=AcExtra.AcMastId " +
                " WHERE AcMast.R = 0 and AcMast.T=0 AND AcMast.AcActId='#BM' AND " + strCondi;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(cn, CommandType.Text, sql);
            }
        }

        /// <summary>
        /// Returns the first matching ID, or an empty string; a DBNull result also becomes empty
        /// because its ToString is empty.
        /// </summary>
        internal string getAcMastIdByCondi(string condi)
        {
            string sql = "SELECT AcMast.AcMastId" +
                " FROM AcMast " + Settings.dbNoLockString +
                " inner join AcExtra on AcMast.AcMastId=AcExtra.AcMastId " +
                " WHERE AcMast.R = 0 and AcMast.T=0 AND AcMast.AcActId='#BM' AND " + condi;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                object val = dataBase.ExecuteScalar(cn, CommandType.Text, sql);
                return val == null ? string.Empty : val.ToString();
            }
        }

        public DataSet getBookMastBalance(string condiString, string balCondiString, string dtCondiString, string orderString)
        {
            // Null, empty or the placeholder "1=1" all fall back to the default book order.
            if (orderString == null || orderString == String.Empty || orderString == "" || orderString == "1=1")
            {
                orderString = "AcSub.BrPfix,AcSub.PrintOrder,AcSub.Pfix,AcSub.Vcno,AcSub.Sfix";
            }

            DataBase dataBase = new DataBase();
            // Replace is case-sensitive, so only lowercase "voucher" is changed: "voucher.Dt <= x"
            // becomes "acsubsum.Dt <= x", but "Voucher.Dt" stays as it is.
            condiString = condiString.Replace("voucher", "acsubsum");
            // Sums the balance per AcMastId, AcHeadId and AcSubId group, so each sub-account gives
            // one balance row.
            string ledBalTable = "(SELECT AcSubSum.AcMastId, AcSubSum.AcHeadId, AcSubSum.AcSubId, "+
                " SUM(AcSubSum.bal) As Bal FROM AcSubSum  "+ Settings.dbNoLockString + "  WHERE " 
                + condiString + " GROUP BY AcSubSum.AcMastId,AcSubSum.AcHeadId, AcSubSum.AcSubId) AS LedgBalance";

            // The inner join on AcSub with T = 0 drops balances of flagged sub-accounts. AcSubK
            // rows match the current language, with PartyLang either null or equal to it.
            // balCondiString and dtCondiString are joined by "and", so both must be non-empty
            // conditions.
            string sql = "SELECT LedgBalance.AcMastId,LedgBalance.AcHeadId,LedgBalance.AcSubId, "+
                " ISNULL(LedgBalance.Bal,0) AS Bal, AcSub.Account, AcSub.Pfix, AcSub.Pzero, AcSub.Vcno, AcSub.Sfix,AcSub.ShortAc, " +
                " AcSub.PartyMastId, AcSub.salute, AcSub.Name, AcSub.Prelation, AcSub.Pname, " +
                " AcSub.DoorNo, AcSub.Add1, AcSub.Add2, AcSub.Add3, AcSub.Post, " +
                " AcSub.PinCode, AcSub.AcOpenDt,AcSub.EccNo As RefNo, " +
                " AcSub.BrPfix, AcSub.BrName, AcSub.LocId,AcSub.contactperson, " +
                " AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK, AcSubK.SaluteK," + 
                "AcSub.AcSuperId,AcSub.AcParentName,AcSub.AcParentNameK, AcSub.LicExpDt, AllMast.Name BookPurpose, AcSub.IgnorePay " + 
                " FROM " + ledBalTable + " INNER JOIN AcSub  " + Settings.dbNoLockString +
                "  ON LedgBalance.AcSubId = AcSub.AcmastId and AcSub.T=0" +
                " LEFT OUTER JOIN AcSubK  " + Settings.dbNoLockString +
                "  ON AcSub.AcmastId = AcSubK.AcmastId " +
                " AND AcSubK.LANG ='" + Settings.generalSetting.lang.Trim() +
                "' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='" + Settings.generalSetting.lang.Trim() + "')" +
                " Left Outer Join AllMast " + Settings.dbNoLockString +  "  ON AcSub.BookPurposeId = AllMast.AllMastId " +
                " WHERE " + balCondiString  + " and " + dtCondiString +
                " ORDER BY " + orderString;
            using (IDbConnection cn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(cn, CommandType.Text, sql);
            }
        }
    }
}
