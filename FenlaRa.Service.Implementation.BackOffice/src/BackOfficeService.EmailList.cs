/*
 * Serves the back office's email lists: searching and reading them, adding, updating and deleting
 * them, and linking lists to other records by reference id. Each public method does its work
 * inside Run with a context. A success response sets Success, while a failure response sets only
 * FailureInformation. Reads go through EmailListsOf, which loads the lists by name and fills each
 * with its addresses in one extra query. Adds and updates go through EmailListSave, which checks
 * the name, copies the fields and rebuilds the list's address links; the caller then stamps the
 * date and saves unless BypassSave is set.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region EmailList
        public GetEmailListInformationListResponse GetEmailListInformationList(GetEmailListInformationListRequest request)
        {
            return Run(request, context =>
            {
                IQueryable<EmailList> query = context.EmailLists;
                // A null or empty search string returns every list; otherwise a list matches when
                // either its name or its description contains the string.
                if (!string.IsNullOrEmpty(request.SearchString)) query = query.Where(l => l.Name.Contains(request.SearchString) || l.Description.Contains(request.SearchString));
                // Passing false keeps inactive addresses in each list.
                return new GetEmailListInformationListResponse { Success = true, EmailListInformationList = EmailListsOf(context, query, false) };
            });
        }

        public GetEmailListInformationResponse GetEmailListInformation(GetEmailListInformationRequest request)
        {
            return Run(request, context =>
            {
                // ActiveOnly filters only the addresses inside the list, not the list itself, so
                // an inactive list is still found by its Id.
                var list = EmailListsOf(context, context.EmailLists.Where(l => l.Id == request.Id), request.ActiveOnly).FirstOrDefault();
                if (list == null) return new GetEmailListInformationResponse { FailureInformation = "Email list not found" };
                return new GetEmailListInformationResponse { Success = true, EmailListInformation = list };
            });
        }

        public GetEmailListInformationListByIdsResponse GetEmailListInformationListByIds(GetEmailListInformationListByIdsRequest request)
        {
            return Run(request, context =>
            {
                // A null id list is read as empty, which gives an empty answer that still reports
                // success.
                var ids = request.EmailListIds ?? new List<Guid>();
                return new GetEmailListInformationListByIdsResponse { Success = true, EmailListInformationList = EmailListsOf(context, context.EmailLists.Where(l => ids.Contains(l.Id)), false) };
            });
        }

        public UpdateEmailListInformationResponse UpdateEmailListInformation(UpdateEmailListInformationRequest request)
        {
            return Run(request, context =>
            {
                var information = request.EmailListInformation;
                var list = context.EmailLists.FirstOrDefault(l => l.Id == information.Id);
                if (list == null) return new UpdateEmailListInformationResponse { FailureInformation = "Email list not found" };
                // A non-null answer from EmailListSave is the reason for refusing the update; it
                // is returned as the failure, and this method does not call SaveChanges.
                var failure = EmailListSave(context, list, information);
                if (failure != null) return new UpdateEmailListInformationResponse { FailureInformation = failure };
                list.DateModified = DateTime.Now;
                // With BypassSave the changes stay pending on the context for the caller to save.
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateEmailListInformationResponse { Success = true };
            });
        }

        public AddEmailListInformationResponse AddEmailListInformation(AddEmailListInformationRequest request)
        {
            return Run(request, context =>
            {
                var information = request.EmailListInformation;
                // An Id already on file is refused. When no Id is sent, the new list gets a fresh
                // Guid instead.
                if (context.EmailLists.Any(l => l.Id == information.Id)) return new AddEmailListInformationResponse { FailureInformation = "The email list already exists" };
                var list = new EmailList { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id, DateCreated = DateTime.Now };
                var failure = EmailListSave(context, list, information);
                if (failure != null) return new AddEmailListInformationResponse { FailureInformation = failure };
                // The list joins the context only after EmailListSave has accepted it.
                context.EmailLists.Add(list);
                if (!request.BypassSave) context.SaveChanges();
                return new AddEmailListInformationResponse { Success = true };
            });
        }

        public DeleteEmailListInformationResponse DeleteEmailListInformation(DeleteEmailListInformationRequest request)
        {
            // The list's address links and its links to contracts, batches and the like go with it; the addresses stay.
            return Run(request, context =>
            {
                var list = context.EmailLists.FirstOrDefault(l => l.Id == request.Id);
                if (list == null) return new DeleteEmailListInformationResponse { FailureInformation = "Email list not found" };
                // The link rows are read into a list before removal, so the query is not
                // enumerated while the set changes. The addresses themselves are not removed.
                foreach (var link in context.EmailXLinks.Where(x => x.ListId == list.Id).ToList()) context.EmailXLinks.Remove(link);
                foreach (var link in context.EmailListXLinks.Where(x => x.ListId == list.Id).ToList()) context.EmailListXLinks.Remove(link);
                context.EmailLists.Remove(list);
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteEmailListInformationResponse { Success = true };
            });
        }

        public AddEmailListsXLinkResponse AddEmailListsXLink(AddEmailListsXLinkRequest request)
        {
            // The lists chosen for the reference (a contract, a batch report email...) become its lists.
            return Run(request, context =>
            {
                var ids = request.EmailListIdList ?? new List<Guid>();
                // Every requested id must name an existing list. The ids found on file are
                // subtracted from the request, and anything left means a list is missing. Example:
                // a request of {A, B} with only A on file leaves B, so the call fails and no links
                // change. An empty request passes and clears the reference's links of that type.
                var missing = ids.Except(context.EmailLists.Where(l => ids.Contains(l.Id)).Select(l => l.Id).ToList()).Any();
                if (missing) return new AddEmailListsXLinkResponse { FailureInformation = "Email list not found" };
                EmailListLinksReplace(context, request.RefId, request.Type, ids);
                if (!request.BypassSave) context.SaveChanges();
                return new AddEmailListsXLinkResponse { Success = true };
            });
        }

        public GetEmailListsXLinkResponse GetEmailListsXLink(GetEmailListsXLinkRequest request)
        {
            return Run(request, context =>
            {
                // Links are matched on RefId alone, so lists linked under any type are returned,
                // each once.
                var listIds = context.EmailListXLinks.Where(x => x.RefId == request.RefId).Select(x => x.ListId).ToList();
                return new GetEmailListsXLinkResponse { Success = true, EmailListInformationList = EmailListsOf(context, context.EmailLists.Where(l => listIds.Contains(l.Id)), false) };
            });
        }

        /// <summary>The lists with their addresses (only active addresses when activeOnly), by name.</summary>
        private static List<EmailListInformation> EmailListsOf(FenlaRaEntities context, IQueryable<EmailList> query, bool activeOnly)
        {
            // The lists are materialised first so that their ids can fetch the addresses of all of
            // them in a single query, rather than one query per list.
            var lists = query.OrderBy(l => l.Name).ToList();
            var listIds = lists.Select(l => l.Id).ToList();
            // When activeOnly is false, the IsActive test always passes and every linked address
            // is loaded.
            var links = context.EmailXLinks.Where(x => listIds.Contains(x.ListId) && (!activeOnly || x.Email.IsActive))
                .Select(x => new { x.ListId, x.Type, x.Email }).ToList();
            return lists.Select(l =>
            {
                var information = new EmailListInformation
                {
                    Id = l.Id, YardId = l.YardId, Name = l.Name, Description = l.Description, IsActive = l.IsActive,
                    DateCreated = l.DateCreated, DateModified = l.DateModified
                };
                // Within a list, addresses are ordered by link type, then by address name.
                foreach (var link in links.Where(x => x.ListId == l.Id).OrderBy(x => x.Type).ThenBy(x => x.Email.Name))
                {
                    var email = EmailToInformation(context, link.Email, false);
                    // The send type comes from the link, not the address, so one address can
                    // appear several times in a list with different send types.
                    email.SendType = (EmailSendType)link.Type;
                    information.EmailInformationList.Add(email);
                }
                // EmailCount counts entries, so an address linked under two send types counts
                // twice.
                information.EmailCount = information.EmailInformationList.Count;
                return information;
            }).ToList();
        }

        /// <summary>
        /// Copies the list's fields and makes its addresses those sent, each with its send type; an address
        /// not yet on file is added as a custom one. Answers why not, else null.
        /// </summary>
        private static string EmailListSave(FenlaRaEntities context, EmailList list, EmailListInformation information)
        {
            // A blank or whitespace name is refused before anything on the list changes.
            if (string.IsNullOrWhiteSpace(information.Name)) return "An email list needs a name";
            // Names must be unique within a yard. The list's own Id is excluded, so an update that
            // keeps its name passes.
            if (context.EmailLists.Any(l => l.Name == information.Name && l.YardId == information.YardId && l.Id != list.Id))
                return "The email list " + information.Name + " already exists";
            list.YardId = information.YardId;
            list.Name = information.Name;
            list.Description = information.Description;
            list.IsActive = information.IsActive;

            // A null address list is read as empty, which leaves the list with no addresses.
            var sent = information.EmailInformationList ?? new List<EmailInformation>();
            // All old address links go first; the links sent are then added afresh, so the result
            // is exactly what was sent.
            foreach (var old in context.EmailXLinks.Where(x => x.ListId == list.Id).ToList()) context.EmailXLinks.Remove(old);
            // Entries with the same Id and send type collapse to the first one. The same Id with
            // two send types stays as two links.
            foreach (var emailInformation in sent.GroupBy(e => new { e.Id, e.SendType }).Select(g => g.First()))
            {
                // The context's Local set is checked first, so an address added to the context but
                // not yet saved is not added a second time.
                if (!context.Emails.Local.Any(e => e.Id == emailInformation.Id) && !context.Emails.Any(e => e.Id == emailInformation.Id))
                {
                    // A non-null answer from EmailCheck ends the save with that reason.
                    var failure = EmailCheck(context, emailInformation);
                    if (failure != null) return failure;
                    var email = new FenlaRa.MiddleTier.Email { Id = emailInformation.Id == Guid.Empty ? Guid.NewGuid() : emailInformation.Id, DateCreated = DateTime.Now };
                    EmailCopy(emailInformation, email);
                    context.Emails.Add(email);
                    // The Id is written back into the sent entry so that the link below points at
                    // the newly added address.
                    emailInformation.Id = email.Id;
                }
                // The send type is stored on the link as an int; EmailListsOf casts it back.
                context.EmailXLinks.Add(new EmailXLink { Id = Guid.NewGuid(), EmailId = emailInformation.Id, ListId = list.Id, Type = (int)emailInformation.SendType });
            }
            return null;
        }

        /// <summary>Makes the given lists the email lists of the reference (links of that type).</summary>
        private static void EmailListLinksReplace(FenlaRaEntities context, Guid refId, EmailListXLinkType type, List<Guid> listIds)
        {
            var typeValue = (int)type;
            // Distinct keeps duplicate ids from creating duplicate links.
            var wanted = listIds.Distinct().ToList();
            // Only links of this type for this reference are considered; links of other types stay
            // as they are.
            foreach (var link in context.EmailListXLinks.Where(x => x.RefId == refId && x.Type == typeValue).ToList())
            {
                // An existing link for a wanted list is kept and struck from the wanted set, so
                // only the rest are added. Example: existing {A, B} with wanted {B, C} removes A,
                // keeps B and adds C.
                if (wanted.Contains(link.ListId)) wanted.Remove(link.ListId);
                else context.EmailListXLinks.Remove(link);
            }
            foreach (var listId in wanted)
                context.EmailListXLinks.Add(new EmailListXLink { Id = Guid.NewGuid(), ListId = listId, RefId = refId, Type = typeValue });
        }
        #endregion
    }
}
