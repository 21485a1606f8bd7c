/*
 * Manages document issue register entries by posting a DocIssueRegDS through
 * DocumentIssueRegisterDB with an EntryEnum for new, modified or removed rows, after running
 * validation hooks. postAnyWay posts through DataBase without those hooks. The fill and list
 * methods pass straight to the data layer, and getDocType builds a fixed document-type lookup in
 * memory.
 */
using System.Data;
using Common;
using Mid.DAL;
using DataAccess;
using Mid.DS;
using BusinessRules;

namespace Mid
{
    public class DocumentIssueRegister
    {
        /// <summary>
        /// Holds the outcome of the most recent insert or update on this instance, while delete
        /// uses a local flag instead.
        /// </summary>
        private bool isValidated;

        public bool insert(DocIssueRegDS docIssueRegisterDS,
                            ErrorData errorData)
        {
            setData(docIssueRegisterDS, EntryEnum.New);
            isValidated = validate(docIssueRegisterDS, errorData, EntryEnum.New);
            if (isValidated)
            {
                DocumentIssueRegisterDB docmentRegisterDB = new DocumentIssueRegisterDB();
                isValidated = docmentRegisterDB.post(docIssueRegisterDS, EntryEnum.New);
            }

            return isValidated;
        }

        public bool update(DocIssueRegDS docIsuseRegDS,
                                ErrorData errorData)
        {
            setData(docIsuseRegDS, EntryEnum.Modify);
            isValidated = validate(docIsuseRegDS, errorData, EntryEnum.Modify);

            if (isValidated)
            {
                // A modification must pass both the general validation and the delete-or-modify
                // check before it is posted.
                isValidated = validateDelOrModify(docIsuseRegDS, errorData);
            }

            if (isValidated)
            {
                DocumentIssueRegisterDB docmentRegisterDB = new DocumentIssueRegisterDB();
                isValidated = docmentRegisterDB.post(docIsuseRegDS, EntryEnum.Modify);
            }

            return isValidated;
        }

        public bool delete(DocIssueRegDS docIssueRegDS, ErrorData errorData)
        {
            bool isDeleteValidated = validateDelOrModify(docIssueRegDS, errorData);
            if (isDeleteValidated)
            {
                try
                {
                    // Marks the DocIssueReg rows, keyed by DocIssueRegId, for deletion before they
                    // are posted as a removal.
                    BusinessHelper.FillDeleteFlag(docIssueRegDS, "DocIssueReg", "DocIssueRegId");
                    DocumentIssueRegisterDB docIssueRegDB = new DocumentIssueRegisterDB();
                    return docIssueRegDB.post(docIssueRegDS, EntryEnum.Remove);
                }
                catch
                {
                    // Any exception from flagging or posting becomes false, so callers get no
                    // exception detail.
                    return false;
                }

            }
            else
            {
                return isDeleteValidated;
            }
        }

        /// <summary>
        /// Posts the data set with the given entry type without any validation hook, and any
        /// exception surfaces only as a false result.
        /// </summary>
        public bool postAnyWay(DocIssueRegDS docIssueRegDS, EntryEnum entry)
        {
            try
            {
                DataBase db = new DataBase();
                db.postanyway((System.Data.DataSet)docIssueRegDS, entry);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void setData(DocIssueRegDS docIssueRegDS, EntryEnum entry)
        {
        }

        private bool validate(DocIssueRegDS docIssueRegDS, ErrorData errorData, EntryEnum entry)
        {
            bool isAllValidationPassed = true;
            return isAllValidationPassed;
        }

        private bool validateDelOrModify(DocIssueRegDS docIssueRegDS, ErrorData errorData)
        {
            bool isAllValidationPassed = true;
            return isAllValidationPassed;
        }

        public void fillByID(DocIssueRegDS docIssueRegDS, string docIssueRegID)
        {
            DocumentIssueRegisterDB docIssueRegDB = new DocumentIssueRegisterDB();
            docIssueRegDB.fillByID(docIssueRegDS, docIssueRegID);
        }

        public DataSet getentityproperty(string docIsuueRegID)
        {
            DocumentIssueRegisterDB productMastDB = new DocumentIssueRegisterDB();
            return productMastDB.getentityproperty(docIsuueRegID);

        }

        public static DataSet getDocType()
        {
            DataSet dsFields = new DataSet();
            DataTable dtFields = new DataTable("tblDocType");
            dtFields.Columns.Add("DocTypeId", typeof(string));
            dtFields.Columns.Add("Name", typeof(string));

            // The ids are given as integers but the column is string-typed, so the table stores
            // them as "0" and "1".
            dtFields.Rows.Add(new object[] { 0, "ID CARD ISSUE" });
            dtFields.Rows.Add(new object[] { 1, "SHARE CERTIFICATE ISSUE" });

            dsFields.Tables.Add(dtFields);

            return dsFields;

        }

        public DataSet getDocIssueList(string strCondi)
        {
            DocumentIssueRegisterDB DocIssueRegDB = new DocumentIssueRegisterDB();
            return DocIssueRegDB.getDocIssueList(strCondi);
        }
    }
}
