/*
 * Business logic for voucher transaction type records held in a VoTrTypeDS, where the first row of
 * the "VoTrType" table is the record being saved. insert and update first fill that row from its
 * parent record (setData), then reject a name that a different id already owns (validate), and
 * only then pass the dataset to VoTrTypeDB.post. delete and postAnyWay skip both steps. Most other
 * methods forward queries to VoTrTypeDB; the private getVoTrTypeGrpList builds account and DrCr
 * filters from an account's properties and can append rows from a shared group.
 */
using System;
using System.Data;
using Mid.DAL;
using Mid.DS;
using Common;
using BusinessRules;
using DataAccess;

namespace Mid
{

    public class VoTrType
    {
        /// <summary>
        /// Holds the outcome of the latest insert or update on this instance. Each of those calls
        /// overwrites it, and no other member reads it.
        /// </summary>
        bool isValidated;

        public bool insert(VoTrTypeDS voTrTypeDS, ErrorData errorData)
        {
            // Filling runs before validation, so the posted row already carries the parent's
            // VoSuperId and DrCr. A failed validation still leaves the row modified.
            setData(voTrTypeDS, EntryEnum.New);
            this.isValidated = validate(voTrTypeDS, errorData, EntryEnum.New);
            if (this.isValidated)
            {
                VoTrTypeDB voTrTypeDB = new VoTrTypeDB();
                this.isValidated = voTrTypeDB.post(voTrTypeDS, EntryEnum.New);
            }

            return isValidated;
        }

        public bool update(VoTrTypeDS voTrTypeDS, ErrorData errorData)
        {
            setData(voTrTypeDS, EntryEnum.New);
            this.isValidated = validate(voTrTypeDS, errorData, EntryEnum.Edit);
            if (this.isValidated)
            {
                VoTrTypeDB voTrTypeDB = new VoTrTypeDB();
                this.isValidated = voTrTypeDB.post(voTrTypeDS, EntryEnum.Edit);
            }

            return isValidated;
        }

        public bool delete(VoTrTypeDS voTrTypeDS, ErrorData errorData)
        {
            try
            {

                // Marks the row in the VoTrType table, keyed by VoTrTypeId, for deletion before
                // posting. Any exception from marking or posting becomes a plain false, with
                // nothing written to errorData.
                BusinessHelper.FillDeleteFlag(voTrTypeDS, "VoTrType", "VoTrTypeId");

                VoTrTypeDB voTrTypeDB = new VoTrTypeDB();
                return voTrTypeDB.post(voTrTypeDS, EntryEnum.Delete);
            }
            catch
            {

                return false;
            }
        }

        public bool postAnyWay(VoTrTypeDS voTrTypeDS, EntryEnum entry)
        {
            try
            {
                // Goes straight to DataBase.postanyway without setData or validate, so no parent
                // values are copied and no name check runs. The result is true unless an exception
                // is thrown.
                DataBase dataBase = new DataBase();
                dataBase.postanyway(voTrTypeDS, entry);
                return true;
            }
            catch
            {

                return false;
            }
        }

        private void setData(VoTrTypeDS voTrTypeDS, EntryEnum entry)
        {
            // Only the first row is filled, and Type is set to 2 whatever the entry kind.
            DataRow drVoTrTypeMast = voTrTypeDS.Tables["VoTrType"].Rows[0];
            drVoTrTypeMast["Type"] = 2;
            // Looks up the parent by VoParentId. If no parent row comes back, VoSuperId and DrCr
            // keep the values the caller put in the row.
            DataSet dsvotrtypename = getByID(drVoTrTypeMast["VoParentId"].ToString());
            if (dsvotrtypename.Tables[0].Rows.Count != 0)
            {
                drVoTrTypeMast["VoSuperId"] = dsvotrtypename.Tables[0].Rows[0]["VoSuperId"];
                drVoTrTypeMast["DrCr"] = dsvotrtypename.Tables[0].Rows[0]["DrCr"];
            }
        }

        private bool validate(VoTrTypeDS voTrTypeDS, ErrorData errorData, EntryEnum entry)
        {
            bool isValidated = true;

            DataRow drVoTrTypeMast = voTrTypeDS.Tables["VoTrType"].Rows[0];
            // The name is trimmed before lookup, so " Cash " and "Cash" collide. Finding the row's
            // own VoTrTypeId, as when editing without a rename, passes; only a different id counts
            // as a duplicate.
            string strVoTrTypeIdByName = getVoTrTypeIdByName(drVoTrTypeMast["Name"].ToString().Trim());
            if (strVoTrTypeIdByName != null && strVoTrTypeIdByName != string.Empty)
            {
                if (strVoTrTypeIdByName != drVoTrTypeMast["VoTrTypeId"].ToString())
                {
                    // The return value of logerror is ANDed into the result, so that value decides
                    // whether a duplicate fails validation.
                    isValidated &= BusinessHelper.logerror(string.Empty, "Duplicate Name,Verify", errorData);
                }

            }

            return isValidated;
        }

