/*
 * Sets up the customer edit screen and the modal lookups it opens. Initialize loads role
 * permissions, creates a session keyed by a new model id, registers the toolbar actions and the
 * inline row and lookup commands, and hooks Closed so the session is posted for clearing. The
 * other methods open modal views through Controller.Action. Adding a price list attaches a result
 * sink whose close handler reloads the special price lists on a background worker, finds the new
 * one by id, adds it to the buy combo list and then adds a buy price row for it. Service wrappers
 * replace a null or wrongly typed result with one from PopulateNullResponse.
 */
using System;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.SpecialPricing;
namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
  public partial class CustomerEditViewModel : ScannerViewModel, IVisitable<IGovernmentReportValidationVisitor>
  {
		void Initialize()
		{
			LoadRolePermissions();
      // The Closed handler below reads ModelId, SessionId and ItemIds from this object, so it is
      // created here with a fresh Guid before any action is registered.
      CurrentSession = new CurrentSession
      {
        ModelId = Guid.NewGuid()
      };

			Actions.Add(new ViewAction(caption: Helper.GetTextOptionsText(TextBindingName.Delete), execute: (a, o) => DeletePrompt(), brushResourceKey: "CODE.Framework-Icon-Remove"));

			// View Scans is added only when edits are enabled and picture access is allowed; its
			// canExecute checks the same setting again each time the command state is evaluated.
			if(EnableEdits && ComputerSettings.AllowBuyPictureAccess)
				Actions.Add(new ViewAction("View Scans", execute: (a, o) => ViewCustomerScans(), canExecute: (a, o) => ComputerSettings.AllowBuyPictureAccess, brushResourceKey: "CODE.Framework-Icon-Preview"));

			// Save Scans is likewise added only when a document camera name is configured, and
			// canExecute repeats that check.
			if(EnableEdits && !string.IsNullOrEmpty(ComputerSettings.DocumentCamera))
				Actions.Add(new ViewAction("Save Scans", execute: (a, o) => SaveScans(), canExecute: (a, o) => !string.IsNullOrEmpty(ComputerSettings.DocumentCamera), brushResourceKey: "CODE.Framework-Icon-OpenFile"));
			
      // Print License Image stays disabled while IdImage is null.
      Actions.Add(new ViewAction("Print License Image", execute: (a, o) => PrintIdentificationReport(), canExecute: (a, o) => IdImage != null, brushResourceKey: "CODE.Framework-Icon-Contact"));
      Actions.Add(new ViewAction("Email", execute: (a, o) => OpenEmail(), brushResourceKey: "CODE.Framework-Icon-Mail"));
      Actions.Add(new ViewAction("Save", execute: (a, o) => InitiateSaveProcess(null), brushResourceKey: "CODE.Framework-Icon-Save"));
      // Add Certificate and Assign Approvals each need a tab flag plus a matching tab type;
      // because && short-circuits, SelectedCustomerTabItem is dereferenced only when the flag is
      // true.
      Actions.Add(new ViewAction("Add Certificate", execute: (a, o) => AddCertificate(), canExecute: (a, o) => OnOtherTab && SelectedCustomerTabItem.CustomerTabType == CustomerTabType.General, brushResourceKey: "CODE.Framework-Icon-Add"));
      Actions.Add(new ViewAction("Assign Approvals", execute: (a, o) => AddApprovals(), canExecute: (a, o) => OnApprovalTab && SelectedCustomerTabItem.CustomerTabType == CustomerTabType.Buy, brushResourceKey: "CODE.Framework-Icon-Add"));
			Actions.Add(new ViewAction("Close", execute: (a, o) => Close(), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
			// Commands for the inline Add and lookup buttons; AddBuyPriceRow gets null here, while
			// AddNewPriceList passes the id of a newly created price list.
			AddAddressRowCommand = new ViewAction(caption: "Add", execute: (a, o) => AddAddressRow());
			AddContactRowCommand = new ViewAction(caption: "Add", execute: (a, o) => AddContactRow());
			AddContactNumberRowCommand = new ViewAction(caption: "Add", execute: (a, o) => AddContactNumberRow());
			AddVehicleRowCommand = new ViewAction(caption: "Add", execute: (a, o) => AddVehicleRow());
			AddBuyPriceRowCommand = new ViewAction(caption: "Add",execute: (a, o) => AddBuyPriceRow(null));
			AddSellPriceRowCommand = new ViewAction(caption: "Add", execute: (a, o) => AddSellPriceRow());
			GetPayToCommand = new ViewAction(caption: "Lookup Name", execute: (a, o) => GetPayTo());
			GetBillToCommand = new ViewAction(caption: "Lookup Name", execute: (a, o) => GetBillTo());
			CopyContactToCheckCommand = new ViewAction(caption: "Copy Address to Check", execute: (a, o) => CopyAddressToCheck());
			EnlargeDriversLicenseCommand = new ViewAction(caption: "Enlarge License", execute: (a, o) => EnlargeLicense());
			EditApprovalCommand = new ViewAction(caption: Helper.GetTextOptionsText(TextBindingName.Edit), execute: (a, o) => EditApproval());
			RemoveApprovalCommand = new ViewAction(caption: Helper.GetTextOptionsText(TextBindingName.Remove), execute: (a, o) => RemoveApproval());
			ViewCustomerQuotesCommand = new ViewAction(caption: Helper.GetTextOptionsText(TextBindingName.ViewAllQuotes), execute: (a, o) => ViewCustomerQuotes());
			ViewCustomerPurchaseOrdersCommand = new ViewAction(caption: Helper.GetTextOptionsText(TextBindingName.ViewAllPurchaseOrders), execute: (a, o) => ViewCustomerPurchaseOrders());
			AddPriceListCommand = new ViewAction(caption: Helper.GetTextOptionsText(TextBindingName.ConfigureAndSavePriceList), execute: (a, o) => AddPriceList());
			EditPriceListCommand = new ViewAction(caption: Helper.GetTextOptionsText(TextBindingName.EditPriceList), execute: (a, o) => EditPriceList());
			EditImageCommand = new ViewAction(caption: Helper.GetTextOptionsText(TextBindingName.EditImage), execute: (a, o) => EditImage());
			DeleteImageCommand = new ViewAction(caption: Helper.GetTextOptionsText(TextBindingName.Delete), execute: (a, o) => DeleteImage());
			Scroll = System.Windows.Visibility.Hidden;

      // On close, the session is run through ProcessSession with its ItemIds and a zero argument
      // and then posted for clearing; the SaveCustomerRequest carries only that session.
      Closed += (sender, args) =>
      {
        var request = new SaveCustomerRequest();
        request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this, 0);
        SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId, false);
      };
		}

		void ViewCustomerQuotes()
		{
			Controller.Action("Quote", "QuoteListModal", new { customerId = Id });
		}

		void ViewCustomerPurchaseOrders()
		{
			Controller.Action("Customer", "PurchaseOrderListModal", new { customerId = Id });
		}

		void AddPriceList()
		{
			var resultSink = new ViewResultEventSinks();
			resultSink.ViewClosed += AddPriceListClosed;
			Controller.Action("LookUp", "SpecialPriceAddModal", null, resultSink);
		}

		void EditPriceList()
		{
      // Nothing opens when no special price is selected or its PriceListId is Guid.Empty.
      if(SelectedSpecialPrice == null || SelectedSpecialPrice.PriceListId == Guid.Empty)
        return;
      
			Controller.Action("LookUp", "SpecialPriceEditModal", new { priceListId = SelectedSpecialPrice.PriceListId });
		}

		/// <summary>
		/// ViewClosed handler for the add modal: models of another type and cancelled dialogs are
		/// ignored, otherwise the lists are refreshed with the new list's Id.
		/// </summary>
		void AddPriceListClosed(object sender, ViewResultEventArgs args)
		{
			var addPriceList = args.ViewResult.Model as SpecialPriceListEditViewModel;

			if(addPriceList == null || addPriceList.IsCancel)
				return;

			RefreshPriceLists(addPriceList.Id);
		}

    static GetSpecialPriceListResponse GetSpecialPriceList(GetSpecialPriceListRequest request)
    {
      // The as-cast turns a result of an unexpected type into null, which is then replaced by
      // PopulateNullResponse.
      var info = new ServiceHelper().Call<IBackOfficeService>(service => service.GetSpecialPriceList(request)) as GetSpecialPriceListResponse;

      if(info == null)
        info = ServiceHelper.PopulateNullResponse<GetSpecialPriceListResponse>();

      return info;
    }

		void RefreshPriceLists(Guid id)
		{
			// The empty request fetches every special price list on the worker; the callback then
			// looks for the given id. If the id is missing nothing is added and no message
			// appears; only a failed response shows FailureInformation.
			AsyncWorker.Execute(() => GetSpecialPriceList(new GetSpecialPriceListRequest()), response =>
			{
				if(response.Success)
				{
					var info = response.PriceList.FirstOrDefault(i => i.Id == id);

					if(info != null)
					{
						// Example: if the response holds a list with id X named "Bulk", a combo
						// entry with Id X and CodeValue "Bulk" is added, then AddNewPriceList(X)
						// adds a buy price row for X.
						BuySpecialPriceList.Add(new UserDefinedComboListViewModel
						{
							Id = info.Id,
							CodeValue = info.Name,
						});
						AddNewPriceList(id);
					}
				}
				else
					MessageBoxHelper.ShowError(response.FailureInformation);
			});
		}

    void AddNewPriceList(Guid id)
    {
      AddBuyPriceRow(id);
    }

    /// <summary>
    /// Same wrapper pattern as GetSpecialPriceList: a null or wrongly typed result becomes a
    /// PopulateNullResponse instance.
    /// </summary>
    static SaveCustomerToTicketApprovalsResponse SaveCustomerToTicketApprovals(SaveCustomerToTicketApprovalsRequest request)
    {
      var info = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveCustomerToTicketApprovals(request)) as SaveCustomerToTicketApprovalsResponse;

      if(info == null)
        info = ServiceHelper.PopulateNullResponse<SaveCustomerToTicketApprovalsResponse>();

      return info;
    }

    /// <summary>
    /// Opens the approval lookup for this customer's Id; GetApprovalsResults runs when that view
    /// closes.
    /// </summary>
    void AddApprovals()
    {
      var resultSink = new ViewResultEventSinks();
      resultSink.ViewClosed += GetApprovalsResults;
			Controller.Action("TicketApproval", "ApprovalLookup", new { id = Id }, resultSink);
    }
  }
}
