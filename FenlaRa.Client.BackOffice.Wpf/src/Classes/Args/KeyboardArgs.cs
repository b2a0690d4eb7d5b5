/*
 * Event data carrying a string value and an IsHandled flag.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Args
{
    public class KeyboardArgs : EventArgs
    {
        public string Value { get; set; }
        public bool IsHandled { get; set; }
    }
}
