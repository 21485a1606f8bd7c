using System.Data;
using System.Data.Common;

using DataAccess;

namespace BusinessRules
{
    /// Coded lists (PLCodeMast rows, one list per PLEntityId).
    public class PLCodeMast
    {
        public DataSet getFreezeActionType(string condiString)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                return getFreezeActionType(condiString, connection);
            }
        }

        /// The actions an account freeze can take (FreezeActionType 1 debits, 2 credits, with
        /// their names) that meet the condition on PLCodeMast; an empty condition takes them all.
        public DataSet getFreezeActionType(string condiString, IDbConnection connection)
        {
            DataBase dataBase = new DataBase();
            string sql = "SELECT IntCode AS FreezeActionType, PlCodeName AS Name FROM PLCodeMast WHERE R = 0 AND PLEntityId = @entity";
            if (!string.IsNullOrEmpty(condiString))
                sql += " AND " + condiString;
            DbCommand command = dataBase.getSqlStringCommand(sql + " ORDER BY IntCode");
            dataBase.addInParameter(command, "@entity", DbType.String, "#FREEZEACTIONTYPE");
            return dataBase.ExecuteDataset(connection, command);
        }
    }
}
