using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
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
        #region ReportForm
        public GetReportFormByFormTypeResponse LoadReportFormByFormType(GetReportFormByFormTypeRequest request)
        {
            return Run(request, context =>
            {
                var forms = ReportForms(context);
                if (request.FormType.HasValue) forms = forms.Where(r => r.FormType == request.FormType.Value);
                var categories = context.CategoryFormTypes.ToList();
                var response = new GetReportFormByFormTypeResponse { Success = true };
                foreach (var form in forms.OrderBy(r => r.Name).ToList())
                {
                    var info = new ReportFormInformation();
                    Mapper.Map(form, info);
                    var category = categories.FirstOrDefault(c => c.FormType == form.FormType);
                    info.Category = category != null ? category.Catergory : null;
                    info.ParameterTypes = category != null ? category.FormParameters.Select(p => p.ParameterType).ToList() : new List<int>();
                    if (request.LocalComputerSettingsId.HasValue)
                    {
                        var setting = context.FormSettings.FirstOrDefault(s => s.ReportId == form.Id && s.LocalComputerSettingsId == request.LocalComputerSettingsId.Value);
                        if (setting != null)
                        {
                            info.FormSetting = new FormSettingsInformation { FormType = form.FormType.Value };
                            Mapper.Map(setting, info.FormSetting);
                            info.FormSetting.FormParameters = setting.FormSettingsParameterXLinks.Select(x => new FormSettingsParameterInformation { Id = x.Id, BoolValue = x.BoolValue, FormSettingsId = x.FormSettingsId, FormParameterId = x.FormParameterId }).ToList();
                        }
                    }
                    response.ReportFormItems.Add(info);
                }
                return response;
            });
        }
        #endregion
    }
}
