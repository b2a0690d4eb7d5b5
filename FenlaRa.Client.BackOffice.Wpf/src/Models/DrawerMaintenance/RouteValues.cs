namespace FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance
{
    // Route values handed to Controller.Action; the action takes the values in declared order.
    public class IdObject<T> { public IdObject(T value) { Value = value; } public T Value { get; } }
}
