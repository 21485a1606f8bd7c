/*
 * Reads and writes document issue register entries. post saves a typed DocIssueRegDS through four
 * DataBase calls that share one read-committed transaction and commit together, each given
 * DocIssueReg as table and DocIssueRegId as key; fillByID loads one entry into a caller's DataSet,
 * and the two query methods return only rows whose R flag is 0.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;

using BIL;
using DataAccess;
using Common;

namespace Mid.DAL
{
    public class DocumentIssueRegisterDB
    {
        public bool post(Mid.DS.DocIssueRegDS docIssueRegDS, EntryEnum entry)
        {
            DataBase imgDB = new DataBase();
            IDbTransaction tran = null;
            try
            {
                using (IDbConnection ocon = imgDB.GetConnection())
                {
                    tran = ocon.BeginTransaction(IsolationLevel.ReadCommitted);
                    //update parent table
                    imgDB.prepareDsForUpdation(docIssueRegDS, "DocIssueReg", entry);
                    imgDB.TrackUpdate(docIssueRegDS, entry, tran, "DocIssueReg", "DocIssueRegId");
                    imgDB.UpdateDataset(docIssueRegDS, entry, tran, "DocIssueReg", "DocIssueRegId");
                    //Update HO Data
                    imgDB.UpdateDataForHO(docIssueRegDS, entry, tran, "DocIssueReg", "DocIssueRegId");
                    
                    tran.Commit();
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
        public void fillByID(Mid.DS.DocIssueRegDS docIssueRegDS, string DocIssueRegID)
        {

            DataBase imgDB = new DataBase();
            using (IDbConnection ocon = imgDB.GetConnection())
            {
                imgDB.FillDatasetByID(docIssueRegDS, ocon, "DocIssueRegID", DocIssueRegID);
            }
            return;
        }

        public DataSet getentityproperty(string DocIssueRegID)
        {
            string strCommandStr ;

            // Quotes in the ID are doubled and a null ID becomes an empty string, which matches
            // only an entry with an empty ID.
            strCommandStr = "SELECT DocIssueReg.* FROM DocIssueReg " + Settings.dbNoLockString + " WHERE (DocIssueReg.R = 0) AND DocIssueReg.DocIssueRegId='" + (DocIssueRegID ?? string.Empty).Replace("'", "''") + "'";
        
           
            DataSet ds;
            DataBase db = new DataBase();
            using (IDbConnection ocon = db.GetConnection())
            {
                ds = db.ExecuteDataset(ocon, CommandType.Text, strCommandStr);
            }
            
            return ds;
        }
        public DataSet getDocIssueList(string strCondi)
        {
            // DocType 0 is shown as ID CARD ISSUE and every other value, NULL included, as SHARE
            // CERTIFICATE ISSUE. AcSub is left-joined with its R and T tests in the ON clause, so
            // an entry without a matching live sub-account still appears with null AcNo and Name,
            // while Account and LocSec must match.
            string strCommandStr = "select DocIssueRegID,Account.Account as AcHead, Acsub.Account as AcNo, Acsub.Name " +
            ",LocSec.name as Branch,Dt,LedgerSlNo,IssueDt,Remark " +
            ",(case when doctype = 0 then 'ID CARD ISSUE' else 'SHARE CERTIFICATE ISSUE' end)" +
            " as DocType " +
            "from DocIssueReg inner join Account on DocIssueReg.AcMastID = Account.Acmastid " +
            " left " +
            " join  acsub on DocIssueReg.AcSubID  = acsub.AcMastId and AcSub.R = 0 and  acsub.T = 0 " +
            " inner join LocSec on locsec.locsecid = DocIssueReg.locid ";
            // strCondi is appended unaltered after AND, so it must be a complete SQL predicate.
            strCommandStr += " where DocIssueReg.R = 0 and DocIssueReg.T = 0 " +
                " and " + strCondi;
            

                 DataSet ds;
            DataBase imgDB = new DataBase();
            using (IDbConnection ocon = imgDB.GetConnection())
            {
                ds = imgDB.ExecuteDataset(ocon, CommandType.Text, strCommandStr);
            }

            return ds;
        }

    }
}
