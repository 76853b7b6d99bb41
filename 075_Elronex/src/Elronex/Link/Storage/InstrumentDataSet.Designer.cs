namespace Elronex.Link.Elronex.Link.Storage {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("InstrumentDataSet")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class InstrumentDataSet : global::System.Data.DataSet {
        
        private global::Elronex.Stellar.Data.Timestamp tStamp;

        private InstrumentDataTable tableInstrument;

        private SensorSocketDataTable tableSensorSocket;

        private SensorDataTable tableSensor;

        private InfoDataTable tableInfo;

        private GasRecordDataTable tableGasRecord;

        private AtmosphericRecordDataTable tableAtmosphericRecord;

        private ModelDataTable tableModel;

        private TagRecordDataTable tableTagRecord;

        private AlarmRecordDataTable tableAlarmRecord;

        private GenericRecordDataTable tableGenericRecord;

        private OffRecordMMADataTable tableOffRecordMMA;

        private OffRecordMMCDataTable tableOffRecordMMC;

        private OffRecordNonMMDataTable tableOffRecordNonMM;

        private OnRecordDataTable tableOnRecord;

        private OffRecordMMBDataTable tableOffRecordMMB;

        private LogDataTable tableLog;

        private GeneralOptionsDataTable tableGeneralOptions;

        private AlarmOptionsDataTable tableAlarmOptions;

        private DatalogInfoDataTable tableDatalogInfo;

        private global::System.Data.DataRelation relationFK_Instrument_Socket;

        private global::System.Data.DataRelation relationFK_Instrument_Sensor;

        private global::System.Data.DataRelation relationFK_Instrument_Info;

        private global::System.Data.DataRelation relationFK_Log_GasRecord;

        private global::System.Data.DataRelation relationFK_Log_AtmosphericRecord;

        private global::System.Data.DataRelation relationFK_Instrument_Model;

        private global::System.Data.DataRelation relationFK_Log_TagRecord;

        private global::System.Data.DataRelation relationFK_Log_AlarmRecord;

        private global::System.Data.DataRelation relationFK_Log_GenericRecord;

        private global::System.Data.DataRelation relationFK_Log_OffRecordMMA;

        private global::System.Data.DataRelation relationFK_Log_OffRecordMMC;

        private global::System.Data.DataRelation relationFK_Log_OffRecordNonMM;

        private global::System.Data.DataRelation relationFK_Log_OnRecord;

        private global::System.Data.DataRelation relationFK_Log_OffRecordMMB;

        private global::System.Data.DataRelation relationInstrument_GeneralOptions;

        private global::System.Data.DataRelation relationInstrument_AlarmOptions;

        private global::System.Data.DataRelation relationInstrument_DatalogInfo;
        
        public InstrumentDataTable Instrument {
            get {
                return this.tableInstrument;
            }
        }

        public InfoDataTable Info {
            get {
                return this.tableInfo;
            }
        }
        
        public GasRecordDataTable GasRecord {
            get {
                return this.tableGasRecord;
            }
        }
        
        public AtmosphericRecordDataTable AtmosphericRecord {
            get {
                return this.tableAtmosphericRecord;
            }
        }

        public ModelDataTable Model {
            get {
                return this.tableModel;
            }
        }

        public LogDataTable Log {
            get {
                return this.tableLog;
            }
        }

        public GeneralOptionsDataTable GeneralOptions {
            get {
                return this.tableGeneralOptions;
            }
        }

        public AlarmOptionsDataTable AlarmOptions {
            get {
                return this.tableAlarmOptions;
            }
        }
        #region Custom code

        private void GetReportEntity(LogRow currentLogRow, global::Elronex.Link.Reports.ReportObjects.RpSessionData ses) {
            global::System.Data.DataRow[] drs;
            if (currentLogRow.Hint == "ONR") {
                drs = currentLogRow.GetChildRows(this.relationFK_Log_OnRecord);
                CreateOnRecord(ses, drs);
            } else if (currentLogRow.Hint == "MMA") {
                drs = currentLogRow.GetChildRows(this.relationFK_Log_OffRecordMMA);
                CreateOffRecordMMA(ses, drs);
            } else if (currentLogRow.Hint == "MMB") {
                drs = currentLogRow.GetChildRows(this.relationFK_Log_GasRecord);
                CreateOffRecordMMB(ses, drs);
            } else if (currentLogRow.Hint == "MMC") {
                drs = currentLogRow.GetChildRows(this.relationFK_Log_OffRecordMMC);
                CreateOffRecordMMC(ses, drs);
            } else if (currentLogRow.Hint == "NMM") {
                drs = currentLogRow.GetChildRows(this.relationFK_Log_OffRecordNonMM);
                CreateOffRecordNMM(ses, drs);
            } else if (currentLogRow.Hint == "GEN") {
                drs = currentLogRow.GetChildRows(this.relationFK_Log_GenericRecord);
                CreateGenericEventRecord(currentLogRow, ses, drs);
            } else if (currentLogRow.Hint == "TGR") {
                drs = currentLogRow.GetChildRows(this.relationFK_Log_TagRecord);
                CreateTagRecord(currentLogRow, ses, drs);
            } else if (currentLogRow.Hint == "ALM") {
                drs = currentLogRow.GetChildRows(this.relationFK_Log_AlarmRecord);
                CreateAlarmRecord(currentLogRow, ses, drs);
            }
        }

        private static void CreateOnRecord(global::Elronex.Link.Reports.ReportObjects.RpSessionData ses, global::System.Data.DataRow[] dr) {
            OnRecordRow orr = (OnRecordRow) dr[0];
            ses.OnMode = global::Elronex.Link.Storage.LinkDecoding.GetMode(orr.Mode);
            ses.OnBatteryType = global::Elronex.Link.Storage.LinkDecoding.GetBatteryType(orr.BatteryType);
            ses.OnBatteryVoltage = orr.BatteryVolts.ToString("##.##");
            ses.OnHours = orr.BatteryHours.ToString("##.##");
            ses.OnInfo = global::Elronex.Link.Storage.LinkDecoding.GetPumpStatus(orr.PumpStatus);
            ses.HasStartupInfo = true;
        }

        private static void CreateOffRecordMMA(global::Elronex.Link.Reports.ReportObjects.RpSessionData ses, global::System.Data.DataRow[] dr) {
            OffRecordMMARow orr = (OffRecordMMARow) dr[0];
            ses.OffMode = global::Elronex.Link.Storage.LinkDecoding.GetMode(orr.Mode);
            ses.OffBatteryType = global::Elronex.Link.Storage.LinkDecoding.GetBatteryType(orr.BatteryType);
            ses.OffBatteryVoltage = orr.BatteryVolts.ToString("##.##");
            ses.OffHours = orr.BatteryHours.ToString("##.##");
            ses.OffInfo = global::Elronex.Link.Storage.LinkDecoding.GetErrorCode(orr.ErrorCode);
            ses.HasShutdownInfo = true;
        }

        private static void CreateOffRecordMMB(global::Elronex.Link.Reports.ReportObjects.RpSessionData ses, System.Data.DataRow[] dr) {
            GasRecordRow gr = (GasRecordRow) dr[0];
            global::Elronex.Link.Reports.ReportObjects.RpSessionGasReading sg = new global::Elronex.Link.Reports.ReportObjects.RpSessionGasReading(new global::Elronex.Stellar.Data.GasRecord(global::Elronex.Utilities.HexEncoding.GetBytes(gr.Data)));
            ses.rpGasReadings.Add(sg);
        }

        private static void CreateOffRecordMMC(global::Elronex.Link.Reports.ReportObjects.RpSessionData ses, global::System.Data.DataRow[] dr) {
            OffRecordMMCRow orr = (OffRecordMMCRow)dr[0];
            global::Elronex.Link.Reports.ReportObjects.RpSessionEvent se = new global::Elronex.Link.Reports.ReportObjects.RpSessionEvent();
            se.EventCode = global::Elronex.Internationalization.ResourceStrings.GetString("resMinTemperature");
            se.EventType = global::Elronex.Internationalization.ResourceStrings.GetString("resOff");
            se.Value = orr.TemperatureMin.ToString();
            ses.rpEvents.Add(se);

            se = new global::Elronex.Link.Reports.ReportObjects.RpSessionEvent();
            se.EventCode = global::Elronex.Internationalization.ResourceStrings.GetString("resMaxTemperature");
            se.EventType = global::Elronex.Internationalization.ResourceStrings.GetString("resOff");
            se.Value = orr.TemperatureMax.ToString();
            ses.rpEvents.Add(se);

            se = new global::Elronex.Link.Reports.ReportObjects.RpSessionEvent();
            se.EventCode = global::Elronex.Internationalization.ResourceStrings.GetString("resMinPressure");
            se.EventType = global::Elronex.Internationalization.ResourceStrings.GetString("resOff");
            se.Value = orr.PressureMin.ToString();
            ses.rpEvents.Add(se);

            se = new global::Elronex.Link.Reports.ReportObjects.RpSessionEvent();
            se.EventCode = global::Elronex.Internationalization.ResourceStrings.GetString("resMaxPressure");
            se.EventType = global::Elronex.Internationalization.ResourceStrings.GetString("resOff");
            se.Value = orr.PressureMax.ToString();
            ses.rpEvents.Add(se);
        }

        private static void CreateOffRecordNMM(global::Elronex.Link.Reports.ReportObjects.RpSessionData ses, global::System.Data.DataRow[] dr) {
            OffRecordNonMMRow orr = (OffRecordNonMMRow)dr[0];
            ses.OffMode = global::Elronex.Link.Storage.LinkDecoding.GetMode(orr.Mode);
            ses.OffBatteryType = global::Elronex.Link.Storage.LinkDecoding.GetBatteryType(orr.BatteryType);
            ses.OffBatteryVoltage = orr.BatteryVolts.ToString("##.##");
            ses.OffHours = orr.BatteryHours.ToString("##.##");
            ses.OffInfo = global::Elronex.Link.Storage.LinkDecoding.GetErrorCode(orr.ErrorCode);
            ses.HasShutdownInfo = true;
        }

        private void CreateGenericEventRecord(LogRow currentLogRow, global::Elronex.Link.Reports.ReportObjects.RpSessionData ses, global::System.Data.DataRow[] dr) {
            global::Elronex.Link.Reports.ReportObjects.RpSessionEvent se = new global::Elronex.Link.Reports.ReportObjects.RpSessionEvent();
            se.EventTimeStamp = currentLogRow.TimeStamp;
            GenericRecordRow gr = (GenericRecordRow)dr[0];
            global::Elronex.Stellar.Data.GenericEventRecord ger = new global::Elronex.Stellar.Data.GenericEventRecord(global::Elronex.Utilities.HexEncoding.GetBytes(gr.EventString));
            se.EventCode = ger.CodeString;
            se.Location = GetLabelFromSite((int)ger.Location);
            se.EventType = ger.DataString;
            se.Value = "";
            ses.rpEvents.Add(se);
        }

        private static void CreateTagRecord(LogRow currentLogRow, global::Elronex.Link.Reports.ReportObjects.RpSessionData ses, global::System.Data.DataRow[] dr) {
            global::Elronex.Link.Reports.ReportObjects.RpSessionEvent se = new global::Elronex.Link.Reports.ReportObjects.RpSessionEvent();
            se.EventTimeStamp = currentLogRow.TimeStamp;
            TagRecordRow tgr = (TagRecordRow)dr[0];
            se.EventCode = tgr.TagNumber.ToString();
            se.EventType = global::Elronex.Internationalization.ResourceStrings.GetString("resTag");
            se.Value = tgr.TagString;
            ses.rpEvents.Add(se);
        }

        private void CreateAlarmRecord(LogRow currentLogRow, global::Elronex.Link.Reports.ReportObjects.RpSessionData ses, global::System.Data.DataRow[] dr) {
            AlarmRecordRow alr = (AlarmRecordRow)dr[0];
            global::Elronex.Link.Reports.ReportObjects.RpSessionEvent se = new global::Elronex.Link.Reports.ReportObjects.RpSessionEvent();
            se.EventType = global::Elronex.Link.Storage.LinkDecoding.GetAlarmType(alr.AlarmType);
            se.EventTimeStamp = currentLogRow.TimeStamp;
            se.EventCode = global::Elronex.Internationalization.ResourceStrings.GetString("resAlarm");
            se.Value = alr.AlarmValue.ToString("f2");
            se.Location = GetLabelFromSite(alr.Site);
            ses.rpEvents.Add(se);
        }

        public global::System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpSessionData> GetSessions() {
            global::System.Collections.Generic.Queue<LogRow> queue = new global::System.Collections.Generic.Queue<LogRow>();
            
            global::System.Data.DataRow[] drs = this.tableLog.Select("RecordType='2'");
            for (int i = 0; i < drs.Length; i++) {
                global::System.Data.DataRow dr = drs[i];
                queue.Enqueue((LogRow) dr);
            }
            global::System.Collections.Generic.List<global::System.Collections.Generic.List<LogRow>> normalante = new System.Collections.Generic.List<System.Collections.Generic.List<LogRow>>();

            global::System.Collections.Generic.List<LogRow> logRows = new System.Collections.Generic.List<LogRow>();
            do {
                logRows.Add(queue.Dequeue());
                if (queue.Count == 0) {
                    continue;
                }
                if (queue.Peek().Hint == "ONR") {
                    normalante.Add(logRows);
                    logRows = new System.Collections.Generic.List<LogRow>();
                }
            } while (queue.Count > 0);
            normalante.Add(logRows);
            return Normalize(normalante);
        }

        public global::System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpSessionEvent> GetAllEventData () {
            global::System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpSessionData> sessions = this.GetSessions();
            global::System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpSessionEvent> events = new System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpSessionEvent>();

            foreach (global::Elronex.Link.Reports.ReportObjects.RpSessionData rpsd in sessions) {
                events.AddRange(rpsd.rpEvents);
            }
            return events;
        }

        public global::Elronex.Link.Reports.ReportObjects.RpAltairSessionData GetMonthsLeft () {
            return new global::Elronex.Link.Reports.ReportObjects.RpAltairSessionData(this.GetActivationDate());
        }

        private System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpSessionData> Normalize(global::System.Collections.Generic.IEnumerable<System.Collections.Generic.List<LogRow>> sessionPieces) {
            System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpSessionData> x = new System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpSessionData>();
            int index = 0;
            foreach (global::System.Collections.Generic.List<LogRow> item in sessionPieces) {
                global::Elronex.Link.Reports.ReportObjects.RpSessionData rpsd = CreateSession(item);
                foreach (LogRow lr in item) {
                    GetReportEntity(lr, rpsd);
                }
                rpsd.Tag = index++;
                x.Add(rpsd);
            }
            return x;
        }

        private static global::Elronex.Link.Reports.ReportObjects.RpSessionData CreateSession(global::System.Collections.Generic.IList<LogRow> log) {
            global::Elronex.Link.Reports.ReportObjects.RpSessionData x = new global::Elronex.Link.Reports.ReportObjects.RpSessionData();
            x.OnStamp = log[0].TimeStamp;
            x.OffStamp = log[log.Count - 1].TimeStamp;
            return x;
        }

        private string GetLabelFromSite(int p) {
            global::Elronex.Stellar.SensorCollection sensors = this.GetSensors();
            global::Elronex.Stellar.GasSensor gs = sensors.GetSensor(p);
            if (gs == null) {
                return "";
            }
            return gs.SensorInfo.CellTypeName;
        }

        private float GetScaleFactorFromSite(int site) {
            global::Elronex.Stellar.SensorCollection sensors = this.GetSensors();
            global::Elronex.Stellar.GasSensor gs = sensors.GetSensor(site);
            if (gs == null) {
                return 1.0F;
            }
            return (float) gs.SensorInfo.ResolutionFactor;
        }

        public global::Elronex.Link.Reports.ReportObjects.RpSessionData FindSessionSlot(System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpSessionData> sessions, System.DateTime slice) {
            if (slice < sessions[0].OnStamp) return null;
            for (int i = 1; i < sessions.Count; i++) {
                if ((slice >= sessions[i-1].OnStamp) && (slice < sessions[i].OnStamp)) return sessions[i-1];
                if (i == sessions.Count - 1) return sessions[i];
            }
            return sessions[sessions.Count - 1];
        }

        public global::System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpChartMatrixData> GetReportMatrixData () {
            global::Elronex.Stellar.Datalog.PeriodicRecordTable prt = new global::Elronex.Stellar.Datalog.PeriodicRecordTable();
            prt.InitFromSensors(this.GetSensors());
            ProcessPeriodicRecords(prt);
            prt.ProcessRecords();
            global::Elronex.Stellar.Data.DatalogOptions options = this.GetDatalogInfo();

            return global::Elronex.Link.Reports.ReportObjects.PeriodicConverter.GetMatrix(prt, options);
        }

        public global::Elronex.Stellar.Datalog.PeriodicRecordTable GetPeriodicRecordTable() {
            global::Elronex.Stellar.Datalog.PeriodicRecordTable prt = new global::Elronex.Stellar.Datalog.PeriodicRecordTable();
            prt.InitFromSensors(this.GetSensors());
            ProcessPeriodicRecords(prt);
            prt.ProcessRecords();
            return prt;
        }

        private void ProcessPeriodicRecords(global::Elronex.Stellar.Datalog.PeriodicRecordTable prt) {
            global::System.Data.DataRow[] periodics = this.tableLog.Select("RecordType='1'");
            int count = 0;
            
            foreach(global::System.Data.DataRow dr in periodics) {
                LogRow lr = (LogRow)dr;
                switch (lr.Hint) {
                    case "ATM":
                        global::Elronex.Stellar.Data.AtmosphericRecord ar = this.GetAtmosphericRecord(lr);
                        ar.TimeStamp = lr.TimeStamp;
                        prt.Add(lr.Index, ar);
                        count = 0;
                        break;
                    case "GSR":
                        global::System.Data.DataRow[] gasRecords = lr.GetChildRows(this.relationFK_Log_GasRecord);
                        GasRecordRow gr = (GasRecordRow)gasRecords[0];
                        global::Elronex.Stellar.Data.GasRecord gasrec = new global::Elronex.Stellar.Data.GasRecord(global::Elronex.Utilities.HexEncoding.GetBytes(gr.Data));
                        if ((gasrec.IncrementType != 4) && (gasrec.IncrementType != 6)) {
                            ++count;
                        }
                        gasrec.TimeStamp = lr.TimeStamp.AddSeconds(15 * count * lr.RecordInterval);
                        prt.Add(lr.Index, gasrec);
                        break;
                    case "ALM":
                        break;
                    case "RF":
                        global::System.Data.DataRow[] gasRecords2 = lr.GetChildRows(this.relationFK_Log_GasRecord);
                        GasRecordRow gr2 = (GasRecordRow)gasRecords2[0];
                        global::Elronex.Link.Elronex.Stellar.Data.ResponseFactorRecord RFR = new global::Elronex.Link.Elronex.Stellar.Data.ResponseFactorRecord(global::Elronex.Utilities.HexEncoding.GetBytes(gr2.Data));
                        RFR.TimeStamp = lr.TimeStamp;
                        prt.Add(lr.Index, RFR);
                        break;
                    default:
                        break;
                }
            }
        }

        private global::Elronex.Stellar.Data.AtmosphericRecord GetAtmosphericRecord(global::System.Data.DataRow lr) {
            global::System.Data.DataRow[] parents = lr.GetChildRows(this.relationFK_Log_AtmosphericRecord);
            AtmosphericRecordRow arr = (AtmosphericRecordRow)parents[0];
            global::Elronex.Utilities.Temperature t = new global::Elronex.Utilities.Temperature ();
            t.Value = arr.Temperature;
            t.Units = global::Elronex.Utilities.Temperature.TUnit.Celsius;
            return new global::Elronex.Stellar.Data.AtmosphericRecord(null, t);
        }
        public global::System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpHeader> GetReportHeader () {
           global::System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpHeader> lrh = new System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpHeader>();
            global::System.Data.DataRow[] mds = this.tableModel.Select();
            if (mds.Length == 0)
                return lrh;
            
            ModelRow m = (ModelRow)mds[0];
            global::System.Data.DataRow[] dr = this.tableInfo.Select();
            InfoRow i = (InfoRow)dr[0];
            global::Elronex.Link.Reports.ReportObjects.RpHeader rph = new global::Elronex.Link.Reports.ReportObjects.RpHeader(i.DeviceName, 
                i.FactorySerial, m.Type, (byte)m.Serial, m.Revision.ToString());

            global::System.Data.DataRow[] ins = this.tableInstrument.Select();
            InstrumentRow ir = (InstrumentRow)ins[0];
            rph.Name = ir.Name;
            rph.Department = ir.Department;
            rph.Company = ir.Company;
            
            rph.LastBump = ir.LastBump;
            rph.ConsecutiveFailedCalBumpAttempts = ir.ConsecutiveFailedCalBumpAttempts;

            lrh.Add(rph);
            return lrh;
        }

        public global::System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpSensorData> GetReportSensorData () {
            global::System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpSensorData> lrsd = new System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpSensorData>();
            
            global::System.Data.DataRow[] srs = this.tableSensor.Select();
            foreach(global::System.Data.DataRow dr in srs) {
                if (dr == null) {
                    continue;
                }
                
                SensorRow sr = (SensorRow)dr;
                byte[] sid = global::Elronex.Utilities.HexEncoding.GetBytes(sr.SensorInfoByteData);
                global::Elronex.Stellar.Data.SensorInfo si = global::Elronex.Stellar.Converters.SensorInfoConverter.ConvertSensorInfo(sid);
                
                global::Elronex.Link.Reports.ReportObjects.RpSensorData rpsd = new global::Elronex.Link.Reports.ReportObjects.RpSensorData(
                    sr.Site, sr.CellName, sr.UnitLabel, sr.SensorLimit * si.ResolutionFactor, sr.LastZero, sr.LastCalibration);
                lrsd.Add(rpsd);
            }
            return lrsd;
        }

        public global::System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpAlarmData> GetReportAlarmData() {
            global::System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpAlarmData> lrad = new System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpAlarmData>();
            global::System.Data.DataRow[] srs = this.tableSensor.Select();
            global::System.Globalization.CultureInfo cultureInfo = global::Elronex.Internationalization.ResourceStrings.GetCurrentResourceCulture();
            foreach (global::System.Data.DataRow dr in srs) {
                if (dr == null) {
                    continue;
                }
                SensorRow sr = (SensorRow)dr;
                global::Elronex.Stellar.Data.AlarmData ad = new global::Elronex.Stellar.Data.AlarmData(global::Elronex.Utilities.HexEncoding.GetBytes(sr.AlarmByteData));
                byte[] sid = global::Elronex.Utilities.HexEncoding.GetBytes(sr.SensorInfoByteData);
                global::Elronex.Stellar.Data.SensorInfo si = global::Elronex.Stellar.Converters.SensorInfoConverter.ConvertSensorInfo(sid);
                string gasFormat = global::Elronex.Stellar.GasConcentrationNumberFormat.GetNumberFormatForGasChannel(si.UnitLabel);
                lrad.Add(new global::Elronex.Link.Reports.ReportObjects.RpAlarmData(ad.Site, ad.Alarm1.AlarmType, 1, sr.CellName, 
                    ad.Alarm1.Scale * si.ResolutionFactor, ad.Alarm1.Enable, ad.Alarm1.Latch, cultureInfo, gasFormat));
                lrad.Add(new global::Elronex.Link.Reports.ReportObjects.RpAlarmData(ad.Site, ad.Alarm2.AlarmType, 2, sr.CellName, 
                    ad.Alarm2.Scale  * si.ResolutionFactor, ad.Alarm2.Enable, ad.Alarm2.Latch, cultureInfo, gasFormat));
                lrad.Add(new global::Elronex.Link.Reports.ReportObjects.RpAlarmData(ad.Site, ad.Alarm3.AlarmType, 3, sr.CellName,
                    ad.Alarm3.Scale  * si.ResolutionFactor, ad.Alarm3.Enable, ad.Alarm3.Latch, cultureInfo, gasFormat));
                lrad.Add(new global::Elronex.Link.Reports.ReportObjects.RpAlarmData(ad.Site, ad.Alarm4.AlarmType, 4, sr.CellName, 
                    ad.Alarm4.Scale  * si.ResolutionFactor, ad.Alarm4.Enable, ad.Alarm4.Latch, cultureInfo, gasFormat));
            }
            return lrad;
        }

        public int GetActivationDate() {
            global::System.Data.DataRow[] ad = this.tableInstrument.Select();
            InstrumentRow ir = (InstrumentRow)ad[0];
            return ir.MonthsLeft;
        }

        public global::System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpCalibration> GetCalibrationData () {
            global::System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpCalibration> cal = new System.Collections.Generic.List<global::Elronex.Link.Reports.ReportObjects.RpCalibration>();
            global::System.Data.DataRow[] srs = this.tableSensor.Select();
            foreach (global::System.Data.DataRow dr in srs) {
                if (dr == null) {
                    continue;
                }
                SensorRow sr = (SensorRow)dr;
                cal.Add(new global::Elronex.Link.Reports.ReportObjects.RpCalibration(sr.CellName, sr.LastCalibration, sr.LastZero));
            }
            return cal;
        }

        public global::MELVATIA.StellarSeries.Instrument GetInstrumentFromDataSet () {
            global::MELVATIA.StellarSeries.Instrument instrument = new global::MELVATIA.StellarSeries.Instrument();

            global::System.Data.DataRow[] ir = this.tableInstrument.Select();
            InstrumentRow inst = (InstrumentRow)ir[0];
            instrument.Company = inst.Company;
            instrument.Department = inst.Department;
            instrument.Name = inst.Name;
            instrument.MonthsLeft = inst.MonthsLeft;
            instrument.BumpDueParameters = new global::Elronex.Link.Elronex.Stellar.Data.LastBumpTimestampParameter(inst.LastBump);
            instrument.ConsecutiveFailedCalBumpAttempts = new global::Elronex.Link.Elronex.Stellar.Data.ConsecutiveFailedCalBumpAttemptsParameter(inst.ConsecutiveFailedCalBumpAttempts);
            instrument.Model = this.GetModel();
            instrument.Info = this.GetInstrumentInfo();
            instrument.GeneralOptions = this.GetGeneralOptions();
            instrument.Sensors = this.GetSensors();
            instrument.AlarmOptions = this.GetAlarmOptions();
            instrument.DatalogOptions = this.GetDatalogInfo();
            
            return instrument;
        }

        public global::Elronex.Stellar.Data.Model GetModel() {
            global::System.Data.DataRow[] mr = this.tableModel.Select();
            ModelRow md = (ModelRow)mr[0];
            return new global::Elronex.Stellar.Data.Model(md.Type, md.Revision, md.Serial);
        }

        public global::Elronex.Stellar.Data.DatalogOptions GetDatalogInfo() {
            global::System.Data.DataRow[] dr = this.tableDatalogInfo.Select();
            DatalogInfoRow dli = (DatalogInfoRow)dr[0];

            return global::Elronex.Stellar.Data.DatalogOptions.Deserialize(global::Elronex.Utilities.HexEncoding.GetBytes(dli.ByteData), 0);
        }

        public global::Elronex.Stellar.Data.InstrumentInfo GetInstrumentInfo () {
            global::System.Data.DataRow[] ir = this.tableInfo.Select();
            InfoRow ins = (InfoRow)ir[0];
            return new global::Elronex.Stellar.Data.InstrumentInfo(ins.DeviceName, new global::Elronex.Stellar.Data.SiteMap(ins.SiteMap), ins.FactorySerial);
        }

        public global::Elronex.Stellar.Data.AlarmOptions GetAlarmOptions() {
            global::System.Data.DataRow[] drs = this.tableAlarmOptions.Select();
            if (drs.Length == 0)
                return null;
            AlarmOptionsRow aor = (AlarmOptionsRow)drs[0];

            return new global::Elronex.Stellar.Data.AlarmOptions(global::Elronex.Utilities.HexEncoding.GetBytes(aor.ByteData));
        }

        public global::Elronex.Stellar.SensorCollection GetSensors() {
            global::Elronex.Stellar.SensorCollection sensors = new global::Elronex.Stellar.SensorCollection();
            global::System.Data.DataRow[] srs = this.tableSensor.Select();
            
            foreach(global::System.Data.DataRow dr in srs) {
                SensorRow sr = (SensorRow)dr;
                byte[] sid = global::Elronex.Utilities.HexEncoding.GetBytes(sr.SensorInfoByteData);
                global::Elronex.Stellar.Data.SensorInfo si = global::Elronex.Stellar.Converters.SensorInfoConverter.ConvertSensorInfo(sid);

                byte[] ad = global::Elronex.Utilities.HexEncoding.GetBytes(sr.AlarmByteData);
                global::Elronex.Stellar.Data.AlarmData d = new global::Elronex.Stellar.Data.AlarmData(ad);

                global::Elronex.Stellar.Data.CalibrationInfo cali = new global::Elronex.Stellar.Data.CalibrationInfo(
                    new global::Elronex.Stellar.Data.CalibrationTime(sr.LastCalibration, true), 
                    new global::Elronex.Stellar.Data.CalibrationTime(sr.LastZero, true));
                sensors.AddSensor(si, d, cali);
            }
            return sensors;
        }

        public global::Elronex.Link.Elronex.Stellar.Data.GeneralOptions GetGeneralOptions() {
            global::System.Data.DataRow[] drs = this.tableGeneralOptions.Select();
            if (drs.Length == 0)
                return null;
            GeneralOptionsRow gor = (GeneralOptionsRow)drs[0];

            return global::Elronex.Link.Elronex.Stellar.Data.GeneralOptions.Deserialize(global::Elronex.Utilities.HexEncoding.GetBytes(gor.ByteData), 5);
        }

        public global::Elronex.Stellar.Data.AlarmData GetAlarmData(int site) {
            throw new System.Exception ("The method or operation is not implemented.");
        }

        public bool HasSessionData() {
            return Log.Select("RecordType='2'").Length > 0;
        }

        public bool HasPeriodicData() {
            return Log.Select("RecordType='1'").Length > 0;
        }
        #endregion
    }

}

#pragma warning restore 1591
