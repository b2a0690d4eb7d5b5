/*
 * Contract for a set of person identity fields: name parts, address, physical description, ID
 * number, state and expiry, birth date and an ID image, plus a view model id, a customer id and a
 * new-customer flag.
 */
using System;
using System.Windows.Media.Imaging;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public interface IScanner
    {
        Guid ViewModelId { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string MiddleName { get; set; }
        string Suffix { get; set; }
        string Address1 { get; set; }
        string IdNumber { get; set; }
        /// <summary>
        /// Nullable so that a missing expiry date can stay null instead of taking a placeholder
        /// date.
        /// </summary>
        DateTime? IdExpires { get; set; }
        string County { get; set; }
        string City { get; set; }
        string IdState { get; set; }
        string State { get; set; }
        string Zip { get; set; }
        string Height { get; set; }
        string Weight { get; set; }
        string HairColor { get; set; }
        string EyeColor { get; set; }
        string Sex { get; set; }
        /// <summary>
        /// Nullable for the same reason, so an unknown birth date can be represented as null.
        /// </summary>
        DateTime? BirthDate { get; set; }
        Guid CustomerId { get; set; }
        bool IsNewCustomer { get; set; }
        BitmapImage IdImage { get; set; }
    }
}
