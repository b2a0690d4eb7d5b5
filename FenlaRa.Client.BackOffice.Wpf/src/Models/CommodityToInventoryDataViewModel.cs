/*
 * Holds the form state for turning a commodity into an inventory item, with an optional link to an
 * inventory parent. The edit command opens an inventory lookup view filtered by YardId. When that
 * view closes, the picked item becomes a tile, is added to InventoryParentList and is made
 * SelectedInventoryParent. Selecting a parent copies its fields onto the first tile in
 * NewInventoryTileView and stores its Id as ParentId. MakeInventoryParent sets CanSelectParent to
 * its opposite and marks or clears the parent image on that same first tile.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using Models.Shared;

    public class CommodityToInventoryDataViewModel : StandardViewModel
    {
        private bool _makeInventoryParent;
        private ObservableCollection<InventoryListDescriptionTileModel> _inventoryParentList;

        private InventoryListDescriptionTileModel _selectedInventoryParent;


        public CommodityToInventoryDataViewModel()
        {
            Id = Guid.Empty;
            ParentId = Guid.Empty;
            YardId = Guid.Empty;
            PrintDescription = string.Empty;
            Code = string.Empty;
            // NewInventoryTileView is still null at this point, so the setter only stores the flag
            // and sets CanSelectParent to true before returning early.
            MakeInventoryParent = false;
            Percentage = decimal.Zero;
            Yard = string.Empty;
            NewInventoryTileView = new ObservableCollection<InventoryListDescriptionTileModel>();
            InventoryParentList = new ObservableCollection<InventoryListDescriptionTileModel>();
            SelectedInventoryParent = null;
            // The action ignores both of its arguments and only opens the lookup.
            EditInventoryParentCommand = new ViewAction("Select An Inventory Parent", false, (a, o) => GetInventoryParent());
        }

        public bool CanSelectParent { get; set; }

        public string Code { get; set; }

        public ViewAction EditInventoryParentCommand { get; set; }

        public bool MakeInventoryParent
        {
            get { return _makeInventoryParent; }
            set
            {
                _makeInventoryParent = value;
                CanSelectParent = MakeInventoryParent == false;

                // No notifications are raised while the collection is null.
                if (NewInventoryTileView == null) return;
                if(NewInventoryTileView.Any())
                {
                    // Only the first tile is marked or cleared; any others are left as they are.
                    var inventoryTile = NewInventoryTileView.First();
                    inventoryTile.ParentImage = _makeInventoryParent ? GetBrushFromResource("ParentCommodity") : null;
                }
                NotifyChanged("MakeInventoryParent");
                NotifyChanged("NewInventoryTileView");
                NotifyChanged("CanSelectParent");
            }
        }

        public ObservableCollection<InventoryListDescriptionTileModel> NewInventoryTileView { get; set; }

        public ObservableCollection<InventoryListDescriptionTileModel> InventoryParentList
        {
            get { return _inventoryParentList; }
            set
            {
                _inventoryParentList = value;
                NotifyChanged("InventoryParentList");
            }
        }

        public InventoryListDescriptionTileModel SelectedInventoryParent
        {
            get { return _selectedInventoryParent; }
            set
            {
                _selectedInventoryParent = value;
                // A null selection is stored, but ParentId and the tile are left unchanged.
                if (_selectedInventoryParent == null) return;

                var inventoryTile = NewInventoryTileView.FirstOrDefault();
                if (inventoryTile == null) return;

                // ParentImage is excluded so that the marker set by MakeInventoryParent survives
                // the copy.
                Mapper.Map(SelectedInventoryParent, inventoryTile, new MappingOptions
                {
                    ExcludedFields = new List<string> { "ParentImage" }
                });
                ParentId = SelectedInventoryParent.Id;
                NotifyChanged("NewInventoryTileView");
            }
        }

        public Guid ParentId { get; set; }

        public decimal Percentage { get; set; }

        public string PrintDescription { get; set; }

        public string Yard { get; set; }

        public Guid YardId { get; set; }

        

        private void GetInventoryParent()
        {
            ViewResultEventSinks viewResultEventSinks = new ViewResultEventSinks();
            viewResultEventSinks.ViewClosed += GetInventoryParentClosed;
            // The chosen item arrives later through ViewClosed, not as a return value.
            Controller.Action("Shared", "InventoryLookup", new { YardId }, viewResultEventSinks);
        }

        private void GetInventoryParentClosed(object sender, ViewResultEventArgs args)
        {
            InventoryLookupViewModel selectedInventory = args.ViewResult.Model as InventoryLookupViewModel;
            // Nothing changes when the view's model is another type or when nothing was picked.
            if (selectedInventory?.SelectedInventoryItem == null) return;

            var newInventoryListItem = new InventoryListDescriptionTileModel();
            Mapper.Map(selectedInventory.SelectedInventoryItem, newInventoryListItem);
            // Id is assigned after the mapping so the tile carries the looked-up item's Id, which
            // SelectedInventoryParent then copies into ParentId.
            newInventoryListItem.Id = selectedInventory.SelectedInventoryItem.Id;
            InventoryParentList.Add(newInventoryListItem);
            // This assignment runs the SelectedInventoryParent setter, which updates the first new
            // tile.
            SelectedInventoryParent = newInventoryListItem;
            NotifyChanged("");

        }

        public Guid Id { get; set; }
        public Guid InventoryParentId { get; set; }
    }
}
