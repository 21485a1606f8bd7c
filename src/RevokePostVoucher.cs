/*
 * Passes a bill master id to RevokePostVoucherDB.revokePostedVoucher and returns its boolean
 * result unchanged.
 */
using Mid.DS;
using Mid.DAL;
using DataAccess;
using Common;
namespace Mid
{
	/// <summary>
	/// Mid Layer
	/// </summary>

	public class RevokePostVoucher
	{
		#region Methods
			public bool revokePostedVoucher(string strBillMastID)
			{
				Mid.DAL.RevokePostVoucherDB IcollectionDetDB = new Mid.DAL.RevokePostVoucherDB();
				return IcollectionDetDB.revokePostedVoucher(strBillMastID);
			}
		#endregion
		
	}		

}
