using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf
{
    /// <summary>
    /// The display texts of the yard's language, loaded from the service by binding name.
    /// </summary>
    public static class TextOptions
    {
        static TextOptions()
        {
            TextList = new List<TextOptionItem>();
        }

        public static List<TextOptionItem> TextList { get; private set; }

        /// <summary>
        /// Replaces the list with the translations of YardOptions.LanguageId; a stored binding
        /// name that is no longer a TextBindingName member is skipped.
        /// </summary>
        public static void LoadTextOptions()
        {
            var request = new GetTextTranslationRequest { LanguageId = YardOptions.LanguageId };
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTextTranslation(request)) as GetTextTranslationResponse;
            if (response == null || !response.Success)
            {
                MessageBoxHelper.ShowError(response == null ? string.Empty : response.FailureInformation);
                return;
            }
            TextList.Clear();
            foreach (var translation in response.Translations)
            {
                TextBindingName bindingName;
                if (Enum.TryParse(translation.BindingCodeEnum, out bindingName))
                    TextList.Add(new TextOptionItem { BindingCodeEnum = bindingName, Text = translation.Text });
            }
        }
    }

    public class TextOptionItem
    {
        public TextBindingName BindingCodeEnum { get; set; }
        public string Text { get; set; }
    }
}
