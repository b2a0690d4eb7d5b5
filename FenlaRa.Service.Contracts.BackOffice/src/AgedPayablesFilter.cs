namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining the aged payables filter options
    /// </summary>
    public enum AgedPayablesFilter
    {
        /// <summary>
        /// Explicit values keep saved report settings stable if members are reordered.
        /// </summary>
        Current_Payables_For_All_Dates = 0,  //Shows all payables that have an amount remaining to be paid for all dates ignoring the report date range
        Current_Payables_From_Specified_Date_Range = 1,  //Shows all payables that have an amount remaining to be paid and the due date within the report range
        Actual_Payables_As_Of_Specified_End_Date = 2,  //Shows all payables where the the report end date has had applicable payments, transfers or adjustments
        /// <summary>
        /// Unlike value 1, this has no start bound, only the end date.
        /// </summary>
        Current_Payables_Due_by_Specified_End_Date = 3  //Shows current payables due by specified end date
    }
}
