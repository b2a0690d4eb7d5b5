/*
 * Wraps a PaymentMethod value, starting at None, and gives it display text.
 */
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class PaymentMethodModel
    {
        public PaymentMethod PaymentMethod { get; set; }

        public PaymentMethodModel()
        {
            PaymentMethod = PaymentMethod.None;
        }

        public override string ToString()
        {
            // Underscores become spaces, so a name like A_B shows as A B.
            return PaymentMethod.ToString().Replace("_", " ");
        }
    }
}
