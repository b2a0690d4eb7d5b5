using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.PriceList;
using Xunit;

namespace FenlaRa.Tests
{
    public class Area5Tests
    {
        private static readonly Guid YardId = Guid.NewGuid();
        private static readonly Guid UserId = Guid.NewGuid();

        private static Inventory Item(string code)
        {
            return new Inventory { Id = Guid.NewGuid(), YardId = YardId, Code = code, PrintDescription = code + " scrap", DefaultUom = "LB", LastModifiedDate = DateTime.Now };
        }

        private static InventoryAdjustmentInformation Adjustment(Guid inventoryId, decimal loose, decimal cost, DateTime date)
        {
            return new InventoryAdjustmentInformation { Id = Guid.NewGuid(), InventoryId = inventoryId, AdjustmentType = (int)AdjustmentType.Adjustment, LooseWeight = loose, Cost = cost, UnitOfMeasure = "LB", DateOfAdjustment = date };
        }

        private static InventoryListInformation Listed(Guid inventoryId)
        {
            return BackOffice.Call(s => s.GetInventoryList(new GetInventoryListRequest { Yards = new List<Guid> { YardId } })).InventoryItems.Single(i => i.Id == inventoryId);
        }

        [Fact]
        public void AdjustmentChangesTheAvailableQuantityAndTheAverageCost()
        {
            using (new TestDatabase())
            {
                var copper = Item("CU");
                BackOffice.Add(new Yard { Id = YardId, Name = "North", CreationDate = DateTime.Now }, new User { Id = UserId, UserName = "scale" }, copper);

                var saved = BackOffice.Call(s => s.SaveInventoryAdjustments(new SaveInventoryAdjustmentsRequest
                {
                    UserId = UserId,
                    InventoryAdjustments = new List<InventoryAdjustmentInformation> { Adjustment(copper.Id, 1000, 2500, DateTime.Today.AddDays(-2)) }
                }));
                Assert.True(saved.Success, saved.FailureInformation);
                var removal = BackOffice.Call(s => s.SaveInventoryAdjustments(new SaveInventoryAdjustmentsRequest
                {
                    UserId = UserId,
                    InventoryAdjustments = new List<InventoryAdjustmentInformation> { Adjustment(copper.Id, -400, 0, DateTime.Today.AddDays(-1)) }
                }));
                Assert.True(removal.Success, removal.FailureInformation);

                var listed = Listed(copper.Id);
                Assert.Equal(600m, listed.TotalAvailable);
                Assert.Equal(600m, listed.TotalOnHand);
                Assert.Equal(1500m, listed.TotalCost);
                Assert.Equal(2.5m, listed.AverageCost);
            }
        }
    }
}
