/*
 * Holds the identifier, code and print description of an inventory entry, starting with an empty
 * Id and empty strings until they are assigned.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory.Models
{
    public class BasicInventoryModel : ViewModelLite
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="BasicInventoryModel"/> class.
        /// </summary>
        public BasicInventoryModel()
        {
            // Starts from empty values rather than null, so the string properties can be read
            // without a null check.
            Id = Guid.Empty;
            Code = string.Empty;
            PrintDescription = string.Empty;
        }
        #endregion

        #region Public Properties

        public Guid Id { get; set; }

        public string Code { get; set; }

        public string PrintDescription { get; set; }

        #endregion
    }
}
