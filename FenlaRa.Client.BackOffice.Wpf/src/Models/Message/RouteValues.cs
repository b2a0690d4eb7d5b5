namespace FenlaRa.Client.BackOffice.Wpf.Models.Message
{
    // Route values handed to Controller.Action; the action takes the values in declared order.
    public class Data<T> { public Data(T value) { Value = value; } public T Value { get; } }
}
