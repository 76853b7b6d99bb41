using System;
using System.Collections.Generic;
using MELVATIA.StellarSeries;
using Elronex.Link.Charting;
using Elronex.Link.Elronex.Link.Storage;
using Elronex.Link.Storage;
using Elronex.Stellar.Datalog;

namespace Elronex.Link.Sessions
{
    /// <summary>
    /// One instrument's downloaded data, held in an InstrumentDataSet: either fresh from the
    /// instrument (NewDownload) or read from an .elronex file (FileBacked). DisplayName keys the
    /// session's document: the generated file name for a download, the file as opened otherwise.
    /// </summary>
    public class ElronexSession2 : IDisposable
    {
        public ElronexSession2(Instrument instrument)
        {
            DataSet = new InstrumentDataSet();
            DataSet.AddInstrumentData(instrument);
            DisplayName = InstrumentFile.GenerateFileName(instrument.Info);
            State = SessionState.NewDownload;
        }

        public ElronexSession2(string file)
        {
            var opened = InstrumentFile.Open(file);
            if (!opened.Item1)
            {
                throw new StorageException("could not open the file " + file, null);
            }
            DataSet = opened.Item2;
            DisplayName = file;
            State = SessionState.FileBacked;
        }

        public InstrumentDataSet DataSet { get; private set; }

        public string DisplayName { get; private set; }

        public SessionState State { get; private set; }

        public void Save(string file)
        {
            InstrumentFile.Save(DataSet, file);
            State = SessionState.FileBacked;
        }

        public void MergePeriodicUpdate(Instrument instrument)
        {
            DataSet.ReplaceThenInsertPeriodicData(instrument);
        }

        public void MergeSessionUpdate(SessionLog sessionLog)
        {
            DataSet.ReplaceThenInsertSessionData(sessionLog);
        }

        public bool HasSessionData()
        {
            return DataSet.HasSessionData();
        }

        public bool HasPeriodicData()
        {
            return DataSet.HasPeriodicData();
        }

        public PeriodicRecordTable GetPeriodicRecordTable()
        {
            return DataSet.GetPeriodicRecordTable();
        }

        /// <summary>
        /// One chart per sensor, shown when the periodic log holds any record.
        /// </summary>
        public List<DataChartItem> GetDataCharts()
        {
            var charts = new List<DataChartItem>();
            var hasData = HasPeriodicData();
            foreach (var sensor in DataSet.GetSensors())
            {
                charts.Add(new DataChartItem(sensor.Site, sensor.SensorInfo.CellTypeName, sensor.SensorInfo.UnitLabel, hasData));
            }
            return charts;
        }

        public void Dispose()
        {
            DataSet.Dispose();
        }
    }
}
