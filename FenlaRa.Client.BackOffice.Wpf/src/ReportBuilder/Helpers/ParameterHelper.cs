/*
 * Turns name/value pairs into Telerik report parameters and picks each parameter's type from the
 * runtime type name of its value. Every parameter starts hidden and accepts blank and null values.
 * It is added to the report only if its value's type matched one of the switch cases.
 */
using System.Collections.Generic;
using Telerik.Reporting;

namespace FenlaRa.Client.BackOffice.Wpf.ReportBuilder.Helpers
{
    public static class ParameterHelper
    {
        public static void AddCustom(Report report, IEnumerable<KeyValuePair<string, object>> parameters)
        {
            foreach (KeyValuePair<string, object> valuePair in parameters)
            {
                // This flag decides only whether the parameter is added; the parameter's own
                // Visible property stays false.
                bool visible = false;
                ReportParameter reportParameter = new ReportParameter
                {
                    Name = valuePair.Key,
                    Text = valuePair.Key,
                    Value = valuePair.Value,
                    Visible = false,
                    AllowBlank = true,
                    AllowNull = true
                };

                // A null value matches no case below, so its pair is skipped.
                switch (valuePair.Value?.GetType().Name)
                {
                    case "Boolean":
                        reportParameter.Type = ReportParameterType.Boolean;
                        visible = true;
                        break;
                    case "DateTime":
                        reportParameter.Type = ReportParameterType.DateTime;
                        visible = true;
                        break;
                    // Example: 3.5 is a Double and becomes a Float parameter, while 5L is an
                    // Int64, matches no case and is not added.
                    case "Single":
                    case "Double":
                    case "Float":
                        reportParameter.Type = ReportParameterType.Float;
                        visible = true;
                        break;
                    case "Int32":
                    case "Integer":
                        reportParameter.Type = ReportParameterType.Integer;
                        visible = true;
                        break;
                    case "String":
                        reportParameter.Type = ReportParameterType.String;
                        visible = true;
                        break;
                }

                // Parameters are added in the order the pairs are enumerated, and no check for an
                // existing name is made before Add.
                if (visible)
                {
                    report.ReportParameters.Add(reportParameter);
                }
            }
        }
    }
}
