using System.Runtime.Serialization;
using System;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// This entity brings the Message and MessageAssignment for viewing in an Action
    /// </summary>
    [DataContract]
    public class MessageInActionInformation
    {
        /// <summary>
        /// The default constructor of this class
        /// </summary>
        public MessageInActionInformation()
        {
            // Id here is the key of the message assignment, not of the message itself. It starts
            // as Guid.Empty because this object is filled from existing rows.
            Id = Guid.Empty;
            MessageId = Guid.Empty;
            CustomerId = Guid.Empty;
            Viewed = false;
            // Null means the assignment has not been viewed yet, the same as in
            // MessageAssignmentInformation.
            LastViewed = null;
            Number = 0;
            Title = string.Empty;
            Company = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            Content = string.Empty;
            CategoryUdlvId = Guid.Empty;
            // Category is the only member here without [DataMember]. Under [DataContract] it is
            // not serialized, so clients receive it as null.
            Category = string.Empty;
            // These defaults mirror MessageInformation: black text on white in #RRGGBB form.
            ForegroundColor = "#000000";
            BackgroundColor = "#FFFFFF";
            IsPermanent = false;
            DisplayScale = false;
            DisplayCashier = false;
            Priority = 0;
            // LastUpdate uses DateHelper.Now() to stay on the shared clock. It is meant to be
            // overwritten with the message's stored value.
            LastUpdate = DateHelper.Now();
            IsEveryTime = false;
        }

        ///<summary>
        /// The Id representing MessageAssignmentHead
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        ///<summary>
        /// The message id this messageAssignment
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid MessageId { get; set; }

        ///<summary>
        /// The customer id this messageAssignment
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        ///<summary>
        /// The viewed
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool Viewed { get; set; }

        ///<summary>
        /// Indicates the last viewed was done
        ///</summary>
        [DataMember(IsRequired = true)]
        public DateTime? LastViewed { get; set; }

        ///<summary>
        /// The Company Name of the Customer
        ///</summary>
        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        ///<summary>
        /// The FirstName of the Customer
        ///</summary>
        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        ///<summary>
        /// The LastName of the Customer
        ///</summary>
        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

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
        /// The content
        ///</summary>
        [DataMember(IsRequired = true)]
        public string Content { get; set; }

        ///<summary>
        /// The category id
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid CategoryUdlvId { get; set; }

        /// <summary>
        /// the value of the category
        /// </summary>
        public string Category { get; set; }
    }
}
