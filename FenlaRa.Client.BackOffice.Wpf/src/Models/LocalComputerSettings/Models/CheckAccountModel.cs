/*
 * Holds one checking account's report settings for this computer: its identifiers, a name, the
 * printer that check reports go to and a PdfToJpegger flag. Construction asks the local print
 * server for its default print queue and uses that queue's name as the starting
 * CheckReportPrinter. Each setter stores its value and then calls NotifyChanged with the
 * property's name.
 */
using System;
using System.Printing;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Models
{
    public class CheckAccountModel : ViewModelLite
    {
        private Guid _checkAccountId;
        private string _checkReportPrinter;
        private Guid _id;
        private string _name;
        private bool _pdfToJpegger;
        private Guid _yardId;

        public CheckAccountModel()
        {
            // The print server query runs on every construction, before any property is set.
            var printers        = LocalPrintServer.GetDefaultPrintQueue();
            Id                  = Guid.Empty;
            CheckAccountId      = Guid.Empty;
            Name                = string.Empty;
            CheckReportPrinter  = printers.Name;
            YardId              = Guid.Empty;
        }

        public Guid CheckAccountId
        {
            get { return _checkAccountId; }
            set
            {
                _checkAccountId = value;
                NotifyChanged("CheckAccountId");
            }
        }

        public string CheckReportPrinter
        {
            get { return _checkReportPrinter; }
            set
            {
                _checkReportPrinter = value;
                NotifyChanged("CheckReportPrinter");
            }
        }

        public Guid Id
        {
            get { return _id; }
            set
            {
                _id = value;
                NotifyChanged("Id");
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyChanged("Name");
            }
        }

        /// <summary>
        /// The constructor does not set this property, so it starts as false.
        /// </summary>
        public bool PdfToJpegger
        {
            get { return _pdfToJpegger; }
            set
            {
                _pdfToJpegger = value;
                NotifyChanged("PdfToJpegger");
            }

        }
        
        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                _yardId = value;
                NotifyChanged("YardId");
            }
        }

    }
}
