namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class TransferTabItem : Classes.ViewModelLite
    {
        /// <summary>
        /// Gets or sets the transfer tab type.
        /// </summary>
        /// <value>The transfer tab type.</value>
        public TransferTabType TransferTabType
        {
            get { return _transferTabTypee; }
            set
            {
                _transferTabTypee = value;
                // Called on every set, even with an unchanged value; the name string must match
                // the property exactly, or bound views won't refresh.
                NotifyChanged("TransferTabType");
            }
        }

        private TransferTabType _transferTabTypee;

        /// <summary>
        /// Gets or sets the text1.
        /// </summary>
        /// <value>The text1.</value>
        public string Text1
        {
            get { return _text1; }
            set
            {
                _text1 = value;
                // The name string must match Text1 exactly.
                NotifyChanged("Text1");
            }
        }

        private string _text1;
    }
}