        public void fillByID(VoTrTypeDS voTrTypeDS, string voTrTypeId)
        {
            VoTrTypeDB voTrTypeDB = new VoTrTypeDB();
            voTrTypeDB.fillByID(voTrTypeDS, voTrTypeId);
        }

        public DataSet getentityproperty(string voTrTypeId)
        {
            VoTrTypeDB voTrTypeDB = new VoTrTypeDB();
            return voTrTypeDB.getentityproperty(voTrTypeId);
        }

        public DataSet getVoTrTypeList(string condiString)
        {
            VoTrTypeDB voTrTypeDB = new VoTrTypeDB();
            return voTrTypeDB.getVoTrTypeList(condiString);
        }

        public string getVoTrTypeIdByName(string name)
        {
            VoTrTypeDB voTrTypeDB = new VoTrTypeDB();
            return voTrTypeDB.getVoTrTypeIdByName(name);
        }

        public DataSet getVoTrTypeParentList()
        {
            VoTrTypeDB voTrTypeDB = new VoTrTypeDB();
            return voTrTypeDB.getVoTrTypeParentList();
        }

        public DataSet getByID(string voTrTypeID)
        {
            VoTrTypeDB voTrTypeDB = new VoTrTypeDB();
            return voTrTypeDB.getByID(voTrTypeID);
        }

        public DataSet getVoTrTypeGrpListByCondi(string paraCondition, string paraDrCrCondi)
        {
            VoTrTypeDB voTrTypeDB = new VoTrTypeDB();
            return voTrTypeDB.getVoTrTypeGrpList(paraCondition, paraDrCrCondi);
        }

        public DataSet getVoTrTypeGrpList(string acmastID, string vcTypeID)
        {
            return getVoTrTypeGrpList(acmastID, vcTypeID, false);
        }

        public DataSet getVoTrTypeGrpListWithCommon(string acmastID, string vcTypeID)
        {
            return getVoTrTypeGrpList(acmastID, vcTypeID, true);
        }

        private DataSet getVoTrTypeGrpList(string acmastID, string vcTypeID,bool includeCommon)
        {

            Account account = new Account();
            Common.Model.Account actProperties = account.getAcProperties(acmastID);

            string strAcCondi = "AcActID ='" + actProperties.acactid + "'";
            string strDrCrCondi = "1=1";
            // A vcTypeID of "#1" keeps only groups with DrCr = 2, and "#2" keeps only DrCr = 1.
            // Any other value leaves "1=1", which matches every group.
            if (vcTypeID.ToUpper() == "#1")
            {
                strDrCrCondi = "DrCr = 2";
            }
            else if (vcTypeID.ToUpper() == "#2")
            {
                strDrCrCondi = "DrCr = 1";
            }


            VoTrTypeDB voTrTypeDB = new VoTrTypeDB();
            DataSet dsvotypegrplist = voTrTypeDB.getVoTrTypeGrpList(strAcCondi, strDrCrCondi);
            // Common groups are added only when the account has sub-accounts (hassubac == 1) and
            // the caller used getVoTrTypeGrpListWithCommon. They are fetched with "1=1", so the
            // DrCr filter above does not apply to them.
            if (actProperties.hassubac == 1)
            {
                if (includeCommon)
                {
                    DataSet actypegrplist = voTrTypeDB.getVoTrTypeGrpByAct("#HASSUBCOMMON", "1=1");
                    foreach (DataRow dr in actypegrplist.Tables[0].Rows)
                    {
                        // Only four columns are copied into each appended row, and rows are added
                        // without checking for ids already in the list.
                        DataRow drvotypegrp = dsvotypegrplist.Tables[0].NewRow();
                        drvotypegrp["VoTrTypeId"] = dr["VoTrTypeId"];
                        drvotypegrp["Name"] = dr["Name"];
                        drvotypegrp["DrCr"] = dr["DrCr"];
                        drvotypegrp["VoActId"] = dr["VoActId"];
                        dsvotypegrplist.Tables[0].Rows.Add(drvotypegrp);
                    }
                }
                    
            }

            return dsvotypegrplist;
        }

        public DataSet getVoTrTypeGrpByAct(string paraActID)
        {
            return getVoTrTypeGrpByAct(paraActID, "1=1");
        }

        public DataSet getVoTrTypeGrpByAct(string paraActID, string paraDrCrCondi)
        {
            
            VoTrTypeDB voTrTypeDB = new VoTrTypeDB();
            return voTrTypeDB.getVoTrTypeGrpByAct(paraActID, paraDrCrCondi);
        }

        public DataSet getVoTrTypeListByParentID(string parentID)
        {
            VoTrTypeDB voTrTypeDB = new VoTrTypeDB();
            return voTrTypeDB.getVoTrTypeListByParentID(parentID);
        }
    }

}
