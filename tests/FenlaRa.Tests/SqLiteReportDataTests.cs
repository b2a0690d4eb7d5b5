/*
 * Checks that a report's list of objects becomes a SQLite file. SchemaGenerator first creates a
 * table named after the element type, then DataGenerator writes one row per object into the same
 * path. One test does this under a culture that writes decimals with a comma, and one on an empty
 * list. Each test instance works in its own temp folder, which Dispose removes after clearing
 * SQLite's connection pools.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using FenlaRa.SqLite;
using FenlaRa.SqLite.Helpers;
using Xunit;

namespace FenlaRa.Tests
{
    public class SqLiteReportDataTests : IDisposable
    {
        /// <summary>
        /// Row type for the tests: its property names are the columns queried below, and its
        /// nullable PaidDate is left unset in one row.
        /// </summary>
        public class TicketLine
        {
            public int TicketNumber { get; set; }
            public string Customer { get; set; }
            public decimal NetWeight { get; set; }
            public DateTime? PaidDate { get; set; }
        }

        /// <summary>
        /// A new folder name per instance; xUnit creates an instance per test, so tests don't share
        /// a database file.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "FenlaRaReports_" + Guid.NewGuid().ToString("N"));

        // The two steps the client's ReportBuilder SqLiteHelper.GenerateDatabase runs on a report's data.
        private string GenerateDatabase<T>(T data)
        {
            var path = Path.Combine(_folder, "Report.db");
            // The schema step runs first, from the type TypeHelper.GetType gives for T, and the
            // data step then writes into the same path.
            SchemaGenerator<T>.RunGeneric(TypeHelper.GetType(typeof(T)), path, "FenlaRa", false, "");
            DataGenerator<T>.RunGeneric(data, path, "FenlaRa", "");
            return path;
        }

        [Fact]
        public void GenerateDatabaseWritesTheTableAndARowPerObject()
        {
            // A yard whose culture writes decimals with a comma gets the same numbers.
            var culture = CultureInfo.CurrentCulture;
            // de-DE formats 1520.5 as 1520,5; the NetWeight assert below checks the value comes
            // back as 1520.5.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            string path;
            try
            {
                path = GenerateDatabase(new List<TicketLine>
                {
                    new TicketLine { TicketNumber = 1001, Customer = "O'Neil Metals", NetWeight = 1520.5m, PaidDate = new DateTime(2020, 1, 2, 3, 4, 5) },
                    new TicketLine { TicketNumber = 1002, Customer = "Ace Salvage", NetWeight = 80m }
                });
            }
            finally
            {
                // Restored in finally so a failing generation doesn't leave later tests running in
                // German culture.
                CultureInfo.CurrentCulture = culture;
            }

            Assert.True(SqLiteHelper.TableExists(nameof(TicketLine), path));
            Assert.Equal(2, SqLiteHelper.GetRowCount(nameof(TicketLine), path));
            using (var connection = new SQLiteConnection("data source=" + path))
            using (var command = new SQLiteCommand("SELECT TicketNumber, Customer, NetWeight, PaidDate FROM TicketLine ORDER BY TicketNumber", connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    // SQLite integers read back as 64-bit, hence 1001L.
                    Assert.Equal(1001L, reader.GetInt64(0));
                    Assert.Equal("O'Neil Metals", reader.GetString(1));
                    Assert.Equal(1520.5m, reader.GetDecimal(2));
                    Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), reader.GetDateTime(3));
                    Assert.True(reader.Read());
                    Assert.Equal("Ace Salvage", reader.GetString(1));
                    // The second row's PaidDate was never set, so its column is NULL.
                    Assert.True(reader.IsDBNull(3));
                }
            }
        }

        [Fact]
        public void GenerateDatabaseOnAnEmptyListGivesTheEmptyTable()
        {
            // With no objects, the table is still created and holds zero rows.
            var path = GenerateDatabase(new List<TicketLine>());

            Assert.True(SqLiteHelper.TableExists(nameof(TicketLine), path));
            Assert.Equal(0, SqLiteHelper.GetRowCount(nameof(TicketLine), path));
        }

        public void Dispose()
        {
            // Pooled connections can keep the file open, which would make the folder delete fail,
            // so the pools are cleared first.
            SQLiteConnection.ClearAllPools();
            if (Directory.Exists(_folder)) Directory.Delete(_folder, true);
        }
    }
}
