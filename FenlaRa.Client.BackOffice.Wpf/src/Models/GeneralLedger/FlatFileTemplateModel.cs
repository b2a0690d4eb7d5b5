/*
 * Holds a flat-file template for editing: its name, description, FlatFileType, creation and
 * modification times, and the collection of FlatFileTemplateFieldModel rows that belong to it. The
 * constructor starts that collection as an empty ObservableCollection exposed as ICollection, so
 * adds and removes on that instance raise collection-change events, while swapping in a whole new
 * collection goes through the setter's NotifyChanged. EditNameCommand only sends a NameChanged
 * alert.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.GeneralLedger.Objects;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger
{
    public class FlatFileTemplateModel : ViewModelLite
    {
        private DateTime _dateCreated;

        private DateTime? _dateModified;

        private string _description;

        private ICollection<FlatFileTemplateFieldModel> _flatFileTemplateFieldCollection;

        private FlatFileType _flatFileType;

        private Guid _id;

        private string _name;

        /// <summary>
        /// Id and FlatFileType are not set here, so a new template has Guid.Empty and the enum's
        /// default value; DateCreated comes from DateHelper.Now().
        /// </summary>
        public FlatFileTemplateModel()
        {
            Name = string.Empty;
            Description = string.Empty;
            DateCreated = DateHelper.Now();
            DateModified = null;
            FlatFileTemplateFieldCollection = new ObservableCollection<FlatFileTemplateFieldModel>();

            // The alert carries no argument, unlike the row commands that pass their Id, so it
            // names only the event, not which template raised it.
            EditNameCommand = new ViewActionLite(a => SendAlert(AlertType.NameChanged));
        }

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

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        public ICommand EditNameCommand { get; set; }

        /// <summary>
        /// The property type accepts any ICollection; if a non-observable one is assigned, adds and
        /// removes on it raise no collection events and only reassigning the property notifies.
        /// </summary>
        public ICollection<FlatFileTemplateFieldModel> FlatFileTemplateFieldCollection
        {
            get { return _flatFileTemplateFieldCollection; }
            set
            {
                _flatFileTemplateFieldCollection = value;
                NotifyChanged("FlatFileTemplateFieldCollection");
            }
        }

        public FlatFileType FlatFileType
        {
            get { return _flatFileType; }
            set
            {
                _flatFileType = value;
                NotifyChanged("FlatFileType");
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

    }
}
