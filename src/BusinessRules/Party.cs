using System;
using System.Data;

using DataAccess;

namespace BusinessRules
{
    /// The customers (PartyMast) as the accounts see them.
    public class Party
    {
        /// The fields that an account keeps as its customer has them.
        private static readonly string[] sharedFields = { "salute", "Name", "Pname", "Prelation", "DoorNo", "Add1", "Add2", "Add3",
            "Post", "PinCode", "PinMastId", "VillageId", "AreaId", "OccupationId", "DesignationId", "CasteId", "CategoryId", "sex",
            "BirthDt", "MobileCode", "MobileNo", "ResPhoneCode", "ResPhoneNo", "OfficePhoneCode", "OfficePhoneNo", "Email", "faxNo", "PanNo" };

        public string getPanNO(string partyMastId)
        {
            return getPanNO(partyMastId, null);
        }

        /// The PAN of the customer; empty where it has none.
        public string getPanNO(string partyMastId, IDbTransaction transaction)
        {
            return new Common.PartyDB().getPanNO(partyMastId, null, transaction);
        }

        /// The customer of the account.
        public string getPartyMastIDbyAcmastID(string acMastId)
        {
            return value(null, "SELECT PartyMastId FROM AcMast WHERE AcMastId = @p0", acMastId);
        }

        public string getPriPartyMastID(string acMastId)
        {
            return getPriPartyMastID(acMastId, null);
        }

        /// The primary customer of the account.
        public string getPriPartyMastID(string acMastId, IDbTransaction transaction)
        {
            return value(transaction, "SELECT PriPartyMastId FROM AcSub WHERE AcMastId = @p0", acMastId);
        }

        /// Copies the shared fields of the customer that it has into the account row (the first
        /// row of the AcMast table of the DataSet).
        public void updatePartySharedFieldList(DataSet dataSet, string partyMastId)
        {
            DataTable party = DataBase.Query(null, null, "SELECT * FROM PartyMast WHERE PartyMastId = @p0", partyMastId).Tables[0];
            if (party.Rows.Count == 0)
                return;
            DataRow acMastRow = dataSet.Tables["AcMast"].Rows[0];
            foreach (string field in sharedFields)
            {
                if (acMastRow.Table.Columns.Contains(field) && party.Rows[0][field] != DBNull.Value)
                    acMastRow[field] = party.Rows[0][field];
            }
        }

        private static string value(IDbTransaction transaction, string sql, string id)
        {
            DataTable table = DataBase.Query(null, transaction, sql, id).Tables[0];
            return table.Rows.Count == 0 ? string.Empty : table.Rows[0][0].ToString();
        }
    }
}
