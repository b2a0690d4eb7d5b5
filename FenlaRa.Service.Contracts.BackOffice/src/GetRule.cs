using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region GetRule

	/// <summary>
	/// Creates a new instance of the GetRuleRequest class.
	/// </summary>
	public class GetRuleRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the GetRuleRequest class.
		/// </summary>
		public GetRuleRequest()
		{
			// A rule can be named by id or by file name. Both start unset: Guid.Empty and "".
			RuleId = Guid.Empty;
			RuleFileName = string.Empty;
		}

		[DataMember(IsRequired = true)]
		public string RuleFileName
		{ get; set; }

		[DataMember(IsRequired = true)]
		public Guid RuleId
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the GetRuleResponse class.
	/// </summary>
	public class GetRuleResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the GetRuleResponse class.
		/// </summary>
		public GetRuleResponse()
		{
			// Starts with an empty RuleInformation so callers never read null before the service
			// fills it.
			Rule = new RuleInformation();
		}

		[DataMember(IsRequired = true)]
		public RuleInformation Rule
		{ get; set; }
	}

	#endregion

	#region GetRuleEvent

	/// <summary>
	/// Creates a new instance of the GetRuleEventRequest class.
	/// </summary>
	public class GetRuleEventRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the GetRuleEventRequest class.
		/// </summary>
		public GetRuleEventRequest()
		{
			// All is the starting filter, so a default request covers every event type.
			RuleEventType = RuleEventType.All;
			RuleFileName = string.Empty;
		}

		[DataMember(IsRequired = true)]
		public RuleEventType RuleEventType
		{ get; set; }

		[DataMember(IsRequired = true)]
		public string RuleFileName
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the GetRuleEventResponse class.
	/// </summary>
	public class GetRuleEventResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the GetRuleEventResponse class.
		/// </summary>
		public GetRuleEventResponse()
		{
			// Starts with an empty RuleEventInformation, not null.
			RuleEvent = new RuleEventInformation();
		}

		[DataMember(IsRequired = true)]
		public RuleEventInformation RuleEvent
		{ get; set; }
	}
	#endregion

	#region GetImportExportErrorLog

	/// <summary>
	/// Creates a new instance of the GetImportExportErrorLogResponse class.
	/// </summary>
	public class GetImportExportErrorLogResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the GetImportExportErrorLogResponse class.
		/// </summary>
		public GetImportExportErrorLogResponse()
		{
			// An empty list is the no-errors result; callers can iterate without a null check.
			ErrorLogInfo = new List<ErrorLogInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<ErrorLogInformation> ErrorLogInfo
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the GetImportExportErrorLogRequest class.
	/// </summary>
	public class GetImportExportErrorLogRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the GetImportExportErrorLogRequest class.
		/// </summary>
		public GetImportExportErrorLogRequest()
		{
			// False is the default, so a default request leaves the cleared flag unset. What the
			// service does with it is decided there.
			IsErrorCleared = false;
		}

		[DataMember(IsRequired = true)]
		public bool IsErrorCleared
		{ get; set; }
	}
	#endregion

	#region GetRuleEvents

	/// <summary>
	/// Creates a new instance of the GetRuleEventsRequest class.
	/// </summary>
	public class GetRuleEventsRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the GetRuleEventsRequest class.
		/// </summary>
		public GetRuleEventsRequest()
		{
			// RuleId is nullable here, unlike the Guid in GetRuleRequest, so "no rule given" is
			// sent as nil rather than Guid.Empty.
			RuleId = null;
			RuleFileName = string.Empty;
		}

		[DataMember(IsRequired = true)]
		public string RuleFileName
		{ get; set; }

		/// <summary>
		/// Required still allows null: the member must be present on the wire but may carry nil.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid? RuleId
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the GetRuleEventsResponse class.
	/// </summary>
	public class GetRuleEventsResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the GetRuleEventsResponse class.
		/// </summary>
		public GetRuleEventsResponse()
		{
			// An empty list is the no-events result.
			RuleEvents = new List<RuleEventQuickInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<RuleEventQuickInformation> RuleEvents
		{ get; set; }
	}

	#endregion

	#region GetConfiguredRule

	/// <summary>
	/// Creates a new instance of the GetConfiguredRuleRequest class.
	/// </summary>
	public class GetConfiguredRuleRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the GetConfiguredRuleRequest class.
		/// </summary>
		public GetConfiguredRuleRequest()
		{
			// Guid.Empty means no configuration chosen; the caller must always set the id of the
			// configured rule.
			RuleConfigurationId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid RuleConfigurationId
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the GetConfiguredRuleResponse class.
	/// </summary>
	public class GetConfiguredRuleResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the GetConfiguredRuleResponse class.
		/// </summary>
		public GetConfiguredRuleResponse()
		{
			// Every member starts at an empty or neutral value: empty ids, sequence 0, enabled,
			// System category, All events, and empty lists. A response left unfilled therefore
			// still serializes, since every member is required.
			RuleId = Guid.Empty;
			RuleConfigurationId = Guid.Empty;
			Sequence = 0;
			IsDisabled = false;
			RuleCategory = RuleCategory.System;
			RuleEventType = RuleEventType.All;
			ParameterList = new ParameterList();
			CommodityList = new List<CommodityListInformation>();
			YardList = new List<YardListInformation>();
			CertificateTypeList = new List<CertificateTypeListInformation>();			
		}

		[DataMember(IsRequired = true)]
		public List<CommodityListInformation> CommodityList
		{ get; set; }

		[DataMember(IsRequired = true)]
		public bool IsDisabled
		{ get; set; }

		[DataMember(IsRequired = true)]
		public ParameterList ParameterList
		{ get; set; }

		[DataMember(IsRequired = true)]
		public RuleCategory RuleCategory
		{ get; set; }

		[DataMember(IsRequired = true)]
		public Guid RuleConfigurationId
		{ get; set; }

		[DataMember(IsRequired = true)]
		public RuleEventType RuleEventType
		{ get; set; }

		[DataMember(IsRequired = true)]
		public Guid RuleId
		{ get; set; }

		/// <summary>
		/// Sequence starts at 0; the service sets the real position of the rule.
		/// </summary>
		[DataMember(IsRequired = true)]
		public int Sequence
		{ get; set; }

		[DataMember(IsRequired = true)]
		public List<YardListInformation> YardList
		{ get; set; }

		[DataMember(IsRequired = true)]
		public List<CertificateTypeListInformation> CertificateTypeList
		{ get; set; }
	}
	#endregion

	#region GetConfiguredRulesByCategory

	/// <summary>
	/// Creates a new instance of the GetConfiguredRulesByCategoryRequest class.
	/// </summary>
	public class GetConfiguredRulesByCategoryRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the GetConfiguredRulesByCategoryRequest class.
		/// </summary>
		public GetConfiguredRulesByCategoryRequest()
		{
			// Message is the starting category, so a default request asks for message rules, not
			// all categories.
			Category = RuleCategory.Message;
		}

		[DataMember(IsRequired = true)]
		public RuleCategory Category
		{ get; set; }

	}

	/// <summary>
	/// Creates a new instance of the GetConfiguredRulesByCategoryResponse class.
	/// </summary>
	public class GetConfiguredRulesByCategoryResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the GetConfiguredRulesByCategoryResponse class.
		/// </summary>
		public GetConfiguredRulesByCategoryResponse()
		{
			// An empty list is the no-rules result.
			Rules = new List<RuleQuickInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<RuleQuickInformation> Rules
		{ get; set; }
	}
	#endregion

	#region GetRuleDefaultParameters

	/// <summary>
	/// Creates a new instance of the GetRuleDefaultParametersRequest class.
	/// </summary>
	public class GetRuleDefaultParametersRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the GetRuleDefaultParametersRequest class.
		/// </summary>
		public GetRuleDefaultParametersRequest()
		{
			// As in GetRuleRequest, the rule is named by id or file name, and both start unset.
			RuleId = Guid.Empty;
			RuleFileName = string.Empty;
		}

		[DataMember(IsRequired = true)]
		public string RuleFileName
		{ get; set; }

		[DataMember(IsRequired = true)]
		public Guid RuleId
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the GetRuleDefaultParametersResponse class.
	/// </summary>
	public class GetRuleDefaultParametersResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the GetRuleDefaultParametersResponse class.
		/// </summary>
		public GetRuleDefaultParametersResponse()
		{
			// Starts with an empty ParameterList, not null.
			ParameterList = new ParameterList();
		}

		[DataMember(IsRequired = true)]
		public ParameterList ParameterList
		{ get; set; }
	}
	#endregion

	#region GetRules

	/// <summary>
	/// Creates a new instance of the GetRulesRequest class.
	/// </summary>
	public class GetRulesRequest : BaseRequest
	{
		/// <summary>
		/// Creates a new instance of the GetRulesRequest class.
		/// </summary>
		public GetRulesRequest()
		{
			// All is the starting filter, so a default request covers every event type.
			RuleEventType = RuleEventType.All;
			RuleFileName = string.Empty;
		}

		[DataMember(IsRequired = true)]
		public RuleEventType RuleEventType
		{ get; set; }

		[DataMember(IsRequired = true)]
		public string RuleFileName
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the GetRulesResponse class.
	/// </summary>
	public class GetRulesResponse : BaseResponse
	{
		/// <summary>
		/// Creates a new instance of the GetRulesResponse class.
		/// </summary>
		public GetRulesResponse()
		{
			// An empty list is the no-rules result; callers can iterate without a null check.
			Rules = new List<RuleQuickInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<RuleQuickInformation> Rules
		{ get; set; }
	}
	#endregion
}
