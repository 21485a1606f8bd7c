/*
 * Saves passbook transaction rows and reads passbook lines along with the account and party
 * details that go with them. post writes the whole dataset directly and then runs the head-office
 * update for PBookTran, both inside one ReadCommitted transaction. Each read method opens a
 * connection, runs a single text query and returns the resulting dataset. The list and address
 * queries append a caller-supplied condition after WHERE as given, while the lookup by ID escapes
 * quotes in the ID itself.
 */
using System;
using System.Data;
using Mid.DS;
using Mid.BO;
using DataAccess;
using SmUtils;
using Common;

namespace Mid.DAL
{
    public class PassBookDB
    {
        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal; a null input returns null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public bool post(DataSet ds, EntryEnum entry)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction transaction = null;

            try
            {
                using (IDbConnection connection = dataBase.GetConnection())
                {
                    // Both updates run under this transaction, so a failure in the second leaves
                    // the first uncommitted as well.
                    transaction = connection.BeginTransaction(IsolationLevel.ReadCommitted);

                        // updateDataSetDirect receives the whole dataset with no table name. The
                        // head-office step that follows is limited to the PBookTran table and its
                        // PBookTranId key.
                        dataBase.updateDataSetDirect(ds, EntryEnum.New, transaction);

                        dataBase.UpdateDataForHO(ds, EntryEnum.New, transaction, "PBookTran", "PBookTranId");

                    transaction.Commit();
                    return true;
                }
            }
            catch
            {
                // A bare throw rethrows the same exception with its stack trace intact. The
                // finally block then disposes the uncommitted transaction.
                throw;
            }
            finally
            {
                if (transaction != null)
                    transaction.Dispose();
            }
        }

        public DataSet getPbookTranList(string condSTring)
        {
            // Only rows with R and T both 0 are listed. condSTring is joined with AND, so it must
            // be a complete SQL boolean expression; an empty value would leave a dangling AND.
            string selectCommand = "SELECT PBookTranID, AcmastId, AcHeadId, AcSubId, Tdt, EndTranNo, EndPBLine FROM PBookTran " + Settings.dbNoLockString +
                                   " WHERE R = 0 AND T = 0 AND " + condSTring;
            DataSet ds;

            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                ds = dataBase.ExecuteDataset(connection, CommandType.Text, selectCommand);
            }

