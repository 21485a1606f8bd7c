using System;
using System.Data;

namespace Common
{
    /// A failure of the data layer, carrying the DataSet that was being written.
    public class DALException : Exception
    {
        public DataSet DataSet { get; private set; }

        public DALException(string message, Exception innerException, DataSet dataSet)
            : base(message, innerException)
        {
            DataSet = dataSet;
        }
    }
}
