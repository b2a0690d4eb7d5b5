#region using statements

using System;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.Location
{
    /// <summary>
    /// Presentation model for a location row.
    /// </summary>
    public class LocationRowDataViewModel : ViewModel
    {
        private readonly EditLocationViewModel _parent;

        /// <summary>
        /// Each row belongs to one editor and keeps a reference to it so it can remove itself from
        /// that editor's RowList; the parent must not be null and its Id must be set before rows
        /// are created.
        /// </summary>
        public LocationRowDataViewModel(EditLocationViewModel parent)
        {
            _parent = parent;
            // The caption comes from the first text entry bound to Remove, so First throws if
            // TextOptions has no such entry.
            RemoveRowCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Remove).Text, false, (a,o) => RemoveRow());  
            // A new row gets a fresh Id, so two rows are never equal by Id even when name and
            // description match.
            Id = Guid.NewGuid();
            LocationId = _parent.Id;
            Name = string.Empty;
            Description =  string.Empty;
            RowInUse = false;
        }

        /// <summary>Gets or sets the description.</summary>
        public string Description { get; set; }

        /// <summary>Gets or sets the system-wide unique identifier (GUID) for the object.</summary>
        public Guid Id { get; set; }

        /// <summary>Gets or sets the location identifier.</summary>
        public Guid LocationId { get; set; }

        /// <summary>Gets or sets the name.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets the remove row command.</summary>
        public ViewAction RemoveRowCommand { get; set; }

        /// <summary>Gets or sets the row in use.</summary>
        public bool RowInUse { get; set; }

        /// <summary>Removes the row.</summary>
        public void RemoveRow()
        {
            // Removal is by reference and only affects this editor's list; removing a row that is
            // no longer in the list does nothing.
            _parent.RowList.Remove(this);
        }
    }
}
