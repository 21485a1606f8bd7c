/*
 * Builds a dataset with the intAmend and intTran tables from the Loan schema, followed by the log
 * table from the Common schema.
 */
using System.Data;
using Loan.DS;
using Common;
namespace Mid.DS
{
	public class IntAmendDS : DataSet
	{
		public IntAmendDS()
			{
			Loan.DS.Schema mm_Schema = new Loan.DS.Schema();
			Tables.Add(mm_Schema.intAmend());  
			Tables.Add(mm_Schema.intTran());  
			Common.Schema mm_Schema2 = new Common.Schema();
			Tables.Add(mm_Schema2.logmast());  
			}
	}
}
