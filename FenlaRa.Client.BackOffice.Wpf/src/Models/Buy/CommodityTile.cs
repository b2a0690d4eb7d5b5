/*
 * Exposes a commodity's print description as Text1 and a "Price: " caption built from its
 * ScalePrice as Text2.
 */
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class CommodityTile : BasicCommodityInformation
    {
        public string Text1
        {
            get { return PrintDescription; }
        }

        public string Text2
        {
            get { return string.Format("Price: {0}", ScalePrice); }
        }
    }
}
