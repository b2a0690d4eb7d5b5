/*
 * Holds one computer profile's data and maps its name, description and active state onto the Text1
 * to Text3 and Image1 members it overrides. Image1 and Text3 both depend on IsActive: an active
 * profile gets the yes icon brush and a fixed label, while an inactive one gets the empty icon
 * brush and an empty string.
 */
using System;
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class ComputerProfileListDataViewModel : StandardViewModel
    {
        public ComputerProfileListDataViewModel()
        {
            Id = Guid.Empty;
            Name = string.Empty;
            Description = string.Empty;
            // LastUpdate defaults to the local time at construction, not DateTime.MinValue.
            LastUpdate = DateTime.Now;
            IsActive = false;
        }
        
        public Brush ActiveIcon { get; set; } 
        public string Description { get; set; }
        public Guid Id { get; set; }
        public override Brush Image1
        {
            get
            {
                return IsActive ? GetBrushFromResource("CODE.Framework-Icon-Yes") : DefaultIcon;
            }
        }
        public bool IsActive { get; set; }
        public DateTime LastUpdate { get; set; }
        public string Name { get; set; }

        public override string Text1
        {
            get
            {
                return Name;
            }
        }

        public override string Text2
        {
            get
            {
                return Description;
            }
        }

        public override string Text3
        {
            get
            {
                return IsActive ? "Active Workstation Profile" : "";
            }
        }

        /// <summary>
        /// Used as the Image1 brush whenever IsActive is false.
        /// </summary>
        private Brush DefaultIcon
        {
            get
            {
                return GetBrushFromResource("Icon_Empty");
            }
        }
    }
}
