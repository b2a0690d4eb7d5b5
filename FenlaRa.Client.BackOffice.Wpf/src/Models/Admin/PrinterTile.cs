/*
 * Adapts printer information into a tile whose three text lines are the printer name, its server
 * and its state converted to text.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    using FenlaRa.Service.Contracts.BackOffice.Information;

    public class PrinterTile : PrinterInformation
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
                return this.Server;
            }
        }

        public string Text3
        {
            get
            {
                return this.State.ToString();
            }
        }
    }
}
