/*
 * Builds a dataset with two tables from the unqualified Schema, followed by the log table taken
 * from Common.Schema.
 */
namespace Mid.DS
{
	using System.Data;
	
	public class LocEntityDS: DataSet
	{
		public LocEntityDS()
		{

			Schema  mm_Schema = new Schema();  
			Tables.Add(mm_Schema.locEntityM());  
			Tables.Add(mm_Schema.locEntityD());  
			Common.Schema mm_Schema2 = new Common.Schema();
			Tables.Add(mm_Schema2.logmast());  
		}
	}
}
