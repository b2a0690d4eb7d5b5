/*
 * Holds three internal result shapes for ACH work. One gathers a NACHA file together with lists of
 * failed and transferred checks. One carries bank, tax, routing and yard fields with a success
 * flag and failure message. One carries a start and end check number. Each constructor gives every
 * member a non-null default.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Ach {
    using System;
    using System.Collections.Generic;
    using Classes.Nacha;
    using FenlaRa.Service.Contracts.BackOffice.Information.Ach;

    internal class ProcessFoundChecksResponse {

        /// <summary>
        /// Both lists start empty, so callers can add checks to either one right away without a
        /// null check.
        /// </summary>
        public ProcessFoundChecksResponse() {
            NachaFile = new NachaFile();
            FailedChecks = new List<AchTransferCheckInformation>();
            TransferredChecks = new List<AchTransferCheckInformation>();
        }

        public List<AchTransferCheckInformation> FailedChecks { get; set; }
        public NachaFile NachaFile { get; set; }
        public List<AchTransferCheckInformation> TransferredChecks { get; set; }

    }

    internal class AchSetupDataValidationResponse {
        public AchSetupDataValidationResponse() {
            // Success starts false, so a response returned without being set reads as a failure
            // with an empty message.
            Success = false;
            FailureMessage = String.Empty;
            FederalTaxIdNumber = String.Empty;
            RoutingNumber = String.Empty;
            BankName = String.Empty;
            YardName = String.Empty;
            YardIdentifier = String.Empty;
        }

        //checkaccount stuff
        public string BankName { get; set; }
        public string FailureMessage { get; set; }
        public string FederalTaxIdNumber { get; set; }
        public string RoutingNumber { get; set; }
        public bool Success { get; set; }
        public string YardIdentifier { get; set; }
        public string YardName { get; set; }
    }

    internal class FilterBoundsResponse {
        public FilterBoundsResponse() {
            Success = false;
            FailureMessage = String.Empty;
            StartCheckNumber = 0;
            EndCheckNumber = 0;
        }

        public long EndCheckNumber { get; set; }
        public string FailureMessage { get; set; }
        public long StartCheckNumber { get; set; }
        public bool Success { get; set; }
    }
}
