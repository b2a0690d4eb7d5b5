/*
 * Supplies the captions for the transfer settings form. Each caption is looked up by key from the
 * shared text options on every read.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex.Transfer
{
    /// <summary>
    /// Holds no fields and raises no change notification; SettingsViewModel creates a new instance
    /// on each refresh.
    /// </summary>
    public class SettingsLabels
    {
        public string FacilityRegNumberLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FacilityRegNum); }
        }

        public string PasswordLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Password); }
        }

        public string BelmeVexServiceLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.BelmeVexService); }
        }

        public string BelmeVexServiceTypeLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.BelmeVexServiceType); }
        }

        public string UrlLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Url); }
        }

        public string UserNameLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Username); }
        }
    }
}
