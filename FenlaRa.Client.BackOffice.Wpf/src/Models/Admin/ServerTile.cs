/*
 * Extends the service's server record with Text1 to Text3 so a tile can show its Name, Description
 * and IpAddress.
 */
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    public class ServerTile :  ServerRegistryInformation
    {
        public string Text1
        {
            get { return Name; }
        }
        public string Text2
        {
            get { return Description; }
        }
        public string Text3
        {
            get { return IpAddress; }
        }
    }
}
