using System;
using System.Data.Entity.Core.Metadata.Edm;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Schema
{
    /// <summary>
    /// Describes one database column as read from the Entity Framework metadata.
    /// </summary>
    [DataContract]
    public class ColumnSchemaInformation
    {
        /// <summary>
        /// ClrType and DefaultValue start as null. EdmType is not set here, so it also stays null
        /// until filled.
        /// </summary>
        public ColumnSchemaInformation()
        {
            Name = string.Empty;
            Type = string.Empty;
            ClrType = null;
            IsNullable = false;
            DefaultValue = null;
            IsFixedLength = false;
            MaxLength = 0;
            Precision = 0;
            Scale = 0;
        }

        /// <summary>
        /// The name of the column
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// The SQL Server type of the column
        /// </summary>
        [DataMember]
        public string Type { get; set; }

        /// <summary>
        /// The CLR type of the column
        /// </summary>
        public Type ClrType { get; set; }

        /// <summary>
        /// True if the column is nullable; otherwise, false
        /// </summary>
        [DataMember]
        public bool IsNullable { get; set; }

        /// <summary>
        /// The default value for the column if it is not specified
        /// </summary>
        [DataMember]
        public object DefaultValue { get; set; }

        /// <summary>
        /// True if the column is a fixed length; otherwise false
        /// </summary>
        [DataMember]
        public bool IsFixedLength { get; set; }

        /// <summary>
        /// The maximum length of the type
        /// </summary>
        [DataMember]
        public int MaxLength { get; set; }

        /// <summary>
        /// The precision of the column
        /// </summary>
        [DataMember]
        public byte Precision { get; set; }

        /// <summary>
        /// The scale of the column
        /// </summary>
        [DataMember]
        public byte Scale { get; set; }

        /// <summary>
        /// The underlying EDM Type of the underlying table
        /// </summary>
        [IgnoreDataMember]
        public EdmType EdmType { get; set; }
    }
}
