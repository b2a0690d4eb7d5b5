/*
 * One lookup entry: a table and field name, a stored value with its display text, and an int id.
 */
namespace FenlaRa.MiddleTier
{
    public partial class lookupDef
    {
        public string tableName { get; set; }
        public string FieldName { get; set; }
        public string LookupValue { get; set; }
        public string LookupDisplay { get; set; }
        public int lookupID { get; set; }
    }
}
