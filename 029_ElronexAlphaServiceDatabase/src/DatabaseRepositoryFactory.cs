/*
 * Hands out repositories: a generic one for any entity class and the bottle size one, each built
 * new on every call with the caller's lazy, detectChanges and validateOnSave flags passed straight
 * through.
 */
namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// Creates repositories, each with its own context.
    /// </summary>
    public class DatabaseRepositoryFactory : IDatabaseRepositoryFactory
    {
        public IDatabaseRepository<T> CreateDatabaseRepository<T>(bool lazy = true, bool detectChanges = true, bool validateOnSave = true) where T : class
        {
            return new DatabaseRepository<T>(lazy, detectChanges, validateOnSave);
        }

        public IRepositoryBottleSize CreateBottleSizeRepository(bool lazy = true, bool detectChanges = true, bool validateOnSave = true)
        {
            return new RepositoryBottleSize(lazy, detectChanges, validateOnSave);
        }
    }
}
