/*
 * Holds one vehicle make row for an editable combo list, and each new instance gets its own random
 * Id. The IsDisabled setter keeps IsActive as its opposite: false gives true, and null gives null.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    using System;
    using CODE.Framework.Wpf.Mvvm;

    public class VehicleMakeComboListViewModel : ViewModel
    {
        public VehicleMakeComboListViewModel()
        {
            Id = Guid.NewGuid();
            Make = string.Empty;
            MakeCode = string.Empty;
            IsDisabled = false;
        }

        public Guid Id { get; set; }

        public bool? IsActive { get; set; }

        private bool? _isDisabled;

        /// <summary>
        /// Writing IsActive directly leaves IsDisabled unchanged. Only this setter keeps the two
        /// opposite, and it raises a notification for IsActive alone.
        /// </summary>
        public bool? IsDisabled
        {
            get { return _isDisabled; }
            set
            {
                _isDisabled = value;
                IsActive = value == null ? null : !value.Value;
                NotifyChanged("IsActive");
            }
        }
        public bool IsEditable { get; set; }

        public string Make { get; set; }

        public string MakeCode { get; set; }
    }
}
