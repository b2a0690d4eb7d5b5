/*
 * Data models for a transfer wizard: one container holds a sent-transfer header, a pack-list
 * header whose items sit in an observable collection, and an optional list of opened packs. The
 * pack-list models derive from ViewModel, but only the head's DateCreated setter raises a change
 * notification; every other property is a plain auto-property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Location;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard
{
    public class TransferWizardInfoDataModel
    {
        public TransferWizardInfoDataModel()
        {
            Transfer = new TransferSentHeadDataModel(false);
            PackList = new TransferPackListHeadDataModel();
            // OpenedPacks starts as null rather than an empty list, so any code reading it must
            // check for null first.
            OpenedPacks = null;
        }

        public TransferSentHeadDataModel Transfer { get; set; }
        
        public TransferPackListHeadDataModel PackList { get; set; }
        
        public List<PackDataViewModel> OpenedPacks { get; set; }
    }

    public class TransferPackListHeadDataModel : ViewModel
    {
        private DateTime _dateCreated;

        public TransferPackListHeadDataModel()
        {
            // Each new pack list gets a fresh Id, while its links to the transfer header and
            // creating user stay Guid.Empty until assigned.
            Id = Guid.NewGuid();
            TransferSentHeadId = Guid.Empty;
            CreatedByUserId = Guid.Empty;
            PackListNumber = 0;
            // Uses local time, not UTC, so a pack list created now carries the machine's clock.
            DateCreated = DateTime.Now;
            SealNumber = string.Empty;
            PackListStatus = PackListStatus.OPEN;
            Items = new System.Collections.ObjectModel.ObservableCollection<TransferPackListItemDataModel>();
        }

        public Guid Id { get; set; }
        
        public Guid TransferSentHeadId { get; set; }
        
        public Guid CreatedByUserId { get; set; }
        
        public long PackListNumber { get; set; }
        
        /// <summary>
        /// The only property in these models that notifies bindings; changes to SealNumber,
        /// PackListStatus and the others won't refresh a bound view.
        /// </summary>
        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set
            {
                _dateCreated = value;
                NotifyChanged("DateCreated");
            }
        }

        public string SealNumber { get; set; }
        
        public PackListStatus PackListStatus { get; set; }
        
        /// <summary>
        /// Adding or removing items updates bound lists, but replacing the whole collection through
        /// this setter raises no notification.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<TransferPackListItemDataModel> Items { get; set; }
    }

    public class TransferPackListItemDataModel : ViewModel
    {
        public TransferPackListItemDataModel()
        {
            // Unlike the head, a new item's Id starts as Guid.Empty, and PackType, UnitOfMeasure
            // and PriceUom start as null.
            Id = Guid.Empty;
            TransferSentItemId = Guid.Empty;
            InventoryId = Guid.Empty;
            TransferPackListHeadId = Guid.Empty;
            PackId = Guid.Empty;
            InventoryDescription = string.Empty;
            PackInfo = new PackListPackModel();
            PacksInInventory = new List<PackListPackModel>();
        }


        public Guid UnitOfMeasureId { get; set; }

        public string UnitOfMeasure { get; set; }

        public decimal Price { get; set; }

        public string PriceUom { get; set; }

        public Guid Id { get; set; }
        
        public Guid InventoryId { get; set; }
        
        public Guid TransferPackListHeadId { get; set; }
        
        public Guid PackId { get; set; }
        
        public string InventoryDescription { get; set; }
        
        public string PackType { get; set; }
        
        public List<PackListPackModel> PacksInInventory { get; set; }

        public PackListPackModel PackInfo { get; set; }
        
        public Guid TransferSentItemId { get; set; }
    }
}
