/*
 * Builds a DataSet holding only the table that Schema.tDSDocM returns.
 */
using System.Data;
using Common;
using Midas;
namespace Mid.DS
{
    public class TDSDocMDS : DataSet
    {
        public TDSDocMDS()
        {
            Schema midM = new Schema();
            Tables.Add(midM.tDSDocM());
        }
    }
}
