/*
 * VIN states by position: Closed is 0, Void is 1, Manual is 2 and DNEToState is 3.
 */
using System;


namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum VinStatus { Closed, Void, Manual, DNEToState }
}
