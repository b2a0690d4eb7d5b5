/*
 * Pairs a next-number type with the short label used to display it.
 */
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.SystemVariables
{


    public class AbbreviateNextNumberModel
    {
       
        public NextNumberType NumberType { get; set; }

        public string Abbreviation { get; set; }
    }
}
