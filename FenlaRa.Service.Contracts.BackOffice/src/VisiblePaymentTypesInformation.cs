/*
 * Pairs a payment method number with a visibility flag. A new instance has PaymentMethod 0 and
 * IsVisible false until a caller sets them.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class VisiblePaymentTypesInformation
    {
        #region Constructor

        public VisiblePaymentTypesInformation()
        {
            PaymentMethod = 0;
            IsVisible = false;
        }

        #endregion

        #region Properties

        [DataMember(IsRequired = true)]
        public int PaymentMethod { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsVisible { get; set; }

        #endregion
    }
}
