/*
 * Adds a Text1 property that returns the quick date's Label, so it can be shown as a tile.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class QuickDateTile : QuickDate
    {
        #region Public Properties

        public string Text1
        {
            get { return Label; }
        }

        #endregion
    }
}
