/*
 * Empty class with no members, holding no state or behavior.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class TicketListLabels
    {
    }
}
