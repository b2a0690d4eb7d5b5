/*
 * Wraps each back-office operation the association view needs in a static method of the same
 * shape. A new ServiceHelper calls IBackOfficeService with the given request, and the result is
 * cast with as to the expected response type. A null result is replaced by
 * ServiceHelper.PopulateNullResponse for that type. The methods share no state and can be called
 * in any order.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
  public class ShipmentToTicketAssociationServices
  {
    public static GetBasicCustomerInformationResponse GetBasicCustomerInformation(GetBasicCustomerInformationRequest request)
    {
      GetBasicCustomerInformationResponse response;
      // The as cast turns both a null return and a response of another type into null, which the
      // return line then handles.
      response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetBasicCustomerInformation(request)) as GetBasicCustomerInformationResponse;

      // Callers receive the object built by PopulateNullResponse in place of a null reference from
      // the call.
      return response ?? ServiceHelper.PopulateNullResponse<GetBasicCustomerInformationResponse>();
    }

    public static GetShipmentResponse GetShipment(GetShipmentRequest request)
    {
      GetShipmentResponse response;
      response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetShipment(request)) as GetShipmentResponse;

      return response ?? ServiceHelper.PopulateNullResponse<GetShipmentResponse>();
    }

    public static GetTicketsAssignableToShipmentResponse GetTicketsAssignableToShipment(GetTicketsAssignableToShipmentRequest request)
    {
      GetTicketsAssignableToShipmentResponse response;
      response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketsAssignableToShipment(request)) as GetTicketsAssignableToShipmentResponse;

      return response ?? ServiceHelper.PopulateNullResponse<GetTicketsAssignableToShipmentResponse>();
    }

    public static AddShipmentHeadTicketHeadXLinkResponse AddShipmentHeadTicketHeadXLink(AddShipmentHeadTicketHeadXLinkRequest request)
    {
      AddShipmentHeadTicketHeadXLinkResponse response;
      response = new ServiceHelper().Call<IBackOfficeService>(service => service.AddShipmentHeadTicketHeadXLink(request)) as AddShipmentHeadTicketHeadXLinkResponse;

      return response ?? ServiceHelper.PopulateNullResponse<AddShipmentHeadTicketHeadXLinkResponse>();
    }

    public static DeleteShipmentHeadTicketHeadXLinkResponse DeleteShipmentHeadTicketHeadXLink(DeleteShipmentHeadTicketHeadXLinkRequest request)
    {
      DeleteShipmentHeadTicketHeadXLinkResponse response;
      response = new ServiceHelper().Call<IBackOfficeService>(service => service.DeleteShipmentHeadTicketHeadXLink(request)) as DeleteShipmentHeadTicketHeadXLinkResponse;

      return response ?? ServiceHelper.PopulateNullResponse<DeleteShipmentHeadTicketHeadXLinkResponse>();
    }

    public static GetTicketsAssociatedWithShipmentResponse GetTicketsAssociatedWithShipment(GetTicketsAssociatedWithShipmentRequest request)
    {
      GetTicketsAssociatedWithShipmentResponse response;
      response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketsAssociatedWithShipment(request)) as GetTicketsAssociatedWithShipmentResponse;

      return response ?? ServiceHelper.PopulateNullResponse<GetTicketsAssociatedWithShipmentResponse>();
    }
  }
}
