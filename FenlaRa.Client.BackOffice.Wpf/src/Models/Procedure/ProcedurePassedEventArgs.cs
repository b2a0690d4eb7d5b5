/*
 * Carries no data; it only signals that a procedure check passed.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Procedure
{
    using System;

    public class ProcedurePassedEventArgs : EventArgs
    {
    }
}
