/*
 * Loads one flat file template from the back-office service, lets the user rename it and add,
 * remove or edit its fields, then sends the whole template back in a single update call. The
 * constructor wires up the add-field partial view and builds the actions, then starts an
 * asynchronous load. `FlatFileTemplate` stays null until that load succeeds, so the actions that
 * need it stay disabled until then. The template model and each field model it adds raise `Alert`
 * events into one handler, which dispatches rename, remove and expression-edit requests. All edits
 * stay in memory until `Save` converts the models back into information objects.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger
{
	public class EditFlatFileTemplateViewModel
		: ViewModel, IViewModelExtended
	{
		/// <summary>
		/// Backing field for the partial view model; its `ViewClosed` event is where a field picked
		/// from the list gets appended.
		/// </summary>
		private AddFlatFileTemplateFieldViewModel _addFlatFileTemplateFieldViewModel;
		/// <summary>
		/// False after a successful save and true when closed through Cancel, so code reading the
		/// closed model can tell them apart.
		/// </summary>
		public bool IsCancel { get; set; }

		public System.Windows.Input.ICommand EditNameCommand { get; set; }

		private bool _isPartialViewVisible;
		public bool IsPartialViewVisible
		{
			get
			{
				return _isPartialViewVisible;
			}
			// The setter calls `InvalidateAllActions`, so the Add, Save and Cancel actions are
			// re-evaluated; while this is true, all three are disabled.
			set
			{
				_isPartialViewVisible = value;
				NotifyChanged(() => IsPartialViewVisible);
				InvalidateAllActions();
			}
		}

		public ObservableCollection<EnumsForBinding<FieldType>> FieldTypeCollection { get; set; }
		public ViewAction AddFlatFileTemplateFieldCommand { get; set; }

		public EditFlatFileTemplateLabels Labels { get; set; }
		private FlatFileTemplateModel _flatFileTemplate;
		public FlatFileTemplateModel FlatFileTemplate
		{
			get
			{
				return _flatFileTemplate;
			}
			// The first assignment comes from a successful load; invalidating the actions here is
			// what turns on Add and Save.
			set
			{
				_flatFileTemplate = value;
				NotifyChanged(() => FlatFileTemplate);
				InvalidateAllActions();
			}
		}

		public EditFlatFileTemplateViewModel(Guid flatFileTemplateId)
		{
			Labels = new EditFlatFileTemplateLabels();
			// The `ViewClosed` subscription below is added before anything can show the partial
			// view, so no close event is missed.
			AddFlatFileTemplateFieldViewModel = new AddFlatFileTemplateFieldViewModel();
			FieldTypeCollection = new ObservableCollection<EnumsForBinding<FieldType>>();
			FieldTypeCollection.AddRange(EnumSupport.GetEnumForBinding<FieldType>());
			AddFlatFileTemplateFieldViewModel.ViewClosed += AddFlatFileTemplateFieldViewClosed;

			LoadActions();

			// Runs after `LoadActions` so the actions already exist when the response sets
			// `FlatFileTemplate` and invalidates them.
			LoadFlatFileTemplate(flatFileTemplateId);
		}

		private void LoadFlatFileTemplate(Guid flatFileTemplateId)
		{
			// The service call runs in the worker's delegate and the callback receives its
			// response; on failure a warning is shown and the template stays null.
			AsyncWorker.Execute(() => GetFlatFileTemplate(new GetFlatFileTemplateRequest {FlatFileTemplateId = flatFileTemplateId}), response =>
			{
				if (response.Success == false)
				{
					StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);

					return;
				}

				SetFlatFileTemplate(response.Information);

			});
		}

		private void SetFlatFileTemplate(FlatFileTemplateInformation information)
		{
			// A null payload leaves the template unset, which keeps Add and Save disabled.
			if (information == null)
			{
				return;
			}

			FlatFileTemplate = information.ConvertToType<FlatFileTemplateInformation, FlatFileTemplateModel>();
			FlatFileTemplate.Alert += Alert;

			// Fields are converted one at a time and appended in ascending `Sequence` order, so
			// stored sequences 3, 1, 2 are listed as 1, 2, 3.
			foreach (var field in information.FlatFileTemplateFieldCollection.OrderBy(f => f.Sequence))
			{
				var flatFileTemplateFieldModel = field.ConvertToType<FlatFileTemplateFieldInformation, FlatFileTemplateFieldModel>();
				flatFileTemplateFieldModel.Alert += Alert;
				FlatFileTemplate.FlatFileTemplateFieldCollection.Add(flatFileTemplateFieldModel);
			}
		}

		/// <summary>
		/// A rename alert opens the name editor, a remove alert asks for confirmation, and a
		/// multi-line edit alert opens the expression editor; other alert types are ignored.
		/// </summary>
		void Alert(object sender, AlertEventArgs e)
		{
			switch (e.AlertType)
			{
				case AlertType.VendorNameChanged:
					EditName();

					break;
				case AlertType.RemoveItem:
					RemoveFlatFileTemplateFieldRequest(e.RefId);

					break;
				case AlertType.EditMultiLineString:
					EditExpression(e.RefId);
					break;
			}
		}

		private void RemoveFlatFileTemplateFieldRequest(Guid refId)
		{
			// The field is removed only when the user answers Yes; `refId` is captured for the
			// callback.
			MessageBoxHelper.ShowQuestion("Are you sure you want to remove this item?", "", MessageBoxButtons.YesNo, result =>
			{
				if (result.ModelMessageBox.Result == MessageBoxResults.Yes)
				{
					RemoveFlatFileTemplateField(refId);
				}
			});
		}

		private void RemoveFlatFileTemplateField(Guid refId)
		{
			var flatFileItem = FlatFileTemplate.FlatFileTemplateFieldCollection.FirstOrDefault(f => f.Id == refId);
			// An id that is no longer in the collection, for example one already removed, makes
			// this a no-op.
			if (flatFileItem == null)
			{
				return;
			}

			FlatFileTemplate.FlatFileTemplateFieldCollection.Remove(flatFileItem);
		}

		private void EditExpression(Guid refId)
		{
			var flatFileItem = FlatFileTemplate.FlatFileTemplateFieldCollection.FirstOrDefault(f => f.Id == refId);
			if (flatFileItem == null)
			{
				return;
			}

			// The closure holds `flatFileItem` itself, so the edited text is written to that same
			// field object when the editor closes.
			var viewResultEventSinks =
				new ViewResultEventSinks
				{
					ViewClosed = (sender, args) =>
					{
						var stringChangeViewModel = args.ViewResult.Model as Shared.StringChangeViewModel;
						// A missing model or a cancelled editor leaves the current value
						// untouched.
						if (stringChangeViewModel == null ||
							stringChangeViewModel.IsCancel)
						{
							return;
						}

						flatFileItem.Expression = stringChangeViewModel.Value;
					}
				};
			// Opens the multi-line editor seeded with the current expression; the result is
			// applied only in `ViewClosed`.
			Controller.Action("Shared", "MultiLineStringChange", new { Value = flatFileItem.Expression, PropertyName = "Expression" }, viewResultEventSinks);
		}

		private void EditName()
		{
			var viewResultEventSinks =
				new ViewResultEventSinks
				{
					ViewClosed = (sender, args) =>
					{
						var stringChangeViewModel = args.ViewResult.Model as Shared.StringChangeViewModel;
						if (stringChangeViewModel == null ||
							stringChangeViewModel.IsCancel)
						{
							return;
						}

						FlatFileTemplate.Name = stringChangeViewModel.Value;
					}
				};
			// Same pattern as the expression edit, but with the single-line editor and the
			// template name.
			Controller.Action("Shared", "StringChange", new { Value = FlatFileTemplate.Name, PropertyName = "Name" }, viewResultEventSinks);
		}

		private void LoadActions()
		{
			// Add and Save need a loaded template and a hidden partial view; Cancel needs only the
			// hidden partial view.
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.AddNewField), false,
				(a, o) => AddFlatFileTemplateFieldRequest(), (a, o) => IsPartialViewVisible == false && FlatFileTemplate != null));

			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false,
				(a, o) => Save(),
				(a, o) => IsPartialViewVisible == false && FlatFileTemplate != null));


			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => Close(true),
				(a, o) => IsPartialViewVisible == false));

			// Created with no can-execute predicate, so rename is not blocked by the partial view
			// or by a missing template.
			EditNameCommand = new ViewActionLite((a) => EditName(), null, Helper.GetTextOptionsText(TextBindingName.EditName));
		}

		private void AddFlatFileTemplateFieldRequest()
		{
			// Three custom buttons; each one closes the message box through its own model after
			// doing its work, and skips everything if the sender is not a `MessageBoxViewAction`.
			var messageBoxViewActions = new System.Collections.Generic.List<IViewAction>
			{
				new MessageBoxViewAction("Add Static Value Field", false, (a, o) =>
				{
					var action = a as MessageBoxViewAction;
					if (action == null)
					{
						return;
					}

					AddBlankFlatFileTemplateField();
					Controller.CloseViewForModel(action.Model);
				}),
				new MessageBoxViewAction("Add Field From List", false, (a, o) =>
				{
					var action = a as MessageBoxViewAction;
					if (action == null)
					{
						return;
					}

					// Only shows the partial view; the field itself is added later when that view
					// closes.
					AddFlatFileTemplateField();
					Controller.CloseViewForModel(action.Model);
				}),
				new MessageBoxViewAction("Cancel", false, (a, o) =>
				{
					var action = a as MessageBoxViewAction;
					if (action == null)
					{
						return;
					}

					Controller.CloseViewForModel(action.Model);
				})
			};

			MessageBoxHelper.ShowQuestion("How would you like to proceed?", "", MessageBoxButtons.OK, null, 15, messageBoxViewActions);
		}

		public AddFlatFileTemplateFieldViewModel AddFlatFileTemplateFieldViewModel
		{
			get
			{
				return _addFlatFileTemplateFieldViewModel;
			}
			set
			{
				_addFlatFileTemplateFieldViewModel = value;
				NotifyChanged(() => AddFlatFileTemplateFieldViewModel);
			}
		}

		private void AddFlatFileTemplateField()
		{
			IsPartialViewVisible = true;
		}

		private void AddFlatFileTemplateFieldViewClosed(object sender, EventArgs eventArgs)
		{
			// With no selection nothing is added, but the partial view is still hidden below.
			if (AddFlatFileTemplateFieldViewModel.SelectedFlatFileField != null)
			{
				var flatFileTemplateField =
					new FlatFileTemplateFieldModel
					{
						Id = Guid.NewGuid(),
						FlatFileTemplateId = FlatFileTemplate.Id,
						FlatFileFieldId = AddFlatFileTemplateFieldViewModel.SelectedFlatFileField.Id,
						PropertyName = AddFlatFileTemplateFieldViewModel.SelectedFlatFileField.PropertyName,
						Header = AddFlatFileTemplateFieldViewModel.SelectedFlatFileField.PropertyName,
						Sequence = FlatFileTemplate.FlatFileTemplateFieldCollection.Any() ? FlatFileTemplate.FlatFileTemplateFieldCollection.Max(f => f.Sequence) + 1 : 1,
						IsDoubleEntryAccountPlaceHolder = AddFlatFileTemplateFieldViewModel.SelectedFlatFileField.IsDoubleEntryAccountPlaceHolder,
						IsAmount = AddFlatFileTemplateFieldViewModel.SelectedFlatFileField.IsAmount
					};

				flatFileTemplateField.Alert += Alert;
				FlatFileTemplate.FlatFileTemplateFieldCollection.Add(flatFileTemplateField);
			}

			// Always hidden at the end, which re-enables the actions through the property setter.
			IsPartialViewVisible = false;
		}

		private void AddBlankFlatFileTemplateField()
		{
			// A blank field carries only its ids and the next sequence; every other value is left
			// to the user.
			var flatFileTemplateField =
				new FlatFileTemplateFieldModel
				{
					Id = Guid.NewGuid(),
					FlatFileTemplateId = FlatFileTemplate.Id,
					Sequence = FlatFileTemplate.FlatFileTemplateFieldCollection.Any() ? FlatFileTemplate.FlatFileTemplateFieldCollection.Max(f => f.Sequence) + 1 : 1
				};

			flatFileTemplateField.Alert += Alert;
			FlatFileTemplate.FlatFileTemplateFieldCollection.Add(flatFileTemplateField);
		}
		private void Close(bool isCancel)
		{
			IsCancel = isCancel;
			// `IsCancel` is set before closing so it is already in place when the close is
			// handled.
			Controller.CloseViewForModel(this);
		}

		private void Save()
		{
			AsyncWorker.Execute(() =>
			{
				// The request is built inside the work delegate, so it reflects the fields as they
				// are when the delegate runs.
				var request = new UpdateFlatFileTemplateRequest { Information = GetFlatFileTemplateInformation() };
				return UpdateFlatFileTemplate(request);
			}, response =>
			{
				if (response.Success == false)
				{
					StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);

					return;
				}

				StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SavedSuccessfully));
				// The view closes only after a successful update; on failure it stays open with
				// the user's edits intact.
				Close(false);

			});
		}

		private FlatFileTemplateInformation GetFlatFileTemplateInformation()
		{
			var flatFileTemplateInformation = FlatFileTemplate.ConvertToType<FlatFileTemplateModel, FlatFileTemplateInformation>();
			// Fields are sent in collection order with their stored `Sequence` values; removals
			// leave gaps in the sequence that are not renumbered.
			foreach (var flatFileTemplateFieldModel in FlatFileTemplate.FlatFileTemplateFieldCollection)
			{
				var flatFileTemplateFieldInformation = flatFileTemplateFieldModel.ConvertToType<FlatFileTemplateFieldModel, FlatFileTemplateFieldInformation>();
				flatFileTemplateInformation.FlatFileTemplateFieldCollection.Add(flatFileTemplateFieldInformation);
			}

			return flatFileTemplateInformation;
		}

		private static GetFlatFileTemplateResponse GetFlatFileTemplate(GetFlatFileTemplateRequest request)
		{
			// A null or wrongly typed reply is replaced by `PopulateNullResponse`, so callers can
			// read `Success` without a null check.
			var serviceHelper =
				new ServiceHelper().Call<IBackOfficeService>(service => service.GetFlatFileTemplate(request)) as GetFlatFileTemplateResponse ??
				ServiceHelper.PopulateNullResponse<GetFlatFileTemplateResponse>();

			return serviceHelper;
		}

		private static UpdateFlatFileTemplateResponse UpdateFlatFileTemplate(UpdateFlatFileTemplateRequest request)
		{
			// Uses the same fallback as the load call, so `Save` always receives a response
			// object.
			var serviceHelper =
				new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateFlatFileTemplate(request)) as UpdateFlatFileTemplateResponse ??
				ServiceHelper.PopulateNullResponse<UpdateFlatFileTemplateResponse>();

			return serviceHelper;
		}
	}
}
