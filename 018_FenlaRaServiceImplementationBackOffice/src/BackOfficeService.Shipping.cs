using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.AccountingParameter;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Drawer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportTemplateFieldItemRequiredField;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.JpeggerSettings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.PriceList;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Schema;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FenlaRaHelp;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Shipping;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UnitOfMeasure;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Update;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedList;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedListValue;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Yard;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Shipping
        public SaveInvoiceResponse SaveInvoice(SaveInvoiceRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveInvoiceIsPaidResponse SaveInvoiceIsPaid(SaveInvoiceIsPaidRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInvoiceResponse GetInvoice(GetInvoiceRequest request)
        {
            throw new NotImplementedException();
        }

        public GetContractsByDocumentNumberResponse GetContractsByDocumentNumber(GetContractsByDocumentNumberRequest request)
        {
            throw new NotImplementedException();
        }

        public GetContractByInventoryResponse GetContractByInventory(GetContractByInventoryRequest request)
        {
            throw new NotImplementedException();
        }

        public GetShipmentExtendedListResponse GetShipmentExtendedList(GetShipmentExtendedListRequest request)
        {
            throw new NotImplementedException();
        }

        public GetShipmentByShipmentNumberResponse GetShipmentByShipmentNumber(GetShipmentByShipmentNumberRequest request)
        {
            throw new NotImplementedException();
        }

        public GetShipmentLinesForViewerResponse GetShipmentLinesForViewer(GetShipmentLinesForViewerRequest request)
        {
            throw new NotImplementedException();
        }

        public GetSearchContractsResponse GetSearchContracts(GetSearchContractsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetSearchShipmentsResponse GetSearchShipments(GetSearchShipmentsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPackListsByShipmentResponse GetPackListsByShipment(GetPackListsByShipmentRequest request)
        {
            throw new NotImplementedException();
        }

        public CopyContractResponse CopyContract(CopyContractRequest request)
        {
            throw new NotImplementedException();
        }

        public GetShipmentForEditResponse GetShipmentForEdit(GetShipmentForEditRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveSpotContractResponse SaveSpotContract(SaveSpotContractRequest request)
        {
            throw new NotImplementedException();
        }

        public VoidSpotContractResponse VoidSpotContract(VoidSpotContractRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateContractHeadResponse UpdateContractHead(UpdateContractHeadRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveTransferSentResponse SaveTransferSent(SaveTransferSentRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveTransferSentItemResponse SaveTransferSentItem(SaveTransferSentItemRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveTransferReceivedResponse SaveTransferReceived(SaveTransferReceivedRequest request)
        {
            throw new NotImplementedException();
        }

        public GetSentTransfersForReceivedResponse GetSentTransfersForReceived(GetSentTransfersForReceivedRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTransferSentResponse GetTransferSent(GetTransferSentRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTransferPackingListResponse GetTransferPackingList(GetTransferPackingListRequest request)
        {
            throw new NotImplementedException();
        }

        public GetPacksByInventoryItemResponse GetPacksByInventoryItem(GetPacksByInventoryItemRequest request)
        {
            throw new NotImplementedException();
        }

        public VoidTransferSentResponse VoidTransferSent(VoidTransferSentRequest request)
        {
            throw new NotImplementedException();
        }

        public GetExistingTransferReceivablesResponse GetExistingTransferReceivables(GetExistingTransferReceivablesRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckTransfersResponse CheckTransfers(CheckTransfersRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveTransferSentHeadResponse SaveTransferSentHead(SaveTransferSentHeadRequest request)
        {
            throw new NotImplementedException();
        }

        public GetContractFromShipmentResponse GetContractFromShipment(GetContractFromShipmentRequest request)
        {
            throw new NotImplementedException();
        }

        public GetContractForShipmentInfoResponse GetContractForShipmentInfo(GetContractForShipmentInfoRequest request)
        {
            throw new NotImplementedException();
        }

        public GetShipmentsByBookingResponse GetShipmentsByBooking(GetShipmentsByBookingRequest request)
        {
            throw new NotImplementedException();
        }

        public SetPackListStatusResponse SetPackListStatus(SetPackListStatusRequest request)
        {
            throw new NotImplementedException();
        }

        public GetShipmentsByContainerResponse GetShipmentsByContainer(GetShipmentsByContainerRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateShipmentContainerResponse UpdateShipmentContainer(UpdateShipmentContainerRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateShipmentPictureReviewResponse UpdateShipmentPictureReview(UpdateShipmentPictureReviewRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateShipmentFetchStatusResponse UpdateShipmentFetchStatus(UpdateShipmentFetchStatusRequest request)
        {
            throw new NotImplementedException();
        }

        public CreateInvoiceFromShipmentsResponse CreateInvoiceFromShipments(CreateInvoiceFromShipmentsRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckPackListInvoiceStatusResponse CheckPackListInvoiceStatus(CheckPackListInvoiceStatusRequest request)
        {
            throw new NotImplementedException();
        }

        public SetContractAutoSendEmailResponse SetContractAutoSendEmail(SetContractAutoSendEmailRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateTransferPackListByItemResponse UpdateTransferPackListByItem(UpdateTransferPackListByItemRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.Information.RemoveTransferPackListItemsByTransferSentItemIdResponse RemoveTransferPackListItemsByTransferSentItemId(FenlaRa.Service.Contracts.BackOffice.Information.RemoveTransferPackListItemsByTransferSentItemIdRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.Information.GetTransferSentItemsResponse GetTransferSentItems(FenlaRa.Service.Contracts.BackOffice.Information.GetTransferSentItemsRequest request)
        {
            throw new NotImplementedException();
        }

        public FenlaRa.Service.Contracts.BackOffice.Information.RejectTransferSentItemResponse RejectTransferSentItem(FenlaRa.Service.Contracts.BackOffice.Information.RejectTransferSentItemRequest request)
        {
            throw new NotImplementedException();
        }

        public ChangeShipmentContractResponse ChangeShipmentContract(ChangeShipmentContractRequest request)
        {
            throw new NotImplementedException();
        }

        public ChangeShipmentItemsContractItemsResponse ChangeShipmentItemsContractItems(ChangeShipmentItemsContractItemsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetCommodityForLooseShipmentResponse GetCommodityForLooseShipment(GetCommodityForLooseShipmentRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveContractItemResponse SaveContractItem(SaveContractItemRequest request)
        {
            throw new NotImplementedException();
        }

        public GetContractItemShippedAmountsResponse GetContractItemShippedAmounts(GetContractItemShippedAmountsRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketsAssignableToShipmentResponse GetTicketsAssignableToShipment(GetTicketsAssignableToShipmentRequest request)
        {
            throw new NotImplementedException();
        }

        public AddShipmentHeadTicketHeadXLinkResponse AddShipmentHeadTicketHeadXLink(AddShipmentHeadTicketHeadXLinkRequest request)
        {
            throw new NotImplementedException();
        }

        public DeleteShipmentHeadTicketHeadXLinkResponse DeleteShipmentHeadTicketHeadXLink(DeleteShipmentHeadTicketHeadXLinkRequest request)
        {
            throw new NotImplementedException();
        }

        public GetTicketsAssociatedWithShipmentResponse GetTicketsAssociatedWithShipment(GetTicketsAssociatedWithShipmentRequest request)
        {
            throw new NotImplementedException();
        }

        public UpdateShipmentHeadFreightCostResponse UpdateShipmentHeadFreightCost(UpdateShipmentHeadFreightCostRequest request)
        {
            throw new NotImplementedException();
        }

        public GetContractItemResponse GetContractItem(GetContractItemRequest request)
        {
            throw new NotImplementedException();
        }

        public CheckPackListOnShipmentResponse CheckPackListOnShipment(CheckPackListOnShipmentRequest request)
        {
            throw new NotImplementedException();
        }

        public GetMobileContractsResponse GetMobileContracts(GetMobileContractsRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveMobilePackListResponse SaveMobilePackList(SaveMobilePackListRequest request)
        {
            throw new NotImplementedException();
        }

        public SaveMobilePacksByTagResponse SaveMobilePacksByTag(SaveMobilePacksByTagRequest request)
        {
            throw new NotImplementedException();
        }

        public GetHeldShipmentCountResponse GetHeldShipmentCount(GetHeldShipmentCountRequest request)
        {
            throw new NotImplementedException();
        }

        public GetInventoryForShippingMenuResponse GetInventoryForShippingMenu(GetInventoryForShippingMenuRequest request)
        {
            throw new NotImplementedException();
        }

        public AddPackToContractItemResponse AddPackToContractItem(AddPackToContractItemRequest request)
        {
            throw new NotImplementedException();
        }

        public AddPackToContractItemResponse AddPackAsAdditionalContractItem(AddPackToContractItemRequest request)
        {
            throw new NotImplementedException();
        }

        public AddPackToPackingListResponse AddPackToPackingList(AddPackToPackingListRequest request)
        {
            throw new NotImplementedException();
        }

        public VoidContractItemResponse VoidContractItem(VoidContractItemRequest request)
        {
            throw new NotImplementedException();
        }

        public RemovePackFromPackListResponse RemovePackFromPackList(RemovePackFromPackListRequest request)
        {
            throw new NotImplementedException();
        }

        public AddEmtpyPackListToShipmentResponse AddEmptyPackListToShipment(AddEmtpyPackListToShipmentRequest request)
        {
            throw new NotImplementedException();
        }
        #region Shipping helpers (area 8)
        /// <summary>
        /// Copies the like-named scalar properties (numbers, text, dates, Guids, enums as their int values) from one
        /// object to another; navigation properties and lists are left alone.
        /// </summary>
        private static void ShippingCopy(object source, object destination, params string[] excluded)
        {
            if (source == null || destination == null) return;
            var targets = destination.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0 && ShippingIsScalar(p.PropertyType))
                .GroupBy(p => p.Name).ToDictionary(g => g.Key, g => g.First());
            foreach (var property in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0 || !ShippingIsScalar(property.PropertyType) || excluded.Contains(property.Name)) continue;
                PropertyInfo target;
                if (!targets.TryGetValue(property.Name, out target)) continue;
                var value = property.GetValue(source, null);
                var targetType = Nullable.GetUnderlyingType(target.PropertyType) ?? target.PropertyType;
                if (value == null)
                {
                    if (!target.PropertyType.IsValueType || Nullable.GetUnderlyingType(target.PropertyType) != null) target.SetValue(destination, null, null);
                }
                else if (targetType.IsInstanceOfType(value)) target.SetValue(destination, value, null);
                else if (targetType.IsEnum && value is int) target.SetValue(destination, Enum.ToObject(targetType, value), null);
                else if (targetType == typeof(int) && value is Enum) target.SetValue(destination, Convert.ToInt32(value), null);
            }
        }

        private static bool ShippingIsScalar(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(Guid) || type == typeof(DateTime);
        }

        /// <summary>
        /// The next document number of a kind for a yard from UniqueNumbers (a row is made on first use), never at or
        /// below the highest number already given.
        /// </summary>
        private static long ShippingNextNumber(FenlaRaEntities context, Guid? yardId, NextNumberType numberType, long highestUsed)
        {
            var type = (int)numberType;
            var row = context.UniqueNumbers.FirstOrDefault(u => u.NumberType == type && u.YardId == yardId);
            if (row == null)
            {
                row = new UniqueNumber { Id = Guid.NewGuid(), YardId = yardId, NumberType = type, Type = numberType.ToString(), NextNumber = 1 };
                context.UniqueNumbers.Add(row);
            }
            var number = Math.Max(row.NextNumber, highestUsed + 1);
            row.NextNumber = number + 1;
            return number;
        }

        private static string ShippingCustomerName(Customer customer)
        {
            if (customer == null) return string.Empty;
            return string.IsNullOrEmpty(customer.Company) ? ((customer.FirstName ?? string.Empty) + " " + (customer.LastName ?? string.Empty)).Trim() : customer.Company;
        }

        private static Dictionary<Guid, Customer> ShippingCustomers(FenlaRaEntities context, IEnumerable<Guid> ids)
        {
            var list = ids.Distinct().ToList();
            return context.Customers.Where(c => list.Contains(c.Id)).ToList().ToDictionary(c => c.Id);
        }

        private static BasicCustomerInformation ShippingBasicCustomer(FenlaRaEntities context, Guid id)
        {
            var information = new BasicCustomerInformation();
            var customer = context.Customers.FirstOrDefault(c => c.Id == id);
            if (customer != null) ShippingCopy(customer, information);
            return information;
        }

        private static void ShippingSaveVoidReason(FenlaRaEntities context, VoidReasonInformation reason, Guid referenceId, VoidType voidType)
        {
            if (reason == null) return;
            context.VoidReasons.Add(new VoidReason
            {
                Id = Guid.NewGuid(),
                ReferenceId = referenceId,
                UserListValueId = reason.UserListValueId,
                Description = reason.Description,
                VoidType = (int)voidType,
                EntryDate = DateTime.Now,
                AssociatedVoidReasonId = reason.AssociatedVoidReasonId
            });
        }

        private static ContractItemInformation ShippingContractItemInfo(ContractItem item, Inventory inventory)
        {
            var information = new ContractItemInformation();
            ShippingCopy(item, information);
            information.InventoryCode = inventory == null ? string.Empty : inventory.Code;
            return information;
        }

        private static ContractHeadInformation ShippingContractInfo(FenlaRaEntities context, ContractHead contract, bool headerOnly)
        {
            var information = new ContractHeadInformation();
            ShippingCopy(contract, information);
            information.BillTo = ShippingBasicCustomer(context, contract.BillToId);
            information.ShipTo = ShippingBasicCustomer(context, contract.ShipToId);
            var billTo = context.Customers.FirstOrDefault(c => c.Id == contract.BillToId);
            information.BillToIsRelatedCompany = billTo != null && billTo.IsRelated;
            if (contract.BillOfLadingNameUdlvId != null)
            {
                var name = context.UserDefinedListValues.FirstOrDefault(u => u.Id == contract.BillOfLadingNameUdlvId);
                if (name != null) information.BillOfLadingName = name.CodeValue;
            }
            information.ContractItems = new List<ContractItemInformation>();
            information.ContractNotes = new List<ContractNotesInformation>();
            information.FreightRates = new List<FreightRateExpandedInformation>();
            if (headerOnly) return information;
            var items = context.ContractItems.Where(i => i.ContractHeadId == contract.Id).OrderBy(i => i.Sequence).ToList();
            var inventoryIds = items.Select(i => i.InventoryId).Distinct().ToList();
            var inventories = context.Inventories.Where(i => inventoryIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            foreach (var item in items)
            {
                Inventory inventory;
                inventories.TryGetValue(item.InventoryId, out inventory);
                information.ContractItems.Add(ShippingContractItemInfo(item, inventory));
            }
            foreach (var note in context.ContractNotes.Where(n => n.ContractHeadId == contract.Id).ToList())
            {
                var noteInformation = new ContractNotesInformation();
                ShippingCopy(note, noteInformation);
                information.ContractNotes.Add(noteInformation);
            }
            information.FreightRates.AddRange(ShippingFreightRatesExpanded(context, context.FreightRates.Where(f => f.ContractHeadId == contract.Id).ToList()));
            return information;
        }

        private static List<FreightRateExpandedInformation> ShippingFreightRatesExpanded(FenlaRaEntities context, List<FreightRate> rates)
        {
            var carriers = ShippingCustomers(context, rates.Select(r => r.CarrierId));
            return rates.OrderBy(r => r.Sequence).Select(r =>
            {
                var information = new FreightRateExpandedInformation();
                ShippingCopy(r, information);
                Customer carrier;
                if (carriers.TryGetValue(r.CarrierId, out carrier)) information.CarrierNumber = carrier.CustomerNumber;
                return information;
            }).ToList();
        }

        private static List<ContractListInformation> ShippingContractList(FenlaRaEntities context, IQueryable<ContractHead> query)
        {
            var contracts = query.OrderByDescending(c => c.ContractNumber).ToList();
            var ids = contracts.Select(c => c.Id).ToList();
            var customers = ShippingCustomers(context, contracts.Select(c => c.BillToId).Concat(contracts.Select(c => c.ShipToId)));
            var voided = (int)ShipmentStatus.Void;
            var shipments = context.ShipmentHeads.Where(s => ids.Contains(s.ContractHeadId) && s.ShipmentStatus != voided).ToList();
            var items = context.ContractItems.Where(i => ids.Contains(i.ContractHeadId)).ToList();
            return contracts.Select(c =>
            {
                Customer billTo, shipTo;
                customers.TryGetValue(c.BillToId, out billTo);
                customers.TryGetValue(c.ShipToId, out shipTo);
                var contractShipments = shipments.Where(s => s.ContractHeadId == c.Id).ToList();
                return new ContractListInformation
                {
                    Id = c.Id,
                    ContractNumber = c.ContractNumber,
                    ContractDescription = c.ContractDescription,
                    ShipToOrderNumber = c.ShipToOrderNumber,
                    BillToId = c.BillToId,
                    ShipToId = c.ShipToId,
                    BillToCompany = ShippingCustomerName(billTo),
                    ShipToCompany = ShippingCustomerName(shipTo),
                    ShipToCustomerNumber = shipTo == null ? string.Empty : shipTo.CustomerNumber,
                    UnitOfMeasure = c.UnitOfMeasure,
                    TotalOrderWeight = c.TotalOrderWeight,
                    TotalShipmentWeight = contractShipments.Sum(s => s.NetWeight),
                    ContractStatus = c.ContractStatus,
                    ShipmentsCount = contractShipments.Count,
                    Materials = items.Where(i => i.ContractHeadId == c.Id).OrderBy(i => i.Sequence).Select(i => i.Description).ToList(),
                    DateCreated = c.DateCreated
                };
            }).ToList();
        }

        private static ShipmentHeadInformation ShippingShipmentInfo(FenlaRaEntities context, ShipmentHead shipment)
        {
            var information = new ShipmentHeadInformation();
            ShippingCopy(shipment, information);
            information.ShipmentItems = new List<ShipmentItemInformation>();
            var items = context.ShipmentItems.Where(i => i.ShipmentHeadId == shipment.Id).ToList();
            var contractItemIds = items.Select(i => i.ContractItemId).ToList();
            var contractItems = context.ContractItems.Where(c => contractItemIds.Contains(c.Id)).ToList().ToDictionary(c => c.Id);
            var inventoryIds = contractItems.Values.Select(c => c.InventoryId).Distinct().ToList();
            var inventories = context.Inventories.Where(i => inventoryIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            foreach (var item in items)
            {
                var itemInformation = new ShipmentItemInformation();
                ShippingCopy(item, itemInformation);
                ContractItem contractItem;
                if (contractItems.TryGetValue(item.ContractItemId, out contractItem))
                {
                    Inventory inventory;
                    inventories.TryGetValue(contractItem.InventoryId, out inventory);
                    itemInformation.ContractItemInformation = ShippingContractItemInfo(contractItem, inventory);
                    itemInformation.Material = inventory == null ? contractItem.Description : inventory.PrintDescription;
                    itemInformation.InventoryCost = inventory == null ? 0 : inventory.AverageCost;
                }
                information.ShipmentItems.Add(itemInformation);
            }
            information.Material = string.Join(", ", information.ShipmentItems.Select(i => i.Material).Where(m => !string.IsNullOrEmpty(m)).Distinct());
            if (shipment.InvoiceHeadId != null)
            {
                var invoice = context.InvoiceHeads.FirstOrDefault(i => i.Id == shipment.InvoiceHeadId);
                if (invoice != null)
                {
                    information.InvoiceNumber = invoice.InvoiceNumber;
                    information.InvoiceAmount = invoice.AmountDue;
                    information.InvoiceDate = invoice.InvoiceDate;
                    information.InternalInvoiceNumber = invoice.InternalInvoiceNumber;
                }
            }
            if (shipment.PackListHeadId != null)
            {
                var packList = context.PackListHeads.FirstOrDefault(p => p.Id == shipment.PackListHeadId);
                if (packList != null)
                {
                    information.PackListNumber = packList.PackListNumber;
                    information.PackListDate = packList.DateCreated;
                }
            }
            var contract = context.ContractHeads.FirstOrDefault(c => c.Id == shipment.ContractHeadId);
            if (contract != null) information.ContractDescription = contract.ContractDescription;
            information.CustomerName = ShippingCustomerName(context.Customers.FirstOrDefault(c => c.Id == shipment.ShipToId));
            if (shipment.ContainerId != null)
            {
                var container = context.Containers.FirstOrDefault(c => c.Id == shipment.ContainerId);
                if (container != null) information.ContainerStatus = (ContainerStatus)container.ContainerStatus;
            }
            return information;
        }

        private static List<ShipmentListInformation> ShippingShipmentList(FenlaRaEntities context, IQueryable<ShipmentHead> query)
        {
            var shipments = query.OrderByDescending(s => s.ShipmentNumber).ToList();
            var ids = shipments.Select(s => s.Id).ToList();
            var items = context.ShipmentItems.Where(i => ids.Contains(i.ShipmentHeadId)).ToList();
            var packListIds = shipments.Where(s => s.PackListHeadId != null).Select(s => s.PackListHeadId.Value).ToList();
            var packLists = context.PackListHeads.Where(p => packListIds.Contains(p.Id)).ToList().ToDictionary(p => p.Id);
            var invoiceIds = shipments.Where(s => s.InvoiceHeadId != null).Select(s => s.InvoiceHeadId.Value).ToList();
            var invoices = context.InvoiceHeads.Where(i => invoiceIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            var contractIds = shipments.Select(s => s.ContractHeadId).Distinct().ToList();
            var contracts = context.ContractHeads.Where(c => contractIds.Contains(c.Id)).ToList().ToDictionary(c => c.Id);
            var customers = ShippingCustomers(context, shipments.Select(s => s.ShipToId));
            return shipments.Select(s =>
            {
                PackListHead packList = null;
                InvoiceHead invoice = null;
                ContractHead contract;
                Customer shipTo;
                if (s.PackListHeadId != null) packLists.TryGetValue(s.PackListHeadId.Value, out packList);
                if (s.InvoiceHeadId != null) invoices.TryGetValue(s.InvoiceHeadId.Value, out invoice);
                contracts.TryGetValue(s.ContractHeadId, out contract);
                customers.TryGetValue(s.ShipToId, out shipTo);
                var shipmentItems = items.Where(i => i.ShipmentHeadId == s.Id).ToList();
                return new ShipmentListInformation
                {
                    Id = s.Id,
                    ContractId = s.ContractHeadId,
                    ShipmentNumber = s.ShipmentNumber,
                    DateShipped = s.DateShipped,
                    PackListNumber = packList == null ? (long?)null : packList.PackListNumber,
                    ShipmentNetWeight = s.NetWeight,
                    ShipmentGrossWeight = s.GrossWeight,
                    ShipmentTareWeight = s.TareWeight,
                    TotalExtendedAmount = shipmentItems.Sum(i => i.ExtendedAmount),
                    MillNetWeight = s.MillNetWeight,
                    InvoiceNumber = invoice == null ? (long?)null : invoice.InvoiceNumber,
                    InvoiceHeadId = s.InvoiceHeadId,
                    ShipmentStatus = s.ShipmentStatus,
                    Materials = shipmentItems.Select(i => i.Description).ToList(),
                    ShipTo = ShippingCustomerName(shipTo),
                    CustomerName = ShippingCustomerName(shipTo),
                    CustomerNumber = shipTo == null ? string.Empty : shipTo.CustomerNumber,
                    DateCreated = s.DateCreated,
                    ContainerNumber = s.ContainerNumber,
                    UnitOfMeasure = s.UnitOfMeasure,
                    JpeggerPicturesSent = s.JpeggerPicturesSent,
                    JpeggerFetchSent = s.JpeggerFetchSent,
                    SealNumber = s.SealNumber,
                    BookingNumber = s.BookingNumber,
                    BookingId = s.BookingId,
                    ContractNumber = contract == null ? 0 : contract.ContractNumber,
                    ContractDescription = contract == null ? string.Empty : contract.ContractDescription,
                    InternalShipmentNumber = s.InternalShipmentNumber
                };
            }).ToList();
        }

        private static List<ShipmentExtendedListInformation> ShippingShipmentExtendedList(FenlaRaEntities context, List<ShipmentHead> shipments)
        {
            var ids = shipments.Select(s => s.Id).ToList();
            var items = context.ShipmentItems.Where(i => ids.Contains(i.ShipmentHeadId)).ToList();
            var packListIds = shipments.Where(s => s.PackListHeadId != null).Select(s => s.PackListHeadId.Value).ToList();
            var packLists = context.PackListHeads.Where(p => packListIds.Contains(p.Id)).ToList().ToDictionary(p => p.Id);
            var invoiceIds = shipments.Where(s => s.InvoiceHeadId != null).Select(s => s.InvoiceHeadId.Value).ToList();
            var invoices = context.InvoiceHeads.Where(i => invoiceIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            var contractIds = shipments.Select(s => s.ContractHeadId).Distinct().ToList();
            var contracts = context.ContractHeads.Where(c => contractIds.Contains(c.Id)).ToList().ToDictionary(c => c.Id);
            var customers = ShippingCustomers(context, shipments.Select(s => s.ShipToId).Concat(shipments.Select(s => s.BillToId)).Concat(shipments.Where(s => s.CarrierId != null).Select(s => s.CarrierId.Value)));
            return shipments.Select(s =>
            {
                PackListHead packList = null;
                InvoiceHead invoice = null;
                ContractHead contract;
                Customer shipTo, billTo, carrier = null;
                if (s.PackListHeadId != null) packLists.TryGetValue(s.PackListHeadId.Value, out packList);
                if (s.InvoiceHeadId != null) invoices.TryGetValue(s.InvoiceHeadId.Value, out invoice);
                if (s.CarrierId != null) customers.TryGetValue(s.CarrierId.Value, out carrier);
                contracts.TryGetValue(s.ContractHeadId, out contract);
                customers.TryGetValue(s.ShipToId, out shipTo);
                customers.TryGetValue(s.BillToId, out billTo);
                return new ShipmentExtendedListInformation
                {
                    Id = s.Id,
                    YardId = s.YardId,
                    ShipmentNumber = s.ShipmentNumber,
                    DateShipped = s.DateShipped,
                    PackListNumber = packList == null ? (long?)null : packList.PackListNumber,
                    ShipmentNetWeight = s.NetWeight,
                    TotalExtendedAmount = items.Where(i => i.ShipmentHeadId == s.Id).Sum(i => i.ExtendedAmount),
                    MillNetWeight = s.MillNetWeight,
                    InvoiceNumber = invoice == null ? (long?)null : invoice.InvoiceNumber,
                    ShipmentStatus = s.ShipmentStatus,
                    BillToCompanyId = s.BillToId,
                    BillToCompany = ShippingCustomerName(billTo),
                    CarrierCompanyId = s.CarrierId,
                    CarrierCompany = ShippingCustomerName(carrier),
                    ShipToCompanyId = s.ShipToId,
                    ShipToCompany = ShippingCustomerName(shipTo),
                    BillToOrder = contract == null ? string.Empty : contract.BillToOrderNumber,
                    BillOfLading = s.OrderNumber,
                    TruckNumber = s.DeliveryVehicleIdNumber,
                    ShipToOrder = s.ShipToOrderNumber,
                    ContractName = contract == null ? string.Empty : contract.ContractDescription,
                    ContractDescription = contract == null ? string.Empty : contract.ContractDescription,
                    CarrierOrder = s.OrderNumber,
                    Driver = s.DriverName,
                    ContractNumber = contract == null ? 0 : contract.ContractNumber,
                    ContractId = s.ContractHeadId,
                    DateInFilter = s.DateShipped ?? s.DateCreated,
                    InternalShipmentNumber = s.InternalShipmentNumber,
                    BookingNumber = s.BookingNumber,
                    DateCreated = s.DateCreated,
                    ContainerNumber = s.ContainerNumber
                };
            }).ToList();
        }

        private static PackListPackInformation ShippingPackListPack(Pack pack, Inventory inventory)
        {
            var information = new PackListPackInformation();
            ShippingCopy(pack, information);
            information.ConvertedGross = pack.GrossWeight;
            information.ConvertedTare = pack.TareWeight;
            information.ConvertedNet = pack.NetWeight;
            information.ConvertedUnitOfMeasure = pack.UnitOfMeasure;
            if (inventory != null && string.IsNullOrEmpty(information.PrintDescription)) information.PrintDescription = inventory.PrintDescription;
            return information;
        }

        private static PackListHeadInformation ShippingPackListInfo(FenlaRaEntities context, PackListHead packList)
        {
            var information = new PackListHeadInformation();
            ShippingCopy(packList, information);
            information.Items = new List<PackListItemInformation>();
            var items = context.PackListItems.Where(i => i.PackListHeadId == packList.Id).ToList();
            var packIds = items.Select(i => i.PackId).ToList();
            var packs = context.Packs.Where(p => packIds.Contains(p.Id)).ToList().ToDictionary(p => p.Id);
            var contractItemIds = items.Select(i => i.ContractItemId).ToList();
            var contractItems = context.ContractItems.Where(c => contractItemIds.Contains(c.Id)).ToList().ToDictionary(c => c.Id);
            var inventoryIds = packs.Values.Select(p => p.InventoryId).Distinct().ToList();
            var inventories = context.Inventories.Where(i => inventoryIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            foreach (var item in items)
            {
                var itemInformation = new PackListItemInformation();
                ShippingCopy(item, itemInformation);
                Pack pack;
                if (packs.TryGetValue(item.PackId, out pack))
                {
                    Inventory inventory;
                    inventories.TryGetValue(pack.InventoryId, out inventory);
                    itemInformation.InventoryId = pack.InventoryId;
                    itemInformation.InventoryDescription = inventory == null ? string.Empty : inventory.PrintDescription;
                    itemInformation.PackInfo = ShippingPackListPack(pack, inventory);
                    itemInformation.UnitOfMeasure = pack.UnitOfMeasure;
                    itemInformation.UnitOfMeasureId = pack.UnitOfMeasureId;
                    itemInformation.YardId = pack.YardId;
                }
                ContractItem contractItem;
                if (contractItems.TryGetValue(item.ContractItemId, out contractItem))
                {
                    itemInformation.Price = contractItem.Price;
                    itemInformation.PriceUom = contractItem.UnitOfMeasure;
                }
                information.Items.Add(itemInformation);
            }
            information.Units = information.Items.Count;
            var voided = (int)ShipmentStatus.Void;
            var shipment = context.ShipmentHeads.FirstOrDefault(s => s.PackListHeadId == packList.Id && s.ShipmentStatus != voided);
            if (shipment != null)
            {
                information.ShipmentHeadId = shipment.Id;
                information.ShipmentNumber = shipment.ShipmentNumber;
                information.DateShipped = shipment.DateShipped;
                information.InvoiceHeadId = shipment.InvoiceHeadId;
                if (shipment.InvoiceHeadId != null)
                {
                    var invoice = context.InvoiceHeads.FirstOrDefault(i => i.Id == shipment.InvoiceHeadId);
                    if (invoice != null)
                    {
                        information.InvoiceNumber = invoice.InvoiceNumber;
                        information.InvoiceDate = invoice.InvoiceDate;
                    }
                }
            }
            return information;
        }

        private static List<PackInformation> ShippingPackInfos(FenlaRaEntities context, List<Pack> packs)
        {
            var inventoryIds = packs.Select(p => p.InventoryId).Distinct().ToList();
            var inventories = context.Inventories.Where(i => inventoryIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            var typeIds = packs.Select(p => p.PackTypeUdlvId).Distinct().ToList();
            var types = context.UserDefinedListValues.Where(u => typeIds.Contains(u.Id)).ToList().ToDictionary(u => u.Id);
            var packIds = packs.Select(p => p.Id).ToList();
            var listNumbers = (from i in context.PackListItems
                               join h in context.PackListHeads on i.PackListHeadId equals h.Id
                               where packIds.Contains(i.PackId)
                               select new { i.PackId, h.PackListNumber }).ToList();
            return packs.Select(p =>
            {
                var information = new PackInformation();
                ShippingCopy(p, information);
                Inventory inventory;
                UserDefinedListValue type;
                if (inventories.TryGetValue(p.InventoryId, out inventory))
                {
                    information.InventoryCode = inventory.Code;
                    information.InventoryName = inventory.PrintDescription;
                }
                if (types.TryGetValue(p.PackTypeUdlvId, out type)) information.PackType = type.CodeValue;
                var listNumber = listNumbers.FirstOrDefault(l => l.PackId == p.Id);
                if (listNumber != null) information.PackListNumber = listNumber.PackListNumber;
                return information;
            }).ToList();
        }

        private static TransferSentHeadInformation ShippingTransferInfo(FenlaRaEntities context, TransferSentHead transfer)
        {
            var information = new TransferSentHeadInformation();
            ShippingCopy(transfer, information);
            information.Items = ShippingTransferItems(context, transfer.Id);
            var yard = context.Yards.FirstOrDefault(y => y.Id == transfer.YardId);
            if (yard != null) information.FromYardName = yard.YardName;
            if (transfer.CarrierId != null)
            {
                var carrier = context.Customers.FirstOrDefault(c => c.Id == transfer.CarrierId);
                if (carrier != null)
                {
                    information.CarrierName = ShippingCustomerName(carrier);
                    information.CarrierAddress1 = carrier.Address1;
                    information.CarrierAddress2 = carrier.Address2;
                    information.CarrierCity = carrier.City;
                    information.CarrierState = carrier.State;
                    information.CarrierZip = carrier.Zip;
                    information.CarrierCountry = carrier.Country;
                    information.CarrierCustomerNumber = carrier.CustomerNumber;
                }
            }
            return information;
        }

        private static List<TransferSentItemInformation> ShippingTransferItems(FenlaRaEntities context, Guid transferId)
        {
            var items = context.TransferSentItems.Where(i => i.TransferSentHeadId == transferId).OrderBy(i => i.DateCreated).ToList();
            var inventoryIds = items.Select(i => i.InventoryId).Distinct().ToList();
            var inventories = context.Inventories.Where(i => inventoryIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            var itemIds = items.Select(i => i.Id).ToList();
            var received = context.TransferReceivedItems.Where(r => itemIds.Contains(r.TransferSentItemId)).Select(r => r.TransferSentItemId).ToList();
            return items.Select(i =>
            {
                var information = new TransferSentItemInformation();
                ShippingCopy(i, information);
                Inventory inventory;
                if (inventories.TryGetValue(i.InventoryId, out inventory))
                {
                    information.InventoryCode = inventory.Code;
                    information.ParentId = inventory.ParentId;
                    information.PackTypeUdlvId = inventory.PackTypeUdlvId;
                }
                information.HasAssociatedReceivedItem = received.Contains(i.Id);
                return information;
            }).ToList();
        }

        private static TransferPackListHeadInformation ShippingTransferPackListInfo(FenlaRaEntities context, TransferPackListHead packList, TransferPackListHeadInformation information)
        {
            ShippingCopy(packList, information);
            information.Items = new List<TransferPackListItemInformation>();
            var items = context.TransferPackListItems.Where(i => i.TransferPackListHeadId == packList.Id).ToList();
            var packIds = items.Select(i => i.PackId).ToList();
            var packs = context.Packs.Where(p => packIds.Contains(p.Id)).ToList().ToDictionary(p => p.Id);
            var inventoryIds = packs.Values.Select(p => p.InventoryId).Distinct().ToList();
            var inventories = context.Inventories.Where(i => inventoryIds.Contains(i.Id)).ToList().ToDictionary(i => i.Id);
            foreach (var item in items)
            {
                var itemInformation = new TransferPackListItemInformation();
                ShippingCopy(item, itemInformation);
                Pack pack;
                if (packs.TryGetValue(item.PackId, out pack))
                {
                    Inventory inventory;
                    inventories.TryGetValue(pack.InventoryId, out inventory);
                    itemInformation.InventoryId = pack.InventoryId;
                    itemInformation.InventoryDescription = inventory == null ? string.Empty : inventory.PrintDescription;
                    itemInformation.PackInfo = ShippingPackListPack(pack, inventory);
                    itemInformation.UnitOfMeasure = pack.UnitOfMeasure;
                    itemInformation.UnitOfMeasureId = pack.UnitOfMeasureId;
                }
                information.Items.Add(itemInformation);
            }
            return information;
        }
        #endregion
        #endregion
    }
}
