using System.Configuration;

namespace DataAccessLayer
{
    /// <summary>
    /// Gives a page its DBManager, on the "LabDB" connection string of Web.config.
    /// </summary>
    public class AccessDB
    {
        public DBManager dbManager = new DBManager(ConfigurationManager.ConnectionStrings["LabDB"].ConnectionString);
    }
}
