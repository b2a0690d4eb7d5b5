using System.Runtime.Serialization;
using System;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// The data contract for Frontend.Logic.Contract.BackOffice.Message
    /// </summary>
    public class MessageInformation
    {
        /// <summary>
        /// The default constructor of this class
        /// </summary>
        public MessageInformation()
        {
            // This class has no [DataContract] attribute, unlike the assignment and action
            // contracts, yet its members still carry [DataMember].
            Id = Guid.NewGuid();
            Number = 0;
            Title = string.Empty;
            IsDisabled = false;
            Content = string.Empty;
            CategoryUdlvId = Guid.Empty;
            // The colors are hex strings in #RRGGBB form. The defaults give black text on a white
            // background.
            ForegroundColor = "#000000";
            BackgroundColor = "#FFFFFF";
            IsPermanent = false;
            // Both dates start at the same moment, so a new message has a zero-length window until
            // a caller sets real dates. Both dates are nullable even though they are given values
            // here.
            BeginDate = DateHelper.Now();
            EndDate = DateHelper.Now();
            DisplayScale = false;
            DisplayCashier = false;
            // Priority starts at 0. The relative order of priority values is decided outside this
            // class.
            Priority = 0;
            LastUpdate = DateHelper.Now();
            IsEveryTime = false;
            CreatedByUserId = Guid.Empty;
            // The creator's name is stored as a copy next to CreatedByUserId so that it can be
            // shown without a lookup.
            CreateByUserName = string.Empty;
        }

        ///<summary>
        /// The Id representing Message Head
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        ///<summary>
        /// The message number
        ///</summary>
        [DataMember(IsRequired = true)]
        public Int32 Number { get; set; }

        ///<summary>
        /// The message title
        ///</summary>
        [DataMember(IsRequired = true)]
        public string Title { get; set; }

        ///<summary>
        /// The disabled flag
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }

        ///<summary>
        /// The content
        ///</summary>
        [DataMember(IsRequired = true)]
        public string Content { get; set; }

        ///<summary>
        /// The category id
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid CategoryUdlvId { get; set; }

        ///<summary>
        /// The foreground color
        ///</summary>
        [DataMember(IsRequired = true)]
        public string ForegroundColor { get; set; }

        ///<summary>
        /// The background color
        ///</summary>
        [DataMember(IsRequired = true)]
        public string BackgroundColor { get; set; }

        ///<summary>
        /// The permanent flag
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool IsPermanent { get; set; }

        ///<summary>
        /// The begin date
        ///</summary>
        [DataMember(IsRequired = true)]
        public DateTime? BeginDate { get; set; }

        ///<summary>
        /// The end date
        ///</summary>
        [DataMember(IsRequired = true)]
        public DateTime? EndDate { get; set; }

        ///<summary>
        /// The display scale flag
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool DisplayScale { get; set; }

        ///<summary>
        /// The display cashier flag
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool DisplayCashier { get; set; }

        ///<summary>
        /// The priority level.
        ///</summary>
        [DataMember(IsRequired = true)]
        public int Priority { get; set; }

        ///<summary>
        /// The last update
        ///</summary>
        [DataMember(IsRequired = true)]
        public DateTime LastUpdate { get; set; }

        ///<summary>
        /// The Every Time
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool IsEveryTime { get; set; }

        ///<summary>
        /// The create by user Id
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid CreatedByUserId { get; set; }

        ///<summary>
        /// The full name of the create by user
        ///</summary>
        [DataMember(IsRequired = true)]
        public string CreateByUserName { get; set; }
    }
}
