/*
 * Holds the editable fields of a batch report email: name, subject, body, a quick date choice, and
 * the report templates and email lists it uses. Each string and enum setter stores its value and
 * calls NotifyChanged with the property name. Replacing either collection also sends an alert of
 * the matching AlertType.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email.Models
{
    public class BatchReportEmailModel : ViewModelLite
    {
        /// <summary>
        /// Empty strings are the defaults, and Required rejects empty strings unless
        /// AllowEmptyStrings is set, so a new model fails validation on Name, Subject and Body
        /// until they are filled.
        /// </summary>
        public BatchReportEmailModel()
        {
            // Set defaults
            Id = Guid.Empty;
            Name = string.Empty;
            Subject = string.Empty;
            Body = string.Empty;
            QuickDateType = QuickDateType.None;
            // DateCreated takes the local clock time at construction rather than a value from the
            // service.
            DateCreated = DateTime.Now;

            DateModified = null;

            ReportTemplateList = new ObservableCollection<ReportTemplateModel>();
            EmailListModelList = new ObservableCollection<EmailListModel>();
        }

        private string _body;

        [Required]
        public string Body
        {
            get { return _body; }
            set
            {
                _body = value;
                NotifyChanged("Body");
            }
        }

        public DateTime DateCreated { get; set; }

        public DateTime? DateModified { get; set; }
        

        private ObservableCollection<EmailListModel> _emailListModelList;

        public ObservableCollection<EmailListModel> EmailListModelList
        {
            get { return _emailListModelList; }
            // Only assigning a new collection raises this alert, because adding or removing items
            // in the existing collection does not pass through this setter.
            set
            {
                _emailListModelList = value;
                NotifyChanged("EmailListModelList");
                SendAlert(AlertType.EmailListCollectionChanged);
            }
        }

        [ValidGuid]
        public Guid Id { get; set; }

        private string _name;

        [Required]
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyChanged("Name");
            }
        }

        private QuickDateType _quickDateType;

        /// <summary>
        /// Required checks only for null on a non-string value, so any QuickDateType, None
        /// included, passes it.
        /// </summary>
        [Required]
        public QuickDateType QuickDateType
        {
            get { return _quickDateType; }
            set
            {
                _quickDateType = value;
                NotifyChanged("QuickDateType");
            }
        }

        private ObservableCollection<ReportTemplateModel> _reportTemplateModelList;

        public ObservableCollection<ReportTemplateModel> ReportTemplateList
        {
            get { return _reportTemplateModelList; }
            set
            {
                _reportTemplateModelList = value;
                NotifyChanged("ReportTemplateList");
                // The alert is skipped while Alert is null, but the change notification above is
                // still raised.
                if (Alert != null)
                {
                    SendAlert(AlertType.ReportTemplateCollectionChanged);
                }
            }
        }

        private string _subject;

        [Required]
        public string Subject
        {
            get { return _subject; }
            set
            {
                _subject = value;
                NotifyChanged("Subject");
            }
        }
    }
}
