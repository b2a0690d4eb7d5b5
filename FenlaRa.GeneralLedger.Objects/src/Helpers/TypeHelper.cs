namespace FenlaRa.GeneralLedger.Objects.Helpers
{
    public static class TypeHelper
    {
        /// <summary>
        /// Reads the property of T named propertyName from source; null when T has no such
        /// property.
        /// </summary>
        public static object GetPropertyValue<T>(object source, string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName)) return null;

            var property = typeof(T).GetProperty(propertyName);
            return property == null ? null : property.GetValue(source, null);
        }
    }
}
