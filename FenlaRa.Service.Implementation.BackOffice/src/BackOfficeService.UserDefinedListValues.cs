/*
 * Provides read-only lookups of user defined list values: a type's active values, one value by id
 * or by type and code, and all values of one list. Each call goes through Run with the context it
 * supplies. Each found value is turned into its information form by
 * UserDefinedListValueToInformation, with its list's CodeMast as the list name.
 */
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedListValue;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region UserDefinedListValues
        /// <summary>
        /// The request type picks the list; only active values come back, sorted by code.
        /// </summary>
        public GetVoidReasonListResponse GetVoidReasonList(GetVoidReasonListRequest request)
        {
            return Run(request, context => new GetVoidReasonListResponse
            {
                Success = true,
                VoidReasonList = UserDefinedListQuickValues(context, request.RequestType)
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedListValue.GetUserDefinedListValueResponse GetUserDefinedListValue(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedListValue.GetUserDefinedListValueRequest request)
        {
            return Run(request, context =>
            {
                // The list name is read through the value's UserDefinedList navigation.
                var value = context.UserDefinedListValues.FirstOrDefault(v => v.Id == request.Id);
                if (value == null) return new GetUserDefinedListValueResponse { FailureInformation = "List value not found" };
                return new GetUserDefinedListValueResponse
                {
                    Success = true,
                    UserDefinedListValueInformation = UserDefinedListValueToInformation(value, value.UserDefinedList.CodeMast)
                };
            });
        }

        public FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedListValue.GetUserDefinedListValueByCodeResponse GetUserDefinedListValueByCode(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedListValue.GetUserDefinedListValueByCodeRequest request)
        {
            return Run(request, context =>
            {
                // The type is matched by its enum name against CodeMastEnum only, unlike
                // UserDefinedListQuickValues, which also accepts a matching CodeMast.
                var name = request.UserDefinedType.ToString();
                // The code is trimmed and a null code becomes empty, so " AB " is looked up as
                // "AB". The failure message shows the trimmed code.
                var code = (request.Code ?? string.Empty).Trim();
                var value = context.UserDefinedListValues.FirstOrDefault(v => v.UserDefinedList.CodeMastEnum == name && v.CodeValue == code);
                if (value == null) return new GetUserDefinedListValueByCodeResponse { FailureInformation = "List value " + code + " not found" };
                return new GetUserDefinedListValueByCodeResponse
                {
                    Success = true,
                    UserDefinedListValue = UserDefinedListValueToInformation(value, value.UserDefinedList.CodeMast)
                };
            });
        }

        public GetUserDefinedListValueCollectionResponse GetUserDefinedListValueCollection(GetUserDefinedListValueCollectionRequest request)
        {
            return Run(request, context =>
            {
                var list = context.UserDefinedLists.FirstOrDefault(l => l.Id == request.UserDefinedListId);
                if (list == null) return new GetUserDefinedListValueCollectionResponse { FailureInformation = "User defined list not found" };
                // The values are loaded with ToList before Select because the conversion helper is
                // plain C# that must run in memory, not inside the database query. They come back
                // sorted by code, disabled ones included.
                return new GetUserDefinedListValueCollectionResponse
                {
                    Success = true,
                    UserDefinedListValueCollection = context.UserDefinedListValues.Where(v => v.ListId == list.Id).OrderBy(v => v.CodeValue).ToList()
                        .Select(v => UserDefinedListValueToInformation(v, list.CodeMast)).ToList()
                };
            });
        }
        #endregion
    }
}
