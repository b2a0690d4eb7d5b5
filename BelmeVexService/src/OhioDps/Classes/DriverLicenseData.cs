/*
 * Search key posted as JSON to v1/DoNotBuy/Search; DoNotBuySearch overwrites FacilityRegNumber
 * from the outer request before sending.
 */
namespace BelmeVexService.OhioDps.Classes
{
    public class DriverLicenseData
    {
        public string DLNumber { get; set; }

        public string DLState { get; set; }

        public string DOB { get; set; }

        public string FacilityRegNumber { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }
    }
}
