namespace FenlaRa.Client.BackOffice.Wpf.Models.Email
{
    // Route values handed to Controller.Action; the action takes the values in declared order.
    public class Id<T> { public Id(T value) { Value = value; } public T Value { get; } }
}
