/*
 * Passes PDA license lookups and writes through to Mid.DAL.PDALicenseDB, creating a new instance
 * inside every method that uses it, so the class keeps no state between calls. Reads return or
 * fill DataSets by license ID, agent ID or condition string. insert and update call setData first
 * and then post the data set with the entry kind that matches the method.
 */
using Common;
using System.Data;
using Mid.DS;
namespace Mid
{
    public class PDALicense
    {
        public DataSet getentityproperty(string pig_LicenseID)
        {
            Mid.DAL.PDALicenseDB pDalLicenseDB = new Mid.DAL.PDALicenseDB();
            return pDalLicenseDB.getentityproperty(pig_LicenseID);

        }
        public void fillByID(PDALicenseDS pdaLicenseDS, string pig_LicenseID)
        {
            Mid.DAL.PDALicenseDB pdaLicenseDB = new Mid.DAL.PDALicenseDB();
            pdaLicenseDB.fillByID(pdaLicenseDS, pig_LicenseID);

        }


        public bool delete(PDALicenseDS pdaLicenseDS, ErrorData errorData)
        {
            Mid.DAL.PDALicenseDB pdaLicenseDB = new Mid.DAL.PDALicenseDB();
            return false;
        }
        public void postAnyWay(PDALicenseDS pdaLicenseDS, Common.EntryEnum entry)
        {
            
        }
        public bool insert(PDALicenseDS pdaLicenseDS, ErrorData errorData)
        {
            setData();
            Mid.DAL.PDALicenseDB pdaLicenseDB = new Mid.DAL.PDALicenseDB();
            // The post result is returned as is and is the only outcome reported; errorData is not
            // touched here.
            return pdaLicenseDB.post(pdaLicenseDS, EntryEnum.insert);
        }
        public bool update(PDALicenseDS pdaLicenseDS, ErrorData errorData)
        {
            setData();
            Mid.DAL.PDALicenseDB pdaLicenseDB = new Mid.DAL.PDALicenseDB();
            return pdaLicenseDB.post(pdaLicenseDS, EntryEnum.update);
        }
        

        private bool validate(PDALicenseDS pdaLicenseDS, ErrorData errorData, Common.EntryEnum entry)
        {
            bool isValidated = true;
            return isValidated;
        }

        private void setData()
        {
            
            
        }

        public DataSet getLicenseByAgentID(string agentID)
        {
            Mid.DAL.PDALicenseDB pdaLicenseDB = new Mid.DAL.PDALicenseDB();
            return pdaLicenseDB.getLicenseByAgentID(agentID);
        }
        /// <summary>
        /// The last license ID is returned exactly as the data layer yields it; no parsing or
        /// formatting happens here.
        /// </summary>
        public string getLastPig_LicenseID()
        {
            Mid.DAL.PDALicenseDB pdaLicenseDB = new Mid.DAL.PDALicenseDB();
            return pdaLicenseDB.getLastPig_LicenseID();
        }
        /// <summary>
        /// strCondi reaches the data layer unchanged, so it must already be a valid condition
        /// there.
        /// </summary>
        public DataSet LicenseAgentList(string strCondi)
        {
            Mid.DAL.PDALicenseDB pdaLicenseDB = new Mid.DAL.PDALicenseDB();
            return pdaLicenseDB.LicenseAgentList(strCondi);
        }
    }
}
