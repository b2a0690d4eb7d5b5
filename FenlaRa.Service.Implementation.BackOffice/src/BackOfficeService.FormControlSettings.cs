/*
 * Serves back-office reads for print-form setup: the catalogue of form categories with their
 * parameter types, the print-form settings of one settings profile, and prefix suggestions for
 * vehicle identification numbers or plates. Each public method hands its body to Run with an
 * entity context and returns a response that either has Success set or carries FailureInformation.
 * GetFormSettings relies on the private FormControlSettingsOf helper, which builds one settings
 * record per stored form setting together with its linked parameters.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region FormControlSettings
        public GetCategoryFormListResponse GetCategoryFormList(GetCategoryFormListRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetCategoryFormListResponse { Success = true };
                // Include eager-loads each category's parameters so the Any and OrderBy below read
                // them in memory. ParameterTypes ends up null, not an empty list, for a category
                // with no parameters, so consumers must check for null.
                foreach (var category in context.CategoryFormTypes.Include("FormParameters").OrderBy(c => c.Catergory).ThenBy(c => c.FormType).ToList())
                    response.CategoryFormList.Add(new FormCategoryParameterInformation
                    {
                        FormCategory = new CategoryFormInformation { Id = category.Id, Category = category.Catergory, FormType = category.FormType },
                        ParameterTypes = category.FormParameters.Any()
                            ? category.FormParameters.OrderBy(p => p.ParameterType).Select(p => new FormParameterInformation { Id = p.Id, CategoryFormId = p.CategoryFormTypeId, ParameterTypeEnum = p.ParameterType }).ToList()
                            : null
                    });
                return response;
            });
        }

        public GetFormSettingsResponse GetFormSettings(GetFormSettingsRequest request)
        {
            return Run(request, context => new GetFormSettingsResponse { FormSettings = FormControlSettingsOf(context, request.LocalComputerSettingsId), Success = true });
        }

        public AutoCompleteSuggestionsResponse AutoCompleteSuggestions(AutoCompleteSuggestionsRequest request)
        {
            return Run(request, context =>
            {
                // A null search text becomes empty, and StartsWith("") matches every row. A null
                // name list becomes empty and falls through to the failure branch, whose message
                // then ends in an empty join.
                var text = request.SearchText ?? string.Empty;
                var names = request.ObjectNames ?? new string[0];
                IQueryable<string> suggestions;
                // The VIN lookup is tested first, so a request naming both
                // "VehicleIdentificationNumber" and "Vehicle" gets VIN suggestions only.
                if (names.Contains("VehicleIdentificationNumber"))
                    suggestions = context.VehicleIdentificationNumbers.Where(v => v.VehicleIdNumber.StartsWith(text)).Select(v => v.VehicleIdNumber);
                else if (names.Contains("Vehicle"))
                    suggestions = context.Vehicles.Where(v => v.Plate.StartsWith(text)).Select(v => v.Plate);
                else
                    return new AutoCompleteSuggestionsResponse { FailureInformation = "No suggestions for " + string.Join(", ", names) };
                var response = new AutoCompleteSuggestionsResponse { Success = true };
                // Distinct, the sort and Take stay in the database query, so at most MaxReturn
                // strings are fetched; MaxReturn 0 gives an empty list. Only the wrapping into
                // suggestion objects happens in memory.
                response.AutoCompleteSuggestionsList = suggestions.Distinct().OrderBy(s => s).Take(request.MaxReturn).ToList()
                    .Select(s => new AutoCompleteSuggestionsInformation { Suggestion = s }).ToList();
                return response;
            });
        }

        /// <summary>
        /// The print-form settings of a settings profile, each with its report's form type and its parameters.
        /// </summary>
        private static List<FormSettingsInformation> FormControlSettingsOf(FenlaRaEntities context, Guid settingsId)
        {
            var formSettings = new List<FormSettingsInformation>();
            // The links and their FormParameter are included so the inner loop reads
            // link.FormParameter without a query per link.
            foreach (var formSetting in context.FormSettings.Include("Report").Include("FormSettingsParameterXLinks.FormParameter").Where(f => f.LocalComputerSettingsId == settingsId).ToList())
            {
                var information = new FormSettingsInformation { FormParameters = new List<FormSettingsParameterInformation>() };
                Mapper.Map(formSetting, information);
                // FormType falls back to 0 when the setting has no report or the report's FormType
                // is null.
                information.FormType = formSetting.Report != null ? formSetting.Report.FormType ?? 0 : 0;
                foreach (var link in formSetting.FormSettingsParameterXLinks)
                    information.FormParameters.Add(new FormSettingsParameterInformation
                    {
                        Id = link.Id,
                        BoolValue = link.BoolValue,
                        FormSettingsId = link.FormSettingsId,
                        FormParameterId = link.FormParameterId,
                        ParameterValue = new FormParameterInformation { Id = link.FormParameterId, CategoryFormId = link.FormParameter.CategoryFormTypeId, ParameterTypeEnum = link.FormParameter.ParameterType }
                    });
                formSettings.Add(information);
            }
            return formSettings;
        }
        #endregion
    }
}
