/*
 * Wraps the generic DatabaseRepository for DatalogRecord rows. Each static DoesDatalogExists
 * overload opens its own repository, runs one Any query and disposes it, so a caller can check for
 * an existing log without holding a repository; the overloads differ only in whether start, end
 * and session number must match. UpdateBottleSize instead works on this instance: it loads one
 * record, changes its bottle size link and saves.
 */
using System;
using System.Linq;
using System.Data.Entity.Validation;
using Elronex.AlphaService.Database.Models;

namespace Elronex.AlphaService.Database
{
    /// <summary>
    ///  This class a wrapper around the generic database repository.
    ///  It is used to access datalog records.
    /// </summary>
    public class RepositoryDatalogRecord : DatabaseRepository<DatalogRecord>
    {
        public RepositoryDatalogRecord(bool lazy = true, bool detectChanges = true, bool validateOnSave = true)
            : base(lazy, detectChanges, validateOnSave)
        {
        }

        /// <summary>
        /// Matches on log type, serial number and exact start and end times; a record that differs
        /// in any of these counts as absent.
        /// </summary>
        public static bool DoesDatalogExists(
            DatalogType datalogType,
            string serialNumber,
            DateTime startOfRecord,
            DateTime endOfRecord)
        {
            using (DatabaseRepository<DatalogRecord> datalogRecordRepository =
                new DatabaseRepository<DatalogRecord>(true, true, true))
            {
                return datalogRecordRepository.Query().Any(x => x.LogType == datalogType && x.SerialNumber == serialNumber && x.StartOfRecord == startOfRecord && x.EndOfRecord == endOfRecord);
            }
        }
        /// <summary>
        /// Adds the session number to the match, so the same serial number and time range logged in
        /// another session counts as absent.
        /// </summary>
        public static bool DoesDatalogExists(
            DatalogType datalogType,
            string serialNumber,
            DateTime startOfRecord,
            DateTime endOfRecord,
            string sessionNumber)
        {
            using (DatabaseRepository<DatalogRecord> datalogRecordRepository =
                new DatabaseRepository<DatalogRecord>(true, true, true))
            {
                return datalogRecordRepository.Query().Any(x => x.LogType == datalogType && x.SerialNumber == serialNumber && x.StartOfRecord == startOfRecord && x.EndOfRecord == endOfRecord && x.SessionNumber == sessionNumber);
            }
        }

        /// <summary>
        /// Ignores start and end times, so any record of this type and serial number in the given
        /// session counts as a match.
        /// </summary>
        public static bool DoesDatalogExists(
            DatalogType datalogType,
            string serialNumber,
            string sessionNumber)
        {
            using (DatabaseRepository<DatalogRecord> datalogRecordRepository =
                new DatabaseRepository<DatalogRecord>(true, true, true))
            {
                return datalogRecordRepository.Query().Any(x => x.LogType == datalogType && x.SerialNumber == serialNumber && x.SessionNumber == sessionNumber);
            }
        }

        public void UpdateBottleSize(Guid id, BottleSize bottleSize)
        {
            try
            {
                DatalogRecord dr = FirstOrDefault(d => d.ID.Equals(id));
                // An unknown id makes the method return without saving anything.
                if (dr == null) return;
                // A null bottleSize clears the link by setting BottleSizeId to null.
                dr.BottleSizeId = bottleSize?.ID;
                SaveChanges();
            }
            catch (Exception ex)
            {
                // Logs the message of every exception in the inner chain, outermost first, and
                // then swallows it, so callers never see the failure.
                while (ex != null)
                {
                    logger.Error(ex.Message);
                    ex = ex.InnerException;
                }
            }
        }

    }
}
