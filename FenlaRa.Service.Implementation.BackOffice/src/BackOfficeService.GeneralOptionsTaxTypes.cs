/*
 * Manages the sales tax types and lists the taxes that use them. SaveTaxTypes takes the request as
 * the full wanted list: stored types missing from it are deleted, matching ones are updated and
 * unknown ones are added, all in one context and saved once at the end. The read methods share
 * GeneralOptionsSalesTaxes to shape tax rows, and each runs inside Run with its own context.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region GeneralOptionsTaxTypes
        public SaveTaxTypesResponse SaveTaxTypes(SaveTaxTypesRequest request)
        {
            return Run(request, context =>
            {
                // A null list counts as empty, which asks to delete every stored type; that fails
                // if any of them is in use.
                var types = request.SalesTaxTypes ?? new List<SalesTaxTypeInformation>();
                // Names are checked before the duplicate test because that test calls Trim on each
                // name.
                if (types.Any(t => string.IsNullOrWhiteSpace(t.Name))) return new SaveTaxTypesResponse { FailureInformation = "Each tax type needs a name" };
                // Duplicates are found after trimming and upper-casing, so "State" and " state "
                // collide.
                if (types.GroupBy(t => t.Name.Trim().ToUpperInvariant()).Any(g => g.Count() > 1)) return new SaveTaxTypesResponse { FailureInformation = "Tax type names must be unique" };
                var stored = context.SalesTaxTypes.ToList();
                // Types are matched by Id; ToList takes a snapshot so the set can be changed
                // inside the loop.
                foreach (var removed in stored.Where(s => types.All(t => t.Id != s.Id)).ToList())
                {
                    // The Id is copied to a local so the query below compares against a plain
                    // value.
                    var removedId = removed.Id;
                    // The first removed type that a tax still uses stops the whole save;
                    // SaveChanges is not reached, so nothing is written.
                    if (context.SalesTaxes.Any(t => t.SalesTaxTypeId == removedId))
                        return new SaveTaxTypesResponse { FailureInformation = "Tax type " + removed.Name + " is used by a tax" };
                    context.SalesTaxTypes.Remove(removed);
                }
                foreach (var information in types)
                {
                    var type = stored.FirstOrDefault(s => s.Id == information.Id);
                    if (type == null)
                    {
                        // A client-chosen Id is kept so a caller can refer to the new type;
                        // Guid.Empty gets a fresh Guid.
                        type = new SalesTaxType { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id };
                        context.SalesTaxTypes.Add(type);
                    }
                    // The name is stored trimmed, the same form the duplicate check compared.
                    type.Name = information.Name.Trim();
                    type.Description = information.Description;
                }
                if (!request.BypassSave) context.SaveChanges();
                return new SaveTaxTypesResponse { Success = true };
            });
        }

        public GetTaxTypesResponse GetTaxTypes(GetTaxTypesRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetTaxTypesResponse { Success = true };
                // ToList ends the type query before the loop starts the per-type tax queries.
                foreach (var type in context.SalesTaxTypes.OrderBy(t => t.Name).ToList())
                {
                    var typeId = type.Id;
                    response.SalesTaxTypes.Add(new SalesTaxTypeInformation
                    {
                        Id = type.Id,
                        Name = type.Name,
                        Description = type.Description,
                        RelatedTaxes = request.IncludeRelatedTaxes ? GeneralOptionsSalesTaxes(context, context.SalesTaxes.Where(t => t.SalesTaxTypeId == typeId)) : null
                    });
                }
                return response;
            });
        }

        public GetTaxesByTypeIdResponse GetTaxesByTypeId(GetTaxesByTypeIdRequest request)
        {
            return Run(request, context => new GetTaxesByTypeIdResponse { SalesTaxes = GeneralOptionsSalesTaxes(context, context.SalesTaxes.Where(t => t.SalesTaxTypeId == request.TaxTypeId)), Success = true });
        }

        public GetTaxesResponse GetTaxes(GetTaxesRequest request)
        {
            return Run(request, context =>
            {
                // Guid.Empty here means all yards, unlike GetSalesTaxList, which always filters by
                // yard.
                var taxes = request.YardId == Guid.Empty ? context.SalesTaxes : context.SalesTaxes.Where(t => t.YardId == request.YardId);
                return new GetTaxesResponse { Taxes = GeneralOptionsSalesTaxes(context, taxes), Success = true };
            });
        }
        #endregion
    }
}
