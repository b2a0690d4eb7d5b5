/*
 * Writes an object, or each item of a generic list, as rows into an existing SQLite file by
 * building INSERT ... SELECT ... UNION ALL SELECT statements as text. Run resolves the file path
 * and turns the data into one InsertInformation per object, using reflection over the properties
 * whose types ValidColumnTypes knows. It then sends those rows in batches of 400. Properties whose
 * type lies under CustomNamespace are written first, through RunGeneric, into a table named after
 * the property. The file and its tables must already exist, so SchemaGenerator<T>.Run has to be
 * called before this, and the static settings are shared by every caller of the same closed
 * generic type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using FenlaRa.SqLite.Helpers;

namespace FenlaRa.SqLite
{
    public static class DataGenerator<T>
    {
        /// <summary>
        /// Set by every Run call; GetInsertValue reads it to decide which property types count as
        /// nested objects, and an empty value turns nesting off.
        /// </summary>
        public static string CustomNamespace { get; set; }

        /// <summary>
        /// Database path chosen by SetFilePath; SaveImage also stores image files in a folder
        /// beside it.
        /// </summary>
        public static string FilePath { get; set; }

        /// <summary>
        /// When not empty, every row of this run goes to this table instead of the one named after
        /// the item's runtime type.
        /// </summary>
        public static string CustomTableName { get; set; }
        
        /// <summary>
        /// An empty filePath falls back to ReportData.db in the assembly folder; a missing file
        /// throws FileNotFoundException before any connection is opened.
        /// </summary>
        public static void Run(T data, string filePath = "", string customNamespace = "", string customTableName = "")
        {
            SetFilePath(filePath);

            CustomNamespace = customNamespace;
            CustomTableName = customTableName;

            if (!File.Exists(FilePath))
            {
                throw new FileNotFoundException("File not found", FilePath);
            }
            
            var fileName = FilePath.Replace(@"\\", @"\\\");
            using (var sqLiteConnection = new System.Data.SQLite.SQLiteConnection(string.Format(Constants.Datasource, fileName)))
            {
                using (var sqLiteCommand = new System.Data.SQLite.SQLiteCommand())
                {

                    sqLiteCommand.Connection = sqLiteConnection;
                    sqLiteConnection.Open();

                    // All rows are built up front, and nested objects have already been inserted
                    // by now, because GetInsertValue writes them while it walks the properties.
                    var collection = GetInsertValues(data).ToList();

                    // Rows go in batches of 400: 950 rows are sent as 400, 400 and 150, and each
                    // sent batch is then removed from the front of the list.
                    while (collection.Any())
                    {
                        var inserts = collection.Take(400).ToList();

                        sqLiteCommand.CommandText = GenerateBulkInsertSql(inserts);
                        sqLiteCommand.ExecuteNonQuery();

                        //Purge records
                        collection.RemoveRange(0, inserts.Count());
                    }               

                    sqLiteConnection.Close();                          
                }
            }           
        }

        /// <summary>
        /// No column list is written, so each value list fills the table's columns by position, in
        /// property order; callers pass at least one row.
        /// </summary>
        private static string GenerateBulkInsertSql(IList<InsertInformation> inserts)
        {
            var tableInserts = new StringBuilder();

            foreach (var insert in inserts)
            {
                // Each row appends its values plus " UNION ALL SELECT " (18 characters); cutting
                // 17 afterwards leaves only a trailing space after the last row.
                tableInserts.Append(string.Format("{0} UNION ALL SELECT ", insert.InsertValueInformation.Values));
            }      

            //Remove the last 'UNION ALL' statement from the string . . .
            tableInserts.Length = tableInserts.Length - 17;

            // The table is CustomTableName when set, otherwise the runtime type name of the first
            // row in the batch.
            return string.Format(Constants.BultInsertSql, QuoteIdentifier(!string.IsNullOrEmpty(CustomTableName) ? CustomTableName : inserts[0].TableName), tableInserts);
        }

        /// <summary>
        /// Wraps a name in double quotes and doubles any inner ones, so a"b becomes "a""b"; null
        /// gives an empty quoted name.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "\"" + (name ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Branches on T rather than on data: when T is a generic collection, data is iterated as
        /// IList and a value that is not an IList yields no rows; otherwise data is a single row.
        /// </summary>
        private static IEnumerable<InsertInformation> GetInsertValues(object data)
        {
            var insertCollection = new List<InsertInformation>();

            if (TypeHelper.IsGenericList(typeof(T)))
            {
                var collection = data as IList;
                if (collection != null)
                {
                    foreach (var item in collection)
                    {
                        ProcessDataForInsert(item, insertCollection);
                    }
                }
            }
            else
            {
                ProcessDataForInsert(data, insertCollection);
            }

            return insertCollection;
        }

        /// <summary>
        /// An object with no mappable property produces no row; the table name comes from the
        /// item's runtime type, not from T.
        /// </summary>
        private static void ProcessDataForInsert(object item, List<InsertInformation> insertCollection)
        {
            var insert = GetInsertValue(item);
            if (insert != null)
            {
                insertCollection.Add(new InsertInformation
                {
                    TableName = item.GetType().Name,
                    InsertValueInformation = insert
                });
            }
        }

        /// <summary>
        /// Walks the properties once and builds "[Name], " and the formatted value in step, so both
        /// lists keep the same order; returns null when no property maps to a column.
        /// </summary>
        private static InsertValueInformation GetInsertValue(object item)
        {
            var type = item.GetType();

            var hasValidValue = false;

            var columnNames = new StringBuilder();
            var columnValues = new StringBuilder();

            foreach (var propertyInformation in TypeHelper.GetPropertyInformation(type))
            {

                // Nullable<X> and generic collections are looked up by their first generic
                // argument, so int? maps like int.
                var propertyType = TypeHelper.GetType(propertyInformation.PropertyType);

                var isValidColumn = new ValidColumnTypes()[propertyType];

                if (isValidColumn.IsValid)
                {
                    columnNames.Append($"[{propertyInformation.Name}], "); 
                    
                    columnValues.Append(GetFormattedValue(propertyInformation, item, isValidColumn.TypeInformation.SqLiteWrapInQuotes));
                    hasValidValue = true;
                }
                else if (TypeHelper.TypeContainsCustomNamespace(propertyType, CustomNamespace))
                {
                    //Nested Class
                    var value = propertyInformation.GetValue(item);
                    // A null nested object is skipped and creates no row.
                    if (value != null)
                    {
                        // When the nested type is T itself, Run overwrites these same static
                        // settings; FilePath and CustomNamespace are passed through unchanged, so
                        // only the table name needs to be saved and put back for the outer row.
                        var tableName = CustomTableName;
                        RunGeneric(value, FilePath, CustomNamespace, propertyInformation.Name);
                        CustomTableName = tableName;
                    }
                }
            }

            if (hasValidValue)
            {
                // Removing the last two characters drops the trailing ", " from both lists.
                var insert = new InsertValueInformation
                {
                    Columns = columnNames.Remove(columnNames.Length - 2, 2).ToString(),
                    Values = columnValues.Remove(columnValues.Length - 2, 2).ToString()
                };

                return insert;
            }

            return null;
        }

        /// <summary>
        /// Returns one SQL literal followed by ", ". The checks run in order: a null nullable gives
        /// null, a bool gives 1 or 0, a byte[] gives the quoted path of the saved image, a quoted
        /// type gives single-quoted text with each ' doubled (O'Brien becomes 'O''Brien'), and
        /// anything else gives bare text.
        /// </summary>
        private static string GetFormattedValue(PropertyInfo property, object obj, bool wrapInQuotes = false)
        {
            string formattedValue;

            var value = property.GetValue(obj);

            var validType = new ValidColumnTypes()[TypeHelper.GetType(property.PropertyType)];

            // A null in a non-nullable property, such as a null string, is not written as null:
            // quoted types get '' and unquoted ones get 0.
            if (value == null && TypeHelper.IsNullable(property.PropertyType))
            {
                formattedValue = "null, ";
            }
            else if (value is bool)
            {
                var boolValue = (bool)value;
                formattedValue = $"{(boolValue ? 1 : 0)}, ";
            }
            else if (value is byte[])
            {
                // 1. Use the File system to store the image.
                // 2. Save the path in the database.
                // The size of your database grows slowly.
                // Querying will be faster.

                var image = SaveImage((byte[])value);
                formattedValue = $"'{image}', ";
            } 
            else if (wrapInQuotes)
            {
                if (value != null && value.ToString().Contains("'"))
                {
                    value = value.ToString().Replace("'", "''");
                }

                if (validType.TypeInformation.HasFormat)
                {
                    formattedValue = string.Format("'{0:" + validType.TypeInformation.Format + "}', ", value ?? "");
                }
                else
                {
                    formattedValue = $"'{value ?? ""}', ";
                }
            }
            else
            {
                if (validType.TypeInformation.HasFormat)
                {
                    formattedValue = string.Format("{0:" + validType.TypeInformation.Format + "}, ", value ?? "");
                }
                else
                {
                    // Invariant culture keeps a point as the decimal separator, so 1.5 is written
                    // as 1.5 whatever the current culture.
                    formattedValue = string.Format(CultureInfo.InvariantCulture, "{0}, ", value ?? "0");
                }
            }

            return formattedValue;
        }

        private static string SaveImage(byte[] bArr)
        {
            // Each image goes to an Images folder beside the database under a new GUID name with a
            // .jpg extension, and its full path is what the row stores.
            var directory = Path.GetDirectoryName(FilePath);

            if (directory != null)
            {
                try
                {
                    var filePath = Path.Combine(directory, "Images", $"{Guid.NewGuid()}.jpg");

                    FileHelper.CreateDirectory(filePath);

                    // CreateNew never overwrites an existing file; a clash throws and lands in the
                    // catch.
                    using (var fs = new FileStream(filePath, FileMode.CreateNew, FileAccess.ReadWrite))
                    {
                        fs.Write(bArr, 0, bArr.Count());
                        fs.Flush();
                    }

                    return filePath;
                }
                catch
                {
                    // ignored
                }
            }
            // Reached when the database path has no folder part or the write failed; the row then
            // stores ''.
            return string.Empty;
        }

        /// <summary>
        /// Calls Run on DataGenerator closed over the runtime type of data, so a nested object or
        /// list is handled with its own static settings; exceptions from Run arrive wrapped in
        /// TargetInvocationException.
        /// </summary>
        public static void RunGeneric(object data, string filePath, string customNamespace = "", string customTableName = "")
        {
            var genericType = typeof(DataGenerator<>).MakeGenericType(data.GetType());

            var method = genericType.GetMethod("Run");

            method.Invoke(null, new[] { data, filePath, customNamespace, customTableName });
        }

        private static void SetFilePath(string filePath)
        {
            FilePath = string.IsNullOrEmpty(filePath)
                ? Path.Combine(FileHelper.AssemblyDirectory, "ReportData.db")
                : filePath;
        }
    }
}
