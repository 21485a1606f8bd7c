/*
 * Business-layer methods that turn short table or tag keys into database parameters and pass them
 * to data-access classes. langUpdate and getByMISCTableID map a master table name to its column
 * names or to a SELECT limited to the active PHID. mergeMastId builds a list of table/column pairs
 * that hold a master id and hands it, with the changed data and the master table name, to MiscDB.
 * The other methods forward their arguments and return the data-access result unchanged. Each call
 * creates its own data-access objects, so no state is kept between calls.
 */
using System;
using BusinessRules;
using System.Data;

namespace Mid
{
    public class MIScClass
    {
        /// <summary>
        /// Maps the table name, ignoring case, to its language column and id column, then has
        /// MiscDB apply the language update to foundRows. Returns false exactly when postLangUpdate
        /// returns false.
        /// </summary>
        public bool langUpdate(string tableName, DataRow[] foundRows)
        {


            // A name outside the three cases leaves both values null, and they are passed on as
            // null.
            string colName = null, masterId = null;
            switch (tableName.ToUpper())
            {
                 case "ACMAST":

                         colName = "AccountK";
                         masterId = "AcmastId";

                    break;
                 case "ALLMAST":

                         colName = "NameK";
                         
                         masterId = "AllMastId";
                    

                    break;
                 case "PINMAST":

                         colName = "PostK";
                         masterId = "PinMastId";


                    break;
            }


            DAL.MiscDB objMiscDB = new DAL.MiscDB();
            if (objMiscDB.postLangUpdate(tableName, colName, masterId, foundRows) == false)
                return false;
            return true;

        }
        /// <summary>
        /// Picks a fixed SELECT by tableID, ignoring case, and runs it through MiscDB. Each query
        /// returns the id, the name and its language column, and skips rows where R or T is
        /// non-zero. It also keeps only rows whose PHID matches the company's active PHID.
        /// </summary>
        public DataSet getByMISCTableID(string tableID)
        {
            DAL.MiscDB mDB = new DAL.MiscDB();
            string commandText=string.Empty;
            DataAccess.CompanyDB cDB = new DataAccess.CompanyDB();
            // The PHID is quoted before it is concatenated into the SQL text below.
            string activePHID = sqlQuote(Common.Settings.companyInfo.ActivePHID);
            // An ID that matches no case leaves commandText as the empty string, which is passed
            // on as is.
            switch (tableID.ToUpper())
            {
                case "#ACMAST":
                    commandText = "SELECT AcmastID,Account,AccountK FROM Acmast WHERE TYPE <> 3 AND  R = 0 AND T = 0 AND PHID ='" + activePHID + "' ORDER BY Account";
                    break;
                case "#ALLMAST":
                    commandText = "SELECT AllmastId,Name,NameK FROM Allmast WHERE TYPE = 2 AND  R = 0 AND T = 0 AND PHID ='" + activePHID + "' ORDER BY AllParentId,Name";
                    break;
                case "#PINMAST":
                    // The NOT LIKE filter leaves out PinMast ids that start with '#'.
                    commandText = "SELECT PinMastId,Post,PostK FROM PinMast WHERE  R = 0 AND T = 0 AND PHID ='" + activePHID + "' AND PinMastID NOT LIKE '#%' ORDER BY Post";
                    break;

            }
            return mDB.getByCommandSTring(commandText );
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; for
        /// example, O'Neil becomes O''Neil. A null input is returned as null.
        /// </summary>
        private static string sqlQuote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// Reads the account properties for acParentId through the Account business object. It then
        /// writes that account's npaLnCode back through AccountDB, so the read must come before the
        /// write.
        /// </summary>
        public void updateNpaLnCode(string acParentId)
        {
            Account accBo = new Account();
            Common.Model.Account account = accBo.getAcProperties(acParentId);


            DataAccess.AccountDB accDB = new DataAccess.AccountDB();
            accDB.updateNpaLnCode(acParentId, account.npaLnCode);
        }

        public DataSet getUndoRuleList(string strFilterExpr)
        {
            DAL.MiscDB misc = new DAL.MiscDB();

            return misc.getUndoRuleList(strFilterExpr);
        }

        /// <summary>
        /// The location, as-on date and year-start date are passed to MISCRepDB as strings, without
        /// parsing here.
        /// </summary>
        public DataSet getLoanMinusBalList(string locID, string asondate, string yrStartDt)
        {
            DAL.MISCRepDB misc = new DAL.MISCRepDB();
            return misc.getLoanMinusBalList(locID,asondate,yrStartDt);
        }
        public DataSet getDepositMinusBalList(string locID, string asondate, string yrStartDt)
        {
            DAL.MISCRepDB misc = new DAL.MISCRepDB();
            return misc.getDepositMinusBalList(locID, asondate, yrStartDt);
        }
        /// <summary>
        /// Builds a two-column table listing each table and column that stores an id of the master
        /// kind named by keyTag. It passes that list, changedDataSet and the master table name to
        /// MiscDB.updateOldMastIdToNew and returns its result.
        /// </summary>
        public bool mergeMastId(DataSet changedDataSet, string keyTag)
        {
            DataTable tableDetails = new DataTable();

            // The column names TableName and FieldName must match the keys that insertTblNameRow
            // writes.
            BusinessHelper.createColumn(tableDetails, "TableName", "STRING");
            BusinessHelper.createColumn(tableDetails, "FieldName", "STRING");
            // Allmast is the default master table; only the #VILLAGE, #DOCMAST and #NOTICE cases
            // replace it.
            string masterTable = "Allmast";
            // Matching is case-sensitive, unlike the ToUpper switches above. An unmatched tag
            // leaves tableDetails with no rows and Allmast as the master.
            switch (keyTag)
            {
                case "#AREA":
                    insertTblNameRow(tableDetails, "Acmast", "AreaId");
                    insertTblNameRow(tableDetails, "PartyMast", "AreaId");
                    insertTblNameRow(tableDetails, "PayOrgMast", "AreaId");
                    break;
                case "#CASTE":
                    insertTblNameRow(tableDetails, "Acmast", "CasteId");
                    insertTblNameRow(tableDetails, "PartyMast", "CasteId");
                    insertTblNameRow(tableDetails, "PartyMem", "CasteId");
                    break;
                case "#CATEGORY":
                    insertTblNameRow(tableDetails, "Acmast", "CasteId");
                    insertTblNameRow(tableDetails, "PartyMast", "CasteId");
                    break;
                case "#CUSTOWNMACHINES":
                    insertTblNameRow(tableDetails, "PartyMachine", "MACHITEMID");
                    break;
                case "#DESIGNATION":
                    insertTblNameRow(tableDetails, "Acmast", "DesignationId");
                    insertTblNameRow(tableDetails, "PartyMem", "DesignationId");
                    insertTblNameRow(tableDetails, "PartyMast", "DesignationId");
                    insertTblNameRow(tableDetails, "PayOrgEmp", "DesignationId");
                    insertTblNameRow(tableDetails, "PayOrgMast", "DesignationId");
                    break;
                case "#LANDTYPE":
                    insertTblNameRow(tableDetails, "PartyLand", "LandTypeId");
                    insertTblNameRow(tableDetails, "PledgeLand", "LandTypeId");
                    break;
                case "#LNSOURCE":
                    insertTblNameRow(tableDetails, "Loan", "LnSourceId");
                    break;
                case "#LNPURPOSE":
                    insertTblNameRow(tableDetails, "Loan", "LnPurpId");
                    break;
                case "#OC":
                    insertTblNameRow(tableDetails, "Acmast", "OccupationId");
                    insertTblNameRow(tableDetails, "PartyMast", "OccupationId");
                    break;
                case "#RELATION":
                    insertTblNameRow(tableDetails, "Nominee", "RelationId");
                    insertTblNameRow(tableDetails, "InsuNominee", "RelationId");
                    insertTblNameRow(tableDetails, "InsuMem", "RelationId");
                    break;
                case "#CARRIER":
                    insertTblNameRow(tableDetails, "QuotAdd", "CarrierId");
                    insertTblNameRow(tableDetails, "BillAdd", "CarrierId");
                    insertTblNameRow(tableDetails, "MandiAdd", "CarrierId");
                    insertTblNameRow(tableDetails, "POAdd", "CarrierId");
                    insertTblNameRow(tableDetails, "GoodsAdd", "CarrierId");
                    insertTblNameRow(tableDetails, "VoAssetExtra", "CarrierId");
                    insertTblNameRow(tableDetails, "DOAdd", "CarrierId");
                    // QuotAdd/CarrierId is added a second time here, so the list holds that pair
                    // twice.
                    insertTblNameRow(tableDetails, "QuotAdd", "CarrierId");
                    

                    break;
                case "#VILLAGE":
                    // Village ids come from PlaceMast rather than Allmast, so the master table is
                    // changed before the referencing columns are listed.
                    masterTable = "PlaceMast";
                    insertTblNameRow(tableDetails, "AcMast", "VillageId");
                    insertTblNameRow(tableDetails, "LocSec", "VillageId");
                    insertTblNameRow(tableDetails, "OrgBrMast", "VillageId");
                    insertTblNameRow(tableDetails, "PartyLand", "VillageId");
                    insertTblNameRow(tableDetails, "PartyMast", "VillageId");
                    insertTblNameRow(tableDetails, "PayOrgMast", "VillageId");
                    insertTblNameRow(tableDetails, "PledgeLand", "VillageId");
                    



                    break;
                case "#DOCMAST":
                    masterTable = "DocMast";
                    insertTblNameRow(tableDetails, "DocRefDet", "DocMastId");
                    insertTblNameRow(tableDetails, "DocRefMast", "DocMastId");
                    insertTblNameRow(tableDetails, "DocTr", "DocMastId");
                    insertTblNameRow(tableDetails, "DocTrDet", "DocMastId");
                    insertTblNameRow(tableDetails, "CQMast", "DocMastId");
                    insertTblNameRow(tableDetails, "CqOpMast", "DocMastId");
                    insertTblNameRow(tableDetails, "CQTr", "DocMastId");
                    break;
                case "#NOTICE":
                    masterTable = "NoticeMast";
                    insertTblNameRow(tableDetails, "NoticeTrMast", "NoticeMastId");
                    break;
                case "#EQUALIFICATIONS":
                    insertTblNameRow(tableDetails, "PartyExtra", "eduid");
                    break;
            }
                DAL.MiscDB misc = new DAL.MiscDB();
                // tableDetails stays local to this method and goes only to this call.
                return misc.updateOldMastIdToNew(changedDataSet, tableDetails, masterTable);
            }
        /// <summary>
        /// Appends one (table, column) pair to tblList. The table must already have TableName and
        /// FieldName columns, as created in mergeMastId.
        /// </summary>
        private void insertTblNameRow(DataTable tblList, string strTableName, string strFieldName)
        {
            DataRow row = tblList.NewRow();
            row["TableName"] = strTableName;
            row["FieldName"] = strFieldName;

            tblList.Rows.Add(row);
        }
        /// <summary>
        /// Takes no arguments and returns MiscDB's result directly.
        /// </summary>
        public DataSet getDocItemsWithLoc()
        {
            DAL.MiscDB misc = new DAL.MiscDB();
            return misc.getDocItemsWithLoc();
        }

    }
}
