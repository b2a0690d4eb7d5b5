/*
 * Sends rule evaluation requests to the back-office service and can turn the outcome into prompts
 * for the user. Both public EvaluateRules overloads create an empty response and pass it to
 * RunRules. RunRules builds the request, adds the local computer settings id and the rules file
 * name, and calls the private EvaluateRules. On success it maps the service result onto that
 * response. When processResponse is true, ProcessResponse then collects warning and failure
 * messages from the three rule lists, shows one message box and sets StatusLevel from it. On
 * service failure only a status message is shown, and the caller gets the response as it was
 * created.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Windows;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using MessageBoxResult = System.Windows.MessageBoxResult;
    using Helpers;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    #endregion

    public static class RulesHelper
    {
        /// <summary>
        /// Evaluates rules for accounts payable line items and leaves the ticket null in the
        /// request. The caller always gets a new response object, which is filled only if the
        /// service call succeeded.
        /// </summary>
        public static EvaluateRulesResponse EvaluateRules(RuleEventType eventType, List<AccountPayableLineItemInformation> apLineItems, AccountPayableLineItemInformation selectedApLineItem, string parameters = null, bool processResponse = false)
        {
            var response = new EvaluateRulesResponse();
            RunRules(response, eventType, apLineItems: apLineItems, selectedApLineItem: selectedApLineItem, parameters: parameters, processResponse: processResponse);

            return response;
        }
        /// <summary>
        /// Ticket variant, which leaves the line item list and the selected item null.
        /// </summary>
        public static EvaluateRulesResponse EvaluateRules(RuleEventType eventType, TicketInformation ticketInfo, string parameters = null, bool processResponse = false)
        {
            var response = new EvaluateRulesResponse();
            RunRules(response, eventType, ticketInfo, parameters: parameters, processResponse: processResponse);

            return response;
        }
        private static EvaluateRulesResponse EvaluateRules(EvaluateRulesRequest request)
        {
            // The cast gives null both when the call returns nothing and when it returns another
            // response type. Either case is replaced below, so callers can read Success without a
            // null check.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.EvaluateRules(request)) as EvaluateRulesResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<EvaluateRulesResponse>();
            }

            return response;
        }
        private static void RunRules(EvaluateRulesResponse response, RuleEventType eventType, TicketInformation ticketInfo = null, List<AccountPayableLineItemInformation> apLineItems = null, AccountPayableLineItemInformation selectedApLineItem = null, string parameters = null, bool processResponse = false)
        {
            // Both public overloads pass through here, so every request carries the same computer
            // settings id and rules file name from local settings.
            var ruleResponse = EvaluateRules(new EvaluateRulesRequest
            {
                EventType = eventType,
                TicketInfo = ticketInfo,
                ApLineItems = apLineItems,
                SelectedApLineItem = selectedApLineItem,
                Parameters = parameters,
                LocalComputerSettingId = ComputerSettings.SettingsId,
                RuleFileName = YardOptions.RulesEngineFileName
            });

            if (ruleResponse.Success)
            {
                // Copies the result into the response the caller supplied instead of returning
                // ruleResponse, so the object the public overload returns holds the data.
                Mapper.Map(ruleResponse, response);

                // ProcessResponse reads the mapped values, so it must run after Map.
                if (processResponse)
                {
                    ProcessResponse(response);
                }
            }
            else
            {
                // The response passed in stays unmapped, and ProcessResponse is skipped even when
                // it was requested.
                StatusMessageHelper.Show("An error occured while initializing the rules engine.");
            }

        }
        /// <summary>
        /// Each rule with status Warning or Failed adds its RuleMessage and a line break to the
        /// matching text, in the order payment, print document, then display message rules. Any
        /// failure shows an OK-only box and sets StatusLevel to Failed. Warnings alone show
        /// OK/Cancel: Cancel sets Failed and OK sets Pass. With neither, no box appears and
        /// StatusLevel keeps its mapped value.
        /// </summary>
        private static void ProcessResponse(EvaluateRulesResponse response)
        {
            var failMessage = string.Empty;
            var warningMessage = string.Empty;

            foreach (var rule in response.PaymentRules)
            {
                if (rule.RuleStatus == RuleEvaluationStatus.Warning)
                {
                    warningMessage = warningMessage + rule.RuleMessage + "\r\n";
                }
                if (rule.RuleStatus == RuleEvaluationStatus.Failed)
                {
                    failMessage = failMessage + rule.RuleMessage + "\r\n";
                }
            }

            foreach (var rule in response.PrintDocumentRules)
            {
                if (rule.RuleStatus == RuleEvaluationStatus.Warning)
                {
                    warningMessage = warningMessage + rule.RuleMessage + "\r\n";
                }
                if (rule.RuleStatus == RuleEvaluationStatus.Failed)
                {
                    failMessage = failMessage + rule.RuleMessage + "\r\n";
                }

                if (rule.ReportId != System.Guid.Empty)
                {
                    Controller.Notification("Implement Printing\r\n(report ID =\r\n" + rule.ReportId);
                }
            }

            foreach (var rule in response.DisplayMessageRules)
            {
                if (rule.RuleStatus == RuleEvaluationStatus.Warning)
                {
                    warningMessage = warningMessage + rule.RuleMessage + "\r\n";
                }
                if (rule.RuleStatus == RuleEvaluationStatus.Failed)
                {
                    failMessage = failMessage + rule.RuleMessage + "\r\n";
                }
            }

            // Example: one failure "A" and one warning "B" give "STOP TRANSACTION\r\nA\r\n", then
            // "\r\n\r\n", then "Warning\r\nB\r\n".
            var message = string.Empty;
            if (!string.IsNullOrEmpty(failMessage))
            {
                message = message + "STOP TRANSACTION\r\n" + failMessage;
            }
            if (!string.IsNullOrEmpty(warningMessage))
            {
                if (!string.IsNullOrEmpty(message)) message = message + "\r\n\r\n";
                message = message + "Warning\r\n" + warningMessage;
            }

            if (!string.IsNullOrEmpty(message))
            {
                // Failures take precedence over warnings, so the user is given no choice to
                // continue.
                if (!string.IsNullOrEmpty(failMessage))
                {
                    MessageBox.Show(message, "Rules Violation", MessageBoxButton.OK);
                    response.StatusLevel = RuleEvaluationStatus.Failed;
                }
                else
                {
                    var answer = MessageBox.Show(message, "Rules Warning", MessageBoxButton.OKCancel);

                    response.StatusLevel = answer == MessageBoxResult.Cancel ? RuleEvaluationStatus.Failed : RuleEvaluationStatus.Pass;
                }
            }
        }
    }
}
