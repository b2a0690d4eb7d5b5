/*
 * Read-only tile data for one attached scale, built on StandardViewModel. The constructor gives
 * every property an empty or default value and looks up a background brush by resource key. The
 * overridden Number1 and Text1 to Text5 turn the raw fields into labelled display lines. Apart
 * from ScalesExist, the properties are plain auto-properties, so assigning them calls no
 * NotifyChanged.
 */
using System;
using System.Windows;
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Models
{
    public class AttachedScaleListDataViewModel : StandardViewModel
    {
        public AttachedScaleListDataViewModel()
        {
            Id = Guid.Empty;
            ScaleId = string.Empty;
            ScaleNumber = 0;
            Make = string.Empty;
            Model = string.Empty;
            // CommPort starts null, which string.Format renders as nothing, so Text4 reads
            // "CommPort: " until a port is set; a port of 3 gives "CommPort: 3".
            CommPort = null;
            ScaleName = string.Empty;
            SettingsId = Guid.Empty;
            IsDisabled = false;
            TileBackgroundBrush =
                GetBrushFromResource("CODE.Framework-Application-StandardViewModelBackgroundBrush");
            Opacity = 1;
        }

        public int? CommPort { get; set; }

        public Guid Id { get; set; }

        public bool IsDisabled { get; set; }

        public string Make { get; set; }

        public string Model { get; set; }

        public override string Number1
        {
            get { return string.Format("ScaleNumber: {0}", ScaleNumber); }
        }

        public double Opacity { get; set; }

        public string ScaleId { get; set; }

        public string ScaleName { get; set; }

        public int ScaleNumber { get; set; }

        private bool _scalesExist;
        public bool ScalesExist
        {
            get { return _scalesExist; }
            set
            {
                _scalesExist = value;
                NotifyChanged("ScalesExist");
            }
        }

        public Guid SettingsId { get; set; }

        public Style StyleResource { get; set; }

        public override string Text1
        {
            get { return ScaleName; }
        }

        public override string Text2
        {
            get { return string.Format("Make: {0}", Make); }
        }

        public override string Text3
        {
            get { return string.Format("Model: {0}", Model); }
        }

        public override string Text4
        {
            get { return string.Format("CommPort: {0}", CommPort); }
        }

        public override string Text5
        {
            // The bool is formatted through its ToString, giving "Disabled: False" or "Disabled:
            // True".
            get { return string.Format("Disabled: {0}", IsDisabled); }
        }

        public Brush TileBackgroundBrush { get; set; }
    }
}
