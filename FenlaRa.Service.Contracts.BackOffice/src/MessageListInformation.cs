using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// This is a contract that contais the Message List information
    /// </summary>
    public class MessageListInformation
    {
        /// <summary>
        /// The default constructor of this class
        /// </summary>
        public MessageListInformation()
        {
            // This class has no [DataContract] attribute, so its [DataMember] attributes only
            // apply if another serializer setting picks them up.
            Id = Guid.Empty;
            Title = string.Empty;
            IsDisabled = false;
            Content = string.Empty;
            // BeginDate and EndDate are not set here, so they stay null until a caller fills them.
            IsPermanent = false;
        }

        ///<summary>
        /// The Id representing Message Head
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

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
    }
}
