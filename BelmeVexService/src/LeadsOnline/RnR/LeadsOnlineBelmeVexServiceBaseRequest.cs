/*
 * Holds the login and endpoint shared by LeadsOnline requests; ConstructSoapRequest escapes the
 * three login values into the SOAP body and CheckDoNotBuy posts to the trimmed Url.
 */
using System;

namespace BelmeVexService.LeadsOnline.RnR
{
    public class LeadsOnlineBelmeVexServiceBaseRequest
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string StoreId { get; set; }
        public string Url { get; set; }

        public LeadsOnlineBelmeVexServiceBaseRequest()
        {
            this.UserName = String.Empty;
            this.Password = String.Empty;
            this.StoreId = String.Empty;
            this.Url = String.Empty;
        }
    }
}
