/*
 * Client-side email list record whose settable properties, except Id, raise change notifications
 * under their own names. The constructor gives every field a non-null default: empty Guids and
 * strings, an empty email list, and the current local time for both dates. The Required and
 * MaxLength annotations take effect only where code validates them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email.Models
{
    public class EmailListModel : ViewModelLite
    {
        /// <summary>
        /// DateCreated and DateModified come from separate DateTime.Now reads, so the two need not
        /// be exactly equal.
        /// </summary>
        public EmailListModel()
        {
            Id = Guid.Empty;
            YardId = Guid.Empty;
            Name = string.Empty;
            Description = string.Empty;
            EmailInformationList = new List<EmailModel>();
            DateCreated = DateTime.Now;
            DateModified = DateTime.Now;
        }

        #region Properties
        
        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set
            {
                _dateCreated = value;
                NotifyChanged("DateCreated");
            }
        }
        private DateTime _dateCreated;
        
        public DateTime? DateModified
        {
            get { return _dateModified; }
            set
            {
                _dateModified = value;
                NotifyChanged("DateModified");
            }
        }
        private DateTime? _dateModified;
        
        [Required]
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }
        private string _description;
        
        /// <summary>
        /// Assigning a new list raises a notification; adding to or removing from the existing List
        /// does not.
        /// </summary>
        public List<EmailModel> EmailInformationList
        {
            get { return _emailInformationList; }
            set
            {
                _emailInformationList = value;
                NotifyChanged("EmailInformationList");
            }
        }
        private List<EmailModel> _emailInformationList;

        /// <summary>
        /// Plain auto-property: unlike the others, changing Id raises no change notification.
        /// </summary>
        public Guid Id { get; set; }

        [Required]
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                NotifyChanged("IsActive");
            }
        }
        private bool _isActive;
        
        /// <summary>
        /// Name is limited to 200 characters wherever the annotations are validated.
        /// </summary>
        [Required]
        [MaxLength(200)]
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyChanged("Name");
            }
        }
        private string _name;
        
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
        private Guid _yardId;
        #endregion
    }
}
