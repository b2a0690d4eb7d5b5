/*
 * A table schema made of a name and its column descriptions. The constructor supplies an
 * ObservableCollection, so adding or removing columns notifies bound lists. Assigning a new
 * collection raises ColumnSchemaCollection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting.Model {
    public class TableSchemaModel : ViewModelLite {
        private string _name;
        private ICollection<ColumnSchemaModel> _columnSchemaCollection;

        public TableSchemaModel() {
            Name = string.Empty;
            ColumnSchemaCollection = new ObservableCollection<ColumnSchemaModel>();
        }

        public string Name {
            get { return _name; }
            set {
                _name = value;
                NotifyChanged("Name");
            }
        }

        /// <summary>
        /// The property type is ICollection, so any collection can be assigned. One that is not
        /// observable will not report item additions to bound views.
        /// </summary>
        public ICollection<ColumnSchemaModel> ColumnSchemaCollection {
            get { return _columnSchemaCollection; }
            set {
                _columnSchemaCollection = value;
                NotifyChanged("ColumnSchemaCollection");
            }
        }
    }
}
