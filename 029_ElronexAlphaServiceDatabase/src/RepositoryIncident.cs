/*
 * Provides a factory for incident repositories, and a repository that deletes an incident together
 * with its dependent rows in one TransactionScope. Delete removes team sectors, sector links, team
 * links, Altairs and AlphaScouts first, then the incident itself, summing the row counts that
 * SaveChanges reports. The remaining members pass straight through to
 * AlphaControlContext.DbExtension for incident timestamps and for finding a running incident.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Transactions;
using NLog;
using Elronex.Library;
using Elronex.Library.Measures;

namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// RepositoryIncidentFactory
    /// </summary>
    public class RepositoryIncidentFactory : IRepositoryIncidentFactory
    {
        /// <summary>
        /// The three flags go positionally to the constructor, whose parameters are named lazy,
        /// detectChanges and validateOnSave, and on to the base DatabaseRepository.
        /// </summary>
        public IRepositoryIncident Create(bool readOnly, bool autoDetectChanges, bool reuseRepositories)
        {
            return new RepositoryIncident(readOnly, autoDetectChanges, reuseRepositories);
        }
    }

    /// <summary>
    /// RepositoryIncident
    /// </summary>
    public class RepositoryIncident : DatabaseRepository<Incident>, IRepositoryIncident
    {
        #region private members
        private readonly Logger _logger = NLogManager.GetLogger(typeof(RepositoryIncident));
        #endregion

        #region Costructor
        public RepositoryIncident(bool lazy, bool detectChanges, bool validateOnSave) : base(lazy, detectChanges, validateOnSave) { }
        #endregion

        #region Public Members
        /// <summary>
        /// Delete an Incident from the database (and all of its Kids) by Incident ID (GUID)
        /// </summary>
        /// <param name="IncidentID">Record ID of the incident to delete.</param>
        /// <returns>Returns the number of records deleted.</returns>
        public int Delete(Guid IncidentID)
        {
            // This is a running total of the rows reported by every SaveChanges in the steps
            // below.
            int CompositeResult = 0;

            // Every delete runs inside one TransactionScope. If any step throws, Complete is never
            // reached and all the earlier deletes roll back.
            try
            {
                //Create the transaction shell
                using (var TS = new TransactionScope())
                {
                    #region TeamSectors
                    {
                        //Delete inner levels
                        var _Query = Query().Where(x => x.ID.Equals(IncidentID)).SelectMany(x => x.Teams).SelectMany(x => x.TeamSectors);
                        // Each level gets its own repository and context, separate from the one
                        // the query reads through.
                        using (var R = new DatabaseRepository<TeamSector>(false, false, false))
                        {
                            // The query runs through this repository's context while R saves
                            // through another, one SaveChanges per child row.
                            foreach (var i in _Query)
                            {
                                // A stub holding only the ID is attached and marked deleted, so R
                                // can delete the row without loading it first.
                                var Item = new TeamSector { ID = i.ID };
                                R.Attach(Item);
                                R.Delete(Item);
                                CompositeResult += R.DbContext.SaveChanges();
                            }
                        }
                    }
                    #endregion

                    #region SectorLinks
                    {
                        //Delete inner levels
                        var _Query = Query().Where(x => x.ID.Equals(IncidentID)).SelectMany(x => x.Sectors).SelectMany(x => x.SectorLinks);
                        using (var R = new DatabaseRepository<SectorLink>(false, false, false))
                        {
                            foreach (var i in _Query)
                            {
                                var Item = new SectorLink { ID = i.ID };
                                R.Attach(Item);
                                R.Delete(Item);
                                CompositeResult += R.DbContext.SaveChanges();
                            }
                        }
                    }
                    #endregion

                    #region TeamLinks
                    {
                        //Delete inner levels
                        var _Query = Query().Where(x => x.ID.Equals(IncidentID)).SelectMany(x => x.Teams).SelectMany(x => x.TeamLinks);
                        using (var R = new DatabaseRepository<TeamLink>(false, false, false))
                        {
                            foreach (var i in _Query)
                            {
                                var Item = new TeamLink { ID = i.ID };
                                R.Attach(Item);
                                R.Delete(Item);
                                CompositeResult += R.DbContext.SaveChanges();
                            }
                        }
                    }
                    #endregion

                    #region Altairs
                    {
                        //Delete inner levels
                        var _Query = Query().Where(x => x.ID.Equals(IncidentID)).SelectMany(x => x.Altairs);
                        using (var R = new DatabaseRepository<Altair>(false, false, false))
                        {
                            foreach (var i in _Query)
                            {
                                var Item = new Altair { ID = i.ID };
                                R.Attach(Item);
                                R.Delete(Item);
                                CompositeResult += R.DbContext.SaveChanges();
                            }
                        }
                    }
                    #endregion
                    #region AlphaScouts
                    {
                        // Delete inner levels
                        var _Query = Query().Where(x => x.ID.Equals(IncidentID)).SelectMany(x => x.AlphaScouts);
                        using (var R = new DatabaseRepository<AlphaScout>(false, false, false))
                        {
                            foreach (var i in _Query)
                            {
                                var item = new AlphaScout() { ID = i.ID };
                                R.Attach(item);
                                R.Delete(item);
                                CompositeResult += R.DbContext.SaveChanges();
                            }
                        }
                    }
                    #endregion

                    #region Incidents
                    {
                        // The incident is removed last, after the rows that hang off it, using the
                        // same ID-only stub pattern.
                        var Incident = new Incident { ID = IncidentID };
                        using (var R = new DatabaseRepository<Incident>(false, false, false))
                        {
                            R.Attach(Incident);
                            R.Delete(Incident);
                            CompositeResult += R.DbContext.SaveChanges();
                        }
                    }
                    #endregion

                    // Commits the scope; disposing it without this call undoes every delete above.
                    TS.Complete();
                }

            }
            catch (Exception ex)
            {
                // Walks the InnerException chain, because a wrapped exception's own message often
                // hides the underlying database error.
                for (var Ex = ex; Ex != null; Ex = Ex.InnerException)
                {
                    _logger.Error(Ex.Message);
                }

            }

            // After a caught exception the scope has rolled back, and the value holds only the
            // counts summed before the failure.
            return CompositeResult;
        }

        /// <summary>
        /// Exposes the base repository's context to callers of the interface.
        /// </summary>
        public DbContext DatabaseContext => DbContext;

        public void RefreshIncidentTimeStamp(Guid incidentId)
        {
            // This and the next two members use the static DbExtension, not this repository's own
            // context.
            AlphaControlContext.DbExtension.RefreshIncidentTimeStamp(incidentId);
        }

        public DateTime GetMostCurrentIncidentTimeStamp(Guid incidentId)
        {
            return AlphaControlContext.DbExtension.GetMostCurrentIncidentTimeStamp(incidentId);
        }

        public Incident GetRunningIncident(DateTime incidentTimeoutLimit)
        {
            return AlphaControlContext.DbExtension.GetRunningIncident(incidentTimeoutLimit);
        }
        #endregion
    }
}
