namespace FenlaRa.Client.BackOffice.Wpf.Models.Quote
{
    // Route values handed to Controller.Action; the action takes the values in declared order.
    public class BindingData<T> { public BindingData(T value) { Value = value; } public T Value { get; } }
}
