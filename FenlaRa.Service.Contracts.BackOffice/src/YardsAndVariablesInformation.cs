/*
 * Pairs a yard id and name with a list of next-number entries, each holding a NextNumberType and
 * the next number as a long.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class YardsAndVariablesInformation
	{
		public YardsAndVariablesInformation()
		{
			YardId = Guid.Empty;
			YardName = string.Empty;
			Numbers = new List<YardNumberInformation>();
		}

		[DataMember(IsRequired = true)]
		public Guid YardId { get; set; }

		[DataMember(IsRequired = true)]
		public string YardName { get; set; }

		[DataMember(IsRequired = true)]
		public List<YardNumberInformation> Numbers { get; set; }

	}

	public class YardNumberInformation
	{
		
		public YardNumberInformation()
		{
			// A new entry starts with NumberType None and NextNumber 0, so it names no number type
			// until one is assigned.
			NumberType = NextNumberType.None;
			NextNumber = 0;
		}

		public NextNumberType NumberType { get; set; }

		public long NextNumber { get; set; }


	}
}
