/*
 * Small dialog model holding a barcode string, with a single Send action that only closes the
 * view. The entered Barcode stays on the model after it closes.
 */
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    public class GetPrepaidBarcodeModel : ViewModel
    {
        private string _barcode;

        public GetPrepaidBarcodeModel() 
        {
            Actions.Add(new ViewAction("Send", false, delegate (IViewAction a, object o)
            {
                Send();
            }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Send", "", "", 10000, ' ', System.Windows.Input.Key.None, System.Windows.Input.ModifierKeys.None, ' ', false, false, ""));
        }
        
        /// <summary>
        /// The setter raises no change notification, so values set from code are not pushed to the
        /// view.
        /// </summary>
        public string Barcode
        {
            get
            {
                return _barcode;
            }
            set
            {
                _barcode = value;
            }
        }

        private void Send()
        {
            Controller.CloseViewForModel(this);
        }
    }
}
