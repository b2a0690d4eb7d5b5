/*
 * A bindable output option that pairs a SelectionOutputType code with a description. The
 * description is shown through the Text1 slot that StandardViewModel exposes.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting.Model;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting {
    public class OutputSelectionViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel {
        private SelectionOutputType _codeValue;
        private string _description;

        public SelectionOutputType CodeValue {
            get { return _codeValue; }
            set {
                _codeValue = value;
                NotifyChanged("CodeValue");
            }
        }

        public string Description {
            get { return _description; }
            set {
                _description = value;
                NotifyChanged("Description");
            }
        }

        /// <summary>
        /// The Description setter raises only "Description", so a view bound to Text1 sees a new
        /// description only when it reads Text1 again.
        /// </summary>
        public override string Text1 {
            get { return Description; }
        }
    }
}
