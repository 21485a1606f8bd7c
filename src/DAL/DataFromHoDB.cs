using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.Common;
using System.Transactions;

using BIL;
using DataAccess;
using Common;

namespace Mid.DAL
{
    class DataFromHoDB
    {
        public DataSet GetDataFromHoStatus()
        {
            string strCommandStr = " SELECT DataFromHoID,DataSetType,LastDt from datafromho ";

            DataSet ds;
            DataBase imgDB = new DataBase();
            using (IDbConnection ocon = imgDB.GetConnection())
            {
                ds = imgDB.ExecuteDataset(ocon, CommandType.Text, strCommandStr);
            }
            return ds;
        }
    }

}
