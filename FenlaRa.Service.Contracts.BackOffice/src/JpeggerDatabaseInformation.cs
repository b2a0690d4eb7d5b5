/*
 * Groups four string settings (a server name, an IP address, a database name and a table name),
 * each starting as an empty string. It has no DataContract attributes, unlike the other contract
 * classes here.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class JpeggerDatabaseInformation
    {
        public JpeggerDatabaseInformation()
        {
            ServerName = string.Empty;
            JpeggerIpAddress = string.Empty;
            DbTable = string.Empty;
            DbName = string.Empty;
        }
        public string DbTable { get; set; }
        public string DbName { get; set; }
        public string JpeggerIpAddress { get; set; }
        public string ServerName { get; set; }
    }
}
