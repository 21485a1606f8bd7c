namespace DataAccess
{
    /// Data access of the Company table. Its callers (GeneralMaintenance, MIScClass, P20Mast)
    /// create it and write their own SQL on Company and LocSec; nothing in this library calls a
    /// member of it.
    public class CompanyDB
    {
    }
}
