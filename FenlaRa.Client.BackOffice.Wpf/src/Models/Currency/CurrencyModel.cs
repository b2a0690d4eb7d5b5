/*
 * Represents one currency row: Text1 shows the description, Text2 shows a localized code label
 * followed by the code, and the row uses a world icon.
 */
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Currency
{
    public class CurrencyModel : StandardViewModel
    {
        /// <summary>
        /// These defaults keep Text1 and Text2 from holding nulls; a code of "EUR" gives Text2 as
        /// the localized label, a colon and "EUR".
        /// </summary>
        public CurrencyModel()
        {
            Id = System.Guid.Empty;
            Code = System.String.Empty;
            Description = System.String.Empty;
        }

        #region Properties, Public

        public string Code { get; set; }

        public string Description { get; set; }

        public System.Guid Id { get; set; }

        public override Brush Image1 => GetBrushFromResource("CODE.Framework-Icon-World");

        public override string Text1 => $"{Description}";

        public override string Text2 => $"{Helper.GetTextOptionsText(TextBindingName.Code)}: {Code}";

        #endregion
    }
}
