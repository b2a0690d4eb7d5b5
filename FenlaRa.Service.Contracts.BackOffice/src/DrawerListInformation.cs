/*
 * Carries one cash drawer's row for a list as a data contract: its identity, type, name and
 * description, opening balance, last closing time, status, current user and the yard it belongs
 * to. Each member is a required data member. The constructor gives every member a starting value,
 * and CurrencyId is the only one it sets to null.
 */
using System;
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable PropertyCanBeMadeInitOnly.Global
// ReSharper disable UnusedAutoPropertyAccessor.Global

namespace FenlaRa.Service.Contracts.BackOffice
{
    [System.Runtime.Serialization.DataContract]
    // ReSharper disable once InconsistentNaming
    public class DrawerListInformation
    {
        /// <summary>
        /// These starting values apply only to objects built with new. DataContractSerializer does
        /// not run this constructor when it reads an instance back, so a deserialized drawer takes
        /// every member from the message.
        /// </summary>
        public DrawerListInformation()
        {
            // A fresh Guid is generated on each construction, so two new instances get different
            // ids unless a caller overwrites them.
            Id = Guid.NewGuid();
            CashDrawerId = System.Guid.Empty;
            DrawerType = string.Empty;
            DrawerName = string.Empty;
            DrawerDescription = string.Empty;
            Logable = 0;
            BeginingBalance = 0.00M;
            // LastClosingTime allows null, but it is stamped with DateHelper.Now() at construction
            // instead.
            LastClosingTime = DateHelper.Now();
            CurrentDrawerStatus = DrawerStatusType.Close;
            CurrentUser = string.Empty;
            // CurrentUserId is nullable but starts as Guid.Empty, not null, so code looking for
            // "no user" must accept both forms.
            CurrentUserId = Guid.Empty;
            YardName = string.Empty;
            // CurrencyId is the one id here that starts as null.
            CurrencyId = null;
            YardId = System.Guid.Empty;
            IsMultiUser = false;
        }
        /// <summary>
        /// IsRequired = true makes DataContractSerializer throw a SerializationException when an
        /// incoming message omits this member, and the same holds for every member below.
        /// </summary>
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? CurrentUserId { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid CashDrawerId { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string DrawerType { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string DrawerName { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string DrawerDescription { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public int Logable { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public decimal BeginingBalance { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public DateTime? LastClosingTime { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public DrawerStatusType CurrentDrawerStatus { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string CurrentUser { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool IsMultiUser { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
