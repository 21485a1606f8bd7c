using System.Data;

using DataAccess;

namespace BusinessRules
{
    /// Coded lists (PLCodeMast rows, one list per PLEntityId).
    public class PLCodeMast
    {
        public DataSet getFreezeActionType(string condiString)
        {
            return getFreezeActionType(condiString, null);
        }

        /// The actions an account freeze can take (FreezeActionType 1 debits, 2 credits, with
        /// their names) that meet the condition on PLCodeMast; an empty condition takes them all.
        public DataSet getFreezeActionType(string condiString, IDbConnection connection)
        {
            string sql = "SELECT IntCode AS FreezeActionType, PlCodeName AS Name FROM PLCodeMast WHERE R = 0 AND PLEntityId = @p0";
            if (!string.IsNullOrEmpty(condiString))
                sql += " AND " + condiString;
            return DataBase.Query(connection, null, sql + " ORDER BY IntCode", "#FREEZEACTIONTYPE");
        }
    }
}
