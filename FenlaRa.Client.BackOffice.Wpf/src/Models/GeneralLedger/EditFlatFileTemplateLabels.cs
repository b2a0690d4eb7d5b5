/*
 * Provides localized captions for name and description labels by fetching the text from
 * Helper.GetTextOptionsText each time a property is read.
 */
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger {
    public class EditFlatFileTemplateLabels {
        /// <summary>
        /// There is no backing field and no change notification, so a bound label gets its text
        /// only when the binding reads it.
        /// </summary>
        public string NameLabel {
            get { return Helper.GetTextOptionsText(TextBindingName.Name); }
        }
        public string DescriptionLabel {
            get { return Helper.GetTextOptionsText(TextBindingName.Description); }
        }
    }
}
