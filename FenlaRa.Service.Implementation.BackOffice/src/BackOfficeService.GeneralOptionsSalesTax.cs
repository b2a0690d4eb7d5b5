/*
 * Lists the sales taxes of one yard, narrowed to a single tax when the request carries an Id, and
 * shapes them through GeneralOptionsSalesTaxes inside the context that Run supplies.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region GeneralOptionsSalesTax
        public GetSalesTaxListResponse GetSalesTaxList(GetSalesTaxListRequest request)
        {
            return Run(request, context =>
            {
                var taxes = context.SalesTaxes.Where(t => t.YardId == request.YardId);
                // Guid.Empty means no Id filter, so every tax of the yard is returned; a non-empty
                // Id that belongs to another yard gives an empty list.
                if (request.Id != Guid.Empty) taxes = taxes.Where(t => t.Id == request.Id);
                return new GetSalesTaxListResponse { SalesTaxes = GeneralOptionsSalesTaxes(context, taxes), Success = true };
            });
        }
        #endregion
    }
}
