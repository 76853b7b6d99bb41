/*
 * Supplies the value lists for combo boxes from one table of ComboBoxContent rows, where each
 * row's Name says which list it belongs to. The outer class opens a single DatabaseRepository and
 * hands it to one nested repository per list. Those repositories read values for their list names
 * and insert trimmed values that are not yet stored. Incident sections also read rows stored under
 * a second name, and zip codes are stored as one "zip;city" string that is split back into pairs.
 */
using Elronex.AlphaControl.Services;
using Elronex.AlphaService.Database;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Elronex.AlphaControl.Domain.Repositories
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IComboBoxContentRepository))]
    internal class ComboBoxContentRepository : IComboBoxContentRepository, IDisposable
    {
        private bool disposedValue;
        /// <summary>
        /// One repository shared by every nested list repository below; it is created with this
        /// object and released in Dispose.
        /// </summary>
        private DatabaseRepository<ComboBoxContent> _db = new DatabaseRepository<ComboBoxContent>(true, true, true);

        /// <summary>
        /// Row names that tell the lists apart in the shared table. Changing one hides rows already
        /// stored under the old name.
        /// </summary>
        private static readonly string DBFIREFIGHTERNAMES = "FirefighterNames";
        private static readonly string DBINCIDENTALARMKEYWORDS = "IncidentAlarmKeywords";
        private static readonly string DBINCIDENTSECTIONS = "IncidentSections";
        private static readonly string DBZIPCITY = "ZipCity";
        private static readonly string DBTEAMNAMES = "TeamNames";
        private static readonly string DBORDERS = "Orders";
        private static readonly string DBLOCATIONS = "Locations";

        public ComboBoxContentRepository()
        {
            this.FirefighterNames = new ComboBoxContentRepositoryBase(DBFIREFIGHTERNAMES, _db);
            this.TeamNames = new ComboBoxContentRepositoryBase(DBTEAMNAMES, _db);
            this.Orders = new ComboBoxContentRepositoryBase(DBORDERS, _db);
            this.Locations = new ComboBoxContentRepositoryBase(DBLOCATIONS, _db);
            this.IncidentAlarmKeywords = new ComboBoxContentRepositoryBase(DBINCIDENTALARMKEYWORDS, _db);
            this.IncidentSections = new ComboBoxContentIncidentSectionsRepository(DBINCIDENTSECTIONS, _db);
            this.ZipCitys = new ComboBoxContentZipCitysRepository(DBZIPCITY, _db);
        }

        public IComboBoxContentRepositoryBase FirefighterNames { get; private set; }
        public IComboBoxContentRepositoryBase TeamNames { get; private set; }
        public IComboBoxContentRepositoryBase Orders { get; private set; }
        public IComboBoxContentRepositoryBase Locations { get; private set; }
        public IComboBoxContentRepositoryBase IncidentAlarmKeywords { get; private set; }
        public IComboBoxContentRepositoryBase IncidentSections { get; private set; }
        public IComboBoxContentZipCitysRepository ZipCitys { get; private set; }

        /// <summary>
        /// Each instance serves the list names in _contentNames; subclasses replace that array
        /// after the base constructor has run.
        /// </summary>
        public class ComboBoxContentRepositoryBase : IComboBoxContentRepositoryBase
        {
            protected DatabaseRepository<ComboBoxContent> _db;
            protected IEnumerable<string> _contentNames;

            public ComboBoxContentRepositoryBase(string contentName, DatabaseRepository<ComboBoxContent> db)
            {
                _contentNames = new string[] { contentName };
                _db = db;
            }

            public virtual IEnumerable<string> GetAll()
            {
                // Fetches rows whose Name is in the list, orders them by Sequence and then Value,
                // and reduces them to their values.
                var result = _db.Query()
                    .Where(x => _contentNames.Contains(x.Name))
                    .OrderBy(x => x.Sequence)
                    .ThenBy(x => x.Value)
                    .Select(x => x.Value)
                    .ToArray();
                // The array is sorted again in place with LogicalStringComparer.Default, so that
                // comparer decides the order returned.
                Array.Sort(result, LogicalStringComparer.Default);
                return result;
            }

            public virtual bool Insert(string value)
            {
                return Insert(value, null);
            }

            public virtual bool Insert(string value, int? sequence)
            {
                // Null, empty or whitespace-only values are refused with false, and nothing is
                // written.
                if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(value.Trim()))
                {
                    return false;
                }
                // Writes always go under the first name. For incident sections, new rows are
                // therefore stored as IncidentSections, while GetAll also reads the second name.
                var contentName = _contentNames.First();
                // The duplicate test looks only within this list and uses the trimmed value, so "
                // A " is refused when "A" is already stored.
                var exists = _db.Query().Where(x => x.Name == contentName).Any(x => x.Value.Equals(value.Trim()));
                if (exists)
                {
                    return false;
                }
                var content = new ComboBoxContent() { Name = _contentNames.First(), Value = value.Trim() };
                if (sequence != null)
                {
                    content.Sequence = sequence.Value;
                }
                _db.Insert(content);
                _db.SaveChanges();
                return true;
            }
        }

        public class ComboBoxContentIncidentSectionsRepository : ComboBoxContentRepositoryBase
        {
            public ComboBoxContentIncidentSectionsRepository(string contentName, DatabaseRepository<ComboBoxContent> db) : base(contentName, db)
            {
                // Reads cover both IncidentSections rows and Sectors rows.
                _contentNames = new string[] { contentName, "Sectors" };
            }
        }

        public class ComboBoxContentZipCitysRepository : ComboBoxContentRepositoryBase, IComboBoxContentZipCitysRepository
        {
            public ComboBoxContentZipCitysRepository(string contentName, DatabaseRepository<ComboBoxContent> db) : base(contentName, db) { }

            /// <summary>
            /// Hides the base string GetAll. Each value is split on ';' with empty parts dropped,
            /// and only values that give exactly two parts become (zip, city) pairs. For example,
            /// "1234;Town" yields ("1234", "Town"), while ";Town" and "1;2;3" are skipped.
            /// </summary>
            public IEnumerable<Tuple<string, string>> GetAll()
            {
                var existingValues = base.GetAll();
                var result = new List<Tuple<string, string>>();
                foreach (var item in existingValues)
                {
                    var valueSplitted = item.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (valueSplitted.Count() == 2)
                    {
                        result.Add(new Tuple<string, string>(valueSplitted[0], valueSplitted[1]));
                    }
                }
                return result;
            }

            public bool Insert(string zip, string city)
            {
                return Insert(zip, city, null);
            }

            public bool Insert(string zip, string city, int? sequence)
            {
                if (string.IsNullOrEmpty(zip) || string.IsNullOrEmpty(zip.Trim()))
                {
                    return false;
                }
                if (string.IsNullOrEmpty(city) || string.IsNullOrEmpty(city.Trim()))
                {
                    return false;
                }
                // Both parts are checked and trimmed before they are joined, so " 1234 " and
                // "Town" are stored as "1234;Town". The joined value then goes through the base
                // checks for emptiness and duplicates.
                var value = zip.Trim() + ";" + city.Trim();
                return base.Insert(value, sequence);
            }
        }

        /// <summary>
        /// Runs once; later calls do nothing. The nested repositories still hold the disposed
        /// database, so none of them can be used afterwards.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _db.Dispose();
                }
                _db = null;
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
