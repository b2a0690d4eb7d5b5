/*
 * Supplies the customer picker for a report with its list of choices, keyed by Guid, and keeps
 * CustomerName on the view model in line with it. When a change tagged PickCustomer arrives, the
 * handler converts the CustomerListDataViewModel collection into Guid options in Parameters. Each
 * option's label is built from the customer's first name, last name and company. It then reads the
 * first text value back into CustomerName. Execute performs that same read on demand. MakeCommand
 * binds the command to a view model and hooks the handler onto its change delegate.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Args;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Helpers;
using FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Interfaces;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;

namespace FenlaRa.Client.BackOffice.Wpf.ReportParameterBuilder.Commands
{
    public class PickCustomerCommand: ICommand, ICommandFactory
    {
        public void Execute()
        {
            // An unbound command has no parameters to read, so it returns.
            if (Args == null)
                return;
            Args.CustomerName = ParameterValue.GetFirstTextValue(Args.Parameters, CommandEnum);
        }

        private void PropertyChangedHandler(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Every subscribed handler sees each change, and this check keeps only those meant for
            // the customer picker.
            if (propertyChangedEventArgs.Type != CommandEnum)
                return;
            var viewReportParameterViewModel = sender as ViewReportParameterViewModel;
            if (viewReportParameterViewModel == null)
                return;
            // The 'as' cast produces null rather than throwing when Value is another type. The
            // label lambda copies the three name fields into a BasicCustomerInformation so that
            // Helper.GetCustomerName can format them, passing false for both of its flags.
            ParameterValue.SetGuidAvailableOptions((propertyChangedEventArgs.Value as ICollection<CustomerListDataViewModel>),
                                                   viewReportParameterViewModel.Parameters, CommandEnum,
                                                   Helper.GetTextOptionsText(TextBindingName.Customer),
                                                   o => Helper.GetCustomerName(new BasicCustomerInformation{FirstName = o.FirstName, LastName = o.LastName, Company = o.Company}, false, false));
            // Reading after the options are set makes CustomerName reflect the new list rather
            // than the old one.
            viewReportParameterViewModel.CustomerName = ParameterValue.GetFirstTextValue(viewReportParameterViewModel.Parameters, CommandEnum);
        }

        public ReportParameterControlTypes CommandEnum
        {
            get { return ReportParameterControlTypes.PickCustomer; }
        }

        public ViewReportParameterViewModel Args { get; set; }
        public ICommand MakeCommand(ViewReportParameterViewModel args)
        {
            var command = new PickCustomerCommand { Args = args };
            // Subscribes the factory's handler, which depends only on sender and not on this
            // command. args must be non-null, and each call adds another subscription that this
            // class never removes.
            command.Args.PropertyChangedHandler += PropertyChangedHandler;
            return command;
        }


    }
}
