/*
 * Builds a DataSet from two Common.Schema tables, billMast and logmast, plus the voAssetDet table
 * from the Mid.DS.Schema class.
 */
using System.Data;
using Common;

namespace Mid.DS
{
    public class AssetRectificationDS : DataSet
    {
        public AssetRectificationDS()
        {
            Common.Schema schema = new Common.Schema();
            this.Tables.Add(schema.billMast());
            this.Tables.Add(schema.logmast());
            Mid.DS.Schema midschema = new Mid.DS.Schema();
            this.Tables.Add(midschema.voAssetDet());

        }
    }
}
