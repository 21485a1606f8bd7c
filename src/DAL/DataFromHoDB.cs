/*
 * Reads every row of datafromho, giving each record's ID, data set type and last date, through a
 * connection disposed once the DataSet is filled.
 */
using System.Data;
using System.Linq;
using System.Data.Common;
using System.Transactions;

using BIL;
using DataAccess;
using Common;

namespace Mid.DAL
{
    class DataFromHoDB
    {
        public DataSet GetDataFromHoStatus()
        {
            string strCommandStr = " SELECT DataFromHoID,DataSetType,LastDt from datafromho ";

            DataSet ds;
            DataBase imgDB = new DataBase();
            using (IDbConnection ocon = imgDB.GetConnection())
            {
                ds = imgDB.ExecuteDataset(ocon, CommandType.Text, strCommandStr);
            }
            return ds;
        }
    }

}
