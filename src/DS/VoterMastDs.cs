/*
 * Builds a DataSet whose constructor adds voterMast and voterDet from Schema, then logmast from
 * Common.Schema, so each instance starts with three tables.
 */
using System.Data;
using Common;
using Midas;
namespace Mid.DS
{
    public class VoterMastDS : DataSet
    {
        public VoterMastDS()
        {
            Schema midScema = new Schema();
            Tables.Add(midScema.voterMast());
            Tables.Add(midScema.voterDet());
            Common.Schema commonScema = new Common.Schema();
            Tables.Add(commonScema.logmast());			
        }
    }
}
