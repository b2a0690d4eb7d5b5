/*
 * Holds one table-join link (base table and column, joined table, join type, the columns to join
 * on, and a sequence) as a bindable WPF model. Each property setter stores its value and raises a
 * change notification through ViewModelLite's NotifyChanged. Setting JoinTable and running
 * RemoveCommand also call SendAlert with this instance, so listeners on those alerts learn which
 * link changed or asked to be removed.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting.Model;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Windows.Input;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TableLink.Model
{
    public class TableLinkModel:ViewModelLite
    {
        /// <summary>
        /// Every string starts empty rather than null and both schema models start as separate new
        /// instances, so bindings get no null values.
        /// </summary>
        public TableLinkModel()
        {
            Id = Guid.Empty;
            BaseTable = string.Empty;
            BaseColumn = string.Empty;
            ToTable = string.Empty;
            JoinType = 0;
            // This assignment goes through the JoinTable setter, so a TableChanged alert fires
            // during construction, before OnColumn, EqualsColumn, Sequence, the dates and the
            // schemas are set.
            JoinTable = string.Empty;
            OnColumn = string.Empty;
            EqualsColumn = string.Empty;
            Sequence = 0;
            DateCreated = DateHelper.Now();
            DateModified = null;
            TableSchema = new TableSchemaModel();
            PreviousTableSchema = new TableSchemaModel();
            // The command passes this model itself to SendAlert with AlertType.RemoveItem, and its
            // label text comes from Helper.GetTextOptionsText.
            RemoveCommand = new ViewActionLite(o =>{SendAlert(AlertType.RemoveItem, this);}, null, Helper.GetTextOptionsText(TextBindingName.Remove));
        }

        #region Properties

        /// <summary>
        /// No setter compares the new value with the old, so assigning an unchanged value still
        /// raises the change notification.
        /// </summary>
        private Guid _id;
        public Guid Id
        {
            get { return _id; }
            set { _id = value; NotifyChanged("Id"); }
        }
        private string _baseTable;
        public string BaseTable
        {
            get { return _baseTable; }
            set { _baseTable = value; NotifyChanged("BaseTable"); }
        }
        private string _baseColumn;
        public string BaseColumn
        {
            get { return _baseColumn; }
            set { _baseColumn = value; NotifyChanged("BaseColumn"); }
        }
        private string _toTable;
        public string ToTable
        {
            get { return _toTable; }
            set { _toTable = value; NotifyChanged("ToTable"); }
        }
        private int _joinType;
        public int JoinType
        {
            get { return _joinType; }
            set { _joinType = value; NotifyChanged("JoinType"); }
        }
        private string _joinTable;
        public string JoinTable
        {
            get { return _joinTable; }
            // NotifyChanged runs before SendAlert, so bound views already hold the new table name
            // when the TableChanged alert fires, and the alert fires on every assignment.
            set { _joinTable = value; NotifyChanged("JoinTable"); SendAlert(AlertType.TableChanged, this); }
        }
        private string _onColumn;
        public string OnColumn
        {
            get { return _onColumn; }
            set { _onColumn = value; NotifyChanged("OnColumn"); }
        }
        private string _equalsColumn;
        public string EqualsColumn
        {
            get { return _equalsColumn; }
            set { _equalsColumn = value; NotifyChanged("EqualsColumn"); }
        }
        private int _sequence;
        public int Sequence
        {
            get { return _sequence; }
            set { _sequence = value; NotifyChanged("Sequence"); }
        }
        private DateTime _dateCreated;
        public DateTime DateCreated
        {
            get { return _dateCreated; }
            set { _dateCreated = value; NotifyChanged("DateCreated"); }
        }
        /// <summary>
        /// Stays null until something assigns it, while DateCreated is filled from DateHelper.Now()
        /// at construction.
        /// </summary>
        private DateTime? _dateModified;
        public DateTime? DateModified
        {
            get { return _dateModified; }
            set { _dateModified = value; NotifyChanged("DateModified"); }
        }

        public ICommand RemoveCommand { get; set; }

        private TableSchemaModel _tableSchema;
        public TableSchemaModel TableSchema
        {
            get { return _tableSchema; }
            set { _tableSchema = value; NotifyChanged("TableSchema");}
        }
        /// <summary>
        /// This class never copies TableSchema into this property after construction, so it changes
        /// only when callers assign it.
        /// </summary>
        private TableSchemaModel _previousTableSchema;
        public TableSchemaModel PreviousTableSchema
        {
            get { return _previousTableSchema; }
            set { _previousTableSchema = value; NotifyChanged("PreviousTableSchema"); }
        }

        #endregion
    }

}
