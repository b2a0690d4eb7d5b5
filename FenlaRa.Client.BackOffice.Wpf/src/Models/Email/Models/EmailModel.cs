/*
 * Holds one email address entry with its name, description, active flag, send type, reference id
 * and type, and created and modified times. Every property except Id stores its value and calls
 * NotifyChanged with its own name, so bound views update on each assignment. Id is a plain
 * auto-property that raises no change notice.
 */
using System;
using System.ComponentModel.DataAnnotations;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email.Models
{
    public class EmailModel : ViewModelLite
    {
        /// <summary>
        /// Both timestamps start at the local clock time of construction, and IsActive starts
        /// false. SendType and UnChangedEmail are not set here, so they start as the enum's zero
        /// value and null.
        /// </summary>
        public EmailModel()
        {

            // Set defaults
            Id = Guid.Empty;
            RefId = Guid.Empty;
            RefType = EmailType.Unknown;
            Name = string.Empty;
            Email = string.Empty;
            Description = string.Empty;
            IsActive = false;
            DateCreated = DateTime.Now;
            DateModified = DateTime.Now;
        }


        private DateTime _dateCreated;
        private DateTime? _dateModified;
        private string _description;
        private string _email;
        private bool _isActive;
        private string _name;
        private Guid _refId;
        private EmailType _refType;
        private EmailSendType _sendType;
        private string _unchangedEmail;

        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set
            {
                _dateCreated = value;
                NotifyChanged("DateCreated");
            }
        }

        public DateTime? DateModified
        {
            get { return _dateModified; }
            set
            {
                _dateModified = value;
                NotifyChanged("DateModified");
            }
        }

        /// <summary>
        /// AllowEmptyStrings = true lets the empty default pass, while null still fails.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        /// <summary>
        /// The empty default fails Required, so a new entry is invalid until an address is entered;
        /// Required does not check the address format.
        /// </summary>
        [Required]
        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                NotifyChanged("Email");
            }
        }

        public Guid Id { get; set; }

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                NotifyChanged("IsActive");
            }
        }

        /// <summary>
        /// Valid lengths run from 1 to 200: the empty default fails Required, and a 201-character
        /// name fails MaxLength.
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

        public Guid RefId
        {
            get { return _refId; }
            set
            {
                _refId = value;
                NotifyChanged("RefId");
            }
        }

        public EmailType RefType
        {
            get { return _refType; }
            set
            {
                _refType = value;
                NotifyChanged("RefType");
            }
        }

        public EmailSendType SendType
        {
            get { return _sendType; }
            set
            {
                _sendType = value;
                NotifyChanged("SendType");
            }
        }

        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        public string UnChangedEmail
        {
            get { return _unchangedEmail; }
            set
            {
                _unchangedEmail = value;
                NotifyChanged("UnChangedEmail");
            }
        }
    }
}
