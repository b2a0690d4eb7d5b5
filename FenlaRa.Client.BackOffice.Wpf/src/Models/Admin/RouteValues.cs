namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    // Route values handed to Controller.Action; the action takes the values in declared order.
    public class Params<T> { public Params(T value) { Value = value; } public T Value { get; } }
}
