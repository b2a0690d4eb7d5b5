/*
 * Runs the back-office service end to end for commodity pricing and inventory. Each test seeds
 * rows through AddBasics, calls service operations through BackOffice.Call, and checks the
 * responses or reads tables back through FenlaRaEntities. Every test runs inside a using block
 * around a new TestDatabase. The shared ids below tie the seeded yards, users and pound unit to
 * the rows each test adds. The inventory helpers build an adjustment, save it and read the item's
 * totals from the inventory list, so most inventory tests assert weight and cost arithmetic worked
 * out from the seeded numbers. Pricing tests follow the same seed, call and read pattern, and the
 * lock tests walk one pack or item through lock, refusal and release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using Xunit;

namespace FenlaRa.Tests
{
    /// <summary>
    /// Each test builds its own rows on top of the same seed, so assertions that use Single rely on
    /// the test having added exactly one matching row.
    /// </summary>
    public class CommoditiesPricesAndInventoryTests
    {
        /// <summary>
        /// These ids are created once when the class loads, so every test in the class uses the
        /// same yard, user and unit ids. The rows behind them are added by AddBasics inside each
        /// test's TestDatabase block.
        /// </summary>
        private static readonly Guid YardId = Guid.NewGuid();
        private static readonly Guid OtherYardId = Guid.NewGuid();
        private static readonly Guid UserId = Guid.NewGuid();
        private static readonly Guid OtherUserId = Guid.NewGuid();
        private static readonly Guid PoundId = Guid.NewGuid();

        /// <summary>
        /// Seeds the two yards, the two users whose names the lock tests read back, and the pound
        /// unit in one BackOffice.Add call. Any test-specific rows are appended after them, and
        /// passing no rows seeds only these five.
        /// </summary>
        private static void AddBasics(params object[] rows)
        {
            BackOffice.Add(new object[]
            {
                new Yard { Id = YardId, Name = "North", CreationDate = DateTime.Now },
                new Yard { Id = OtherYardId, Name = "South", CreationDate = DateTime.Now },
                new User { Id = UserId, UserName = "scale" },
                new User { Id = OtherUserId, UserName = "office" },
                new UnitsOfMeasure { Id = PoundId, Code = "LB", Description = "Pound", IsActive = true, NtepLbConv = 1 }
            }.Concat(rows).ToArray());
        }

        /// <summary>
        /// Builds a commodity in the North yard priced per pound. Its print description is the code
        /// plus " metal".
        /// </summary>
        private static Commodity Metal(string code, decimal scalePrice)
        {
            return new Commodity { Id = Guid.NewGuid(), YardId = YardId, Code = code, PrintDescription = code + " metal", ScalePrice = scalePrice, ScaleUomId = PoundId, LastModifiedDate = DateTime.Now };
        }

        /// <summary>
        /// Builds an inventory item in the North yard. The code plus " scrap" becomes the print
        /// description that the adjustment-list and lock-info assertions compare against.
        /// </summary>
        private static Inventory Item(string code)
        {
            return new Inventory { Id = Guid.NewGuid(), YardId = YardId, Code = code, PrintDescription = code + " scrap", DefaultUom = "LB", LastModifiedDate = DateTime.Now };
        }

        /// <summary>
        /// Builds a plain adjustment in pounds: a positive loose weight adds stock and a negative
        /// one takes it away. Callers change AdjustmentType for movements and corrections.
        /// </summary>
        private static InventoryAdjustmentInformation Adjustment(Guid inventoryId, decimal loose, decimal cost, DateTime date)
        {
            return new InventoryAdjustmentInformation { Id = Guid.NewGuid(), InventoryId = inventoryId, AdjustmentType = (int)AdjustmentType.Adjustment, LooseWeight = loose, Cost = cost, UnitOfMeasure = "LB", DateOfAdjustment = date };
        }

        /// <summary>
        /// Sends all the given adjustments in one SaveInventoryAdjustments request as the given
        /// user. The movement and void tests use this to save paired rows together.
        /// </summary>
        private static SaveInventoryAdjustmentsResponse Save(Guid userId, params InventoryAdjustmentInformation[] adjustments)
        {
            return BackOffice.Call(s => s.SaveInventoryAdjustments(new SaveInventoryAdjustmentsRequest { UserId = userId, InventoryAdjustments = adjustments.ToList() }));
        }

        /// <summary>
        /// Reads the North yard's inventory list and picks one item. Single throws if the id is
        /// missing or repeated, so a test fails here rather than on a later total.
        /// </summary>
        private static InventoryListInformation Listed(Guid inventoryId)
        {
            return BackOffice.Call(s => s.GetInventoryList(new GetInventoryListRequest { Yards = new List<Guid> { YardId } })).InventoryItems.Single(i => i.Id == inventoryId);
        }

        [Fact]
        public void CommodityIsSavedListedAndItsCodeKeptUniqueInTheYard()
        {
            using (new TestDatabase())
            {
                AddBasics();
                // One tier, at a threshold of 1000 with a price of 3.25, is saved with the
                // commodity so that GetCommodity can be checked to return it.
                var copper = new CommodityInformation { Id = Guid.NewGuid(), YardId = YardId, Code = "CU1", PrintDescription = "Bare bright", ScalePrice = 3.1m, ScaleUomId = PoundId,
                    PricingList = new List<CommodityPricingInformation> { new CommodityPricingInformation { ThresholdQuantity = 1000, TierPrice = 3.25m } } };
                var saved = BackOffice.Call(s => s.SaveCommodity(new SaveCommodityRequest { Commodity = copper }));
                Assert.True(saved.Success, saved.FailureInformation);

                // Listing by the North yard returns the unit code resolved from ScaleUomId. It
                // also returns the yard's name, both as YardName and as Name.
                var listed = BackOffice.Call(s => s.GetCommodityList(new GetCommodityListRequest { YardList = new List<YardListInformation> { new YardListInformation { Id = YardId } } })).CommodityList.Single();
                Assert.Equal("LB", listed.UnitOfMeasure);
                Assert.Equal("North", listed.YardName);
                Assert.Equal("North", listed.Name);
                Assert.Equal(3.25m, BackOffice.Call(s => s.GetCommodity(new GetCommodityRequest { Id = copper.Id })).Commodity.PricingList.Single().TierPrice);

                // Same code in lower case and the same yard, so the save is expected to fail,
                // which means the uniqueness check ignores case. Moving the same object to the
                // South yard then lets it save.
                var twin = new CommodityInformation { Id = Guid.NewGuid(), YardId = YardId, Code = "cu1", PrintDescription = "Twin" };
                Assert.False(BackOffice.Call(s => s.SaveCommodity(new SaveCommodityRequest { Commodity = twin })).Success);
                twin.YardId = OtherYardId;
                Assert.True(BackOffice.Call(s => s.SaveCommodity(new SaveCommodityRequest { Commodity = twin })).Success);
            }
        }

        [Fact]
        public void ScalePriceChangeIsSavedAndLogged()
        {
            using (new TestDatabase())
            {
                var brass = Metal("BR", 1.5m);
                AddBasics(brass);
                // Price 1.75 replaces the seeded 1.5, with the max price set and both unit ids set
                // to pounds.
                var response = BackOffice.Call(s => s.SaveCommodityScalePrice(new SaveCommodityScalePriceRequest
                {
                    UserId = UserId,
                    CommodityScalePrices = new List<CommodityScalePriceInformation> { new CommodityScalePriceInformation { Id = brass.Id, ScalePrice = 1.75m, MaxPrice = 2m, UnitOfMeasureId = PoundId, MaxUnitId = PoundId } }
                }));
                Assert.True(response.Success, response.FailureInformation);
                // Read straight from the tables: the commodity carries the new price, and exactly
                // one price log row records it with the unit code looked up from PoundId.
                using (var context = new FenlaRaEntities())
                {
                    Assert.Equal(1.75m, context.Commodities.Single().ScalePrice);
                    var log = context.CommodityPriceLogs.Single();
                    Assert.Equal(1.75m, log.Price);
                    Assert.Equal("LB", log.UnitOfMeasure);
                }
            }
        }

        [Fact]
        public void ParentGetsChildrenInOtherYardsCopiesItsPricesAndIsDemotedOnlyWithoutThem()
        {
            using (new TestDatabase())
            {
                var parent = Metal("AL", 0.6m);
                AddBasics(parent);
                // PromoteToParent is given only a description and returns a group id. The test
                // then links the North commodity to that group and flags it as parent directly in
                // the table.
                var group = BackOffice.Call(s => s.PromoteToParent(new PromoteCommodityToParentRequest { CommodityDescription = "Aluminum" })).ParentId;
                using (var context = new FenlaRaEntities())
                {
                    var row = context.Commodities.Single();
                    row.ParentId = group;
                    row.IsParentItem = true;
                    context.SaveChanges();
                }
                var parents = new List<CommodityListInformation> { new CommodityListInformation { Id = parent.Id } };
                // Creating children for the South yard from this parent gives the group one member
                // per yard. GetRelatedCommodities then returns them as North and South.
                Assert.True(BackOffice.Call(s => s.CreateChildCommoiditiesFromParents(new CreateChildCommoiditiesFromParentsRequest
                    { ParentCommodityList = parents, YardList = new List<YardListInformation> { new YardListInformation { Id = OtherYardId } } })).Success);
                var related = BackOffice.Call(s => s.GetRelatedCommodities(new GetRelatedCommoditiesRequest { ParentId = group })).ParentCommodityList;
                Assert.Equal(new[] { "North", "South" }, related.Select(c => c.YardName).OrderBy(n => n));
                Assert.Equal(parent.Id, BackOffice.Call(s => s.GetParentCommodity(new GetParentCommodityRequest { ParentId = group })).ParentCommodity.Id);

                // The parent's price is raised to 0.7 before copying, so the smallest scale price
                // across the group shows whether the South child received it.
                using (var context = new FenlaRaEntities())
                {
                    context.Commodities.Single(c => c.Id == parent.Id).ScalePrice = 0.7m;
                    context.SaveChanges();
                }
                BackOffice.Call(s => s.CopyParentPricing(new CopyParentPricingRequest
                    { CopyScalePrices = true, ParentCommodityList = parents, YardList = new List<YardListInformation> { new YardListInformation { Id = OtherYardId } } }));
                // The minimum over both members is 0.7 only if neither still holds the original
                // 0.6.
                Assert.Equal(0.7m, related.Select(c => BackOffice.Call(s => s.GetCommodity(new GetCommodityRequest { Id = c.Id })).Commodity.ScalePrice).Min());

                // Demoting the parent into a second group while it still has its South child
                // succeeds as a call, but reports Demoted as false.
                var otherGroup = BackOffice.Call(s => s.PromoteToParent(new PromoteCommodityToParentRequest { CommodityDescription = "Other" })).ParentId;
                var demote = BackOffice.Call(s => s.DemoteCommodityToChild(new DemoteCommodityToChildRequest { CommodityId = parent.Id, ParentId = otherGroup }));
                Assert.True(demote.Success);
                Assert.False(demote.Demoted);
            }
        }

        [Fact]
        public void SpecialPriceListPricesTheCustomerWhileValidElseTierOrScale()
        {
            using (new TestDatabase())
            {
                var steel = Metal("HMS", 0.10m);
                var customerId = Guid.NewGuid();
                var list = new PriceList { Id = Guid.NewGuid(), Name = "Dealers", YardId = YardId };
                // Seeds a 5000 lb tier that adds 0.02, a buy-type list ranked 1 for the dealer
                // customer, and a list value that adds 0.05 and runs from yesterday to tomorrow.
                AddBasics(steel, new Customer { Id = customerId, Company = "Dealer" }, list,
                    new CommodityPricing { Id = Guid.NewGuid(), CommodityId = steel.Id, ThresholdQuantity = 5000, AddPrice = 0.02m },
                    new CustomerPriceList { Id = Guid.NewGuid(), CustomerId = customerId, PriceListId = list.Id, Ranking = 1, SpecialPriceTypeId = (int)SpecialPriceType.Buy },
                    new PriceListValue { Id = Guid.NewGuid(), CommodityId = steel.Id, PriceListId = list.Id, UnitOfMeasureId = PoundId, Operator = "+", Amount = 0.05m, Description = "Dealer steel",
                        BeginDate = DateTime.Today.AddDays(-1), EndDate = DateTime.Today.AddDays(1) });

                // Prices the steel line for a given customer and net weight.
                Func<Guid, decimal, GetTicketSpecialPricingResponse> price = (customer, net) =>
                    BackOffice.Call(s => s.GetTicketSpecialPricing(new GetTicketSpecialPricingRequest { CommodityId = steel.Id, CustomerId = customer, Net = net }));
                // Worked: the dealer on 100 lb gets the list value, scale 0.10 plus 0.05 = 0.15.
                // The result is typed Special and carries the list's name and the unit code.
                var special = price(customerId, 100);
                Assert.Equal((int)PriceType.Special, special.PriceType);
                Assert.Equal(0.15m, special.Price);
                Assert.Equal("Dealers", special.ListName);
                Assert.Equal("LB", special.UnitOfMeasureCode);
                // An unknown customer at 6000 lb passes the 5000 threshold and gets 0.10 + 0.02 =
                // 0.12. At 100 lb it gets the plain scale price of 0.10.
                Assert.Equal(0.12m, price(Guid.NewGuid(), 6000).Price);
                Assert.Equal(0.10m, price(Guid.NewGuid(), 100).Price);

                // The price look-up for the dealer lists the scale price, then the tier, then the
                // named list, in that order.
                var lookup = BackOffice.Call(s => s.GetPricingList(new GetPricingListRequest { CommodityId = steel.Id, CustomerId = customerId })).PriceList;
                Assert.Equal(new[] { "Scale", "Tier", "Dealers" }, lookup.Select(p => p.ListName));
                Assert.Equal((int)PriceType.PriceList, lookup[2].PriceType); // the price look-up and buy screen keep a PriceList row's description

                // Ending the list value yesterday takes it out of its valid window, so the dealer
                // falls back to a Normal price.
                using (var context = new FenlaRaEntities())
                {
                    context.PriceListValues.Single().EndDate = DateTime.Today.AddDays(-1);
                    context.SaveChanges();
                }
                Assert.Equal((int)PriceType.Normal, price(customerId, 100).PriceType);
            }
        }

        [Fact]
        public void PriceListIsSavedWithItsValuesAndDeletedWithThem()
        {
            using (new TestDatabase())
            {
                var zinc = Metal("ZN", 0.4m);
                AddBasics(zinc);
                var list = new SpecialPriceListInformation { Id = Guid.NewGuid(), Name = "Friday", YardId = YardId };
                // Both values use today for both dates with NoExpiration set. Only the operator
                // and amount differ between them.
                Func<string, decimal, SpecialPriceListValueInformation> value = (op, amount) => new SpecialPriceListValueInformation
                    { Id = Guid.NewGuid(), CommodityId = zinc.Id, UnitOfMeasureId = PoundId, Operator = op, Amount = amount, BeginDate = DateTime.Today, EndDate = DateTime.Today, NoExpiration = true };
                // One value multiplies by 1.5 and the other subtracts 0.1.
                var values = new List<SpecialPriceListValueInformation> { value("*", 1.5m), value("-", 0.1m) };
                Assert.True(BackOffice.Call(s => s.SavePriceListItem(new SavePriceListItemRequest { PriceList = list, PriceListValue = values })).Success);
                // Resaving with the second value removed is expected to leave only the multiply
                // row, which the Single call below checks.
                values.RemoveAt(1);
                BackOffice.Call(s => s.SavePriceListItem(new SavePriceListItemRequest { PriceList = list, PriceListValue = values }));
                // A list named "friday" in the same yard is refused, so list names are unique per
                // yard without regard to case.
                Assert.False(BackOffice.Call(s => s.SavePriceListItem(new SavePriceListItemRequest { PriceList = new SpecialPriceListInformation { Id = Guid.NewGuid(), Name = "friday", YardId = YardId } })).Success);

                var saved = BackOffice.Call(s => s.GetPriceListItem(new GetPriceListItemRequest { Id = list.Id }));
                // Worked: zinc's scale price of 0.4 times 1.5 gives the calculated 0.6.
                Assert.Equal(0.6m, saved.PriceListValue.Single().CalculatedPrice);
                Assert.Equal("North", saved.PriceList.YardName);
                // Deleting the list also removes its values, leaving no price list value rows.
                Assert.True(BackOffice.Call(s => s.DeletePriceList(new DeletePriceListRequest { Id = list.Id })).Success);
                using (var context = new FenlaRaEntities()) Assert.False(context.PriceListValues.Any());
            }
        }

        [Fact]
        public void PriceHistoryListsTheCustomersClosedTicketsButNotTheCurrentOrVoided()
        {
            using (new TestDatabase())
            {
                var copper = Metal("CU", 3m);
                var customerId = Guid.NewGuid();
                // Adds a ticket for the customer with one copper line at the given paid price. The
                // ticket is closed and voided on the given dates.
                Func<DateTime?, DateTime?, decimal, TicketHead> ticket = (closed, voided, paid) =>
                {
                    var head = new TicketHead { Id = Guid.NewGuid(), CustomerId = customerId, YardId = YardId, UserId = UserId, DateCreated = DateTime.Today, DateClosed = closed, VoidedDate = voided };
                    BackOffice.Add(head, new TicketItem { Id = Guid.NewGuid(), TicketHeadId = head.Id, CommodityId = copper.Id, Price = paid, NetWeight = 50, UnitOfMeasure = "LB", DateCreated = DateTime.Today });
                    return head;
                };
                AddBasics(copper, new Customer { Id = customerId, Company = "Seller" });
                // Three tickets: one closed three days ago at 2.9, one closed two days ago but
                // voided today at 9, and the current one closed today at 3.1.
                ticket(DateTime.Today.AddDays(-3), null, 2.9m);
                ticket(DateTime.Today.AddDays(-2), DateTime.Today, 9m);
                var current = ticket(DateTime.Today, null, 3.1m);

                // Passing the current ticket's id drops that ticket, and the voided one is dropped
                // as well, leaving only the 2.9 line.
                var history = BackOffice.Call(s => s.GetPriceHistory(new GetPriceHistoryRequest { CommodityId = copper.Id, CustomerId = customerId, CurrentTicketId = current.Id })).PriceHistory;
                Assert.Equal(2.9m, history.Single().Price);
            }
        }

        [Fact]
        public void AdjustmentChangesTheAvailableQuantityAndTheAverageCost()
        {
            using (new TestDatabase())
            {
                var copper = Item("CU");
                AddBasics(copper);
                // Worked: 1000 lb for 2500 costs 2.5 per pound. Removing 400 lb at no cost leaves
                // 600 lb, whose cost is 600 × 2.5 = 1500, while the average stays 2.5.
                Assert.True(Save(UserId, Adjustment(copper.Id, 1000, 2500, DateTime.Today.AddDays(-2))).Success);
                Assert.True(Save(UserId, Adjustment(copper.Id, -400, 0, DateTime.Today.AddDays(-1))).Success);

                var listed = Listed(copper.Id);
                Assert.Equal(600m, listed.TotalAvailable);
                Assert.Equal(1500m, listed.TotalCost);
                Assert.Equal(2.5m, listed.AverageCost);
            }
        }

        [Fact]
        public void MovementTakesWeightAndCostFromOneItemToTheOtherAndItsVoidGivesThemBack()
        {
            using (new TestDatabase())
            {
                var mixed = Item("MIX");
                var clean = Item("CLEAN");
                AddBasics(mixed, clean);
                // Mixed starts at 1000 lb costing 1000, which is 1 per pound.
                Save(UserId, Adjustment(mixed.Id, 1000, 1000, DateTime.Today.AddDays(-2)));
                var from = Adjustment(mixed.Id, -300, 0, DateTime.Today.AddDays(-1));
                var to = Adjustment(clean.Id, 300, 300, DateTime.Today.AddDays(-1));
                // The two rows become one movement by pointing at each other's ids. The receiving
                // side keeps its own cost of 300 through the manual override flag.
                from.AdjustmentType = to.AdjustmentType = (int)AdjustmentType.Movement;
                from.ToInventoryAdjustmentId = to.Id;
                to.FromInventoryAdjustmentId = from.Id;
                to.IsManualCostOverride = true;
                // Worked: 300 lb leaves mixed, leaving 700 lb at 1 per pound = 700. The same 300
                // lb arrives on clean as stock on hand.
                Assert.True(Save(UserId, from, to).Success);
                Assert.Equal(700m, Listed(mixed.Id).TotalAvailable);
                Assert.Equal(700m, Listed(mixed.Id).TotalCost);
                Assert.Equal(300m, Listed(clean.Id).TotalOnHand);

                // The movement list from five days back shows, on the outgoing row, the print
                // description of the item it fed.
                var listed = BackOffice.Call(s => s.GetInventoryAdjustmentList(new GetInventoryAdjustmentListRequest { AdjustmentType = (int)AdjustmentType.Movement, BeginningDate = DateTime.Today.AddDays(-5) })).InventoryAdjustments;
                Assert.Equal("CLEAN scrap", listed.Single(a => a.Id == from.Id).AssociatedToInventory);

                // Voiding needs only each row's id and the Void status. Afterwards mixed is back
                // to 1000 lb and clean is back to nothing.
                Save(UserId, new InventoryAdjustmentInformation { Id = from.Id, AdjustmentStatus = (int)AdjustmentStatus.Void }, new InventoryAdjustmentInformation { Id = to.Id, AdjustmentStatus = (int)AdjustmentStatus.Void });
                Assert.Equal(1000m, Listed(mixed.Id).TotalAvailable);
                Assert.Equal(0m, Listed(clean.Id).TotalOnHand);
            }
        }

        [Fact]
        public void NegativeInventoryIsListedUntilACorrectionBringsItBack()
        {
            using (new TestDatabase())
            {
                var lead = Item("PB");
                AddBasics(lead);
                // Worked: 100 lb and then −250 lb take the running loose total to −150, which is
                // both the lowest and the current value.
                Save(UserId, Adjustment(lead.Id, 100, 50, DateTime.Today.AddDays(-3)));
                Save(UserId, Adjustment(lead.Id, -250, 0, DateTime.Today.AddDays(-2)));
                // The valid-yard list supplies the yard id used for the negatives query, which
                // looks back ten days.
                var yard = BackOffice.Call(s => s.GetValidYardsForInventory(new GetValidYardsForInventoryRequest { Yards = new List<Guid> { YardId } })).ValidYards.Single();
                Assert.Equal("North", yard.Name);
                Func<List<InventoryNegativesListInformation>> negatives = () => BackOffice.Call(s => s.GetInventoryNegatives(new GetInventoryNegativesRequest { BeginningDate = DateTime.Today.AddDays(-10), YardId = yard.Id })).InventoryNegativesList;

                var negative = negatives().Single();
                Assert.Equal(-150m, negative.LowestCumulativeLoose);
                Assert.Equal(-150m, negative.CurrentCumulativeLoose);

                // A correction of +150, dated one hour after the −250, brings the running total to
                // 0. The item is still returned, now with a current total of 0.
                var correction = Adjustment(lead.Id, 150, 0, DateTime.Today.AddDays(-2).AddHours(1));
                correction.AdjustmentType = (int)AdjustmentType.Correction;
                Save(UserId, correction);
                Assert.Equal(0m, negatives().Single().CurrentCumulativeLoose);
                // A later +10 adjustment leaves the item listed with a current total of 10.
                Save(UserId, Adjustment(lead.Id, 10, 0, DateTime.Today));
                Assert.Equal(10m, negatives().Single().CurrentCumulativeLoose);
            }
        }

        [Fact]
        public void PurchasedLineItemGoesIntoTheLinkedInventoryByItsShareOnce()
        {
            using (new TestDatabase())
            {
                var wire = Metal("WIRE", 1m);
                var copper = Item("CU");
                var plastic = Item("PLASTIC");
                var head = new TicketHead { Id = Guid.NewGuid(), CustomerId = Guid.NewGuid(), YardId = YardId, UserId = UserId, DateCreated = DateTime.Today, DateClosed = DateTime.Today };
                var line = new TicketItem { Id = Guid.NewGuid(), TicketHeadId = head.Id, CommodityId = wire.Id, NetWeight = 200, ExtendedAmount = 400, UnitOfMeasure = "LB", DateCreated = DateTime.Today };
                // Two links split the wire line: copper takes 60% of the weight and 90% of the
                // cost, and plastic takes 40% and 10%.
                AddBasics(wire, copper, plastic, head, line,
                    new InventoryCommodityXLink { Id = Guid.NewGuid(), CommodityId = wire.Id, InventoryId = copper.Id, CommodityPercentage = 60, CostPercentage = 90 },
                    new InventoryCommodityXLink { Id = Guid.NewGuid(), CommodityId = wire.Id, InventoryId = plastic.Id, CommodityPercentage = 40, CostPercentage = 10 });
                // The same request is sent twice, yet the totals below match a single posting.
                var request = new SaveInventoryAdjustmentFromLineItemRequest { UserId = UserId, TicketItemIds = new List<Guid> { line.Id } };
                Assert.True(BackOffice.Call(s => s.SaveInventoryAdjustmentFromLineItem(request)).Success);
                BackOffice.Call(s => s.SaveInventoryAdjustmentFromLineItem(request));
                // Worked: for copper, 200 lb × 60% = 120 lb and 400 × 90% = 360 cost. For plastic,
                // 200 × 40% = 80 lb.
                Assert.Equal(120m, Listed(copper.Id).TotalAvailable);
                Assert.Equal(360m, Listed(copper.Id).TotalCost);
                Assert.Equal(80m, Listed(plastic.Id).TotalAvailable);

                // With VoidExisting set, a third call is expected to leave copper at 120 lb, not
                // 240.
                request.VoidExisting = true;
                BackOffice.Call(s => s.SaveInventoryAdjustmentFromLineItem(request));
                Assert.Equal(120m, Listed(copper.Id).TotalAvailable);
            }
        }

        [Fact]
        public void ReceivedTransferAddsItsWeightAtTheSentCost()
        {
            using (new TestDatabase())
            {
                var brass = Item("BR");
                var sent = new TransferSentHead { Id = Guid.NewGuid(), YardId = OtherYardId, ToYardId = YardId, DateCreated = DateTime.Today, ExpectedDate = DateTime.Today };
                // The sent item points at an unrelated inventory id and records 500 lb costing
                // 750. The received item maps 480 lb of it to the North brass item.
                var sentItem = new TransferSentItem { Id = Guid.NewGuid(), TransferSentHeadId = sent.Id, InventoryId = Guid.NewGuid(), NetWeight = 500, Cost = 750, DateCreated = DateTime.Today };
                var received = new TransferReceivedHead { Id = Guid.NewGuid(), TransferSentHeadId = sent.Id, YardId = YardId, DateDelivered = DateTime.Today };
                var item = new TransferReceivedItem { Id = Guid.NewGuid(), TransferReceivedHeadId = received.Id, TransferSentItemId = sentItem.Id, InventoryId = brass.Id, NetWeight = 480, UnitOfMeasure = "LB", DateCreated = DateTime.Today };
                AddBasics(brass, sent, sentItem, received, item);

                Assert.True(BackOffice.Call(s => s.SaveInventoryAdjustmentFromTransferReceivable(new SaveInventoryAdjustmentFromTransferReceivableRequest { UserId = UserId, TransferReceivableIds = new List<Guid> { item.Id } })).Success);
                var listed = Listed(brass.Id);
                // The received weight of 480 is added, but the cost is the sent item's 750, not
                // scaled down to the weight that arrived.
                Assert.Equal(480m, listed.TotalAvailable);
                Assert.Equal(750m, listed.TotalCost);
                // Transfers listed for the North yard name the sending South yard.
                var transfers = BackOffice.Call(s => s.GetYardTransfersByStatus(new GetYardTransfersByStatusRequest { Yards = new List<Guid> { YardId } })).Transfers;
                Assert.Equal("South", transfers.Single().YardName);
            }
        }

        [Fact]
        public void PackMadeFromInventoryMovesItsWeightFromLooseToPackedAndItsVoidMovesItBack()
        {
            using (new TestDatabase())
            {
                var copper = Item("CU");
                AddBasics(copper);
                // The copper starts at 1000 lb costing 3000.
                Save(UserId, Adjustment(copper.Id, 1000, 3000, DateTime.Today.AddDays(-1)));
                // The pack's net weight is gross 450 minus tare 50 = 400 lb.
                var pack = new PackInformation { InventoryId = copper.Id, YardId = YardId, TagNumber = 17, GrossWeight = 450, TareWeight = 50, UnitOfMeasure = "LB", UnitOfMeasureId = PoundId, PackStatus = (int)PackStatus.Closed };
                var request = new SavePackRequest { UserId = UserId, Pack = pack };
                Assert.True(BackOffice.Call(s => s.SavePack(request)).Success);
                Assert.True(BackOffice.Call(s => s.SaveAdjustmentFromPack(new SaveAdjustmentFromPackRequest { UserId = UserId, PackId = request.Pack.Id })).Success);

                // Worked: 400 lb moves from loose to packed, so 1000 − 400 = 600 available and 400
                // packed, while on hand stays 1000.
                var listed = Listed(copper.Id);
                Assert.Equal(600m, listed.TotalAvailable);
                Assert.Equal(400m, listed.TotalPacked);
                Assert.Equal(1000m, listed.TotalOnHand);
                var available = BackOffice.Call(s => s.GetPacksByPackStatus(new GetPacksByPackStatusRequest { PackStatus = PackStatus.Closed, YardIds = new List<Guid> { YardId } })).Packs.Single();
                Assert.Equal(400m, available.NetWeight);
                Assert.Equal("CU", available.InventoryCode);
                // A second pack with tag 17 in the same yard is refused.
                Assert.False(BackOffice.Call(s => s.SavePack(new SavePackRequest { UserId = UserId, Pack = new PackInformation { InventoryId = copper.Id, YardId = YardId, TagNumber = 17 } })).Success);

                // Voiding the pack returns its 400 lb to loose and empties the packed total.
                Assert.True(BackOffice.Call(s => s.VoidPack(new VoidPackRequest { UserId = UserId, PackId = request.Pack.Id })).Success);
                Assert.Equal(1000m, Listed(copper.Id).TotalAvailable);
                Assert.Equal(0m, Listed(copper.Id).TotalPacked);
            }
        }

        [Fact]
        public void ShipmentMeetsTheToleranceOnlyWithinTheItemsShareOfItsWeight()
        {
            using (new TestDatabase())
            {
                var steel = Item("HMS");
                steel.ShippingTolerance = 0.02m;
                AddBasics(steel);
                // Checks one 40000 lb gross line of steel against a given shipment net weight.
                Func<decimal, CheckInventoryTolerancesResponse> check = net => BackOffice.Call(s => s.CheckInventoryTolerances(new CheckInventoryTolerancesRequest
                {
                    ShipmentNetWeight = net,
                    Inventory = new List<InventoryToleranceData> { new InventoryToleranceData { InventoryId = steel.Id, GrossWeight = 40000 } }
                }));
                // Worked: 2% of 40000 allows 800 lb. 40700 is 700 off and passes, while 41000 is
                // 1000 off and fails, with that difference reported.
                Assert.True(check(40700).MeetsTolerance);
                var over = check(41000);
                Assert.False(over.MeetsTolerance);
                Assert.Equal(1000m, over.ShipmentOffBy);
            }
        }

        [Fact]
        public void LockedPackIsRefusedToAnotherUserOrWorkstationUntilUnlockedOrExpired()
        {
            using (new TestDatabase())
            {
                var copper = Item("CU");
                var pack = new Pack { Id = Guid.NewGuid(), InventoryId = copper.Id, YardId = YardId, TagNumber = 5, DateCreated = DateTime.Today };
                AddBasics(copper, pack);
                // Locks the pack as a given user from a given workstation.
                Func<Guid, string, LockPackResponse> lockAs = (user, workstation) => BackOffice.Call(s => s.LockPack(new LockPackRequest { PackId = pack.Id, UserId = user, Workstation = workstation }));

                // The scale user locks first, on scale1. The office user is then refused, and the
                // same scale user on scale2 gets its own lock state.
                Assert.True(lockAs(UserId, "scale1").Success);
                var refused = lockAs(OtherUserId, "office1");
                Assert.False(refused.Success);
                Assert.Equal(ItemLockEnum.ItemIsLocked, refused.PackLockEnum);
                Assert.Equal(ItemLockEnum.ItemIsLockedByCurrentUserOnDifferentWorkstation, lockAs(UserId, "scale2").PackLockEnum);
                // The check reads back the lock holder's user name and workstation.
                var check = BackOffice.Call(s => s.CheckPackLock(new CheckPackLockRequest { PackId = pack.Id, UserId = OtherUserId, TimeLimit = 4 }));
                Assert.Equal("scale", check.PackLockedBy);
                Assert.Equal("scale1", check.PackLockedWorkstation);
                // Getting the pack with LockPack set fails for the other user while the lock is
                // held.
                Assert.False(BackOffice.Call(s => s.GetPack(new GetPackRequest { PackId = pack.Id, LockPack = true, UserId = OtherUserId, Workstation = "office1" })).Success);
                // The locked pack list shows the pack by its tag number, 5.
                Assert.Equal(5, BackOffice.Call(s => s.GetAllLockedPacks(new GetAllLockedPacksRequest())).LockedPacks.Single().PackNumber);

                // An unlock by the office user, who does not hold the lock, is reported as an
                // administrator unlock. After it, that user can lock the pack.
                Assert.Equal(ItemLockEnum.ItemUnlockedByAdministrator, BackOffice.Call(s => s.UnlockPack(new UnlockPackRequest { PackId = pack.Id, UserId = OtherUserId })).PackLockEnum);
                Assert.True(lockAs(OtherUserId, "office1").Success);
                using (var context = new FenlaRaEntities())
                {
                    // Backdating the lock by five hours lets the original user lock again,
                    // although the office user still holds it.
                    context.Packs.Single().PackLockedOn = DateTime.Now.AddHours(-5);
                    context.SaveChanges();
                }
                Assert.True(lockAs(UserId, "scale1").Success);
                // UnlockAllPacks, run by the office user, leaves no locked packs. Locking an
                // unknown id then reports the pack as missing.
                Assert.True(BackOffice.Call(s => s.UnlockAllPacks(new UnlockAllPacksRequest { UserId = OtherUserId })).Success);
                Assert.Empty(BackOffice.Call(s => s.GetAllLockedPacks(new GetAllLockedPacksRequest())).LockedPacks);
                Assert.Equal(ItemLockEnum.ItemDoesNotExist, BackOffice.Call(s => s.LockPack(new LockPackRequest { PackId = Guid.NewGuid(), UserId = UserId })).PackLockEnum);
            }
        }

        [Fact]
        public void InventoryLockedForCalculationByAnotherUserRefusesAdjustments()
        {
            using (new TestDatabase())
            {
                var copper = Item("CU");
                // A calculation lock on the copper item is held by the office user.
                AddBasics(copper, new InventoryAdjustmentLocking { Id = Guid.NewGuid(), InventoryId = copper.Id, LockedByUserId = OtherUserId, DateLocked = DateTime.Now });
                // The scale user's save is refused, and the response names the lock holder and the
                // item's print description.
                var refused = Save(UserId, Adjustment(copper.Id, 10, 0, DateTime.Today));
                Assert.False(refused.Success);
                Assert.Equal("office", refused.InventoryAdjustmentLockInfo.LockedByUser);
                Assert.Equal("CU scrap", refused.InventoryAdjustmentLockInfo.InventoryName);
                // The lock holder's own save goes through, and the single lock row stays in place.
                Assert.True(Save(OtherUserId, Adjustment(copper.Id, 10, 0, DateTime.Today)).Success);
                using (var context = new FenlaRaEntities()) Assert.Equal(1, context.InventoryAdjustmentLockings.Count());
            }
        }

        [Fact]
        public void RollingTheMonthCarriesTheTotalsForwardOnce()
        {
            using (new TestDatabase())
            {
                var copper = Item("CU");
                AddBasics(copper);
                // This is the first day of the previous month; the 800 lb adjustment falls on its
                // fourth day.
                var lastMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
                Save(UserId, Adjustment(copper.Id, 800, 1600, lastMonth.AddDays(3)));
                // The range runs from that first day to the day before the current month begins,
                // which covers the whole previous month.
                var roll = new SaveRollInventoryMonthRequest { UserId = UserId, YardId = YardId, BeginningDate = lastMonth, EndDate = lastMonth.AddMonths(1).AddDays(-1) };
                Assert.True(BackOffice.Call(s => s.SaveRollInventoryMonth(roll)).Success);
                // Rolling the same month a second time is refused.
                Assert.False(BackOffice.Call(s => s.SaveRollInventoryMonth(roll)).Success);

                // After the roll, the yard's latest month is the current month, given as two-digit
                // month text.
                var month = BackOffice.Call(s => s.GetLatestInventoryMonthByYard(new GetLatestInventoryMonthByYardRequest { YardId = YardId })).Month;
                Assert.Equal(DateTime.Today.ToString("MM"), month.CurrentInventoryMonth);
                // The beginning-of-month adjustment for the item carries the previous month's
                // totals forward: 800 lb and a cost of 1600.
                var beginning = BackOffice.Call(s => s.GetInventoryBeginningMonthAdjustment(new GetInventoryBeginningMonthAdjustmentRequest { InventoryId = copper.Id }));
                Assert.True(beginning.WasAdjustmentFound);
                Assert.Equal(800m, beginning.InventoryAdjustmentInformation.CumulativeLoose);
                Assert.Equal(1600m, beginning.InventoryAdjustmentInformation.CumulativeCost);
            }
        }
    }
}
