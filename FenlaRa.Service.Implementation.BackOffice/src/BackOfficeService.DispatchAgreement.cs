/*
 * Saves, reads, lists and searches dispatch agreements. The list and search methods share one
 * filter and one mapper: the filter narrows a query by customer, address, priority and active
 * state, and the mapper orders the result by agreement number and shapes it for display. Saving
 * checks the input, then creates the agreement when its id is unknown, numbers it after the
 * highest existing number, copies the editable fields and saves at once. Reading copies the stored
 * fields back and turns the stored integers into the RentalPeriodType and PriorityType enums.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region DispatchAgreement
        public SaveDispatchAgreementResponse SaveDispatchAgreement(SaveDispatchAgreementRequest request)
        {
            return Run(request, context =>
            {
                var info = request.DispatchAgreement;
                if (info.CustomerId == Guid.Empty) return new SaveDispatchAgreementResponse { FailureInformation = "Select a customer" };
                if (info.CommodityId == Guid.Empty) return new SaveDispatchAgreementResponse { FailureInformation = "Select a commodity" };
                // DateTime.MinValue as the end date means the agreement has no end, so the order
                // check is skipped for it.
                if (info.EndDate != DateTime.MinValue && info.EndDate < info.BeginDate) return new SaveDispatchAgreementResponse { FailureInformation = "The agreement ends before it begins" };
                var agreement = context.DispatchAgreements.FirstOrDefault(a => a.Id == info.Id);
                if (agreement == null)
                {
                    // An unknown non-empty id is kept for the new agreement; only an empty id gets
                    // a fresh Guid. It is written back into the request's information as well as
                    // used for the new row.
                    if (info.Id == Guid.Empty) info.Id = Guid.NewGuid();
                    // The new number is one above the current highest, or 1 when no agreements
                    // exist. The creator is the given user, and when that is empty,
                    // DispatchRequestUser(request) is used.
                    agreement = new DispatchAgreement
                    {
                        Id = info.Id, DateCreated = DateTime.Now, CreatedByUserId = info.CreatedByUserId != Guid.Empty ? info.CreatedByUserId : DispatchRequestUser(request),
                        DispatchAgreementNumber = (context.DispatchAgreements.Max(a => (long?)a.DispatchAgreementNumber) ?? 0) + 1
                    };
                    context.DispatchAgreements.Add(agreement);
                }
                // The identity and creation fields are excluded, so an update cannot overwrite the
                // number, id or creation stamp. The two enums are then stored as integers below.
                Mapper.Map(info, agreement, new MappingOptions { ExcludedFields = new List<string> { "Id", "DispatchAgreementNumber", "DateCreated", "CreatedByUserId" } });
                agreement.RentalPeriodType = (int)info.RentalPeriodType;
                agreement.PriorityType = (int)info.PriorityType;
                // Unlike the other writers, this method always saves and has no BypassSave.
                context.SaveChanges();
                return new SaveDispatchAgreementResponse { Success = true };
            });
        }

        public GetDispatchAgreementResponse GetDispatchAgreement(GetDispatchAgreementRequest request)
        {
            return Run(request, context =>
            {
                var agreement = context.DispatchAgreements.FirstOrDefault(a => a.Id == request.DispatchAgreementId);
                if (agreement == null) return new GetDispatchAgreementResponse { FailureInformation = "Agreement not found" };
                var response = new GetDispatchAgreementResponse { Success = true };
                // The stored fields are copied onto the DispatchAgreement object that the new
                // response provides.
                Mapper.Map(agreement, response.DispatchAgreement);
                response.DispatchAgreement.RentalPeriodType = (RentalPeriodType)agreement.RentalPeriodType;
                response.DispatchAgreement.PriorityType = (PriorityType)agreement.PriorityType;
                return response;
            });
        }

        public GetDispatchAgreementListResponse GetDispatchAgreementList(GetDispatchAgreementListRequest request)
        {
            return Run(request, context => new GetDispatchAgreementListResponse
            {
                DispatchAgreements = DispatchAgreementListOf(DispatchAgreementFilter(context.DispatchAgreements, request.CustomerId, request.CustomerAddressId, request.PriorityTypes, request.IncludeInactive)), Success = true
            });
        }

        public SearchDispatchAgreementResponse SearchDispatchAgreement(SearchDispatchAgreementRequest request)
        {
            return Run(request, context =>
            {
                var text = request.SearchText ?? string.Empty;
                // A null search text is treated as empty. Matching looks at the agreement number
                // as text, the notes, the customer's company and last name, and the commodity's
                // print description, and the shared filter then applies on top.
                var agreements = context.DispatchAgreements.Where(a => a.DispatchAgreementNumber.ToString().Contains(text) || a.Notes.Contains(text) || a.Customer.Company.Contains(text) || a.Customer.LastName.Contains(text) || a.Commodity.PrintDescription.Contains(text));
                return new SearchDispatchAgreementResponse { DispatchAgreements = DispatchAgreementListOf(DispatchAgreementFilter(agreements, request.CustomerId, request.CustomerAddressId, request.PriorityTypes, request.IncludeInactive)), Success = true };
            });
        }
        #endregion

        /// <summary>
        /// Each filter is skipped when its argument is empty: Guid.Empty for the customer, a null
        /// or empty address id, a null or empty priority list. Disabled agreements are dropped
        /// unless includeInactive is set.
        /// </summary>
        private static IQueryable<DispatchAgreement> DispatchAgreementFilter(IQueryable<DispatchAgreement> agreements, Guid customerId, Guid? customerAddressId, List<int> priorityTypes, bool includeInactive)
        {
            if (customerId != Guid.Empty) agreements = agreements.Where(a => a.CustomerId == customerId);
            if (customerAddressId.HasValue && customerAddressId.Value != Guid.Empty) agreements = agreements.Where(a => a.CustomerAddressId == customerAddressId.Value);
            if (priorityTypes != null && priorityTypes.Count > 0) agreements = agreements.Where(a => priorityTypes.Contains(a.PriorityType));
            if (!includeInactive) agreements = agreements.Where(a => !a.IsDisabled);
            return agreements;
        }

        private static List<DispatchAgreementListInformation> DispatchAgreementListOf(IQueryable<DispatchAgreement> agreements)
        {
            // ToList runs the ordered query first, so the projection runs in memory and can call
            // the DispatchAddressLine and DispatchCustomerName helpers. A missing customer,
            // commodity or container type shows as an empty string, and a missing address id as
            // Guid.Empty.
            return agreements.OrderBy(a => a.DispatchAgreementNumber).ToList().Select(a => new DispatchAgreementListInformation
            {
                Id = a.Id, BeginDate = a.BeginDate, CustomerAddressId = a.CustomerAddressId ?? Guid.Empty,
                CustomerAddress = DispatchAddressLine(a.CustomerAddress), CustomerId = a.CustomerId, Customer = a.Customer == null ? string.Empty : DispatchCustomerName(a.Customer),
                CommodityId = a.CommodityId, Commodity = a.Commodity == null ? string.Empty : a.Commodity.PrintDescription, ExpectedDaysBetweenSwaps = a.ExpectedDaysBetweenSwaps,
                ContainerTypeId = a.ContainerTypeId, ContainerType = a.DispatchContainerType == null ? string.Empty : a.DispatchContainerType.Type, ContainerCount = a.ContainerCount,
                EndDate = a.EndDate, PriorityType = a.PriorityType, IsDisabled = a.IsDisabled, DispatchAgreementNumber = a.DispatchAgreementNumber, WorkOrderNotes = a.WorkOrderNotes,
                OriginatingYardId = a.OriginatingYardId
            }).ToList();
        }
    }
}
