/*
 * Keeps email addresses tied to an owner record, their dispatch send settings and their links to
 * email lists, and sends mail through the SMTP server named by the system variables. Batch report
 * emails are stored with the email lists and report templates they go out with. Each public
 * operation runs inside Run with a data context; the writing ones stage their changes and call
 * SaveChanges only when BypassSave is off. Private helpers shared by the operations check and copy
 * addresses, replace dispatch send types, read system variables, find active recipients and shape
 * entities into information objects.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using FenlaRa.Service.Contracts.BackOffice.Information;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Email
        public GetEmailInformationByIdResponse GetEmailInformationById(GetEmailInformationByIdRequest request)
        {
            return Run(request, context =>
            {
                var email = context.Emails.FirstOrDefault(e => e.Id == request.Id);
                if (email == null) return new GetEmailInformationByIdResponse { FailureInformation = "Email not found" };
                // With IncludeDispatch the address's dispatch send types are loaded as well.
                return new GetEmailInformationByIdResponse { Success = true, EmailInformation = EmailToInformation(context, email, request.IncludeDispatch) };
            });
        }

        public GetEmailInformationListResponse GetEmailInformationList(GetEmailInformationListRequest request)
        {
            // ById: the addresses of one owner (RefId); else a search by name or address, of one type unless Type < 0.
            return Run(request, context =>
            {
                IQueryable<FenlaRa.MiddleTier.Email> query = context.Emails;
                if (request.ById) query = query.Where(e => e.RefId == request.RefId);
                else
                {
                    var text = request.Name ?? string.Empty;
                    query = query.Where(e => e.Name.Contains(text) || e.Email1.Contains(text));
                    if (request.Type >= 0) query = query.Where(e => e.Type == request.Type);
                }
                // The addresses are materialized before shaping because EmailToInformation runs
                // its own dispatch query for each address when IncludeDispatch is set.
                var emails = query.OrderBy(e => e.Name).ThenBy(e => e.Email1).ToList();
                return new GetEmailInformationListResponse
                {
                    Success = true,
                    EmailInformationList = emails.Select(e => EmailToInformation(context, e, request.IncludeDispatch)).ToList()
                };
            });
        }

        public AddEmailInformationResponse AddEmailInformation(AddEmailInformationRequest request)
        {
            return Run(request, context =>
            {
                var information = request.EmailInformation;
                // The address check comes before the duplicate-Id check, so an invalid address is
                // reported even when the Id is already taken.
                var failure = EmailCheck(context, information);
                if (failure != null) return new AddEmailInformationResponse { FailureInformation = failure };
                if (context.Emails.Any(e => e.Id == information.Id)) return new AddEmailInformationResponse { FailureInformation = "The email already exists" };
                // An empty Id gets a new key; DateCreated is the server's local time, and
                // DateModified stays unset for a new address.
                var email = new FenlaRa.MiddleTier.Email { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id, DateCreated = DateTime.Now };
                EmailCopy(information, email);
                context.Emails.Add(email);
                // ForDispatch replaces all dispatch send types of the address with those in
                // DispatchEmailInfo; a null list clears them.
                if (request.ForDispatch) EmailDispatchSendTypesSave(context, email.Id, information.DispatchEmailInfo);
                if (!request.BypassSave) context.SaveChanges();
                return new AddEmailInformationResponse { Success = true };
            });
        }

        public UpdateEmailInformationResponse UpdateEmailInformation(UpdateEmailInformationRequest request)
        {
            return Run(request, context =>
            {
                var information = request.EmailInformation;
                var email = context.Emails.FirstOrDefault(e => e.Id == information.Id);
                if (email == null) return new UpdateEmailInformationResponse { FailureInformation = "Email not found" };
                // EmailCheck skips the record with this Id, so keeping an address unchanged is not
                // reported as a duplicate.
                var failure = EmailCheck(context, information);
                if (failure != null) return new UpdateEmailInformationResponse { FailureInformation = failure };
                EmailCopy(information, email);
                // DateCreated is left as it is; only DateModified is stamped.
                email.DateModified = DateTime.Now;
                if (request.ForDispatch) EmailDispatchSendTypesSave(context, email.Id, information.DispatchEmailInfo);
                if (!request.BypassSave) context.SaveChanges();
                return new UpdateEmailInformationResponse { Success = true };
            });
        }

        public DeleteEmailInformationResponse DeleteEmailInformation(DeleteEmailInformationRequest request)
        {
            // The address leaves every email list it is on and its dispatch notices with it.
            return Run(request, context =>
            {
                var email = context.Emails.FirstOrDefault(e => e.Id == request.Id);
                if (email == null) return new DeleteEmailInformationResponse { FailureInformation = "Email not found" };
                // The list links and dispatch send types are removed in the same save as the
                // address, so with BypassSave they all stay pending together.
                foreach (var link in context.EmailXLinks.Where(x => x.EmailId == email.Id).ToList()) context.EmailXLinks.Remove(link);
                foreach (var send in context.DispatchEmailSendTypes.Where(d => d.EmailId == email.Id).ToList()) context.DispatchEmailSendTypes.Remove(send);
                context.Emails.Remove(email);
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteEmailInformationResponse { Success = true };
            });
        }

        public SendEmailResponse SendEmail(SendEmailRequest request)
        {
            // Sends through the SMTP server of the system variables (EmailServer, EmailPort, EmailUsername and the
            // encrypted EmailPassword), from the user name's address: to EmailAddress when given, else to the
            // email lists linked to ReferenceId (each address as its list link says: To, CC, BCC or Reply-To).
            // Attachments are files of the server's temp folder, where SaveFileToServerTemp puts them.
            return Run(request, context =>
            {
                var send = request.Email;
                if (send == null) return new SendEmailResponse { FailureInformation = "No email to send" };
                var server = EmailSystemVariable(context, SystemVariableType.EmailServer);
                if (string.IsNullOrWhiteSpace(server)) return new SendEmailResponse { FailureInformation = "No email server is set up" };
                int port;
                // A missing, unparseable, zero or negative port falls back to 25; for example,
                // "587" gives 587 and "abc" gives 25.
                if (!int.TryParse(EmailSystemVariable(context, SystemVariableType.EmailPort), out port) || port <= 0) port = 25;
                var userName = EmailSystemVariable(context, SystemVariableType.EmailUsername);
                var password = EmailSystemVariable(context, SystemVariableType.EmailPassword);

                var recipients = new List<KeyValuePair<string, EmailSendType>>();
                if (!string.IsNullOrWhiteSpace(send.EmailAddress))
                    recipients.AddRange(send.EmailAddress.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(a => new KeyValuePair<string, EmailSendType>(a.Trim(), EmailSendType.TO)));
                else if (send.HasReferenceId)
                {
                    // Only the address and the link type come back from the query; the int type is
                    // cast to EmailSendType in memory after ToList.
                    recipients.AddRange(EmailActiveLinksOf(context, send.ReferenceId)
                        .Select(x => new { x.Email.Email1, x.Type }).ToList()
                        .Select(x => new KeyValuePair<string, EmailSendType>(x.Email1, (EmailSendType)x.Type)));
                }
                // At least one recipient other than Reply-To is needed; an empty list, or one
                // holding only Reply-To entries, ends the send here before any connection is made.
                if (!recipients.Any(r => r.Value != EmailSendType.ReplyTo)) return new SendEmailResponse { FailureInformation = "The email has no recipient" };

                using (var message = new FenlaRa.Email.Message())
                using (var client = new FenlaRa.Email.Client(server.Trim(), port))
                {
                    message.SetFrom(userName);
                    // The From of the built message is read after SetFrom; a null From ends the
                    // send with a failure before any recipient is added.
                    if (message.GetMessage().From == null) return new SendEmailResponse { FailureInformation = "The email user name is not a sender address" };
                    foreach (var recipient in recipients.GroupBy(r => r.Key.ToLowerInvariant() + "|" + r.Value).Select(g => g.First()))
                    {
                        switch (recipient.Value)
                        {
                            case EmailSendType.CC: message.AddCC(recipient.Key); break;
                            case EmailSendType.BCC: message.AddBCC(recipient.Key); break;
                            case EmailSendType.ReplyTo: message.AddReplyTo(recipient.Key); break;
                            default: message.AddTo(recipient.Key); break;
                        }
                    }
                    message.SetSubject(send.Subject);
                    message.SetBody(send.Body);
                    if (send.HasAttachments && send.AttachmentFileNameList != null)
                        foreach (var fileName in send.AttachmentFileNameList)
                            message.AddAttachment(Path.Combine(Path.GetTempPath(), Path.GetFileName(fileName)));
                    // Credentials are set only when a password is stored; it is decrypted with the
                    // security service's password key, and the user name serves both as sender and
                    // as login.
                    if (!string.IsNullOrEmpty(password))
                        client.SetCredentials(userName, SecurityHelper.DecryptString(password, FenlaRa.Service.Implementation.Security.SecurityService.PasswordKey));
                    // Both using blocks dispose the message and the client once the send returns
                    // or throws.
                    client.SendMessage(message);
                }
                return new SendEmailResponse { Success = true };
            });
        }

        public GetShipmentEmailinformationResponse GetShipmentEmailInformation(GetShipmentEmailInformationRequest request)
        {
            // Set up: an email server and at least one active address on the contract's active email lists.
            return Run(request, context =>
            {
                // Only EmailAtClose is read; a null result means no contract has that Id.
                var contract = context.ContractHeads.Where(c => c.Id == request.ContractHeadId).Select(c => new { c.EmailAtClose }).FirstOrDefault();
                if (contract == null) return new GetShipmentEmailinformationResponse { FailureInformation = "Contract not found" };
                // IsEmailSetup needs both an active address on an active list linked to the
                // contract and a non-blank email server variable.
                var hasAddress = EmailActiveLinksOf(context, request.ContractHeadId).Any();
                return new GetShipmentEmailinformationResponse
                {
                    Success = true,
                    AutoSend = contract.EmailAtClose,
                    IsEmailSetup = hasAddress && !string.IsNullOrWhiteSpace(EmailSystemVariable(context, SystemVariableType.EmailServer))
                };
            });
        }

        public GetBatchReportEmailListResponse GetBatchReportEmailList(GetBatchReportEmailListRequest request)
        {
            return Run(request, context =>
            {
                IQueryable<BatchReportEmail> query = context.BatchReportEmails;
                // ReturnAll or an empty search string lists every batch; otherwise the name or
                // subject must contain the search string.
                if (!request.ReturnAll && !string.IsNullOrEmpty(request.SearchString))
                    query = query.Where(b => b.Name.Contains(request.SearchString) || b.Subject.Contains(request.SearchString));
                var response = new GetBatchReportEmailListResponse { Success = true };
                // Each batch is shaped by EmailBatchToInformation, which queries its lists,
                // templates and reports one batch at a time.
                foreach (var batch in query.OrderBy(b => b.Name).ToList()) response.BatchReportEmailInformationList.Add(EmailBatchToInformation(context, batch));
                return response;
            });
        }

        public GetBatchReportEmailResponse GetBatchReportEmail(GetBatchReportEmailRequest request)
        {
            return Run(request, context =>
            {
                var batch = context.BatchReportEmails.FirstOrDefault(b => b.Id == request.BatchReportEmailId);
                if (batch == null) return new GetBatchReportEmailResponse { FailureInformation = "Batch report email not found" };
                return new GetBatchReportEmailResponse { Success = true, BatchReportEmailInformation = EmailBatchToInformation(context, batch) };
            });
        }

        public DeleteBatchReportEmailResponse DeleteBatchReportEmail(DeleteBatchReportEmailRequest request)
        {
            return Run(request, context =>
            {
                var batch = context.BatchReportEmails.FirstOrDefault(b => b.Id == request.BatchReportEmailId);
                if (batch == null) return new DeleteBatchReportEmailResponse { FailureInformation = "Batch report email not found" };
                // The batch's template links and the email list links whose RefId is the batch are
                // removed along with it, in the same save.
                foreach (var link in context.BatchReportEmailReportTemplateXLinks.Where(x => x.BatchReportEmailId == batch.Id).ToList())
                    context.BatchReportEmailReportTemplateXLinks.Remove(link);
                foreach (var link in context.EmailListXLinks.Where(x => x.RefId == batch.Id).ToList()) context.EmailListXLinks.Remove(link);
                context.BatchReportEmails.Remove(batch);
                if (!request.BypassSave) context.SaveChanges();
                return new DeleteBatchReportEmailResponse { Success = true };
            });
        }

        public SaveBatchReportEmailResponse SaveBatchReportEmail(SaveBatchReportEmailRequest request)
        {
            // The batch with its email lists and report templates, as sent (the lists of the request, else
            // those of the batch information).
            return Run(request, context =>
            {
                var information = request.BatchReportEmailInformation;
                // A missing information object or a blank name is refused before anything is read
                // or changed.
                if (information == null || string.IsNullOrWhiteSpace(information.Name)) return new SaveBatchReportEmailResponse { FailureInformation = "A batch report email needs a name" };
                var batch = context.BatchReportEmails.FirstOrDefault(b => b.Id == information.Id);
                if (batch == null)
                {
                    // A batch with an unknown Id is created, keeping the sent Id when it is not
                    // empty; a known batch only gets DateModified stamped.
                    batch = new BatchReportEmail { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id, DateCreated = DateTime.Now };
                    context.BatchReportEmails.Add(batch);
                }
                else batch.DateModified = DateTime.Now;
                batch.Name = information.Name;
                batch.Subject = information.Subject;
                batch.Body = information.Body;
                batch.QuickDateType = (int)information.QuickDateType;

                // A non-empty request list overrides the one in the batch information; an empty
                // request list falls back to it, so lists are cleared only when both are null or
                // empty.
                var lists = request.EmailListInformationList != null && request.EmailListInformationList.Any() ? request.EmailListInformationList : information.EmailListInformationList;
                EmailListLinksReplace(context, batch.Id, EmailListXLinkType.BatchReportEmail, (lists ?? new List<EmailListInformation>()).Select(l => l.Id).ToList());

                var templates = request.ReportTemplateInformationList != null && request.ReportTemplateInformationList.Any() ? request.ReportTemplateInformationList : information.ReportTemplateInformationList;
                // Null templates count as none, and Distinct keeps a template sent twice from
                // being linked twice.
                var templateIds = (templates ?? new List<ReportTemplateInformation<ReportInformation>>()).Select(t => t.Id).Distinct().ToList();
                // Existing links are compared with the wanted ids: a wanted link is kept and its
                // id is taken off the list, and any other link is removed. For example, links A
                // and B with wanted B and C remove A, keep B and leave C to be added. A second
                // link to B is removed because B has already been taken off.
                foreach (var link in context.BatchReportEmailReportTemplateXLinks.Where(x => x.BatchReportEmailId == batch.Id).ToList())
                {
                    if (templateIds.Contains(link.ReportTemplateId)) templateIds.Remove(link.ReportTemplateId);
                    else context.BatchReportEmailReportTemplateXLinks.Remove(link);
                }
                // Only the ids not matched by an existing link remain here, and each gets a new
                // link.
                foreach (var templateId in templateIds)
                    context.BatchReportEmailReportTemplateXLinks.Add(new BatchReportEmailReportTemplateXLink { Id = Guid.NewGuid(), BatchReportEmailId = batch.Id, ReportTemplateId = templateId });

                if (!request.BypassSave) context.SaveChanges();
                return new SaveBatchReportEmailResponse { Success = true };
            });
        }

        public GetEmailListInformationByRefIdResponse GetEmailListInformationByRefId(GetEmailListInformationByRefIdRequest request)
        {
            return Run(request, context =>
            {
                // The list ids are materialized so they can be used in the Contains filter on
                // EmailLists.
                var listIds = context.EmailListXLinks.Where(x => x.RefId == request.RefId).Select(x => x.ListId).ToList();
                return new GetEmailListInformationByRefIdResponse
                {
                    Success = true,
                    EmailListInformations = EmailListsOf(context, context.EmailLists.Where(l => listIds.Contains(l.Id)), false)
                };
            });
        }

        /// <summary>The address links of the reference's active email lists whose address is active.</summary>
        private static IQueryable<EmailXLink> EmailActiveLinksOf(FenlaRaEntities context, Guid refId)
        {
            // Both the list link and its list must be active, and then the address itself; an
            // inactive list or address drops out of the recipients.
            var listIds = context.EmailListXLinks.Where(x => x.RefId == refId && x.EmailList.IsActive).Select(x => x.ListId).ToList();
            return context.EmailXLinks.Where(x => listIds.Contains(x.ListId) && x.Email.IsActive);
        }

        private static string EmailSystemVariable(FenlaRaEntities context, SystemVariableType type)
        {
            var variableType = (int)type;
            // The value of the first variable of that type, or null when none is stored; callers
            // treat null and blank alike.
            return context.SystemVariables.Where(v => v.VariableType == variableType).Select(v => v.Value).FirstOrDefault();
        }

        private static string EmailCheck(FenlaRaEntities context, EmailInformation information)
        {
            var address = (information.Email ?? string.Empty).Trim();
            if (!System.Text.RegularExpressions.Regex.IsMatch(address, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) return "The email address " + address + " is not valid";
            // An address counts as a duplicate only within the same owner (RefId), and never
            // against the record being edited.
            if (context.Emails.Any(e => e.RefId == information.RefId && e.Email1 == address && e.Id != information.Id)) return "The email address " + address + " is already set up";
            return null;
        }

        private static void EmailCopy(EmailInformation information, FenlaRa.MiddleTier.Email email)
        {
            email.RefId = information.RefId;
            email.Type = (int)information.RefType;
            email.Name = information.Name;
            // The address is trimmed the same way as in EmailCheck, so the value checked for
            // duplicates is the value stored.
            email.Email1 = (information.Email ?? string.Empty).Trim();
            email.Description = information.Description;
            // Id and the dates are not copied; the callers set them.
            email.IsActive = information.IsActive;
        }

        private static void EmailDispatchSendTypesSave(FenlaRaEntities context, Guid emailId, List<DispatchEmailInformation> sendTypes)
        {
            // The old send types are removed and the new ones added, so the set is replaced as a
            // whole and never merged; a null list leaves none.
            foreach (var old in context.DispatchEmailSendTypes.Where(d => d.EmailId == emailId).ToList()) context.DispatchEmailSendTypes.Remove(old);
            foreach (var information in sendTypes ?? new List<DispatchEmailInformation>())
                context.DispatchEmailSendTypes.Add(new FenlaRa.MiddleTier.DispatchEmailSendType
                {
                    Id = Guid.NewGuid(), EmailId = emailId, YardId = information.YardId, DispatchEmailSendType1 = information.DispatchEmailSendType, Status = information.Status
                });
        }

        private static EmailInformation EmailToInformation(FenlaRaEntities context, FenlaRa.MiddleTier.Email email, bool includeDispatch)
        {
            var information = new EmailInformation
            {
                Id = email.Id, RefId = email.RefId, RefType = (EmailType)email.Type, Name = email.Name, Email = email.Email1,
                UnChangedEmail = email.Email1, Description = email.Description, IsActive = email.IsActive,
                DateCreated = email.DateCreated, DateModified = email.DateModified
            };
            if (includeDispatch)
                information.DispatchEmailInfo = context.DispatchEmailSendTypes.Where(d => d.EmailId == email.Id)
                    .Select(d => new DispatchEmailInformation { Id = d.Id, EmailId = d.EmailId, YardId = d.YardId, Status = d.Status, DispatchEmailSendType = d.DispatchEmailSendType1 })
                    .ToList();
            return information;
        }

        private static BatchReportEmailInformation EmailBatchToInformation(FenlaRaEntities context, BatchReportEmail batch)
        {
            var information = new BatchReportEmailInformation
            {
                Id = batch.Id, Name = batch.Name, Subject = batch.Subject, Body = batch.Body, QuickDateType = (QuickDateType)batch.QuickDateType,
                DateCreated = batch.DateCreated, DateModified = batch.DateModified
            };
            // The batch's email lists are found through list links whose RefId is the batch Id,
            // the same links that DeleteBatchReportEmail removes.
            var listIds = context.EmailListXLinks.Where(x => x.RefId == batch.Id).Select(x => x.ListId).ToList();
            information.EmailListInformationList = EmailListsOf(context, context.EmailLists.Where(l => listIds.Contains(l.Id)), false);
            var templateIds = context.BatchReportEmailReportTemplateXLinks.Where(x => x.BatchReportEmailId == batch.Id).Select(x => x.ReportTemplateId).ToList();
            // Templates are read sorted by name, and each template's ReferenceId is looked up as a
            // report; a missing report leaves ReferenceObject null.
            foreach (var template in context.ReportTemplates.Where(t => templateIds.Contains(t.Id)).OrderBy(t => t.Name).ToList())
            {
                var report = context.Reports.FirstOrDefault(r => r.Id == template.ReferenceId);
                information.ReportTemplateInformationList.Add(new ReportTemplateInformation<ReportInformation>
                {
                    Id = template.Id, Name = template.Name, YardId = template.YardId, UserId = template.UserId, Xml = template.Xml, ReferenceId = template.ReferenceId,
                    ReferenceObject = report == null ? null : new ReportInformation
                    {
                        Id = report.Id, Name = report.Name, Description = report.Description, Definition = report.Definition, UserCreated = report.UserCreated,
                        DataSource = report.DataSource, DataMember = report.DataMember, FormType = report.FormType ?? 0,
                        Parameters = report.Parameters ?? Guid.Empty, LastUpdate = report.LastUpdate, TypeName = report.TypeName
                    }
                });
            }
            return information;
        }
        #endregion
    }
}
