namespace Elronex.AlphaService.Database
{
/// <summary>
    /// This interface defines methods to create repositories.
    /// </summary>
    public interface IDatabaseRepositoryFactory
    {
        /// <summary>
        /// This method creates the database repository.
        /// </summary>
        /// <typeparam name="T">the data type.</typeparam>
        /// <param name="lazy">should the database context to be initialized lazy?</param>
        /// <param name="detectChanges">if true entity framework will call DetectChanges when calling GetValidationErrors, Add, Attach, Remove &amp; Local. You may wish to set this to false if performing multiple operations.</param>
        /// <param name="validateOnSave">Indicated whether a call to the save method should validate the context.</param>
        /// <returns>the database repository. You also need to dispose the context.</returns>
        IDatabaseRepository<T> CreateDatabaseRepository<T>(bool lazy = true, bool detectChanges = true, bool validateOnSave = true) where T : class;

        /// <summary>
        /// This method creates the bottle size repository.
        /// </summary>
        /// <param name="lazy">should the database context to be initialized lazy?</param>
        /// <param name="detectChanges">if true entity framework will call DetectChanges when calling GetValidationErrors, Add, Attach, Remove &amp; Local. You may wish to set this to false if performing multiple operations.</param>
        /// <param name="validateOnSave">Indicated whether a call to the save method should validate the context.</param>
        /// <returns>the database repository. You also need to dispose the context.</returns>
        IRepositoryBottleSize CreateBottleSizeRepository(bool lazy = true, bool detectChanges = true, bool validateOnSave = true);
    }

}
