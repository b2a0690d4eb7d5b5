/*
 * Sends lock and unlock requests for back-office records (bookings, packs, pack lists, shipments,
 * tickets, sent transfers, trips and work orders), identified by Guid, to IBackOfficeService. Each
 * public method builds the matching request and passes AsyncWorker.Execute a delegate that calls a
 * private overload of the same name, then checks Success in the completion callback. The private
 * overloads call the service through a new ServiceHelper and fall back to a populated response
 * when the call yields nothing usable. Lock failures always show an error dialog, while unlock
 * failures show one only when the caller opts in.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
	using CODE.Framework.Wpf.Mvvm;
	using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
	using FenlaRa.Service.Contracts.BackOffice;

	/// <summary>
	/// Public and private members share names but differ in parameter type: a Guid selects the
	/// public wrapper and a request object selects the private service call, so the lambdas inside
	/// the wrappers are not recursive.
	/// </summary>
	public static class LockServices
	{
		/// <summary>
		/// Callers get no result value; the only reaction to a failed lock is the error dialog in
		/// the callback.
		/// </summary>
		public static void LockBooking(System.Guid id)
		{
			// The first delegate produces the response and the second consumes it; the third
			// argument is null, and ModelStatus.Busy is the status handed to the worker.
			CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute<LockBookingResponse>(
				() => { return LockBooking(new LockBookingRequest() {BookingId = id}); },
				response =>
			{
				// Reads Success without a null check because the private overload substitutes
				// ServiceHelper.PopulateNullResponse for a null or wrongly typed result; the
				// message shown is FailureInformation.
				if (!response.Success) { MessageBoxHelper.ShowError(response.FailureInformation); }
			}, null, ModelStatus.Busy);
		}
		
		/// <summary>
		/// Same pattern as LockBooking, with the id placed in PackId.
		/// </summary>
		public static void LockPack(System.Guid id)
		{
			CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute<LockPackResponse>(
				() => { return LockPack(new LockPackRequest() {PackId = id}); },
				response =>
			{
				if (!response.Success) { MessageBoxHelper.ShowError(response.FailureInformation); }
			}, null, ModelStatus.Busy);
		}
		
		/// <summary>
		/// Same pattern, with the id placed in PackListId.
		/// </summary>
		public static void LockPackList(System.Guid id)
		{
			CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute<LockPackListResponse>(
				() => { return LockPackList(new LockPackListRequest() {PackListId = id}); },
				response =>
			{
				if (!response.Success) { MessageBoxHelper.ShowError(response.FailureInformation); }
			}, null, ModelStatus.Busy);
		}
		
		/// <summary>
		/// Same pattern, with the id placed in ShipmentId.
		/// </summary>
		public static void LockShipment(System.Guid id)
		{
			CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute<LockShipmentResponse>(
				() => { return LockShipment(new LockShipmentRequest() {ShipmentId = id}); },
				response =>
			{
				if (!response.Success) { MessageBoxHelper.ShowError(response.FailureInformation); }
			}, null, ModelStatus.Busy);
		}
		
		/// <summary>
		/// Same pattern, with the id placed in TicketId.
		/// </summary>
		public static void LockTicket(System.Guid id)
		{
			CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute<LockTicketResponse>(
				() => { return LockTicket(new LockTicketRequest() {TicketId = id}); },
				response =>
			{
				if (!response.Success) { MessageBoxHelper.ShowError(response.FailureInformation); }
			}, null, ModelStatus.Busy);
		}
		
		/// <summary>
		/// Same pattern, with the id placed in TransferSentId.
		/// </summary>
		public static void LockTransferSent(System.Guid id)
		{
			CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute<LockTransferSentResponse>(
				() => { return LockTransferSent(new LockTransferSentRequest() {TransferSentId = id}); },
				response =>
			{
				if (!response.Success) { MessageBoxHelper.ShowError(response.FailureInformation); }
			}, null, ModelStatus.Busy);
		}
		
		/// <summary>
		/// Unlike the booking, pack, pack list, shipment, ticket and transfer requests, the work
		/// order request carries its key in a property named Id, so code copied from another method
		/// must change that property.
		/// </summary>
		public static void LockWorkOrder(System.Guid id)
		{
			CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute<LockWorkOrderResponse>(
				() => { return LockWorkOrder(new LockWorkOrderRequest() {Id = id}); },
				response =>
			{
				if (!response.Success) { MessageBoxHelper.ShowError(response.FailureInformation); }
			}, null, ModelStatus.Busy);
		}
		
		/// <summary>
		/// The trip request also keys on Id.
		/// </summary>
		public static void LockTrip(System.Guid id)
		{
			CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute<LockTripResponse>(
				() => { return LockTrip(new LockTripRequest() {Id = id}); },
				response =>
			{
				if (!response.Success) { MessageBoxHelper.ShowError(response.FailureInformation); }
			}, null, ModelStatus.Busy);
		}
		
		/// <summary>
		/// supressError defaults to true, so UnlockBooking(id) shows nothing when it fails, and
		/// only UnlockBooking(id, false) surfaces the failure. The parameter keeps its spelling,
		/// and renaming it would break any caller that passes it by name.
		/// </summary>
		public static void UnlockBooking(System.Guid id, bool supressError = true)
		{
			CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute<UnlockBookingResponse>(
				() => { return UnlockBooking(new UnlockBookingRequest() {BookingId = id}); },
				response =>
			{
				// Both conditions must hold. When Success is false and supressError is true, the
				// failure is dropped silently, unlike the Lock methods, which always report it.
				if (!response.Success && !supressError) { MessageBoxHelper.ShowError(response.FailureInformation); }
			}, null, ModelStatus.Busy);
		}
		
		/// <summary>
		/// Same as UnlockBooking, keyed by PackId; errors stay hidden unless supressError is false.
		/// </summary>
		public static void UnlockPack(System.Guid id, bool supressError = true)
		{
			CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute<UnlockPackResponse>(
				() => { return UnlockPack(new UnlockPackRequest() {PackId = id}); },
				response =>
			{
				if (!response.Success && !supressError) { MessageBoxHelper.ShowError(response.FailureInformation); }
			}, null, ModelStatus.Busy);
		}
		
		/// <summary>
		/// Same as UnlockBooking, keyed by PackListId.
		/// </summary>
		public static void UnlockPackList(System.Guid id, bool supressError = true)
		{
			CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute<UnlockPackListResponse>(
				() => { return UnlockPackList(new UnlockPackListRequest() {PackListId = id}); },
				response =>
			{
				if (!response.Success && !supressError) { MessageBoxHelper.ShowError(response.FailureInformation); }
			}, null, ModelStatus.Busy);
		}
		
		/// <summary>
		/// Same as UnlockBooking, keyed by ShipmentId.
		/// </summary>
		public static void UnlockShipment(System.Guid id, bool supressError = true)
		{
			CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute<UnlockShipmentResponse>(
				() => { return UnlockShipment(new UnlockShipmentRequest() {ShipmentId = id}); },
				response =>
			{
				if (!response.Success && !supressError) { MessageBoxHelper.ShowError(response.FailureInformation); }
			}, null, ModelStatus.Busy);
		}
		
		/// <summary>
		/// Same as UnlockBooking, keyed by TicketId.
		/// </summary>
		public static void UnlockTicket(System.Guid id, bool supressError = true)
		{
			CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute<UnlockTicketResponse>(
				() => { return UnlockTicket(new UnlockTicketRequest() {TicketId = id}); },
				response =>
			{
				if (!response.Success && !supressError) { MessageBoxHelper.ShowError(response.FailureInformation); }
			}, null, ModelStatus.Busy);
		}
		
		/// <summary>
		/// Same as UnlockBooking, keyed by TransferSentId.
		/// </summary>
		public static void UnlockTransferSent(System.Guid id, bool supressError = true)
		{
			CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute<UnlockTransferSentResponse>(
				() => { return UnlockTransferSent(new UnlockTransferSentRequest() {TransferSentId = id}); },
				response =>
			{
				if (!response.Success && !supressError) { MessageBoxHelper.ShowError(response.FailureInformation); }
			}, null, ModelStatus.Busy);
		}
		
		/// <summary>
		/// Keys on Id, matching LockTrip.
		/// </summary>
		public static void UnlockTrip(System.Guid id, bool supressError = true)
		{
			CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute<UnlockTripResponse>(
				() => { return UnlockTrip(new UnlockTripRequest() {Id = id}); },
				response =>
			{
				if (!response.Success && !supressError) { MessageBoxHelper.ShowError(response.FailureInformation); }
			}, null, ModelStatus.Busy);
		}
		
		/// <summary>
		/// Keys on Id, matching LockWorkOrder.
		/// </summary>
		public static void UnlockWorkOrder(System.Guid id, bool supressError = true)
		{
			CODE.Framework.Wpf.Mvvm.AsyncWorker.Execute<UnlockWorkOrderResponse>(
				() => { return UnlockWorkOrder(new UnlockWorkOrderRequest() {Id = id}); },
				response =>
			{
				if (!response.Success && !supressError) { MessageBoxHelper.ShowError(response.FailureInformation); }
			}, null, ModelStatus.Busy);
		}
		
		/// <summary>
		/// Runs inside the worker delegate of the public LockBooking and gives the callback an
		/// object to read Success from.
		/// </summary>
		private static LockBookingResponse LockBooking(LockBookingRequest request)
		{
			// A fresh ServiceHelper is created per call, so this class keeps nothing between
			// calls. The as cast turns a result of any other type into null rather than throwing.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.LockBooking(request)) as LockBookingResponse;
			// When the service returned null or something other than a LockBookingResponse, the
			// response comes from ServiceHelper.PopulateNullResponse instead.
			return response ?? ServiceHelper.PopulateNullResponse<LockBookingResponse>();
		}
		
		private static LockPackResponse LockPack(LockPackRequest request)
		{
			// The service method, request type and response type must match, because the as cast
			// discards a response of the wrong type and the fallback replaces it.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.LockPack(request)) as LockPackResponse;
			return response ?? ServiceHelper.PopulateNullResponse<LockPackResponse>();
		}
		
		private static LockPackListResponse LockPackList(LockPackListRequest request)
		{
			// Same call-and-fallback shape for pack lists.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.LockPackList(request)) as LockPackListResponse;
			return response ?? ServiceHelper.PopulateNullResponse<LockPackListResponse>();
		}
		
		private static LockShipmentResponse LockShipment(LockShipmentRequest request)
		{
			// Same call-and-fallback shape for shipments.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.LockShipment(request)) as LockShipmentResponse;
			return response ?? ServiceHelper.PopulateNullResponse<LockShipmentResponse>();
		}
		
		private static LockTicketResponse LockTicket(LockTicketRequest request)
		{
			// Same call-and-fallback shape for tickets.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.LockTicket(request)) as LockTicketResponse;
			return response ?? ServiceHelper.PopulateNullResponse<LockTicketResponse>();
		}
		
		private static LockTransferSentResponse LockTransferSent(LockTransferSentRequest request)
		{
			// Same call-and-fallback shape for sent transfers.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.LockTransferSent(request)) as LockTransferSentResponse;
			return response ?? ServiceHelper.PopulateNullResponse<LockTransferSentResponse>();
		}
		
		private static LockTripResponse LockTrip(LockTripRequest request)
		{
			// Same call-and-fallback shape for trips.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.LockTrip(request)) as LockTripResponse;
			return response ?? ServiceHelper.PopulateNullResponse<LockTripResponse>();
		}
		
		private static LockWorkOrderResponse LockWorkOrder(LockWorkOrderRequest request)
		{
			// Same call-and-fallback shape for work orders.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.LockWorkOrder(request)) as LockWorkOrderResponse;
			return response ?? ServiceHelper.PopulateNullResponse<LockWorkOrderResponse>();
		}
		
		/// <summary>
		/// The unlock overloads mirror the lock ones, but their public wrappers ignore a failed
		/// response unless supressError is false.
		/// </summary>
		private static UnlockBookingResponse UnlockBooking(UnlockBookingRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockBooking(request)) as UnlockBookingResponse;
			return response ?? ServiceHelper.PopulateNullResponse<UnlockBookingResponse>();
		}
		
		private static UnlockPackResponse UnlockPack(UnlockPackRequest request)
		{
			// Same call-and-fallback shape for pack unlocks.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockPack(request)) as UnlockPackResponse;
			return response ?? ServiceHelper.PopulateNullResponse<UnlockPackResponse>();
		}
		
		private static UnlockPackListResponse UnlockPackList(UnlockPackListRequest request)
		{
			// Same call-and-fallback shape for pack list unlocks.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockPackList(request)) as UnlockPackListResponse;
			return response ?? ServiceHelper.PopulateNullResponse<UnlockPackListResponse>();
		}
		
		private static UnlockShipmentResponse UnlockShipment(UnlockShipmentRequest request)
		{
			// Same call-and-fallback shape for shipment unlocks.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockShipment(request)) as UnlockShipmentResponse;
			return response ?? ServiceHelper.PopulateNullResponse<UnlockShipmentResponse>();
		}
		
		private static UnlockTicketResponse UnlockTicket(UnlockTicketRequest request)
		{
			// Same call-and-fallback shape for ticket unlocks.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockTicket(request)) as UnlockTicketResponse;
			return response ?? ServiceHelper.PopulateNullResponse<UnlockTicketResponse>();
		}
		
		private static UnlockTransferSentResponse UnlockTransferSent(UnlockTransferSentRequest request)
		{
			// Same call-and-fallback shape for sent transfer unlocks.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockTransferSent(request)) as UnlockTransferSentResponse;
			return response ?? ServiceHelper.PopulateNullResponse<UnlockTransferSentResponse>();
		}
		
		private static UnlockTripResponse UnlockTrip(UnlockTripRequest request)
		{
			// Same call-and-fallback shape for trip unlocks.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockTrip(request)) as UnlockTripResponse;
			return response ?? ServiceHelper.PopulateNullResponse<UnlockTripResponse>();
		}
		
		private static UnlockWorkOrderResponse UnlockWorkOrder(UnlockWorkOrderRequest request)
		{
			// The last overload follows the same rule: a null or mismatched service result becomes
			// the PopulateNullResponse object for UnlockWorkOrderResponse.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockWorkOrder(request)) as UnlockWorkOrderResponse;
			return response ?? ServiceHelper.PopulateNullResponse<UnlockWorkOrderResponse>();
		}
	}
}
