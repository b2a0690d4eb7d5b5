/*
 * Works out which certificates a ticket needs before it can be paid, prompts for any that a rule
 * requires, and holds the payment-line and ticket lock helpers of the pay-ticket view model.
 * GetCertificates evaluates the CertificateAllowed rules and merges the needed certificate types
 * into TicketInfo.CertificatesNeeded. For a Must rule with a type not yet recorded, it shows an
 * error box whose actions lead to EditCertificate, ScanCertificate or ViewPending. Each of these
 * opens a certificate view through Controller.Action with a ViewClosed handler. A completed close
 * calls RerunApRules, and a cancel from scan or edit closes the pay view. The lock and unlock
 * wrappers call the back-office service and replace a null reply with a populated empty response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Certificate;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
  public partial class PayTicketViewModel : IdentifiableViewModel
  {
    private void GetCertificates(TicketInformation tktInfo)
    {
      // Only a Might status changes anything; any other status leaves the list, the visibility and
      // the actions as they were.
      var results = RulesHelper.EvaluateRules(RuleEventType.CertificateAllowed, tktInfo, null, false);
      if (results.StatusLevel == RuleEvaluationStatus.Might)
      {
        if (TicketInfo.CertificatesNeeded == null)
        {
          TicketInfo.CertificatesNeeded = new List<CertificateNeededInformation>();
        }
        // Collects every type from results already handled, so a later result whose types have all
        // been seen before is skipped; types are appended again even if they are already present.
        var matchedTypes = new List<CertificateNeededInformation>();
        foreach (var result in results.PurchaseItemRules)
        {
          if (result.NeededCertificateTypes.Except(matchedTypes).Any())
          {
            result.NeededCertificateTypes.ForEach(matchedTypes.Add);

            if (result.RuleStatus == RuleEvaluationStatus.Must)
            {
              // Types not needed for purchase are only recorded, deduplicated by Id, and raise no
              // prompt.
              foreach (var certType in result.NeededCertificateTypes.Where(itm => !itm.NeededForPurchase))
              {
                if (!TicketInfo.CertificatesNeeded.Select(c => c.Id).Contains(certType.Id))
                {
                  TicketInfo.CertificatesNeeded.Add(certType);
                }
              }

              // Only the first Id group left after removing recorded types is checked, so each
              // Must result raises at most one prompt.
              var mustNeedForCert = result.NeededCertificateTypes.Except(TicketInfo.CertificatesNeeded).GroupBy(itm => itm.Id).FirstOrDefault();
              if (mustNeedForCert != null)
              {
                foreach (var certType in mustNeedForCert)
                {
                  // Skips types whose Id is already recorded; the break after the prompt stops at
                  // the first unrecorded type in the group.
                  if (!TicketInfo.CertificatesNeeded.Select(c => c.Id).Contains(certType.Id))
                  {
                    var messages = new List<IViewAction>
                    {
                      new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.Yes), false,
                        (a, o) =>
                        {
                          var mbVa = a as MessageBoxViewAction;
                          if (mbVa != null)
                          {
                            if (mbVa.Model != null)
                            {
                              mbVa.Model.Result = MessageBoxResults.Yes;
                            }
                            // The box is closed before the next view opens. Types the company
                            // issues go to a new certificate application; customer-provided types
                            // go to a scan.
                            Controller.CloseViewForModel(mbVa.Model);
                            if (!certType.IsCustomerProvided)
                            {
                              EditCertificate(certType.Id);
                            }
                            else
                            {
                              ScanCertificate(certType.Id);
                            }
                          }
                        })
                    };
                    if (certType.IsPending)
                    {
                      var viewPending = new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.Review), false,
                        (a4, o4) =>
                        {
                          var mbVa = a4 as MessageBoxViewAction;
                          if (mbVa != null)
                          {
                            if (mbVa.Model != null)
                            {
                              mbVa.Model.Result = MessageBoxResults.Yes;
                            }
                            // Unlike Yes, this opens the pending certificate before closing the
                            // box.
                            ViewPending(certType.RelatedCertificate, certType.IsCustomerProvided);
                            Controller.CloseViewForModel(mbVa.Model);
                          }
                        });
                      // Inserting at Count appends, so the buttons read Yes, Review (only for
                      // pending types), Cancel.
                      messages.Insert(messages.Count, viewPending);
                    }
                    var cancelVa = new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false,
                      (a5, o5) =>
                      {
                        var mbVa = a5 as MessageBoxViewAction;
                        if (mbVa != null)
                        {
                          if (mbVa.Model != null)
                          {
                            mbVa.Model.Result = MessageBoxResults.No;
                          }
                          // Cancel closes this pay-ticket view as well as the box, so payment
                          // cannot go on without the required certificate.
                          Controller.CloseViewForModel(this);
                          Controller.CloseViewForModel(mbVa.Model);
                        }
                      });
                    messages.Insert(messages.Count, cancelVa);
                    Classes.Helpers.MessageBoxHelper.ShowError(Helper.GetTextOptionsText(TextBindingName.YouMustAddACertificateOfType) + ": " + certType.CodeValue + " " + Helper.GetTextOptionsText(TextBindingName.For) + " " + certType.CommodityDescription,
                                                Helper.GetTextOptionsText(TextBindingName.CertificateIsRequired), priority: DispatcherPriority.ApplicationIdle, viewActions: messages);
                    break;
                  }
                }
              }
            }
            else
            {
              foreach (var certType in result.NeededCertificateTypes)
              {
                if (!TicketInfo.CertificatesNeeded.Select(c => c.Id).Contains(certType.Id))
                {
                  TicketInfo.CertificatesNeeded.Add(certType);
                }
              }
            }
          }
        }

        // The list may have grown, so bound values that depend on it are refreshed.
        // CanChangeCustomer is notified only when certificates are shown.
        NotifyChanged("CertificatesAvailable");

        if (CertificatesAvailable)
        {
          CertificatesVisibility = Visibility.Visible;
          NotifyChanged("CanChangeCustomer");
        }
        else
        {
          CertificatesVisibility = Visibility.Collapsed;
        }
        InvalidateAllActions();
      }
    }

    /// <summary>
    /// Expects TicketInfo.CertificatesNeeded to be set, as GetCertificates does. The customer name
    /// falls back to first and last name when Company is empty, e.g. no company with names "Ann"
    /// and "Lee" gives "Ann Lee".
    /// </summary>
    private void ViewCertificates()
    {
      var certModel = new ViewCertificateTypeDataModel
      {
        TypeIds = TicketInfo.CertificatesNeeded.Select(type => type.Id).ToList(),
        CustomerId = TicketInfo.PayToId,
        CustomerName = string.IsNullOrEmpty(TicketInfo.Company) ? TicketInfo.FirstName + " " + TicketInfo.LastName : TicketInfo.Company,
        TicketId = TicketInfo.Id,
        TicketNumber = TicketInfo.TicketNumber,
      };

      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += ViewCertificatesClosed;
      Controller.Action("Certificate", "ViewCertificateType", new { dataModel = certModel }, sinks);
    }

    private void ViewCertificatesClosed(object sender, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as ViewCertificateTypeListViewModel;
    }

    /// <summary>
    /// With no certificate, a status message is shown and no view opens. Otherwise the view depends
    /// on the provider: company-issued certificates are reopened by customer id and number, and
    /// customer-provided ones are passed in whole.
    /// </summary>
    private void ViewPending(CertificateInformation pendingCertificate, bool isCustProvided)
    {
      if (pendingCertificate == null)
      {
        Classes.Helpers.StatusMessageHelper.Show("Certificate Not Found!", priority: DispatcherPriority.ApplicationIdle);
        return;
      }
      var sinks = new ViewResultEventSinks();
      if (isCustProvided == false)
      {
        sinks.ViewClosed += ViewPendingCertificateClosed;
        Controller.Action("Certificate", "CertificateEdit", new { customerId = pendingCertificate.CustomerId, certificateNumber = pendingCertificate.CertificateNumber }, sinks);
      }
      else
      {
        sinks.ViewClosed += ViewPendingCustomerCertificateClosed;
        Controller.Action("Certificate", "EditCustomerCertificate", new { certificate = pendingCertificate }, sinks);
      }
    }

    /// <summary>
    /// A cancel or an unexpected model does nothing. Rules are rerun only when the certificate has
    /// a LastPrinted value; otherwise a status message is shown and the pay view closes.
    /// </summary>
    private void ViewPendingCertificateClosed(object sender, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as EditCertificateViewModel;
      if (model == null || model.IsCancel) { return; }
      if (model.Certificate != null)
      {
        if (model.Certificate.LastPrinted.HasValue)
        {
          RerunApRules();
          return;
        }
      }
      Classes.Helpers.StatusMessageHelper.Show("Certificate not printed!", priority: DispatcherPriority.ApplicationIdle);
      Controller.CloseViewForModel(this);
    }

    /// <summary>
    /// Any close that was not cancelled reruns the rules, with no print check.
    /// </summary>
    private void ViewPendingCustomerCertificateClosed(object sender, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as EditCustomerCertificateViewModel;
      if (model == null || model.IsCancel) { return; }
      RerunApRules();
    }

    private void ScanCertificate(Guid certTypeId)
    {
      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += ScanCertificateClosed;
      Controller.Action("Certificate", "AddCustomerCertificate", new { customerId = TicketInfo.PayToId, certificateTypeId = certTypeId }, sinks);
    }

    /// <summary>
    /// A cancelled scan closes the pay view because the required certificate is still missing; a
    /// completed scan reruns the rules so the prompt can clear.
    /// </summary>
    private void ScanCertificateClosed(object sender, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as EditCustomerCertificateViewModel;

      if (model == null || model.IsCancel)
      {
        Controller.CloseViewForModel(this);
        return;
      }
      RerunApRules();
    }

    private void EditCertificate(Guid certTypeId)
    {
      // Starts a new pending application, not a renewal, for the ticket's pay-to customer, of the
      // type the rule asked for.
      var certModel = new CertificateDataViewModel(TicketInfo.PayToId)
      {
        CertificateTypeId = certTypeId,
        Status = CertificateStatus.Pending,
        IsRenewal = false,
        IsApplication = true
      };

      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += EditCertificateClosed;
      Controller.Action("Certificate", "CertificateEdit", new { certificateModel = certModel }, sinks);
    }

    /// <summary>
    /// Same outcome as ScanCertificateClosed: a cancel closes the pay view, and a save reruns the
    /// rules.
    /// </summary>
    private void EditCertificateClosed(object sender, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as EditCertificateViewModel;

      if (model == null || model.IsCancel)
      {
        Controller.CloseViewForModel(this);
        return;
      }
      RerunApRules();
    }

    private void DisplayCustomerMessage(CustomerMessageDataModel message)
    {
      Controller.Action("Customer", "CustomerMessage", new { message });
    }

    /// <summary>
    /// With more than one open line, every open line is voided and one new line takes the whole
    /// unallocated amount. With zero or one open line, the current selection is paid as it stands.
    /// It is then set to check and paid.
    /// </summary>
    private void AutoCheckPay()
    {
      if (ApLineItems.Count(a => a.PaymentStatus == PaymentStatus.Open) > 1)
      {
        foreach (var lineItem in (ApLineItems.Where(a => a.PaymentStatus == PaymentStatus.Open)))
        {
          SelectedApLineItem = lineItem;
          VoidUnPaidLine(SelectedApLineItem);
        }
        AddNewLineItem();
      }

      SelectedApLineItem.PaymentMethod = PaymentMethod.Check;
      PayLine();
    }

    /// <summary>
    /// Same as AutoCheckPay except that the line is paid in cash.
    /// </summary>
    private void AutoCashPay()
    {
      if (ApLineItems.Count(a => a.PaymentStatus == PaymentStatus.Open) > 1)
      {
        foreach (var lineItem in (ApLineItems.Where(a => a.PaymentStatus == PaymentStatus.Open)))
        {
          SelectedApLineItem = lineItem;
          VoidUnPaidLine(SelectedApLineItem);
        }
        AddNewLineItem();
      }

      SelectedApLineItem.PaymentMethod = PaymentMethod.Cash;
      PayLine();
    }

    /// <summary>
    /// A null service reply is replaced with a populated empty response, so callers can read
    /// Success and FailureInformation.
    /// </summary>
    private static UnlockTicketResponse UnlockTicket(UnlockTicketRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockTicket(request)) as UnlockTicketResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<UnlockTicketResponse>();
      return response;
    }

    /// <summary>
    /// Makes no service call; it only reloads the data when callLoad is true.
    /// </summary>
    private void UnlockTicket(bool callLoad = false)
    {
      if (callLoad)
      {
        LoadData(false);
      }
    }

    /// <summary>
    /// Passes the current session's ModelId along with the given session id.
    /// </summary>
    private void ClearSession(object request, Guid sessionId)
    {
      SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, sessionId);
    }

    /// <summary>
    /// Same null-reply handling as the UnlockTicket request wrapper.
    /// </summary>
    private static LockTicketResponse LockTicket(LockTicketRequest request)
    {
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.LockTicket(request)) as LockTicketResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<LockTicketResponse>();
      return response;
    }

    /// <summary>
    /// Runs the lock call in the background with the model shown as busy. Only a failure is
    /// reported, through an error box; success is silent.
    /// </summary>
    private void LockTicket(Guid ticketId)
    {
      AsyncWorker.Execute(() => LockTicket(new LockTicketRequest { TicketId = ticketId }),
                          response =>
                          {
                            if (!response.Success)
                              Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation, "Error",
                                                          priority: DispatcherPriority.ApplicationIdle);
                          }, null, ModelStatus.Busy);
    }

    private void AddNewLineItem()
    {

      // Only an unallocated amount of exactly zero is refused, with a warning and no new line.
      if (UnallocatedAmount == decimal.Zero)
      {
        Classes.Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.NothingLeftToAllocate), ApplicationStatus.Warning, DispatcherPriority.ApplicationIdle);
        return;
      }

      TicketChanged = true;
      // The new open line takes the full unallocated amount in both currencies and copies the
      // pay-to name and address. It uses the default pay method and requires cash.
      var newApLine = new AccountPayableLineModel(this) { Id = Guid.NewGuid(), TicketHeadId = TicketHeadId, PaymentStatus = PaymentStatus.Open, PayToId = PayToId, PaymentMethod = DefaultPayMethod, CreatedDate = DateTime.Now, AmountDue = UnallocatedAmount, AmountDueInAssignedCurrency = UnallocatedAmountInAssignedCurrency, PaidDate = null, PaidAmount = decimal.Zero, PaidByUserId = null, DueDate = null, PayAfterDate = null, VoidDate = null, VoidedByUserId = null, PayToName = PayToFirstName + " " + PayToLastName, PayToCompany = PayToCompany, PayToAddr1 = PayToAddr1, PayToAddr2 = PayToAddr2, PayToCity = PayToCity, PayToState = PayToState, PayToZip = PayToZip, YardId = YardOptions.YardId, CashierId = null, RequirePayMethod = PaymentMethod.Cash, UserId = UserId, CurrencyCode = CurrencyCode, CurrencyId = CurrencyId };
      newApLine.Alert += OnAccountPayableLineAlert;
      // The line goes to the top of the list and is selected, so later calls such as PayLine act
      // on it. Totals are then recomputed.
      ApLineItems.Insert(0, newApLine);
      SelectedApLineItem = ApLineItems.FirstOrDefault(l => l.Id == newApLine.Id);
      UpdateViewApTotals();
    }

    private void ChangeLineItemPayTo()
    {
      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += ChangeLineItemPayToClosed;

      Controller.Action("Customer", "CustomerLookupActiveOnly", new { lookupType = ContactLookupType.Customer }, sinks);
    }

    /// <summary>
    /// Returns without change when the lookup model is missing or no customer was picked. Otherwise
    /// the ticket is marked changed and the customer is applied to the selected line.
    /// </summary>
    private void ChangeLineItemPayToClosed(object sender, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as CustomerLookupViewModel;
      if (model != null && model.SelectedCustomer == null)
        return;
      if (model == null)
        return;

      TicketChanged = true;
      SetApPayToInformation(model.SelectedCustomer, SelectedApLineItem);
    }

    /// <summary>
    /// The pay view closes only in the callback, once the user dismisses the error box.
    /// </summary>
    private void CloseFormWithServiceError(BaseResponse response)
    {
      Classes.Helpers.MessageBoxHelper.ShowError(response.FailureInformation, Helper.GetTextOptionsText(TextBindingName.UnableToPay),
                                  callback: r =>
                                  {
                                    Controller.CloseViewForModel(this);
                                  }, priority: DispatcherPriority.ApplicationIdle);
    }
  }
}
