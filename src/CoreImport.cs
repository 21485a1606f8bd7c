/*
 * Each method creates a new CoreImportDB, passes its argument to the CoreImportDB method of the
 * same name and returns that result unchanged. No state is kept between calls, and no order of
 * calls is required.
 */
using System;
using System.Data;
using Mid.DS;
using Mid.DAL;
using DataAccess;
using Common;

namespace Mid
{
    public class CoreImport
    {
        #region <Query>

        public DataSet getFieldList(string strTblName)
        {
            CoreImportDB cMaintDB = new CoreImportDB();
            return cMaintDB.getFieldList(strTblName);
        }
        /// <summary>
        /// The string goes to CoreImportDB.post as given, and the bool comes back as CoreImportDB
        /// returns it.
        /// </summary>
        public bool post(string updtString)
        {
            CoreImportDB cMaintDB = new CoreImportDB();
            return cMaintDB.post(updtString);
        }
        public int getIsCoreByLocSecID(string strLocSecID)
        {
            CoreImportDB cMaintDB = new CoreImportDB();
            return cMaintDB.getIsCoreByLocSecID(strLocSecID);
        }
        public DataSet getPfixSfixAccounts(string strcondistring)
        {
            CoreImportDB cMaintDB = new CoreImportDB();
            return cMaintDB.getPfixSfixAccounts(strcondistring);
        }
        public bool updateNewAcNo(DataSet ds)
        {
            CoreImportDB cMaintDB = new CoreImportDB();
            return cMaintDB.updateNewAcNo(ds);
        }
        #endregion <Query>
    }
}
