/*
 * Represents one payment method row: Display is the shown text, exposed through the Text1
 * override, and Value holds its integer code.
 */
using CODE.Framework.Wpf.Mvvm;
using System.Runtime.Serialization;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class PaymentMethodDataModel : StandardViewModel
    {
        [DataMember]
        public string Display { get; set; }
        
        [DataMember]
        public int Value { get; set; }
        
        public override string Text1 { get { return Display; } }

        private bool _isPaymentMethodSelectedForDeletion;

        /// <summary>
        /// Change notification lets a bound control reflect the flag when it is set from code.
        /// </summary>
        public bool IsPaymentMethodSelectedForDeletion
        {
            get
            {
                return this._isPaymentMethodSelectedForDeletion;
            }
            set
            {
                this._isPaymentMethodSelectedForDeletion = value;
                this.NotifyChanged("IsPaymentMethodSelectedForDeletion");
            }
        }

        public PaymentMethodDataModel()
        {
            Display = string.Empty;
            Value = 0;
        }
    }
}
