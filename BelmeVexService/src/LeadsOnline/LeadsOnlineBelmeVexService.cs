using System;
using System.Net.Http;
using System.Threading.Tasks;
using BelmeVexService.LeadsOnline.RnR;
using CODE.Framework.Core.Utilities;
using System.Text;
using System.Xml;
using BelmeVexService.LeadsOnline.Classes;

namespace BelmeVexService.LeadsOnline
{
    /// <summary>
    /// Set of methods and structures to consume the LeadsOnline Pawn Transaction Reporting service.
    /// The set of available methods includes the following:
    /// - CheckDoNotBuy (No Hold) - Using personal information, searches the Do Not Buy database to determine if any matches are found.
    /// </summary>
    public static class LeadsOnlineBelmeVexService
    {
        /// <summary>
        /// Sends a request to the LeadsOnline Do Not Buy service.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        /// <remarks>Check Do not buy is used to search for possible matches in a no-hold jurisdiction.</remarks>
        public static async Task<CheckDoNotBuyResponse> CheckDoNotBuy(CheckDoNotBuyRequest request)
        {
            // The envelope is built before the client, so escaping runs even if the send fails.
            var soapRequest = ConstructSoapRequest(request);

            using (var client = new HttpClient())
            {
                try
                {
                    // The SOAPAction header selects the CheckDoNotBuy2 operation and must match
                    // the element name in the body.
                    client.DefaultRequestHeaders.Add("SOAPAction", "http://www.leadsonline.com/CheckDoNotBuy2");

                    var soapResponse = new StringContent(soapRequest, System.Text.Encoding.UTF8, "text/xml");

                    // Trim guards against stray whitespace in a configured URL; no trailing slash
                    // is needed since the full URL is used as is.
                    using (var responseMessage = await client.PostAsync(request.Url.Trim(), soapResponse))
                    {
                        // The body is read whatever the status code, because a SOAP fault can
                        // arrive with an error status and still needs parsing.
                        string resultXml = await responseMessage.Content.ReadAsStringAsync();

                        return ParseSoapResponse(resultXml);
                    }
                }
                catch (Exception ex)
                {
                    LoggingMediator.Log("CheckDoNotBuy", LogEventType.Information);
                    LoggingMediator.Log(ex, LogEventType.Exception);

                    // This message goes in faultstring only; faultcode and detail stay empty.
                    return new CheckDoNotBuyResponse { FaultInformation = new Fault { faultstring = "Error in LeadsOnlineBelmeVexService.cs::CheckDoNotBuy" }} ;
                }
            }
        }

        /// <summary>
        /// Build the XML SOAP request using the given parameters.
        /// This is required as the SOAP endpoint is of type 'Section 5 Encoded' meaning that it cannot be consumed
        /// using the standard Service Reference (which only supports document and literal). Furthermore, this allows
        /// us to construct the request in any way we desire, without wrapping the result in a few envelopes.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private static string ConstructSoapRequest(CheckDoNotBuyRequest request)
        {
            // Every value is escaped, so characters like "<" or "&" in a name or password cannot
            // break the XML.
            return String.Format(@"<?xml version=""1.0"" encoding=""utf-8""?>
                    <soap:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"">
                        <soap:Body>
                            <CheckDoNotBuy2 xmlns=""http://www.leadsonline.com/"">
                                <login>
                                    <storeId>{0}</storeId>
                                    <userName>{1}</userName>
                                    <password>{2}</password>
                                </login>
                                <ID>{3}</ID>
                                <Name>{4}</Name>
                                <BirthDate>{5}</BirthDate>
                            </CheckDoNotBuy2>
                        </soap:Body>
                    </soap:Envelope>", System.Security.SecurityElement.Escape(request.StoreId), System.Security.SecurityElement.Escape(request.UserName), System.Security.SecurityElement.Escape(request.Password),
                    System.Security.SecurityElement.Escape(request.Id), System.Security.SecurityElement.Escape(request.Name), System.Security.SecurityElement.Escape(request.BirthDate));
        }

        /// <summary>
        /// Parse the XML SOAP response.
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        /// <remarks>This is required as we're consuming an SOAP XML endpoint directly.</remarks>
        private static CheckDoNotBuyResponse ParseSoapResponse(string response)
        {
            var checkDoNotBuyResponse = new CheckDoNotBuyResponse();

            var xDoc = new XmlDocument();
            // A null resolver stops the parser from fetching external entities or DTDs named in
            // the response.
            xDoc.XmlResolver = null;
            xDoc.LoadXml(response);

            // The lookup matches the literal prefixed name "soap:Fault", so a fault using a
            // different prefix would not be found and would count as success with no matches.
            var faultNode = xDoc.GetElementsByTagName("soap:Fault").Item(0);

            if (faultNode != null)
            { // contains error information
                // Missing fault children become empty strings instead of nulls.
                checkDoNotBuyResponse.FaultInformation.faultcode = faultNode["faultcode"] == null ? String.Empty : faultNode["faultcode"].InnerText;
                checkDoNotBuyResponse.FaultInformation.faultstring = faultNode["faultstring"] == null ? String.Empty : faultNode["faultstring"].InnerText;
                checkDoNotBuyResponse.FaultInformation.detail = faultNode["detail"] == null ? String.Empty : faultNode["detail"].InnerText;
            }
            else
            {
                // Matching is by element name anywhere in the document, so nesting depth does not
                // matter.
                foreach (var doNotBuyInfoNode in xDoc.GetElementsByTagName("DoNotBuyInfo"))
                {
                    // Empty DoNotBuyInfo elements are skipped so a blank placeholder is not
                    // reported as a match.
                    if (!String.IsNullOrEmpty(((XmlNode)doNotBuyInfoNode).InnerText))
                    {
                        checkDoNotBuyResponse.DoNotBuyInfos.Add(new DoNotBuyInfo
                        {
                            agency = ((XmlNode)doNotBuyInfoNode)["agency"] == null ? String.Empty : ((XmlNode)doNotBuyInfoNode)["agency"].InnerText,
                            ID = ((XmlNode)doNotBuyInfoNode)["ID"] == null ? String.Empty : ((XmlNode)doNotBuyInfoNode)["ID"].InnerText,
                            name = ((XmlNode)doNotBuyInfoNode)["name"] == null ? String.Empty : ((XmlNode)doNotBuyInfoNode)["name"].InnerText,
                            state = ((XmlNode)doNotBuyInfoNode)["state"] == null ? String.Empty : ((XmlNode)doNotBuyInfoNode)["state"].InnerText,
                            dob = ((XmlNode)doNotBuyInfoNode)["dob"] == null ? String.Empty : ((XmlNode)doNotBuyInfoNode)["dob"].InnerText,
                            contactName = ((XmlNode)doNotBuyInfoNode)["contactName"] == null ? String.Empty : ((XmlNode)doNotBuyInfoNode)["contactName"].InnerText,
                            contactNumber = ((XmlNode)doNotBuyInfoNode)["contactNumber"] == null ? String.Empty : ((XmlNode)doNotBuyInfoNode)["contactNumber"].InnerText
                        });
                    }
                }

                // No fault means success, even when the list stays empty, which means no matches.
                checkDoNotBuyResponse.Success = true;
            }

            return checkDoNotBuyResponse;
        }
    }
}
