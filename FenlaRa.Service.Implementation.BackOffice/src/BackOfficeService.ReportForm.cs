/*
 * Builds the list of report forms for a back-office client, optionally narrowed to one form type
 * and sorted by name. Each form is mapped to a ReportFormInformation. It gets its category and
 * parameter types from the first CategoryFormTypes row with the same form type. When a local
 * computer settings id is given, it also gets that computer's saved form setting and its parameter
 * links.
 */
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;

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
                // A null FormType keeps every form that ReportForms returns.
                if (request.FormType.HasValue) forms = forms.Where(r => r.FormType == request.FormType.Value);
                // All category rows are read once here, so the loop matches them in memory instead
                // of querying once per form.
                var categories = context.CategoryFormTypes.ToList();
                var response = new GetReportFormByFormTypeResponse { Success = true };
                foreach (var form in forms.OrderBy(r => r.Name).ToList())
                {
                    var info = new ReportFormInformation();
                    Mapper.Map(form, info);
                    var category = categories.FirstOrDefault(c => c.FormType == form.FormType);
                    // A form whose type has no category gets a null Category and an empty
                    // parameter type list, not a null one.
                    info.Category = category != null ? category.Catergory : null;
                    info.ParameterTypes = category != null ? category.FormParameters.Select(p => p.ParameterType).ToList() : new List<int>();
                    if (request.LocalComputerSettingsId.HasValue)
                    {
                        // This runs one query per form; when no setting matches, FormSetting stays
                        // unset.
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
