/*
 * Shared base for text search filters: it holds the phrase, raises change notifications for it and
 * copies it to and from the persisted TextSearchSettings message, leaving the predicate to each
 * subclass.
 */
using System;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    public abstract class TextSearchFilterViewModelBase<TDatabaseObject> : PropertyChangedBase, ITextSearchFilter<TDatabaseObject>
        where TDatabaseObject : class, IDbEntity
    {
        private string _searchPhrase;

        public abstract Expression<Func<TDatabaseObject, bool>> GetPredicate();

        public string SearchPhrase
        {
            get => _searchPhrase;
            set
            {
                _searchPhrase = value;
                NotifyOfPropertyChange(() => SearchPhrase);
            }
        }

        /// <summary>
        /// Whitespace-only phrases leave the filter inactive, although the incident predicate only
        /// falls back to matching everything on a null or empty phrase.
        /// </summary>
        public virtual bool CanBeApplied => !string.IsNullOrWhiteSpace(_searchPhrase);

        public ExpressionTarget Target => ExpressionTarget.Client;

        public virtual TextSearchSettings ToProtoBuf()
        {
            return new TextSearchSettings { search_phrase = SearchPhrase };
        }

        /// <summary>
        /// settings must not be null; a stored null phrase yields an inactive filter.
        /// </summary>
        public virtual void FromProtoBuf(TextSearchSettings settings)
        {
            SearchPhrase = settings.search_phrase;
        }
    }
}
