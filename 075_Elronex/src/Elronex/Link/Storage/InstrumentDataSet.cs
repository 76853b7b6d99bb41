/*
 * Turns a downloaded gas instrument's data into rows of a typed ADO.NET DataSet. AddInstrumentData
 * writes one Instrument row and then fills the model, info, sensor, session-log, periodic-log and
 * option tables from the instrument object. Each periodic or session record becomes one row in Log
 * plus one child row in a record table, joined by LogIndex. RecordType 1 marks periodic rows and 2
 * marks session rows, which is how the ReplaceThenInsert methods find and delete one kind before
 * re-adding it. The tStamp field is shared between calls of AddPeriodicData2: a timestamp record
 * sets it, and later atmospheric and gas records are stamped with it.
 */
namespace Elronex.Link.Elronex.Link.Storage {
    using System;
    using System.Collections.Generic;
    using System.Data;
    
    
    public partial class InstrumentDataSet : global::System.Data.DataSet {
        
        /// <summary>
        /// Schema handling used when the set is serialized; by default the XML schema travels with
        /// the data.
        /// </summary>
        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public InstrumentDataSet() {
            // BeginInit/EndInit wrap InitClass so the tables and relations it builds are treated
            // as one initialization.
            this.BeginInit();
            this.InitClass();
            // The handler is attached only after InitClass, so building the schema does not raise
            // SchemaChanged; later additions or removals of tables and relations do.
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            this.Tables.CollectionChanged += schemaChangedHandler1;
            this.Relations.CollectionChanged += schemaChangedHandler1;
            this.EndInit();
        }
        
