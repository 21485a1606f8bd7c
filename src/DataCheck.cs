/*
 * Passes two data-check queries to a fresh DataCheckDB per call and returns its DataSet unchanged.
 */
using System.Data;
using Mid.DAL;

namespace Mid
{
    public class DataCheck
    {
        public DataSet getInvalidEDTDescTableList()
        {
            DataCheckDB dataCheckMgrDB = new DataCheckDB();
            return dataCheckMgrDB.getInvalidEDTDescTableList();
        }

        public DataSet getDataTableStatus()
        {
            DataCheckDB chkTableList = new DataCheckDB();
            return chkTableList.getDataTableStatus();
        }
    }
}
