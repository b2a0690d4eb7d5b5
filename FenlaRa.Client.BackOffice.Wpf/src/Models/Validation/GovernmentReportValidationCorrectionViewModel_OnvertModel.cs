/*
 * Handles the vehicle correction path chosen by CorrectValidationIssue. GetVehicle opens the
 * EditVehicle screen for the ticket's customer. When that screen closes without cancel, the
 * selected vehicle and trailer are copied into a DeliveryVehicleInformation and written to the
 * ticket head, and then Validate runs again.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Validation.Model;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Validation
{
  public partial class GovernmentReportValidationCorrectionViewModel : ViewModel, IHaveKeyboardControl
  {
    /// <summary>
    /// A new DeliveryVehicleDataViewModel carrying only the ticket's CustomerId is handed to the
    /// screen.
    /// </summary>
    private void GetVehicle()
    {
      var eventSinks = new ViewResultEventSinks();

      eventSinks.ViewClosed += EditVehicleViewModelClosed;

      var viewModel = new DeliveryVehicleDataViewModel
      {
        CustomerId = TicketHead.CustomerId
      };

      Controller.Action("Buy", "EditVehicle", new { ViewModel = viewModel }, eventSinks);
    }

    private void EditVehicleViewModelClosed(object sender, ViewResultEventArgs args)
    {
      // A result of another type or a cancelled screen ends here with no update and no new
      // validation.
      var editVehicleViewModel = args.ViewResult.Model as EditVehicleViewModel;
      if (editVehicleViewModel == null || editVehicleViewModel.IsCancel)
        return;

      var deliveryVehicleInformation = new DeliveryVehicleInformation();

      // A vehicle counts as selected only when Model and SelectedVehicle are set and its Id is not
      // Guid.Empty. Otherwise every vehicle field is blanked, so confirming with no selection
      // clears the ticket's vehicle data.
      if (editVehicleViewModel.Model != null && editVehicleViewModel.Model.SelectedVehicle != null && editVehicleViewModel.Model.SelectedVehicle.Id != Guid.Empty)
      {
        var vehicle = editVehicleViewModel.Model.SelectedVehicle;

        // Null ids become Guid.Empty and null text fields become empty strings, so the request
        // never carries nulls.
        deliveryVehicleInformation.VehicleModelId = vehicle.ModelId ?? Guid.Empty;
        deliveryVehicleInformation.VehicleMakeId = vehicle.MakeId ?? Guid.Empty;
        deliveryVehicleInformation.VehicleColorId = vehicle.ColorId ?? Guid.Empty;
        deliveryVehicleInformation.VehicleBodyId = vehicle.BodyId ?? Guid.Empty;

        deliveryVehicleInformation.VehicleColor = vehicle.Color ?? "";
        deliveryVehicleInformation.VehicleYear = vehicle.Year ?? "";
        deliveryVehicleInformation.VehicleMake = vehicle.Make ?? "";
        deliveryVehicleInformation.VehicleModel = vehicle.Model ?? "";
        deliveryVehicleInformation.VehicleBody = vehicle.Body ?? "";
        deliveryVehicleInformation.VehiclePlate = vehicle.Plate ?? "";
        deliveryVehicleInformation.VehicleState = vehicle.State ?? "";
      }
      else
      {
        deliveryVehicleInformation.VehicleModelId = Guid.Empty;
        deliveryVehicleInformation.VehicleMakeId = Guid.Empty;
        deliveryVehicleInformation.VehicleColorId = Guid.Empty;
        deliveryVehicleInformation.VehicleBodyId = Guid.Empty;

        deliveryVehicleInformation.VehicleColor = string.Empty;
        deliveryVehicleInformation.VehicleYear = string.Empty;
        deliveryVehicleInformation.VehicleMake = string.Empty;
        deliveryVehicleInformation.VehicleModel = string.Empty;
        deliveryVehicleInformation.VehicleBody = string.Empty;
        deliveryVehicleInformation.VehiclePlate = string.Empty;
        deliveryVehicleInformation.VehicleState = string.Empty;
      }

      // The trailer follows the same selection rule on its own, so a vehicle can be kept while the
      // trailer is cleared; the trailer has no color fields.
      if (editVehicleViewModel.Model != null && editVehicleViewModel.Model.SelectedTrailer != null && editVehicleViewModel.Model.SelectedTrailer.Id != Guid.Empty)
      {
        var trailer = editVehicleViewModel.Model.SelectedTrailer;

        deliveryVehicleInformation.TrailerModelId = trailer.ModelId ?? Guid.Empty;
        deliveryVehicleInformation.TrailerMakeId = trailer.MakeId ?? Guid.Empty;
        deliveryVehicleInformation.TrailerBodyId = trailer.BodyId ?? Guid.Empty;

        deliveryVehicleInformation.TrailerMake = trailer.Make ?? "";
        deliveryVehicleInformation.TrailerModel = trailer.Model ?? "";
        deliveryVehicleInformation.TrailerBody = trailer.Body ?? "";
        deliveryVehicleInformation.TrailerPlate = trailer.Plate ?? "";
        deliveryVehicleInformation.TrailerState = trailer.State ?? "";
      }
      else
      {
        deliveryVehicleInformation.TrailerModelId = Guid.Empty;
        deliveryVehicleInformation.TrailerMakeId = Guid.Empty;
        deliveryVehicleInformation.TrailerBodyId = Guid.Empty;

        deliveryVehicleInformation.TrailerMake = string.Empty;
        deliveryVehicleInformation.TrailerModel = string.Empty;
        deliveryVehicleInformation.TrailerBody = string.Empty;
        deliveryVehicleInformation.TrailerPlate = string.Empty;
        deliveryVehicleInformation.TrailerState = string.Empty;
      }

      // Vehicle and trailer values are sent together for the ticket head loaded at start.
      _ticketRepository.UpdateTicketHeadVehicle(new UpdateTicketHeadVehicleRequest
      {
        Information = deliveryVehicleInformation,
        TicketHeadId = TicketHead.Id
      }, response =>
      {
        // The response is not checked here, so validation runs again even when the vehicle update
        // fails.
        Validate();
      });
    }
  }
}
