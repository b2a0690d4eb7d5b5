/*
 * Tile model that shows prepared brushes instead of raw bytes. Name appears in the Number1 slot,
 * IconImage as Image1 and LogoImage as Logo1, and all three overrides are read-only.
 */
using System;
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    public class ShortcutViewModel2 : StandardViewModel
    {
        public ShortcutViewModel2()
        {
            Id = Guid.Empty;
            Name = string.Empty;
            IconImage = null;
            LogoImage = null;
        }

        public Guid Id { get; set; }
        public string Name { get; set; }
        public Brush IconImage { get; set; }
        public Brush LogoImage { get; set; }
        
        public override string Number1
        {
            get { return Name; }
        }

        public override Brush Logo1
        {
            get { return LogoImage; }
        }

        public override Brush Image1
        {
            get { return IconImage; }
        }
    }
}
