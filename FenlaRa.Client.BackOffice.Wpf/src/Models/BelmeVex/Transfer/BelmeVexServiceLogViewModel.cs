/*
 * Presents one transfer log entry for display: its ids, the transfer date, the filter with its
 * display text, the start and end dates, receipt numbers and ticket numbers, the user, item and
 * passed counts, and an error flag. Every property setter returns early when the new value equals
 * the stored one, so notifications fire only on real changes. The constructor seeds every property
 * with a default and builds ShowLogItemsCommand, which asks the controller to show the items of
 * this log.
 */
using CODE.Framework.Wpf.Mvvm;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex.Transfer
{
   using FenlaRa.Service.Contracts.BackOffice;

   public class BelmeVexServiceLogViewModel : ViewModel
   {
      /// <summary>
      /// Defaults go through the setters, so only values that differ from the field's own default
      /// raise a notification. ItemCount = 0 finds _itemCount already 0 and returns early, whereas
      /// the empty strings replace null and do notify. TransferDate, StartDate and EndDate each
      /// read DateTime.Now separately, so they can differ by a few ticks.
      /// </summary>
      public BelmeVexServiceLogViewModel()
      {
         Id = Guid.Empty;
         BelmeVexServiceId = Guid.Empty;
         TransferDate = DateTime.Now;
         BelmeVexServiceFilter = BelmeVexServiceFilter.None;
         StartDate = DateTime.Now;
         EndDate = DateTime.Now;
         StartReceiptNumber = string.Empty;
         EndReceiptNumber = string.Empty;
         StartTicketNumber = 0L;
         EndTicketNumber = 0L;
         BelmeVexServiceFilterDisplay = string.Empty;
         UserName = string.Empty;
         UserId = Guid.Empty;
         HasErrors = false;
         ItemCount = 0;
         PassedCount = 0;
		 
		 // Built once per instance, so the command is bound to this log. It is a settable property
		 // and can be replaced afterwards.
		 ShowLogItemsCommand = new CODE.Framework.Wpf.Mvvm.ViewAction("Show Log Items", false, (a, o) =>
		 {
			ShowLogItems();
		 });
      }

	   private void ShowLogItems()
	   {
		   // Passes this view model itself as Log, so the receiving action works with the same
		   // instance rather than with an id.
		   Controller.Action("BelmeVexController", "ShowLogItems", new {Log = this});
	   }

	   public CODE.Framework.Wpf.Mvvm.ViewAction ShowLogItemsCommand { get; set; }
		 
      public DateTime EndDate
      {
         get
         {
            return _endDate;
         }
         set
         {
            // DateTime equality compares ticks only, so a value that differs just in Kind counts
            // as unchanged and raises no notification.
            if(_endDate == value)
               return; // No change
            _endDate = value;
            NotifyChanged("EndDate");
         }
      }

      public string EndReceiptNumber
      {
         get
         {
            return _endReceiptNumber;
         }
         set
         {
            // String == compares by value, so assigning an equal string does nothing; null and
            // empty count as different.
            if(_endReceiptNumber == value)
               return; // No change
            _endReceiptNumber = value;
            NotifyChanged("EndReceiptNumber");
         }
      }

      public long EndTicketNumber
      {
         get
         {
            return _endTicketNumber;
         }
         set
         {
            if(_endTicketNumber == value)
               return; // No change
            _endTicketNumber = value;
            NotifyChanged("EndTicketNumber");
         }
      }

      public bool HasErrors
      {
         get
         {
            return _hasErrors;
         }
         set
         {
            if(_hasErrors == value)
               return; // No change
            _hasErrors = value;
            NotifyChanged("HasErrors");
         }
      }

      public Guid Id
      {
         get
         {
            return _id;
         }
         set
         {
            if(_id == value)
               return; // No change
            _id = value;
            NotifyChanged("Id");
         }
      }

      /// <summary>
      /// ItemCount and PassedCount are set independently, and this class keeps no relation between
      /// them.
      /// </summary>
      public int ItemCount
      {
         get
         {
            return _itemCount;
         }
         set
         {
            if(_itemCount == value)
               return; // No change
            _itemCount = value;
            NotifyChanged("ItemCount");
         }
      }

      public int PassedCount
      {
         get
         {
            return _passedCount;
         }
         set
         {
            if(_passedCount == value)
               return; // No change
            _passedCount = value;
            NotifyChanged("PassedCount");
         }
      }

      /// <summary>
      /// Holds the filter value itself, while BelmeVexServiceFilterDisplay holds separate text;
      /// setting one does not update the other.
      /// </summary>
      public BelmeVexServiceFilter BelmeVexServiceFilter
      {
         get
         {
            return _belmeVexServiceFilter;
         }
         set
         {
            if(_belmeVexServiceFilter == value)
               return; // No change
            _belmeVexServiceFilter = value;
            NotifyChanged("BelmeVexServiceFilter");
         }
      }

      public string BelmeVexServiceFilterDisplay
      {
         get
         {
            return _belmeVexServiceFilterDisplay;
         }
         set
         {
            if(_belmeVexServiceFilterDisplay == value)
               return; // No change
            _belmeVexServiceFilterDisplay = value;
            NotifyChanged("BelmeVexServiceFilterDisplay");
         }
      }

      public Guid BelmeVexServiceId
      {
         get
         {
            return _belmeVexServiceId;
         }
         set
         {
            if(_belmeVexServiceId == value)
               return; // No change
            _belmeVexServiceId = value;
            NotifyChanged("BelmeVexServiceId");
         }
      }

      public DateTime StartDate
      {
         get
         {
            return _startDate;
         }
         set
         {
            if(_startDate == value)
               return; // No change
            _startDate = value;
            NotifyChanged("StartDate");
         }
      }

      public string StartReceiptNumber
      {
         get
         {
            return _startReceiptNumber;
         }
         set
         {
            if(_startReceiptNumber == value)
               return; // No change
            _startReceiptNumber = value;
            NotifyChanged("StartReceiptNumber");
         }
      }

      /// <summary>
      /// Like the date and receipt-number pairs, the start and end ticket numbers are stored
      /// independently, with no ordering kept between them.
      /// </summary>
      public long StartTicketNumber
      {
         get
         {
            return _startTicketNumber;
         }
         set
         {
            if(_startTicketNumber == value)
               return; // No change
            _startTicketNumber = value;
            NotifyChanged("StartTicketNumber");
         }
      }

      public DateTime TransferDate
      {
         get
         {
            return _transferDate;
         }
         set
         {
            if(_transferDate == value)
               return; // No change
            _transferDate = value;
            NotifyChanged("TransferDate");
         }
      }

      public Guid UserId
      {
         get
         {
            return _userId;
         }
         set
         {
            if(_userId == value)
               return; // No change
            _userId = value;
            NotifyChanged("UserId");
         }
      }

      public string UserName
      {
         get
         {
            return _userName;
         }
         set
         {
            if(_userName == value)
               return; // No change
            _userName = value;
            NotifyChanged("UserName");
         }
      }

      /// <summary>
      /// The backing fields sit after the properties, and this class writes each one only through
      /// its property setter.
      /// </summary>
      private DateTime _endDate;

      private string _endReceiptNumber;

      private long _endTicketNumber;

      private bool _hasErrors;

      private Guid _id;

      private int _itemCount;

      private int _passedCount;

      private BelmeVexServiceFilter _belmeVexServiceFilter;

      private string _belmeVexServiceFilterDisplay;

      private Guid _belmeVexServiceId;

      private DateTime _startDate;

      private string _startReceiptNumber;

      private long _startTicketNumber;

      private DateTime _transferDate;

      private Guid _userId;

      private string _userName;
   }
}
