/*
 * Builds a dataset holding the single table returned by Schema.iFSCBKMast.
 */
using System.Data;
 namespace Mid.DS
{
	public class IFSCBKMastDS : DataSet
	{
		public IFSCBKMastDS()
			{
			Schema mm_Schema = new Schema();
			Tables.Add(mm_Schema.iFSCBKMast());  
 
			}
	}
}
