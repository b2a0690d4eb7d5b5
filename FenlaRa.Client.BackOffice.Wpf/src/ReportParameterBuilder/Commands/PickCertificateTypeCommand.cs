/*
 * Keeps the certificate type chosen for a report in step with the report parameter model. The
 * handler that MakeCommand hooks refreshes the options for PickCertificateType, keyed by Code, and
 * then stores the first text value in CertificateType. Execute copies that value again when the
 * command runs.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Certificate;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    public class PickCertificateTypeCommand : ICommand, ICommandFactory
    {
        public void Execute()
        {
            if (Args == null)
            {
                return;
            }

            // Save our selection in the model
            Args.CertificateType = ParameterValue.GetFirstTextValue(Args.Parameters, CommandEnum);
        }


        private void PropertyChangedHandler(object sender,PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The model raises one event for all control types, so changes meant for other
            // parameters are ignored.
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;


            var parameterSetter = sender as ViewReportParameterViewModel;
            if (parameterSetter == null)
                return;

            ParameterValue.SetGuidAvailableOptions<CertificateTypeListDataViewModel>(propertyChangedEventArgs.Value as ICollection<CertificateTypeListDataViewModel>,
                parameterSetter.Parameters,
                CommandEnum,
                Helper.GetTextOptionsText(TextBindingName.TagText),o=>o.Code);

            // Read after the options are replaced, so CertificateType reflects the refreshed list.
            parameterSetter.CertificateType = ParameterValue.GetFirstTextValue(parameterSetter.Parameters, CommandEnum);
            
        }

        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.PickCertificateType; }
        }

        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var result = new PickCertificateTypeCommand() { Args = args };
            // The factory's own handler is attached rather than the new command's; this works
            // because the handler uses only sender and the constant CommandEnum. args must be
            // non-null here.
            result.Args.PropertyChangedHandler+= PropertyChangedHandler;
            return result;
        }
    }
}
