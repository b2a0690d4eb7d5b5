/*
 * Adapts a client registry record into a tile by exposing its name, description and IP address as
 * the three generic text lines a tile shows.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    using FenlaRa.Service.Contracts.BackOffice.Information;

    public class ClientTile : ClientRegistryInformation
    {
        public string Text1
        {
            get
            {
                return this.Name;
            }
        }

        public string Text2
        {
            get
            {
                return this.Description;
            }
        }

        public string Text3
        {
            get
            {
                return this.IpAddress;
            }
        }
    }
}
