/*
 * Defines a status enum whose only member, NonVoidUnFinished, is also its default value.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    public enum ContractStatusType
    {
        NonVoidUnFinished
    }
}
