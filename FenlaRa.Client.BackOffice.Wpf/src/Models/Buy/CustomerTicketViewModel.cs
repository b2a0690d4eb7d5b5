/*
 * View model for a customer ticket screen with a virtual keyboard and a Close action. TextCmd
 * records its command parameter as the name of the focused field. Reading TextBox raises a change
 * notification for that name and returns an empty string.
 */
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;

using CODE.Framework.Wpf.Mvvm;

using FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Customer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice;


namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class CustomerTicketViewModel : VirtualKeyboardViewModel
    {



        private string _textBox = string.Empty;
        private string _textBox2 = string.Empty;

        public CustomerTicketViewModel() : base()
        {
           Actions.Add(new CloseCurrentViewAction(this, "Close", true));
            // The command parameter is taken as a string, so any non-string parameter sets Focused
            // to null.
            TextCmd = new ViewAction("", false, (a, o) => SetFocusedTextBox(o));
        }

        private void SetFocusedTextBox(object o)
        {
            Focused = o as string;

        }

        

        public string Focused { get; set; }

        public IViewAction TextCmd { get; set; }

        public string TextBox
        {
            get
            {
                // Raises a change for the property named by Focused, then always returns empty.
                NotifyChanged(Focused);
                return string.Empty;

            }
           
        } 

        /// <summary>
        /// TextBox1 and TextBox2 each keep their own field.
        /// </summary>
        public string TextBox1
        {
            get { return _textBox; }
            set
            {
                _textBox = value;
            }
        }

        public string TextBox2
        {
            get { return _textBox2; }
            set { _textBox2 = value; }
        }
        public bool IsTextBox1 { get; set; }

        public bool IsTextbox2 { get; set; }

    }

}
