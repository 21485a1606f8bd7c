/*
 * Business logic for the IFSCBKMast data set, where each public method creates a fresh
 * IFSCBKMastDB or DataBase object and hands it the data set or id. Insert and update call setData
 * and validate first, and post only if validation passes. The outcome is stored in the shared
 * isValidated field. Delete and postAnyWay turn any exception into false, while the read methods
 * pass results back unchanged.
 */
using System.Data;
using Mid.DS;
using Mid.DAL;
using DataAccess;
using BusinessRules;
using Common;

namespace Mid
{
    /// <summary>
    /// This is the logic file for IFSCBKMast. This inturn interacts with 
    /// IFSCBKMastDB for the database Manipulations.
    /// </summary>
    public class IFSCBKMast
    {
        /// <summary>
        /// Result of the most recent insert or update; each of those calls overwrites it before
        /// returning it.
        /// </summary>
        private bool isValidated;

        public bool insert(IFSCBKMastDS iFSCBKMastDS, ErrorData errorData)
        {
            setData(iFSCBKMastDS, EntryEnum.Insert);
            isValidated = validate(iFSCBKMastDS, errorData, EntryEnum.Insert);
            if (isValidated)
            {

                IFSCBKMastDB iFSCBKMastDB = new IFSCBKMastDB();
                // Overwrites the validation result, so insert returns false if either validation
                // or the database post fails.
                isValidated = iFSCBKMastDB.post(iFSCBKMastDS,
                    EntryEnum.Insert);

            }
            return isValidated;
        }

        public bool update(IFSCBKMastDS iFSCBKMastDS, ErrorData errorData)
        {
            setData(iFSCBKMastDS, EntryEnum.Insert);
            isValidated = validate(iFSCBKMastDS, errorData, EntryEnum.Update);
            if (isValidated)
            {
                IFSCBKMastDB iFSCBKMastDB = new IFSCBKMastDB();
                isValidated = iFSCBKMastDB.post(iFSCBKMastDS, EntryEnum.Update);
            }
            return isValidated;
        }
        public bool delete(IFSCBKMastDS iFSCBKMastDS, ErrorData errorData)
        {
            try
            {
                // Sets the delete flags on the data set, by table name and id column, before it is
                // posted with EntryEnum.Delete.
                BusinessHelper.FillDeleteFlag(
                    iFSCBKMastDS, "IFSCBKMast", "IFSCBKMastId");
                IFSCBKMastDB iFSCBKMastDB = new IFSCBKMastDB();
                // Returns false when the post reports failure or an exception is thrown here.
                return iFSCBKMastDB.post(iFSCBKMastDS, EntryEnum.Delete);
            }
            catch
            {
                return false;
            }

        }
        public bool postAnyWay(
            IFSCBKMastDS iFSCBKMastDS, EntryEnum entry)
        {
            try
            {
                DataBase dataBase = new DataBase();
                dataBase.postanyway(iFSCBKMastDS, entry);
                // True means only that postanyway threw no exception; this method reads no value
                // back from it.
                return true;
            }
            catch
            {
                return false;
            }
        }
        private void setData(IFSCBKMastDS iFSCBKMastDS, EntryEnum entry)
        {
        }
        private bool validate(IFSCBKMastDS iFSCBKMastDS,
            ErrorData errorData, EntryEnum entry)
        {
            bool isValidated = true;

            return isValidated;
        }
        public void fillByID(IFSCBKMastDS iFSCBKMastDS, string ifscBkMastId)
        {
            IFSCBKMastDB db = new IFSCBKMastDB();
            // Passes the caller's data set and id straight to IFSCBKMastDB.fillByID; nothing is
            // returned here.
            db.fillByID(iFSCBKMastDS, ifscBkMastId);
        }
        public DataSet getentityproperty(string ifscBkMastId)
        {
            IFSCBKMastDB db = new IFSCBKMastDB();
            return db.getentityproperty(ifscBkMastId);
        }

        public DataSet getIFSBankNames()
        {
            IFSCBKMastDB db = new IFSCBKMastDB();
            return db.getIFSBankNames();
        }
        public string getBkName(string ifscbkmastId)
        {

            IFSCBKMastDB db = new IFSCBKMastDB();
            // Exceptions from the database class reach the caller here, unlike in delete and
            // postAnyWay.
            return db.getBkName(ifscbkmastId);
        }

    }
}
