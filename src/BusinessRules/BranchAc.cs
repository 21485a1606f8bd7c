using System.Data;

using DataAccess;

namespace BusinessRules
{
    /// The accounts of the branches (sub-accounts of the branch division heads).
    public class BranchAc
    {
        /// The live sub-accounts (AcSub) that meet the condition.
        public DataSet getBranchSubAcList(string condiString)
        {
            DataBase dataBase = new DataBase();
            using (IDbConnection connection = dataBase.GetConnection())
            {
                return dataBase.ExecuteDataset(connection, CommandType.Text,
                    "SELECT * FROM AcSub WHERE Type = 3 AND " + condiString + " ORDER BY Pfix, Vcno, Sfix");
            }
        }
    }
}
