/*
 * Builds a DataSet whose four tables come from the acmast, acExtra, acNote and logmast builders of
 * one Common.Schema instance.
 */
using System.Data;

using Common;

namespace Mid.DS
{
    public class BookMastDS : DataSet
    {
        public BookMastDS()
        {
            Common.Schema schema = new Common.Schema();

            Tables.Add(schema.acmast());
            Tables.Add(schema.acExtra());
            Tables.Add(schema.acNote());

            Tables.Add(schema.logmast());
        }
    }
}
