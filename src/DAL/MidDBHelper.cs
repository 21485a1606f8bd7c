using System;
using System.Data;

using DataAccess;
using Common;

namespace Mid.DAL
{
    public class MidDBHelper
    {
        /// <summary>
        /// The script runs exactly as given, outside any transaction.
        /// </summary>
        public void excuteAnyScript(string strScript)
        {
            DataBase db = new DataBase();
            using (IDbConnection dbConn = db.GetConnection())
            {
                db.ExecuteNonQuery(dbConn, CommandType.Text, strScript);
            }
        }

        //Doubles single quotes so that a value can be placed inside a quoted SQL literal
        internal static string escapeSqlValue(string value)
        {
            // Null passes through unchanged; "it's" becomes "it''s".
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
