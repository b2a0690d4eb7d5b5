/*
 * Wraps a TemplateYardInformation for tile display, with the check number range as the first text
 * line and the yard name as the second.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Yard;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting {
    public class TemplateYardDataViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel {
        public TemplateYardInformation Info { get; set; }

        /// <summary>
        /// Info must be set before Text1 or Text2 is read, since a null Info throws here. For
        /// example, StartCheckNumber 100 and EndCheckNumber 250 give "100 - 250".
        /// </summary>
        public override string Text1 {
            get { return string.Format("{0} - {1}", Info.StartCheckNumber, Info.EndCheckNumber); }
        }

        public override string Text2 {
            get { return Info.Name; }
        }
    }
}
