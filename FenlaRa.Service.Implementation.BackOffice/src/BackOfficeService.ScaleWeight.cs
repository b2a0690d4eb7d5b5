/*
 * Totals gross and tare weight per scale for the non-void items of one ticket, matching request.Id
 * against TicketHeadId.
 */
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region ScaleWeight
        public ScaleWeightsListResponse ScaleWeightsList(ScaleWeightsListRequest request)
        {
            return Run(request, context =>
            {
                var voided = (int)TicketItemStatus.Void;
                var response = new ScaleWeightsListResponse { Success = true };
                // The rows are loaded before grouping, so grouping and summing run in memory.
                // Items with no scale are grouped under an empty name, which sorts first.
                response.ScaleWeightsList = context.TicketItems.Where(i => i.TicketHeadId == request.Id && i.TicketItemStatus != voided).ToList()
                    .GroupBy(i => i.ScaleUsed ?? string.Empty).OrderBy(g => g.Key)
                    .Select(g => new ScaleWeightsInformation { ScaleName = g.Key, GrossWeight = g.Sum(i => i.GrossWeight), TareWeight = g.Sum(i => i.TareWeight) }).ToList();
                return response;
            });
        }
        #endregion
    }
}
