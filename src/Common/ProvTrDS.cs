using System.Data;

namespace Common
{
    /// A provision (year-end add/less) entry: ProvTrMast, its lines ProvTrDet and the log.
    public class ProvTrDS : DataSet
    {
        public ProvTrDS()
        {
            Schema schema = new Schema();
            Tables.Add(schema.provtrmast());
            Tables.Add(schema.provtrdet());
            Tables.Add(schema.logmast());
        }
    }
}
