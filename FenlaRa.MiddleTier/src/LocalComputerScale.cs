/*
 * Configures one scale of a local computer: its name, number and code, weighing unit and
 * increment, camera names, manual-weight options, and the port, speed, parity, buffer and
 * character-position values for reading its output. The constructor starts TicketHeads as an empty
 * set. Navigations link the scale to its Setting and UnitsOfMeasure.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class LocalComputerScale
    {
        public LocalComputerScale()
        {
            this.TicketHeads = new HashSet<TicketHead>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid SettingsId { get; set; }
        public Nullable<System.Guid> ScaleMakeId { get; set; }
        public System.Guid UnitsOfMeasureId { get; set; }
        public string ScaleName { get; set; }
        public int ScaleNumber { get; set; }
        public string ScaleCode { get; set; }
        public string Model { get; set; }
        /// <summary>
        /// UnitIncrement is a decimal, so a fractional step such as 0.5 is held exactly.
        /// </summary>
        public decimal UnitIncrement { get; set; }
        public string CameraName { get; set; }
        public string ThumbnailCamera { get; set; }
        public Nullable<System.Guid> ManualGrossWeightId { get; set; }
        public Nullable<System.Guid> ManualTareWeightId { get; set; }
        public bool IsManualScale { get; set; }
        /// <summary>
        /// Each communication and parsing value through NumberOfMatchingRead is nullable, so null,
        /// not 0, marks a value that was never given.
        /// </summary>
        public Nullable<int> CommPort { get; set; }
        public Nullable<int> BaudRate { get; set; }
        /// <summary>
        /// DataStop is a string, unlike the int-valued settings around it.
        /// </summary>
        public string DataStop { get; set; }
        public Nullable<int> ScaleParity { get; set; }
        public Nullable<int> BufferSize { get; set; }
        public Nullable<int> WeightBeginPosition { get; set; }
        public Nullable<int> WeightEndPosition { get; set; }
        public Nullable<int> MotionPosition { get; set; }
        public Nullable<int> UnitsPosition { get; set; }
        public Nullable<int> ModePosition { get; set; }
        public Nullable<int> StartOfText { get; set; }
        public Nullable<int> NoMotionChar { get; set; }
        public Nullable<int> LbUnitsChar { get; set; }
        public Nullable<int> GrossModeChar { get; set; }
        public Nullable<int> MaxCharToRead { get; set; }
        public Nullable<int> NumberOfMatchingRead { get; set; }
        public bool OpenClose { get; set; }
        public bool DataLogging { get; set; }
        /// <summary>
        /// LastChanged and ChangedBy hold the time and name of the last edit as plain values, not
        /// as a User link.
        /// </summary>
        public System.DateTime LastChanged { get; set; }
        public string ChangedBy { get; set; }
        public bool IsDisabled { get; set; }
        public bool IsShortScale { get; set; }
    
        public virtual Setting Setting { get; set; }
        public virtual ICollection<TicketHead> TicketHeads { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
    }
}
