/*
 * Data log that can be loaded from an id, a file name or a byte array. It exposes its type, rows,
 * date and serial number.
 */
using System;
using System.Collections.Generic;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaService.Database;
using Elronex.AlphaService.Database.Models;

namespace Elronex.AlphaControl.Business_Infrastructure
{
    public interface IDataLog
    {
        /// <summary>
        /// Settable, unlike the other properties, which are read-only.
        /// </summary>
        DatalogType LogType { get; set; }

        List<DatalogViewModel> Data { get; } 

        DateTime Date { get; }

        string SerialNumber { get; }

        bool ReadLog(Guid id);

        /// <summary>
        /// The file and byte overloads also take a BottleSize, which the id overload does not.
        /// </summary>
        bool ReadLog(string filename, BottleSize bottleSize);

        bool ReadLog(byte[] bytes, BottleSize bottleSize);
    }
}
