/*
 * Builds the print settings shown for one shipment document kind by reading this computer's saved
 * settings in the constructor: the display title, whether printing is on, which report, which
 * printer and how many copies. The saved printer is matched against the printers installed on this
 * machine, so a saved printer that is no longer installed leaves SelectedPrinter null. The
 * ReportId setter turns IsEnabled off whenever the report is null, so a missing report overrides
 * the saved print flag. Bill of lading settings are looked up in a list by the type Guid instead
 * of being read from fixed fields.
 */
using CODE.Framework.Wpf.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class PrintReportDocumentDataModel : ViewModel
    {
        public string DocumentTitle { get; set; }
        /// <summary>
        /// Gets the print copy list.
        /// </summary>
        /// <value>The print copy list.</value>
        public List<int> PrintCopyList { get { return new List<int>{0,1,2,3,4,5,6,7,8,9}; } }
        public ShipmentDocument DocumentType { get; set; }
        public Guid ParameterGuid { get; set; }
        private bool _isEnabled;
        /// <summary>
        /// A document value not handled by the switch leaves the defaults: null title, IsEnabled
        /// false, null ReportId and zero copies. Only the BillOfLading case reads type.
        /// </summary>
        public PrintReportDocumentDataModel(ShipmentDocument document, Guid? type = null)
        {
            switch (document)
            {
                case ShipmentDocument.PackingList:
                    // First throws InvalidOperationException if no text entry has this binding
                    // code, so each handled document kind needs a matching text.
                    DocumentTitle = TextOptions.TextList.First(t =>t.BindingCodeEnum == TextBindingName.PackingList).Text;
                    DocumentType = document;
                    IsEnabled = ComputerSettings.PackingListIsPrint;
                    // ReportId is assigned after IsEnabled on purpose: if the saved flag is true
                    // but the report id is null, the setter ends with IsEnabled false.
                    ReportId = ComputerSettings.PackingListReportId;
                    // Each read of PrinterList enumerates the installed printers again, and
                    // FirstOrDefault yields null when the saved name is not among them.
                    SelectedPrinter = PrinterList.FirstOrDefault(printer => printer == ComputerSettings.PackingListPrinter);
                    PrintCopies = ComputerSettings.PackingListPrintCopies;
                    break;
                case ShipmentDocument.DeliveryTicket:
                    DocumentTitle = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DeliveryTicket).Text;
                    DocumentType = document;
                    IsEnabled = ComputerSettings.DeliveryTicketIsPrint;
                    ReportId = ComputerSettings.DeliveryTicketReportId;
                    SelectedPrinter = PrinterList.FirstOrDefault(printer => printer == ComputerSettings.DeliveryTicketPrinter);
                    PrintCopies = ComputerSettings.DeliveryTicketPrintCopies;
                    break;
                case ShipmentDocument.BillOfLading:
                    DocumentTitle = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BillOfLading).Text;
                    DocumentType = document;
                    IsEnabled = ComputerSettings.BillOfLadingIsPrint;
                    //If print is not enabled for the bill of lading I don't need to go any further
                    if (!IsEnabled) break;
                    //If no type is set, it can't print
                    if (!type.HasValue) break;
                    // Picks the first bill of lading entry whose NameUdlvId equals type; entries
                    // with a duplicate id after it are ignored.
                    LocalComputerSettingsBillOfLadingInformation billtoprint = ComputerSettings.BillOfLadingList.FirstOrDefault(lading => lading.NameUdlvId == type);
                    if (null == billtoprint) break;
                    // A null PrintReportId on the matched entry disables printing through the
                    // setter.
                    ReportId = billtoprint.PrintReportId;
                    SelectedPrinter = PrinterList.FirstOrDefault(printer => printer == billtoprint.Printer);
                    PrintCopies = billtoprint.PrintCopies;
                    break;
                case ShipmentDocument.SalesInvoice:
                    DocumentTitle = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SalesInvoice).Text;
                    DocumentType = document;
                    IsEnabled = ComputerSettings.SalesInvoiceIsPrint;
                    ReportId = ComputerSettings.SalesInvoiceReportId;
                    SelectedPrinter = PrinterList.FirstOrDefault(printer => printer == ComputerSettings.SalesInvoicePrinter);
                    PrintCopies = ComputerSettings.SalesInvoicePrintCopies;
                    break;
                case ShipmentDocument.SalesOrder:

                    DocumentTitle = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SalesOrder).Text;
                    DocumentType = document;
                    IsEnabled = ComputerSettings.SalesOrderIsPrint;
                    ReportId = ComputerSettings.SalesOrderReportId;
                    SelectedPrinter = PrinterList.FirstOrDefault(printer => printer == ComputerSettings.SalesOrderPrinter);
                    PrintCopies = ComputerSettings.SalesOrderPrintCopies;
                    break;
            }
        }
        /// <summary>
        /// This is the only property here that raises a change notification, so bindings see when
        /// the ReportId setter turns printing off.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                NotifyChanged("IsEnabled");
            }
        }
        /// <summary>
        /// Returns a new collection on every get, holding the names of the printers installed on
        /// this machine.
        /// </summary>
        public ObservableCollection<string> PrinterList
        {
            get
            {
                var list = new ObservableCollection<string>();
                foreach (var printer in PrinterSettings.InstalledPrinters)
                {
                    list.Add(printer.ToString());
                }
                return list;
            }
        }

        public string SelectedPrinter { get; set; }
        private Guid? _reportId;
        /// <summary>
        /// Setting null forces IsEnabled to false, but setting a non-null id never turns it back
        /// on.
        /// </summary>
        public Guid? ReportId
        {
            get { return _reportId; }
            set { _reportId = value;
                if (_reportId == null)
                {
                   IsEnabled = false;
                }
            }
        }
        public int PrintCopies { get; set; }

    }
}
