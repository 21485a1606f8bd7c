/*
 * A thin layer over PassBookDB. Each method makes a new PassBookDB and passes its argument on
 * unchanged, so no state is kept between calls. What comes back, a DataSet or the success flag of
 * post, comes straight from that data layer.
 */
using System;
using System.Data;

using Common;
using DataAccess;
using BusinessRules;
using SmUtils;
using Mid.DS;
using Mid.DAL;
namespace Mid
{
    public class PassBook
    {
        public bool insert(DataSet ds)
        {
            PassBookDB passBookDB = new PassBookDB();
            // Insert and update call the same post method and differ only in the EntryEnum value
            // they pass.
            return passBookDB.post(ds, EntryEnum.Insert);
        }
        public bool update(DataSet ds)
        {
            PassBookDB passBookDB = new PassBookDB();
            return passBookDB.post(ds, EntryEnum.Update);
        }
        /// <summary>
        /// The condition string goes to PassBookDB as given, and this class makes no checks of its
        /// own.
        /// </summary>
        public DataSet getPbookTranList(string condSTring)
        {
            PassBookDB pBookDB = new PassBookDB();
            return pBookDB.getPbookTranList(condSTring);
        }
        public DataSet getPassBookAddress(string paraCondition)
        {
            PassBookDB pBookDB = new PassBookDB();
            return pBookDB.getPassBookAddress(paraCondition);
        }
        public DataSet getMultiColPassBookAddress(string paraCondition)
        {
            PassBookDB pBookDB = new PassBookDB();
            return pBookDB.getMultiColPassBookAddress(paraCondition);
        }
        public DataSet getPBookTranByID(string strPbookTranId)
        {
            PassBookDB pBookDB = new PassBookDB();
            return pBookDB.getPBookTranByID(strPbookTranId);
        }
    }
}
