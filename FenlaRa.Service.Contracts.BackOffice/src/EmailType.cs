namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// An enumerator defining email types
    /// </summary>
    public enum EmailType
    {
        /// <summary>
        /// Custom is 0 and so is the default.
        /// </summary>
        Custom, 
        Customer,
        Yard,
        User,
        DispatchReminderReceiveMaterialEmail,
        License,
        NewUser,
        Unknown,
        None
    }
}
