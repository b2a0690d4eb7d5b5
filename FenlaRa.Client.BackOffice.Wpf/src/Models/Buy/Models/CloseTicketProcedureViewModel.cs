/*
 * Runs the checks and captures a buy ticket goes through when it is closed, as a chain of steps
 * held in a queue. Run stores the ticket model, refills the queue and starts the first step. Each
 * step then either calls Next to move on, directly or from a dialog, view-closed or background
 * callback, or returns without calling it, which halts the chain and leaves the remaining steps
 * unrun. When the queue empties, Next invokes the completion callback given to the constructor.
 * Server calls go through small static wrappers that replace a null or mistyped reply with a
 * populated null response, so callers only test Success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy.Models
{
    using Helpers = FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    // ReSharper disable MissingSpace

    public class CloseTicketProcedureViewModel
    {
        /// <summary>
        /// Invoked by Complete after the last queued step hands off; may be null.
        /// </summary>
        private Action _onComplete;
        /// <summary>
        /// Filled by BuildActions on every Run and drained one step at a time by Next; the order of
        /// enqueueing is the order in which the ticket is checked.
        /// </summary>
        private Queue<Action> Actions;
        /// <summary>
        /// Set by CloseTicketSignatureAndThumbprintCapture and read by
        /// FingerprintReaderClosedVerify to decide whether closing the fingerprint view starts the
        /// signature capture or advances the chain.
        /// </summary>
        private bool _signatureAfterFingerprint;

        /// <summary>
        /// onComplete runs only if every queued step reaches Next; a chain halted by a step or a
        /// user choice never calls it.
        /// </summary>
        public CloseTicketProcedureViewModel(Action onComplete)
        {
            _onComplete = onComplete;
        }

        /// <summary>
        /// Read by every step, so it must be set before the first one runs; Run assigns it.
        /// </summary>
        public BuyViewModel Model { get; set; }

        /// <summary>
        /// Calling Run again discards any remaining steps and starts over from the ID check.
        /// </summary>
        public void Run(BuyViewModel model)
        {
            Model = model;
            BuildActions();
            Next();
        }

        /// <summary>
        /// Order matters: CloseTicketRules can stop the transaction before any signature or picture
        /// is taken, and CopyDocuments runs only after the captures have handed off.
        /// </summary>
        private void BuildActions()
        {
            Actions = new Queue<Action>();
            Actions.Enqueue(CheckIfIdExpired);
            Actions.Enqueue(WarnNoValue);
            Actions.Enqueue(WeightButNoQuantityWarning);
            Actions.Enqueue(QuantityButNoWeightWarning);
            Actions.Enqueue(NoTareWeightWarning);
            Actions.Enqueue(NoDeliveryVehicleWarning);
            Actions.Enqueue(NoRewardTierWarning);
            Actions.Enqueue(CheckIfUnder18);
            Actions.Enqueue(CheckValidCertificate);
            Actions.Enqueue(CloseTicketRules);
            Actions.Enqueue(CloseTicketSignatureAndThumbprintCapture);
            Actions.Enqueue(CopyDocuments);
        }

        /// <summary>
        /// Steps call this to advance, and control comes back here from dialog callbacks and
        /// background completions, so the queue is the only record of progress between them.
        /// </summary>
        private void Next()
        {
            // An empty queue means every step has handed off, so the completion callback fires
            // once per full pass.
            if (!Actions.Any())
            {
                Complete();
                return;
            }

            // The step is dequeued before it runs, so a step that calls Next gets the following
            // step even while it is still on the stack; a step that never calls Next stops the
            // chain.
            var action = Actions.Dequeue();
            if (action != null) action();
        }

        private void Complete()
        {
            if (_onComplete != null) _onComplete();
        }

        /// <summary>
        /// Warns when the ticket has no line items; with items it advances at once. Choosing Yes
        /// advances, and any other answer stops the chain.
        /// </summary>
        private void NoLineItemsWarning()
        {
            if (Model.LineItems.Any())
            {
                Next();

                return;
            }

            Helpers.MessageBoxHelper.ShowWarning(
                Helper.GetTextOptionsText(TextBindingName.Warning1799),
                Helper.GetTextOptionsText(TextBindingName.Warning1800),
                MessageBoxButtons.YesNo,
                // ReSharper disable once UnusedParameter.Local
                r =>
                {
                    if (r.ModelMessageBox.Result != MessageBoxResults.Yes)
                        return;

                    Next();
                });
        }

        /// <summary>
        /// Flags closed items counted by piece, unit EA or LD, that carry weight but no quantity.
        /// Example: an EA item with Quantity 0 and NetWeight 50 triggers the warning; with Quantity
        /// 2 it does not.
        /// </summary>
        private void WeightButNoQuantityWarning()
        {
            if (!Model.LineItems.Any(item => item.TicketItemStatus == (int)TicketItemStatus.Closed && (item.UnitOfMeasure == "EA" || item.UnitOfMeasure == "LD") && item.Quantity == 0 && item.NetWeight != 0))
            {
                Next();
                return;
            }
            //// if the weight is more than 0 and Unit of measure is EA... then warn...
            Helpers.MessageBoxHelper.ShowWarning(
                Helper.GetTextOptionsText(TextBindingName.Warning428),
                Helper.GetTextOptionsText(TextBindingName.Warning431),
                MessageBoxButtons.YesNo,
                // ReSharper disable once UnusedParameter.Local
                r =>
                {
                    // Yes means proceed anyway; No halts the chain so the line can be corrected.
                    if (r.ModelMessageBox.Result != MessageBoxResults.Yes)
                        return;

                    Next();
                });
        }

        /// <summary>
        /// The mirror check for weighed units: a closed item in any other unit, say LB, with
        /// Quantity 5 and NetWeight 0 triggers the warning.
        /// </summary>
        private void QuantityButNoWeightWarning()
        {
            if (!Model.LineItems.Any(item => item.TicketItemStatus == (int)TicketItemStatus.Closed && (item.UnitOfMeasure != "EA" && item.UnitOfMeasure != "LD" && item.Quantity != 0 && item.NetWeight == 0)))
            {
                Next();

                return;
            }

            // Texts are looked up directly in TextOptions.TextList; First throws
            // InvalidOperationException if no entry has the binding code.
            Helpers.MessageBoxHelper.ShowWarning(
                TextOptions.TextList.First(t => (int) t.BindingCodeEnum == (int) TextBindingName.Warning429).Text,
                TextOptions.TextList.First(t => (int) t.BindingCodeEnum == (int) TextBindingName.Warning430).Text,
                MessageBoxButtons.YesNo,
                // ReSharper disable once UnusedParameter.Local
                r =>
                {
                    if (r.ModelMessageBox.Result != MessageBoxResults.Yes)
                        return;

                    Next();
                });
        }

        /// <summary>
        /// Only closed items not measured as EA are checked, and the setting turns the whole check
        /// off.
        /// </summary>
        private void NoTareWeightWarning()
        {
            if (!ComputerSettings.WarnNoTareWeight)
            {
                Next();

                return;
            }

            if (Model.LineItems.Count(i => i.TareWeight == 0 && i.UnitOfMeasure != "EA" && i.TicketItemStatus == (int)TicketItemStatus.Closed) > 0)
                Helpers.MessageBoxHelper.ShowWarning(
                    "One or more items has zero tare weight, would you like to add?",
                    "Zero Tare Weight",
                    MessageBoxButtons.YesNo,
                    // ReSharper disable once UnusedParameter.Local
                    r =>
                    {
                        // The question asks whether to add tare, so here No is the answer that
                        // continues, and Yes halts to let the user enter it.
                        if (r.ModelMessageBox.Result != MessageBoxResults.No)
                            return;

                        Next();
                    });
            else
                Next();
        }

        /// <summary>
        /// Warns when a closed item has an extended amount of 0 in the assigned currency; the
        /// setting, when true, skips the check.
        /// </summary>
        private void WarnNoValue()
        {
            if(ComputerSettings.IsNotWarnNoLineItemDollarAmount)
            {
                Next();
                return;
            }

            if (!Model.LineItems.Any(i => i.ExtendedAmountInAssignedCurrency == 0 && i.TicketItemStatus == (int)TicketItemStatus.Closed))
            {
                Next();

                return;
            }
            Helpers.MessageBoxHelper.ShowWarning(
                "One or more items has zero value, would you like to add?",
                "Zero Value",
                MessageBoxButtons.YesNo,
                // ReSharper disable once UnusedParameter.Local
                r =>
                {
                    // As with tare weight, No continues and Yes halts so a value can be entered.
                    if (r.ModelMessageBox.Result != MessageBoxResults.No)
                        return;

                    Next();
                });
        }

        /// <summary>
        /// Skipped when the setting is off or the plate is anything other than the empty string.
        /// </summary>
        private void NoDeliveryVehicleWarning()
        {
            if (!ComputerSettings.WarnNoDeliveryVehicle || Model.TicketInfo.VehiclePlate != string.Empty)
            {
                Next();

                return;
            }

            Helpers.MessageBoxHelper.ShowWarning(
                "No Delivery Vehicle has been entered, would you like to enter one now?",
                "Delivery Vehicle",
                MessageBoxButtons.YesNo,
                // ReSharper disable once UnusedParameter.Local
                r =>
                {
                    // Yes opens the ticket info view and does not advance, so the chain halts
                    // until Run is called again.
                    if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {
                        Model.ViewTicketInfo();
                    }
                    else
                    {
                        Next();
                    }
                });
        }

        /// <summary>
        /// Prompts to assign a loyalty tier when the ticket has a customer whose award level is 0;
        /// the buttons offered depend on how many tiers the yard has.
        /// </summary>
        private void NoRewardTierWarning()
        {
            // Guid.Empty means no customer on the ticket, so there is nothing to assign.
            if (!ComputerSettings.WarnNoRewardTier || Model.TicketInfo.CustomerId == Guid.Empty)
            {
                Next();

                return;
            }

            if (Model.TicketInfo.AwardLevel != 0)
            {
                Next();

                return;
            }

            // Null comes back when the tier lookup failed, after RewardTiersAvailable has already
            // shown the error.
            var rewardTierCount = RewardTiersAvailable();
            if (!rewardTierCount.HasValue)
            {
                StatusMessageHelper.Show("No reward tiers available for this yard.", ApplicationStatus.Information);
                Next();
                return;
            }

            // One button per tier plus Continue: with a tier count of 3 the box shows Tier 1, Tier
            // 2, Tier 3 and Continue, and a count of 0 leaves only Continue.
            var actions = new List<IViewAction>();
            for (var i = 1; i <= rewardTierCount.Value; i++)
            {
                // Copies the loop variable because a C# for loop shares one variable across
                // iterations; capturing i directly would give every button the value left after
                // the loop ends.
                var level = i;
                actions.Add(
                    new MessageBoxViewAction("Tier " + i, false, (a, o) =>
                    {
                        if (a is MessageBoxViewAction)
                        {
                            // The update is sent for the pay-to party and runs synchronously
                            // inside the button handler.
                            var response = UpdateCustomerRewardTier(new UpdateCustomerRewardTierRequest() { CustomerId = Model.TicketInfo.PayToId, RewardTier = level });
                            if (response.Success)
                            {
                                // Only after the server accepts the tier is the local award level
                                // set, rewards recalculated and each line item saved with the new
                                // figures; then the chain advances.
                                Model.TicketInfo.AwardLevel = level;
                                Model.RewardCalculator();

                                foreach (var item in Model.LineItems)
                                {
                                    Model.SaveLineItem(item);
                                }
                                Next();
                            }
                            else
                            {
                                // On failure the error is shown and Next is not called, so the
                                // chain halts.
                                Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                            }
                        }
                    }));
            }

            actions.Add(
                new MessageBoxViewAction("Continue", false, (a, o) =>
                {
                    if (a is MessageBoxViewAction)
                    {
                        Next();
                    }
                })
            );

            Helpers.MessageBoxHelper.ShowWarning(
                "Customer has no reward tier assigned, Assign now?",
                "No Rewards",
                actions: actions);
        }

        /// <summary>
        /// Synchronous server call; a null or non-matching reply is replaced by a populated null
        /// response so the caller can test Success.
        /// </summary>
        private static UpdateCustomerRewardTierResponse UpdateCustomerRewardTier(UpdateCustomerRewardTierRequest request)
        {
            var data = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateCustomerRewardTier(request)) as UpdateCustomerRewardTierResponse;
            if (data == null)
            {
                data = ServiceHelper.PopulateNullResponse<UpdateCustomerRewardTierResponse>();
            }

            return data;
        }

        /// <summary>
        /// Same wrapper pattern as UpdateCustomerRewardTier, for the customer's age.
        /// </summary>
        private static GetCustomerAgeResponse GetCustomerAge(GetCustomerAgeRequest request)
        {
            var data = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerAge(request)) as GetCustomerAgeResponse;
            if (data == null)
            {
                data = ServiceHelper.PopulateNullResponse<GetCustomerAgeResponse>();
            }
            return data;
        }

        /// <summary>
        /// Age is fetched through AsyncWorker; the continuation either halts on a failed reply or
        /// hands the reply to HandleGetCustomerAgeResponse, which decides whether to advance.
        /// </summary>
        private void CheckIfUnder18()
        {
            if (!ComputerSettings.Warn18Under)
            {
                Next();
                return;
            }

            // The catch covers exceptions thrown while starting the work and only logs them; Next
            // is not called.
            try
            {
                AsyncWorker.Execute(
                    () => GetCustomerAge(new GetCustomerAgeRequest { CustomerId = Model.TicketInfo.CustomerId }),
                    // ReSharper disable once UnusedParameter.Local
                    (GetCustomerAgeResponse response) =>
                    {
                        // A failed lookup shows the error and stops the chain.
                        if (response.Success == false)
                        {
                            Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                            return;
                        }
                        HandleGetCustomerAgeResponse(response);
                    },
                    null);
            }
            catch (Exception exception)
            {
                LoggingMediator.Log(exception);
            }
        }

        private void HandleGetCustomerAgeResponse(GetCustomerAgeResponse response)
        {
            // An age of 18 or more passes; an age of 17 shows the prompt.
            if (response.Age >= 18)
            {
                Next();
                return;
            }

            // Void Ticket voids through the model and does not advance; Continue lets the close go
            // on.
            var actions = new List<IViewAction>
                {
                    new MessageBoxViewAction("Void Ticket", false, (a, o) =>
                    {
                        if (a is MessageBoxViewAction)
                        {
                            Model.VoidTicket();
                        }
                    }),
                    new MessageBoxViewAction("Continue", false, (a, o) =>
                    {
                        if (a is MessageBoxViewAction)
                        {
                            Next();
                        }
                    })
                };

            Helpers.MessageBoxHelper.ShowWarning(
                "This Customer is either under 18 years old or has no birthdate on record",
                "Delivery Vehicle",
                actions: actions);
        }

        /// <summary>
        /// Wrapper for the identification image check, with the same null-response substitution.
        /// </summary>
        private static VerifyIdentificationImageResponse VerifyId(VerifyIdentificationImageRequest request)
        {
            var data = new ServiceHelper().Call<IBackOfficeService>(service => service.VerifyIdentificationImage(request)) as VerifyIdentificationImageResponse;
            if (data == null)
            {
                data = ServiceHelper.PopulateNullResponse<VerifyIdentificationImageResponse>();
            }
            return data;
        }

        /// <summary>
        /// Runs on every close, with no setting to turn it off; the reply is handled on completion
        /// by HandleVerifyIdResponse.
        /// </summary>
        private void CheckIfIdExpired()
        {
            try
            {
                AsyncWorker.Execute(
                    () => VerifyId(new VerifyIdentificationImageRequest { CustomerId = Model.TicketInfo.CustomerId }),
                    // ReSharper disable once UnusedParameter.Local
                    (VerifyIdentificationImageResponse response) =>
                    {
                        // A failed check shows the error and halts.
                        if (response.Success == false)
                        {
                            Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                            return;
                        }
                        HandleVerifyIdResponse(response);
                    },
                    null);
            }
            catch (Exception exception)
            {
                LoggingMediator.Log(exception);
            }
        }

        private void HandleVerifyIdResponse(VerifyIdentificationImageResponse response)
        {
            // Only a stored ID that is expired prompts; a missing ID or a current one advances.
            if (response.Exists && response.Expired)
            {
                Helpers.MessageBoxHelper.ShowWarning(
                    "ID Is Expired Update Now?",
                    "Expired ID",
                    MessageBoxButtons.YesNo,
                    r =>
                    {
                        // Yes opens the customer editor modal for this customer and halts; No
                        // continues the close.
                        if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                            Controller.Action("Customer", "EditModal", new { id = Model.TicketInfo.CustomerId }, null);
                        else
                            Next();
                    });
            }
            else
            {
                Next();
            }
        }

        /// <summary>
        /// Wrapper for the certificate check, with the same null-response substitution.
        /// </summary>
        private static CheckCustomerCertificatesResponse CheckCustomerCertificates(CheckCustomerCertificatesRequest request)
        {
            var data = new ServiceHelper().Call<IBackOfficeService>(service => service.CheckCustomerCertificates(request)) as CheckCustomerCertificatesResponse;
            if (data == null)
            {
                data = ServiceHelper.PopulateNullResponse<CheckCustomerCertificatesResponse>();
            }
            return data;
        }

        /// <summary>
        /// Checks that the pay-to customer holds each certificate type the ticket needs; skipped
        /// when the setting is off or the ticket lists no needed types.
        /// </summary>
        private void CheckValidCertificate()
        {
            if (!ComputerSettings.WarnNoCertificate || Model.TicketInfo.CertificatesNeeded == null)
            {
                Next();

                return;
            }

            try
            {
                // The request carries the Ids of every needed certificate type.
                AsyncWorker.Execute(
                    () => CheckCustomerCertificates(new CheckCustomerCertificatesRequest { CustomerId = Model.TicketInfo.PayToId, CertificateTypes = Model.TicketInfo.CertificatesNeeded.Select(x => x.Id).ToList() }),
                    // ReSharper disable once UnusedParameter.Local
                    (CheckCustomerCertificatesResponse response) =>
                    {
                        if (response.Success == false)
                        {
                            // A failed reply goes to the status bar rather than a message box, and
                            // the chain halts.
                            StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                            return;
                        }

                        if (response.Results.Any(x => x.CertificateExist == false || x.IsExpired))
                        {
                            foreach (var result in response.Results.Where(x => x.CertificateExist == false || x.IsExpired))
                            {
                                // The type's description names the certificate in the prompts,
                                // found by matching the result's type Id against the needed list.
                                var certificateTypeName = Model.TicketInfo.CertificatesNeeded.FirstOrDefault(x => x.Id == result.CertificateTypeId).Description;
                                // A missing certificate and an expired one get different prompts;
                                // each Yes opens the customer editor for the pay-to party.
                                if (!result.CertificateExist)
                                {
                                    Helpers.MessageBoxHelper.ShowWarning(
                                        "No " + certificateTypeName + " for this customer, enter one now?",
                                        certificateTypeName + " Missing",
                                        MessageBoxButtons.YesNo,
                                        // ReSharper disable once UnusedParameter.Local
                                        r =>
                                        {
                                            if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                                Controller.Action("Customer", "EditModal", new { id = Model.TicketInfo.PayToId }, null);
                                        });
                                }
                                else if (result.IsExpired)
                                {
                                    // The expiry date is written in day, month, year order.
                                    Helpers.MessageBoxHelper.ShowWarning(
                                        certificateTypeName + " expired on " + result.ExpirationDate.Value.ToString("dd/MM/yyyy") + ", Update Now?",
                                        "Certificate Expired",
                                        MessageBoxButtons.YesNo,
                                        // ReSharper disable once UnusedParameter.Local
                                        r =>
                                        {
                                            if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                                Controller.Action("Customer", "EditModal", new { id = Model.TicketInfo.PayToId }, null);
                                        });
                                }
                            }
                            // Next is called once the loop has issued every warning; the Yes
                            // callbacks only open the editor and never call Next.
                            Next();
                        }
                        else
                        {
                            Next();
                        };
                    },
                    null);
            }
            catch (Exception exception)
            {
                LoggingMediator.Log(exception);
            }

        }

        /// <summary>
        /// Evaluates the close-ticket rules against the ticket information and shows any messages
        /// meant for the closing screen.
        /// </summary>
        private void CloseTicketRules()
        {
            // Rewards are recalculated first so the rules see current loyalty figures.
            if (YardOptions.ComputeLoyaltyRewards)
                Model.RewardCalculator();

            var ticketInfo = Model.GetTicketInformation();
            var evaluation = RulesHelper.EvaluateRules(RuleEventType.CloseTicket, ticketInfo);
            // A stop-transaction result returns without Next, halting the chain before any
            // signature or picture capture.
            if (evaluation.StatusLevel == RuleEvaluationStatus.StopTransaction)
                return;

            // Messages are joined with CRLF after each one: two matching rules with messages A and
            // B give "A\r\nB\r\n".
            var messageRules = string.Empty;
            foreach (var response in evaluation.PrintDocumentRules)
            {
                if (response.PrintOn.Contains(RuleDisplayOn.ClosingTicket))
                    messageRules = messageRules + response.RuleMessage + "\r\n";
            }

            // Nothing is shown when no rule targets the closing ticket.
            if(!string.IsNullOrEmpty(messageRules))
            {
                StatusMessageHelper.Show(messageRules, ApplicationStatus.Information);
            }

            Next();
        }

        /// <summary>
        /// Copies stored customer certificates onto the ticket for each needed type flagged
        /// SaveToTicketsOnClose.
        /// </summary>
        private void CopyDocuments()
        {
            if (Model.TicketInfo.CertificatesNeeded != null)
            {
                foreach (var ctype in Model.TicketInfo.CertificatesNeeded.Where(ctype => ctype.SaveToTicketsOnClose))
                {
                    CopyCertificate(ctype.Id);
                }
            }

            // Advances even if a copy failed, because CopyCertificate only reports failures in the
            // status bar.
            Next();
        }

        /// <summary>
        /// Looks up the stored image in the CUST_CERTS table of the yard's Jpegger database, using
        /// the certificate type Id as the reference, then copies it to the Images table against
        /// this ticket with event code CERTIFICATE.
        /// </summary>
        private void CopyCertificate(Guid certId)
        {
            var dbInfo = new JpeggerDatabaseInformation
            {
                DbName = YardOptions.JpeggerDatabaseName,
                DbTable = "CUST_CERTS"
            };

            var getJpeggerResponse = Jpegger.GetJpeggerReference(new GetJpeggerReferenceRequest { JpeggerDatabase = dbInfo, JpeggerReferenceId = certId, PictureType = PictureType.Certificate });
            // A failed lookup is reported and the copy is skipped.
            if (!getJpeggerResponse.Success)
            {
                StatusMessageHelper.Show(getJpeggerResponse.FailureInformation, ApplicationStatus.Error);
                return;
            }

            // The customer name is the company when set, otherwise first and last name joined by a
            // space.
            if (!Jpegger.CopyJpeggerImage(new JpeggerCopyRequest
            {
                SourceTable = "CUST_CERTS",
                SourceId = getJpeggerResponse.JpeggerTableId,
                DestinationTableInfo = new JpeggerCameraCaptureInformation
                {
                    SpecifyJpeggerTable = "Images",
                    ReferenceId = Model.TicketInfo.Id,
                    YardId = Model.TicketInfo.YardId,
                    IpAddress = YardOptions.JpeggerIpAddress,
                    IpPort = YardOptions.JpeggerIpPort,
                    TicketNumber = Model.TicketInfo.TicketNumber.ToString(),
                    Location = YardOptions.JpeggerLocationCode,
                    EventCode = "CERTIFICATE",
                    CustomerName = string.IsNullOrEmpty(Model.TicketInfo.Company) ? Model.TicketInfo.FirstName + " " + Model.TicketInfo.LastName : Model.TicketInfo.Company
                }
            }))
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.Error622), ApplicationStatus.Error);
            }
        }

        /// <summary>
        /// Opens the fingerprint reader view, wiring its close to CloseTicketThumbprintReaderClosed
        /// before the view is shown so the close is not missed.
        /// </summary>
        private void FingerprintWebCall(JpeggerCameraCaptureInformation captureInfo)
        {
            var resultEventSinks = new ViewResultEventSinks();
            resultEventSinks.ViewClosed += CloseTicketThumbprintReaderClosed;
            var closedResult = Controller.Action("ProgramOptions", "FingerprintWebCall", new { cameraCaptureInfo = captureInfo, customerid = Model.TicketInfo.CustomerId }, resultEventSinks).Result as ViewResult;
            // When the view returns a FingerprintWebViewModel, its status errors are routed to the
            // status bar and Load starts it.
            if (closedResult != null && (closedResult.Model != null))
            {
                var viewModel = closedResult.Model as FingerprintWebViewModel;
                if (viewModel != null)
                {
                    viewModel.StatusEventHandler += (s, a) => StatusMessageHelper.Show(a.Status, ApplicationStatus.Error);
                    viewModel.Load();
                }
            }
        }

        /// <summary>
        /// Handles the mobile signature view closing; success or skip moves on to the camera
        /// capture.
        /// </summary>
        private void MobileSignatureClosed(object sender, ViewResultEventArgs args)
        {
            var mobileSigViewModel = args.ViewResult.Model as MobileSignatureViewModel;
            if (mobileSigViewModel == null)
                return;

            if (mobileSigViewModel.Success || mobileSigViewModel.Skip)
                JpeggerCameraCapture();
            else
            {
                // Otherwise both disclaimers are cleared and the chain halts.
                Model.FormDisclaimer = "";
                Model.PadDisclaimer = "";
            }
        }

        /// <summary>
        /// Captures the signature through the mobile signature view when that is enabled, or else
        /// through the signature pad, then goes on to JpeggerCameraCapture.
        /// </summary>
        private void MobileSignatureCapture()
        {
            if (ComputerSettings.MobileSignatureEnabled)
            {
                // Both configuration errors in this method show a message and halt the chain.
                if (string.IsNullOrEmpty(ComputerSettings.SignatureCamera))
                {
                    Helpers.MessageBoxHelper.Show("Configuration for Mobile Signature Jpegger camera is invalid");
                    return;
                }

                // The ticket number falls back to the ticket data when the ticket info has none:
                // with a TicketInfo number of 0 and a TicketData number of 1042, the view gets
                // 1042.
                var ticketNo = Model.TicketInfo.TicketNumber != 0
                    ? Model.TicketInfo.TicketNumber
                    : Model.TicketData.TicketNumber;

                var existingSigResultEventSinks = new ViewResultEventSinks();
                existingSigResultEventSinks.ViewClosed += MobileSignatureClosed;
                // Returns right after opening the view; progress resumes in MobileSignatureClosed.
                Controller.Action("ProgramOptions", "MobileSignatureClose", new { ticketnbr = ticketNo, disclaimer = Model.PadDisclaimer }, existingSigResultEventSinks);
                return;
            }

            if (string.IsNullOrEmpty(ComputerSettings.SignaturePadIpAddress) || ComputerSettings.SignaturePadIpPort == 0)
            {
                Helpers.MessageBoxHelper.Show("Configuration for Signature jpegger ip address and port is invalid");

                return;
            }

            // The pad capture returns a bool, and success goes straight to the camera capture.
            if (Jpegger.SignatureCapture(Model.TicketInfo.TicketNumber != 0 ? Model.TicketInfo.TicketNumber : Model.TicketData.TicketNumber, Model.PadDisclaimer))
                JpeggerCameraCapture();
            else
            {
                //// Failure msg
                var actions = new List<IViewAction>
                                {
                                    new MessageBoxViewAction("Cancel", false, (a, o) => { }),
                                    new MessageBoxViewAction("Skip Signature", false, (a, o) => JpeggerCameraCapture() )             
                                };

                // Cancel does nothing and halts the chain; Skip Signature continues with the
                // camera capture.
                Helpers.MessageBoxHelper.Show("Signature Capture failed. How would you like to proceed?", "Signature Fail", actions: actions);
            }
        }

        /// <summary>
        /// Chooses from computer settings how the closing fingerprint and signature are taken, and
        /// ends by handing off to JpeggerCameraCapture, either directly or from a view callback.
        /// </summary>
        private void CloseTicketSignatureAndThumbprintCapture()
        {
            // Capture details for the fingerprint, used by the combined view or by
            // FingerprintWebCall; the amount is formatted with invariant culture.
            var fingerprintJpegger = new JpeggerCameraCaptureInformation
            {
                SpecifyJpeggerTable = "Images",
                ReferenceId = Model.TicketInfo.Id,
                CameraName = ComputerSettings.FingerprintScanner,
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerIpPort,
                TicketNumber = Model.TicketInfo.TicketNumber != 0 ? Model.TicketInfo.TicketNumber.ToString() : Model.TicketData.TicketNumber.ToString(),
                Location = YardOptions.JpeggerLocationCode,
                EventCode = "FINGERPRINT CAPTURE",
                CustomerName = !string.IsNullOrEmpty(Model.TicketInfo.Company) ? Model.TicketInfo.Company : Model.TicketData.CompanyName,
                Amount = Model.TotalExtendedAmount.ToString(System.Globalization.CultureInfo.InvariantCulture)
            };

            var fingerPrintAtClose = ComputerSettings.FingerprintCaptureAtClose;
            // Interface value 1 selects the reader handled inside the combined view.
            var webFingerPrintReader = ComputerSettings.FingerprintScannerInterface == 1;
            var signatureAtClose = ComputerSettings.SignatureAtClose;
            // The combined view's signature is governed by the USB signature setting.
            var mobileSignatureEnabled = ComputerSettings.UsbSignatureEnabled;

            // With neither capture required, only the camera capture runs.
            if (!fingerPrintAtClose && !signatureAtClose)
            {
                JpeggerCameraCapture();
                return;
            }

            // The combined view handles whichever of the two captures it supports: fingerprint at
            // close with interface 1 and no signature opens it with only the fingerprint enabled.
            if ((fingerPrintAtClose && webFingerPrintReader) ||
                (signatureAtClose && mobileSignatureEnabled))
            {
                var resultEventSinks = new ViewResultEventSinks();
                resultEventSinks.ViewClosed += ((s, args) =>
                {
                    var viewModel = args.ViewResult.Model as TicketPay.CaptureSignatureFingerprintAndPictureViewModel;
                    if (viewModel != null)
                    {
                        // Continue or Skip proceeds to the camera capture; closing the view any
                        // other way halts the chain.
                        if (viewModel.ContinuePressed || viewModel.SkipPressed)
                        {
                            JpeggerCameraCapture();
                            return;
                        }
                    }
                });

                Controller.Action("TicketPay", "CaptureSignatureFingerprintAndPicture",
                    new
                    {
                        enableSignature = signatureAtClose && mobileSignatureEnabled,
                        enableFingerprint = fingerPrintAtClose && webFingerPrintReader,
                        enablePicture = false,
                        ticketHeadId = Model.TicketInfo.Id,
                        ticketNumber = Model.TicketInfo.TicketNumber,
                        receiptNumber = Model.TicketInfo.ReceiptNumber,
                        customerId = Model.TicketInfo.CustomerId,
                        customerName = !string.IsNullOrEmpty(Model.TicketInfo.Company) ? Model.TicketInfo.Company : Model.TicketData.CompanyName,
                        amount = Model.TotalExtendedAmount.ToString(),
                        disclaimer = Model.PadDisclaimer,
                        fingerPrintCaptureInfo = fingerprintJpegger
                    }, resultEventSinks);
                // Returning here means no separate FingerprintWebCall or MobileSignatureCapture
                // runs in this call.
                return;
            }

            // When both run without the combined view, the signature capture starts after the
            // fingerprint reader closes, so the queue advances only once.
            _signatureAfterFingerprint = fingerPrintAtClose && !webFingerPrintReader && signatureAtClose && !mobileSignatureEnabled;
            // Example: fingerprint at close with interface 0, plus signature at close without USB,
            // opens the fingerprint view first, and its close then starts MobileSignatureCapture.
            if (fingerPrintAtClose && !webFingerPrintReader)
                FingerprintWebCall(fingerprintJpegger);
            else if (signatureAtClose && !mobileSignatureEnabled)
                MobileSignatureCapture();
        }

        /// <summary>
        /// Takes the closing picture and advances; skipped entirely when the computer lacks buy
        /// picture access.
        /// </summary>
        private void JpeggerCameraCapture()
        {
            if (!ComputerSettings.AllowBuyPictureAccess)
            {
                Next();
                return;
            }

            // The ID image is saved only when the yard option is on and both the identification
            // camera and the form PDF directory are configured; this does not affect whether the
            // chain advances.
            if (YardOptions.JpeggerSaveIdImageOnTicketClose &&
                !string.IsNullOrEmpty(ComputerSettings.IdentificationCamera) &&
                !string.IsNullOrEmpty(ComputerSettings.FormPdfDirectory))
            {
                Model.SaveIdToJPegger(false);
            }

            // With no close-ticket camera configured, there is no picture to take.
            if (string.IsNullOrEmpty(ComputerSettings.CloseTicketCamera))
            {
                Next();
                return;
            }

            // The picture is tagged with event code CLOSE and uses the same ticket number and
            // customer name fallbacks as the other captures.
            if (!Jpegger.JpeggerCamera(new JpeggerCameraCaptureInformation
            {
                SpecifyJpeggerTable = "Images",
                ReferenceId = Model.TicketInfo.Id,
                CameraName = ComputerSettings.CloseTicketCamera,
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerIpPort,
                TicketNumber = Model.TicketInfo.TicketNumber != 0 ? Model.TicketInfo.TicketNumber.ToString() : Model.TicketData.TicketNumber.ToString(),
                Location = YardOptions.JpeggerLocationCode,
                EventCode = "CLOSE",
                CustomerName = !string.IsNullOrEmpty(Model.TicketInfo.Company) ? Model.TicketInfo.Company : Model.TicketData.CompanyName,
                CommodityName = Model.TicketData.CommodityName
            }))
            {
                // Cancel halts the chain; Skip advances without the picture.
                var actions = new List<IViewAction>
                {
                    new MessageBoxViewAction("Cancel", false, (a, o) => { }),
                    new MessageBoxViewAction("Skip", false, (a, o) => Next() )
                };

                Helpers.MessageBoxHelper.Show("Jpegger Camera Capture failed. How would you like to proceed?", "Jpegger Camera Fail", actions: actions);
                return;
            }

            Next();
        }

        /// <summary>
        /// View-closed handler wired up by FingerprintWebCall.
        /// </summary>
        private void CloseTicketThumbprintReaderClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as FingerprintWebViewModel;

            FingerprintReaderClosedVerify(viewModel);
        }

        private void FingerprintReaderClosedVerify(FingerprintWebViewModel viewModel)
        {
            // A close with no fingerprint view model halts the chain.
            if (viewModel == null)
                return;

            // A failure is reported but does not by itself stop the chain; only Cancel does.
            if (!viewModel.Success)
                Helpers.MessageBoxHelper.Show(viewModel.FailureInformation);

            if (viewModel.Cancel == false)
            {
                // Next here goes directly to the following queued step, while the other capture
                // paths reach Next through JpeggerCameraCapture.
                if (_signatureAfterFingerprint)
                    MobileSignatureCapture();
                else
                    Next();
            }
        }

        /// <summary>
        /// Wrapper for the reward tier lookup, with the same null-response substitution.
        /// </summary>
        private static GetRewardTierResponse GetRewardTier(GetRewardTierRequest request)
        {
            var data = new ServiceHelper().Call<IBackOfficeService>(service => service.GetRewardTier(request)) as GetRewardTierResponse;
            if (data == null)
            {
                data = ServiceHelper.PopulateNullResponse<GetRewardTierResponse>();
            }
            return data;
        }

        /// <summary>
        /// Returns the yard's tier count from the reply's Tier field, or null after showing the
        /// error when the lookup fails.
        /// </summary>
        private int? RewardTiersAvailable()
        {
            int? result = null;
            var response = GetRewardTier(new GetRewardTierRequest { YardId = YardOptions.YardId });
            if (response.Success)
            {
                result = response.Tier;
            }
            else
            {
                Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
            }

            return result;
        }



        /// <summary>
        /// Wrapper for per-item reward levels, with the same null-response substitution.
        /// </summary>
        private static GetTicketItemsRewardLevelResponse GetTicketItemsRewardLevel(GetTicketItemsRewardLevelRequest request)
        {
            var data = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketItemsRewardLevel(request)) as GetTicketItemsRewardLevelResponse;
            if (data == null)
            {
                data = ServiceHelper.PopulateNullResponse<GetTicketItemsRewardLevelResponse>();
            }
            return data;
        }

        /// <summary>
        /// Fetches reward rates for the ticket at its current award level and copies them onto
        /// matching line items; returns true only on a successful reply.
        /// </summary>
        private bool UpdateLineItemsReward()
        {
            var ok = false;

            var response = GetTicketItemsRewardLevel(new GetTicketItemsRewardLevelRequest
            {
                TicketId = Model.TicketInfo.Id,
                AwardLevel = Model.TicketInfo.AwardLevel,
                CustomerId = Model.TicketInfo.CustomerId
            });

            if (response.Success)
            {
                foreach (var pointsInfo in response.PointsInfo)
                {
                    // Items are matched by Id, and reply entries with no matching line item are
                    // ignored.
                    var lineItem = Model.LineItems.FirstOrDefault(itm => itm.Id == pointsInfo.Id);
                    if (lineItem != null)
                    {
                        lineItem.RewardPerUnit = pointsInfo.RewardPerUnit;

                        lineItem.RewardUnitOfMeasure = pointsInfo.AwardUnitOfMeasure;
                    }
                }
                ok = true;
            }
            else
            {
                Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
            }

            return ok;
        }
    }

    // ReSharper restore MissingSpace
}
