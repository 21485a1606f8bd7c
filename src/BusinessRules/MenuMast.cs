using System.Data;
using System.Data.Common;

using DataAccess;

namespace BusinessRules
{
    /// The menu items of the user interface: the id that rows entered through a form carry in MID.
    public class MenuMast
    {
        public string getMenuItemIdByFormID(string formID)
        {
            return getMenuItemId("SELECT MenuItemID FROM MenuItem WHERE FormID = @formID", formID, null);
        }

        public string getMenuItemIdByFormIDEntityID(string formID, string entityID)
        {
            return getMenuItemId("SELECT MenuItemID FROM MenuItem WHERE FormID = @formID AND EntityID = @entityID", formID, entityID);
        }

        private string getMenuItemId(string sql, string formID, string entityID)
        {
            DataBase dataBase = new DataBase();
            DbCommand command = dataBase.getSqlStringCommand(sql);
            dataBase.addInParameter(command, "@formID", DbType.String, formID);
            if (entityID != null)
                dataBase.addInParameter(command, "@entityID", DbType.String, entityID);
            using (IDbConnection connection = dataBase.GetConnection())
            {
                DataSet ds = dataBase.ExecuteDataset(connection, command);
                return ds.Tables[0].Rows.Count == 0 ? string.Empty : ds.Tables[0].Rows[0]["MenuItemID"].ToString();
            }
        }
    }
}