        /// <summary>
        /// Deserialization constructor with two paths: binary data already holds the typed tables,
        /// while XML-based data carries its schema as a string that has to be rebuilt.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected InstrumentDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context, false) {
            // Binary path: the base constructor has restored the tables, so only the typed field
            // references are rebound (InitVars(false)) and the schema handlers attached.
            if ((this.IsBinarySerialized(info, context) == true)) {
                this.InitVars(false);
                global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            // The stored XML schema string is read on both non-binary paths below.
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            // With IncludeSchema, the schema is loaded into a temporary plain DataSet and each
            // known table is wrapped in its typed table class. A table name missing from the
            // schema is skipped, so that typed table stays absent.
            if ((this.DetermineSchemaSerializationMode(info, context) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
                if ((ds.Tables["Instrument"] != null)) {
                    base.Tables.Add(new InstrumentDataTable(ds.Tables["Instrument"]));
                }
                if ((ds.Tables["SensorSocket"] != null)) {
                    base.Tables.Add(new SensorSocketDataTable(ds.Tables["SensorSocket"]));
                }
                if ((ds.Tables["Sensor"] != null)) {
                    base.Tables.Add(new SensorDataTable(ds.Tables["Sensor"]));
                }
                if ((ds.Tables["Info"] != null)) {
                    base.Tables.Add(new InfoDataTable(ds.Tables["Info"]));
                }
                if ((ds.Tables["GasRecord"] != null)) {
                    base.Tables.Add(new GasRecordDataTable(ds.Tables["GasRecord"]));
                }
                if ((ds.Tables["AtmosphericRecord"] != null)) {
                    base.Tables.Add(new AtmosphericRecordDataTable(ds.Tables["AtmosphericRecord"]));
                }
                if ((ds.Tables["Model"] != null)) {
                    base.Tables.Add(new ModelDataTable(ds.Tables["Model"]));
                }
                if ((ds.Tables["TagRecord"] != null)) {
                    base.Tables.Add(new TagRecordDataTable(ds.Tables["TagRecord"]));
                }
                if ((ds.Tables["AlarmRecord"] != null)) {
                    base.Tables.Add(new AlarmRecordDataTable(ds.Tables["AlarmRecord"]));
                }
                if ((ds.Tables["GenericRecord"] != null)) {
                    base.Tables.Add(new GenericRecordDataTable(ds.Tables["GenericRecord"]));
                }
                if ((ds.Tables["OffRecordMMA"] != null)) {
                    base.Tables.Add(new OffRecordMMADataTable(ds.Tables["OffRecordMMA"]));
                }
                if ((ds.Tables["OffRecordMMC"] != null)) {
                    base.Tables.Add(new OffRecordMMCDataTable(ds.Tables["OffRecordMMC"]));
                }
                if ((ds.Tables["OffRecordNonMM"] != null)) {
                    base.Tables.Add(new OffRecordNonMMDataTable(ds.Tables["OffRecordNonMM"]));
                }
                if ((ds.Tables["OnRecord"] != null)) {
                    base.Tables.Add(new OnRecordDataTable(ds.Tables["OnRecord"]));
                }
                if ((ds.Tables["OffRecordMMB"] != null)) {
                    base.Tables.Add(new OffRecordMMBDataTable(ds.Tables["OffRecordMMB"]));
                }
                if ((ds.Tables["Log"] != null)) {
                    base.Tables.Add(new LogDataTable(ds.Tables["Log"]));
                }
                if ((ds.Tables["GeneralOptions"] != null)) {
                    base.Tables.Add(new GeneralOptionsDataTable(ds.Tables["GeneralOptions"]));
                }
                if ((ds.Tables["AlarmOptions"] != null)) {
                    base.Tables.Add(new AlarmOptionsDataTable(ds.Tables["AlarmOptions"]));
                }
                if ((ds.Tables["DatalogInfo"] != null)) {
                    base.Tables.Add(new DatalogInfoDataTable(ds.Tables["DatalogInfo"]));
                }
                // Dataset-level settings are copied from the temporary set before Merge, so the
                // merged rows follow the same locale, case sensitivity and constraint rules.
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                // MissingSchemaAction.Add lets any schema element not already present be added
                // during the merge; InitVars then rebinds the typed table and relation fields.
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                // Without IncludeSchema the schema string is read directly into this set, and the
                // typed fields are not rebound on this path.
                this.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
            }
            // Row data is loaded only once the schema exists, then the schema-change handlers are
            // attached as in the default constructor.
            this.GetSerializationData(info, context);
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            this.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }
        
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public SensorSocketDataTable SensorSocket {
            // Returns the cached typed table reference, which is set when the schema is built or
            // rebound.
            get {
                return this.tableSensorSocket;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public SensorDataTable Sensor {
            // Returns the cached typed Sensor table reference, set the same way as SensorSocket.
            get {
                return this.tableSensor;
            }
        }
        
        
        
        
        
        /// <summary>
        /// Writes one Instrument row and then fills each dependent table from the same instrument
        /// object. Each sub-step sits in its own try/catch, so a failure is logged and the
        /// remaining steps still run; rows already added before a failure stay in the set.
        /// </summary>
        public void AddInstrumentData(MELVATIA.StellarSeries.Instrument instrument) {
            // add instrument data
            //-------------------
            InstrumentRow newInstrument = this.Instrument.NewInstrumentRow();
          
            newInstrument.Company = instrument.Company;
            newInstrument.Department = instrument.Department;
            // DownloadDate is the local clock time at the moment of this call, not a value read
            // from the instrument.
            newInstrument.DownloadDate = DateTime.Now;
            newInstrument.Name = instrument.Name;
            newInstrument.MonthsLeft = instrument.MonthsLeft;
            
            // The row is added before the child steps so that its Index value can be handed to
            // them as the InstrumentIndex link.
            this.Instrument.AddInstrumentRow(newInstrument);
            try
            {
                // If reading the bump timestamp or attempt count throws, the catch stores
                // BadLastBumpTimestamp and zero attempts instead. An unsupported timestamp also
                // forces the attempt count to zero without reading it.
                newInstrument.LastBump = instrument.BumpDueParameters.LastBumpTimestamp;
                if (newInstrument.LastBump == global::Elronex.Link.Elronex.Stellar.Data.LastBumpTimestampParameter.UnsupportedLastBumpTimestamp)
                    newInstrument.ConsecutiveFailedCalBumpAttempts = 0;
                else
                    newInstrument.ConsecutiveFailedCalBumpAttempts = instrument.ConsecutiveFailedCalBumpAttempts.NumberOfAttempts;
            }
            catch (Exception)
            {
                newInstrument.LastBump = global::Elronex.Link.Elronex.Stellar.Data.LastBumpTimestampParameter.BadLastBumpTimestamp;
                newInstrument.ConsecutiveFailedCalBumpAttempts = 0;
            }
            try
            {
                // Model, info, sensor, general option, alarm option and datalog rows get the
                // instrument's Index. Session and periodic rows are linked only through Log rows
                // and carry no instrument index.
                AddModelData(instrument.Model, newInstrument.Index);
            }
            catch (Exception e)
            {
                // Each log line is the step label joined directly to the exception message, with
                // no separator between them.
                global::Elronex.Trace.Logger.WriteLine("Add Model Data"+e.Message);
            }
            try
            {
                AddInfoData(instrument.Info, newInstrument.Index);
            }
            catch (Exception e)
            {
                global::Elronex.Trace.Logger.WriteLine("Add Info Data" + e.Message);
            }
            try
            {
                AddSensorData(instrument.Sensors, newInstrument.Index);
            }
            catch (Exception e)
            {
                global::Elronex.Trace.Logger.WriteLine("Add Sensor Data" + e.Message);
            }
            try
            {
                // Session records are written before periodic ones, so their Log rows come first
                // in the Log table.
                AddSessionData(instrument.SessionLog);
            }
            catch (Exception e)
            {
                global::Elronex.Trace.Logger.WriteLine("Add Session Data" + e.Message);
            }
            try
            {
                AddPeriodicData(instrument);
            }
            catch (Exception e)
            {
                global::Elronex.Trace.Logger.WriteLine("Add PeriodicData" + e.Message);
            }     
            try
            {
                AddGeneralData(instrument.GeneralOptions,newInstrument.Index);
            }
            catch (Exception e)
            {
                global::Elronex.Trace.Logger.WriteLine("Add GeneralData" + e.Message);
            }
            try
            {
                AddAlarmOptions(instrument.AlarmOptions, newInstrument.Index);
            }
            catch (Exception e)
            {
                global::Elronex.Trace.Logger.WriteLine("Add AlarmOptions" + e.Message);
            }
            
            try
            {
                AddDatalogInfo(instrument.DatalogOptions, newInstrument.Index);
            }
            catch (Exception e)
            {
                global::Elronex.Trace.Logger.WriteLine("Add DataLog Info" + e.Message);
            }
        }
        /// <summary>
        /// Replaces only the periodic part of the log: it deletes every Log row with RecordType 1,
        /// together with its child rows, and then appends freshly parsed periodic data. It returns
        /// false and changes nothing when the Instrument table is empty or its first row is not an
        /// InstrumentRow.
        /// </summary>
        public bool ReplaceThenInsertPeriodicData(MELVATIA.StellarSeries.Instrument instrument)
        {
            DataRow[] dRow = Instrument.Select();
            if (dRow.Length == 0)
            {
                return false;
            }
            InstrumentRow curInstrument = dRow[0] as InstrumentRow;
            if (curInstrument == null)
            {
                return false;
            }
            // RecordType is compared as the string '1', matching the value 1 that AddPeriodicData2
            // passes to InsertLogRecord.
            DataRow[] result = Log.Select("RecordType='1'");
            LogRow[] rows = result as LogRow[];
            if (rows != null)
            {
                foreach (LogRow row in rows)
                {
                    // Child rows are deleted before their parent Log row, so no child is left
                    // pointing at a deleted log entry.
                    DeleteLogRowChildren(row);
                    row.Delete();
                }
            }
            // AddPeriodicData is called outside any try here, so a parsing failure reaches the
            // caller after the old rows are already deleted.
            AddPeriodicData(instrument);
            return true;
        }

        /// <summary>
        /// Same replacement as the periodic version, but for RecordType 2 session rows, and the new
        /// rows come from the given session log rather than from an instrument.
        /// </summary>
        public bool ReplaceThenInsertSessionData(global::Elronex.Stellar.Datalog.SessionLog data)
        {
            DataRow[] dRow = Instrument.Select();
            if (dRow.Length == 0)
            {
                return false;
            }
            InstrumentRow curInstrument = dRow[0] as InstrumentRow;
            if (curInstrument == null)
            {
                return false;
            }
            DataRow[] result = Log.Select("RecordType='2'");
            LogRow[] rows = result as LogRow[];
            if (rows != null)
            {
                foreach (LogRow row in rows)
                {
                    DeleteLogRowChildren(row);
                    row.Delete();
                }
            }
            // A null session log adds nothing, leaving the old session rows deleted; a log whose
            // ParsedLog is null throws InvalidLogException.
            AddSessionData(data);
            return true;
        }

        /// <summary>
        /// Gathers the child rows of one Log row through each of the ten Log-to-record relations
        /// first, then deletes them all in a second pass.
        /// </summary>
        private void DeleteLogRowChildren(DataRow l)
        {

            List<DataRow[]> dRowSet = new List<DataRow[]>();
            DataRow[] result = 
                l.GetChildRows(this.relationFK_Log_AlarmRecord);
            dRowSet.Add(result);
            result =
                    l.GetChildRows(this.relationFK_Log_AtmosphericRecord);
            dRowSet.Add(result);
            result =
                   l.GetChildRows(this.relationFK_Log_GasRecord);
            dRowSet.Add(result);

            result =
                   l.GetChildRows(this.relationFK_Log_GenericRecord);
            dRowSet.Add(result);

            result =
                   l.GetChildRows(this.relationFK_Log_OffRecordMMA);
            dRowSet.Add(result);

            result =
                   l.GetChildRows(this.relationFK_Log_OffRecordMMB);
            dRowSet.Add(result);

            result =
                   l.GetChildRows(this.relationFK_Log_OffRecordMMC);
            dRowSet.Add(result);

            result =
                   l.GetChildRows(this.relationFK_Log_OffRecordNonMM);
            dRowSet.Add(result);
            result =
                   l.GetChildRows(this.relationFK_Log_OnRecord);
            dRowSet.Add(result);
            result =
                   l.GetChildRows(this.relationFK_Log_TagRecord);
            dRowSet.Add(result);

            // Deleting a row that was added and never accepted removes it from its table outright;
            // rows that came from loaded data are only marked Deleted.
            foreach (DataRow[] r in dRowSet)
            {
                if (r.Length > 0)
                {
                    foreach (DataRow r2 in r)
                    {
                        r2.Delete();
                    }
                }
            }
        }
        /// <summary>
        /// Stores the datalog options as a hex string of their byte form, linked to the instrument;
        /// a null options object adds no row.
        /// </summary>
        private void AddDatalogInfo(global::Elronex.Stellar.Data.DatalogOptions datalogInfo, int instrumentIndex)
        {
            if (datalogInfo == null) return;
            InstrumentDataSet.DatalogInfoRow newDatalogInfo = this.DatalogInfo.NewDatalogInfoRow();
            newDatalogInfo.ByteData = global::Elronex.Utilities.HexEncoding.ToString(datalogInfo.ToByte());
            newDatalogInfo.InstrumentIndex = instrumentIndex;
            this.DatalogInfo.AddDatalogInfoRow(newDatalogInfo);
        }
        /// <summary>
        /// Same pattern as AddDatalogInfo: a null argument adds nothing, otherwise one hex-encoded
        /// row per call.
        /// </summary>
        private void AddAlarmOptions(global::Elronex.Stellar.Data.AlarmOptions alarmOptions, int instrumentIndex)
        {
            if (alarmOptions == null) return;
            InstrumentDataSet.AlarmOptionsRow newAlarmOpt = this.AlarmOptions.NewAlarmOptionsRow();
            newAlarmOpt.ByteData = global::Elronex.Utilities.HexEncoding.ToString(alarmOptions.ToByte());
            newAlarmOpt.InstrumentIndex = instrumentIndex;
            this.AlarmOptions.AddAlarmOptionsRow(newAlarmOpt);
        }

        /// <summary>
        /// Stores each general option twice: as the OptionState member name in its own column, and
        /// as a hex string of the whole options block in ByteData.
        /// </summary>
        private void AddGeneralData(global::Elronex.Link.Elronex.Stellar.Data.GeneralOptions generalOptions, int instrumentIndex)
        {
            if (generalOptions == null) return;

            InstrumentDataSet.GeneralOptionsRow newGenOptRow = this.GeneralOptions.NewGeneralOptionsRow();

            newGenOptRow.InstrumentIndex = instrumentIndex;
            // Enum.GetName returns null for a numeric value that has no OptionState member, so an
            // unexpected raw value shows up as a null column value rather than an error.
            newGenOptRow.AskAlternateLanguage = Enum.GetName(typeof(global::Elronex.Stellar.Primitives.OptionState),
                (global::Elronex.Stellar.Primitives.OptionState)generalOptions.AskAlternateLanguage);
            newGenOptRow.AutoCalEnable = Enum.GetName(typeof(global::Elronex.Stellar.Primitives.OptionState),
                (global::Elronex.Stellar.Primitives.OptionState)generalOptions.AutoCalEnable);
            newGenOptRow.CalibrateLockout = Enum.GetName(typeof(global::Elronex.Stellar.Primitives.OptionState),
                (global::Elronex.Stellar.Primitives.OptionState)generalOptions.CalibrateLockout);
            newGenOptRow.FreshAirSetup = Enum.GetName(typeof(global::Elronex.Stellar.Primitives.OptionState),
                (global::Elronex.Stellar.Primitives.OptionState)generalOptions.FreshAirSetup);
            // The LelUnits column is filled from the LelEnable option.
            newGenOptRow.LelUnits = Enum.GetName(typeof(global::Elronex.Stellar.Primitives.OptionState),
                (global::Elronex.Stellar.Primitives.OptionState)generalOptions.LelEnable);
            newGenOptRow.MilitaryTime = Enum.GetName(typeof(global::Elronex.Stellar.Primitives.OptionState),
                (global::Elronex.Stellar.Primitives.OptionState)generalOptions.MilitaryTime);
            newGenOptRow.OperatingBeep = Enum.GetName(typeof(global::Elronex.Stellar.Primitives.OptionState),
                (global::Elronex.Stellar.Primitives.OptionState)generalOptions.OperatingBeep);
            newGenOptRow.SafeLED = Enum.GetName(typeof(global::Elronex.Stellar.Primitives.OptionState),
                (global::Elronex.Stellar.Primitives.OptionState)generalOptions.SafeLed);
            newGenOptRow.SensorAutoConfig = Enum.GetName(typeof(global::Elronex.Stellar.Primitives.OptionState),
                (global::Elronex.Stellar.Primitives.OptionState)generalOptions.SensorAutoConfig);
            newGenOptRow.ShowLastCalDate = Enum.GetName(typeof(global::Elronex.Stellar.Primitives.OptionState),
                (global::Elronex.Stellar.Primitives.OptionState)generalOptions.ShowLastCalDate);
            newGenOptRow.SimpleCal = Enum.GetName(typeof(global::Elronex.Stellar.Primitives.OptionState),
                (global::Elronex.Stellar.Primitives.OptionState)generalOptions.SimpleCalibration);
          
            // add the byte data too
            newGenOptRow.ByteData = global::Elronex.Utilities.HexEncoding.ToString(generalOptions.ToByte()) ;

            this.GeneralOptions.AddGeneralOptionsRow(newGenOptRow);

        }

        /// <summary>
        /// Parses the periodic log against the instrument's site map and writes each parsed entry
        /// through AddPeriodicData2, in log order. Order matters because timestamp entries set
        /// tStamp for the entries that follow them.
        /// </summary>
        private void AddPeriodicData(MELVATIA.StellarSeries.Instrument instrument)
        {

            if (instrument.PeriodicLog == null)
                return;
            global::Elronex.Stellar.Datalog.PeriodicLog curPeriodicLog = instrument.PeriodicLog;
            // Parsing reads instrument.Info.Sites, so a null Info throws here and no periodic rows
            // are added.
            global::Elronex.Stellar.Datalog.LogParsingOutput parsedRecords = curPeriodicLog.Parse(instrument.Info.Sites);

            if (parsedRecords.ParsedLog.Count != 0)
            {
                foreach (global::Elronex.Stellar.Data.IRecordable logRec in parsedRecords.ParsedLog)
                {
                    // An exception from one entry stops the loop; rows written for earlier entries
                    // remain.
                    AddPeriodicData2(logRec);
                }
            }
            global::Elronex.Trace.Logger.WriteLine("End of AddPeriodicData");
            // Blocks the calling thread for two seconds after every periodic import, including an
            // empty one.
            System.Threading.Thread.Sleep(2000);
        }
        /// <summary>
        /// Handles one parsed periodic entry, which must be a LogEntry or the cast throws.
        /// Timestamp entries only update tStamp. Atmospheric, gas and response-factor entries each
        /// add a Log row with RecordType 1 plus one child row.
        /// </summary>
        private void AddPeriodicData2(global::Elronex.Stellar.Data.IRecordable record)
        {
            global::Elronex.Stellar.Datalog.LogEntry curRecord =
                (global::Elronex.Stellar.Datalog.LogEntry)record;

            global::Elronex.Stellar.Datalog.GasRecord2 gr = curRecord.GasRecord;
            global::Elronex.Stellar.Datalog.LogRecord baseRec = gr.BaseRecord;
            List<byte> raw;
            
            if (baseRec.IsTimeStamp)
            {
                // Timestamp bytes are the five bytes at offsets 6 to 10 of the record; the new
                // Timestamp replaces tStamp for all following entries.
                raw = new List<byte>(gr.GetBytes());
                Byte[] tsBytes = new byte[5];
                raw.CopyTo(6, tsBytes, 0, 5);

                // Until the first timestamp entry is seen, tStamp keeps whatever value it held
                // before this import, and a null value makes InsertLogRecord throw on
                // tRec.GetType().
                this.tStamp = new global::Elronex.Stellar.Data.Timestamp(tsBytes);
            }
            else if (baseRec.IsAtmospheric)
            {
                // Atmospheric data is the three bytes at offsets 6 to 8, decoded by
                // AtmosphericRecord into temperature and pressure.
                raw = new List<byte>(gr.GetBytes());
                Byte[] atmos = new byte[3];
                raw.CopyTo(6, atmos, 0, 3);

                global::Elronex.Stellar.Data.AtmosphericRecord ar = new global::Elronex.Stellar.Data.AtmosphericRecord(atmos);

                InstrumentDataSet.AtmosphericRecordRow arRow = this.AtmosphericRecord.NewAtmosphericRecordRow();
                // The Log row takes the current tStamp, so an atmospheric reading shares its time
                // with the last timestamp entry before it.
                arRow.LogIndex = InsertLogRecord(this.tStamp, 1, "ATM");

                arRow.Temperature = ar.Temperature.Value;
                arRow.Pressure = ar.Pressure.Value;
                AtmosphericRecord.AddAtmosphericRecordRow(arRow);

            }
            else if (baseRec.IsGasRecord)
            {
                InstrumentDataSet.GasRecordRow gasRecord =
                    this.GasRecord.NewGasRecordRow();

                switch (gr.IncrementType)
                {
                    case 4:
                        tStamp.TimeStamp.Add(new TimeSpan(0, 0, tStamp.Interval * 15));
                        break;
                    case 5:
                        break;
                    case 6:
                        tStamp.TimeStamp.Add(new TimeSpan(0, 0, tStamp.Interval * 15));
                        break;
                    case 7:
                        break;
                }

                // Gas data is copied from offset 5: usually 12 bytes (offsets 5 to 16), but a
                // 23-byte record yields 14 bytes (offsets 5 to 18). Other record lengths still
                // copy 12 bytes, and a record shorter than 17 bytes makes CopyTo throw.
                raw = new List<byte>(gr.GetBytes());
                int gasRecLength = 12;
                if (raw.Count == 23)
                {
                    gasRecLength = 14;
                }
                Byte[] gasRecBytes = new Byte[gasRecLength];
                raw.CopyTo(5, gasRecBytes, 0, gasRecLength);
                
                gasRecord.LogIndex = InsertLogRecord(tStamp, 1, "GSR");
                // The raw gas bytes are stored as a hex string, not as decoded values.
                gasRecord.Data = global::Elronex.Utilities.HexEncoding.ToString(gasRecBytes);

                GasRecord.AddGasRecordRow(gasRecord);

            }
            else if (baseRec.IsResponseFactor)
            {
                // Response-factor entries keep the entire record bytes as hex, including the
                // header bytes the gas branch drops.
                InstrumentDataSet.GasRecordRow gasRecord =
                    this.GasRecord.NewGasRecordRow();
                gasRecord.LogIndex = InsertLogRecord(tStamp, 1,"RF");
                gasRecord.Data = global::Elronex.Utilities.HexEncoding.ToString(gr.GetBytes());
                GasRecord.AddGasRecordRow(gasRecord);
            }
        }

        /// <summary>
        /// Inserts a log record for periodic logs containing timestamp info
        /// or session logs.
        /// </summary>
        /// <param name="tRec">Object containing timestamp info.</param>
        /// <param name="rType">RecordType to insert into log row.</param>
        /// <returns>index of row inserted into log table</returns>
        private int InsertLogRecord(object tRec, int rType, string hint)
        {
            // Creates the Log row that a record row points to through LogIndex. A Timestamp
            // supplies both the time and the recording interval, an EventTimeRecord supplies only
            // the time, and any other type leaves both unset.
            InstrumentDataSet.LogRow newLog = this.Log.NewLogRow();
            newLog.RecordType = rType;
            newLog.Hint = hint;

            // Exact type comparison is used, so a subclass of either type falls through and gets
            // no time set.
            if ( tRec.GetType() == typeof(global::Elronex.Stellar.Data.Timestamp))
            {
                global::Elronex.Stellar.Data.Timestamp curTimestamp =
                (global::Elronex.Stellar.Data.Timestamp)tRec;

                newLog.TimeStamp = curTimestamp.TimeStamp;
                newLog.RecordInterval = curTimestamp.Interval;
            }
            else if (tRec.GetType() == typeof(global::Elronex.Stellar.Data.EventTimeRecord))
            {
                global::Elronex.Stellar.Data.EventTimeRecord eventTS =
                    (global::Elronex.Stellar.Data.EventTimeRecord)tRec;
                newLog.TimeStamp = eventTS.TimeStamp;
            }

            // The index is read from the new row before it is added, and the caller stores it in
            // the child's LogIndex column.
            int retIdx = newLog.Index;
            this.Log.AddLogRow(newLog);
            return retIdx;
        }

        /// <summary>
        /// Writes the session log: event-time records set the current time, and every other
        /// recognised record adds a Log row with RecordType 2 plus a row in its own table.
        /// </summary>
        private void AddSessionData(global::Elronex.Stellar.Datalog.SessionLog log)
        {
            if (log == null) return;
            
            List<global::Elronex.Stellar.Data.IRecordable> slog = log.ParsedLog;

            if (slog == null)
                throw 
                    new global::Elronex.Stellar.Datalog.InvalidLogException(
                        "Session log is not present");

            // Records that come before the first event-time record are stamped with this default
            // EventTimeRecord's time.
            global::Elronex.Stellar.Data.EventTimeRecord curEventTimeRec =
                new global::Elronex.Stellar.Data.EventTimeRecord();

            // Each record is matched by its exact runtime type; a type not in this chain, or a
            // subclass of one, is skipped without a row.
            foreach (global::Elronex.Stellar.Data.IRecordable rec in slog)
            {
                // get the event time record
                if (rec.GetType() == typeof(global::Elronex.Stellar.Data.EventTimeRecord))
                {
                    curEventTimeRec =
                        (global::Elronex.Stellar.Data.EventTimeRecord)rec;

                }
                else if (rec.GetType() == typeof(global::Elronex.Stellar.Data.OffRecordMeasureModeA))
                {
                    InstrumentDataSet.OffRecordMMARow newLog = this.OffRecordMMA.NewOffRecordMMARow();
                    newLog.LogIndex = InsertLogRecord(curEventTimeRec, 2,"MMA");

                    global::Elronex.Stellar.Data.OffRecordMeasureModeA curRecord =
                        (global::Elronex.Stellar.Data.OffRecordMeasureModeA)rec;

                    newLog.BatteryHours = curRecord.BatteryHours;
                    newLog.BatteryType = curRecord.BatteryType;
                    newLog.BatteryVolts = curRecord.BatteryVolts;
                    newLog.ErrorCode = curRecord.ErrorCode;
                    newLog.Mode = curRecord.Mode;
                    this.OffRecordMMA.AddOffRecordMMARow(newLog);

                }
                else if (rec.GetType() == typeof(global::Elronex.Stellar.Data.OffRecordMeasureModeB))
                {
                    // Mode-B off records have no table of their own here; their raw record goes
                    // into GasRecord, marked by the MMB hint on the Log row.
                    global::Elronex.Stellar.Data.OffRecordMeasureModeB curRecord = 
                        (global::Elronex.Stellar.Data.OffRecordMeasureModeB)rec;

                    InstrumentDataSet.GasRecordRow gRec 
                        = this.GasRecord.NewGasRecordRow();
                    gRec.LogIndex = InsertLogRecord(curEventTimeRec, 2,"MMB");
                    gRec.Data = curRecord.RawRecord;

                    this.GasRecord.AddGasRecordRow(gRec);
                }
                else if (rec.GetType() == typeof(global::Elronex.Stellar.Data.OffRecordMeasureModeC))
                {
                    InstrumentDataSet.OffRecordMMCRow newLog = this.OffRecordMMC.NewOffRecordMMCRow();
                    newLog.LogIndex = InsertLogRecord(curEventTimeRec, 2,"MMC");

                    global::Elronex.Stellar.Data.OffRecordMeasureModeC curRecord =
                        (global::Elronex.Stellar.Data.OffRecordMeasureModeC)rec;

                    newLog.TemperatureMax = curRecord.MaxTemperature.Value;
                    newLog.TemperatureMin = curRecord.MinTemperature.Value;
                    newLog.PressureMax = curRecord.MaxPressure.Value;
                    newLog.PressureMin = curRecord.MinPressure.Value;
                    this.OffRecordMMC.AddOffRecordMMCRow(newLog);

                }
                else if (rec.GetType() == typeof(global::Elronex.Stellar.Data.OffRecordNonMeasureMode))
                {
                    InstrumentDataSet.OffRecordNonMMRow newLog = this.OffRecordNonMM.NewOffRecordNonMMRow();
                    newLog.LogIndex = InsertLogRecord(curEventTimeRec, 2,"NMM");

                    global::Elronex.Stellar.Data.OffRecordNonMeasureMode curRecord =
                        (global::Elronex.Stellar.Data.OffRecordNonMeasureMode)rec;

                    newLog.BatteryHours = curRecord.BatteryHours;
                    newLog.BatteryType = curRecord.BatteryType;
                    newLog.BatteryVolts = curRecord.BatteryVolts;
                    newLog.ErrorCode = curRecord.ErrorCode;
                    newLog.Mode = curRecord.Mode;
                    this.OffRecordNonMM.AddOffRecordNonMMRow(newLog);

                }
                else if (rec.GetType() == typeof(global::Elronex.Stellar.Data.OnRecord))
                {
                    InstrumentDataSet.OnRecordRow newLog = this.OnRecord.NewOnRecordRow();
                    newLog.LogIndex = InsertLogRecord(curEventTimeRec, 2,"ONR");

                    global::Elronex.Stellar.Data.OnRecord curRecord =
                        (global::Elronex.Stellar.Data.OnRecord)rec;
                    newLog.Mode = curRecord.Mode;
                    newLog.PumpStatus = curRecord.PumpStatus;
                    newLog.BatteryHours = curRecord.BatteryHours;
                    newLog.BatteryType = curRecord.BatteryType;
                    newLog.BatteryVolts = curRecord.BatteryVolts;
                    this.OnRecord.AddOnRecordRow(newLog);
                }
                else if (rec.GetType() == typeof(global::Elronex.Stellar.Data.TagRecord))
                {
                    // A tag record keeps both the tag number and the user-entered tag string.
                    InstrumentDataSet.TagRecordRow newLog = this.TagRecord.NewTagRecordRow();
                    newLog.LogIndex = InsertLogRecord(curEventTimeRec, 2,"TGR");

                    global::Elronex.Stellar.Data.TagRecord curRecord =
                        (global::Elronex.Stellar.Data.TagRecord)rec;

                    newLog.TagNumber = curRecord.Tag;
                    newLog.TagString = curRecord.UserTagString;
                    this.TagRecord.AddTagRecordRow(newLog);
                }
                else if (rec.GetType() == typeof(global::Elronex.Stellar.Data.GenericEventRecord))
                {
                    InstrumentDataSet.GenericRecordRow newLog = this.GenericRecord.NewGenericRecordRow();
                    newLog.LogIndex = InsertLogRecord(curEventTimeRec, 2,"GEN");

                    global::Elronex.Stellar.Data.GenericEventRecord curRecord =
                        (global::Elronex.Stellar.Data.GenericEventRecord)rec;

                    newLog.EventCode = curRecord.EventCode;
                    newLog.EventData = curRecord.EventData;
                    newLog.EventString = curRecord.EventString;
                    this.GenericRecord.AddGenericRecordRow(newLog);

                }
                else if (rec.GetType() == typeof(global::Elronex.Stellar.Data.AlarmRecord))
                {
                    InstrumentDataSet.AlarmRecordRow newLog = this.AlarmRecord.NewAlarmRecordRow();
                    newLog.LogIndex = InsertLogRecord(curEventTimeRec, 2, "ALM");

                    global::Elronex.Stellar.Data.AlarmRecord curRecord =
                        (global::Elronex.Stellar.Data.AlarmRecord)rec;

                    newLog.AlarmType = curRecord.AlarmType;
                    newLog.AlarmValue = curRecord.AlarmValue;
                    newLog.Site = curRecord.Site;
                    this.AlarmRecord.AddAlarmRecordRow(newLog);
                }

            }
        }

        /// <summary>
        /// Copies the serial, device name and site-map bytes into one Info row. There is no null
        /// check, so a null info throws and AddInstrumentData logs the failure.
        /// </summary>
        private void AddInfoData(global::Elronex.Stellar.Data.InstrumentInfo instrumentInfo,
            int index)
        {
            InstrumentDataSet.InfoRow info = this.Info.NewInfoRow();
            info.InstrumentIndex = index;
            info.FactorySerial = instrumentInfo.FactorySerial;
            info.DeviceName = instrumentInfo.Name;
            info.SiteMap = instrumentInfo.Sites.ToByte();
            this.Info.AddInfoRow(info);
       
        }
        /// <summary>
        /// Writes one Model row; Serial is always set to 0 and Type takes the model's name.
        /// </summary>
        private void AddModelData(global::Elronex.Stellar.Data.Model model, int index)
        {
            InstrumentDataSet.ModelRow modelInfo = this.Model.NewModelRow();
            modelInfo.Revision = model.Revision;
            modelInfo.Serial = 0;
            modelInfo.Type = model.Name;
            modelInfo.InstrumentIndex = index;
            this.Model.AddModelRow(modelInfo);
         
        }
        
        /// <summary>
        /// Adds one Sensor row per sensor in the collection, each linked to the instrument index.
        /// </summary>
        private void AddSensorData(global::Elronex.Stellar.SensorCollection sens, int index)
        {
            foreach (global::Elronex.Stellar.GasSensor sensor in sens.ToList())
            {
                InstrumentDataSet.SensorRow newSensor = this.Sensor.NewSensorRow();
                newSensor.InstrumentIndex = index;
                newSensor.UnitLabel = sensor.SensorInfo.UnitLabel;
                newSensor.Site = sensor.SensorInfo.Site;
                newSensor.SensorLimit = sensor.SensorInfo.SensorLimit;
                newSensor.CellName = sensor.SensorInfo.CellTypeName;

                // A calibration or zero time that is not valid is stored as 1 January of year 1
                // (DateTime.MinValue), so readers must treat that date as meaning no time is
                // recorded.
                if (sensor.CalibrationInfo.LastCalibration.IsValidTime )
                    newSensor.LastCalibration = sensor.CalibrationInfo.LastCalibration.Time;
                else
                    newSensor.LastCalibration = new DateTime(1, 1, 1);

                if (sensor.CalibrationInfo.LastZero.IsValidTime)
                    newSensor.LastZero = sensor.CalibrationInfo.LastZero.Time;
                else
                    newSensor.LastZero = new DateTime(1, 1, 1);

                //  use hx method to represent

                newSensor.AlarmByteData = global::Elronex.Utilities.HexEncoding.ToString(sensor.Alarms.ToByte());
                // The sensor info is kept both in readable columns and in its serialized byte
                // form, hex-encoded, so it can be rebuilt later.
                Byte[] sibytes =
                    global::Elronex.Stellar.Converters.SensorInfoConverter.Serialize(sensor.SensorInfo);

                newSensor.SensorInfoByteData =
                    global::Elronex.Utilities.HexEncoding.ToString(sibytes);
                this.Sensor.AddSensorRow(newSensor);

            }
        }

    }
}
#pragma warning restore 1591
