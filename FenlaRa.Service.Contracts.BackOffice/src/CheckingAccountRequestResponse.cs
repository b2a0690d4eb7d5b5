/*
 * Defines the request and response pairs for checking accounts. They cover reading one account by
 * id or by priority sequence within a yard, listing accounts in full, short or filtered form,
 * saving an account, and checking, listing or updating check numbers. Every request derives from
 * BaseRequest and every response from BaseResponse. Each constructor presets its members to
 * Guid.Empty, zero, false, null or an empty list, so a message built in code carries no null
 * collection. The save and update responses add no members, so a caller reads only what
 * BaseResponse holds.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
#region references
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;
#endregion

    public class GetCheckingAccountBySequenceRequest : BaseRequest
    {
        /// <summary>
        /// Neither default is checked here, so a request sent unchanged asks for priority number 0
        /// with the empty yard id.
        /// </summary>
        public GetCheckingAccountBySequenceRequest() { YardId = Guid.Empty; CheckingAccountPriorityNumber = 0; }

        [DataMember(IsRequired = true)]
        public int CheckingAccountPriorityNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    public class GetCheckingAccountBySequenceResponse : BaseResponse
    {
        public GetCheckingAccountBySequenceResponse() { CheckingAccount = new CheckingAccountInformation(); }

        [DataMember(IsRequired = true)]
        public CheckingAccountInformation CheckingAccount { get; set; }
    }




    public class GetCheckingAccountListRequest : BaseRequest
    {
        /// <summary>
        /// Carries a single YardId and a YardIds list side by side, along with an Id. This type
        /// sets no rule on which of them applies, so all of them start empty.
        /// </summary>
        public GetCheckingAccountListRequest() { Id = Guid.Empty; YardId = Guid.Empty; YardIds = new List<Guid>(); CurrencyId = null; }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; } 

        /// <summary>
        /// Unlike the other ids this one is nullable. Its default is null rather than Guid.Empty,
        /// so the currency can stay unset without sending the empty id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }
    }

    public class GetCheckingAccountListResponse : BaseResponse
    {
        public GetCheckingAccountListResponse() { CheckingAccounts = new List<CheckingAccountListInformation>(); UsedCheckNumberList = new List<int>(); UsedCheckNumber = 0; }


        [DataMember(IsRequired = true)]
        public List<CheckingAccountListInformation> CheckingAccounts { get; set; }



        /// <summary>
        /// A single used check number, defaulting to 0, is sent next to the UsedCheckNumberList
        /// below. They are separate members, and nothing here keeps the two in step.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int UsedCheckNumber { get; set; }


        [DataMember(IsRequired = true)]
        public List<int> UsedCheckNumberList { get; set; }



    }



    public class GetCheckingAccountRequest : BaseRequest
    {
        public GetCheckingAccountRequest() { Id = Guid.Empty; YardId = Guid.Empty; }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    public class GetCheckingAccountResponse : BaseResponse
    {
        public GetCheckingAccountResponse() { CheckingAccount = new CheckingAccountInformation(); }

        [DataMember(IsRequired = true)]
        public CheckingAccountInformation CheckingAccount { get; set; }
    }



    public class GetCheckingAccountShortListRequest : BaseRequest
    {
        public GetCheckingAccountShortListRequest() { YardId = Guid.Empty; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    public class GetCheckingAccountShortListResponse : BaseResponse
    {
        /// <summary>
        /// The short list answers with UserDefinedListInformation entries.
        /// GetCheckingAccountsResponse uses CheckingAccountInformation, so the two list calls do
        /// not share an entry type.
        /// </summary>
        public GetCheckingAccountShortListResponse() { CheckingAccounts = new List<UserDefinedListInformation>(); }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListInformation> CheckingAccounts { get; set; }
    }



    public class GetCheckingAccountsRequest : BaseRequest
    {
        public GetCheckingAccountsRequest() { YardId = Guid.Empty; LoadAll = false; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public bool LoadAll { get; set; }
    }

    public class GetCheckingAccountsResponse : BaseResponse
    {
        public GetCheckingAccountsResponse() { CheckingAccounts = new List<CheckingAccountInformation>(); }


        [DataMember(IsRequired = true)]
        public List<CheckingAccountInformation> CheckingAccounts { get; set; }
    }




    public class GetCheckNumberRequest : BaseRequest
    {
        public GetCheckNumberRequest() { CheckingAccountId = Guid.Empty; CheckNumber = 0; }

        [DataMember(IsRequired = true)]
        public Guid CheckingAccountId { get; set; }

        [DataMember(IsRequired = true)]
        public int CheckNumber { get; set; }
    }

    public class GetCheckNumberResponse : BaseResponse
    {
        /// <summary>
        /// Answers a query about one check number with three separate values: whether it is in use,
        /// whether it is a voided check number, and a next available number. All start at false or
        /// 0, so a reply left unfilled reads as not in use, not voided, with next available 0.
        /// </summary>
        public GetCheckNumberResponse() { NextAvailableNumber = 0; InUse = false; IsVoidedCheckNumber = false; }


        [DataMember(IsRequired = true)]
        public bool InUse { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsVoidedCheckNumber { get; set; }

        [DataMember(IsRequired = true)]
        public int NextAvailableNumber { get; set; }
    }




    public class GetCheckNumbersRequest : BaseRequest
    {
        public GetCheckNumbersRequest() { CheckingAccountId = Guid.Empty; }

        [DataMember(IsRequired = true)]
        public Guid CheckingAccountId { get; set; }
    }

    public class GetCheckNumbersResponse : BaseResponse
    {
        public GetCheckNumbersResponse() { CheckNumberList = new List<int>(); }

        [DataMember(IsRequired = true)]
        public List<int> CheckNumberList { get; set; }
    }



    public class SaveCheckingAccountRequest : BaseRequest
    {
        /// <summary>
        /// Starts with an empty CheckingAccountInformation rather than null, so a caller can set
        /// its members directly before sending.
        /// </summary>
        public SaveCheckingAccountRequest() { CheckingAccount = new CheckingAccountInformation(); }

        [DataMember(IsRequired = true)]
        public CheckingAccountInformation CheckingAccount { get; set; }
    }

    public class SaveCheckingAccountResponse : BaseResponse
    {
    }

    public class UpdateCheckNumberRequest : BaseRequest
    {
        /// <summary>
        /// Pairs an Id with the CheckNumber to store. They start as Guid.Empty and 0, and nothing
        /// in this type rejects those values.
        /// </summary>
        public UpdateCheckNumberRequest() { Id = Guid.Empty; CheckNumber = 0; }

        [DataMember(IsRequired = true)]
        public int CheckNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
    
    public class UpdateCheckNumberResponse : BaseResponse
    {
    }

}
