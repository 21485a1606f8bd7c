/*
 * DataSet that, on construction, holds the docIssueReg table from one Schema class and the logmast
 * table from Common.Schema.
 */
using System.Data;
using BusinessRules;
using Common;

namespace Mid.DS
{
    public class DocIssueRegDS : DataSet
    {
        public DocIssueRegDS()
        {
            Schema schema = new Schema();
            this.Tables.Add(schema.docIssueReg());
            Common.Schema comschema = new Common.Schema();
            this.Tables.Add(comschema.logmast());
        }
    }
}
