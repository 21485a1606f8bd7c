using System;
using System.Data;

using DataAccess;

namespace Share
{
    /// The customers (PartyMast) as the tax rules read them.
    public class PartyMast
    {
        /// What TDS depends on for the party: its number and name (PartyNo, Name), PanNo, BirthDt,
        /// AgeOnOpDt (the age given when the party was opened, 0 where none was) and OrgTypeId (the
        /// kind of organisation).
        public DataSet getPartyTDSProperty(string partyMastId)
        {
            return DataBase.Query(null, null, "SELECT PartyMastId, PartyNo, Name, PanNo, BirthDt, isnull(AgeOnOpDt, 0) AS AgeOnOpDt, OrgTypeId FROM PartyMast WHERE PartyMastId = @p0", partyMastId);
        }

        /// The age given when the party was opened; 0 where none was.
        public int getAgeOnOpDt(string partyMastId)
        {
            DataSet ds = DataBase.Query(null, null, "SELECT isnull(AgeOnOpDt, 0) FROM PartyMast WHERE PartyMastId = @p0", partyMastId);
            return ds.Tables[0].Rows.Count == 0 ? 0 : Convert.ToInt32(ds.Tables[0].Rows[0][0]);
        }
    }
}
