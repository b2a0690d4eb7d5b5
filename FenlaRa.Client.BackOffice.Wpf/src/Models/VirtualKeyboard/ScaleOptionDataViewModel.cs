/*
 * Represents a selectable scale option by Guid, name and decimal value. Both Text1 and ToString
 * return Name, so bound lists and plain string conversion show the option by its name.
 */
using CODE.Framework.Wpf.Mvvm;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard
{
    public class ScaleOptionDataViewModel : StandardViewModel
    {
        public ScaleOptionDataViewModel()
        {
            Id = Guid.Empty;
            Name = string.Empty;
            Value = decimal.Zero;
        }

        public Guid   Id    { get; set; }
        public string Name  { get; set; }
        public decimal Value { get; set; }

        public override string Text1 
        {
            get
            { return Name; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
} 
