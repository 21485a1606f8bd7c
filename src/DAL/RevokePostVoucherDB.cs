/*
 * Marks a posted bill and its vouchers with t = -2 and a new Edt, then writes both through
 * updateDataSetDirect and UpdateDataForHO in one ReadCommitted transaction, so they commit
 * together or not at all. The rows are edited in memory before the transaction opens.
 */
using System;
using System.Data;
using Common;
using DataAccess;
using Mid.DS;


namespace Mid.DAL
{
	/// <summary>
	/// Summary description for RevokePostVoucherDB.
	/// </summary>
	public class RevokePostVoucherDB
	{
		public bool revokePostedVoucher(string strBillMastID)
		{
			DataBase dataBase =new DataBase();
			VoucherDB voucherDB = new VoucherDB();
			DataSet billMastDS=voucherDB.getBillMastByBillMastID(strBillMastID);
			DataSet voucherDS=voucherDB.getVoucherByBillMastID(strBillMastID);
			// The same entry date, cleaned by Utility.CleanDateTime, is stamped on the bill row
			// and on every voucher row.
			DateTime currentDt=dataBase.GetEntrydt();
			
			//build billmast ds
			billMastDS.Tables[0].TableName="BillMast";
			
			// Only the first BillMast row is changed. When there is none, the vouchers are still
			// marked and saved.
			if(billMastDS.Tables[0].Rows.Count>0)
			{
				DataRow billMastDR = billMastDS.Tables["BillMast"].Rows[0];
				billMastDR["t"] = -2;
				billMastDR["Edt"] = Utility.CleanDateTime(currentDt.ToString());
				billMastDR.EndEdit();
			}

			//build voucher ds
			voucherDS.Tables[0].TableName="Voucher";
			
			foreach(DataRow voucherDR in voucherDS.Tables["Voucher"].Rows)
			{
				voucherDR["t"] = -2;
				voucherDR["Edt"] = Utility.CleanDateTime(currentDt.ToString());
				voucherDR.EndEdit();
			}
			
			//updation through transaction perform
			IDbTransaction tran=null;
			try
			{
				using (IDbConnection conn = dataBase.GetConnection())
				{
					tran= conn.BeginTransaction (IsolationLevel.ReadCommitted);

					dataBase.updateDataSetDirect(billMastDS,EntryEnum.Modify,tran);
					dataBase.UpdateDataForHO(billMastDS,EntryEnum.Modify,tran,"BillMast","BillMastId");
			
					dataBase.updateDataSetDirect(voucherDS,EntryEnum.Modify,tran);
					dataBase.UpdateDataForHO(voucherDS,EntryEnum.Modify,tran,"Voucher","VoucherId");

					tran.Commit();
					return true;
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				if (tran != null)
					tran.Dispose();
			}
		}
	}
}
