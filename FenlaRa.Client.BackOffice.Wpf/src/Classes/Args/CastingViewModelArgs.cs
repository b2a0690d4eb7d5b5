namespace FenlaRa.Client.BackOffice.Wpf.Classes.Args
{
    // Route values handed to Controller.Action; they bind to the action's parameters in order.

    public class CastingViewModelArgs<T>
    {
        public CastingViewModelArgs(T value1) { Value1 = value1; }
        public T Value1 { get; private set; }
    }

    public class CastingViewModelArgs<T1, T2>
    {
        public CastingViewModelArgs(T1 value1, T2 value2) { Value1 = value1; Value2 = value2; }
        public T1 Value1 { get; private set; }
        public T2 Value2 { get; private set; }
    }

    /// <summary>
    /// A detail model with the id of the source it belongs to.
    /// </summary>
    public class SourceDetailDataModel<TDetail, TSourceId>
    {
        public SourceDetailDataModel(TDetail detail, TSourceId sourceId) { Detail = detail; SourceId = sourceId; }
        public TDetail Detail { get; private set; }
        public TSourceId SourceId { get; private set; }
    }
}
