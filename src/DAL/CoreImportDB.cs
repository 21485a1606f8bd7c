/*
 * Database helpers for an account import: running a caller-built update statement, reading the
 * field names stored for a table, reading a location's IsCore flag, listing open accounts that
 * still carry a prefix or suffix, and writing new account numbers back. Every method creates its
 * own DataBase and connection and releases the connection before returning. The last two methods
 * pair up: getPfixSfixAccounts selects the columns that updateNewAcNo later reads from each row by
 * name, such as AcMastId, Account, vcno, pzero and accountk.
 */
using System;

using System.Data;

using BIL;
using DataAccess;
using Common;
namespace Mid.DAL
{
    public class CoreImportDB
    {


        /// <summary>
        /// Runs updtString as one statement with no transaction and returns true when it completes;
        /// any failure is rethrown as a new Exception carrying only the original message, so
        /// callers never receive false.
        /// </summary>
        public bool post(string updtString)
        {
            
            DataBase db = new DataBase();

            try
            {
                using (IDbConnection ocon = db.GetConnection())
                {
                    db.ExecuteNonQuery(ocon, CommandType.Text, updtString);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            
        }
        public DataSet getFieldList(string strTblName)
        {
            
            string strCommandStr;
            // A null table name becomes an empty string, and single quotes are doubled so the
            // value stays inside the SQL literal, for example a'b is sent as 'a''b'.
            strCommandStr = " SELECT Name from fieldlist where tblname ='" + (strTblName ?? string.Empty).Replace("'", "''") + "'";
            DataBase imgDB = new DataBase();
            DataSet ds;
            using (IDbConnection ocon = imgDB.GetConnection())
            {
                ds = imgDB.ExecuteDataset(ocon, CommandType.Text, strCommandStr);
            }
            return ds;
        }
        public int getIsCoreByLocSecID(string strLocSecID)
        {
            // This function returns 1 if core else 0
            string strCommandStr;
            strCommandStr = "SELECT IsCore FROM LocSec " + Settings.dbNoLockString + " WHERE LocSecID ='" + (strLocSecID ?? string.Empty).Replace("'", "''") + "'";
            DataBase dataBase = new DataBase();
            // The connection is created before the try and disposed in finally, so it is released
            // even when the query or the int.Parse of the scalar result throws.
            IDbConnection dataConn = dataBase.GetConnection();
            int ibool;
            try
            {
                
                object obj = dataBase.ExecuteScalar(dataConn, CommandType.Text, strCommandStr);
                ibool = int.Parse(obj.ToString());
            }
            finally
            {
                if (dataConn != null)
                    dataConn.Dispose();
            }

            return ibool;
        }
        public  DataSet getPfixSfixAccounts(string strCondiString)
        {
            // strCondiString is pasted unaltered after WHERE and followed by AND, so it must be a
            // complete predicate. Blank Pfix and Sfix and zero vcno and NoEntryType are selected
            // as placeholder columns; only type 3 accounts that are open, have R and T equal to 0
            // and have a non-empty pfix or sfix are returned, each with its parent account's name
            // as AcGroup.
            string CommandStr = " select account.Account as AcGroup, Acmast.AcMastId,Acmast.Account,Acmast.EccNo as RefNo  ,Acmast.pfix as oldPfix,Acmast.sfix as oldSfix,'' as Pfix,'' as Sfix, Acmast.nomastid,0 as vcno, 0 as NoEntryType ,Acmast.locid ,Acmast.secid,Acmast.acParentid,Acmast.isfromCenter,Acmast.pzero, Acmast.accountk " +
                                   "from AcMast inner join account on Acmast.Acparentid = account.acmastid  where  " + strCondiString +
                                   " and   (isnull(Acmast.pfix,'') <>'' or isnull(Acmast.sfix,'')<>'' ) and Acmast.type = 3 and  Acmast.isclosed = 0 and Acmast.r = 0 and Acmast.t = 0 " +
                                   " ";

            DataBase imgDB = new DataBase();
            DataSet ds;
            using (IDbConnection ocon = imgDB.GetConnection())
            {
                ds = imgDB.ExecuteDataset(ocon, CommandType.Text, CommandStr);
            }

            return ds;
        }
        public bool updateNewAcNo(DataSet ds)
        {
            DataBase imgDB = new DataBase();
            IDbTransaction tran = null;
            NomastDB nomDB = new NomastDB();
            try
            {
                using (IDbConnection ocon = imgDB.GetConnection())
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Each row gets its own transaction, committed at the end of that row, so
                        // when a later row fails the rows already processed stay saved.
                        tran = ocon.BeginTransaction(IsolationLevel.ReadCommitted);
                        String CommandStr = " UPDATE AcMast SET ECCNo = '" + dr["Account"].ToString().Replace("'", "''") + "' WHERE AcMastID ='" + Convert.ToString(dr["AcMastId"]).Replace("'", "''") + "'";
                        imgDB.ExecuteNonQuery(tran, CommandType.Text, CommandStr);

                        // The row's current Account was just copied into ECCNo, the column
                        // getPfixSfixAccounts returns as RefNo. createNewAccountNumber shares this
                        // transaction and DataBase, and the UPDATE after it stores whatever
                        // Account, VCNO, Pzero and Accountk the row then holds, clearing pfix and
                        // sfix.
                        nomDB.createNewAccountNumber(dr, tran,imgDB);

                        // PFIX and SFix For Temp Purpose and Will be Reset

                        CommandStr = "UPDATE AcMast  set Account = '" + Convert.ToString(dr["Account"]).Replace("'", "''") + "' , VCNO = " + dr["VCNO"] + ",pfix = '',sfix = '',  Edt = getdate(), pzero = '" + dr["Pzero"].ToString().Replace("'", "''") + "', Accountk = '" + dr["Accountk"].ToString().Replace("'", "''") + "'  WHERE acmastid ='" + Convert.ToString(dr["AcMastId"]).Replace("'", "''") + "'";
                        imgDB.ExecuteNonQuery(tran, CommandType.Text, CommandStr);
                        tran.Commit();
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }

        }
    }
}
