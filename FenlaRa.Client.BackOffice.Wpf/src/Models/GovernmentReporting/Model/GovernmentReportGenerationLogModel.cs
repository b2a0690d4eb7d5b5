/*
 * A bindable record of one government report generation run: its own id, the template id, the
 * start and end dates, and the creation date. Each setter raises a change notification under its
 * property name.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting.Model {
    public class GovernmentReportGenerationLogModel : ViewModelLite {
        private DateTime _endDate;
        private Guid _governmentReportTemplateId;
        private Guid _id;
        private DateTime _startDate;
        /// <summary>
        /// The constructor does not set DateCreated, so it stays at default(DateTime), which is
        /// DateTime.MinValue, until assigned.
        /// </summary>
        private DateTime _dateCreated;

        /// <summary>
        /// Both ids start as Guid.Empty. StartDate and EndDate each read the local DateTime.Now
        /// separately, so the two values can differ by a few ticks.
        /// </summary>
        public GovernmentReportGenerationLogModel() {
            Id = Guid.Empty;
            GovernmentReportTemplateId = Guid.Empty;
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
        }

        public DateTime EndDate {
            get { return _endDate; }
            set {
                _endDate = value;
                NotifyChanged("EndDate");
            }
        }

        public Guid GovernmentReportTemplateId {
            get { return _governmentReportTemplateId; }
            set {
                _governmentReportTemplateId = value;
                NotifyChanged("GovernmentReportTemplateId");
            }
        }

        public Guid Id {
            get { return _id; }
            set {
                _id = value;
                NotifyChanged("Id");
            }
        }

        public DateTime StartDate {
            get { return _startDate; }
            set {
                _startDate = value;
                NotifyChanged("StartDate");
            }
        }

        public DateTime DateCreated {
            get { return _dateCreated; }
            set {
                _dateCreated = value;
                NotifyChanged("DateCreated");
            }
        }
    }
}
