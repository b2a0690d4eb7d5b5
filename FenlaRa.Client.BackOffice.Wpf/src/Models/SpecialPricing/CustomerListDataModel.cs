/*
 * Holds a customer's Id, name parts, number and company for special-pricing lists.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.SpecialPricing
{
    public class CustomerListDataModel
    {
        /// <summary>
        /// The defaults are Guid.Empty and empty strings, so bound text never starts out null.
        /// </summary>
        public CustomerListDataModel()
        {
            this.Id = Guid.Empty;
            this.Company = string.Empty;
            this.FirstName = string.Empty;
            this.LastName = string.Empty;
            this.CustomerNumber = string.Empty;
        }

        public Guid Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string CustomerNumber { get; set; }

        public string Company { get; set; }
    }
}
