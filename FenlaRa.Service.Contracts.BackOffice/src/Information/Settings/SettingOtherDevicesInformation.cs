namespace FenlaRa.Service.Contracts.BackOffice.Information.Settings
{
    using System.Runtime.Serialization;

    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// setting other devices information.
    /// </summary>
    public class SettingOtherDevicesInformation : BaseInformation
    {
        /// <summary>
        /// Gets or sets a value indicating whether [card encoder attached].
        /// </summary>
        [DataMember]
        public bool CardEncoderAttached { get; set; }

        /// <summary>
        /// Gets or sets the encoder ip address.
        /// </summary>
        [DataMember]
        public string CardEncoderIpAddress { get; set; }

        /// <summary>
        /// Gets or sets the encoder ip port.
        /// </summary>
        [DataMember]
        public int CardEncoderIpPort { get; set; }

        /// <summary>
        /// Gets or sets the type of the encode.
        /// </summary>
        [DataMember]
        public EncodeTypes EncodeType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [ez cash enabled].
        /// </summary>
        [DataMember]
        public bool EzCashEnabled { get; set; }

        /// <summary>
        /// Gets or sets the ez cash ip address.
        /// </summary>
        [DataMember]
        public string EzCashIpAddress { get; set; }

        /// <summary>
        /// Gets or sets the ez cash ip port.
        /// </summary>
        [DataMember]
        public int EzCashIpPort { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [ez cash direct enabled].
        /// </summary>
        [DataMember]
        public bool EzCashDirectEnabled { get; set; }
    }
}
