using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Schema
{
    /// <summary>
    /// Describes one table and its columns.
    /// </summary>
    [DataContract]
    public class TableSchemaInformation
    {
        /// <summary>
        /// The column collection starts empty rather than null, so callers can add to it without a
        /// null check.
        /// </summary>
        public TableSchemaInformation()
        {
            Name = string.Empty;
            ColumnSchemaCollection = new Collection<ColumnSchemaInformation>();
        }

        /// <summary>
        /// Name of the Table
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// List of <see cref="ColumnSchemaInformation"/> which make up the Tables Schema
        /// </summary>
        [DataMember]
        public ICollection<ColumnSchemaInformation> ColumnSchemaCollection { get; set; }
    }
}
