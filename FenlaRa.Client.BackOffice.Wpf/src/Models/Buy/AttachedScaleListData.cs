using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// Settings of one scale attached to this computer, as loaded into ComputerSettings.
    /// </summary>
    public class AttachedScaleListData
    {
        public Guid Id { get; set; }
        public string ScaleName { get; set; }
        public int ScaleNumber { get; set; }
        public bool IsManualScale { get; set; }
        public bool IsShortScale { get; set; }
        /// <summary>
        /// 1 when a gross weight may be keyed in by hand.
        /// </summary>
        public int GrossWeightManualEntry { get; set; }
        /// <summary>
        /// 1 when a tare weight may be keyed in by hand.
        /// </summary>
        public int TareWeightManualEntry { get; set; }
        public int? CommPort { get; set; }
        public int BaudRate { get; set; }
        public int? ScaleParity { get; set; }
        /// <summary>
        /// Data and stop bits as "bits/stop", e.g. "8/1".
        /// </summary>
        public string DataStop { get; set; }
        public int NumberOfMatchingRead { get; set; }
        public string UnitsOfMeasure { get; set; }
        public Guid UnitsOfMeasureId { get; set; }
        public string CameraName { get; set; }
        public string ThumbnailCamera { get; set; }
    }
}
