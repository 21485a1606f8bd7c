/*
 * Two diagnostic reads: space figures for every table, and the user tables whose EDT field has no
 * description in FieldList; each opens and disposes its own connection.
 */
using System;
using System.Data;
using System.Data.Common;

using System.Transactions;

using DataAccess;
using Common;
namespace Mid.DAL
{
    public class DataCheckDB
    {
        public DataSet getDataTableStatus()
        {
            
            DataBase dbdata = new DataBase();
            using (IDbConnection dataConn = dbdata.GetConnection())
            {
                
                // sp_msForEachTable runs @command1 once per table with ? replaced by that table's
                // name, so each table contributes its own sp_spaceused output.
                DbCommand dataCommand = dbdata.getStoredProcCommand("sp_msForEachTable");
                dataCommand.CommandType = CommandType.StoredProcedure;
                dbdata.addInParameter(dataCommand, "@command1", DbType.String, "EXEC sp_spaceused '?'");
                return dbdata.ExecuteDataset(dataConn, dataCommand);
                
            }
            
        }
        //InvalidEDTDescTableList
        public DataSet getInvalidEDTDescTableList()
        {
            string strCommandStr;
            // Only rows with tbltype 'U' are listed, sorted by table name.
            strCommandStr = "SELECT tblname FROM FieldList WHERE (name = 'EDT') AND (tbltype = 'U') " +
            " AND (flddesc IS NULL)" +
            " ORDER BY TBLNAME";
            DataBase imgDB = new DataBase();
            DataSet ds;
            using (IDbConnection ocon = imgDB.GetConnection())
            {
                ds = imgDB.ExecuteDataset(ocon, CommandType.Text, strCommandStr); 
            }
            return ds;
        }

    }
}
