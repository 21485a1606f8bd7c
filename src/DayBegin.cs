/*
 * Posts a day begin for a location through a new DayBeginDB and returns its success flag
 * unchanged.
 */
using Mid.DAL;

namespace Mid
{
    /// <summary>
    /// Summary description for DayBegin.
    /// </summary>
    public class DayBegin
    {
        public bool update(string paraLocID, string paraDayBeginDt)
        {
            DayBeginDB dayBeginDB = new DayBeginDB();
            return dayBeginDB.post(paraLocID, paraDayBeginDt);
        }
    }
}
