/*
 * Supplies the checking-account edit labels as properties, each fetched through
 * Helper.GetTextOptionsText with its own TextBindingName key.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.ProgramOptions
{
    public class CheckingAccountEditLabels
    {
        /// <summary>
        /// The property stores nothing itself, so every read calls the lookup again.
        /// </summary>
        public string ActiveLabel => Helper.GetTextOptionsText(TextBindingName.CheckingAccount_ActiveLabel_ID);
        public string InactiveLabel => Helper.GetTextOptionsText(TextBindingName.CheckingAccount_InactiveLabel_ID);
        public string AllowAchTransferLabel => Helper.GetTextOptionsText(TextBindingName.CheckingAccount_AllowAchTransferLabel_ID);
    
    }
}
