namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    /// <summary>
    /// Route value carrying the one argument (id) of a controller action.
    /// </summary>
    public class ActionParameter<T>
    {
        public ActionParameter(T id)
        {
            Id = id;
        }

        public T Id { get; private set; }
    }
}
