#region using statements

using System;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;

#endregion

using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Location
{
    /// <summary>
    /// Presentation model for a location list item.
    /// </summary>
    public class LocationListDataModel : StandardViewModel
    {
        private bool? _deactivated;
        private bool _isDisabled;

        public LocationListDataModel()
        {
            Id = Guid.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
            Name = string.Empty;
            IsDisabled = false;
            Deactivated = null;
        }

        #region Control Disabled

        /// <summary>
        /// Null means not loaded yet and leaves IsActive unchanged; true forces inactive; false
        /// makes it active only when the item is not disabled.
        /// </summary>
        public bool? Deactivated
        {
            get
            {
                return _deactivated;
            }
            set
            {
                _deactivated = value;
                if (_deactivated == null) return;
                if ((bool)_deactivated) IsActive = false;
                else if (IsDisabled) IsActive = false; else IsActive = true;
                NotifyChanged("IsActive");
            }
        }

        public bool IsActive { get; set; }
        /// <summary>Gets or sets the system-wide unique identifier (GUID) for the object.</summary>
        /// <value>The identifier.</value>
        public Guid Id { get; set; }

        /// <summary>Gets or sets the yard identifier.</summary>
        /// <value>The yard identifier.</value>
        public Guid YardId { get; set; }

        /// <summary>Gets or sets name of the yard.</summary>
        /// <value>The name of the yard.</value>
        public string YardName { get; set; }

        /// <summary>Gets or sets the name.</summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>Gets or sets a value indicating whether this object is disabled.</summary>
        /// <value>true if this object is disabled, false if not.</value>
        public bool IsDisabled
        {
            get
            {
                return _isDisabled;
            }
            set
            {
                _isDisabled = value;
                if (IsDisabled) IsActive = false;
                else
                {
                    // When enabling, IsActive is recomputed only if Deactivated is known; with
                    // Deactivated null it keeps its previous value.
                    if (Deactivated != null) if ((bool)Deactivated) IsActive = false; else IsActive = true;
                }
                // Both notifications are raised because changing IsDisabled can also change
                // IsActive.
                NotifyChanged("IsDisabled");
                NotifyChanged("IsActive");
            }
        }

        /// <summary>
        /// Gets the text display for lookups in form 1/3.
        /// </summary>
        public override string Text1
        {
            get { return Name; }
        }

        public override string Text2
        {
            get { return YardName; }
        }

        /// <summary>
        /// Status shows T or F for IsDisabled only; Deactivated has no effect on this text.
        /// </summary>
        public override string Text3
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Status).Text +
                       (IsDisabled ? ": T" : ": F");
            }
        }
    #endregion
    }
}
