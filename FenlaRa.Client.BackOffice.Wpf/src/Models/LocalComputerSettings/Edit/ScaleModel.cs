/*
 * Bindable edit state holding a collection of scale entries and the entry currently selected.
 * Replacing the collection raises change notices for both the collection and the derived
 * HasAttachedScales flag. Clone gives a shallow copy.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using System;
    using Classes;
    using Models;

    public class ScaleModel : ViewModelLite, ICloneable
    {
        #region Field Declarations

        private ICollection<AttachedScaleListModel> _attachedScalesCollection;
        private AttachedScaleListModel _selectedScale;

        #endregion

        #region Constructor

        public ScaleModel()
        {
            // Starting with an empty collection lets HasAttachedScales return false, rather than
            // throw, before any collection is assigned.
            AttachedScalesCollection = new ObservableCollection<AttachedScaleListModel>();
        }

        #endregion

        #region Properties

        public ICollection<AttachedScaleListModel> AttachedScalesCollection
        {
            get => _attachedScalesCollection;
            set
            {
                _attachedScalesCollection = value;
                NotifyChanged(() => AttachedScalesCollection);
                // HasAttachedScales has no field of its own, so its notice is raised here. Adding
                // or removing items in the existing collection does not pass through this setter,
                // so the flag is not re-announced then.
                NotifyChanged(() => HasAttachedScales);
            }
        }

        /// <summary>
        /// Any() throws ArgumentNullException if the setter was given null.
        /// </summary>
        public bool HasAttachedScales => _attachedScalesCollection.Any();

        public AttachedScaleListModel SelectedScale
        {
            get => _selectedScale;
            set
            {
                _selectedScale = value;
                NotifyChanged(() => SelectedScale);
            }
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // Shallow copy: the clone shares the same collection instance and SelectedScale object
            // with the original.
            return MemberwiseClone();
        }

        #endregion

    }
}
