// Stand-in for the LeadsOnline web service's CheckDoNotBuy2 SOAP operation.
using System.IO;
using System.Security;
using System.Text;
using System.Xml;

namespace GovernmentServicesStandIn
{
    public partial class StandInServer
    {
        private const string SoapEnvelope = @"<?xml version=""1.0"" encoding=""utf-8""?><soap:Envelope xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/""><soap:Body>{0}</soap:Body></soap:Envelope>";

        private string CheckDoNotBuy2(string body, out int status)
        {
            // The request is read from its bytes, as a SOAP server reads it, so its XML declaration counts.
            var request = new XmlDocument { XmlResolver = null };
            try { request.Load(new MemoryStream(Encoding.UTF8.GetBytes(body))); }
            catch (XmlException e) { return Fault(1, "Bad request: " + e.Message, out status); }
            var call = request.GetElementsByTagName("CheckDoNotBuy2", "http://www.leadsonline.com/").Item(0);
            if (call == null)
                return Fault(1, "Internal error: unknown operation.", out status);
            var id = call["ID"]?.InnerText.Trim() ?? string.Empty;
            var name = call["Name"]?.InnerText.Trim() ?? string.Empty;
            var birthDate = call["BirthDate"]?.InnerText.Trim() ?? string.Empty;

            // Fault codes 12-14 of the service's key value rules.
            if (id.Length == 0 && name.Length == 0 && birthDate.Length == 0)
                return Fault(12, "At least one key value must be passed.", out status);
            if (name.Length > 0 && birthDate.Length == 0)
                return Fault(13, "If name is submitted, a birth date must also be submitted.", out status);
            if (birthDate.Length > 0 && name.Length == 0)
                return Fault(14, "If birth date is submitted, the name must also be submitted.", out status);

            var infos = new StringBuilder();
            foreach (var e in Matches(id, null, name, birthDate))
                infos.AppendFormat("<DoNotBuyInfo><agency>{0}</agency><ID>{1}</ID><name>{2}</name><state>{3}</state><dob>{4}</dob><contactName /><contactNumber /></DoNotBuyInfo>",
                    SecurityElement.Escape(e.Agency), SecurityElement.Escape(e.DLNumber), SecurityElement.Escape(e.FirstName + " " + e.LastName),
                    SecurityElement.Escape(e.DLState), e.Dob?.ToString("MM/dd/yyyy") ?? string.Empty);
            status = 200;
            return string.Format(SoapEnvelope, string.Format(@"<CheckDoNotBuy2Response xmlns=""http://www.leadsonline.com/""><CheckDoNotBuy2Result>{0}</CheckDoNotBuy2Result></CheckDoNotBuy2Response>", infos));
        }

        private static string Fault(int code, string message, out int status)
        {
            status = 500;
            return string.Format(SoapEnvelope, string.Format("<soap:Fault><faultcode>{0}</faultcode><faultstring>{1}</faultstring><detail>{0}</detail></soap:Fault>", code, SecurityElement.Escape(message)));
        }
    }
}
