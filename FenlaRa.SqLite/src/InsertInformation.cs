/*
 * One pending row: its target table and its formatted lists.
 */
namespace FenlaRa.SqLite
{
    public class InsertInformation
    {
        public string TableName { get; set; }

        public InsertValueInformation InsertValueInformation { get; set; }
    }
}
