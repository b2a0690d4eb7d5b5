namespace FenlaRa.MiddleTier
{
    using System.IO;

    public partial class FenlaRaEntities
    {
        /// <summary>
        /// Creates every table of the model, from the shipped SQLite DDL, in the new database that the
        /// FenlaRaEntities connection string names.
        /// </summary>
        public static void CreateDatabase()
        {
            using (var reader = new StreamReader(typeof(FenlaRaEntities).Assembly.GetManifestResourceStream("FenlaRa.sql")))
            using (var context = new FenlaRaEntities())
            {
                context.Database.ExecuteSqlCommand(reader.ReadToEnd());
            }
        }
    }
}
