/*
 * Reads a number series' settings through NomastDB, either on a connection it opens itself or on
 * one the caller passes in.
 */
using System;
using System.Data;

using Common.Model;
using DataAccess;

namespace BusinessRules
{
    /// The settings of a number series (see DataAccess.NomastDB).
    public class Nomast
    {
        public Number getNoConfig(string noMastId, DateTime date)
        {
            DataBase dataBase = new DataBase();
            // The connection lasts only for this call, because the using block disposes it once
            // NomastDB returns.
            using (IDbConnection connection = dataBase.GetConnection())
            {
                return new NomastDB().getNoConfig(noMastId, connection, null, dataBase);
            }
        }

        public Number getNoConfig(string noMastId, DateTime date, string locId, string secId, IDbConnection connection)
        {
            // The caller owns this connection and keeps it open or closes it.
            return new NomastDB().getNoConfig(noMastId, connection, null, new DataBase());
        }
    }
}
