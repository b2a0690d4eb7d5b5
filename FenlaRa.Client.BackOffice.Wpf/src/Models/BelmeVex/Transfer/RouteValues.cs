namespace FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex.Transfer
{
    // Route values handed to Controller.Action; the action takes the values in declared order.
    public class BusinessEntity<T> { public BusinessEntity(T value) { Value = value; } public T Value { get; } }
}
