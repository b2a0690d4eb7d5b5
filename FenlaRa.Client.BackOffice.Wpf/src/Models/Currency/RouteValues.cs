namespace FenlaRa.Client.BackOffice.Wpf.Models.Currency
{
    // Route values handed to Controller.Action; the action takes the values in declared order.
    public class ArgumentSet<T> { public ArgumentSet(T value) { Value = value; } public T Value { get; } }
}
