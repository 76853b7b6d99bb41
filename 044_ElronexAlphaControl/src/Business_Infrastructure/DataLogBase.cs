/*
 * Common state and contract for the data log readers: the log type, the parsed entries in Data,
 * the recording date and serial number, and the file reader used when loading from a file name.
 * The three abstract ReadLog overloads let a log come from a database ID, a file or a byte array.
 * The helpers turn zero-terminated bytes into text and shift a time by one second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Models;
using Elronex.Device.TagWriter.Messages;

namespace Elronex.AlphaControl.Business_Infrastructure
{
    public abstract class DataLogBase
        : IDataLog
    {
        /// <summary>
        /// Gets or sets the data log type.
        /// </summary>
        public DatalogType LogType { get; set; }

        /// <summary>
        /// Gets the data log list.
        /// </summary>
        public List<DatalogViewModel> Data { get; protected set; }

        /// <summary>
        /// Gets the recording date.
        /// </summary>
        public DateTime Date { get; protected set; }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        public string SerialNumber { get; protected set; }

        /// <summary>
        /// Injected file access that subclasses read from when loading a log by file name.
        /// </summary>
        protected readonly IFileImpl _logFileReader;

        protected DataLogBase(DatalogType logType, IFileImpl logFileReader)
        {
            _logFileReader = logFileReader;
            LogType = logType;
            // Data starts empty rather than null, so it can be enumerated before any log is
            // loaded.
            Data = new List<DatalogViewModel>();
        }

        public abstract bool ReadLog(Guid id);

        public abstract bool ReadLog(string filename, BottleSize bottleSize);

        public abstract bool ReadLog(byte[] bytes, BottleSize bottleSize);

        public static string ByteArrayToString(byte[] arr)
        {
            // Counts the bytes up to the first zero. For example, {0x41, 0x42, 0x00, 0x43} passes
            // only its first two bytes on, and an array with no zero passes whole.
            var end = 0;
            foreach (var b in arr)
            {
                if (b == 0) break;
                end++;
            }
            return MessageHelper.ByteArrayToString(arr.Take(end).ToArray(),0);
        }

        protected DateTime TimeDelta(DateTime whenTime, bool beforeThis)
        {
            // Moves the time one second earlier when beforeThis is true, otherwise one second
            // later.
            return whenTime.AddSeconds((beforeThis? -1: 1));
        }
    }
}
