/*
 * Records a transfer group's outcome on both the group object and its XML element. The Success
 * attribute is always set. A failure also marks every item in the group as failed, stores the
 * error text in both places, and changes the Success attribute of each GLItem element found under
 * the element to "False".
 */
using FenlaRa.GeneralLedger.Objects;
using System.Xml.Linq;
using FenlaRa.GeneralLedger.Objects.Helpers;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects
{
    internal static class LogHelper
    {
        public static void LogSuccess(bool success, GeneralLedgerGroupObject transferGroupObject, XElement objectElement, string error= "")
        {
            transferGroupObject.TransferedSuccessfully = success;
            objectElement.AddAttributeToElement("Success",success.ToString());
            if (!success)
            {
                transferGroupObject.Items.ForEach(i => i.Success = false);
                transferGroupObject.ErrorInformation = error;
                objectElement.AddAttributeToElement("Error", error);
                var items = objectElement.GetElementsByName("GLItem");
                foreach (var item in items)
                {
                    item.ChangeAttribute("Success","False");
                }
            }
        }
    }
}
