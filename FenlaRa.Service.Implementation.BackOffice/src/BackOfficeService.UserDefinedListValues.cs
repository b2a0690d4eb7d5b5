using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.AccountingParameter;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Dispatch.Api;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Drawer;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FlatFile;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportTemplateFieldItemRequiredField;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.JpeggerSettings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.PriceList;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Schema;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.FenlaRaHelp;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Shipping;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.TableLink;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UnitOfMeasure;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Update;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedList;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedListValue;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.WorkOrder;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Yard;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region UserDefinedListValues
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
                var name = request.UserDefinedType.ToString();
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
