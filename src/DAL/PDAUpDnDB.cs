/*
 * Builds SQL text for the PDA upload and download screens and runs it through the DataAccess
 * DataBase helper, mostly as read-only queries that return a DataSet or a single value. Each
 * method creates its own DataBase and opens a connection in a using block, so no state is shared
 * between calls. The two writers, postPDAExportDate and updatePdaControl, run their statements in
 * one ReadCommitted transaction that commits before returning true and is disposed in finally.
 * Single values from callers are quoted through EscapeSql, while filter, condition and order
 * fragments are appended verbatim and must already be valid SQL expressions.
 */
using System;
using System.Data;
using DataAccess;

namespace Mid.DAL
{
    /// <summary>
    /// Holds no fields, so an instance can be created and used anywhere without setup.
    /// </summary>
    class PDAUpDnDB
    {
        /// <summary>
        /// Turns any value into text for use inside a quoted SQL literal by doubling each single
        /// quote, so it's becomes it''s and the literal cannot end early.
        /// </summary>
        private static String EscapeSql(Object value)
        {
            String text = Convert.ToString(value);
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// Stamps the export date and the entry date on every HrAcExtra row of the account, then
        /// writes the rows back. The rows are read first on a separate connection and edited in
        /// memory before the transaction starts.
        /// </summary>
        public bool postPDAExportDate(String acmastID, String exportDate)
        {
            DataBase db = new DataBase();
            // The cleaned value is what gets stored, so the same clean-up must be applied wherever
            // this date is compared later.
            exportDate = Common.Utility.CleanDate(exportDate);

            // If the account has no HrAcExtra rows, the loop does nothing, no rows change, and the
            // method still returns true.
            DataSet dsAcExtra = getHrAcExtraRowByAcMastId(acmastID);
            // The table is renamed so that the indexer below and the name passed to
            // UpdateDataForHO both resolve to it.
            dsAcExtra.Tables[0].TableName = "HrAcExtra";

            foreach (DataRow wrow in dsAcExtra.Tables["HrAcExtra"].Rows)
            {
                wrow["PdaExpDt"] = exportDate;
                // Edt takes its value from db.GetEntrydt(), which is fetched again for each row.
                wrow["Edt"] = db.GetEntrydt();
            }

            IDbTransaction tran = null;

            try
            {
                using (IDbConnection conn = db.GetConnection())
                {
                    // Both updates share this transaction, so if either throws, Commit is skipped
                    // and neither write is committed.
                    tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                    db.updateDataSetDirect(dsAcExtra, Common.EntryEnum.Update, tran);
                    // The second write names the table and its key column, HrAcExtraID,
                    // explicitly; the rows must still hold that key from the select * load.
                    db.UpdateDataForHO(dsAcExtra, Common.EntryEnum.Update, tran, "HrAcExtra", "HrAcExtraID");

                    tran.Commit();

                    return true;
                }
            }
            catch { throw; }
            finally
            {
                // tran stays null if GetConnection or BeginTransaction threw. The connection's
                // using block has already ended by the time this runs.
                if (tran != null)
                    tran.Dispose();
            }
        }

        /// <summary>
        /// Reads PdaExpDt for the account from rows with R = 0.
        /// </summary>
        public String getLastPDAExportDate(String acmastID)
        {
            String sql = "SELECT PdaExpDt FROM HrAcExtra "
                        + Common.Settings.dbNoLockString
                        + " WHERE R = 0 AND AcmastId ='"
                        + EscapeSql(acmastID) + "'";
            DataBase db = new DataBase();
            Object wvalue;

            using (IDbConnection conn = db.GetConnection())
            {
                wvalue = db.ExecuteScalar(conn, CommandType.Text, sql);
            }

            // Both an absent result and a NULL column come back as an empty string, so callers
            // test for empty rather than null.
            if (wvalue == null || wvalue == DBNull.Value)
                return string.Empty;
            else
                return wvalue.ToString();
        }

        /// <summary>
        /// Reads the vendor name from rows where R and T are both 0. The scalar result is cast
        /// directly to String, without the null and DBNull checks the other scalar readers use.
        /// </summary>
        public String getPDAVendorName(String pdaVendorID)
        {
            String sql = "SELECT Name FROM PdaVendor "
                        + Common.Settings.dbNoLockString
                        + " WHERE R=0 AND T = 0 AND PdaVendoriD ='"
                        + EscapeSql(pdaVendorID) + "'";

            DataBase db = new DataBase();
            String name;
            using (IDbConnection conn = db.GetConnection())
            {
                name = (String)db.ExecuteScalar(conn, CommandType.Text, sql);
            }
            return name;
        }

        /// <summary>
        /// filterString is joined after AND, so it must be a complete boolean expression over
        /// PdaVendorFile columns, for example PdaVendorID = 'X'.
        /// </summary>
        public DataSet getPDAVendorFiles(String filterString)
        {
            String sql = "SELECT PdaVendorFileID, FileName, DeliChar, QueryCode,LineLength  FROM PdaVendorFile "
                        + Common.Settings.dbNoLockString
                        + " WHERE R = 0 AND T = 0  AND " + filterString;

            DataBase db = new DataBase();
            DataSet wds;

            using (IDbConnection conn = db.GetConnection())
            {
                wds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }

            return wds;
        }

        /// <summary>
        /// Returns the field layout for one vendor file. ORDER BY FldOrder returns the fields in
        /// the order they appear in the file. This query adds no dbNoLockString.
        /// </summary>
        public DataSet getPDAFileStructure(String pdaVendorID, String pdaVendorFileID)
        {
            String sql = "SELECT PdaVendorDetID, PdaFieldName, FldTotLength, FldDecPlace, QueryField, PaddingLR, PadChar, FldFormat, PdaDefValue, FldOrder,FldType,FldFrom FROM PdaVendorDet "
                        + " WHERE R = 0 AND T = 0 AND PdaVendorID ='"
                        + EscapeSql(pdaVendorID) + "' AND PdaVendorFileId ='" + EscapeSql(pdaVendorFileID) + "' ORDER BY FldOrder";

            DataBase db = new DataBase();
            DataSet wds;
            using (IDbConnection conn = db.GetConnection())
            {
                wds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }

            return wds;
        }

        /// <summary>
        /// Lists the bills that hold PmcDet lines for one account. AcSub is joined on
        /// PmcDet.CollectorSubId, so AgentAccount and AgentName describe the collector, not the
        /// account itself.
        /// </summary>
        public DataSet getPDATranList(String acSubID, String filterCondiString)
        {
            String sql = "SELECT Billmast.BillmastId, Billmast.Dt, Billmast.BillNo, Billmast.UN, Billmast.UC, PmcDet.Dr, PmcDet.Cr, PmcDet.CollectionDt," +
                        " AcSub.Account AS AgentAccount, AcSub.Name AS AgentName,Billmast.Mid " +
                        " FROM Billmast " + Common.Settings.dbNoLockString +
                        " INNER JOIN  PmcDet ON Billmast.BillmastId = PmcDet.BillMastId" +
                        " INNER JOIN  AcSub ON PmcDet.CollectorSubId = AcSub.AcMastId " +
                        " WHERE Billmast.R = 0 AND Billmast.T = 0 AND PmcDet.R = 0 " +
                        " AND PmcDet.AcSubId ='" + EscapeSql(acSubID) + "' AND " + filterCondiString +
                        " ORDER BY Billmast.Dt,Billmast.Pfix,BIllmast.Vcno,Billmast.Sfix";

            DataBase db = new DataBase();
            DataSet wds;
            using (IDbConnection conn = db.GetConnection())
            {
                wds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }

            return wds;
        }

        /// <summary>
        /// Returns the ID and name of every PdaVendor row where R and T are both 0.
        /// </summary>
        public DataSet getPDAVendorsNameList()
        {
            String sql = "SELECT PdaVendorID, Name FROM PdaVendor "
                         + Common.Settings.dbNoLockString
                         + " WHERE (R = 0) AND (T = 0)";
            DataBase db = new DataBase();
            DataSet wds;
            using (IDbConnection conn = db.GetConnection())
            {
                wds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }

            return wds;
        }

        /// <summary>
        /// Filters PdaVendorFile on TOPC = 1. If several files match, only the single scalar value
        /// the helper returns is used. A missing row or a NULL FileName becomes an empty string.
        /// </summary>
        public String getToPcVendorFileName(String pdaVendorID)
        {
            String sql = "SELECT FILENAME FROM PdaVendorFile "
                                + Common.Settings.dbNoLockString
                                + " WHERE R = 0 AND TOPC = 1 AND PdaVendorID ='"
                                + EscapeSql(pdaVendorID) + "'";

            DataBase db = new DataBase();
            Object wvalue;
            using (IDbConnection conn = db.GetConnection())
            {
                wvalue = db.ExecuteScalar(conn, CommandType.Text, sql);
            }

            if (wvalue == null || wvalue == DBNull.Value)
                return String.Empty;
            else
                return wvalue.ToString();
        }

        /// <summary>
        /// Applies no R or T filter, so every acsub row with this AcmastId is returned.
        /// </summary>
        public DataSet getCollectorConnectedAcList(String collectorAcmastiD)
        {
            String sql =
              "select CollectorAcId,CollectorSubId from acsub " + Common.Settings.dbNoLockString + " WHERE AcmastId = '" +
              EscapeSql(collectorAcmastiD) + "'";
            DataBase db = new DataBase();
            DataSet wds;

            using (IDbConnection conn = db.GetConnection())
            {
                wds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return wds;
        }

        /// <summary>
        /// Reports whether any live bill with this date and mid already carries a BillExtra row for
        /// the collector. The date goes through CleanDate first, so it matches the way stored dates
        /// are compared.
        /// </summary>
        public Boolean isAlredyReceived(String collectorid, String menuID, String rcptDate)
        {
            rcptDate = Common.Utility.CleanDate(rcptDate);
            String sql = "SELECT count(*) AS CNT FROM Billmast " + Common.Settings.dbNoLockString +
                        " INNER JOIN BillExtra " + Common.Settings.dbNoLockString +
                        " ON Billmast.BillmastId = BillExtra.BillMastId " +
                        " WHERE Billmast.R = 0 AND BillExtra.R = 0  AND Billmast.Dt ='" + EscapeSql(rcptDate) +
                        "' AND Billmast.mid ='" + EscapeSql(menuID) + "' AND BillExtra.CollectorSubId = '" + EscapeSql(collectorid) + "'";

            DataBase db = new DataBase();
            Object wvalue;

            using (IDbConnection conn = db.GetConnection())
            {
                wvalue = db.ExecuteScalar(conn, CommandType.Text, sql);
            }

            // A count of "3" gives true and "0" gives false. A null result gives false without
            // being parsed.
            return ((wvalue != null && int.Parse(wvalue.ToString()) != 0) ? true : false);
        }

        /// <summary>
        /// Loads every column of every HrAcExtra row for the account, with no R filter, so
        /// postPDAExportDate can edit the rows and write them back.
        /// </summary>
        private DataSet getHrAcExtraRowByAcMastId(String strAcMAstID)
        {
            String sql = "select *  from HrAcExtra " + Common.Settings.dbNoLockString + " WHERE AcmastId = '"
                         + EscapeSql(strAcMAstID) + "'";

            DataBase db = new DataBase();
            DataSet wds;
            using (IDbConnection conn = db.GetConnection())
            {
                wds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }

            return wds;
        }

        /// <summary>
        /// Builds the upload list of open accounts with a balance, last transaction date and
        /// deposit amount. Depending on configuration and vendor, it also adds a last debit date
        /// and pledged loan details.
        /// </summary>
        public DataSet getPDAUPList(String filterCondiString, String statusDate, String orderString, String strUserID,
                                    String yrStartDt, String pdavendor, int dtType)
        {
            String sql =
              "SELECT AcSubAll.acmastid,AcSubAll.Name,AcSubAll.AcOpenDt,AcSubAll.Brpfix,AcSubAll.LocId, AcSubAll.AcParentId,AcSubAll.VCNO,AcSubAll.ShortAc,AcSubAll.Account,SubAcCollector.ShortAc AS AgentShortAc,"
              + " AcSubAll.Pfix,AcSubAll.Vcno,AcSubAll.Sfix,CAST(AcSubAll.Vcno as varchar(10))+AcSubAll.Pfix+AcSubAll.Sfix AS VCNOPS,'" + EscapeSql(statusDate) + "' AS ClbalDt, ";

            // When dtType is 1, the balance is taken as of statusDate within the year that starts
            // at yrStartDt. Any other value uses the current-balance function, which takes no
            // dates.
            if (dtType == 1)
            {
                sql = sql + " ISNULL(" + Common.Settings.dbFuncPfix + "SubAcClBalWithShadow(AcSubAll.AcmastId,AcSubAll.AcParentId,'" + EscapeSql(statusDate) + "','" + EscapeSql(yrStartDt) + "','#ALL','#ALL'),0) AS BALANCE";
            }
            else
            {
                sql = sql + " ISNULL(" + Common.Settings.dbFuncPfix +
                  "SubCurBalWithShadow(AcSubAll.AcParentId,AcSubAll.AcmastId),0) AS BALANCE";
            }

            // LastPdaTrnDate falls back in three steps: first the latest PMCDET collection date
            // from PDATBL, then the last credit voucher date up to statusDate, and finally the
            // account opening date.
            sql = sql + ",ISNULL(PDATBL.LastPdaTrnDate,ISNULL(" + Common.Settings.dbFuncPfix +
                " getLastCrVoucherDt(AcSubAll.AcmastId,'" + EscapeSql(statusDate) + "','#ALL','#ALL' ),AcSubAll.AcOpenDt)) AS LastPdaTrnDate " +
                " , (CASE WHEN AcSubAll.ACSUPERID = '#ACMASDEPOSITLIABILITIES' THEN Deposit.DpAmt ELSE 0 END) AS DpAmt ";

            ConfigMastDB cm = new ConfigMastDB();
            // This configuration value decides whether LASTDRDATE is selected. The same variable
            // later controls the AcOpenDt overwrite, and the two must stay in step because that
            // column exists only when the value is 1.
            Int32 lastdrdt = (int)cm.getConfigNByID("#CM669", strUserID);

            if (lastdrdt == 1)
            {
                sql += "," + Common.Settings.dbFuncPfix + "subAcLastDrDt(AcSubAll.AcParentId,AcSubAll.AcmastId,'" + EscapeSql(statusDate) + "','#ALL','#ALL') AS LASTDRDATE ";
            }

            String leanList = null;


            // For this vendor, the caller's filter is rewritten to target PledgeDpAll. ToUpper
            // also changes any quoted literals in it, so AcSubAll.LocId = 'x' becomes
            // PLEDGEDPALL.LOCID = 'X'.
            if (pdavendor == "#PDAV6")
            {
                String tmpFilterString = filterCondiString.ToUpper();
                tmpFilterString = tmpFilterString.Replace("ACSUBALL", "PLEDGEDPALL");
                tmpFilterString = tmpFilterString.Replace("ACPARENTID", "DPACHEADID");

                // Builds one LeanList row per deposit account. When several loans are pledged,
                // LnShortAc shows the lowest short account with a count; for example, three loans
                // whose lowest is L01 give L01(3Ln). lnbal is the negated sum of the loan
                // balances, and only open loans with a nonzero balance are counted.
                String leansql =
                  " (SELECT PledgeDpAll.DPACSUBID, (CASE WHEN COUNT(DPACSUBID) > 1 THEN MIN(PledgeDpAll.LnShortAc) + '(' + CONVERT(VARCHAR(2),COUNT(DPACSUBID)) + 'Ln)'  ELSE MIN(PledgeDpAll.LnShortAc) END) AS LnShortAc,"
                  + " SUM(ISNULL(dbo.SubAcClBal(PledgeDpAll.lnacmastid,pledgedpall.lnacparentid,'" + EscapeSql(statusDate) + "','" + EscapeSql(yrStartDt) + "','#ALL','#ALL'),0) *-1) AS lnbal"
                  + " FROM PledgeDpAll" +
                  " WHERE " + tmpFilterString +
                  " AND ISNULL(dbo.SubAcClBal(PledgeDpAll.lnacmastid,pledgedpall.lnacparentid,'" + EscapeSql(statusDate) + "','" + EscapeSql(yrStartDt) + "','#ALL','#ALL'),0) <> 0 " +
                  " AND PledgeDpAll.LNISCLOSED = 0 GROUP BY PledgeDpAll.DPACSUBID) LeanList";


                // The derived table is kept aside because it can only be joined after the FROM
                // clause below has been built.
                leanList = leansql;
                // lnbal is rounded to two decimals by the decimal(18,2) conversion.
                sql = sql + ",LeanList.LnShortAc, convert(decimal(18,2),LeanList.lnbal) as lnbal";
            }

            // The inner join to SubAcCollector drops accounts whose CollectorSubId has no match.
            // PDATBL takes the latest collection date from credit PMCDET lines of open accounts
            // that pass the same filter.
            sql = sql + " FROM AcSubAll " + Common.Settings.dbNoLockString +
                  " INNER JOIN SubAcCollector ON AcSubAll.CollectorSubId = SubAcCollector.AcMastId " +
                  " LEFT OUTER JOIN Deposit ON AcSubAll.AcmastId = Deposit.AcmastId AND Deposit.R = 0 " +
                  " LEFT OUTER JOIN " +
                  " (select AcSubAll.ACMASTID, Max(CollectionDt) as LastPdaTrnDate FROM PMCDET" +
                  "  INNER JOIN AcSubAll ON PMCDET.ACSUBID = AcSubAll.ACMASTID" +
                  "  WHERE PMCDET.R = 0 AND PMCDET.T = 0 AND PMCDET.CR >0 " +
                  " AND  AcSubAll.IsClosed = 0 and AcSubAll.t = 0  " +
                  " AND " + filterCondiString +
                  " GROUP BY AcSubAll.ACMASTID) PDATBL " +
                  " ON AcSubAll.Acmastid = PDATBL.AcMastId ";

            // leanList is only set under the same vendor test, so both checks must change together
            // or the join will concatenate a null string.
            if (pdavendor == "#PDAV6")
                sql = sql + " LEFT OUTER JOIN " + leanList + " ON AcSubAll.AcmastId = LeanList.DPACSUBID";


            // filterCondiString is used both here and inside PDATBL, so it must refer to AcSubAll
            // columns. orderString becomes the ORDER BY list as given.
            sql = sql + " WHERE AcSubAll.IsClosed = 0 and AcSubAll.t = 0  AND " + filterCondiString
                  + " ORDER BY " + orderString;

            DataBase db = new DataBase();
            DataSet wds;

            using (IDbConnection conn = db.GetConnection())
            {
                wds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }

            // In last-debit mode, AcOpenDt is overwritten in memory with LASTDRDATE wherever one
            // exists. Downstream code then reads the last debit date from the opening-date column,
            // and rows with no debit keep their real opening date.
            if (lastdrdt == 1)
            {
                DataRow[] rows = wds.Tables[0].Select("LASTDRDATE IS NOT NULL");

                if (rows.Length > 0)
                {
                    foreach (DataRow r in rows)
                        r["AcOpenDt"] = r["LASTDRDATE"];
                }
            }
            return wds;
        }

        /// <summary>
        /// Returns open AcSubAll accounts for the download list. Unlike the upload list, it does
        /// not filter on T.
        /// </summary>
        public DataSet getPDADNList(String filterCondiString, String orderString)
        {
            String sql = "SELECT Account,AcmastId,AcParentId,BrPfix,CollectorAcId,CollectorSubId,LocId, Name,ShortAc,AcActId,AcSuperID from AcSubAll "
              + Common.Settings.dbNoLockString
              + " WHERE AcSubAll.IsClosed = 0  AND " + filterCondiString
              + " ORDER BY " + orderString;

            DataBase db = new DataBase();
            DataSet wds;

            using (IDbConnection conn = db.GetConnection())
            {
                wds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }

            return wds;
        }

        /// <summary>
        /// Lists accounts whose collection balance on the given date is nonzero, together with the
        /// collector's name and suspense account fields. The balance function runs once for the
        /// shadowbal column and once in the WHERE clause.
        /// </summary>
        public DataSet getPDAShadowBalanceList(String filterString, String date)
        {
            String sql =
              "select AcSub.acparentid,acsub.acmastid,acsub.acactid,acsub.acsuperid,AcSub.AcParentName, AcSubCollector.name as agentname,AcSubCollector.DpAcParentId as AgentSusAcParentId,AcSubCollector.DpAcmastId as AgentSusAcMastId, AcSubCollector.acsuperid as AgentSusAcSuperId, "
              + " AcSub.CollectorAcId,AcSub.CollectorSubId, "
              + " acsub.account,acsub.name,acsub.partymastid,"
              + Common.Settings.dbFuncPfix + "PmcSubAcBal(acsub.acmastid,acsub.acparentid,acsub.CollectorSubId,'" + EscapeSql(date) + "')  as shadowbal "
              + " from acsub " + Common.Settings.dbNoLockString +
              " inner join AcSubCollector " + Common.Settings.dbNoLockString +
              " on acsub.CollectorSubId = AcSubCollector.AcMastId "
              + " where " + filterString + " and  dbo.PmcSubAcBal(acsub.acmastid,acsub.acparentid,acsub.CollectorSubId,'" + EscapeSql(date) + "') <> 0";

            DataBase db = new DataBase();
            DataSet wds;

            using (IDbConnection conn = db.GetConnection())
            {
                wds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }

            return wds;
        }

        /// <summary>
        /// filterCondiString is the entire WHERE clause here, so an empty value leaves a bare where
        /// and the query cannot run.
        /// </summary>
        public DataSet getPDACollectorList(String filterCondiString)
        {
            String sql = "select AcMastId,Account from AcSubCollector " + Common.Settings.dbNoLockString + " where " + filterCondiString;

            DataBase db = new DataBase();
            DataSet wds;

            using (IDbConnection conn = db.GetConnection())
            {
                wds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }

            return wds;
        }

        /// <summary>
        /// Selects live bills with VoFormType 11 whose T is 0 or -1. The UN column shows
        /// BILLMAST.UN when AID is null and BILLMAST.AP otherwise.
        /// </summary>
        public DataSet getPDAAutoTranList(String paraCondiString)
        {
            String naoLck = Common.Settings.dbNoLockString;
            String sql = " SELECT Billmast.BillmastId, Billmast.Dt, Billmast.BillNo, Billmast.TotDr, "
                          + " Billmast.AP, Billmast.UC,Billmast.VctypeId,Billmast.UID,Billmast.UCID,Billmast.AID, "
                          + " CASE WHEN BILLMAST.AID IS NULL THEN "
                          + " BILLMAST.UN ELSE BILLMAST.AP END "
                          + " AS UN "
                          + " FROM Billmast "
                          + naoLck +
                          " WHERE Billmast.VoFormType = 11 AND Billmast.R = 0 AND (Billmast.T = 0 OR Billmast.T =-1) AND " + paraCondiString
                          + " ORDER BY Billmast.dT,Billmast.pFIX,Billmast.VCNO,Billmast.SFIX";

            DataBase db = new DataBase();
            DataSet wds;

            using (IDbConnection conn = db.GetConnection())
            {
                wds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return wds;
        }

        /// <summary>
        /// Returns every column of the vendor row, with no R or T filter and no dbNoLockString.
        /// </summary>
        public DataSet getPdaVendorStatus(String pdavendorId)
        {
            String sql = "select * FROM PDAVENDOR WHERE PDAVENDORID ='" + EscapeSql(pdavendorId) + "'";
            DataBase db = new DataBase();
            DataSet wds;

            using (IDbConnection conn = db.GetConnection())
            {
                wds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }

            return wds;
        }

        /// <summary>
        /// Builds a second upload layout with one row per open AcSub account. It gives the closing
        /// balance up to statusDate, the last credit date with the opening date as fallback, the
        /// demand amount for deposit accounts, and a constant PORDER of 0.
        /// </summary>
        public DataSet getSMARTBKPDAUPList(String filterCondiString, String statusDate, String orderString, String yrStartDt, int dtType)
        {
            String sql =
              "Select AcSub.ACMASTID,AcSub.ACCOUNT AS ACCOUNTNO,AcSub.PARTYNO,AcSub.ACOPENDT AS OPDT,AcSub.NAME,AcSub.Prelation AS PREL, AcSub.PNAME," +
              "AcSub.VCNO,CASE WHEN AcSub.ACSUPERID = '#ACMASDEPOSITLIABILITIES' THEN Deposit.DpAmt ELSE 0 END AS DmdAmt, AcSub.MOBILENO AS Mob,0 AS PORDER, " +
              "ISNULL(" + Common.Settings.dbFuncPfix + "SubAcClBalWithShadow(AcSub.AcmastId,AcSub.AcParentId,'" + EscapeSql(statusDate) + "','" + EscapeSql(yrStartDt) + "','#ALL','#ALL'),0) AS CLBAL, " +
              "ISNULL(" + Common.Settings.dbFuncPfix + " getLastCrVoucherDt(AcSub.AcmastId,'" + EscapeSql(statusDate) + "','#ALL','#ALL' ),AcSub.AcOpenDt) AS LtTrDt, " +
              " AcSub.PartyRefNo AS SHGREFNO,AcSub.PartyMastId,AcSub.PARTYMEMID," +
              " case when PartyMem.CODE='#ALL' OR PartyMem.CODE is null OR PartyMem.CODE='00' then '*' else PartyMem.CODE end as MEMNO," +
              " case when PartyMem.name='ALL' OR PartyMem.name is null then 'COLLECTIVE' else PartyMem.name end as MEMNAME, " +
              " AcSub.ADD1,AcSub.ADD2,AcSub.LOCID,AcSub.ACPARENTID AS ACHEADID," +
              "AcSub.AcSuperId  FROM AcSub "
              + Common.Settings.dbNoLockString +
              " LEFT OUTER JOIN PartyMem "
              + Common.Settings.dbNoLockString +
              " ON AcSub.PartyMemId = PartyMem.PartyMemId AND PartyMem.r = 0 " +
              " LEFT OUTER JOIN Deposit "
              + Common.Settings.dbNoLockString +
              " ON ACSUB.ACMASTID = DEPOSIT.ACMASTID AND DEPOSIT.R =0 " +
              " WHERE AcSub.IsClosed = 0 and AcSub.T = 0 AND "
              + filterCondiString +
              " ORDER BY " + orderString;

            DataBase db = new DataBase();
            DataSet wds;

            using (IDbConnection conn = db.GetConnection())
            {
                wds = db.ExecuteDataset(conn, CommandType.Text, sql);
            }
            return wds;
        }

        /// <summary>
        /// Writes LastNo back to control for each row of the table, all within one transaction. An
        /// empty table commits nothing and returns true.
        /// </summary>
        public bool updatePdaControl(DataTable controltbl)
        {
            DataBase db = new DataBase();

            IDbTransaction tran = null;
            try
            {
                using (IDbConnection conn = db.GetConnection())
                {
                    tran = conn.BeginTransaction(IsolationLevel.ReadCommitted);

                    foreach (DataRow dr in controltbl.Rows)
                    {
                        // decimal.Parse throws on a non-numeric or empty LastNo. Commit is then
                        // skipped, so the updates already sent in this loop are not committed.
                        String sql = "update control set lastNo =" + decimal.Parse(dr["LastNo"].ToString()) +
                                     "where controlid ='" + EscapeSql(dr["controlid"]) + "'";

                        db.ExecuteNonQuery(tran, CommandType.Text, sql);
                    }

                    tran.Commit();

                    return true;
                }
            }
            catch { throw; }
            finally
            {
                if (tran != null)
                    tran.Dispose();
            }
        }
    }
}
