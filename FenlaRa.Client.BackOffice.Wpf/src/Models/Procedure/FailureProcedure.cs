/*
 * Declares an empty class with no fields, properties or methods.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Procedure
{
    public class FailureProcedure
    {
    }
}
