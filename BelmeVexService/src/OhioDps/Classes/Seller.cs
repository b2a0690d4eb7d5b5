/*
 * Seller identity for a transaction: name parts, postal address, license plate, and two images,
 * the seller's photo and an ID card image. TransactionData creates an empty Seller, so every field
 * is null until set.
 */
namespace BelmeVexService.OhioDps.Classes
{
    public class Seller
    {
        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string City { get; set; }

        public string FirstName { get; set; }

        public Photo IdCardImage { get; set; }

        public string LastName { get; set; }

        public string LicensePlateIssueState { get; set; }

        public string LicensePlateNumber { get; set; }

        public string MiddleName { get; set; }

        public Photo Photo { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string Suffix { get; set; }
    }
}
