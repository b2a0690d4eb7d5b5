/*
 * Eight log states, numbered from Add at 0 to VehicleIdentificationChanged at 7.
 */
using System;


namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum TicketItemLogStatus { Add, AddWithInverse, Void, Active, Edited, Save, UnVoid, VehicleIdentificationChanged }
}
