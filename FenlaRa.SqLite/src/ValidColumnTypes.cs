/*
 * Maps the .NET types that can become columns to their SQLite type name, default literal and
 * quoting rule. Both generators look up a property's unwrapped type through the indexer, and a
 * type with no entry is not a column but may still be treated as a nested object.
 * ValidTypeResponse carries the result of one lookup, and TypeInformation holds the settings of
 * one type.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.SqLite
{
    public class ValidColumnTypes
    {
        /// <summary>
        /// Matching is by exact Type, so types without an entry, such as enums, char, byte or uint,
        /// are not columns; the dictionary is rebuilt for each instance, and the generators create
        /// one per lookup.
        /// </summary>
        private readonly Dictionary<Type, TypeInformation> _types =
            new Dictionary<Type, TypeInformation>
            {
                {typeof (bool), new TypeInformation
                {
                    SqLiteTypeName = "BOOLEAN",
                    SqLiteWrapInQuotes = false,
                    DefaultValue = "0"
                }},
                {typeof (string), new TypeInformation
                {
                    SqLiteTypeName = "TEXT",
                    SqLiteWrapInQuotes = true,
                    DefaultValue = "''"
                }},
                {typeof (short), new TypeInformation
                {
                    SqLiteTypeName = "INTEGER",
                    SqLiteWrapInQuotes = false,
                    DefaultValue = "0"
                }},
                {typeof (int), new TypeInformation
                {
                    SqLiteTypeName = "INTEGER",
                    SqLiteWrapInQuotes = false,
                    DefaultValue = "0"
                }},
                {typeof (long), new TypeInformation
                {
                    SqLiteTypeName = "INTEGER",
                    SqLiteWrapInQuotes = false,
                    DefaultValue = "0"
                }},
                {typeof (decimal), new TypeInformation
                {
                    SqLiteTypeName = "NUMERIC",
                    SqLiteWrapInQuotes = false,
                    DefaultValue = "0"
                }},
                {typeof (double), new TypeInformation
                {
                    SqLiteTypeName = "REAL",
                    SqLiteWrapInQuotes = false,
                    DefaultValue = "0"
                }},
                {typeof (DateTime), new TypeInformation
                {
                    SqLiteTypeName = "DATETIME",
                    SqLiteWrapInQuotes = true,
                    DefaultValue = "'01/01/1900'",
                    HasFormat = true,
                    Format = "yyyy-MM-dd HH:mm:ss"
                }},
                {typeof (float), new TypeInformation
                {
                    SqLiteTypeName = "REAL",
                    SqLiteWrapInQuotes = false,
                    DefaultValue = "0"
                }},
                { typeof (byte[]), new TypeInformation
                {
                    SqLiteTypeName = "TEXT",
                    SqLiteWrapInQuotes = false,
                    DefaultValue = "''"
                }},
                { typeof (Guid), new TypeInformation
                {
                    SqLiteTypeName = "TEXT",
                    SqLiteWrapInQuotes = true,
                    DefaultValue = "'00000000-0000-0000-0000-000000000000'"
                }}
            };

        /// <summary>
        /// Never throws for an unknown type: it returns IsValid false with a null TypeInformation,
        /// so callers must check IsValid before reading the settings.
        /// </summary>
        public ValidTypeResponse this[Type type]
        {
            get
            {
                var isValid = _types.ContainsKey(type);

                return new ValidTypeResponse
                {
                    IsValid = isValid,
                    TypeInformation = isValid ? _types[type] : null
                };
            }
        }
    }

    public class ValidTypeResponse
    {
        public bool IsValid { get; set; }
        public TypeInformation TypeInformation { get; set; }
    }

    public class TypeInformation
    {
        public string SqLiteTypeName { get; set; }
        /// <summary>
        /// Decides whether INSERT values are put in single quotes; byte[] is marked false, but the
        /// formatter's byte[] branch quotes the stored path anyway.
        /// </summary>
        public bool SqLiteWrapInQuotes { get; set; }
        public bool IsNullable { get; set; }
        /// <summary>
        /// SQL literal text placed after DEFAULT in CREATE TABLE for non-nullable columns, so text
        /// defaults carry their own quotes.
        /// </summary>
        public string DefaultValue { get; set; }
        /// <summary>
        /// When true, values go through string.Format with Format as the pattern; DateTime uses
        /// yyyy-MM-dd HH:mm:ss.
        /// </summary>
        public bool HasFormat { get; set; }

        public string Format { get; set; }
    }
}
