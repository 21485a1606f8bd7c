/*
 * DataSet holding the Pig_License table from Mid.DS.Schema and the logmast table from
 * Common.Schema.
 */
using System.Data;
using Common;
namespace Mid.DS  
{   
    public class PDALicenseDS : DataSet
    {        
        public PDALicenseDS()
        {   
           // DS.Schema resolves to Mid.DS.Schema.
           Mid.DS.Schema jschema = new DS.Schema();       

            Tables.Add(jschema.Pig_License());             
            

            Common.Schema schemaCommon = new Common.Schema();
            Tables.Add(schemaCommon.logmast());    
        }   
    }
}
