/*
 * Runs a multi-step void workflow through static state and static delegates. VoidRequest stores
 * the reference data, the caller's callback and a target object in the shared static
 * VoidRequestHelperModel, then checks the user's role permission and falls back to an admin
 * override dialog. Once permission is granted, a Yes/No/Cancel confirmation is shown. Yes leads
 * either straight to the caller's Action or, when a reason is required, through a reason lookup
 * dialog whose result is written onto the target object by reflection before the Action runs. The
 * static constructor links the steps through the handler delegates, and failures are reported
 * through InvalidVoidOperationEventHandler.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Service.Contracts.BackOffice;


namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class VoidRequestHelperViewModel : ViewModel
    {
        /// <summary>
        /// Shared by every step; each callback reads it when it runs, so calling VoidRequest again
        /// before earlier dialogs close changes what those pending callbacks use.
        /// </summary>
        public static VoidRequestHelperModel VoidRequestHelperModel { get; set; }
        /// <summary>
        /// The handlers are public delegate fields, not events, so outside code can add subscribers
        /// with +=, but assigning with = would replace the chain wired in the static constructor.
        /// </summary>
        public static EventHandler<InvalidVoidOperationEventArgs> InvalidVoidOperationEventHandler;
        public static EventHandler AdminOverrideCompleteHandler;
        public static EventHandler VoidConfirmedHandler;
        public static EventHandler<VoidReasonEventArgs> VoidReasonRetrievedHandler;

	    /// <summary>
	    /// Runs once before the first static member is used, chaining permission granted to
	    /// confirmation, confirmation to pre-void and reason retrieved to reason handling.
	    /// </summary>
	    static VoidRequestHelperViewModel()
	    {
		    AdminOverrideCompleteHandler += VoidConfirmation;
		    VoidConfirmedHandler += PreVoid;
		    VoidReasonRetrievedHandler += HandleVoidReason;
	    }

	    private static void HandleVoidReason(object sender, VoidReasonEventArgs e)
	    {
		    HandleVoidReason(e.VoidReasonViewModel);
	    }

	    private static void PreVoid(object sender, EventArgs e)
	    {
		    PreVoid();
	    }

	    private static void VoidConfirmation(object sender, EventArgs e)
	    {
		    VoidConfirmation();
	    }

	    /// <summary>
	    /// Entry point. The model must be built before ProcessVoid, because every later step reads
	    /// the static model instead of taking parameters.
	    /// </summary>
	    public static void VoidRequest(VoidReferenceDataModel model, Action action, object obj)
		{
			SetVoidRequestModel(model, action, obj);
			ProcessVoid();
		}

	    private static void ProcessVoid()
	    {
		    // The || short-circuits, so a null RoleIdentifier skips the permission lookup and the
		    // int cast, and counts as allowed.
		    var hasAllowedPermission = VoidRequestHelperModel.VoidReferenceDataModel.RoleIdentifier == null ||
		                               Helper.LoadRolePermission((int) VoidRequestHelperModel.VoidReferenceDataModel.RoleIdentifier);

		    if (!hasAllowedPermission)
		    {
                AdminOverride();
		    }
		    else
		    {
			    AdminOverrideComplete();
		    }
	    }

	    /// <summary>
	    /// Raising this runs VoidConfirmation through the subscription added in the static
	    /// constructor.
	    /// </summary>
	    private static void AdminOverrideComplete()
	    {
		    if (AdminOverrideCompleteHandler != null)
		    {
			    AdminOverrideCompleteHandler(null, new EventArgs());
		    }
	    }

	    /// <summary>
	    /// Opens the admin override view for the required role; the rest of the flow continues only
	    /// from the ViewClosed callback.
	    /// </summary>
	    private static void AdminOverride()
	    {
		    var eventSinks = new ViewResultEventSinks
		    {
			    ViewClosed = (sender, args) =>
			    {
				    var m = args.ViewResult.Model as OverrideViewModel;
				    // If the closed view's model is not an OverrideViewModel, the request ends
				    // silently, with no message or failure event.
				    if (m == null)
				    {
					    return;
				    }
				    if (m.Permission)
				    {
					    AdminOverrideComplete();
				    }
				    else
				    {
					    // A denied override only shows the type-specific failure text as a status
					    // error; InvalidVoidOperationEventHandler is not raised here.
					    StatusMessageHelper.Show(VoidRequestHelperModel.VoidFailed, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
				    }
			    }
		    };

		    Controller.Action("Admin", "Override", new {VoidRequestHelperModel.VoidReferenceDataModel.RoleIdentifier}, eventSinks);
	    }

	    private static void VoidConfirmation()
	    {
		    MessageBoxHelper.ShowQuestion(VoidRequestHelperModel.Disclaimer, VoidRequestHelperModel.Label,
				MessageBoxButtons.YesNoCancel, delegate(MessageBoxResult m)
				{
					// No and Cancel both end the request with no further event.
					if (m.ModelMessageBox.Result == MessageBoxResults.Yes && VoidConfirmedHandler != null)
					{
						VoidConfirmedHandler(null, new EventArgs());
					}
				}, 15);
		}

	    /// <summary>
	    /// A required reason takes priority: the Action then runs only after the reason dialog
	    /// succeeds, in HandleVoidReason.
	    /// </summary>
	    private static void PreVoid()
	    {
		    if (VoidRequestHelperModel.ShouldForceVoidReason)
		    {
			    GetVoidReason();
		    }
		    else if (VoidRequestHelperModel.Action != null)
		    {
			    VoidRequestHelperModel.Action();
		    }
		    else if (InvalidVoidOperationEventHandler != null)
		    {
			    InvalidVoidOperationEventHandler(null,
				    new InvalidVoidOperationEventArgs {InvalidVoidOperationType = InvalidVoidOperationType.NullAction});
		    }
	    }

	    /// <summary>
	    /// Opens the reason lookup view with the current reference data and resumes in ViewClosed.
	    /// </summary>
	    private static void GetVoidReason()
	    {
			var eventSinks = new ViewResultEventSinks
			{
				ViewClosed = (sender, args) =>
				{
					// A null ViewResult ends the request with no event at all, unlike a cancel,
					// which reports a VoidReason failure.
					if (args.ViewResult != null)
					{
						var voidReasonViewModel = args.ViewResult.Model as VoidReasonViewModel;
						if (voidReasonViewModel == null || voidReasonViewModel.IsCancel)
						{
							if (InvalidVoidOperationEventHandler != null)
							{
								InvalidVoidOperationEventHandler(null,
									new InvalidVoidOperationEventArgs
									{
										InvalidVoidOperationType = InvalidVoidOperationType.VoidReason
									});
							}
							return;
						}

						if (VoidReasonRetrievedHandler != null)
						{
							VoidReasonRetrievedHandler(null, new VoidReasonEventArgs {VoidReasonViewModel = voidReasonViewModel});
						}
					}
				}
			};

		    Controller.Action("Shared", "VoidReasonLookup", new {VoidRequestHelperModel.VoidReferenceDataModel}, eventSinks);
	    }

	    /// <summary>
	    /// When the user chose Skip, no reason is written to the target, but the Action still runs.
	    /// </summary>
	    private static void HandleVoidReason(VoidReasonViewModel voidReasonViewModel)
		{
            if (!voidReasonViewModel.Skip)
            {
                SetVoidReason(voidReasonViewModel.VoidReason);
            }
			if (VoidRequestHelperModel.Action == null)
			{
				if (InvalidVoidOperationEventHandler != null)
				{
					InvalidVoidOperationEventHandler(null, new InvalidVoidOperationEventArgs { InvalidVoidOperationType = InvalidVoidOperationType.NullAction });
				}
			}
			else
			{
				VoidRequestHelperModel.Action();
			}
		}

	    /// <summary>
	    /// A request without a target object skips the reason assignment; the Action in
	    /// HandleVoidReason still runs.
	    /// </summary>
	    private static void SetVoidReason(VoidReasonDataModel voidReasonDataModel)
		{
			if (VoidRequestHelperModel.Object == null)
			{
				return;
			}
			// NonPublic is included, so a private or protected VoidReason property on the target
			// is also found.
			var properties = VoidRequestHelperModel.Object.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            SetValue(properties, "VoidReason", VoidRequestHelperModel.Object, voidReasonDataModel);
		}

        private static void SetValue(System.Collections.Generic.IEnumerable<PropertyInfo> properties, string propName, object obj, VoidReasonDataModel voidReason)
        {
            // The first property named VoidReason wins; if none exists the assignment is skipped
            // without error. PropertyInfo.SetValue throws if the property has no setter or cannot
            // hold a VoidReasonDataModel.
            var outProperty = properties.Where(propertyInfo => propertyInfo.Name == propName).FirstOrDefault();

            if (outProperty != null && obj != null)
            {
                outProperty.SetValue(obj, voidReason, null);
            }
        }

	    private static void SetVoidRequestModel(VoidReferenceDataModel voidReferenceDataModel, Action action, object obj)
		{
			// Every matched case replaces this instance. For a ReferenceType not listed below, it
			// remains with default values, so no reason is forced and the dialog texts stay unset.
			var voidRequestHelperModel = new VoidRequestHelperModel();
			switch (voidReferenceDataModel.ReferenceType)
			{
				case VoidType.Booking:
					voidRequestHelperModel = new VoidRequestHelperModel
						{
							ShouldForceVoidReason = YardOptions.ForceBookingVoidReasons,
							Disclaimer = Helper.GetTextOptionsText(TextBindingName.BookingEntryVoidDisclaimer),
							Label = Helper.GetTextOptionsText(TextBindingName.BookingEntryVoidLabel),
							VoidFailed = Helper.GetTextOptionsText(TextBindingName.BookingEntryVoidFailed),
						};
					break;
				case VoidType.Container:
					voidRequestHelperModel = new VoidRequestHelperModel
						{
							ShouldForceVoidReason = YardOptions.ForceContainerVoidReasons,
							Disclaimer = Helper.GetTextOptionsText(TextBindingName.ContainerVoidDisclaimer),
							Label = Helper.GetTextOptionsText(TextBindingName.ContainerVoidLabel),
							VoidFailed = Helper.GetTextOptionsText(TextBindingName.ContainerVoidFailed),
						};
					break;
				case VoidType.ContractHead:
					voidRequestHelperModel = new VoidRequestHelperModel
						{
							ShouldForceVoidReason = YardOptions.ForceContractVoidReasons,
							Disclaimer = Helper.GetTextOptionsText(TextBindingName.ContractVoidDisclaimer),
							Label = Helper.GetTextOptionsText(TextBindingName.ContractVoidLabel),
							VoidFailed = Helper.GetTextOptionsText(TextBindingName.ContractVoidFailed),
						};
					break;
				case VoidType.InvoiceHead:
					voidRequestHelperModel = new VoidRequestHelperModel
						{
							ShouldForceVoidReason = YardOptions.ForceInvoiceVoidReasons,
							Disclaimer = Helper.GetTextOptionsText(TextBindingName.InvoiceVoidDisclaimer),
							Label = Helper.GetTextOptionsText(TextBindingName.InvoiceVoidLabel),
							VoidFailed = Helper.GetTextOptionsText(TextBindingName.InvoiceVoidFailed),
						};
					break;
				case VoidType.Pack:
					voidRequestHelperModel = new VoidRequestHelperModel
						{
							ShouldForceVoidReason = YardOptions.ForcePackVoidReasons,
							Disclaimer = Helper.GetTextOptionsText(TextBindingName.PackEntryVoidDisclaimer),
							Label = Helper.GetTextOptionsText(TextBindingName.PackEntryVoidLabel),
							VoidFailed = Helper.GetTextOptionsText(TextBindingName.PackEntryVoidFailed),
						};
					break;
				case VoidType.ShipmentHead:
					voidRequestHelperModel = new VoidRequestHelperModel
						{
							ShouldForceVoidReason = YardOptions.ForceShipmentVoidReasons,
							Disclaimer = Helper.GetTextOptionsText(TextBindingName.ShipmentVoidDisclaimer),
							Label = Helper.GetTextOptionsText(TextBindingName.ShipmentVoidLabel),
							VoidFailed = Helper.GetTextOptionsText(TextBindingName.ShipmentVoidFailed),
						};
					break;
				case VoidType.TicketHead:
					voidRequestHelperModel = new VoidRequestHelperModel
						{
							ShouldForceVoidReason = YardOptions.ForceTicketVoidReasons,
							Disclaimer = Helper.GetTextOptionsText(TextBindingName.TicketVoidDisclaimer),
							Label = Helper.GetTextOptionsText(TextBindingName.TicketVoidLabel),
							VoidFailed = Helper.GetTextOptionsText(TextBindingName.TicketVoidFailed),
						};
					break;
				case VoidType.TransferSentHead:
					voidRequestHelperModel = new VoidRequestHelperModel
						{
							ShouldForceVoidReason = YardOptions.ForceTransferVoidReasons,
							Disclaimer = Helper.GetTextOptionsText(TextBindingName.TransferVoidDisclaimer),
							Label = Helper.GetTextOptionsText(TextBindingName.TransferVoidLabel),
							VoidFailed = Helper.GetTextOptionsText(TextBindingName.TransferVoidFailed),
						};
					break;
                case VoidType.Excision:
					voidRequestHelperModel = new VoidRequestHelperModel
					{
						ShouldForceVoidReason = YardOptions.ForceTripVoidReasons,
                        Disclaimer = Helper.GetTextOptionsText(TextBindingName.ExcisionVoidDisclaimer),
                        Label = Helper.GetTextOptionsText(TextBindingName.ExcisionVoidLabel),
                        VoidFailed = Helper.GetTextOptionsText(TextBindingName.WorkOrderVoidFailed),
					};
					break;
                case VoidType.WorkOrder:
					voidRequestHelperModel = new VoidRequestHelperModel
					{
						ShouldForceVoidReason = YardOptions.ForceWorkOrderVoidReasons,
                        Disclaimer = Helper.GetTextOptionsText(TextBindingName.WorkOrderVoidDisclaimer),
                        Label = Helper.GetTextOptionsText(TextBindingName.WorkOrderVoidLabel),
                        VoidFailed = Helper.GetTextOptionsText(TextBindingName.WorkOrderVoidFailed),
					};
					break;
                case VoidType.LoadActivity:
                    voidRequestHelperModel = new VoidRequestHelperModel
                    {
                        ShouldForceVoidReason = YardOptions.ForceWorkOrderVoidReasons,
                        Disclaimer = Helper.GetTextOptionsText(TextBindingName.LoadActivityVoidDisclaimer),
                        Label = Helper.GetTextOptionsText(TextBindingName.LoadActivityVoidLabel),
                        VoidFailed = Helper.GetTextOptionsText(TextBindingName.WorkOrderVoidFailed),
                    };
                    break;
			}
            // The caller's values are set after the switch so they apply to whichever instance
            // resulted, including the default one.
            voidRequestHelperModel.VoidReferenceDataModel = voidReferenceDataModel;
            voidRequestHelperModel.Action = action;
            voidRequestHelperModel.Object = obj;
            // Published last, so the static property is replaced only by a fully filled model.
            VoidRequestHelperModel = voidRequestHelperModel;
		}
	}
}
