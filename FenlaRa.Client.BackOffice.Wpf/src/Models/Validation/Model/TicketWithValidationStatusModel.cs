/*
 * Holds one ticket's id, sequence, ticket number and integer validation result type as properties;
 * each setter stores the new value in its backing field and then calls the inherited
 * NotifyChanged.
 */
using System;
using System.Linq.Expressions;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Validation.Model
{
    public class TicketWithValidationStatusModel : ViewModelLite
    {

        public Guid Id {
            get {
                return _id;
            }
            set {
                _id = value;
                // Called on every assignment, even when the new value equals the old one.
                NotifyChanged(()=>Id);
            }
        }

        public int Sequence
        {
            get
            {
                return _sequence;
            }
            set
            {
                _sequence = value;
                // Passes the name as a string literal, unlike the other setters, so it must be
                // changed by hand if the property is renamed.
                NotifyChanged("Sequence");
            }
        }

        public long TicketNumber
        {
            get
            {
                return _ticketNumber;
            }
            set
            {
                _ticketNumber = value;
                NotifyChanged(()=>TicketNumber);
            }
        }

        /// <summary>
        /// Kept as a raw int, with no mapping to named result values here.
        /// </summary>
        public int GovernmentReportValidationResultType {
            get {
                return _governmentReportValidationResultType;
            }
            set {
                _governmentReportValidationResultType = value;
                NotifyChanged(() => GovernmentReportValidationResultType);
            } 
        }


        public TicketWithValidationStatusModel()
        {
        }

        private Guid _id;
        private int _sequence;
        private long _ticketNumber;
        private int _governmentReportValidationResultType;
    }
}
