// Stand-in for the Ohio DPS SCRAP JSON service: v1/DoNotBuy/Search, v1/Transaction/Validate and v1/Transaction/Submit.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GovernmentServicesStandIn
{
    public partial class StandInServer
    {
        private string DoNotBuySearch(string body, out int status)
        {
            var data = JObject.Parse(body);
            status = 200;
            return JsonConvert.SerializeObject(Matches((string)data["DLNumber"], (string)data["DLState"], (string)data["FirstName"] + " " + (string)data["LastName"], (string)data["DOB"])
                .Select(e => new
                {
                    e.FirstName,
                    e.LastName,
                    FullName = e.FirstName + " " + e.LastName,
                    Dob = e.Dob?.ToString("yyyy-MM-dd") ?? string.Empty,
                    e.DLNumber,
                    DLIssueState = e.DLState,
                    SourceAgencyName = e.Agency
                }));
        }

        /// <summary>
        /// Checks what the transaction must carry; a submit also records its number, so a second
        /// submit of it is refused as a duplicate.
        /// </summary>
        private string Transaction(string body, bool submit, out int status)
        {
            var data = JObject.Parse(body);
            var errors = new List<string>();
            foreach (var field in new[] { "FacilityRegNumber", "TranNumber", "TranDate", "SellerInfo.FirstName", "SellerInfo.LastName" })
                if (string.IsNullOrWhiteSpace((string)data.SelectToken(field)))
                    errors.Add(field + " is required.");
            if (!(data.SelectToken("RecycMaterialsNotSpPurchaseInfo.Items") ?? new JArray()).Any() && !(data.SelectToken("RecycMaterialsSpPurchaseInfo.Items") ?? new JArray()).Any())
                errors.Add("At least one purchased material is required.");
            if (errors.Count == 0 && submit)
                lock (_submitted)
                    if (!_submitted.Add((string)data["FacilityRegNumber"] + "/" + (string)data["TranNumber"]))
                        errors.Add("Transaction number is duplicate.");
            status = errors.Count == 0 ? 200 : 400;
            return errors.Count == 0 ? "{}" : JsonConvert.SerializeObject(errors.Select(m => new { Message = m }));
        }
    }
}
