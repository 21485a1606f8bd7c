using System.Data;
using System.Data.Common;

using DataAccess;

namespace BusinessRules
{
    /// The accounts picked for a configuration (UserConfig rows of a ConfigMastId).
    public class UserConfig
    {
        /// Fills the DataSet's UserConfig table with the live picks of the configuration.
        public void fillUserConfigByID(DataSet dataSet, string configMastId)
        {
            DataBase dataBase = new DataBase();
            dataBase.FillDataset(command(dataBase, configMastId), dataSet, "UserConfig");
        }

        /// The live picks of the configuration.
        public DataSet getUserConfigByConfigMastID(string configMastId)
        {
            DataSet dataSet = new DataSet();
            fillUserConfigByID(dataSet, configMastId);
            return dataSet;
        }

        private static DbCommand command(DataBase dataBase, string configMastId)
        {
            DbCommand command = dataBase.getSqlStringCommand("SELECT * FROM UserConfig WHERE ConfigMastId = @configMastId AND R = 0");
            dataBase.addInParameter(command, "@configMastId", DbType.String, configMastId);
            return command;
        }
    }
}
