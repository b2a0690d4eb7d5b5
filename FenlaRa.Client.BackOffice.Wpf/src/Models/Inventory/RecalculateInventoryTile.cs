/*
 * Represents an inventory tile built on BasicInventoryModel, with an optional command and a
 * bindable hit count. The constructor leaves Command null until a caller assigns one.
 */
using System.Windows.Media.Effects;
using CODE.Framework.Services.Client;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class RecalculateInventoryTile : BasicInventoryModel
    {
        private int _intervalHitCount;

        public RecalculateInventoryTile()
        {
            Command = null;
        }

        public ViewActionLite Command { get; set; }

        public int IntervalHitCount
        {
            get { return _intervalHitCount; }
            // Every assignment raises IntervalHitCount change notification, even when the value is
            // unchanged, so bound views refresh on each write.
            set { _intervalHitCount = value; NotifyChanged("IntervalHitCount");}
        }

    }
}
