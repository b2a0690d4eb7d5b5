/*
 * Describes one scale configuration as captured in a log report row. It holds the scale's identity
 * and make, its unit of measure, a block of nullable integer settings named for serial
 * communication and reading positions, a set of flags, and the user and time of the entry. The
 * class only carries data: all members are required data members, and the constructor supplies
 * starting values for instances made in code.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    #region references
    using System;
    using System.Runtime.Serialization;
    #endregion
    
    [DataContract]
    public class LocalComputerScaleLogReportInformation
    {
        /// <summary>
        /// Starts ids at Guid.Empty, text at empty strings, flags at false and both timestamps from
        /// DateHelper.Now(). DataContractSerializer skips the constructor when it deserializes, so
        /// these defaults apply only to objects built in code.
        /// </summary>
        public LocalComputerScaleLogReportInformation()
        {
            LocalComputerScaleId = Guid.Empty;
            SettingsId = Guid.Empty;
            // ScaleMakeId is wrapped as a Guid? holding Guid.Empty, not null, so HasValue is true
            // on a fresh instance. Code that tests HasValue to detect a missing make will not see
            // one.
            ScaleMakeId = new Guid?(Guid.Empty);
            UnitsOfMeasureId = Guid.Empty;
            ScaleName = string.Empty;
            ScaleNumber = 0;
            ScaleMakeType = string.Empty;
            Model = string.Empty;
            ScaleCode = string.Empty;
            UnitOfMeasure = string.Empty;
            UnitIncrement = 0.00M;
            CameraName = string.Empty;
            ThumbnailCamera = string.Empty;
            GrossWeightManualEntry = string.Empty;
            TareWeightManualEntry = string.Empty;
            IsManualScale = false;
            // Each int? member from CommPort through NumberOfMatchingRead starts as a present 0
            // rather than null (DataStop, in between, is a string). HasValue alone therefore
            // cannot tell a fresh instance from one whose stored setting is 0.
            CommPort = new int?(0);
            BaudRate = new int?(0);
            DataStop = string.Empty;
            ScaleParity = new int?(0);
            BufferSize = new int?(0);
            WeightBeginPosition = new int?(0);
            WeightEndPosition = new int?(0);
            MotionPosition = new int?(0);
            UnitsPosition = new int?(0);
            ModePosition = new int?(0);
            StartOfText = new int?(0);
            NoMotionChar = new int?(0);
            LbUnitsChar = new int?(0);
            GrossModeChar = new int?(0);
            MaxCharToRead = new int?(0);
            NumberOfMatchingRead = new int?(0);
            OpenClose = false;
            DataLogging = false;
            // LastChanged and EntryDate are non-nullable DateTime, so they always hold a value.
            // Both start from DateHelper.Now() rather than DateTime.MinValue.
            LastChanged = DateHelper.Now();
            ChangedBy = string.Empty;
            IsDisabled = false;
            IsShortScale = false;
            UserId = Guid.Empty;
            UserFirst = string.Empty;
            UserLast = string.Empty;
            EntryDate = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public Guid LocalComputerScaleId { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }
        
        /// <summary>
        /// Unlike the other ids, ScaleMakeId is nullable, so incoming data may send it as nil even
        /// though the element itself is required.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? ScaleMakeId { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid UnitsOfMeasureId { get; set; }
        
        [DataMember(IsRequired = true)]
        public string ScaleName { get; set; }
        
        [DataMember(IsRequired = true)]
        public int ScaleNumber { get; set; }
        
        [DataMember(IsRequired = true)]
        public string ScaleMakeType { get; set; }
        
        [DataMember(IsRequired = true)]
        public string Model { get; set; }
        
        [DataMember(IsRequired = true)]
        public string ScaleCode { get; set; }
        
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        
        /// <summary>
        /// UnitIncrement is a decimal, so fractional increments keep exact base-10 values without
        /// floating-point rounding.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal UnitIncrement { get; set; }
        
        [DataMember(IsRequired = true)]
        public string CameraName { get; set; }
        
        [DataMember(IsRequired = true)]
        public string ThumbnailCamera { get; set; }
        
        [DataMember(IsRequired = true)]
        public string GrossWeightManualEntry { get; set; }
        
        /// <summary>
        /// Both manual entry fields are strings, not numbers, so their text is carried as entered
        /// and no parsing happens in this class.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string TareWeightManualEntry{ get; set; }
        
        [DataMember(IsRequired = true)]
        public bool IsManualScale { get; set; }
        
        /// <summary>
        /// All int? members in this class are required yet nullable: the element must appear in the
        /// data, but it may be nil.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int? CommPort { get; set; }
        
        [DataMember(IsRequired = true)]
        public int? BaudRate { get; set; }
        
        [DataMember(IsRequired = true)]
        public string DataStop { get; set; }
        
        [DataMember(IsRequired = true)]
        public int? ScaleParity { get; set; }
        
        [DataMember(IsRequired = true)]
        public int? BufferSize { get; set; }
        
        [DataMember(IsRequired = true)]
        public int? WeightBeginPosition { get; set; }
        
        [DataMember(IsRequired = true)]
        public int? WeightEndPosition { get; set; }
        
        [DataMember(IsRequired = true)]
        public int? MotionPosition { get; set; }
        
        [DataMember(IsRequired = true)]
        public int? UnitsPosition { get; set; }
        
        [DataMember(IsRequired = true)]
        public int? ModePosition { get; set; }
        
        [DataMember(IsRequired = true)]
        public int? StartOfText { get; set; }
        
        [DataMember(IsRequired = true)]
        public int? NoMotionChar { get; set; }
        
        [DataMember(IsRequired = true)]
        public int? LbUnitsChar { get; set; }
        
        [DataMember(IsRequired = true)]
        public int? GrossModeChar { get; set; }
        
        [DataMember(IsRequired = true)]
        public int? MaxCharToRead { get; set; }
        
        [DataMember(IsRequired = true)]
        public int? NumberOfMatchingRead { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool OpenClose { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool DataLogging { get; set; }
        
        [DataMember(IsRequired = true)]
        public DateTime LastChanged { get; set; }
        
        [DataMember(IsRequired = true)]
        public string ChangedBy { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool IsShortScale { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }
        
        [DataMember(IsRequired = true)]
        public string UserFirst { get; set; }
        
        [DataMember(IsRequired = true)]
        public string UserLast { get; set; }
        
        [DataMember(IsRequired = true)]
        public DateTime EntryDate { get; set; }
    }
}
