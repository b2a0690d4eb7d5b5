using System;
using System.IO;
using System.Threading;
using FenlaRa.MiddleTier;

namespace FenlaRa.Tests
{
    /// <summary>
    /// A new SQLite database, made from the middle tier's DDL in a temp folder, that FenlaRaEntities
    /// opens until disposed. One at a time: the connection string finds it through the process-wide DataDirectory.
    /// </summary>
    public sealed class TestDatabase : IDisposable
    {
        private static readonly SemaphoreSlim Gate = new SemaphoreSlim(1, 1);
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "FenlaRaDb_" + Guid.NewGuid().ToString("N"));

        public TestDatabase()
        {
            Gate.Wait();
            Directory.CreateDirectory(_folder);
            AppDomain.CurrentDomain.SetData("DataDirectory", _folder);
            FenlaRaEntities.CreateDatabase();
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
            Gate.Release();
        }
    }
}
