using System.Data;

using Loan.DAL;

namespace Deposit
{
    /// Checks shared by the deposit accounts.
    public class DepositHelper
    {
        /// Before an account is closed: every standing instruction still running (not stopped)
        /// that debits or credits it gives a row (Remark, Flag 0) and makes it invalid.
        public DataSet acClosestandingInstructionValidate(string acMastId, string acSubId, ref bool isValid)
        {
            DataSet result = new DataSet();
            DataTable table = result.Tables.Add();
            table.Columns.Add("Remark", typeof(string));
            table.Columns.Add("Flag", typeof(int));
            DataTable running = ModuleDB.table((IDbConnection)null, "SELECT StInstNo, Pfix, Vcno, Sfix FROM StInstMast WHERE R = 0 AND ISNULL(IsStop, 0) = 0"
                + " AND ((DrAcHeadId = @p0 AND DrAcSubId = @p1) OR (CrAcHeadId = @p0 AND CrAcSubId = @p1))", acMastId, acSubId);
            foreach (DataRow instruction in running.Rows)
            {
                table.Rows.Add("Standing instruction No. " + instruction["Pfix"] + instruction["Vcno"] + instruction["Sfix"]
                    + " is running on this A/c, stop it and close the A/c", 0);
                isValid = false;
            }
            return result;
        }
    }
}
