/*
 * Holds the three parts of one vehicle identification report as bindable properties; each setter
 * stores the value and then calls NotifyChanged with that property's own name.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy.Models
{
    /// <summary>
    /// Groups the customer, vehicle and yard details for one vehicle identification report; nothing
    /// is created in a constructor, so all three start null.
    /// </summary>
    public class VinReportModel : ViewModelLite
    {
        private Service.Contracts.BackOffice.BasicCustomerInformation _customerInformation;
        private VinModel _vinModel;
        private Service.Contracts.BackOffice.Information.Yard.YardInformation _yardInformation;
  
        public Service.Contracts.BackOffice.BasicCustomerInformation CustomerInformation
        {
            get { return _customerInformation; }
            set
            {
                // The setter does not compare the old and new values, and it stores whatever it is
                // given, null included.
                _customerInformation = value;
                NotifyChanged("CustomerInformation");
            }
        }
        
        public VinModel VinModel
        {
            get { return _vinModel; }
            set
            {
                _vinModel = value;
                // The string passed here must match the property name, because it identifies which
                // property changed.
                NotifyChanged("VinModel");
            }
        }

        public Service.Contracts.BackOffice.Information.Yard.YardInformation YardInformation
        {
            get { return _yardInformation; }
            set
            {
                _yardInformation = value;
                NotifyChanged("YardInformation");
            }
        }
    }

}
