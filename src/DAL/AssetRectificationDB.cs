/*
 * Saves an asset rectification bill in one transaction and offers lookups: the bill by id,
 * sign-flipped totals of live asset detail rows for one asset item, and a list of rectification
 * bills matching a caller-supplied condition. post runs the same BillMast prepare, track, update
 * and HO-copy sequence as the other post methods here, and commits only after all four calls
 * return.
 */
using System;
using System.Data;
using Mid.DS;

namespace Mid.DAL
{
    public class AssetRectificationDB
    {


        /// <summary>
        /// This Method Used For Submit And Approve
        /// </summary>
        /// <param name="rectificationDS">AssetRectification DataSet</param>
        /// <param name="entry">Entry status For Save or Approve</param>
        /// <returns>Success or Failure status</returns>
        public bool post(AssetRectificationDS rectificationDS, Common.EntryEnum entry)
        {
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            IDbTransaction trn = null;
            DataAccess.NomastDB noMastDB = new DataAccess.NomastDB();
            // Read before the try block: an empty BillMast table throws here, before a connection
            // is opened.
            System.Data.DataRow billMastRow = rectificationDS.Tables["BillMast"].Rows[0];
            try
            {
                using (IDbConnection conn = dataBase.GetConnection())
                {
                    // All four BillMast calls share trn, so a failure in any of them leaves
                    // nothing committed; unlike account closing, no transaction number is
                    // generated or checked here.
                    trn = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                    dataBase.prepareDsForUpdation(rectificationDS, "BillMast", entry);
                    dataBase.TrackUpdate(rectificationDS, entry, trn, "BillMast", "BillMastId");
                    dataBase.UpdateDataset(rectificationDS, entry, trn, "BillMast", "BillMastId");
                    dataBase.UpdateDataForHO(rectificationDS, entry, trn, "BillMast", "BillMastId");
                    string edt = Common.Utility.CleanDateTime(billMastRow["Edt"].ToString());
                    
                    trn.Commit();
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (trn != null)
                    trn.Dispose();
            }
        }

        /// <summary>
        /// Method to Fill Asset Rectification by BillMastId
        /// </summary>
        /// <param name="rectificationDS">AssetRectification Dataset</param>
        /// <param name="billMastID">AssetRectification ID</param>
        public void fillByID(AssetRectificationDS rectificationDS, string billMastID)
        {
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                // Filling Customization
                dataBase.FillDatasetByID(rectificationDS, conn, "BillMastId", billMastID);
            }
        }

        public DataSet getAssetSummaryByAssetItemID(string AssetItemId)
        {
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            // Every sum is multiplied by -1, so the totals come back with the opposite sign:
            // detail Amounts of 100 and 50 return -150. AssetAtId and DepUpToDt take the largest
            // value instead. Without GROUP BY the query yields one row, with NULL sums when no R =
            // 0, T = 0 row matches the item.
            string qry = " SELECT max(AssetAtId) as AssetAtID, sum(Amount)*-1 as Amount "
                            + " ,sum(cr) *-1 as Cr , sum(dr) * -1 as Dr "
                            + " ,  sum(BookValue)*-1 as BookValue,Sum(DepAmount)*-1 as DepAmount,sum(fundAmount)*-1 as FundAmount "
                            + " , sum(curDepAmount)*-1 as CurDepAmount,sum(netvalue)*-1 as NetValue,sum(SalesValue)*-1 as SalesValue"
                            + " , sum(DiffAmount)*-1 as DiffAmount, Max(DepUpToDt) as DepUptoDt"
                            + " ,sum(depCr)*-1 as DepCr,  Sum(DepDr)*-1 as DepDr, sum(fundCr)*-1 as FundCr, sum(FundDr)*-1 as FundDr "
                            + " FROM VoAssetDet " + Common.Settings.dbNoLockString + " WHERE R = 0 AND "
                            + "  T = 0 and AssetItemID = '" + SqlText(AssetItemId) + "'";
            using (IDbConnection conn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(conn, System.Data.CommandType.Text, qry);
            }
        }

        public DataSet getAssetRectificationList(string paraCondiString)
        {
            // Only bills with R = 0, T = 0 and voucher type '#AR' are listed; paraCondiString is
            // appended verbatim after the last and, so it must be a complete SQL condition.
            string qry = "SELECT Billmast.Billmastid, Dt, VcNo   FROM billmast "
                                + Common.Settings.dbNoLockString + " WHERE r = 0 and "
                                + " T = 0 AND  Vctypeid = '#AR' and " + paraCondiString
                                + " ORDER BY VcNo ";
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(conn, System.Data.CommandType.Text, qry);
            }
        }

        /// <summary>
        /// Doubles single quotes so the id can be embedded in a quoted SQL literal; null passes
        /// through as null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
