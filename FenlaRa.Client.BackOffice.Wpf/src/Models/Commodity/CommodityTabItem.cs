/*
 * Holds one tab's type and a text value for data binding, and reports each property assignment
 * through NotifyChanged under that property's name.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Commodity
{
    public class CommodityTabItem : ViewModelLite
    {

        private CommodityTabType _commodityTabTypee;
        public CommodityTabType CommodityTabType
        {
            get { return _commodityTabTypee; }
            // The notification fires on every assignment, even when the new value equals the old
            // one, so bound listeners refresh each time.
            set
            {
                _commodityTabTypee = value;
                NotifyChanged("CommodityTabType");
            }
        }

        private string _text1;
        public string Text1
        {
            get { return _text1; }
            set
            {
                _text1 = value;
                NotifyChanged("Text1");
            }
        }
    }  
}
