namespace FenlaRa.MiddleTier
{
    // Dispatch and trip states the contracts store as ints (DispatchTaskInformation, DispatchTripInformation and the like).
    public enum DispatchTaskTypeEnumeration
    {
        Task
    }

    public enum DispatchTaskStatusEnumeration
    {
        Assigned
    }

    public enum DispatchTaskTypeSiteEnumeration
    {
        None
    }

    public enum LoadStatusEnumeration
    {
        Undefined
    }
}
