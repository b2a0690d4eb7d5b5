/*
 * Generic event data carrying a single value of type T.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Args
{
    public class ValueArgs<T> : EventArgs
    {
        public T Value { get; set; }
    }
}
