/*
 * Builds report queries over loan accounts: opening and closing balances per loan, principal
 * receipts and issues per loan for a period, and the list of loan sources. Each method assembles
 * SQL text, adding a location filter only when the location id is not "#ALL", and returns the
 * query result as a DataSet.
 */
using System;
using System.Data;

namespace Mid.DAL
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to its assembly.
    /// </summary>
    class BDPRepDB
    {
        /// <summary>
        /// Gets Member loan balance on selected from and to date
        /// </summary>
        /// <param name="strFromDt">From Dt</param>
        /// <param name="strToDt">To Dt</param>
        /// <param name="strLocID">Location id or #ALL</param>
        /// <param name="yrStartDt">Year start date</param>
        /// <returns>Data set</returns>
        public DataSet getBDPLoanBalStatus(string strFromDt, string strToDt, string strLocID, string yrStartDt)
        {
            // The opening balance uses the from date and the closing balance the to date, both
            // with the year start date; a NULL result becomes 0 and every balance is negated, so a
            // function result of -2500 is reported as 2500.
            string qry = "SELECT LoanViewAll.AcmastId,LoanviewAll.AcParentId,  "
                +  " ISNULL(" + Common.Settings.dbFuncPfix + "SubAcOpBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + SqlText(strFromDt) + "','" + SqlText(yrStartDt) + "','#ALL','#ALL'),0) *-1 AS OPBAL, "
                +  " ISNULL(" + Common.Settings.dbFuncPfix + "SubAcClBal(LoanViewAll.AcmastId,LoanViewAll.AcParentId,'" + SqlText(strToDt) + "','" + SqlText(yrStartDt) + "','#ALL','#ALL'),0) *-1 AS CLBAL, "
                +  " LoanSource.AllActId as LnSourceActID "
                +  " FROM LoanViewAll " + Common.Settings.dbNoLockString + " LEFT OUTER JOIN LoanSource ON LoanViewAll.LnSourceId = LoanSource.AllmastId "; 


            // The "#ALL" comparison is exact and case-sensitive; any other value, including null,
            // adds a LocId filter, and null turns into LocId =''.
            if (strLocID != "#ALL") {
                qry = qry + " WHERE LoanViewAll.LocId ='" + SqlText(strLocID) + "'"; 
            }

            
            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            using (System.Data.IDbConnection conn = dataBase.GetConnection())
            {                
                return dataBase.ExecuteDataset(conn, CommandType.Text, qry);              
            }
        }



        /// <summary>
        /// Gets loan principal receipts and issues per loan account for the period
        /// </summary>
        /// <param name="acFilterString">Comma separated account id list</param>
        /// <param name="fdt">YYYYMMDD Format</param>
        /// <param name="tdt">YYYYMMDD Format</param>
        /// <param name="locID">String get all or specific id</param>
        /// <returns>Data set</returns>
        public DataSet getBDPLoanTransaction(string acFilterString, string fdt, string tdt, string locID)
        {
            // acFilterString is placed unquoted inside IN(...), so the caller must pass an already
            // quoted, non-empty list such as 'A1','A2'. Dates are compared as text, inclusive at
            // both ends, which orders correctly for the YYYYMMDD form.
            string strTranCondi = "VOLOANDETALL.AcmastId IN(" + acFilterString + ")"  
                 + " AND VOLOANDETALL.VODT >='" + SqlText(fdt) + "' AND VOLOANDETALL.VODT <='" + SqlText(tdt)
                 + "' AND VOLOANDETALL.VoTrTypeId IN('#LNRECEIPT','#LNISSUE') AND ElementID ='#PRINCIPLE'";
           
            if (locID != "#ALL")
            {
                strTranCondi = strTranCondi + " AND VOLOANDETALL.LOCID ='" + SqlText(locID) +"'";
            }


            // The same id list filters the loan view by AcParentId, while the detail filter above
            // matches it against AcmastId.
            string strMastCondi = "Loanviewall.AcParentId IN(" + acFilterString + ")";
            if (locID != "#ALL")
            {
                strMastCondi = strMastCondi + " AND LoanViewAll.LOCID ='" + SqlText(locID) + "'";
            }


            // The inner join with the LIR subquery keeps only loans with principal movement in the
            // period: a loan with CR 500 and DR 0 stays, one with both totals 0 is dropped by
            // HAVING. Rows come ordered by Pfix, Vcno and Sfix.
            string qry = "SELECT LoanViewAll.AcMastId, LoanViewAll.sex, LoanViewAll.CasteId, "
                            + " Caste.AllActId AS CasteActId, LoanViewAll.LnSourceId, LoanSource.Name, "
                            + " LoanSource.NameK, LoanSource.AllActId AS LnSourceActID, ISNULL(LIR.DR,0) DR, ISNULL(LIR.CR,0) CR "
                            + " FROM LoanViewAll " + Common.Settings.dbNoLockString
                            + " LEFT OUTER JOIN Caste " + Common.Settings.dbNoLockString + " ON LoanViewAll.CasteId = Caste.CasteId "
                            + " LEFT OUTER JOIN LoanSource " + Common.Settings.dbNoLockString + " ON LoanViewAll.LnSourceId = LoanSource.AllMastId "
                            + " INNER JOIN "
                            + " (SELECT VOLOANDETALL.ACSUBID, ISNULL(SUM(CASE ElementID WHEN " 
                            +" '#PRINCIPLE' THEN DR ELSE 0.00 END ),0) AS DR, ISNULL(SUM(CASE ElementID WHEN "
                            + "'#PRINCIPLE' THEN CR ELSE 0.00 END ),0) AS CR FROM VOLOANDETALL "
                            + Common.Settings.dbNoLockString + " WHERE " + strTranCondi  + " GROUP BY VOLOANDETALL.ACSUBID "
                            + " HAVING (ISNULL(SUM(VOLOANDETALL.CR),0) <>0 OR ISNULL(SUM(VOLOANDETALL.DR),0) <> 0)) "
                            + " AS LIR ON LoanViewAll.AcmastId = LIR.AcSubId "
                            + " WHERE " + strMastCondi + " ORDER BY LoanViewAll.Pfix,LoanViewAll.Vcno,LoanViewAll.Sfix";

            DataAccess.DataBase dataBase = new DataAccess.DataBase();
            using (IDbConnection conn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(conn, System.Data.CommandType.Text, qry);
            }

        }

        /// <summary>
        /// Lists every LoanSource row by name, with no status filter.
        /// </summary>
        public DataSet getBDPLoanSource()
        {
            string qry = "SELECT AllMastId, Name, NameK FROM LoanSource ORDER BY NAME";
            DataAccess.DataBase dataBase = new DataAccess.DataBase();

            using (IDbConnection conn = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(conn, System.Data.CommandType.Text, qry);
            }
        }

        /// <summary>
        /// Doubles single quotes for embedding in a quoted literal; null stays null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
