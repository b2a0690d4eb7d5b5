using System;
using System.Security.Principal;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	#region GetNextNumber

	/// <summary>
	/// Creates a new instance of the GetNextNumberRequest class.
	/// </summary>
	public class GetNextNumberRequest : BaseRequest
	{
		/// <summary>
		/// These defaults apply only to requests built in code. A deserialized request takes every
		/// member from the wire, because all three are required.
		/// </summary>
		public GetNextNumberRequest()
			: base()
		{
			// A step of 1 asks for the single next number. A caller reserving a block of, say, 5
			// numbers sets 5 here.
			IncrementNumberBy = 1;
			// None is the starting value, so a caller that never sets a type sends None rather
			// than some real number type.
			NumberType = NextNumberType.None;
			// Guid.Empty means no yard has been chosen. A caller must set a real yard id, or the
			// request names no yard.
			YardId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public int IncrementNumberBy
		{ get; set; }

		[DataMember(IsRequired = true)]
		public NextNumberType NumberType
		{ get; set; }

		[DataMember(IsRequired = true)]
		public Guid YardId
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the GetNextNumberResponse class.
	/// </summary>
	public class GetNextNumberResponse : BaseResponse
	{
		/// <summary>
		/// Starts as number 0 with an empty prefix, so an unfilled response shows no number rather
		/// than null.
		/// </summary>
		public GetNextNumberResponse()
			: base()
		{
			NextNumber = 0;
			// The prefix is kept apart from the number. A display value is prefix plus number: "C"
			// and 42 give "C42".
			CustomerNumberPrefix = string.Empty;
		}

		#region Required

		[DataMember(IsRequired = true)]
		public string CustomerNumberPrefix
		{ get; set; }

		/// <summary>
		/// A long allows counters past int.MaxValue (2,147,483,647).
		/// </summary>
		[DataMember(IsRequired = true)]
		public long NextNumber
		{ get; set; }

		#endregion
	}

	#endregion

	#region GetCurrentNumber

	/// <summary>
	/// Creates a new instance of the GetCurrentNumberRequest class.
	/// </summary>
	public class GetCurrentNumberRequest : BaseRequest
	{
		/// <summary>
		/// Same number type and yard pair as GetNextNumberRequest, but with no increment, so this
		/// reads the counter without advancing it.
		/// </summary>
		public GetCurrentNumberRequest()
			: base()
		{
			NumberType = NextNumberType.None;
			YardId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public NextNumberType NumberType
		{ get; set; }

		[DataMember(IsRequired = true)]
		public Guid YardId
		{ get; set; }
	}

	/// <summary>
	/// Creates a new instance of the GetCurrentNumberResponse class.
	/// </summary>
	public class GetCurrentNumberResponse : BaseResponse
	{
		public GetCurrentNumberResponse()
			: base()
		{
			// 0 with an empty prefix is the unfilled state, matching GetNextNumberResponse.
			CurrentNumber = 0;
			CustomerNumberPrefix = string.Empty;
		}

		#region Required

		[DataMember(IsRequired = true)]
		public string CustomerNumberPrefix
		{ get; set; }

		[DataMember(IsRequired = true)]
		public long CurrentNumber
		{ get; set; }

		#endregion
	}

	#endregion
}
