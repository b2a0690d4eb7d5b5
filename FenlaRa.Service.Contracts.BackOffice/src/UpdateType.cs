using System;


namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Bits can be combined, for example Schema | Data = 3 and Schema | Data | Drop = 7. There is
    /// no zero member, so a value of 0 has no name.
    /// </summary>
    [Flags]
    public enum UpdateType
    {
        Schema = 1,
        Data = 2,
        Drop = 4,
        Finalization = 8,
        SingleServerStructure = 16,
    }
}
