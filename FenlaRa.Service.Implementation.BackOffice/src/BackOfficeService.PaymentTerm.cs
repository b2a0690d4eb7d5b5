/*
 * Lists, reads, saves and deletes payment terms, and works out a due date from a term. A term
 * counts as in use while any customer refers to it as pay or billing terms. That test feeds the
 * InUse flag on read and blocks deletion. Saving keeps names unique and, when a term is made
 * default, clears the flag on every other stored term. GetPaymentTermDueDate picks the given term
 * or else the default one and hands it to PaymentTermDueDate, which applies the term's rule and
 * then its grace days.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region PaymentTerm
        public GetPaymentTermListResponse GetPaymentTermList(GetPaymentTermListRequest request)
        {
            // ToList runs the ordered query first, so the projection into list items happens in
            // memory.
            return Run(request, context => new GetPaymentTermListResponse
            {
                Success = true,
                Terms = context.PaymentTerms.OrderBy(t => t.Name).ToList()
                    .Select(t => new PaymentTermListInformation { Id = t.Id, Name = t.Name, Value = t.Value, Grace = t.Grace, IsDefault = t.IsDefault }).ToList()
            });
        }

        public GetPaymentTermResponse GetPaymentTerm(GetPaymentTermRequest request)
        {
            return Run(request, context =>
            {
                var term = context.PaymentTerms.FirstOrDefault(t => t.Id == request.Id);
                if (term == null) return new GetPaymentTermResponse { FailureInformation = "Payment term not found" };
                var response = new GetPaymentTermResponse { Success = true };
                Mapper.Map(term, response.Term);
                // InUse tells the client whether the term can be deleted, using the same test
                // DeletePaymentTerm applies.
                response.Term.InUse = PaymentTermInUse(context, term.Id);
                return response;
            });
        }

        public SavePaymentTermResponse SavePaymentTerm(SavePaymentTermRequest request)
        {
            return Run(request, context =>
            {
                var info = request.Term;
                if (string.IsNullOrWhiteSpace(info.Name)) return new SavePaymentTermResponse { FailureInformation = "A payment term needs a name" };
                // The name check excludes the term being saved, so saving it under its current
                // name is not a duplicate.
                if (context.PaymentTerms.Any(t => t.Id != info.Id && t.Name == info.Name))
                    return new SavePaymentTermResponse { FailureInformation = "A payment term with this name already exists" };
                var term = context.PaymentTerms.FirstOrDefault(t => t.Id == info.Id);
                if (term == null)
                {
                    // An unknown non-empty Id is kept for the new term; an empty one gets a fresh
                    // Guid.
                    term = new PaymentTerm { Id = info.Id == Guid.Empty ? Guid.NewGuid() : info.Id };
                    context.PaymentTerms.Add(term);
                }
                term.Name = info.Name;
                // The abbreviation is set only while empty, from the first ten characters of the
                // name, e.g. "Net 30 days total" gives "Net 30 day"; a later rename leaves it as
                // it was.
                if (string.IsNullOrEmpty(term.Abbreviation)) term.Abbreviation = info.Name.Length > 10 ? info.Name.Substring(0, 10) : info.Name;
                term.Value = info.Value;
                term.Grace = info.Grace;
                term.PaymentRule = info.PaymentRule;
                term.IsDefault = info.IsDefault;
                // Making this term default clears IsDefault on all other stored terms.
                if (info.IsDefault)
                    foreach (var other in context.PaymentTerms.Where(t => t.Id != term.Id && t.IsDefault).ToList()) other.IsDefault = false;
                if (!request.BypassSave) context.SaveChanges();
                return new SavePaymentTermResponse { Success = true };
            });
        }

        public DeletePaymentTermResponse DeletePaymentTerm(DeletePaymentTermRequest request)
        {
            return Run(request, context =>
            {
                var term = context.PaymentTerms.FirstOrDefault(t => t.Id == request.Id);
                if (term == null) return new DeletePaymentTermResponse { FailureInformation = "Payment term not found" };
                // A term still referenced by a customer is kept.
                if (PaymentTermInUse(context, term.Id)) return new DeletePaymentTermResponse { FailureInformation = "The payment term is in use by a customer" };
                context.PaymentTerms.Remove(term);
                if (!request.BypassSave) context.SaveChanges();
                return new DeletePaymentTermResponse { Success = true };
            });
        }

        public GetPaymentTermDueDateResponse GetPaymentTermDueDate(GetPaymentTermDueDateRequest request)
        {
            return Run(request, context =>
            {
                // A missing or empty term id falls back to the default term.
                var term = request.PaymentTermId.HasValue && request.PaymentTermId.Value != Guid.Empty
                    ? context.PaymentTerms.FirstOrDefault(t => t.Id == request.PaymentTermId.Value)
                    : context.PaymentTerms.FirstOrDefault(t => t.IsDefault);
                // The time of day is dropped so all rules work on whole dates.
                var start = request.StartDate.Date;
                // With no term at all, the due date is the start date itself, with no grace.
                if (term == null) return new GetPaymentTermDueDateResponse { Success = true, DueDate = start };
                return new GetPaymentTermDueDateResponse { Success = true, DueDate = PaymentTermDueDate(term, start) };
            });
        }
        #endregion

        #region PaymentTerm helpers
        private static bool PaymentTermInUse(FenlaRaEntities context, Guid termId)
        {
            return context.Customers.Any(c => c.PayTermsId == termId || c.BillingTermsId == termId);
        }

        /// <summary>The due date a term gives a document of the start date, its grace days added.</summary>
        private static DateTime PaymentTermDueDate(PaymentTerm term, DateTime start)
        {
            // The last day of the start month, used by both end-of-month rules.
            var endOfMonth = new DateTime(start.Year, start.Month, DateTime.DaysInMonth(start.Year, start.Month));
            DateTime due;
            switch ((PaymentRule)term.PaymentRule)
            {
                case PaymentRule.Number_of_Days:
                    // Example: Value 30 from the 10th of a 31-day month gives the 9th of the next
                    // month.
                    due = start.AddDays(term.Value);
                    break;
                case PaymentRule.Day_of_Week:
                    // Value is a DayOfWeek number with Sunday as 0. The inner % can be negative in
                    // C#, so 7 is added and % applied again to get 0 to 6 days ahead. Example: a
                    // start on Wednesday (3) with Value 1 gives ((1-3)%7+7)%7 = 5, the next
                    // Monday; a start already on that day is due the same day.
                    due = start.AddDays(((term.Value - (int)start.DayOfWeek) % 7 + 7) % 7);
                    break;
                case PaymentRule.Day_of_Month:
                    // Days below 1 are raised to 1 and days past the month end are clamped to the
                    // last day, e.g. Value 31 in a 30-day month gives the 30th.
                    var day = Math.Max(1, term.Value);
                    due = new DateTime(start.Year, start.Month, Math.Min(day, DateTime.DaysInMonth(start.Year, start.Month)));
                    // A day already passed in the start month rolls to that day of the next month,
                    // clamped again; e.g. Value 15 from the 20th gives the 15th of the next month.
                    if (due < start)
                    {
                        var next = start.AddMonths(1);
                        due = new DateTime(next.Year, next.Month, Math.Min(day, DateTime.DaysInMonth(next.Year, next.Month)));
                    }
                    break;
                case PaymentRule.End_of_Month:
                    due = endOfMonth;
                    break;
                case PaymentRule.DaysBack:
                    due = start.AddDays(-term.Value);
                    break;
                case PaymentRule.DaysBackFromEndOfMonth:
                    // Example: Value 5 in a 30-day month gives the 25th.
                    due = endOfMonth.AddDays(-term.Value);
                    break;
                default:
                    // Unknown rules leave the start date as the base.
                    due = start;
                    break;
            }
            // Grace days are added after every rule, the default one included.
            return due.AddDays(term.Grace);
        }
        #endregion
    }
}
