/*
 * Exposes a price list's Id, name, description and pop-up flag as the four tile text lines of
 * ITile. Text1 and Text2 pass through Name and Description, Text3 labels the list type from
 * IsPopUpPrice, and Text4 is always empty.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.SpecialPricing
{
    public class BasicPriceListModel : ViewModelLite, ITile
    {
        public BasicPriceListModel()
        {
            this.Id = Guid.Empty;
            this.Name = string.Empty;
            this.Description = string.Empty;
            this.IsPopUpPrice = false;
        }

        public string Description { get; set; }

        public Guid Id { get; set; }

        public bool IsPopUpPrice { get; set; }

		public string Name { get; set; }

		public string Text1
        {
            get
            {
                return this.Name;
            }
        }

        public string Text2
        {
            get
            {
                return this.Description;
            }
        }

        public string Text3
        {
            get
            {
                // A true IsPopUpPrice gives "Pop-Up Price"; false gives "Customer Group Price".
                return this.IsPopUpPrice ? "Pop-Up Price" : "Customer Group Price";
            }
        }

        public string Text4
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
