/*
 * Estimates a remittance advice report's printed height in pixels, at 96 per inch. The fixed part
 * is the summed Height of every report section except the detail section, read by reflection and
 * converted from cm or mm to inches. The data part adds a set height per distinct ticket, per
 * distinct ticket item and per deduction row. Any failure while reading the sections falls back to
 * a fixed 400.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.Service.Contracts.BackOffice;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;


namespace FenlaRa.Client.BackOffice.Wpf.Classes.Reporting
{
    public class TelerikReportHeightApproximator
    {
        public float GetRemittanceAdviceHeight(Report report, IEnumerable<ReportPrintedReceiptInformation> data)
        {
            var dataList = data.ToList();
            var height = GetFormHeight(report);
            var ticketNumberCount = dataList.GroupBy(t => t.TicketNumber).Count();
            var ticketItemIdCount = dataList.GroupBy(i => i.TicketItemId).Count();
            int customerCount = dataList.Count(i => i.DeductWeight != 0);
            int counterMan = dataList.Count(i => i.DeductDollarAmount != 0);
            // Each distinct ticket adds 1 inch, each distinct item 0.27 inch, and each row with a
            // nonzero deduct weight or deduct dollar amount 0.25 inch; a row with both counts
            // twice. For example, 2 tickets, 5 items and 1 deduction row add 192 + 129.6 + 24 =
            // 345.6.
            height += ticketNumberCount*1.0f*96;
            height += ticketItemIdCount*0.27f*96;
            height += (customerCount + counterMan) * 0.25f*96;
            
            return (height);
        }

        private float GetFormHeight(Report report)
        {
            try
            {
                float returnValue = 0;
                foreach (var item in report.Items)
                {
                    // The detail section repeats per data row, so its height is left to the
                    // estimate from the data.
                    if (!(item is DetailSection))
                    {
                        var heightProperty =
                            item.GetType().GetProperties().FirstOrDefault(p => p.Name == "Height");
                        if (heightProperty != null)
                        {
                            var heightObject = heightProperty.GetValue(item, null);
                            var sizeProperties = heightObject.GetType().GetProperties();
                            var typeProperty = sizeProperties.FirstOrDefault(p => p.Name == "Type");
                            if (typeProperty != null)
                            {
                                var type = (UnitType) typeProperty.GetValue(heightObject, null);
                                var valueProperty = sizeProperties.FirstOrDefault(p => p.Name == "Value");
                                if (valueProperty != null)
                                {
                                    var val = (float)valueProperty.GetValue(heightObject, null);
                                    // Units other than Cm and Mm are taken as inches as they
                                    // stand.
                                    switch (type)
                                    {
                                        case UnitType.Cm:
                                            val = val / 2.54f;
                                            break;
                                        case UnitType.Mm:
                                            val = val / 25.4f;
                                            break;
                                        case UnitType.Inch:
                                            break;

                                    }
                                    returnValue += val * 96;
                                }
                            }
                        }
                    }

                }
                return returnValue;
            }
            catch (Exception ex)
            {
                LoggingMediator.Log(ex, LogEventType.Exception);
                // Any reflection or cast failure is logged, and 400 pixels is returned as the
                // fixed height.
                return 400;
            }
        }
    }
}
