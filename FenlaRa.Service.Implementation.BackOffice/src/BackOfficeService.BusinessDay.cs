/*
 * Counts the business days in a date range, as weekdays less the holidays stored for that range,
 * and returns those holidays as well.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region BusinessDay
        public GetBusinessDaysResponse GetBusinessDays(GetBusinessDaysRequest request)
        {
            return Run(request, context =>
            {
                var start = request.StartDate.Date;
                var end = request.EndDate.Date;
                if (end < start) return new GetBusinessDaysResponse { FailureInformation = "The end date is before the start date" };
                // Dates are cut to the day, and the holiday range runs up to the day after the
                // end, so a holiday stored with a time on the end day is still found.
                var last = end.AddDays(1);
                var holidays = context.Holidays.Where(h => h.Date >= start && h.Date < last).OrderBy(h => h.Date).ToList();
                var response = new GetBusinessDaysResponse { Success = true };
                response.Holidays = holidays.Select(h => new HolidayInformation { Id = h.Id, HolidayName = h.HolidayName, Date = h.Date }).ToList();
                // Weekdays from the start date to the end date, both counted, less the holidays on them.
                for (var day = start; day <= end; day = day.AddDays(1))
                    if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday && holidays.All(h => h.Date.Date != day))
                        response.NumberOfBusinessDays++;
                // Example: Monday to the Sunday six days later, with a holiday on Wednesday, gives
                // 5 weekdays less 1, so 4. A start equal to the end, on a weekday with no holiday,
                // gives 1.
                return response;
            });
        }
        #endregion
    }
}
