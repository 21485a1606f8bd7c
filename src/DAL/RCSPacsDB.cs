/*
 * Reads and saves RcsMast records and builds the report queries around them. It covers masters,
 * their detail rows, share memberships, and loans with balances or principal issued and recovered.
 * The post method is the only one that writes: it runs the dataset updates inside one transaction,
 * with a duplicate check that rejects a second master for the same date and location. Every other
 * method creates its own DataBase, opens a connection in a using block, and runs one text SQL
 * statement. Single values placed in the SQL pass through quoteValue, while filter strings from
 * callers are appended to the WHERE clause as given.
 */
using Common;
using DataAccess;
using Mid.DS;
using System;
using System.Data;

namespace Mid.DAL
{
    /// <summary>
    /// Has no fields, so instances hold no state between calls; each method gets its own DataBase
    /// and connection.
    /// </summary>
    class RCSPacsDB
    {

        /// <summary>
        /// Saves the RcsMast dataset for the given entry mode and returns true once committed; any
        /// failure is rethrown rather than returned as false.
        /// </summary>
        public Boolean post(RCSPacsDS rCSPacsDS,
                            EntryEnum entry)
        {
            DataBase dataBase = new DataBase();
            IDbTransaction tran = null;
            try
            {
                using (IDbConnection cn = dataBase.GetConnection())
                {
                    // All later steps that take tran share this one ReadCommitted transaction, so
                    // they commit together.
                    tran = cn.BeginTransaction(IsolationLevel.ReadCommitted);
                    dataBase.prepareDsForUpdation(rCSPacsDS, "RcsMast", entry);
                    // Runs before the duplicate check and the update, so it sees the dataset as
                    // prepared and not yet written.
                    dataBase.TrackUpdate(rCSPacsDS, entry, tran, "RcsMast", "RcsMastId");
                    // Only the first RcsMast row is checked, and a duplicate throws before
                    // UpdateDataset, so nothing from this save is committed.
                    if (!validateDuplicateRCSRep(rCSPacsDS.Tables["RcsMast"].Rows[0], entry, tran, dataBase))
                        throw new Exception("DUPLICATE ENTRY, ALREADY PROCESSED FOR THIS DATE");
                    dataBase.UpdateDataset(rCSPacsDS, entry, tran, "RcsMast", "RcsMastId");
                    // Runs after the main update in the same transaction, so a failure here
                    // prevents the commit of the main update too.
                    dataBase.UpdateDataForHO(rCSPacsDS, entry, tran, "RcsMast", "RcsMastId");
                    tran.Commit();
                    return true;
                }
            }
            catch (Exception ee)
            {
                // Rethrows every exception, including the duplicate-entry one, to the caller.
                throw ee;
            }
            finally
            {
                // tran is still null if GetConnection or BeginTransaction threw; otherwise it is
                // disposed whether or not Commit ran.
                if (tran != null)
                    tran.Dispose();
            }
        }

