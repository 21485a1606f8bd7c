// SQL Server stand-in: PostgreSQL stands in for SQL Server, which cannot be had here.
// A DbDataAdapter for StandInCommands (DbDataAdapter runs them through their DbCommand members).
using System.Data.Common;

namespace SqlServerStandIn
{
    public sealed class StandInDataAdapter : DbDataAdapter
    {
        public StandInDataAdapter()
        {
        }

        public StandInDataAdapter(DbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }
    }
}
