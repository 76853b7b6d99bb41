/*
 * Records setting changes as Log rows, each carrying one LogSub, and reads back the logs whose sub
 * is tagged with an AlphaScout serial number. Both methods open a repository through the factory
 * held in _dbFactory. The constructor fills that field with a DatabaseRepositoryFactory, and the
 * internal DbFactory property can replace it. Neither method throws: each catches any exception
 * and reports it through succeeded and error on its response.
 */
using Elronex.AlphaService.Database.Messages;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elronex.AlphaService.Database
{
    public class LogDB : ILogDB
    {
        private IDatabaseRepositoryFactory _dbFactory;

        /// <summary>
        /// Both methods read _dbFactory at call time, so a factory set here applies to every later
        /// call.
        /// </summary>
        internal IDatabaseRepositoryFactory DbFactory { get { return _dbFactory; } set { _dbFactory = value; }}	

        public LogDB()
        {
             _dbFactory = new DatabaseRepositoryFactory();
        }
        public DatabaseLogGetAllAlphaScoutResponse GetAllLogAlphaScout()
        {
            DatabaseLogGetAllAlphaScoutResponse result = new DatabaseLogGetAllAlphaScoutResponse();
            // The flag starts true and only the catch clears it, so a query that matches nothing
            // still succeeds, with an empty list.
            result.succeeded = true;
            try
            {
                using (var logRepository = _dbFactory.CreateDatabaseRepository<Log>(true, true, true))
                {
                    // ToList runs the query inside the using, before the repository is disposed.
                    // serial_number comes from the first LogSub returned, which is the tagged one
                    // when a log has a single sub, as AddLog writes.
                    result.logs.AddRange(logRepository.Query().Where(l => l.LogSubs.Any(ls => ls.LogValueType == Elronex.AlphaService.Database.LogValueType.AlphaScout_SerialNumer)).Select(r => new DatabaseLogAlphaScout()
                    {
                        serial_number = r.LogSubs.FirstOrDefault().Value,
                        user = r.UserName,
                        Timestamp = r.TimeStamp,
                        name_of_setting = r.NameOfSetting,
                        old_value = r.OldValue,
                        new_value = r.NewValue
                    }).ToList());
                }
            }
            catch (Exception e)
            {
                result.succeeded = false;
                result.error = e.Message;
            }
            return result;
        }


        public DatabaseLogAddResponse AddLog(IEnumerable<Messages.DatabaseLog> log)
        {
            var result = new DatabaseLogAddResponse();
            result.succeeded = true;
            try
            {
                // One repository serves the whole batch, and SaveChanges is called only once,
                // after the loop.
                using (var logRepository = _dbFactory.CreateDatabaseRepository<Log>(true, true, true))
                {
                    foreach (var l in log)
                    {
                        var databaseLog = new Elronex.AlphaService.Database.Log()
                        {
                            NameOfSetting = l.name_of_setting,
                            NewValue = l.new_value,
                            OldValue = l.old_value,
                            UserName = l.user,
                        };
                        var logSub = new Elronex.AlphaService.Database.LogSub();
                        // Only ALPHASCOUT fills the sub. For other types the sub keeps its default
                        // LogValueType and a null Value, yet it is still added below.
                        switch (l.logtype)
                        {
                            case DatabaseLogType.ALPHASCOUT:
                                logSub.LogValueType = Elronex.AlphaService.Database.LogValueType.AlphaScout_SerialNumer;
                                logSub.Value = l.key1;
                                break;
                            default:
                                break;
                        }
                        databaseLog.LogSubs.Add(logSub);
                        logRepository.Insert(databaseLog);
                    }
                    logRepository.SaveChanges();
                }
            }
            catch (Exception e)
            {
                // Only the top exception's message is kept; inner exceptions are dropped.
                result.succeeded = false;
                result.error = e.Message;
            }
            return result;
        }
    }
}
