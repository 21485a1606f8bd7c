/*
 * DataSet preloaded with the one table from Schema's stiRemTrMast method.
 */
using System.Data;

namespace Mid.DS
{
    public class ReminderTRDS : DataSet
    {
        public ReminderTRDS()
        {
            Schema schema = new Schema();
            Tables.Add(schema.stiRemTrMast());
        }
    }
}
