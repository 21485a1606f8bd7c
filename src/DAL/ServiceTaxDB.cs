/*
 * Reads the tax settings behind service tax and GST from the database: an account's tax group,
 * that group's rate row for a date and location, and the list of GST output tax accounts. Each
 * query method creates its own DataBase and connection and disposes the connection before
 * returning, so the calls share no state. Callers pass the group from getItVatGrpID into the two
 * rate lookups. The service-tax queries build SQL text around quoted values, while the GST queries
 * bind parameters.
 */
using System;
using System.Linq;
using DataAccess;
using System.Data;
using Common;

namespace Mid.DAL
{
    public class ServiceTaxDB
    {
        public string getItVatGrpID(string acmastid)
        {
            string strSQL = "select ItvatGrpid from VoServTaxAc where AcMastid = '" + SqlQuote(acmastid) + "'";
            object obj = null;
            DataBase db = new DataBase();
            using (IDbConnection dbCon = db.GetConnection())
            {
                obj = db.ExecuteScalar(dbCon, CommandType.Text, strSQL);
            }
            // ExecuteScalar gives null for a missing row and DBNull for a NULL column. DBNull's
            // ToString is empty, so both cases end as string.Empty, which callers read as an
            // account with no tax group.
            if (obj != null)
                return obj.ToString();
            return string.Empty;
        }

        public DataSet getSTaxProperties(string itVatGrpId, string wefDt, string locID)
        {            
            // The shared query text looks for group details under head '#S' joined to their
            // classes, where R and T are both 0 on each side. Each attempt appends its location
            // test and ORDER BY WefDt DESC, so TOP 1 picks the latest row whose WefDt is not after
            // wefDt.
            string sTaxSQL = "SELECT TOP 1 VatClass.TaxRate,VatClass.ETaxRate,VatClass.HTaxRate," +
                " VatClass.inputTaxAcmastid, VatClass.inputTaxAcSubid, VatClass.outputTaxAcmastid, VatClass.outputTaxAcsubid, " +
                "ITVATGRPDET.VatClassID,ItVatGrpDet.ItVatGrpDetId " +
                "FROM ITVATGRPDET " + Settings.dbNoLockString +
                " INNER JOIN  VatClass " + Settings.dbNoLockString +
                " ON ITVATGRPDET.VatClassId = VatClass.VatClassId AND VatClass.R = 0 AND VatClass.T = 0 " +
                " WHERE ITVATGRPDET.R = 0 AND ITVATGRPDET.T = 0 AND ITVATGRPDET.ItVatGrpId = '" + SqlQuote(itVatGrpId) +
                "' AND ITVATGRPDET.VatClassHeadId ='#S'" +
                " AND ItVatGrpDet.WefDt <='" + SqlQuote(wefDt) + "'";

            DataBase db = new DataBase();
            DataSet dsSTax = null;
            using (IDbConnection dbCon = db.GetConnection())
            {
                dsSTax = db.ExecuteDataset(dbCon, CommandType.Text, sTaxSQL + " AND ItVatGrpDet.LocId ='" + SqlQuote(locID) + "' ORDER BY ItVatGrpDet.WefDt DESC");
                // '#ALL' is tried only when the location's own query finds nothing, so a location
                // row wins even over a newer '#ALL' row. The result can still hold an empty table.
                if (dsSTax == null || dsSTax.Tables[0].Rows.Count == 0)
                    dsSTax = db.ExecuteDataset(dbCon, CommandType.Text, sTaxSQL + " AND ItVatGrpDet.LocId ='#ALL' ORDER BY ItVatGrpDet.WefDt DESC");
            }            
            return dsSTax;
        }

        /// <summary>
        /// The GST rate of the tax group under the tax head (VatClassHeadId) in force on the date,
        /// for the state (a class with no state is for every state): the branch's own row, else
        /// the '#ALL' row; the result may hold no row.
        /// </summary>
        public DataSet getGSTProperties(string itVatGrpId, string wefDt, string locID, string taxHeadId, string stateCode)
        {
            DataBase db = new DataBase();
            DataSet dsGST = null;
            using (IDbConnection dbCon = db.GetConnection())
            {
                // The given location is tried first and '#ALL' second, stopping at the first
                // non-empty result. When both are empty, the last result, the empty '#ALL' one, is
                // returned.
                foreach (string loc in new string[] { locID, "#ALL" })
                {
                    System.Data.Common.DbCommand command = db.getSqlStringCommand("SELECT TOP 1 VatClass.TaxRate, VatClass.outputTaxAcmastid, VatClass.inputTaxAcmastid,"
                        + " ItVatGrpDet.VatClassId, ItVatGrpDet.ItVatGrpDetId FROM ItVatGrpDet INNER JOIN VatClass ON ItVatGrpDet.VatClassId = VatClass.VatClassId"
                        + " AND VatClass.R = 0 AND VatClass.T = 0 WHERE ItVatGrpDet.R = 0 AND ItVatGrpDet.T = 0 AND ItVatGrpDet.ItVatGrpId = @grp"
                        + " AND ItVatGrpDet.VatClassHeadId = @head AND ItVatGrpDet.WefDt <= @wef AND ItVatGrpDet.LocId = @loc"
                        + " AND (VatClass.StateCode IS NULL OR VatClass.StateCode = @state) ORDER BY ItVatGrpDet.WefDt DESC");
                    db.addInParameter(command, "@grp", DbType.String, itVatGrpId);
                    db.addInParameter(command, "@head", DbType.String, taxHeadId);
                    // DateTime.Parse runs before the query, so a wefDt it cannot read throws here.
                    // A null stateCode becomes an empty string, which matches only classes whose
                    // StateCode is NULL or empty.
                    db.addInParameter(command, "@wef", DbType.DateTime, DateTime.Parse(wefDt));
                    db.addInParameter(command, "@loc", DbType.String, loc);
                    db.addInParameter(command, "@state", DbType.String, stateCode ?? string.Empty);
                    dsGST = db.ExecuteDataset(dbCon, command);
                    if (dsGST.Tables[0].Rows.Count != 0)
                        break;
                }
            }
            return dsGST;
        }

        /// <summary>
        /// The output tax accounts (OUTPUTTAXACMASTID) of the classes that the rates of the tax
        /// head name.
        /// </summary>
        public DataSet getGSTOutPutAcmastIdList(string taxHeadId)
        {
            DataBase db = new DataBase();
            // DISTINCT lists each output account once, however many group rows point at it. Only R
            // is tested here, and dates and locations are ignored.
            System.Data.Common.DbCommand command = db.getSqlStringCommand("SELECT DISTINCT VatClass.outputTaxAcmastid AS OUTPUTTAXACMASTID FROM ItVatGrpDet"
                + " INNER JOIN VatClass ON ItVatGrpDet.VatClassId = VatClass.VatClassId WHERE ItVatGrpDet.R = 0 AND VatClass.R = 0"
                + " AND ItVatGrpDet.VatClassHeadId = @head AND VatClass.outputTaxAcmastid IS NOT NULL");
            db.addInParameter(command, "@head", DbType.String, taxHeadId);
            using (IDbConnection dbCon = db.GetConnection())
            {
                return db.ExecuteDataset(dbCon, command);
            }
        }

        private static string SqlQuote(string value)
        {
            // Doubles each single quote so the value stays inside its quoted SQL literal; for
            // example, a'b becomes a''b. Null passes through, and concatenation then inserts
            // nothing.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