            return ds;
        }

        public DataSet getPassBookAddress(string paraCondition)
        {
            // Every join is a left join, so each AcSubAll row matching paraCondition appears even
            // without a mode code, AcSubK row, pledged land, note or land type. AcSubK rows match
            // on the trimmed language setting, and a null PartyLang also counts as a match. An
            // account with two pledgeland rows and two AcNote rows yields four result rows, one
            // per combination.
            string queryString = "SELECT AcSubAll.PartymastId, " +
                " AcSubAll.Account,AcSubAll.ShortAc, AcSubAll.Pfix, " +
                " AcSubAll.Pzero,AcSubAll.Vcno,AcSubAll.Sfix,AcSubAll.salute,AcSubAll.Name, " +
                " AcSubAll.Prelation, AcSubAll.Pname, AcSubAll.DoorNo, AcSubAll.Add1, " +
                " AcSubAll.Add2, AcSubAll.Add3, AcSubAll.Post,AcSubAll.PinCode, " +
                " AcSubAll.BirthDt, AcSubAll.Minor, AcSubAll.AcOpenDt, AcSubAll.AcPfix, " +
                " AcSubAll.AcParentName, AcSubAll.AcActId, AcSubAll.PartyNo , plcodemast.plcodeName as ModeOfOperation,  " +
                " AcSubK.SaluteK, AcSubK.NameK, AcSubK.PNameK, AcSubK.Add1K, " +
                " AcSubK.Add2K, AcSubK.Add3K, AcSubK.PostK , acsuball.memacpfix,acsuball.memberno,acsuball.memshortac, acsuball.memacparentname" +
                " ,acsuball.memacparentnamek , AcSubAll.MobileNo, allmast.name as LndType , SarveNo,Theerve,pledgeland.Remark as LandRemark" +
                " ,Extent,LndOwner,East,West,North,South,LandAmount,BldgAmount ,AcNote.Note " +
                " FROM AcSubAll " + Settings.dbNoLockString + " left join plcodemast  " + Settings.dbNoLockString +
                " on AcSubAll.OperateType =  plcodemast.intcode and plcodeMast.PLentityID ='#MODEOPERATION'  " +
                " and plcodeMast.type = 2 LEFT OUTER JOIN AcSubK " + Settings.dbNoLockString + " ON AcSubAll.AcMastId" +
                " = AcSubK.AcMastId  AND AcSubK.Lang ='"+Settings.generalSetting.lang.Trim() +
                "' AND (AcSubK.PartyLang IS NULL OR AcSubK.PartyLang ='"+Settings.generalSetting.lang.Trim() +
                "') left join pledgeland on AcSubAll.AcMastId = pledgeland.AcMastId and pledgeland.R = 0 and pledgeland.T = 0" +
                " left join AcNote on AcSubAll.AcMastId = AcNote.AcMastId and AcNote.R = 0 and AcNote.T = 0" +
                " Left Join Allmast on PledgeLand.landtypeid= allmast.allmastid " +
                " and allmast.type = 2  and allmast.entityid = '#LANDTYPE' WHERE " +
                paraCondition;

            DataBase database = new DataBase();
            DataSet parametersDS ;
            using (IDbConnection connection = database.GetConnection())
            {
                parametersDS = database.ExecuteDataset(connection, CommandType.Text, queryString);
            }

            return parametersDS;


        }

        public DataSet getMultiColPassBookAddress(string paraCondition)
        {
            // Reads PartyAll rather than AcSubAll, so the result carries party details without
            // account columns. The PartyAddk join has no language filter, so a party with several
            // PartyAddk rows appears once for each of them.
            string queryString = "SELECT PartyAll.PartymastId, PartyAll.PartyNo, PartyAll.Vcno,PartyAll.Sfix, " +
                " PartyAll.salute,PartyAll.Name," +
                " PartyAll.Prelation, PartyAll.Pname, PartyAll.DoorNo, " +
                " PartyAll.Add1, PartyAll.Add2, PartyAll.Add3, PartyAll.Post,PartyAll.PinCode, " +
                " PartyAll.BirthDt, PartyAll.Minor, PartyAll.Dt, " +
                " PartyAddk.SaluteK, " +
                " PartyAddk.NameK, PartyAddk.PNameK, PartyAddk.Add1K, PartyAddk.Add2K, " +
                " PartyAddk.Add3K, PartyAddk.PostK , PartyAll.MobileNo,PartyAll.MemberNo,PartyAll.MemHdPfix ,PartyAll.MemId" +

                " FROM PartyAll " + Settings.dbNoLockString +
                " LEFT OUTER JOIN PartyAddk " + Settings.dbNoLockString + " ON" +
                " PartyAll.PartyMastID = PartyAddk.PartyMAstID " +

                " WHERE " +
                paraCondition;

            DataBase database = new DataBase();
            DataSet parametersDS;
            using (IDbConnection connection = database.GetConnection())
            {
                parametersDS = database.ExecuteDataset(connection, CommandType.Text, queryString);
            }

            return parametersDS;


        }
        public DataSet getPBookTranByID(string strPbookTranId)
        {
            // Returns every column of the PBookTran row with this ID. Unlike getPbookTranList, it
            // applies no R or T filter.
            string queryString = "SELECT * FROM PBookTran " + Settings.dbNoLockString +
                                 " WHERE PBookTranID = '" + EscapeSql(strPbookTranId) + "'";
            DataSet ds;

            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                ds = dataBase.ExecuteDataset(connection, CommandType.Text, queryString);
            }

            return ds;
        }
        public PassBookDB()
        {
        }
    }
}
