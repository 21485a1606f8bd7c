/*
 * Builds a dataset holding the single table returned by Schema.iFSCMast.
 */
using System.Data;
namespace Mid.DS
{
	public class IFSCMastDS : DataSet
	{
		public IFSCMastDS()
			{
			Schema mm_Schema = new Schema();
			Tables.Add(mm_Schema.iFSCMast());  
 
			}
	}
}
