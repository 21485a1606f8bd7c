using System.Data;

using DataAccess;

namespace BusinessRules
{
    /// The menu items of the user interface: the id that rows entered through a form carry in MID.
    public class MenuMast
    {
        public string getMenuItemIdByFormID(string formID)
        {
            return getMenuItemId(DataBase.Query(null, null, "SELECT MenuItemID FROM MenuItem WHERE FormID = @p0", formID));
        }

        public string getMenuItemIdByFormIDEntityID(string formID, string entityID)
        {
            return getMenuItemId(DataBase.Query(null, null, "SELECT MenuItemID FROM MenuItem WHERE FormID = @p0 AND EntityID = @p1", formID, entityID));
        }

        private static string getMenuItemId(DataSet ds)
        {
            return ds.Tables[0].Rows.Count == 0 ? string.Empty : ds.Tables[0].Rows[0]["MenuItemID"].ToString();
        }
    }
}
