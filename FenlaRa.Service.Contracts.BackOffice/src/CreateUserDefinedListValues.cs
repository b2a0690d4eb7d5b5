/*
 * Carries the data for adding one value to a user-defined list. The request names the list type,
 * the code, the description and a disabled flag. The response adds nothing to what BaseResponse
 * carries.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
	public class CreateUserDefinedListValuesRequest : BaseRequest 

    {
       public CreateUserDefinedListValuesRequest() {

              // Defaults to the UserDefinedReportTags list, so a caller that means another list
              // must set this. The strings start empty rather than null.
              UserListDefinedType = UserDefinedType.UserDefinedReportTags;
              CodeValue = String.Empty;
              Description = String.Empty;
              IsDisabled = false;
       }


       [DataMemberAttribute(IsRequired = true)]
       public UserDefinedType UserListDefinedType { get; set; }
 

       [DataMemberAttribute(IsRequired = true)]
       public String CodeValue { get; set; }

       [DataMemberAttribute(IsRequired = true)]
       public String Description { get; set; }

       [DataMemberAttribute(IsRequired = true)]
       public bool IsDisabled { get; set; }
	}

	public class CreateUserDefinedListValuesResponse : BaseResponse 
    {
		public CreateUserDefinedListValuesResponse() 
        {
            
		}
	}

}
