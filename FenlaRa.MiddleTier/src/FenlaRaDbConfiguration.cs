namespace FenlaRa.MiddleTier
{
    using System.Data.Common;
    using System.Data.Entity;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Core.EntityClient;
    using System.Data.Entity.Infrastructure;
    using System.Data.SQLite;
    using System.Data.SQLite.EF6;

    /// <summary>
    /// Found by Entity Framework in the context's assembly: registers the SQLite provider, and resolves
    /// connections to their factories itself, which the framework can't do under Mono.
    /// </summary>
    public class FenlaRaDbConfiguration : DbConfiguration, IDbProviderFactoryResolver
    {
        public FenlaRaDbConfiguration()
        {
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite.EF6", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetProviderFactoryResolver(this);
        }

        public DbProviderFactory ResolveProviderFactory(DbConnection connection)
        {
            return connection is SQLiteConnection ? SQLiteProviderFactory.Instance : EntityProviderFactory.Instance;
        }
    }
}
