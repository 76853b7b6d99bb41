/*
 * Builds the text-search predicate over a data log's names and numbers; a record matches when any
 * one of eight text fields contains the search phrase, ignoring case.
 */
using System;
using System.Linq.Expressions;
using Elronex.AlphaControl.Foundation.Extensions;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Models;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    /// <summary>
    /// Text search over a data log's names and numbers.
    /// </summary>
    public class DatalogKeywordFilterViewModel : TextSearchFilterViewModelBase<DatalogRecord>
    {
        public override Expression<Func<DatalogRecord, bool>> GetPredicate()
        {
            // A null phrase becomes empty, so an empty search keeps every record that has at least
            // one non-null field among the eight.
            var phrase = SearchPhrase ?? string.Empty;
            // Each field is checked for null before Contains, so an empty column counts as no
            // match instead of failing the test; the fields are joined by OR.
            return record => (record.SerialNumber != null && record.SerialNumber.Contains(phrase, StringComparison.OrdinalIgnoreCase))
                             || (record.SCBAName != null && record.SCBAName.Contains(phrase, StringComparison.OrdinalIgnoreCase))
                             || (record.FirstName != null && record.FirstName.Contains(phrase, StringComparison.OrdinalIgnoreCase))
                             || (record.LastName != null && record.LastName.Contains(phrase, StringComparison.OrdinalIgnoreCase))
                             || (record.UserID != null && record.UserID.Contains(phrase, StringComparison.OrdinalIgnoreCase))
                             || (record.AssignmentName != null && record.AssignmentName.Contains(phrase, StringComparison.OrdinalIgnoreCase))
                             || (record.TaskName != null && record.TaskName.Contains(phrase, StringComparison.OrdinalIgnoreCase))
                             || (record.SessionNumber != null && record.SessionNumber.Contains(phrase, StringComparison.OrdinalIgnoreCase));
        }
    }
}
