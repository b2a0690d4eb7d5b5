/*
 * Comma-separated column names and SQL value literals of one row, in matching order.
 */
namespace FenlaRa.SqLite
{
    public class InsertValueInformation
    {
        public string Values { get; set; }
        public string Columns { get; set; }
    }
}
