/*
 * One value in a user-defined list: an id, a code value and a report description, all unset by
 * default.
 */
using System;


namespace FenlaRa.Service.Contracts.BackOffice.Information.UserDefinedList.Api
{
    public class ApiUserDefinedListValue
    {
        public Guid Id { get; set; }
        public String CodeValue { get; set; }
        public String ReportDescription { get; set; }
    }
}
