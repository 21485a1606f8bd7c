/*
 * Passes handheld-device upload and download requests through to the PDAUpDnDB data layer. Each
 * method creates its own data-access object, so calls share no state and need no particular order.
 * Most methods forward their arguments unchanged. A few build SQL filter text first, doubling
 * single quotes in values placed inside literals. Upload and download sources are picked by a
 * case-insensitive query code, and an unknown code gives an empty DataSet.
 */
namespace Mid
{
    using System;
    using System.Data;

    public class PDAUpDn
    {
        public bool updatePDAExportDate(string acmastID, string exportDate)
        {
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            return aDB.postPDAExportDate(acmastID, exportDate);
        }

        public string getLastPDAExportDate(string acmastID)
        {
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            return aDB.getLastPDAExportDate(acmastID);
        }

        public string getToPcVendorFileName(string pdaVendorID)
        {
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            return aDB.getToPcVendorFileName(pdaVendorID);
        }

        public string getPDAVendorName(string pdaVendorID)
        {
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            return aDB.getPDAVendorName(pdaVendorID);
        }

        public DataSet getToPDAVendorFiles(string pdaVendorID)
        {
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            // Keeps the vendor's file rows flagged for sending to the device. Quote doubling keeps
            // an ID such as O'Neil inside its literal as 'O''Neil'.
            return aDB.getPDAVendorFiles(("PdaVendorID ='" + EscapeLiteral(pdaVendorID) + "' AND ToPDA = 1"));
        }

        public DataSet getToPCVendorFiles(string pdaVendorID)
        {
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            // Same filter as getToPDAVendorFiles, but on the ToPc flag, for files coming back to
            // the PC.
            return aDB.getPDAVendorFiles(("PdaVendorID ='" + EscapeLiteral(pdaVendorID) + "' AND ToPc = 1"));
        }

        public DataSet getPDAFileStructure(string pdaVendorID, string pdaVendorFileID)
        {
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            return aDB.getPDAFileStructure(pdaVendorID, pdaVendorFileID);
        }

        public DataSet getPDAVendorsNameList()
        {
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            return aDB.getPDAVendorsNameList();
        }

        public DataSet getPdaVendorStatus(string pdavendorId)
        {
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            return aDB.getPdaVendorStatus(pdavendorId);
        }

        public DataSet getUploadSourceData(string queryCode, string filterCondiString, string statusDate, string orderString, string strUserID, string yrStartDt, string pdavendor, int dtType)
        {
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            // Trimming and upper-casing let " #mast " match "#MAST". A null queryCode throws
            // NullReferenceException here, before any branch runs.
            string aStr = queryCode.Trim().ToUpper();
            switch (aStr)
            {
                // All three codes share one list query and pass the user and vendor arguments
                // through.
                case "#MAST":
                case "#D":
                case "#BALAJID":
                    return aDB.getPDAUPList(filterCondiString, statusDate, orderString, strUserID, yrStartDt, pdavendor, dtType);
                case "#SMPD":
                    // #SMPD reads from the deposit data layer instead of PDAUpDnDB, and strUserID
                    // and pdavendor are not passed to it.
                    Deposit.DAL.DepositMastDB aDB2 = new Deposit.DAL.DepositMastDB();
                    return aDB2.getDepositDetailWithShadowBal(filterCondiString, statusDate, orderString, yrStartDt, dtType);
                case "#SMBPD":
                    // The smart-bank list also leaves out the user and vendor arguments.
                    return aDB.getSMARTBKPDAUPList(filterCondiString, statusDate, orderString, yrStartDt, dtType);
                // An unrecognised code returns an empty DataSet with no tables, not null, so
                // callers must check Tables.Count before reading Tables[0].
                default:
                    return new DataSet();
            }
        }

        public DataSet getDownLoadSourceData(string queryCode, string filterCondiString, string orderString)
        {
            // Same normalisation as the upload path. Only #UPIGTR and #U have a download source.
            string aStr = queryCode.Trim().ToUpper();
            switch (aStr)
            {
                case "#UPIGTR":
                case "#U":
                    DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
                    return aDB.getPDADNList(filterCondiString, orderString);
                default:
                    return new DataSet();
            }
        }

        /// <summary>
        /// Builds the result in memory rather than from one query. It holds one table with string
        /// columns BrPfix and ShortAc and exactly one row, filled from the location's branch prefix
        /// and the agent's short account lookups.
        /// </summary>
        public DataSet getAuthList(string locID, string agentID)
        {
            BusinessRules.Loc aLoc = new BusinessRules.Loc();
            string aPrefix = aLoc.getBrPfix(locID);
            BusinessRules.SubAccount aSubAccount = new BusinessRules.SubAccount();
            string aShortAc = aSubAccount.getShortAc(agentID);
            DataSet aSet = new DataSet();
            DataTable aTbl = new DataTable();
            aTbl.Columns.Add("BrPfix", System.Type.GetType("System.String"));
            aTbl.Columns.Add("ShortAc", System.Type.GetType("System.String"));
            aSet.Tables.Add(aTbl);
            // Rows are added through the table held by the DataSet, so index 0 is the table
            // created just above.
            DataRowCollection rowCol = aSet.Tables[0].Rows;
            rowCol.Add(new object[] { aPrefix, aShortAc });
            return aSet;
        }

        public DataSet getPDATranList(string acSubID, string statusDt, string filterCondiString)
        {
            // The date bound is added only when statusDt has text. The filter must already be a
            // full condition, because " AND ..." is appended to it: "X=1" becomes "X=1 AND
            // PmcDet.Dt <='...'".
            if (!string.IsNullOrEmpty(statusDt))
            {
                filterCondiString = filterCondiString + " AND PmcDet.Dt <='" + EscapeLiteral(statusDt) + "'";
            }
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            return aDB.getPDATranList(acSubID, filterCondiString);
        }

        public DataSet getCollectorConnectedAcList(string collectorAcmastiD)
        {
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            return aDB.getCollectorConnectedAcList(collectorAcmastiD);
        }

        public bool isAlredyReceived(string collectorid, string menuID, string rcptDate)
        {
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            return aDB.isAlredyReceived(collectorid, menuID, rcptDate);
        }

        /// <summary>
        /// Returns the same list as the #MAST, #D and #BALAJID codes of getUploadSourceData,
        /// without the query-code dispatch.
        /// </summary>
        public DataSet getPDAUPList(string filterCondiString, string statusDate, string orderString, string strUserID, string yrStartDt, string pdavendor, int dtType)
        {
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            return aDB.getPDAUPList(filterCondiString, statusDate, orderString, strUserID, yrStartDt, pdavendor, dtType);
        }

        public DataSet getPDAShadowBalanceList(string filterString, string date)
        {
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            return aDB.getPDAShadowBalanceList(filterString, date);
        }

        public DataSet getPDACollectorList(string filterCondiString)
        {
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            return aDB.getPDACollectorList(filterCondiString);
        }

        public DataSet getPDAAutoTranList(string paraCondiString)
        {
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            return aDB.getPDAAutoTranList(paraCondiString);
        }

        /// <summary>
        /// The whole control table goes to the data layer in one call, and its bool result is
        /// returned unchanged.
        /// </summary>
        public bool updatePdaControl(DataTable controltbl)
        {
            DAL.PDAUpDnDB aDB = new DAL.PDAUpDnDB();
            return aDB.updatePdaControl(controltbl);
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a SQL string literal. Null passes
        /// through as null, which string concatenation then turns into empty text.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
