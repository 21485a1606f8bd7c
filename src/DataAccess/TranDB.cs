using System.Collections.Generic;
using System.Data;

using Common;

namespace DataAccess
{
    /// Helpers of the posting of a transaction: its number and the locks on the sub-accounts
    /// that its voucher lines touch, so that two posts on one account wait for each other.
    public class TranDB
    {
        /// A new transaction number (TNo) for the rows written together.
        public static string getTranNo()
        {
            return BusinessRules.BusinessHelper.getTranNumber();
        }

        /// The sub-accounts (AcSubId) of the voucher lines, each once, in order, separated by
        /// commas; a deleted line counts with its stored sub-account.
        public string getSubAcLockIdList(DataTable voucherTable, EntryEnum entry)
        {
            List<string> ids = new List<string>();
            foreach (DataRow row in voucherTable.Rows)
            {
                DataRowVersion version = row.RowState == DataRowState.Deleted ? DataRowVersion.Original : DataRowVersion.Current;
                string id = row["AcSubId", version].ToString();
                if (id != string.Empty && !ids.Contains(id))
                    ids.Add(id);
            }
            ids.Sort(System.StringComparer.Ordinal);
            return string.Join(",", ids);
        }

        /// Locks the AcMast rows of the listed sub-accounts until the transaction ends.
        public static void lockAcmast(DataBase dataBase, IDbTransaction transaction, string lockAcmastIdString)
        {
            if (string.IsNullOrEmpty(lockAcmastIdString))
                return;
            string[] ids = lockAcmastIdString.Split(',');
            List<string> names = new List<string>();
            for (int i = 0; i < ids.Length; i++)
                names.Add("@p" + i);
            DataBase.Query(null, transaction, "UPDATE AcMast SET R = R WHERE AcMastId IN (" + string.Join(", ", names) + ")", ids);
        }
    }
}
