using Loan.DAL;

namespace Loan.DAL
{
    /// Pay organisations and their employees (PayOrgEmp).
    public class PayOrgMastDB
    {
        /// True where the party is an employee of the organisation that the salary demand is of.
        public bool isValidPaySalDMDIDforParty(string paySalDmdMastId, string partyMastId)
        {
            return ModuleDB.scalar(null, "SELECT PayOrgEmp.PayOrgEmpId FROM PayOrgEmp INNER JOIN PaySalDmdMast"
                + " ON PaySalDmdMast.PayOrgMastId = PayOrgEmp.PayOrgMastId WHERE PaySalDmdMast.PaySalDmdMastId = @p0"
                + " AND PayOrgEmp.PartyMastId = @p1 AND PayOrgEmp.R = 0", paySalDmdMastId, partyMastId) != null;
        }
    }
}
