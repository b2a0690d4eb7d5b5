/*
 * Holds the fields for a new vehicle make. Each instance gets its own Guid from Guid.NewGuid,
 * empty Make and MakeCode strings, and IsDisabled set to false, so no value starts null.
 */
using CODE.Framework.Wpf.Mvvm;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.VehicleMakeModel
{
    public class VehicleMakeAddDataViewModel : ViewModel
    {
        public VehicleMakeAddDataViewModel()
        {
            Id         = Guid.NewGuid();
            Make       = string.Empty;
            MakeCode   = string.Empty;
            IsDisabled = false;
        }

        public Guid   Id         { get; set; }
        public bool   IsDisabled { get; set; }
        public string Make       { get; set; }
        public string MakeCode   { get; set; }
    }
} 
