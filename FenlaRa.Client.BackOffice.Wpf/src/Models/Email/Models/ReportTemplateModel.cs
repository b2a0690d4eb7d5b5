/*
 * Holds a report template's name and XML body, plus the yard, user and reference ids tied to it.
 * Each setter except Id's stores the value and calls NotifyChanged with the property name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email.Models
{
    public class ReportTemplateModel : ViewModelLite
    {
        /// <summary>
        /// Guid.Empty and empty strings are the defaults, so Name and Xml fail Required until they
        /// are filled.
        /// </summary>
        public ReportTemplateModel()
        {
            // Set defaults
            Id = Guid.Empty;
            Name = string.Empty;
            YardId = Guid.Empty;
            UserId = Guid.Empty;
            Xml = string.Empty;
            ReferenceId = Guid.Empty;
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

        private Guid _referenceId;

        /// <summary>
        /// Guid is a value type and never null, so Required always passes here, Guid.Empty
        /// included; the same holds for UserId and YardId.
        /// </summary>
        [Required]
        public Guid ReferenceId
        {
            get { return _referenceId; }
            set
            {
                _referenceId = value;
                NotifyChanged("ReferenceId");
            }
        }


        private Guid _userId;

        [Required]
        public Guid UserId
        {
            get { return _userId; }
            set
            {
                _userId = value;
                NotifyChanged("UserId");
            }
        }

        private string _xml;

        [Required]
        public string Xml
        {
            get { return _xml; }
            set
            {
                _xml = value;
                NotifyChanged("Xml");
            }
        }

        private Guid _yardId;

        [Required]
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
