/*
 * Adds the driver license search key to the shared Ohio login, facility number and Url.
 */
using BelmeVexService.OhioDps.Classes;

namespace BelmeVexService.OhioDps.RnR
{
    public class DoNotBuySearchRequest : OhioDpsBelmeVexServiceBaseRequest
    {
        public DriverLicenseData DriverLicenseData { get; set; }

        public DoNotBuySearchRequest()
        {
            DriverLicenseData = new DriverLicenseData();
        }
    }
}
