/*
 * UserName and Password go out as request headers, FacilityRegNumber is copied into the inner
 * payload, and Url becomes the base address with a trailing slash added if missing.
 */
using System;

namespace BelmeVexService.OhioDps.RnR
{
    public class OhioDpsBelmeVexServiceBaseRequest
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public string FacilityRegNumber { get; set; }

        public string Url { get; set; }

        public OhioDpsBelmeVexServiceBaseRequest()
        {
            this.UserName = String.Empty;
            this.Password = String.Empty;
            this.FacilityRegNumber = String.Empty;
            this.Url = String.Empty;
        }
    }
}