        /// <summary>
        /// Fills the typed dataset with the rows keyed by rcsMastId, passing the open connection to
        /// the shared helper.
        /// </summary>
        public void fillByID(RCSPacsDS rCSPacsDS, string rcsMastId)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                dataBase.FillDatasetByID(rCSPacsDS, cn, "RcsMastId", rcsMastId);
            }
        }

        /// <summary>
        /// Returns false when another master already exists for the row's Dt and LocId. For a new
        /// entry, any match fails. For an edit, only a match with a different id fails. For
        /// example, editing "A" when the lookup finds "A" passes, but if it finds "B" it fails.
        /// </summary>
        private Boolean validateDuplicateRCSRep(DataRow rcsMastRow,
                                   EntryEnum entry, IDbTransaction tran,
                                   DataBase dataBase)
        {
            Boolean blFlag = true;
            String strMastId;

            // The date is normalised with Utility.CleanDate and both values have quotes doubled
            // before being embedded in the filter text.
            strMastId = getRcsMastID("Dt ='" + quoteValue(Utility.CleanDate(rcsMastRow["Dt"].ToString())) + "'" +
                                     " AND LocId ='" + quoteValue(rcsMastRow["LocId"].ToString()) + "'");
            // getRcsMastID returns String.Empty rather than null when nothing matches, so this
            // branch runs only when a row exists. Only the first id returned by the scalar query
            // is compared.
            if (strMastId != null && strMastId != String.Empty)
            {
                if (entry == EntryEnum.New)
                    blFlag = false;
                else if (strMastId != rcsMastRow["RcsMastID"].ToString())
                    blFlag = false;
            }
            return blFlag;
        }

        /// <summary>
        /// Turns null into an empty string and doubles each single quote, so O'Neil becomes O''Neil
        /// inside a quoted SQL literal.
        /// </summary>
        private static String quoteValue(String value)
        {
            return (value ?? String.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Returns the RcsMastID from the first row matching the raw filter, using its own
        /// connection; the caller must quote any values in the filter.
        /// </summary>
        private String getRcsMastID(String filterCondiString)
        {
            string cmsString;

            cmsString = "SELECT RcsMastID FROM RcsMast " + Settings.dbNoLockString +

                        " WHERE " + filterCondiString;

            object tempObject;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                tempObject = dataBase.ExecuteScalar(cn, CommandType.Text, cmsString);
            }

            // ExecuteScalar gives null when no row comes back and DBNull.Value when the column is
            // NULL; both map to an empty string.
            return ((tempObject == null || tempObject == DBNull.Value) ?
                              String.Empty : tempObject.ToString());
        }


        /// <summary>
        /// Returns every column of the master with this id; if there is none, the result is simply
        /// empty.
        /// </summary>
        public DataSet getentityproperty(String rcsMastId)
        {
            string sqlCmdString;

            sqlCmdString = "SELECT RcsMast.* FROM RcsMast " + Settings.dbNoLockString +
                           " WHERE RcsMastId ='" + quoteValue(rcsMastId) + "'";

            DataSet myDataSet;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                myDataSet = (DataSet)dataBase.ExecuteDataset(cn, CommandType.Text, sqlCmdString);
            }
            return myDataSet;
        }

        /// <summary>
        /// filterString must be a complete SQL predicate because it follows WHERE directly; rows
        /// come back newest date first.
        /// </summary>
        public DataSet getRcsMastList(string filterString)
        {
            string sqlCmdString;

            sqlCmdString = "SELECT RcsMastId,Dt, LocID FROM RcsMast " + Settings.dbNoLockString +

                           " WHERE " + filterString + " ORDER BY DT DESC";

            DataSet myDataSet;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                myDataSet = (DataSet)dataBase.ExecuteDataset(cn, CommandType.Text, sqlCmdString);
            }
            return myDataSet;
        }

        /// <summary>
        /// Lists share accounts matching the filter whose closing balance is nonzero. The balance
        /// comes from the prefixed SubAcClBal function at date with the year-start date. ISNULL
        /// turns a NULL balance into 0, so such accounts are left out. Only date is passed through
        /// CleanDate; yrStartDt is used as given.
        /// </summary>
        public DataSet getRCSPACSMemberShipList(String filterString,
                                                String date, String yrStartDt)
        {
            date = Utility.CleanDate(date);
            string cmsString;
            cmsString = "SELECT ShareViewAll.AcMastId, ShareViewAll.Account,ShareViewAll.AcParentId, " +
                         "ShareViewAll.CasteId,ShareViewAll.sex, " +
                         "ShareViewAll.CategoryId,Caste.AllActId AS CasteActId, Category.AllActId AS CategoryActId " +
                         "FROM ShareViewAll " +
                         "LEFT OUTER JOIN  Category ON ShareViewAll.CategoryId = Category.CategoryId " +
                         "LEFT OUTER JOIN  Caste ON ShareViewAll.CasteId = Caste.CasteId  WHERE " + filterString +
                         " AND ISNULL(" + Settings.dbFuncPfix +
                         "SubAcClBal(ShareViewAll.AcmastId,ShareViewAll.AcParentId,'" + quoteValue(date) + "','"
                         + quoteValue(yrStartDt) + "','#ALL','#ALL'),0) <>0";

            DataSet myDataSet;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                myDataSet = (DataSet)dataBase.ExecuteDataset(cn, CommandType.Text, cmsString);
            }
            return myDataSet;
        }

        /// <summary>
        /// Loads the most recent master for the location strictly before date. When none exists, it
        /// returns a DataSet with no tables, so callers must check Tables.Count before reading.
        /// </summary>
        public DataSet getLastRcsMast(string date,string strLocID)
        {
            String lastRcsMastId = getLastRcsMastId(date,strLocID);
            DataSet myDataSet = new DataSet();

            // getLastRcsMastId returns an empty string for both no row and a NULL id, so either
            // case skips the query.
            if (lastRcsMastId != "")
            {
                string cmsString;

                cmsString = "SELECT RcsMast.* FROM  RcsMast " + Settings.dbNoLockString +
                            " WHERE RcsMast.RcsMastId ='" + quoteValue(lastRcsMastId) + "'";
                DataBase dataBase = new DataBase();
                using (IDbConnection cn = dataBase.GetConnection())
                {
                    myDataSet = (DataSet)dataBase.ExecuteDataset(cn, CommandType.Text, cmsString);
                }
            }
            return myDataSet;
        }

        /// <summary>
        /// Picks the latest master before date for this location, skipping rows with R or T set.
        /// Among rows with the same Dt, the highest TNO wins.
        /// </summary>
        private String getLastRcsMastId(string date, string strLocID)
        {
            date=Utility.CleanDate(date);
            String cmdString;
            
            cmdString = "SELECT TOP 1 RCSMastID FROM RcsMast "+ Settings.dbNoLockString+
                        " WHERE LocId ='"+quoteValue(strLocID)+"' AND Dt <'" + quoteValue(date) + "' AND RcsMast.R = 0 AND RcsMast.T = 0 " +
                        " ORDER BY Dt DESC,TNO DESC ";

            object tempObject;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                tempObject = dataBase.ExecuteScalar(cn, CommandType.Text, cmdString);
            }

            // A DBNull result also becomes an empty string here, because DBNull.ToString returns
            // String.Empty.
            return (tempObject == null ? String.Empty : tempObject.ToString());
        }

        /// <summary>
        /// Joins PLCodeMast six times, each alias restricted to its own PLEntityId, to turn each
        /// status code into its name. The LEFT joins keep masters whose code has no entry, with a
        /// NULL name. filterString follows AND, so it must be a predicate.
        /// </summary>
        public DataSet getRcsPage1List(string filterString)
        {
            string cmsString;

            cmsString = "SELECT RcsMast.RcsMastID,RcsMast.Dt,RcsMast.CEOName,RcsMast.MobileNo, " +

                        "RcsMast.WKStatus,WKStatus.PlCodeName AS WKStatusName, " +
                        "RcsMast.VBLStatus,VBLStatus.PlCodeName AS VBLStatusName, " +
                        "RcsMast.MngCtrl, MngCtrl.PlCodeName as MngCtrlName, " +
                        "RcsMast.SHCbtn,SHCbtn.PlCodeName AS SHCbtnName, " +
                        "RcsMast.NE,NE.PlCodename AS NEName, " +
                        "RcsMast.BSType, OFType,OFType.PlCodename AS OFTypeName, " +
                        "VlgCvd, IsGdwn,TotTonCP,CededName,CededBrName  " +

                        "FROM RcsMast " +
                        "LEFT OUTER JOIN PLCodeMast WKStatus " +
                        " ON RcsMast.WKStatus = WKStatus.StrCode AND WKStatus.PLEntityId = '#PACS1' " +
                        "LEFT OUTER JOIN PLCodeMast VBLStatus " +
                        " ON RcsMast.VBLStatus  = VBLStatus.StrCode AND VBLStatus.PLEntityId = '#PACS2' " +
                        "LEFT OUTER JOIN PLCodeMast MngCtrl " +
                        " ON RcsMast.MngCtrl  = MngCtrl.StrCode AND MngCtrl.PLEntityId = '#PACS3' " +
                        "LEFT OUTER JOIN PLCodeMast SHCbtn " +
                        "ON RcsMast.SHCbtn  = SHCbtn.StrCode AND SHCbtn.PLEntityId = '#PACS4' " +
                        "LEFT OUTER JOIN PLCodeMast NE " +
                        "ON RcsMast.NE  = NE.StrCode AND NE.PLEntityId = '#PACS5' " +
                        "LEFT OUTER JOIN PLCodeMast OFType " +
                        "ON RcsMast.OFType  = OFType.StrCode AND OFType.PLEntityId = '#PACS6' " +

                        "WHERE RcsMast.R = 0 AND RcsMast.T = 0 AND " + filterString;
            DataSet myDataSet;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                myDataSet = (DataSet)dataBase.ExecuteDataset(cn, CommandType.Text, cmsString);
            }
            return myDataSet;
        }

        /// <summary>
        /// Returns the detail lines that are not flagged R or T, in print order; filterString is
        /// appended after AND.
        /// </summary>
        public DataSet getRcsDet1PageList(String filterString)
        {
            String cmdString;

            cmdString = "select rcsdet1id,rcsmastid,RcsGrpId,locid,DescriptionId,Description,TotNo1,TotNo2, "+
                        "TotAmount,PrintOrder  from rcsdet1 where rcsdet1.R = 0 AND rcsdet1.T = 0 AND " + filterString +
                        " order by  rcsdet1.printorder";
            DataSet myDataSet;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                myDataSet = (DataSet)dataBase.ExecuteDataset(cn, CommandType.Text, cmdString);
            }
            return myDataSet;
        }


        /// <summary>
        /// Lists loan accounts with the principal issued (DR) and recovered (CR) between fdate and
        /// tdate inclusive. filterString is written against LOANVIEWALL.ACPARENTID.
        /// </summary>
        public DataSet getRCSPACSLoanIssueRecoverList(String filterString,
                                                      String fdate, String tdate)
        {
            string cmsString, loanIRFilterCondi, voLoanIRSumString;

            loanIRFilterCondi = "VOLOANDETALL.VODT >='" + quoteValue(Utility.CleanDate(fdate)) + "'" +
                                " AND VOLOANDETALL.VODT <='" + quoteValue(Utility.CleanDate(tdate)) + "'";

            // String.Replace is ordinal and case-sensitive, so only the exact upper-case text
            // LOANVIEWALL.ACPARENTID is redirected to the voucher view's ACMASTID for the inner
            // subquery.
            filterString = filterString.Replace("LOANVIEWALL.ACPARENTID", "VOLOANDETALL.ACMASTID");

            // Sums DR and CR only where ElementID is '#PRINCIPLE', for issue, receipt and close
            // vouchers, per ACSUBID. The HAVING clause tests totals over all elements, so a loan
            // with only non-principal movement stays in with DR and CR of 0.
            voLoanIRSumString =  "(SELECT VOLOANDETALL.ACSUBID, "+
                                 "ISNULL(SUM(CASE ElementID WHEN  '#PRINCIPLE' THEN DR ELSE 0.00 END ),0) AS DR, "+
                                 "ISNULL(SUM(CASE ElementID WHEN  '#PRINCIPLE' THEN CR ELSE 0.00 END ),0) AS CR "+
                                 "FROM VOLOANDETALL " + Settings.dbNoLockString + " WHERE " + filterString +
                                 " AND " + loanIRFilterCondi +
                                 " AND VOTRTYPEID IN('#LNISSUE','#LNRECEIPT','#ACCLOSE') " +
                                 " GROUP BY VOLOANDETALL.ACSUBID " +
                                 " HAVING (ISNULL(SUM(VOLOANDETALL.CR),0) <>0 OR ISNULL(SUM(VOLOANDETALL.DR),0) <> 0) ) AS LnIR ";
            
            // Reverses the earlier replacement so the outer WHERE filters LoanViewAll again.
            filterString = filterString.Replace("VOLOANDETALL.ACMASTID", "LOANVIEWALL.ACPARENTID");

            // The INNER JOIN to the summary keeps only loans with matching vouchers in the period.
            // The LEFT joins keep loans without caste, category or source entries.
            cmsString = "SELECT LoanViewAll.AcMastId, LoanViewAll.Account, LoanViewAll.AcParentId," +
                        "LoanViewAll.CasteId,LoanViewAll.sex,LoanViewAll.CategoryId, LoanViewAll.LnSourceId," +
                        "Caste.AllActId AS CasteActId,Category.AllActId AS CategoryActId , LoanSource.AllActId as LnSourceActId," +

                        "ISNULL(LnIR.DR,0) AS DR, ISNULL(LnIR.CR,0) AS CR " +

                        "FROM LoanViewAll " +
                        "LEFT OUTER JOIN  Category ON LoanViewAll.CategoryId = Category.CategoryId " +
                        " LEFT OUTER JOIN Caste ON LoanViewAll.CasteId = Caste.CasteId " +
                        " LEFT OUTER JOIN LoanSource ON LoanViewAll.LnSourceId = LoanSource.AllMastId " +
                        " INNER JOIN " + voLoanIRSumString + " ON LoanViewAll.AcmastId = LnIR.AcSubId " +
                        " WHERE " + filterString;

            DataSet myDataSet;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                myDataSet = (DataSet)dataBase.ExecuteDataset(cn, CommandType.Text, cmsString);
            }
            return myDataSet;
        }

        /// <summary>
        /// Lists loans matching the filter whose balance at date is nonzero. The balance is
        /// multiplied by -1 in BAL, so the function's sign is reversed in the result. The same
        /// SubAcClBal call appears in the SELECT and the WHERE, so both must change together.
        /// </summary>
        public DataSet getRCSPACSLoanList(String filterString, String date, 
                                            String yrStartDt)
        {
            date = Utility.CleanDate(date);
            string cmsString;
            cmsString = "SELECT LoanViewAll.AcMastId, LoanViewAll.Account,LoanViewAll.AcParentId, " +
                         "LoanViewAll.CasteId,LoanViewAll.sex, LoanViewAll.CategoryId, LoanViewAll.AcSuperId,LoanViewAll.AcActId , " +
                         
                         " Caste.AllActId AS CasteActId, Category.AllActId AS CategoryActId, " + 

                         " ISNULL("+ Settings.dbFuncPfix+ "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + 
                         quoteValue(date) +"','" +quoteValue(yrStartDt)+"','#ALL','#ALL'),0) * -1 AS BAL " + 

                         "FROM LoanViewAll " + 
                         "LEFT OUTER JOIN  Category ON LoanViewAll.CategoryId = Category.CategoryId "+
                         "LEFT OUTER JOIN  Caste ON LoanViewAll.CasteId = Caste.CasteId  WHERE "+ filterString +
                         " AND ISNULL("+ Settings.dbFuncPfix+ "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'"+
                         quoteValue(date) + "','"+quoteValue(yrStartDt)+"','#ALL','#ALL'),0) <>0";


            DataSet myDataSet;
            DataBase dataBase = new DataBase();
            using (IDbConnection cn = dataBase.GetConnection())
            {
                myDataSet = (DataSet)dataBase.ExecuteDataset(cn, CommandType.Text, cmsString);
            }
            return myDataSet;
        }

    }//End of class
}//End of namespace
