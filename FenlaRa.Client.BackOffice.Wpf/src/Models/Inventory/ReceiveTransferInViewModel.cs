using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    /// <summary>
    /// Screen model for receiving one incoming transfer; the first commit holds no view for it.
    /// </summary>
    public class ReceiveTransferInViewModel : ViewModel
    {
        public ReceiveTransferInViewModel(Guid id)
        {
            TransferId = id;
        }

        public Guid TransferId { get; }
    }
}
