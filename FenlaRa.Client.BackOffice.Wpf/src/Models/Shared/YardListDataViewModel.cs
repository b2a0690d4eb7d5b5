/*
 * Holds the fields of one yard row. The constructor sets every string property to empty and Id to
 * Guid.Empty, so no string field starts as null. Latitude and Longitude stay null, and the bool
 * flags stay false, until they are assigned.
 */
using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    /// <summary>
    /// Row for one yard in a yard list; mapped to and from YardListInformation by like-named
    /// properties.
    /// </summary>
    public class YardListDataViewModel : ViewModel
    {
        public YardListDataViewModel()
        {
            Id = Guid.Empty;
            Name = string.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Phone = string.Empty;
            CompanyIdentifier = string.Empty;
            FederalTaxIdNumber = string.Empty;
            CurrentInventoryMonth = string.Empty;
            CurrentInventoryYear = string.Empty;
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public bool IsDisabled { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string Phone { get; set; }

        /// <summary>
        /// Null means no coordinate was given. Unlike the strings, these get no default in the
        /// constructor.
        /// </summary>
        public decimal? Latitude { get; set; }

        public decimal? Longitude { get; set; }

        public bool Headquarters { get; set; }

        public string CompanyIdentifier { get; set; }

        public string FederalTaxIdNumber { get; set; }

        public string CurrentInventoryMonth { get; set; }

        public string CurrentInventoryYear { get; set; }
    }
}
