/*
 * Holds ticket, tare, company, commodity, weight and container details for a capture. The
 * constructor sets strings to empty and numbers to zero, except NumberPrefix, which is null.
 * Weight is kept as text.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class JpeggerCaptureDataModel
    {
        public JpeggerCaptureDataModel()
        {
            TicketNumber = 0;
            TareSequenceNumber = 0;
            CompanyName = string.Empty;
            CommodityName = string.Empty;
            Weight = string.Empty;
            Table = string.Empty;
            // The only string left null, so readers must handle a missing prefix.
            NumberPrefix = null;
            ContainerNumber = string.Empty;
            BookingNumber = string.Empty;
        }
        public string NumberPrefix { get; set; }
        public long TicketNumber { get; set; }
        public int TareSequenceNumber { get; set; }
        public string CompanyName { get; set; }
        public string CommodityName { get; set; }
        public string Weight { get; set; }
        /// <summary>
        /// Not set in the constructor, so it keeps the decimal default of zero.
        /// </summary>
        public decimal Count { get; set; }
        public string Table { get; set; }
        public string ContainerNumber { get; set; }
        public string BookingNumber { get; set; }
    }
}
