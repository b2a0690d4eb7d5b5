/*
 * Exercises the back-office shipping calls end to end. Each test opens a TestDatabase in a using
 * block, seeds rows with BackOffice.Add, then drives IBackOfficeService through BackOffice.Call
 * and asserts on the responses. The static helpers build the shared starting data and the
 * contract, item, pack and shipment objects that the tests send. NewShipment pairs its weights
 * with a contract's items by position, so the contract has to be built first. The asserted
 * numbers, such as contract, shipment and pack list 1, expect numbering to start at 1 within each
 * test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Mobile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using Xunit;

namespace FenlaRa.Tests
{
    /// <summary>
    /// Shipping: contracts, bookings, containers, shipments, pack lists, invoices, transfers, freight rates and
    /// the shipping record locks, through IBackOfficeService as the client calls it.
    /// </summary>
    public class ShippingTests
    {
        /// <summary>
        /// These ids are created once when the type loads, so every test in the class reuses the
        /// same yard, customer and inventory ids. Each test seeds them again through AddBasics into
        /// its own TestDatabase.
        /// </summary>
        private static readonly Guid YardA = Guid.NewGuid(), YardB = Guid.NewGuid(), Steel = Guid.NewGuid(), Copper = Guid.NewGuid(), Mill = Guid.NewGuid(), Broker = Guid.NewGuid();

        /// <summary>
        /// Seeds two yards, two customers and two inventory items, both of the items at yard A.
        /// Yard A's prefix carries a trailing space while yard B's prefix does not.
        /// </summary>
        private static void AddBasics()
        {
            BackOffice.Add(new Yard { Id = YardA, YardName = "North", CustomerNumberPrefix = "N " },
                new Yard { Id = YardB, YardName = "South", CustomerNumberPrefix = "S" },
                new Customer { Id = Mill, Company = "Acme Mill", CustomerNumber = "C1" },
                new Customer { Id = Broker, Company = "Ore Brokers", CustomerNumber = "C2" },
                new Inventory { Id = Steel, YardId = YardA, Code = "HMS", PrintDescription = "Heavy melt" },
                new Inventory { Id = Copper, YardId = YardA, Code = "CU", PrintDescription = "Copper" });
        }

        /// <summary>
        /// Builds a pack at yard A in pounds, with Closed status unless another one is given. The
        /// caller still has to add it with BackOffice.Add, since nothing here stores it. Later
        /// asserts compare packs by tag, for example pack 901 showing up as available again after
        /// its spot contract is voided.
        /// </summary>
        private static Pack NewPack(long tag, Guid inventoryId, decimal net, PackStatus status = PackStatus.Closed) =>
            new Pack { Id = Guid.NewGuid(), TagNumber = tag, InventoryId = inventoryId, YardId = YardA, NetWeight = net, PackStatus = (int)status, UnitOfMeasure = "LB", DateCreated = DateTime.Now };

        /// <summary>
        /// Returns an active contract at yard A that bills and ships to the Mill customer and holds
        /// the given items in order. The asserted inventory codes, HMS then CU, follow that order.
        /// Nothing is saved here.
        /// </summary>
        private static ContractHeadInformation NewContract(params ContractItemInformation[] items)
        {
            var contract = new ContractHeadInformation { BillToId = Mill, ShipToId = Mill, YardId = YardA, ContractStatus = (int)ContractStatus.Active, ContractDescription = "Q1 steel", UnitOfMeasure = "LB" };
            contract.ContractItems.AddRange(items);
            return contract;
        }

        /// <summary>
        /// Each item orders 40000 lb and is in effect. The shipping menu test subtracts a 10000 lb
        /// shipment from this to get 30000 committed. The description is chosen by comparing
        /// against Steel, so any other inventory id gets the copper description.
        /// </summary>
        private static ContractItemInformation NewItem(Guid inventoryId, decimal price) =>
            new ContractItemInformation { InventoryId = inventoryId, Price = price, OrderWeight = 40000, UnitOfMeasure = "LB", Description = inventoryId == Steel ? "Heavy melt" : "Copper", ContractItemStatus = (int)ContractItemStatus.InEffect };

        /// <summary>
        /// Builds a held shipment against the contract, with one shipment item per weight. Weight i
        /// is matched with contract item i, so passing more weights than the contract has items
        /// indexes past its item list. Gross is fixed at 50000 and tare is set so that gross minus
        /// tare equals the sum of the weights. For example, weights 20000 and 1000 give a tare of
        /// 29000 and a net of 21000, which the first test asserts as the shipment's NetWeight.
        /// </summary>
        private static ShipmentHeadInformation NewShipment(ContractHeadInformation contract, params decimal[] netWeights)
        {
            var shipment = new ShipmentHeadInformation { ContractHeadId = contract.Id, BillToId = Mill, ShipToId = Mill, YardId = YardA, ShipmentStatus = (int)ShipmentStatus.Held, GrossWeight = 50000, TareWeight = 50000 - netWeights.Sum(), UnitOfMeasure = "LB" };
            for (var i = 0; i < netWeights.Length; i++)
            {
                var item = contract.ContractItems[i];
                // Mill net weight is always 100 below the scale net, so a mill-weight invoice
                // differs from a scale-weight one: 20000 lb becomes 19900, which is 1990 at 0.10.
                // Each item copies its price and description from the contract item it is paired
                // with.
                shipment.ShipmentItems.Add(new ShipmentItemInformation { ContractItemId = item.Id, Price = item.Price, TotalGrossWeight = netWeights[i], TotalNetWeight = netWeights[i], MillNetWeight = netWeights[i] - 100, RecoveryPercentage = 100, Description = item.Description, UnitOfMeasure = "LB" });
            }
            return shipment;
        }

        [Fact]
        public void ContractWithTwoItemsIsShippedAndInvoiced()
        {
            // All seeding and every call happen inside this using block, which disposes the
            // TestDatabase when the test ends.
            using (new TestDatabase())
            {
                AddBasics();
                var contract = NewContract(NewItem(Steel, 0.10m), NewItem(Copper, 2.50m));
                // The contract is saved first because the shipment's items carry the contract's
                // item ids.
                Assert.True(BackOffice.Call(s => s.SaveContract(new SaveContractRequest { Contract = contract })).Success);
                var shipment = NewShipment(contract, 20000, 1000);
                Assert.True(BackOffice.Call(s => s.SaveShipment(new SaveShipmentRequest { Shipment = shipment })).Success);

                // No tax row is seeded for this id. The test relies only on the 5 percent rate,
                // which adds 225 to the 4500 merchandise amount.
                var tax = new InvoiceTaxInformation { SalesTaxId = Guid.NewGuid(), TaxPercent = 5 };
                var invoiced = BackOffice.Call(s => s.CreateInvoiceFromShipments(new CreateInvoiceFromShipmentsRequest { ShipmentIdList = new List<Guid> { shipment.Id }, TaxInformationList = new List<InvoiceTaxInformation> { tax }, InvoiceDate = DateTime.Today }));
                Assert.True(invoiced.Success, invoiced.FailureInformation);

                // GetContract returns the contract together with its invoices and shipments, which
                // the asserts that follow read. The contract number of 1 is the first number
                // assigned in this test.
                var loaded = BackOffice.Call(s => s.GetContract(new GetContractRequest { Id = contract.Id }));
                Assert.Equal(1, loaded.Contract.ContractNumber);
                Assert.Equal(new[] { "HMS", "CU" }, loaded.Contract.ContractItems.Select(i => i.InventoryCode));
                var invoice = loaded.Invoices.Single();
                Assert.Equal(4500m, invoice.MerchandiseAmount);             // 20000 x 0.10 + 1000 x 2.50
                Assert.Equal(4725m, invoice.AmountDue);                     // plus 5 % tax
                Assert.Equal("N1", invoice.InternalInvoiceNumber);                 // the yard's prefix, trimmed
                // The shipment was saved as Held and is expected to be Billed after invoicing.
                Assert.Equal((int)ShipmentStatus.Billed, loaded.Shipments.Single().ShipmentStatus);
                Assert.Equal(21000m, loaded.Shipments.Single().NetWeight);
                Assert.Equal("N1", loaded.Shipments.Single().InternalShipmentNumber);

                // The repeat call passes no tax list and no date and is still refused by the
                // already-invoiced check. The message names shipment number 1 rather than its id.
                var again = BackOffice.Call(s => s.CreateInvoiceFromShipments(new CreateInvoiceFromShipmentsRequest { ShipmentIdList = new List<Guid> { shipment.Id } }));
                Assert.False(again.Success);
                Assert.Equal("Shipment 1 has been invoiced already", again.FailureInformation);
            }
        }

        [Fact]
        public void ShipmentListAnswersOnlyThePageAskedFor()
        {
            using (new TestDatabase())
            {
                AddBasics();
                var contract = NewContract(NewItem(Steel, 0.10m));
                BackOffice.Call(s => s.SaveContract(new SaveContractRequest { Contract = contract }));
                // Saves three shipments of 1000 lb each on the same contract, numbered 1 to 3.
                for (var i = 0; i < 3; i++) BackOffice.Call(s => s.SaveShipment(new SaveShipmentRequest { Shipment = NewShipment(contract, 1000) }));
                // Page 2 at two rows per page holds a single row, and it is expected to be
                // shipment 1, so the list runs from the highest number down. Three rows over pages
                // of two gives two pages in total.
                var second = BackOffice.Call(s => s.GetShipmentExtendedList(new GetShipmentExtendedListRequest { Page = 2, Take = 2 }));
                Assert.Equal(new long[] { 1 }, second.CustomShipmentInfo.Select(s => s.ShipmentNumber));
                Assert.Equal(2, second.TotalPages);
            }
        }

        [Fact]
        public void InvoiceOnMillWeightsPreviewsAndVoidingReleasesItsShipments()
        {
            using (new TestDatabase())
            {
                AddBasics();
                var contract = NewContract(NewItem(Steel, 0.10m));
                BackOffice.Call(s => s.SaveContract(new SaveContractRequest { Contract = contract }));
                var shipment = NewShipment(contract, 20000);
                BackOffice.Call(s => s.SaveShipment(new SaveShipmentRequest { Shipment = shipment }));
                var ids = new List<Guid> { shipment.Id };

                // A preview with InvoiceOnMillWeights returns lines priced on mill net weight and
                // stores no invoice, so InvoiceId stays Guid.Empty. The InvoiceNumber of 7 is
                // passed only on this call.
                var preview = BackOffice.Call(s => s.CreateInvoiceFromShipments(new CreateInvoiceFromShipmentsRequest { ShipmentIdList = ids, InvoiceOnMillWeights = true, IsPreview = true, InvoiceNumber = 7 }));
                Assert.Equal(1990m, preview.PreviewInvoice.Single().ExtendedAmount);   // 19900 mill net x 0.10
                Assert.Equal(Guid.Empty, preview.InvoiceId);

                // The real call passes no tax list, and the asserted amount due equals the 1990
                // preview amount.
                var invoiceId = BackOffice.Call(s => s.CreateInvoiceFromShipments(new CreateInvoiceFromShipmentsRequest { ShipmentIdList = ids, InvoiceOnMillWeights = true })).InvoiceId;
                var invoice = BackOffice.Call(s => s.GetInvoice(new GetInvoiceRequest { Id = invoiceId })).Invoice;
                Assert.Equal(1990m, invoice.AmountDue);
                // The invoice is voided by setting the status on the loaded invoice and saving it
                // through SaveInvoice, not through a separate void call.
                invoice.InvoiceStatus = (int)InvoiceStatus.Void;
                Assert.True(BackOffice.Call(s => s.SaveInvoice(new SaveInvoiceRequest { Invoice = invoice })).Success);

                // Voiding the invoice is expected to clear the shipment's invoice link and set its
                // status to Closed, not back to Held as it was first saved. The last assert shows
                // the same shipment can then be invoiced again.
                var released = BackOffice.Call(s => s.GetShipment(new GetShipmentRequest { Id = shipment.Id })).Shipment;
                Assert.Null(released.InvoiceHeadId);
                Assert.Equal((int)ShipmentStatus.Closed, released.ShipmentStatus);
                Assert.True(BackOffice.Call(s => s.CreateInvoiceFromShipments(new CreateInvoiceFromShipmentsRequest { ShipmentIdList = ids })).Success);
            }
        }

        [Fact]
        public void SpotContractFromTheWizardIsSavedAndVoided()
        {
            using (new TestDatabase())
            {
                AddBasics();
                var pack = NewPack(901, Steel, 3000);
                BackOffice.Add(pack);
                var contract = NewContract(NewItem(Steel, 0.10m));
                // The contract's yard is cleared so that the asserted YardA can only come from the
                // request's YardId.
                contract.YardId = Guid.Empty;
                // The pack list and the shipment are never saved on their own. SaveSpotContract
                // receives the contract, pack list and shipment together and is expected to number
                // all three 1.
                var packList = new PackListHeadInformation { ContractHeadId = contract.Id };
                packList.Items.Add(new PackListItemInformation { PackId = pack.Id, ContractItemId = contract.ContractItems[0].Id, Units = 1 });
                var shipment = NewShipment(contract, 3000);
                var saved = BackOffice.Call(s => s.SaveSpotContract(new SaveSpotContractRequest { Contract = contract, PackList = packList, Shipment = shipment, YardId = YardA }));
                Assert.True(saved.Success, saved.FailureInformation);
                Assert.Equal(new long[] { 1, 1, 1 }, new[] { saved.ContractNumber, saved.PackListNumber, saved.ShipmentNumber });
                Assert.Equal(YardA, BackOffice.Call(s => s.GetContract(new GetContractRequest { Id = contract.Id, HeaderOnly = true })).Contract.YardId);
                // Saving the spot contract is expected to move the pack to Manifest status, read
                // back through the ExistingPacks that GetPacksByContractItem returns for this pack
                // list.
                Assert.Equal((int)PackStatus.Manifest, BackOffice.Call(s => s.GetPacksByContractItem(new GetPacksByContractItemRequest { PackListId = packList.Id, ContractItemIds = new List<Guid> { contract.ContractItems[0].Id } })).ExistingPacks.Single().PackStatus);
                // Once the contract item has shipped through the spot contract, VoidContractItem
                // refuses it. The request type is written out in full because it lives in a
                // Shipping namespace that the using lines above do not import.
                Assert.Equal("The contract item has been shipped and cannot be voided", BackOffice.Call(s => s.VoidContractItem(new FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Shipping.VoidContractItemRequest { ContractItemId = contract.ContractItems[0].Id })).FailureInformation);

                // VoidSpotContract is expected to void the contract with today's void date and
                // also void its shipment and its pack list.
                Assert.True(BackOffice.Call(s => s.VoidSpotContract(new VoidSpotContractRequest { ContractId = contract.Id, VoidReason = new VoidReasonInformation { Description = "Cancelled" } })).Success);
                var voided = BackOffice.Call(s => s.GetContract(new GetContractRequest { Id = contract.Id }));
                Assert.Equal((int)ContractStatus.Void, voided.Contract.ContractStatus);
                Assert.Equal(DateTime.Today, voided.Contract.VoidDate.Value.Date);
                Assert.Equal((int)ShipmentStatus.Void, voided.Shipments.Single().ShipmentStatus);
                Assert.Equal((int)PackListStatus.Void, voided.PackLists.Single().PackListStatus);
                // Asking with an unrelated new pack list id shows pack 901 as available again, so
                // voiding frees the pack for other lists.
                Assert.Equal(new long[] { 901 }, BackOffice.Call(s => s.GetPacksByContractItem(new GetPacksByContractItemRequest { PackListId = Guid.NewGuid(), ContractItemIds = new List<Guid> { contract.ContractItems[0].Id } })).AvailablePacks.Select(p => p.TagNumber));
            }
        }

        [Fact]
        public void BookingsAreSavedListedAndSearched()
        {
            using (new TestDatabase())
            {
                AddBasics();
                // The first booking is open and tied to the Mill customer. The second is saved
                // already void, for the Broker customer.
                var booking = new BookingInformation { BookingNumber = "BK-1", ShipToId = Mill, YardId = YardA, ExpectedShipments = 2 };
                Assert.True(BackOffice.Call(s => s.SaveBooking(new SaveBookingRequest { Booking = booking })).Success);
                var voided = new BookingInformation { BookingNumber = "BK-2", ShipToId = Broker, YardId = YardA, Status = (int)BookingStatus.Void };
                BackOffice.Call(s => s.SaveBooking(new SaveBookingRequest { Booking = voided }));

                // A second booking that reuses BK-1 is refused on its number alone, and the
                // message quotes that number.
                var duplicate = BackOffice.Call(s => s.SaveBooking(new SaveBookingRequest { Booking = new BookingInformation { BookingNumber = "BK-1", YardId = YardA } }));
                Assert.Equal("Booking number BK-1 already exists", duplicate.FailureInformation);
                // GetBookingList without filters is expected to leave out the void booking.
                Assert.Equal(new[] { "BK-1" }, BackOffice.Call(s => s.GetBookingList(new GetBookingListRequest())).Bookings.Select(b => b.BookingNumber));
                // The lower-case search text matches neither booking number. With IncludeVoided
                // set, the only hit is the void booking for the Broker customer, whose company
                // name contains the text in a different case.
                Assert.Equal(new[] { "BK-2" }, BackOffice.Call(s => s.SearchBooking(new SearchBookingRequest { SearchText = "ore", IncludeVoided = true })).Bookings.Select(b => b.BookingNumber));

                var contract = NewContract(NewItem(Steel, 0.10m));
                BackOffice.Call(s => s.SaveContract(new SaveContractRequest { Contract = contract }));
                var shipment = NewShipment(contract, 10000);
                // Linking the shipment to the booking lets GetBooking count one shipment made out
                // of the two expected, and report the Mill customer's company as CustomerName.
                shipment.BookingId = booking.Id;
                BackOffice.Call(s => s.SaveShipment(new SaveShipmentRequest { Shipment = shipment }));
                var loaded = BackOffice.Call(s => s.GetBooking(new GetBookingRequest { Id = booking.Id }));
                Assert.Equal(1, loaded.Booking.ShipmentsMade);
                Assert.Equal("Acme Mill", loaded.Booking.CustomerName);
                // No lock has been taken on the booking, so it reports that it is not locked.
                Assert.Equal(ItemLockEnum.ItemIsNotLocked, loaded.BookingLockEnum);
            }
        }

        [Fact]
        public void ContainerIsNumberedAndPutOnAShipment()
        {
            using (new TestDatabase())
            {
                AddBasics();
                // Only the user-assigned number is set here. The ContainerNumber of 1 asserted
                // later is assigned on save.
                var container = new ContainerInformation { YardId = YardA, UserAssignedNumber = "TCLU123", GrossWeight = 9000, TareWeight = 4000 };
                Assert.True(BackOffice.Call(s => s.SaveContainer(new SaveContainerRequest { Container = container })).Success);
                // The second container is saved off site. It is counted only when the list request
                // sets IncludeOffSite, which gives one container without the flag and two with it.
                BackOffice.Call(s => s.SaveContainer(new SaveContainerRequest { Container = new ContainerInformation { YardId = YardA, ContainerStatus = (int)ContainerStatus.OffSite } }));
                var contract = NewContract(NewItem(Steel, 0.10m));
                BackOffice.Call(s => s.SaveContract(new SaveContractRequest { Contract = contract }));
                var shipment = NewShipment(contract, 10000);
                BackOffice.Call(s => s.SaveShipment(new SaveShipmentRequest { Shipment = shipment }));

                // ContainerWeight is passed separately from the container's own gross and tare.
                // Putting the container on the shipment is expected to mark it OnShipment and
                // record shipment number 1 against it.
                Assert.True(BackOffice.Call(s => s.UpdateShipmentContainer(new UpdateShipmentContainerRequest { ContainerId = container.Id, ShipmentId = shipment.Id, ContainerWeight = 5000 })).Success);
                var loaded = BackOffice.Call(s => s.GetContainer(new GetContainerRequest { Id = container.Id })).Container;
                Assert.Equal(1, loaded.ContainerNumber);
                Assert.Equal(new long[] { 1 }, loaded.ShipmentNumbers);
                Assert.Equal((int)ContainerStatus.OnShipment, loaded.ContainerStatus);
                // The shipment rows from GetShipmentsByContainer carry the user-assigned container
                // text in ContainerNumber, not the numeric container number.
                Assert.Equal("TCLU123", BackOffice.Call(s => s.GetShipmentsByContainer(new GetShipmentsByContainerRequest { ContainerId = container.Id })).Shipments.Single().ContainerNumber);
                Assert.Single(BackOffice.Call(s => s.GetContainerList(new GetContainerListRequest())).Containers);
                Assert.Equal(2, BackOffice.Call(s => s.GetContainerList(new GetContainerListRequest { IncludeOffSite = true })).Containers.Count);
            }
        }

        [Fact]
        public void PackListIsAddedToAShipmentAndShippedWithIt()
        {
            using (new TestDatabase())
            {
                AddBasics();
                var pack = NewPack(501, Steel, 2000);
                BackOffice.Add(pack);
                var contract = NewContract(NewItem(Steel, 0.10m));
                BackOffice.Call(s => s.SaveContract(new SaveContractRequest { Contract = contract }));
                var packList = new PackListHeadInformation { ContractHeadId = contract.Id };
                packList.Items.Add(new PackListItemInformation { PackId = pack.Id, ContractItemId = contract.ContractItems[0].Id, Units = 1 });
                // The first list's item sets Units, while the second list reuses the same pack
                // without setting it.
                Assert.True(BackOffice.Call(s => s.SavePackList(new SavePackListRequest { PackList = packList })).Success);
                var second = new PackListHeadInformation { ContractHeadId = contract.Id };
                second.Items.Add(new PackListItemInformation { PackId = pack.Id, ContractItemId = contract.ContractItems[0].Id });
                // A pack may sit on only one pack list. The refusal names the pack's tag and the
                // list's number rather than their ids.
                Assert.Equal("Pack 501 is already on pack list 1", BackOffice.Call(s => s.SavePackList(new SavePackListRequest { PackList = second })).FailureInformation);

                var shipment = NewShipment(contract, 2000);
                // Setting PackListHeadId and saving the shipment puts the pack list OnShipment,
                // and CheckPackListOnShipment then reports shipment number 1.
                shipment.PackListHeadId = packList.Id;
                BackOffice.Call(s => s.SaveShipment(new SaveShipmentRequest { Shipment = shipment }));
                Assert.Equal((int)PackListStatus.OnShipment, BackOffice.Call(s => s.GetPackingList(new GetPackingListRequest { Id = packList.Id })).PackList.PackListStatus);
                Assert.Equal(1, BackOffice.Call(s => s.CheckPackListOnShipment(new CheckPackListOnShipmentRequest { PackListId = packList.Id })).ShipmentNumber);

                // The same shipment object is saved again with Closed status. Closing it is
                // expected to mark both the pack list and its pack Shipped, after which removing
                // the pack is refused.
                shipment.ShipmentStatus = (int)ShipmentStatus.Closed;
                BackOffice.Call(s => s.SaveShipment(new SaveShipmentRequest { Shipment = shipment }));
                var shipped = BackOffice.Call(s => s.GetPackListsByShipment(new GetPackListsByShipmentRequest { ShipmentId = shipment.Id })).PackLists.Single();
                Assert.Equal((int)PackListStatus.Shipped, shipped.PackListStatus);
                Assert.Equal((int)PackStatus.Shipped, shipped.Items.Single().PackInfo.PackStatus);
                Assert.Equal("Pack list 1 has been shipped", BackOffice.Call(s => s.RemovePackFromPackList(new RemovePackFromPackListRequest { PackId = pack.Id, PackListId = packList.Id })).FailureInformation);
            }
        }

        [Fact]
        public void PackIsAddedToAPackListByItsMaterial()
        {
            using (new TestDatabase())
            {
                AddBasics();
                var steelPack = NewPack(601, Steel, 1500);
                var copperPack = NewPack(602, Copper, 300);
                BackOffice.Add(steelPack, copperPack);
                var contract = NewContract(NewItem(Steel, 0.10m));
                BackOffice.Call(s => s.SaveContract(new SaveContractRequest { Contract = contract }));
                var packList = new PackListHeadInformation { ContractHeadId = contract.Id };
                // The pack list is saved empty, and packs are added to it one at a time below
                // through AddPackToPackingList.
                BackOffice.Call(s => s.SavePackList(new SavePackListRequest { PackList = packList }));

                // Only the steel pack is offered for the steel contract item. The copper pack does
                // not match the item's material.
                var available = BackOffice.Call(s => s.GetPacksByContractItem(new GetPacksByContractItemRequest { PackListId = packList.Id, ContractItemIds = new List<Guid> { contract.ContractItems[0].Id } }));
                Assert.Equal(new long[] { 601 }, available.AvailablePacks.Select(p => p.TagNumber));
                // A Response.Key of 0 means the pack was added. Below, a key of 1 marks a material
                // that the contract lacks and is not allowed to gain.
                Assert.Equal(0, BackOffice.Call(s => s.AddPackToPackingList(new AddPackToPackingListRequest { PackListId = packList.Id, PackId = steelPack.Id })).Response.Key);
                var noItem = BackOffice.Call(s => s.AddPackToPackingList(new AddPackToPackingListRequest { PackListId = packList.Id, PackId = copperPack.Id, AddNewContractItem = true }));
                Assert.Equal(1, noItem.Response.Key);                       // the contract allows no other materials

                // Allowing added materials on the contract head, saved through UpdateContractHead,
                // lets the same copper request with AddNewContractItem succeed. That adds a CU
                // item after HMS.
                contract.AllowAddMaterials = true;
                BackOffice.Call(s => s.UpdateContractHead(new UpdateContractHeadRequest { Contract = contract }));
                Assert.Equal(0, BackOffice.Call(s => s.AddPackToPackingList(new AddPackToPackingListRequest { PackListId = packList.Id, PackId = copperPack.Id, AddNewContractItem = true })).Response.Key);
                var items = BackOffice.Call(s => s.GetContractItemsForShipment(new GetContractItemsForShipmentRequest { ContractId = contract.Id }));
                Assert.Equal(new[] { "HMS", "CU" }, items.ContractItems.Select(i => i.InventoryCode));
                // Both packs now sit on the list, so neither contract item has any packs left to
                // offer.
                Assert.Empty(BackOffice.Call(s => s.GetPacksByContractItem(new GetPacksByContractItemRequest { PackListId = packList.Id, ContractItemIds = items.ContractItems.Select(i => i.Id).ToList() })).AvailablePacks);
            }
        }

        [Fact]
        public void ShippingMenuShowsInventoryTotalsAndWhatContractsStillNeed()
        {
            using (new TestDatabase())
            {
                AddBasics();
                // Each adjustment holds 2000 lb in packs on top of its loose weight, so its
                // cumulative net is the loose weight plus 2000.
                Func<DateTime, decimal, DateTime?, InventoryAdjustment> adjustment = (day, loose, voided) => new InventoryAdjustment
                    { Id = Guid.NewGuid(), InventoryId = Steel, DateOfAdjustment = day, EntryDate = day, CumulativeLoose = loose, CumulativePack = 2000, CumulativeNet = loose + 2000, VoidDate = voided };
                // The three adjustments fall three days ago, yesterday and today, and today's is
                // voided today. The latest valid one is therefore yesterday's, with 7000 loose and
                // 9000 net. Of the two 1000 lb packs, one is Closed and one is Held.
                BackOffice.Add(adjustment(DateTime.Today.AddDays(-3), 5000, null), adjustment(DateTime.Today.AddDays(-1), 7000, null), adjustment(DateTime.Today, 9000, DateTime.Today),
                    NewPack(1001, Steel, 1000), NewPack(1002, Steel, 1000, PackStatus.Held));
                var contract = NewContract(NewItem(Steel, 0.10m));
                BackOffice.Call(s => s.SaveContract(new SaveContractRequest { Contract = contract }));
                BackOffice.Call(s => s.SaveShipment(new SaveShipmentRequest { Shipment = NewShipment(contract, 10000) }));

                var menu = BackOffice.Call(s => s.GetInventoryForShippingMenu(new GetInventoryForShippingMenuRequest { Id = Steel, CurrentDate = DateTime.Today })).InventoryItem;
                Assert.Equal(7000m, menu.CurrentCumulativeLoose);           // the latest adjustment that is not void
                Assert.Equal(9000m, menu.CurrentCumulativeNet);
                Assert.Equal(30000m, menu.CurrentCommittedToContract);      // ordered 40000, shipped 10000
                // The closed and held pack counts come to one each, matching the two packs seeded.
                Assert.Equal(new[] { 1, 1 }, new[] { menu.ClosedPackCount, menu.HeldPackCount });
            }
        }

        [Fact]
        public void TransferIsSentAndReceived()
        {
            using (new TestDatabase())
            {
                AddBasics();
                var pack = NewPack(701, Steel, 2500);
                BackOffice.Add(pack);
                // The transfer goes from yard A to yard B and is already Closed. Gross 30000 less
                // tare 27500 leaves 2500, which matches the single item and the pack weight.
                var transfer = new TransferSentHeadInformation { YardId = YardA, ToYardId = YardB, TransferStatus = (int)TransferSentStatus.Closed, GrossWeight = 30000, TareWeight = 27500, ExpectedDate = DateTime.Today };
                var item = new TransferSentItemInformation { TransferSentHeadId = transfer.Id, InventoryId = Steel, NetWeight = 2500, Description = "Heavy melt" };
                transfer.Items.Add(item);
                // The transfer pack list ties the pack to the transfer item and is saved in the
                // same request as the transfer.
                var packList = new TransferPackListHeadInformation { TransferSentHeadId = transfer.Id };
                packList.Items.Add(new TransferPackListItemInformation { PackId = pack.Id, TransferSentItemId = item.Id });

                var sent = BackOffice.Call(s => s.SaveTransferSent(new SaveTransferSentRequest { Transfer = transfer, TransferPackList = packList }));
                Assert.True(sent.Success, sent.FailureInformation);
                // The internal transfer number takes the sending yard's prefix, so it reads N1 for
                // yard A.
                Assert.Equal("N1", sent.InternalTransferNumber);
                Assert.Equal(1, sent.PackListNumber);
                // The receiving yard sees the closed transfer as waiting until it is received.
                Assert.True(BackOffice.Call(s => s.CheckTransfers(new CheckTransfersRequest { YardId = YardB })).TransfersExist);
                var incoming = BackOffice.Call(s => s.GetExistingTransferReceivables(new GetExistingTransferReceivablesRequest { YardId = YardB })).Transfers.Single();
                Assert.Equal(2500m, incoming.NetWeight);

                // The receipt copies the sent gross and tare and names the pack on its item.
                // Sending the same receipt object a second time is refused.
                var received = new TransferReceivedHeadInformation { TransferSentHeadId = transfer.Id, TransferReceivedStatus = (int)TransferReceivedStatus.Received, GrossWeight = 30000, TareWeight = 27500 };
                received.Items.Add(new TransferReceivedItemInformation { TransferSentItemId = item.Id, InventoryId = Steel, PackId = pack.Id, NetWeight = 2500 });
                Assert.True(BackOffice.Call(s => s.AddTransferReceivedHead(new AddTransferReceivedHeadRequest { TransferReceivedHead = received })).Success);
                Assert.Equal("The transfer has been received already", BackOffice.Call(s => s.AddTransferReceivedHead(new AddTransferReceivedHeadRequest { TransferReceivedHead = received })).FailureInformation);

                // After receipt, yard B has no transfers waiting, and the pack has moved to yard B
                // and is Closed again. The sent transfer reads Arrived and can no longer be
                // voided.
                Assert.False(BackOffice.Call(s => s.CheckTransfers(new CheckTransfersRequest { YardId = YardB })).TransfersExist);
                var moved = BackOffice.Call(s => s.GetPacksByTransferSentItem(new GetPacksByTransferSentItemRequest { TransferSentItemId = item.Id })).PackInformationList.Single();
                Assert.Equal(YardB, moved.YardId);
                Assert.Equal((int)PackStatus.Closed, moved.PackStatus);
                Assert.Equal((int)TransferSentStatus.Arrived, BackOffice.Call(s => s.GetTransferSent(new GetTransferSentRequest { TransferId = transfer.Id })).Transfer.TransferStatus);
                Assert.Equal("Transfer 1 has been received and cannot be voided", BackOffice.Call(s => s.VoidTransferSent(new VoidTransferSentRequest { TransferId = transfer.Id })).FailureInformation);
            }
        }

        [Fact]
        public void FreightRateIsFoundFromTheMatrix()
        {
            using (new TestDatabase())
            {
                AddBasics();
                var carrier = Guid.NewGuid();
                // Every rate starts active for the same carrier, at a rate of 1 and with no yard
                // or customer list. Each variation below breaks exactly one condition.
                Func<string, FreightRate> rate = description => new FreightRate { Id = Guid.NewGuid(), CarrierId = carrier, Description = description, Rate = 1, Status = (int)FreightRateStatus.Active, LastModified = DateTime.Now };
                var forMill = rate("north, mill only");
                var anywhere = rate("anywhere");
                var southOnly = rate("south only");
                var expired = rate("ended");
                expired.EndDate = DateTime.Today.AddDays(-1);
                var voided = rate("void");
                voided.Status = (int)FreightRateStatus.Void;
                var otherCarrier = rate("other carrier");
                otherCarrier.CarrierId = Guid.NewGuid();
                // The three calls that follow restrict two of the rates. One is limited to yard A
                // and the Mill customer, and another to yard B.
                BackOffice.Add(forMill, anywhere, southOnly, expired, voided, otherCarrier);
                BackOffice.Call(s => s.UpdateFreightRateYardList(new UpdateFreightRateYardListRequest { FreightRateId = forMill.Id, YardIds = new List<Guid> { YardA } }));
                BackOffice.Call(s => s.UpdateFreightRateCustomerList(new UpdateFreightRateCustomerListRequest { FreightRateId = forMill.Id, CustomerIds = new List<Guid> { Mill } }));
                BackOffice.Call(s => s.UpdateFreightRateYardList(new UpdateFreightRateYardListRequest { FreightRateId = southOnly.Id, YardIds = new List<Guid> { YardB } }));

                // Results are sorted by description before comparing, so the asserts do not depend
                // on the order in which the service returns them.
                Func<Guid, IEnumerable<string>> found = customer => BackOffice.Call(s => s.GetFreightRates(new GetFreightRatesRequest { CarrierId = carrier, BaseYardId = YardA, CustomerIdList = new List<Guid> { customer } }))
                    .Rates.Select(r => r.Description).OrderBy(d => d);
                // At yard A the Mill customer gets the unrestricted rate plus the one tied to yard
                // A and Mill. The yard B rate and the ended, void and other-carrier rates are all
                // left out.
                Assert.Equal(new[] { "anywhere", "north, mill only" }, found(Mill));
                // The Broker customer is not on the restricted rate's customer list, so only the
                // unrestricted rate remains.
                Assert.Equal(new[] { "anywhere" }, found(Broker));

                // The copy of the restricted rate is expected to keep its yard and customer lists,
                // since the lookup for the Mill customer then finds three rates.
                Assert.True(BackOffice.Call(s => s.CopyFreightRate(new CopyFreightRateRequest { FreightRateId = forMill.Id })).Success);
                Assert.Equal(3, found(Mill).Count());
            }
        }

        [Fact]
        public void LockedShipmentIsRefusedToAnotherWorkstation()
        {
            using (new TestDatabase())
            {
                AddBasics();
                // Only the first user is stored as a User row, and the lock messages quote that
                // row's UserName. The second user exists only as an id.
                Guid ann = Guid.NewGuid(), bob = Guid.NewGuid();
                BackOffice.Add(new User { Id = ann, UserName = "ann" });
                var contract = NewContract(NewItem(Steel, 0.10m));
                BackOffice.Call(s => s.SaveContract(new SaveContractRequest { Contract = contract }));
                var shipment = NewShipment(contract, 10000);
                BackOffice.Call(s => s.SaveShipment(new SaveShipmentRequest { Shipment = shipment }));
                // The first user takes the lock at workstation SCALE1. A lock attempt by the
                // second user is refused with a message giving the shipment number, the user name
                // and the workstation.
                Assert.True(BackOffice.Call(s => s.LockShipment(new LockShipmentRequest { ShipmentId = shipment.Id, UserId = ann, Workstation = "SCALE1" })).Success);
                Assert.Equal("Shipment 1 is locked by ann on workstation SCALE1", BackOffice.Call(s => s.LockShipment(new LockShipmentRequest { ShipmentId = shipment.Id, UserId = bob, Workstation = "OFFICE" })).FailureInformation);

                var check = BackOffice.Call(s => s.CheckShipmentLock(new CheckShipmentLockRequest { ShipmentId = shipment.Id, UserId = bob, Workstation = "OFFICE" }));
                Assert.Equal(ItemLockEnum.ItemIsLocked, check.ShipmentLockEnum);
                Assert.Equal("ann", check.ShipmentLockedBy);
                // When the lock holder checks from another workstation, it gets a different answer
                // from the ItemIsLocked that another user gets.
                Assert.Equal(ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation, BackOffice.Call(s => s.CheckShipmentLock(new CheckShipmentLockRequest { ShipmentId = shipment.Id, UserId = ann, Workstation = "OFFICE" })).ShipmentLockEnum);
                // GetShipmentForEdit with LockShipment set does not take over a lock already held
                // and reports it as locked. SaveShipment from another user is refused with the
                // same message as LockShipment.
                Assert.Equal(ItemLockEnum.ItemIsLocked, BackOffice.Call(s => s.GetShipmentForEdit(new GetShipmentForEditRequest { ShipmentId = shipment.Id, LockShipment = true, UserId = bob, Workstation = "OFFICE" })).ShipmentLockEnum);
                Assert.Equal("Shipment 1 is locked by ann on workstation SCALE1", BackOffice.Call(s => s.SaveShipment(new SaveShipmentRequest { Shipment = shipment, UserId = bob, Workstation = "OFFICE" })).FailureInformation);
                Assert.Equal(1, BackOffice.Call(s => s.GetAllLockedShipments(new GetAllLockedShipmentsRequest())).LockedShipments.Single().ShipmentNumber);

                // Releasing the first user's locks at SCALE1 lets the second user's
                // GetShipmentForEdit find the shipment unlocked and take the lock. That is why the
                // first user's own check on SCALE1 then reports it as locked.
                BackOffice.Call(s => s.UnlockShipmentsByUser(new UnlockItemsByUserRequest { UserId = ann, WorkstationName = "SCALE1" }));
                Assert.Equal(ItemLockEnum.ItemIsNotLocked, BackOffice.Call(s => s.GetShipmentForEdit(new GetShipmentForEditRequest { ShipmentId = shipment.Id, LockShipment = true, UserId = bob, Workstation = "OFFICE" })).ShipmentLockEnum);
                Assert.Equal(ItemLockEnum.ItemIsLocked, BackOffice.Call(s => s.CheckShipmentLock(new CheckShipmentLockRequest { ShipmentId = shipment.Id, UserId = ann, Workstation = "SCALE1" })).ShipmentLockEnum);
                // Locking a booking id that was never saved reports ItemDoesNotExist.
                Assert.Equal(ItemLockEnum.ItemDoesNotExist, BackOffice.Call(s => s.LockBooking(new LockBookingRequest { BookingId = Guid.NewGuid() })).BookingLockEnum);
            }
        }

        [Fact]
        public void MobileScansAnswerEachPackByTag()
        {
            using (new TestDatabase())
            {
                AddBasics();
                // Pack 801 is closed, pack 802 is void and tag 803 is never seeded.
                BackOffice.Add(NewPack(801, Steel, 100), NewPack(802, Steel, 100, PackStatus.Void));
                var scans = new List<MobilePacksByTagInformation> { new MobilePacksByTagInformation { PackNumber = 801 }, new MobilePacksByTagInformation { PackNumber = 802 }, new MobilePacksByTagInformation { PackNumber = 803 } };
                var answers = BackOffice.Call(s => s.SaveMobilePacksByTag(new SaveMobilePacksByTagRequest { YardId = YardA, ScannedPacks = scans })).PackResponses;
                // There is one answer per scan, in scan order. The usable pack gets key 0 with a
                // true answer, the void pack gets 2 and the unknown tag gets 1, and both of the
                // last two answers are false.
                Assert.Equal(new[] { 0, 2, 1 }, answers.Select(a => a.Response.Key));
                Assert.Equal(new[] { true, false, false }, answers.Select(a => a.ResponseAnswer));
            }
        }
    }
}
