using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    public interface ITextSearchFilter<TDatabaseObject> : IFilterProvider<TDatabaseObject> where TDatabaseObject : class, IDbEntity
    {
        /// <summary>
        /// Gets and sets the currently active search phrase.
        /// </summary>
        string SearchPhrase { get; set; }
        /// <summary>
        /// Persists the search phrase so the filter can be restored from protobuf.
        /// </summary>
        TextSearchSettings ToProtoBuf();
        void FromProtoBuf(TextSearchSettings settings);
    }
}
