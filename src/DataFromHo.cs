using System.Data;
using Mid.DAL;

namespace Mid
{
    /// <summary>
    /// Pass-through to DataFromHoDB for the status of the data-from-HO process.
    /// </summary>
    public class DataFromHo
    {
        //This method is used for getting data from HO process STATUS
        public DataSet GetDataFromHoStatus()
        {
            DataFromHoDB dataFromHoDB = new DataFromHoDB();
            return dataFromHoDB.GetDataFromHoStatus();
        }
    }
}
