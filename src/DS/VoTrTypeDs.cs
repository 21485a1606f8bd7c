/*
 * Builds a DataSet that gets voTrType and voTrAc from Schema, then logmast from Common.Schema, in
 * that order.
 */
using System.Data;
namespace Mid.DS
{
    public class VoTrTypeDS : DataSet
    {
        public VoTrTypeDS()
        {
            Schema midSchema = new Schema();            
            Tables.Add(midSchema.voTrType());
            Tables.Add(midSchema.voTrAc());
            Common.Schema cmnSchema = new Common.Schema();			
			Tables.Add(cmnSchema.logmast());
        }
    }
}
