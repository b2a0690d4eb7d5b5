/*
 * Builds the XML transfer log through XmlHelper. It adds a GLObject element per object group under
 * the document, GLItem children under a group, and a Success attribute holding the bool's text.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using FenlaRa.GeneralLedger.Objects.Enumerations;
using FenlaRa.GeneralLedger.Objects.Helpers;

namespace FenlaRa.GeneralLedger.FlatFile.Helpers
{
    public static class LogHelper
    {
        public static void LogSuccess(XElement element, bool success)
        {
            XmlHelper.AddAttributesToElement(element, new Dictionary<string, string>
                {
                    {"Success", success.ToString()}
                });
        }
        public static XElement CreateGlObjectElement(XDocument xDoc, string name)
        {
            XmlHelper.AddChildToElement(xDoc, "GLObject",
                    new Dictionary<string, string>
                    {
                        {"Name", name}
                    }
                );
            // The new element is looked up again by its Name attribute rather than taken directly
            // from the add call.
            return XmlHelper.GetElementByAttribute(xDoc, "Name", name);
        }

        public static XElement CreateItemElement(XElement element, string name)
        {   
            XmlHelper.AddChildToElement(element, "GLItem",
                new Dictionary<string, string> {{"Name", name}});
            // Callers may reuse one name for every item, as the cash command does with "Cash".
            // Which matching element comes back is up to XmlHelper.GetElementByAttribute.
            return XmlHelper.GetElementByAttribute(element, "Name", name);
        }
    }
}
