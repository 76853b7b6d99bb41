/*
 * Defines disposable storage for combo box suggestion lists. It keeps one string list each for
 * firefighter names, teams, orders, locations, incident alarm keywords and incident sections, and
 * a separate list of zip and city pairs.
 */
namespace Elronex.AlphaControl.Domain.Repositories
{
    using System;
    using System.Collections.Generic;

    public interface IComboBoxContentRepositoryBase
    {
        IEnumerable<string> GetAll();
        bool Insert(string value);
        /// <summary>
        /// The second overload also takes a nullable sequence. Both overloads report the outcome as
        /// a bool.
        /// </summary>
        bool Insert(string value, int? sequence);
    }

    public interface IComboBoxContentZipCitysRepository
    {
        IEnumerable<Tuple<string,string>> GetAll();
        bool Insert(string zip, string city);
        /// <summary>
        /// Works like the string repository but stores a zip and a city together; its GetAll
        /// returns them as string tuples.
        /// </summary>
        bool Insert(string zip, string city, int? sequence);
    }

    public interface IComboBoxContentRepository : IDisposable
    {
        IComboBoxContentRepositoryBase FirefighterNames { get; }
        IComboBoxContentRepositoryBase TeamNames { get; }
        IComboBoxContentRepositoryBase Orders { get; }
        IComboBoxContentRepositoryBase Locations { get; }

        IComboBoxContentRepositoryBase IncidentAlarmKeywords { get; }
        IComboBoxContentRepositoryBase IncidentSections { get; }

        IComboBoxContentZipCitysRepository ZipCitys { get; }
    }
}
