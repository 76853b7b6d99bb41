/*
 * Holds one check box per device kind and turns the checked ones into a database predicate on
 * LogType; the same five flags round-trip through DatalogTypeSettings for saving and loading.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Models;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    /// <summary>
    /// Keeps the data logs of the chosen device kinds.
    /// </summary>
    public class DatalogTypeFilterViewModel : PropertyChangedBase, IDatalogTypeFilterProvider
    {
        public bool G1 { get; set; }
        public bool AlphaScout { get; set; }
        public bool M7 { get; set; }
        public bool SingleLineScout { get; set; }
        public bool M1 { get; set; }

        /// <summary>
        /// With nothing checked the filter is not applied, since the predicate would then match no
        /// record.
        /// </summary>
        public bool CanBeApplied => G1 || AlphaScout || M7 || SingleLineScout || M1;

        public ExpressionTarget Target => ExpressionTarget.Database;

        public Expression<Func<DatalogRecord, bool>> GetPredicate()
        {
            // The list is built on each call and captured by the expression, so checking a box
            // later does not alter a predicate already returned.
            var types = new List<DatalogType>();
            if (G1) types.Add(DatalogType.G1);
            if (AlphaScout) types.Add(DatalogType.alphaScout);
            if (M7) types.Add(DatalogType.M7);
            if (SingleLineScout) types.Add(DatalogType.SingleLineScout);
            if (M1) types.Add(DatalogType.M1);
            return record => types.Contains(record.LogType);
        }

        public DatalogTypeSettings ToProtoBuf()
        {
            // Copies the five flags one to one into the saved settings.
            return new DatalogTypeSettings { G1 = G1, alphaScout = AlphaScout, M7 = M7, SingleLineScout = SingleLineScout, M1 = M1 };
        }

        public void FromProtoBuf(DatalogTypeSettings settings)
        {
            G1 = settings.G1;
            AlphaScout = settings.alphaScout;
            M7 = settings.M7;
            SingleLineScout = settings.SingleLineScout;
            M1 = settings.M1;
            // An empty property name tells the view that every property changed, because these
            // auto-properties raise no change events of their own.
            NotifyOfPropertyChange(string.Empty);
        }
    }
}
