/*
 * Carries no data; it only signals that a procedure check failed.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Procedure
{
    using System;

    public class ProcedureFailedEventArgs : EventArgs
    {
    }
}
