/*
 * Lets a user view, add, edit and remove a customer's vehicles and trailers, then save them all in
 * one request. Loading is a chain of asynchronous steps held in LoadQueue: fetch the default
 * customer, then the combo lists, then the customer's vehicles. Each step's callback calls Next to
 * start the following step. Items raise Alert events, which OnAlert routes to the edit popup or to
 * a remove prompt. Saving validates every item first and skips the service call when the customer
 * is the default customer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
	public class EditVehicleViewModel : ViewModel, IViewModelExtended
	{
		public ViewAction ClosePopup { get; set; }
		public EditVehicleLabels Labels { get; set; }

		/// <summary>
		/// Creates the model and queues the load steps but does not start them; the constructor
		/// that takes transportation info starts the chain with Next.
		/// </summary>
		public EditVehicleViewModel()
		{
			Model =  new EditVehicleModel();
			Model.Alert += OnAlert;
			Labels = new EditVehicleLabels();
			BuildLoadActions();
		}

		/// <summary>
		/// CustomerId and TransportationInfo must be set before Next runs, because LoadData reads
		/// both when it builds the request and the fallback entries.
		/// </summary>
		public EditVehicleViewModel(DeliveryVehicleDataViewModel transportationInfo) :this()
		{
			Model.CustomerId = transportationInfo.CustomerId;
			Model.TransportationInfo = transportationInfo;
			LoadActions();
			Next();
		}

		/// <summary>
		/// Backing field for IsPopupVisible; the toolbar actions read it to decide whether they are
		/// enabled.
		/// </summary>
		private bool _isPopupVisible;

		public ViewAction AddTrailerCommand { get; set; }

		public ViewAction AddVehicleCommand { get; set; }
		public bool IsCancel { get; set; }

		/// <summary>
		/// Holds the remaining load steps; each step dequeues and runs the next one only after its
		/// own service call returns.
		/// </summary>
		public ConcurrentQueue<Action> LoadQueue { get; set; }

		public EditVehicleModel Model { get; set; }

		/// <summary>
		/// Each static wrapper swaps a null service result for a populated null response, so
		/// callbacks can read Success without a null check.
		/// </summary>
		private static GetCustomerVehicleListResponse GetCustomerVehicleList(GetCustomerVehicleListRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerVehicleList(request), false, null) as GetCustomerVehicleListResponse;
			return response ?? ServiceHelper.PopulateNullResponse<GetCustomerVehicleListResponse>();
		}

		private static GetDefaultCustomerResponse GetDefaultCustomer(GetDefaultCustomerRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetDefaultCustomer(request), false, null) as GetDefaultCustomerResponse;
			return response ?? ServiceHelper.PopulateNullResponse<GetDefaultCustomerResponse>();
		}

		private static GetVehicleComboListsResponse GetVehicleComboLists(GetVehicleComboListsRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetVehicleComboLists(request), false, null) as GetVehicleComboListsResponse;
			return response ?? ServiceHelper.PopulateNullResponse<GetVehicleComboListsResponse>();
		}

		private static SaveCustomerVehicleResponse SaveCustomerVehicle(SaveCustomerVehicleRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveCustomerVehicle(request), false, null) as SaveCustomerVehicleResponse;
			return response ?? ServiceHelper.PopulateNullResponse<SaveCustomerVehicleResponse>();
		}
		
		/// <summary>
		/// Ignores results from other views. After a vehicle is added elsewhere, the lists are
		/// cleared and the whole load chain is rebuilt and restarted. Clearing is needed because
		/// LoadData appends to the collections instead of replacing them, so reloading without it
		/// would duplicate every entry.
		/// </summary>
		private void AddNewVehicleClosed(object sender, CODE.Framework.Wpf.Mvvm.ViewResultEventArgs args)
		{
			if (!(args.ViewResult.Model is AddNewVehicleViewModel))
				return;
			Model.VehicleCollection.Clear();
			Model.TrailerCollection.Clear();
			Model.VehicleMakeList.Clear();
			Model.VehicleModelList.Clear();
			Model.VehicleColorList.Clear();
			Model.VehicleBodyList.Clear();
			BuildLoadActions();
			Next();
		}

		/// <summary>
		/// The new Guid lets EditItem find the blank item; because it sits in TrailerCollection,
		/// EditItem routes it to the trailer editor.
		/// </summary>
		private void AddTrailer()
		{
			var emptyVehicle = new VehicleModel
			{
				Id = Guid.NewGuid(),
				CustomerId = Model.CustomerId
			};
			emptyVehicle.Alert += Model.OnAlert;
			Model.TrailerCollection.Add(emptyVehicle);
			EditItem(emptyVehicle.Id);
		}

		/// <summary>
		/// Same as AddTrailer, but the blank item goes into VehicleCollection, so EditItem falls
		/// through to EditVehicle.
		/// </summary>
		private void AddVehicle()
		{
			var emptyVehicle = new VehicleModel
			{
				Id = Guid.NewGuid(),
				CustomerId = Model.CustomerId
			};
			emptyVehicle.Alert += Model.OnAlert;
			Model.VehicleCollection.Add(emptyVehicle);
			EditItem(emptyVehicle.Id);
		}

		/// <summary>
		/// Order matters: LoadComboLists and LoadData each call Next only on success, so a failure
		/// stops the chain at that step.
		/// </summary>
		private void BuildLoadActions()
		{
			LoadQueue = new ConcurrentQueue<Action>();
			LoadQueue.Enqueue(GetDefaultCustomer);
			LoadQueue.Enqueue(LoadComboLists);
			LoadQueue.Enqueue(LoadData);
		}

		private void CreateNewVehicle()
		{
			var resultSinks = new ViewResultEventSinks();
			resultSinks.ViewClosed += AddNewVehicleClosed;

			Controller.Action("Buy", "AddNewVehicle", null, resultSinks);
		}

		/// <summary>
		/// Next is called whether or not the call succeeds, so a failed default-customer lookup
		/// only shows a warning and loading goes on.
		/// </summary>
		private void GetDefaultCustomer()
		{
			AsyncWorker.Execute(() => GetDefaultCustomer(new GetDefaultCustomerRequest()), response =>
			{
				if (response.Success)
				{
					Model.DefaultCustomer = new DefaultCustomerDataViewModel();
					Mapper.Map(response.Customer, Model.DefaultCustomer);
				}
				else
				{
					StatusMessageHelper.Show(response.FailureInformation, CODE.Framework.Wpf.Mvvm.ApplicationStatus.Warning);
				}
				Next();
			}, this);
		}

		/// <summary>
		/// The three toolbar actions are disabled while the popup is open; the IsPopupVisible
		/// setter invalidates actions so this is re-checked.
		/// </summary>
		private void LoadActions()
		{
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.NewVehicle), false, (a, o) => CreateNewVehicle(), (a, o) => !IsPopupVisible ));			
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => PreSave(), (a, o) => !IsPopupVisible ));			
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) =>
			{
				// Records that the view was closed through Cancel rather than after a successful
				// save.
				IsCancel = true;
				Controller.CloseViewForModel(this);
			}, (a, o) => !IsPopupVisible ));
			AddVehicleCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.AddTransportation), false, (a, o) => AddVehicle());
            AddTrailerCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.AddTransportation), false, (a, o) => AddTrailer());
			ClosePopup	= new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => IsPopupVisible = false);
		}

		/// <summary>
		/// Only enabled list values are requested. On failure an error is shown and Next is not
		/// called, so the vehicle list is never loaded.
		/// </summary>
		private void LoadComboLists()
		{
			AsyncWorker.Execute(() => GetVehicleComboLists(new GetVehicleComboListsRequest {OnlyEnabled = true}), response =>
			{
				if (response.Success)
				{
					Model.VehicleColorList = response.VehicleColors.ConvertToObservableType<UserDefinedListValueQuickInformation, UserDefinedComboListViewModel>();
					Model.VehicleMakeList = response.VehicleMakes.ConvertToObservableType<VehicleMakeInformation, VehicleMakeComboListViewModel>();
					Model.VehicleModelList = response.VehicleModels.ConvertToObservableType<VehicleModelInformation, VehicleModelComboListViewModel>();
					Model.VehicleBodyList = response.VehicleBodyStyles.ConvertToObservableType<UserDefinedListValueQuickInformation, UserDefinedComboListViewModel>();
					Next();
				}
				else
				{
					MessageBoxHelper.ShowError(response.FailureInformation);
				}
			}, this);
		}

		/// <summary>
		/// Builds the item collections from the service response and picks the selected vehicle and
		/// trailer to match the transportation info.
		/// </summary>
		private void LoadData()
		{
			AsyncWorker.Execute(() => GetCustomerVehicleList(new GetCustomerVehicleListRequest {Id = Model.CustomerId}), response =>
			{
				if (response.Success)
				{
					// Both selections start as empty items, so they are never null even when no
					// saved item matches the transportation info.
					Model.SelectedVehicle = new VehicleModel();
					Model.SelectedTrailer = new VehicleModel();
					foreach (var vehicle in response.Vehicles.Where(v => !v.IsTrailer))
					{
						var newVehicle = new VehicleModel
						{
							Id = vehicle.Id,
							CustomerId = vehicle.CustomerId,
							ColorId = vehicle.ColorUdlvId,
							Year = vehicle.Year,
							BodyId = vehicle.BodyUdlvId,
							Plate = vehicle.Plate,
							State = vehicle.State,
							Model = vehicle.Model,
							Make = vehicle.Make,
							Body = vehicle.Body,
							Color = vehicle.Color,
							Weight = vehicle.Weight,
							LastUpdate = vehicle.LastUpdate
						};
						newVehicle.Alert += Model.OnAlert;
						newVehicle.MakeId = vehicle.VehicleMakeId;
						newVehicle.ModelId = vehicle.VehicleModelId;
						Model.VehicleCollection.Add(newVehicle);
					}

					// Trailers are built like vehicles except that ColorId is not copied.
					foreach (var vehicle in response.Vehicles.Where(v => v.IsTrailer))
					{
						var newVehicle = new VehicleModel
						{
							Id = vehicle.Id,
							CustomerId = vehicle.CustomerId,
							Year = vehicle.Year,
							BodyId = vehicle.BodyUdlvId,
							Plate = vehicle.Plate,
							State = vehicle.State,
							Model = vehicle.Model,
							Make = vehicle.Make,
							Body = vehicle.Body,
							Color = vehicle.Color,
							Weight = vehicle.Weight,
							LastUpdate = vehicle.LastUpdate
						};
						newVehicle.Alert += Model.OnAlert;
						newVehicle.MakeId = vehicle.VehicleMakeId;
						newVehicle.ModelId = vehicle.VehicleModelId;
						Model.TrailerCollection.Add(newVehicle);
					}


				   // Only when the customer has no saved vehicles or trailers at all is an entry
				   // built from the transportation info. For example, an empty response with a
				   // non-empty VehicleMakeId yields one vehicle whose Id is
				   // TransportationInfo.VehicleId, and the lookup below then selects it.
				   if (Model.TransportationInfo.VehicleMakeId != Guid.Empty && !response.Vehicles.Any())
						{
							var newVehicle = new VehicleModel
							{
								Id = Model.TransportationInfo.VehicleId,
								CustomerId = Model.TransportationInfo.CustomerId,
								ColorId = Model.TransportationInfo.VehicleColorId,
								Year = Model.TransportationInfo.VehicleYear,
								BodyId = Model.TransportationInfo.VehicleBodyId,
								Plate = Model.TransportationInfo.VehiclePlate,
								State = Model.TransportationInfo.VehicleState,
								Color = Model.TransportationInfo.VehicleColor,
								Body = Model.TransportationInfo.VehicleBody,
								Make = Model.TransportationInfo.VehicleMake,
								Model = Model.TransportationInfo.VehicleModel
							};
							newVehicle.Alert += Model.OnAlert;
							newVehicle.MakeId = Model.TransportationInfo.VehicleMakeId;
							newVehicle.ModelId = Model.TransportationInfo.VehicleModelId;
							Model.VehicleCollection.Add(newVehicle);
						}

						if (Model.TransportationInfo.TrailerMakeId != Guid.Empty && !response.Vehicles.Any())
						{
							var newVehicle = new VehicleModel
							{
								Id = Model.TransportationInfo.TrailerId,
								CustomerId = Model.TransportationInfo.CustomerId,
								BodyId = Model.TransportationInfo.TrailerBodyId,
								Plate = Model.TransportationInfo.TrailerPlate,
								State = Model.TransportationInfo.TrailerState,
								Body = Model.TransportationInfo.TrailerBody,
								Make = Model.TransportationInfo.TrailerMake,
								Model = Model.TransportationInfo.TrailerModel
							};
							newVehicle.Alert += Model.OnAlert;
							newVehicle.MakeId = Model.TransportationInfo.TrailerMakeId;
							newVehicle.ModelId = Model.TransportationInfo.TrailerModelId;
							Model.TrailerCollection.Add(newVehicle);
						}
					var selectedVehicle = Model.VehicleCollection.Where(collection => collection.Id == Model.TransportationInfo.VehicleId).FirstOrDefault();
					if (selectedVehicle != null)
					{
						Model.SelectedVehicle = selectedVehicle;
					}

					var selectedTrailer = Model.TrailerCollection.Where(collection => collection.Id == Model.TransportationInfo.TrailerId).FirstOrDefault();
					if (selectedTrailer != null)
					{
						Model.SelectedTrailer = selectedTrailer;
					}
					Next();
				}
				else
				{
					MessageBoxHelper.ShowError(response.FailureInformation);
				}
			});
		}

		/// <summary>
		/// Item models raise alerts through Model.OnAlert; AlertTypes other than edit and remove
		/// are ignored here.
		/// </summary>
		private void OnAlert(object sender, AlertEventArgs alertEventArgs)
		{
            // wire up the items that need to react to alert event args.
            switch (alertEventArgs.AlertType)
            {
                case AlertType.EditItem:
					EditItem(alertEventArgs.RefId);
                    break;
                case AlertType.RemoveItem:
					RemoveItemRequest(alertEventArgs.RefId);
                    break;
            }
        }

	    /// <summary>
	    /// The item is removed only when the user answers Yes; any other answer leaves the
	    /// collections unchanged.
	    /// </summary>
	    private void RemoveItemRequest(Guid refId)
	    {
			MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.RemoveVehicleConfirmation), "", MessageBoxButtons.YesNo, MessageBoxImages.Question,
                    m => { if (m.ModelMessageBox.Result == MessageBoxResults.Yes) { this.RemoveItem(refId); } }
                );
	    }

		/// <summary>
		/// TrailerCollection is checked first; any other id is treated as a vehicle, and if no
		/// vehicle matches either, nothing is shown.
		/// </summary>
		private void EditItem(Guid? refId)
		{
			if (refId == null)
				return;

			if (Model.TrailerCollection.Any(t => t.Id == refId))
			{
				EditTrailor(refId);
			}
			else
			{
				EditVehicle(refId);
			}
		}

		public bool IsPopupVisible
		{
			get
			{
				return _isPopupVisible;
			}
			// InvalidateAllActions makes the toolbar actions re-run their can-execute checks
			// against the new value.
			set
			{
				_isPopupVisible = value;
				NotifyChanged("IsPopupVisible");
				InvalidateAllActions();
			}

		}

		private void EditVehicle(Guid? refId)
		{
			// Sets IsVehicleEdit so DisplayVehicle filters by the vehicle's ModelId; if no item
			// matches, SelectedVehicle becomes null and the popup stays closed.
			Model.SelectedVehicle = Model.VehicleCollection.Where(v => v.Id == refId).FirstOrDefault();
			if (Model.SelectedVehicle != null)
			{
				Model.IsVehicleEdit = true;
				DisplayVehicle();
			}
		}

		/// <summary>
		/// Sets IsVehicleEdit to false so DisplayVehicle uses the selected trailer's ModelId.
		/// </summary>
		private void EditTrailor(Guid? refId)
		{
			Model.SelectedTrailer = Model.TrailerCollection.Where(v => v.Id == refId).FirstOrDefault();
			if (Model.SelectedTrailer != null)
			{
				Model.IsVehicleEdit = false;
				DisplayVehicle();
			}
		}

		/// <summary>
		/// Removes matching items from both collections without checking which one holds the id.
		/// </summary>
		private void RemoveItem(Guid? refId)
		{
            if (refId == null)
                return;

			Model.TrailerCollection.RemoveAll(t => t.Id == refId);
            Model.VehicleCollection.RemoveAll(v => v.Id == refId);
        }

		/// <summary>
		/// An empty queue does nothing; after LoadData runs, its own call to Next ends the chain.
		/// </summary>
		private void Next()
		{
			Action action;
			if (LoadQueue.TryDequeue(out action))
			{
				action();
			}
		}
		/// <summary>
		/// Trailers are validated before vehicles. Checking stops at the first invalid item, which
		/// is the only message shown, and nothing is saved.
		/// </summary>
		private void PreSave()
		{
			var listToSave = new List<VehicleModel>();
			listToSave.AddRange(Model.TrailerCollection);
			listToSave.AddRange(Model.VehicleCollection);

			var isValid = true;
			foreach (var transportation in listToSave)
			{
				var result = transportation.Validate();
				if (!result.IsValid)
				{
					isValid = false;
					MessageBoxHelper.Show(SaveHelper.GetValidationMessage(result));
					break;
				}
			}
			
			if (isValid)
			{
				SaveAsync();
			}
		}

		/// <summary>
		/// Runs Save on the worker; the view closes only on success, otherwise it stays open with a
		/// status message.
		/// </summary>
		public void SaveAsync()
		{

			AsyncWorker.Execute(Save, response =>
			{
				if (response.Success)
				{
					Controller.CloseViewForModel(this);
				}
				else
				{
					StatusMessageHelper.Show(response.FailureInformation, CODE.Framework.Wpf.Mvvm.ApplicationStatus.Ready);
				}
			}, this);
		}

		/// <summary>
		/// For the default customer no request is sent and a successful response is returned, so
		/// the view simply closes.
		/// </summary>
		private BaseResponse Save()
		{
			var response = new BaseResponse();
			if (Model.TransportationInfo.CustomerId != YardOptions.DefaultCustomerId)
			{
				// Vehicles and trailers go in one list; null text fields become empty strings and
				// LastUpdate is stamped with the local time.
				var list = new List<VehicleInformation>();
				foreach (var vehicle in Model.VehicleCollection)
				{
					list.Add(new VehicleInformation
					{
						Id = vehicle.Id,
						VehicleMakeId = vehicle.MakeId,
						VehicleModelId = vehicle.ModelId,
						BodyUdlvId = vehicle.BodyId,
						ColorUdlvId = vehicle.ColorId,
						CustomerId = vehicle.CustomerId,
						LastUpdate = DateTime.Now,
						Plate = vehicle.Plate ?? "",
						State = vehicle.State ?? "",
						Weight = vehicle.Weight,
						Year = vehicle.Year ?? ""
					});
				}

				foreach (var vehicle in Model.TrailerCollection)
				{
					// Trailers are sent with no color and IsTrailer set, matching how LoadData
					// splits them.
					list.Add(new VehicleInformation
					{
						Id = vehicle.Id,
						VehicleMakeId = vehicle.MakeId,
						VehicleModelId = vehicle.ModelId,
						BodyUdlvId = vehicle.BodyId,
						ColorUdlvId = null,
						CustomerId = vehicle.CustomerId,
						LastUpdate = DateTime.Now,
						Plate = vehicle.Plate ?? "",
						State = vehicle.State ?? "",
						Weight = vehicle.Weight,
						Year = vehicle.Year ?? "",
						IsTrailer = true
					});
				}
				// CustomerId here comes from the model, which the constructor copied from the
				// transportation info that the check above uses.
				return SaveCustomerVehicle(new SaveCustomerVehicleRequest { CustomerId = Model.CustomerId, Vehicles = list });
			}
			response.Success = true;
			return response;
		}

		/// <summary>
		/// Callers must have set a non-null SelectedVehicle or SelectedTrailer, matching
		/// IsVehicleEdit, because its ModelId is read without a check.
		/// </summary>
		public void DisplayVehicle()
		{	
			IsPopupVisible = true;
			Model.SetFilteredModelList(Model.IsVehicleEdit? Model.SelectedVehicle.ModelId : Model.SelectedTrailer.ModelId);
		}
	}
}
