/*
 * Builds a dataset of seven tables, all from Common.Schema: bill, voucher, deposit and loan
 * detail, narration and bill extras, with the log table added last.
 */
using System.Data;
using Common;
namespace Mid.DS
{
	public class MemoMidDS : DataSet
	{
		public MemoMidDS()
			{
			Common.Schema mm_Schema = new Common.Schema();
			Tables.Add(mm_Schema.billMast());  
			Tables.Add(mm_Schema.voMast());  
			Tables.Add(mm_Schema.voDepoDet());  
			Tables.Add(mm_Schema.voLoanDet());
			Tables.Add(mm_Schema.narration());  
			Tables.Add(mm_Schema.billExtra());  
			Tables.Add(mm_Schema.logmast());  

			}
	}
}
