using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    /// <summary>
    /// This object can be used as a UI tab for the customer screen
    /// </summary>
    public class CustomerTabItem : ViewModelLite
    {
        /// <summary>
        /// Backing field for the tab caption; each setter raises its own change notice so bindings
        /// refresh.
        /// </summary>
        private string _text1;
        /// <summary>
        /// Gets or sets the text to display on the tab
        /// </summary>
        /// <value>The text1</value>
        public string Text1
        {
            get { return _text1; }
            set
            {
                _text1 = value;
                NotifyChanged("Text1");
            }
        }


        /// <summary>
        /// Set through the property only, or the tab's binding never learns of the change.
        /// </summary>
        private CustomerTabType _customerTabType;
        /// <summary>
        /// Gets or sets the type of the customer tab.
        /// </summary>
        /// <value>The type of the customer tab.</value>
        public CustomerTabType CustomerTabType
        {
            get { return _customerTabType; }
            set
            {
                _customerTabType = value;
                NotifyChanged("CustomerTabType");
            }
        }
    }
}
