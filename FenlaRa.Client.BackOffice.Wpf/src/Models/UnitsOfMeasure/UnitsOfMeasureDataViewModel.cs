/*
 * Holds one unit of measure as a list row: its identity and code fields, turned into four display
 * lines by the Text1 to Text4 overrides of StandardViewModel.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.UnitsOfMeasure
{
    public class UnitsOfMeasureDataViewModel : StandardViewModel
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public Guid Id { get; set; }
        public bool IsActive { get; set; }

        public override string Text1
        {
            get { return "Code: " + Code; }
        }

        public override string Text2
        {
            get { return Description; }
        }

        public override string Text3
        {
            get { return "Abbr: " + UserCode; }
        }

        public override string Text4
        {
            // The bool is concatenated as its own text, so the line reads "Is Active: True" or "Is
            // Active: False".
            get { return "Is Active: " + IsActive; }
        }
        public string UserCode { get; set; }

        public UnitsOfMeasureDataViewModel()
        {
            // Strings start empty rather than null, so Text2 gives the view an empty string before
            // any data is assigned.
            Id = Guid.Empty;
            Code = string.Empty;
            Description = string.Empty;
            UserCode = string.Empty;
            IsActive = false;
        }


    }
}
