// The generated part of the typed DataSet InstrumentDataSet (its .xsd is not in the code): the
// tables, columns and relations that InstrumentDataSet.cs and InstrumentDataSet.Designer.cs use.
namespace Elronex.Link.Elronex.Link.Storage {
    using System;
    using System.Data;

    public partial class InstrumentDataSet {
        /// <summary>
        /// Returns the table field that InitClass fills and InitVars rebinds by table name. If the
        /// TagRecord table has been removed from Tables, InitVars leaves this field null and the
        /// property then returns null.
        /// </summary>
        public TagRecordDataTable TagRecord {
            get {
                return this.tableTagRecord;
            }
        }

        /// <summary>
        /// AlarmRecord rows are children of Log rows through relationFK_Log_AlarmRecord, joined on
        /// LogIndex against Log.Index.
        /// </summary>
        public AlarmRecordDataTable AlarmRecord {
            get {
                return this.tableAlarmRecord;
            }
        }

        /// <summary>
        /// Gives the GenericRecord table. Each of its rows holds a byte code, a byte of data and a
        /// text, tied to one Log row by LogIndex.
        /// </summary>
        public GenericRecordDataTable GenericRecord {
            get {
                return this.tableGenericRecord;
            }
        }

        /// <summary>
        /// OffRecordMMA and OffRecordNonMM declare the same six column names and types. Code
        /// reading both can share logic, but it must still use each table's own column objects.
        /// </summary>
        public OffRecordMMADataTable OffRecordMMA {
            get {
                return this.tableOffRecordMMA;
            }
        }

        /// <summary>
        /// Returns the OffRecordMMC table. Its rows hold a minimum and a maximum for temperature
        /// and for pressure against one Log row.
        /// </summary>
        public OffRecordMMCDataTable OffRecordMMC {
            get {
                return this.tableOffRecordMMC;
            }
        }

        public OffRecordNonMMDataTable OffRecordNonMM {
            get {
                return this.tableOffRecordNonMM;
            }
        }

        /// <summary>
        /// OnRecord has the same battery columns as the two off-record tables, but holds PumpStatus
        /// where they hold ErrorCode.
        /// </summary>
        public OnRecordDataTable OnRecord {
            get {
                return this.tableOnRecord;
            }
        }

        /// <summary>
        /// DatalogInfo keeps one text ByteData per row, keyed by InstrumentIndex.
        /// Instrument_DatalogInfo is the only relation that reaches it.
        /// </summary>
        public DatalogInfoDataTable DatalogInfo {
            get {
                return this.tableDatalogInfo;
            }
        }

        /// <summary>
        /// Returning false tells design-time serialization not to persist the Tables collection.
        /// The tables are defined in InitClass instead.
        /// </summary>
        protected override bool ShouldSerializeTables() {
            return false;
        }

        /// <summary>
        /// Likewise keeps the Relations collection out of design-time serialization. The relations
        /// are built in InitClass and looked up again by name in InitVars.
        /// </summary>
        protected override bool ShouldSerializeRelations() {
            return false;
        }

        /// <summary>
        /// Short form that refreshes both the set's table and relation fields and each table's
        /// cached column fields. SchemaChanged uses this after a removal.
        /// </summary>
        internal void InitVars() {
            this.InitVars(true);
        }

        /// <summary>
        /// Rebinds every cached table and relation field from the live collections by name. With
        /// initTable false, only these set-level fields are refreshed, and each table keeps its
        /// cached column fields as they were.
        /// </summary>
        internal void InitVars(bool initTable) {
            // Tables[name] yields null when no table has that name, and casting null succeeds, so
            // the field simply becomes null. A table of that name but of another class would make
            // this cast throw InvalidCastException instead.
            this.tableInstrument = ((InstrumentDataTable)(base.Tables["Instrument"]));
            // The null check keeps InitVars from calling into a table that is no longer in the
            // set. The column rebinding runs only when initTable is true.
            if ((initTable == true) && (this.tableInstrument != null)) {
                this.tableInstrument.InitVars();
            }
            // SensorSocket's table has a single column, InstrumentIndex, to rebind.
            this.tableSensorSocket = ((SensorSocketDataTable)(base.Tables["SensorSocket"]));
            if ((initTable == true) && (this.tableSensorSocket != null)) {
                this.tableSensorSocket.InitVars();
            }
            // Sensor's nine cached columns are refreshed through its own InitVars when initTable
            // is true.
            this.tableSensor = ((SensorDataTable)(base.Tables["Sensor"]));
            if ((initTable == true) && (this.tableSensor != null)) {
                this.tableSensor.InitVars();
            }
            this.tableInfo = ((InfoDataTable)(base.Tables["Info"]));
            if ((initTable == true) && (this.tableInfo != null)) {
                this.tableInfo.InitVars();
            }
            // From here on, most tables are record tables that point at Log through LogIndex.
            // Their lookups do not depend on one another, because every one goes by name.
            this.tableGasRecord = ((GasRecordDataTable)(base.Tables["GasRecord"]));
            if ((initTable == true) && (this.tableGasRecord != null)) {
                this.tableGasRecord.InitVars();
            }
            this.tableAtmosphericRecord = ((AtmosphericRecordDataTable)(base.Tables["AtmosphericRecord"]));
            if ((initTable == true) && (this.tableAtmosphericRecord != null)) {
                this.tableAtmosphericRecord.InitVars();
            }
            this.tableModel = ((ModelDataTable)(base.Tables["Model"]));
            if ((initTable == true) && (this.tableModel != null)) {
                this.tableModel.InitVars();
            }
            this.tableTagRecord = ((TagRecordDataTable)(base.Tables["TagRecord"]));
            if ((initTable == true) && (this.tableTagRecord != null)) {
                this.tableTagRecord.InitVars();
            }
            this.tableAlarmRecord = ((AlarmRecordDataTable)(base.Tables["AlarmRecord"]));
            if ((initTable == true) && (this.tableAlarmRecord != null)) {
                this.tableAlarmRecord.InitVars();
            }
            this.tableGenericRecord = ((GenericRecordDataTable)(base.Tables["GenericRecord"]));
            if ((initTable == true) && (this.tableGenericRecord != null)) {
                this.tableGenericRecord.InitVars();
            }
            this.tableOffRecordMMA = ((OffRecordMMADataTable)(base.Tables["OffRecordMMA"]));
            if ((initTable == true) && (this.tableOffRecordMMA != null)) {
                this.tableOffRecordMMA.InitVars();
            }
            this.tableOffRecordMMC = ((OffRecordMMCDataTable)(base.Tables["OffRecordMMC"]));
            if ((initTable == true) && (this.tableOffRecordMMC != null)) {
                this.tableOffRecordMMC.InitVars();
            }
            this.tableOffRecordNonMM = ((OffRecordNonMMDataTable)(base.Tables["OffRecordNonMM"]));
            if ((initTable == true) && (this.tableOffRecordNonMM != null)) {
                this.tableOffRecordNonMM.InitVars();
            }
            this.tableOnRecord = ((OnRecordDataTable)(base.Tables["OnRecord"]));
            if ((initTable == true) && (this.tableOnRecord != null)) {
                this.tableOnRecord.InitVars();
            }
            // These lookups follow the order of InitClass, but nothing depends on that order here.
            // In InitClass, by contrast, the tables must be in the set before the relations are
            // made.
            this.tableOffRecordMMB = ((OffRecordMMBDataTable)(base.Tables["OffRecordMMB"]));
            if ((initTable == true) && (this.tableOffRecordMMB != null)) {
                this.tableOffRecordMMB.InitVars();
            }
            // A table cannot be removed from Tables while relations still reference it. So by the
            // time Log is gone, its ten relations have been removed already, and their fields
            // below become null as well.
            this.tableLog = ((LogDataTable)(base.Tables["Log"]));
            if ((initTable == true) && (this.tableLog != null)) {
                this.tableLog.InitVars();
            }
            // GeneralOptions has thirteen columns, the most of any table here, and all of them are
            // rebound by its own InitVars.
            this.tableGeneralOptions = ((GeneralOptionsDataTable)(base.Tables["GeneralOptions"]));
            if ((initTable == true) && (this.tableGeneralOptions != null)) {
                this.tableGeneralOptions.InitVars();
            }
            this.tableAlarmOptions = ((AlarmOptionsDataTable)(base.Tables["AlarmOptions"]));
            if ((initTable == true) && (this.tableAlarmOptions != null)) {
                this.tableAlarmOptions.InitVars();
            }
            this.tableDatalogInfo = ((DatalogInfoDataTable)(base.Tables["DatalogInfo"]));
            if ((initTable == true) && (this.tableDatalogInfo != null)) {
                this.tableDatalogInfo.InitVars();
            }
            // Relations[name] returns null when no relation has that name, so a removed relation
            // leaves its field null. Unlike tables, relations need no further rebinding of inner
            // fields.
            this.relationFK_Instrument_Socket = this.Relations["FK_Instrument_Socket"];
            this.relationFK_Instrument_Sensor = this.Relations["FK_Instrument_Sensor"];
            this.relationFK_Instrument_Info = this.Relations["FK_Instrument_Info"];
            this.relationFK_Log_GasRecord = this.Relations["FK_Log_GasRecord"];
            this.relationFK_Log_AtmosphericRecord = this.Relations["FK_Log_AtmosphericRecord"];
            this.relationFK_Instrument_Model = this.Relations["FK_Instrument_Model"];
            this.relationFK_Log_TagRecord = this.Relations["FK_Log_TagRecord"];
            this.relationFK_Log_AlarmRecord = this.Relations["FK_Log_AlarmRecord"];
            this.relationFK_Log_GenericRecord = this.Relations["FK_Log_GenericRecord"];
            this.relationFK_Log_OffRecordMMA = this.Relations["FK_Log_OffRecordMMA"];
            this.relationFK_Log_OffRecordMMC = this.Relations["FK_Log_OffRecordMMC"];
            this.relationFK_Log_OffRecordNonMM = this.Relations["FK_Log_OffRecordNonMM"];
            this.relationFK_Log_OnRecord = this.Relations["FK_Log_OnRecord"];
            this.relationFK_Log_OffRecordMMB = this.Relations["FK_Log_OffRecordMMB"];
            // The three Instrument_ relations lack the FK_ prefix the others carry. These lookup
            // strings must match that exact spelling, as used in InitClass.
            this.relationInstrument_GeneralOptions = this.Relations["Instrument_GeneralOptions"];
            this.relationInstrument_AlarmOptions = this.Relations["Instrument_AlarmOptions"];
            this.relationInstrument_DatalogInfo = this.Relations["Instrument_DatalogInfo"];
        }

        /// <summary>
        /// Builds the whole schema in a fixed order: set-level properties, then all nineteen
        /// tables, then the seventeen relations. A relation can only be created once both of its
        /// tables are in the set.
        /// </summary>
        private void InitClass() {
            // DataSetName becomes the root element name when the set is written as XML.
            this.DataSetName = "InstrumentDataSet";
            // An empty Prefix writes the set's elements without a namespace prefix.
            this.Prefix = "";
            // This is the XML namespace that the set, and by default its tables, are written and
            // read in. The tables' copy constructors keep a table's own Namespace only when it
            // differs from this one.
            this.Namespace = "http://tempuri.org/InstrumentDataSet.xsd";
            // With EnforceConstraints on, the uniqueness of Instrument.Index and Log.Index is
            // checked on every add and change. A duplicate throws ConstraintException. The
            // relations below add no constraints of their own.
            this.EnforceConstraints = true;
            // IncludeSchema makes serialization of the set carry its full schema, so a reader can
            // rebuild the tables and columns from the stream itself.
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            // Each table is created and added before any relation, because a DataRelation can only
            // join columns of tables that are already in this set.
            this.tableInstrument = new InstrumentDataTable();
            base.Tables.Add(this.tableInstrument);
            this.tableSensorSocket = new SensorSocketDataTable();
            base.Tables.Add(this.tableSensorSocket);
            this.tableSensor = new SensorDataTable();
            base.Tables.Add(this.tableSensor);
            this.tableInfo = new InfoDataTable();
            base.Tables.Add(this.tableInfo);
            this.tableGasRecord = new GasRecordDataTable();
            base.Tables.Add(this.tableGasRecord);
            this.tableAtmosphericRecord = new AtmosphericRecordDataTable();
            base.Tables.Add(this.tableAtmosphericRecord);
            this.tableModel = new ModelDataTable();
            base.Tables.Add(this.tableModel);
            this.tableTagRecord = new TagRecordDataTable();
            base.Tables.Add(this.tableTagRecord);
            this.tableAlarmRecord = new AlarmRecordDataTable();
            base.Tables.Add(this.tableAlarmRecord);
            this.tableGenericRecord = new GenericRecordDataTable();
            base.Tables.Add(this.tableGenericRecord);
            this.tableOffRecordMMA = new OffRecordMMADataTable();
            base.Tables.Add(this.tableOffRecordMMA);
            this.tableOffRecordMMC = new OffRecordMMCDataTable();
            base.Tables.Add(this.tableOffRecordMMC);
            this.tableOffRecordNonMM = new OffRecordNonMMDataTable();
            base.Tables.Add(this.tableOffRecordNonMM);
            this.tableOnRecord = new OnRecordDataTable();
            base.Tables.Add(this.tableOnRecord);
            // OffRecordMMB is added like the others, even though its rows are plain DataRow
            // objects rather than a typed row class.
            this.tableOffRecordMMB = new OffRecordMMBDataTable();
            base.Tables.Add(this.tableOffRecordMMB);
            // Log is added after all ten tables that refer to it. That order is harmless, since no
            // relation exists yet at this point.
            this.tableLog = new LogDataTable();
            base.Tables.Add(this.tableLog);
            this.tableGeneralOptions = new GeneralOptionsDataTable();
            base.Tables.Add(this.tableGeneralOptions);
            this.tableAlarmOptions = new AlarmOptionsDataTable();
            base.Tables.Add(this.tableAlarmOptions);
            this.tableDatalogInfo = new DatalogInfoDataTable();
            base.Tables.Add(this.tableDatalogInfo);
            // Parent is Instrument.Index and child is SensorSocket.InstrumentIndex. The final
            // false means no UniqueConstraint and no ForeignKeyConstraint are created. So a child
            // whose InstrumentIndex matches no instrument is accepted, and deleting an instrument
            // leaves its children in place.
            this.relationFK_Instrument_Socket = new DataRelation("FK_Instrument_Socket", new DataColumn[] { this.tableInstrument.IndexColumn }, new DataColumn[] { this.tableSensorSocket.InstrumentIndexColumn }, false);
            this.Relations.Add(this.relationFK_Instrument_Socket);
            // For example, the Instrument row with Index 1 finds, through GetChildRows with this
            // relation, every Sensor row whose InstrumentIndex is 1. A Sensor row with
            // InstrumentIndex 7 and no such instrument gets null from GetParentRow.
            this.relationFK_Instrument_Sensor = new DataRelation("FK_Instrument_Sensor", new DataColumn[] { this.tableInstrument.IndexColumn }, new DataColumn[] { this.tableSensor.InstrumentIndexColumn }, false);
            this.Relations.Add(this.relationFK_Instrument_Sensor);
            // Info joins Instrument the same way. With no constraint, several Info rows may carry
            // the same InstrumentIndex and all of them count as children.
            this.relationFK_Instrument_Info = new DataRelation("FK_Instrument_Info", new DataColumn[] { this.tableInstrument.IndexColumn }, new DataColumn[] { this.tableInfo.InstrumentIndexColumn }, false);
            this.Relations.Add(this.relationFK_Instrument_Info);
            // First of the ten Log relations: Log.Index is the parent key and GasRecord.LogIndex
            // the child. No relation in this set joins Log to Instrument.
            this.relationFK_Log_GasRecord = new DataRelation("FK_Log_GasRecord", new DataColumn[] { this.tableLog.IndexColumn }, new DataColumn[] { this.tableGasRecord.LogIndexColumn }, false);
            this.Relations.Add(this.relationFK_Log_GasRecord);
            this.relationFK_Log_AtmosphericRecord = new DataRelation("FK_Log_AtmosphericRecord", new DataColumn[] { this.tableLog.IndexColumn }, new DataColumn[] { this.tableAtmosphericRecord.LogIndexColumn }, false);
            this.Relations.Add(this.relationFK_Log_AtmosphericRecord);
            // Model rows hold a type, a revision and a serial per instrument. Like every relation
            // here, this one is built without constraints.
            this.relationFK_Instrument_Model = new DataRelation("FK_Instrument_Model", new DataColumn[] { this.tableInstrument.IndexColumn }, new DataColumn[] { this.tableModel.InstrumentIndexColumn }, false);
            this.Relations.Add(this.relationFK_Instrument_Model);
            this.relationFK_Log_TagRecord = new DataRelation("FK_Log_TagRecord", new DataColumn[] { this.tableLog.IndexColumn }, new DataColumn[] { this.tableTagRecord.LogIndexColumn }, false);
            this.Relations.Add(this.relationFK_Log_TagRecord);
            // An AlarmRecord row whose LogIndex matches no Log row is kept, and GetParentRow on it
            // returns null.
            this.relationFK_Log_AlarmRecord = new DataRelation("FK_Log_AlarmRecord", new DataColumn[] { this.tableLog.IndexColumn }, new DataColumn[] { this.tableAlarmRecord.LogIndexColumn }, false);
            this.Relations.Add(this.relationFK_Log_AlarmRecord);
            this.relationFK_Log_GenericRecord = new DataRelation("FK_Log_GenericRecord", new DataColumn[] { this.tableLog.IndexColumn }, new DataColumn[] { this.tableGenericRecord.LogIndexColumn }, false);
            this.Relations.Add(this.relationFK_Log_GenericRecord);
            // OffRecordMMA, OffRecordMMC and OffRecordNonMM each get their own relation to Log. So
            // one Log row can have children in several of them at once.
            this.relationFK_Log_OffRecordMMA = new DataRelation("FK_Log_OffRecordMMA", new DataColumn[] { this.tableLog.IndexColumn }, new DataColumn[] { this.tableOffRecordMMA.LogIndexColumn }, false);
            this.Relations.Add(this.relationFK_Log_OffRecordMMA);
            this.relationFK_Log_OffRecordMMC = new DataRelation("FK_Log_OffRecordMMC", new DataColumn[] { this.tableLog.IndexColumn }, new DataColumn[] { this.tableOffRecordMMC.LogIndexColumn }, false);
            this.Relations.Add(this.relationFK_Log_OffRecordMMC);
            this.relationFK_Log_OffRecordNonMM = new DataRelation("FK_Log_OffRecordNonMM", new DataColumn[] { this.tableLog.IndexColumn }, new DataColumn[] { this.tableOffRecordNonMM.LogIndexColumn }, false);
            this.Relations.Add(this.relationFK_Log_OffRecordNonMM);
            this.relationFK_Log_OnRecord = new DataRelation("FK_Log_OnRecord", new DataColumn[] { this.tableLog.IndexColumn }, new DataColumn[] { this.tableOnRecord.LogIndexColumn }, false);
            this.Relations.Add(this.relationFK_Log_OnRecord);
            // OffRecordMMB joins Log through its single LogIndex column.
            this.relationFK_Log_OffRecordMMB = new DataRelation("FK_Log_OffRecordMMB", new DataColumn[] { this.tableLog.IndexColumn }, new DataColumn[] { this.tableOffRecordMMB.LogIndexColumn }, false);
            this.Relations.Add(this.relationFK_Log_OffRecordMMB);
            // The Instrument_ relations use the same parent column, Instrument.Index, as the
            // FK_Instrument_ ones.
            this.relationInstrument_GeneralOptions = new DataRelation("Instrument_GeneralOptions", new DataColumn[] { this.tableInstrument.IndexColumn }, new DataColumn[] { this.tableGeneralOptions.InstrumentIndexColumn }, false);
            this.Relations.Add(this.relationInstrument_GeneralOptions);
            this.relationInstrument_AlarmOptions = new DataRelation("Instrument_AlarmOptions", new DataColumn[] { this.tableInstrument.IndexColumn }, new DataColumn[] { this.tableAlarmOptions.InstrumentIndexColumn }, false);
            this.Relations.Add(this.relationInstrument_AlarmOptions);
            // Last relation. A relation added here must also be looked up under the same name in
            // InitVars, or its field will not be refreshed there.
            this.relationInstrument_DatalogInfo = new DataRelation("Instrument_DatalogInfo", new DataColumn[] { this.tableInstrument.IndexColumn }, new DataColumn[] { this.tableDatalogInfo.InstrumentIndexColumn }, false);
            this.Relations.Add(this.relationInstrument_DatalogInfo);
        }

        /// <summary>
        /// Handles change notifications for the schema collections. It reacts only to removals, so
        /// that cached fields do not keep pointing at tables or relations that have left the set.
        /// </summary>
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e) {
            // Additions leave the cached fields valid, so only Remove triggers a rebinding.
            if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove)) {
                // The parameterless InitVars refreshes the tables' column fields as well.
                this.InitVars();
            }
        }

        /// <summary>
        /// Describes the set for XML schema consumers. It builds a complex type whose content is
        /// any element of the set's namespace, and adds the set's own schema to xs if it is not
        /// there yet.
        /// </summary>
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
            // A throwaway instance, used only to read its namespace and its serializable schema.
            InstrumentDataSet ds = new InstrumentDataSet();
            global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
            global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
            // The wildcard is limited to the set's namespace, so any element of that namespace is
            // accepted wherever this type is used.
            global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            // GetSchemaSerializable yields the schema of the set as InitClass built it.
            global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
            // The check by target namespace keeps repeated calls with the same xs from adding the
            // schema twice.
            if (xs.Contains(dsSchema.TargetNamespace) == false) {
                xs.Add(dsSchema);
            }
            // The returned type refers to the schema only by namespace. The schema itself travels
            // in xs.
            return type;
        }

        [global::System.Serializable()]
        public partial class InstrumentDataTable : global::System.Data.TypedTableBase<InstrumentRow> {
            /// <summary>
            /// Cached column objects. InitClass creates them, and InitVars fetches them again by
            /// name after the columns are restored from serialized data.
            /// </summary>
            private global::System.Data.DataColumn columnIndex;
            private global::System.Data.DataColumn columnCompany;
            private global::System.Data.DataColumn columnDepartment;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnDownloadDate;
            private global::System.Data.DataColumn columnMonthsLeft;
            private global::System.Data.DataColumn columnLastBump;
            private global::System.Data.DataColumn columnConsecutiveFailedCalBumpAttempts;

            /// <summary>
            /// TableName is set first because the set finds this table through Tables["Instrument"]
            /// in InitVars.
            /// </summary>
            public InstrumentDataTable() {
                this.TableName = "Instrument";
                // BeginInit and EndInit bracket the column setup, so the table completes its
                // initialization once, after all columns exist.
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// Copies table-level settings from another table. That table must belong to a DataSet,
            /// since its DataSet's settings are read for the comparisons.
            /// </summary>
            internal InstrumentDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                // Values equal to the DataSet's are not copied, so the new table goes on
                // inheriting them from whatever set it joins.
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                // Locales are compared by their names, for example "en-US" against "de-DE".
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                // Prefix and MinimumCapacity are copied every time. No columns or rows are copied
                // here.
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            /// <summary>
            /// After the base constructor restores columns and rows from the serialized stream,
            /// InitVars points the cached fields at those restored columns. Without that call,
            /// every column property would return null.
            /// </summary>
            protected InstrumentDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Index is the parent key of all seven relations that start at Instrument.
            /// </summary>
            public global::System.Data.DataColumn IndexColumn {
                get {
                    return this.columnIndex;
                }
            }

            public global::System.Data.DataColumn CompanyColumn {
                get {
                    return this.columnCompany;
                }
            }

            public global::System.Data.DataColumn DepartmentColumn {
                get {
                    return this.columnDepartment;
                }
            }

            public global::System.Data.DataColumn NameColumn {
                get {
                    return this.columnName;
                }
            }

            public global::System.Data.DataColumn DownloadDateColumn {
                get {
                    return this.columnDownloadDate;
                }
            }

            public global::System.Data.DataColumn MonthsLeftColumn {
                get {
                    return this.columnMonthsLeft;
                }
            }

            public global::System.Data.DataColumn LastBumpColumn {
                get {
                    return this.columnLastBump;
                }
            }

            public global::System.Data.DataColumn ConsecutiveFailedCalBumpAttemptsColumn {
                get {
                    return this.columnConsecutiveFailedCalBumpAttempts;
                }
            }

            /// <summary>
            /// Adds a row made by NewInstrumentRow. With EnforceConstraints on, a row whose Index
            /// equals one already in the table is rejected with a ConstraintException.
            /// </summary>
            public void AddInstrumentRow(InstrumentRow row) {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Clone and Copy call this, so the copy is again an InstrumentDataTable rather than a
            /// plain DataTable.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new InstrumentDataTable();
            }

            /// <summary>
            /// Looks the columns up by name. A column missing from Columns leaves its field null,
            /// and the row property that uses it then fails.
            /// </summary>
            internal void InitVars() {
                this.columnIndex = base.Columns["Index"];
                this.columnCompany = base.Columns["Company"];
                this.columnDepartment = base.Columns["Department"];
                this.columnName = base.Columns["Name"];
                this.columnDownloadDate = base.Columns["DownloadDate"];
                this.columnMonthsLeft = base.Columns["MonthsLeft"];
                this.columnLastBump = base.Columns["LastBump"];
                this.columnConsecutiveFailedCalBumpAttempts = base.Columns["ConsecutiveFailedCalBumpAttempts"];
            }

            /// <summary>
            /// Defines the eight columns. The names given here must stay the same as the strings in
            /// InitVars and in the row classes' error messages.
            /// </summary>
            private void InitClass() {
                // MappingType.Element writes each column as a child element of the row element in
                // XML.
                this.columnIndex = new global::System.Data.DataColumn("Index", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIndex);
                // AutoIncrement with seed 1 and the default step of 1 numbers rows 1, 2, 3 in the
                // order they are created, so the first instrument row gets Index 1.
                this.columnIndex.AutoIncrement = true;
                this.columnIndex.AutoIncrementSeed = 1;
                // Index can never be DBNull. Every other column here keeps the default AllowDBNull
                // of true and accepts an unset value.
                this.columnIndex.AllowDBNull = false;
                // Unique adds a UniqueConstraint on Index. It is one of the two uniqueness rules
                // in the set; the other is on Log.Index.
                this.columnIndex.Unique = true;
                this.columnCompany = new global::System.Data.DataColumn("Company", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCompany);
                this.columnDepartment = new global::System.Data.DataColumn("Department", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDepartment);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                // DownloadDate and LastBump are DateTime columns. A row left without them holds
                // DBNull, and their properties then throw.
                this.columnDownloadDate = new global::System.Data.DataColumn("DownloadDate", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDownloadDate);
                // MonthsLeft is a plain int with no range check, so a negative value is stored as
                // given.
                this.columnMonthsLeft = new global::System.Data.DataColumn("MonthsLeft", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMonthsLeft);
                this.columnLastBump = new global::System.Data.DataColumn("LastBump", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLastBump);
                // A byte column holds 0 to 255, so an attempt count above 255 cannot be stored
                // here.
                this.columnConsecutiveFailedCalBumpAttempts = new global::System.Data.DataColumn("ConsecutiveFailedCalBumpAttempts", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnConsecutiveFailedCalBumpAttempts);
            }

            /// <summary>
            /// The returned row is detached. It is not in Rows, and no constraint checks it, until
            /// AddInstrumentRow adds it.
            /// </summary>
            public InstrumentRow NewInstrumentRow() {
                return ((InstrumentRow)(this.NewRow()));
            }

            /// <summary>
            /// NewRow calls this, which is why the cast in NewInstrumentRow yields an
            /// InstrumentRow.
            /// </summary>
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new InstrumentRow(builder);
            }

            /// <summary>
            /// Tells the table which row class to use when it creates arrays of its rows.
            /// </summary>
            protected override global::System.Type GetRowType() {
                return typeof(InstrumentRow);
            }

        }

        public partial class InstrumentRow : global::System.Data.DataRow {
            /// <summary>
            /// The typed table this row belongs to, cached so each property reaches its column
            /// object without another cast.
            /// </summary>
            private InstrumentDataTable tableInstrument;

            internal InstrumentRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // Rows of this class come from InstrumentDataTable.NewRowFromBuilder, so Table is
                // that typed table here.
                this.tableInstrument = ((InstrumentDataTable)(this.Table));
            }

            /// <summary>
            /// Index is filled by the auto-increment counter and cannot be DBNull, so for a row of
            /// this table this getter returns a number.
            /// </summary>
            public int Index {
                get {
                    try {
                        return ((int)(this[this.tableInstrument.IndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Index\' in table \'Instrument\' is DBNull.", e);
                    }
                }
                set {
                    // Writing a value already used by another row of the table fails with a
                    // ConstraintException while the row is in the table.
                    this[this.tableInstrument.IndexColumn] = value;
                }
            }

            /// <summary>
            /// Company accepts null in storage, but reading it when unset throws, because DBNull
            /// cannot be cast to string either.
            /// </summary>
            public string Company {
                get {
                    try {
                        return ((string)(this[this.tableInstrument.CompanyColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Company\' in table \'Instrument\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstrument.CompanyColumn] = value;
                }
            }

            public string Department {
                get {
                    try {
                        return ((string)(this[this.tableInstrument.DepartmentColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Department\' in table \'Instrument\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstrument.DepartmentColumn] = value;
                }
            }

            /// <summary>
            /// Name is plain text, like Company and Department, with no length limit set on the
            /// column.
            /// </summary>
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableInstrument.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Instrument\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstrument.NameColumn] = value;
                }
            }

            /// <summary>
            /// Reading DownloadDate before it is set throws StrongTypingException. Code that may
            /// meet such rows can test row.IsNull with DownloadDateColumn first.
            /// </summary>
            public global::System.DateTime DownloadDate {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableInstrument.DownloadDateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DownloadDate\' in table \'Instrument\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstrument.DownloadDateColumn] = value;
                }
            }

            /// <summary>
            /// MonthsLeft returns the stored int unchanged; for example, -2 reads back as -2.
            /// </summary>
            public int MonthsLeft {
                get {
                    try {
                        return ((int)(this[this.tableInstrument.MonthsLeftColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MonthsLeft\' in table \'Instrument\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstrument.MonthsLeftColumn] = value;
                }
            }

            public global::System.DateTime LastBump {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableInstrument.LastBumpColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LastBump\' in table \'Instrument\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstrument.LastBumpColumn] = value;
                }
            }

            /// <summary>
            /// The property type is byte, so a count outside 0 to 255 must be dealt with before
            /// assignment.
            /// </summary>
            public byte ConsecutiveFailedCalBumpAttempts {
                get {
                    try {
                        return ((byte)(this[this.tableInstrument.ConsecutiveFailedCalBumpAttemptsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ConsecutiveFailedCalBumpAttempts\' in table \'Instrument\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstrument.ConsecutiveFailedCalBumpAttemptsColumn] = value;
                }
            }

        }

        [global::System.Serializable()]
        public partial class SensorSocketDataTable : global::System.Data.TypedTableBase<global::System.Data.DataRow> {
            /// <summary>
            /// SensorSocket has only InstrumentIndex, and its rows are plain DataRow objects.
            /// Values are read through the indexer with this column, as in
            /// row[table.InstrumentIndexColumn].
            /// </summary>
            private global::System.Data.DataColumn columnInstrumentIndex;

            /// <summary>
            /// Named "SensorSocket" so that the set's InitVars can find it.
            /// </summary>
            public SensorSocketDataTable() {
                this.TableName = "SensorSocket";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal SensorSocketDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            /// <summary>
            /// Rebinding after deserialization matters here too, because InstrumentIndexColumn is
            /// the child key of FK_Instrument_Socket.
            /// </summary>
            protected SensorSocketDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            public global::System.Data.DataColumn InstrumentIndexColumn {
                get {
                    return this.columnInstrumentIndex;
                }
            }

            /// <summary>
            /// Clones of this table come back as SensorSocketDataTable.
            /// </summary>
            protected override global::System.Data.DataTable CreateInstance() {
                return new SensorSocketDataTable();
            }

            internal void InitVars() {
                this.columnInstrumentIndex = base.Columns["InstrumentIndex"];
            }

            /// <summary>
            /// The single InstrumentIndex column allows DBNull. A row without it has no parent
            /// instrument through the relation.
            /// </summary>
            private void InitClass() {
                this.columnInstrumentIndex = new global::System.Data.DataColumn("InstrumentIndex", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInstrumentIndex);
            }

        }

        [global::System.Serializable()]
        public partial class SensorDataTable : global::System.Data.TypedTableBase<SensorRow> {
            /// <summary>
            /// Nine cached columns: the instrument link, the site, two names, a limit, two dates
            /// and two texts.
            /// </summary>
            private global::System.Data.DataColumn columnInstrumentIndex;
            private global::System.Data.DataColumn columnSite;
            private global::System.Data.DataColumn columnCellName;
            private global::System.Data.DataColumn columnUnitLabel;
            private global::System.Data.DataColumn columnSensorLimit;
            private global::System.Data.DataColumn columnLastCalibration;
            private global::System.Data.DataColumn columnLastZero;
            private global::System.Data.DataColumn columnSensorInfoByteData;
            private global::System.Data.DataColumn columnAlarmByteData;

            public SensorDataTable() {
                this.TableName = "Sensor";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal SensorDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            protected SensorDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Child key of FK_Instrument_Sensor.
            /// </summary>
            public global::System.Data.DataColumn InstrumentIndexColumn {
                get {
                    return this.columnInstrumentIndex;
                }
            }

            /// <summary>
            /// Site is an int column without uniqueness, so two sensor rows of one instrument may
            /// share a Site value.
            /// </summary>
            public global::System.Data.DataColumn SiteColumn {
                get {
                    return this.columnSite;
                }
            }

            public global::System.Data.DataColumn CellNameColumn {
                get {
                    return this.columnCellName;
                }
            }

            public global::System.Data.DataColumn UnitLabelColumn {
                get {
                    return this.columnUnitLabel;
                }
            }

            public global::System.Data.DataColumn SensorLimitColumn {
                get {
                    return this.columnSensorLimit;
                }
            }

            public global::System.Data.DataColumn LastCalibrationColumn {
                get {
                    return this.columnLastCalibration;
                }
            }

            public global::System.Data.DataColumn LastZeroColumn {
                get {
                    return this.columnLastZero;
                }
            }

            /// <summary>
            /// SensorInfoByteData and AlarmByteData hold text. How that text is laid out is up to
            /// the code that writes and parses it.
            /// </summary>
            public global::System.Data.DataColumn SensorInfoByteDataColumn {
                get {
                    return this.columnSensorInfoByteData;
                }
            }

            public global::System.Data.DataColumn AlarmByteDataColumn {
                get {
                    return this.columnAlarmByteData;
                }
            }

            /// <summary>
            /// Adds the row without checking it against Instrument, since FK_Instrument_Sensor has
            /// no foreign-key constraint.
            /// </summary>
            public void AddSensorRow(SensorRow row) {
                this.Rows.Add(row);
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new SensorDataTable();
            }

            internal void InitVars() {
                this.columnInstrumentIndex = base.Columns["InstrumentIndex"];
                this.columnSite = base.Columns["Site"];
                this.columnCellName = base.Columns["CellName"];
                this.columnUnitLabel = base.Columns["UnitLabel"];
                this.columnSensorLimit = base.Columns["SensorLimit"];
                this.columnLastCalibration = base.Columns["LastCalibration"];
                this.columnLastZero = base.Columns["LastZero"];
                this.columnSensorInfoByteData = base.Columns["SensorInfoByteData"];
                this.columnAlarmByteData = base.Columns["AlarmByteData"];
            }

            /// <summary>
            /// No sensor column sets AllowDBNull false, Unique or AutoIncrement. So every field may
            /// be left unset, and duplicates are allowed.
            /// </summary>
            private void InitClass() {
                this.columnInstrumentIndex = new global::System.Data.DataColumn("InstrumentIndex", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInstrumentIndex);
                this.columnSite = new global::System.Data.DataColumn("Site", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSite);
                this.columnCellName = new global::System.Data.DataColumn("CellName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCellName);
                this.columnUnitLabel = new global::System.Data.DataColumn("UnitLabel", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUnitLabel);
                // SensorLimit is a short, holding values from -32768 to 32767.
                this.columnSensorLimit = new global::System.Data.DataColumn("SensorLimit", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSensorLimit);
                this.columnLastCalibration = new global::System.Data.DataColumn("LastCalibration", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLastCalibration);
                this.columnLastZero = new global::System.Data.DataColumn("LastZero", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLastZero);
                this.columnSensorInfoByteData = new global::System.Data.DataColumn("SensorInfoByteData", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSensorInfoByteData);
                this.columnAlarmByteData = new global::System.Data.DataColumn("AlarmByteData", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlarmByteData);
            }

            /// <summary>
            /// Returns a detached SensorRow. Set InstrumentIndex to the parent's Index before
            /// adding it, or the relation will find no parent for it.
            /// </summary>
            public SensorRow NewSensorRow() {
                return ((SensorRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new SensorRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(SensorRow);
            }

        }

        public partial class SensorRow : global::System.Data.DataRow {
            /// <summary>
            /// The typed Sensor table, cached when the row is built.
            /// </summary>
            private SensorDataTable tableSensor;

            internal SensorRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSensor = ((SensorDataTable)(this.Table));
            }

            /// <summary>
            /// Setting this to an Instrument row's Index puts the sensor under that instrument. For
            /// example, InstrumentIndex 1 pairs it with the instrument whose Index is 1.
            /// </summary>
            public int InstrumentIndex {
                get {
                    try {
                        return ((int)(this[this.tableSensor.InstrumentIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'InstrumentIndex\' in table \'Sensor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSensor.InstrumentIndexColumn] = value;
                }
            }

            /// <summary>
            /// Site reads as an int; an unset site throws StrongTypingException.
            /// </summary>
            public int Site {
                get {
                    try {
                        return ((int)(this[this.tableSensor.SiteColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Site\' in table \'Sensor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSensor.SiteColumn] = value;
                }
            }

            public string CellName {
                get {
                    try {
                        return ((string)(this[this.tableSensor.CellNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CellName\' in table \'Sensor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSensor.CellNameColumn] = value;
                }
            }

            public string UnitLabel {
                get {
                    try {
                        return ((string)(this[this.tableSensor.UnitLabelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'UnitLabel\' in table \'Sensor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSensor.UnitLabelColumn] = value;
                }
            }

            /// <summary>
            /// Returns a short in the range -32768 to 32767.
            /// </summary>
            public short SensorLimit {
                get {
                    try {
                        return ((short)(this[this.tableSensor.SensorLimitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SensorLimit\' in table \'Sensor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSensor.SensorLimitColumn] = value;
                }
            }

            /// <summary>
            /// LastCalibration and LastZero are separate DateTime values. No ordering rule ties one
            /// to the other.
            /// </summary>
            public global::System.DateTime LastCalibration {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableSensor.LastCalibrationColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LastCalibration\' in table \'Sensor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSensor.LastCalibrationColumn] = value;
                }
            }

            public global::System.DateTime LastZero {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableSensor.LastZeroColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LastZero\' in table \'Sensor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSensor.LastZeroColumn] = value;
                }
            }

            /// <summary>
            /// Returns the raw text; no parsing happens here.
            /// </summary>
            public string SensorInfoByteData {
                get {
                    try {
                        return ((string)(this[this.tableSensor.SensorInfoByteDataColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SensorInfoByteData\' in table \'Sensor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSensor.SensorInfoByteDataColumn] = value;
                }
            }

            public string AlarmByteData {
                get {
                    try {
                        return ((string)(this[this.tableSensor.AlarmByteDataColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AlarmByteData\' in table \'Sensor\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSensor.AlarmByteDataColumn] = value;
                }
            }

        }

        [global::System.Serializable()]
        public partial class InfoDataTable : global::System.Data.TypedTableBase<InfoRow> {
            /// <summary>
            /// Four cached columns: the instrument link, a device name, a factory serial and a
            /// one-byte site map.
            /// </summary>
            private global::System.Data.DataColumn columnInstrumentIndex;
            private global::System.Data.DataColumn columnDeviceName;
            private global::System.Data.DataColumn columnFactorySerial;
            private global::System.Data.DataColumn columnSiteMap;

            public InfoDataTable() {
                this.TableName = "Info";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal InfoDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            protected InfoDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Child key of FK_Instrument_Info.
            /// </summary>
            public global::System.Data.DataColumn InstrumentIndexColumn {
                get {
                    return this.columnInstrumentIndex;
                }
            }

            public global::System.Data.DataColumn DeviceNameColumn {
                get {
                    return this.columnDeviceName;
                }
            }

            /// <summary>
            /// FactorySerial is an int, separate from Model.Serial in another table. Nothing here
            /// keeps the two equal.
            /// </summary>
            public global::System.Data.DataColumn FactorySerialColumn {
                get {
                    return this.columnFactorySerial;
                }
            }

            public global::System.Data.DataColumn SiteMapColumn {
                get {
                    return this.columnSiteMap;
                }
            }

            /// <summary>
            /// Nothing limits an instrument to one Info row. Each added row with the same
            /// InstrumentIndex becomes another child.
            /// </summary>
            public void AddInfoRow(InfoRow row) {
                this.Rows.Add(row);
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new InfoDataTable();
            }

            internal void InitVars() {
                this.columnInstrumentIndex = base.Columns["InstrumentIndex"];
                this.columnDeviceName = base.Columns["DeviceName"];
                this.columnFactorySerial = base.Columns["FactorySerial"];
                this.columnSiteMap = base.Columns["SiteMap"];
            }

            private void InitClass() {
                this.columnInstrumentIndex = new global::System.Data.DataColumn("InstrumentIndex", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInstrumentIndex);
                this.columnDeviceName = new global::System.Data.DataColumn("DeviceName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeviceName);
                this.columnFactorySerial = new global::System.Data.DataColumn("FactorySerial", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFactorySerial);
                // SiteMap is stored as a single byte, 0 to 255.
                this.columnSiteMap = new global::System.Data.DataColumn("SiteMap", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSiteMap);
            }

            public InfoRow NewInfoRow() {
                return ((InfoRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new InfoRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(InfoRow);
            }

        }

        public partial class InfoRow : global::System.Data.DataRow {
            private InfoDataTable tableInfo;

            internal InfoRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableInfo = ((InfoDataTable)(this.Table));
            }

            /// <summary>
            /// The link to the parent instrument's Index.
            /// </summary>
            public int InstrumentIndex {
                get {
                    try {
                        return ((int)(this[this.tableInfo.InstrumentIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'InstrumentIndex\' in table \'Info\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInfo.InstrumentIndexColumn] = value;
                }
            }

            public string DeviceName {
                get {
                    try {
                        return ((string)(this[this.tableInfo.DeviceNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DeviceName\' in table \'Info\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInfo.DeviceNameColumn] = value;
                }
            }

            public int FactorySerial {
                get {
                    try {
                        return ((int)(this[this.tableInfo.FactorySerialColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FactorySerial\' in table \'Info\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInfo.FactorySerialColumn] = value;
                }
            }

            /// <summary>
            /// Returns the byte unchanged. Code needing single bits must mask it itself; for
            /// example, (SiteMap &amp; 1) != 0 tests the lowest bit.
            /// </summary>
            public byte SiteMap {
                get {
                    try {
                        return ((byte)(this[this.tableInfo.SiteMapColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SiteMap\' in table \'Info\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInfo.SiteMapColumn] = value;
                }
            }

        }

        [global::System.Serializable()]
        public partial class GasRecordDataTable : global::System.Data.TypedTableBase<GasRecordRow> {
            /// <summary>
            /// Two cached columns: the Log link and one text value.
            /// </summary>
            private global::System.Data.DataColumn columnLogIndex;
            private global::System.Data.DataColumn columnData;

            public GasRecordDataTable() {
                this.TableName = "GasRecord";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal GasRecordDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            protected GasRecordDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Child key of FK_Log_GasRecord; it holds a Log row's Index.
            /// </summary>
            public global::System.Data.DataColumn LogIndexColumn {
                get {
                    return this.columnLogIndex;
                }
            }

            /// <summary>
            /// Returns the column object for Data, the table's only value column.
            /// </summary>
            public global::System.Data.DataColumn DataColumn {
                get {
                    return this.columnData;
                }
            }

            /// <summary>
            /// With no constraint on the relation, any number of GasRecord rows may point at the
            /// same Log row.
            /// </summary>
            public void AddGasRecordRow(GasRecordRow row) {
                this.Rows.Add(row);
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new GasRecordDataTable();
            }

            internal void InitVars() {
                this.columnLogIndex = base.Columns["LogIndex"];
                this.columnData = base.Columns["Data"];
            }

            private void InitClass() {
                this.columnLogIndex = new global::System.Data.DataColumn("LogIndex", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLogIndex);
                // Data is free text with no length limit.
                this.columnData = new global::System.Data.DataColumn("Data", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnData);
            }

            public GasRecordRow NewGasRecordRow() {
                return ((GasRecordRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new GasRecordRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(GasRecordRow);
            }

        }

        public partial class GasRecordRow : global::System.Data.DataRow {
            private GasRecordDataTable tableGasRecord;

            internal GasRecordRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableGasRecord = ((GasRecordDataTable)(this.Table));
            }

            public int LogIndex {
                get {
                    try {
                        return ((int)(this[this.tableGasRecord.LogIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LogIndex\' in table \'GasRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGasRecord.LogIndexColumn] = value;
                }
            }

            /// <summary>
            /// Data reads back exactly as written. When unset, it throws StrongTypingException
            /// instead of returning null.
            /// </summary>
            public string Data {
                get {
                    try {
                        return ((string)(this[this.tableGasRecord.DataColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Data\' in table \'GasRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGasRecord.DataColumn] = value;
                }
            }

        }

        [global::System.Serializable()]
        public partial class AtmosphericRecordDataTable : global::System.Data.TypedTableBase<AtmosphericRecordRow> {
            /// <summary>
            /// Cached columns: the Log link and two double readings.
            /// </summary>
            private global::System.Data.DataColumn columnLogIndex;
            private global::System.Data.DataColumn columnPressure;
            private global::System.Data.DataColumn columnTemperature;

            public AtmosphericRecordDataTable() {
                this.TableName = "AtmosphericRecord";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal AtmosphericRecordDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            protected AtmosphericRecordDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Child key of FK_Log_AtmosphericRecord.
            /// </summary>
            public global::System.Data.DataColumn LogIndexColumn {
                get {
                    return this.columnLogIndex;
                }
            }

            public global::System.Data.DataColumn PressureColumn {
                get {
                    return this.columnPressure;
                }
            }

            public global::System.Data.DataColumn TemperatureColumn {
                get {
                    return this.columnTemperature;
                }
            }

            /// <summary>
            /// Added rows are not checked against Log.
            /// </summary>
            public void AddAtmosphericRecordRow(AtmosphericRecordRow row) {
                this.Rows.Add(row);
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new AtmosphericRecordDataTable();
            }

            internal void InitVars() {
                this.columnLogIndex = base.Columns["LogIndex"];
                this.columnPressure = base.Columns["Pressure"];
                this.columnTemperature = base.Columns["Temperature"];
            }

            private void InitClass() {
                this.columnLogIndex = new global::System.Data.DataColumn("LogIndex", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLogIndex);
                // Pressure and Temperature are doubles; the table records no unit for them.
                this.columnPressure = new global::System.Data.DataColumn("Pressure", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPressure);
                this.columnTemperature = new global::System.Data.DataColumn("Temperature", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTemperature);
            }

            public AtmosphericRecordRow NewAtmosphericRecordRow() {
                return ((AtmosphericRecordRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new AtmosphericRecordRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(AtmosphericRecordRow);
            }

        }

        public partial class AtmosphericRecordRow : global::System.Data.DataRow {
            private AtmosphericRecordDataTable tableAtmosphericRecord;

            internal AtmosphericRecordRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableAtmosphericRecord = ((AtmosphericRecordDataTable)(this.Table));
            }

            public int LogIndex {
                get {
                    try {
                        return ((int)(this[this.tableAtmosphericRecord.LogIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LogIndex\' in table \'AtmosphericRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAtmosphericRecord.LogIndexColumn] = value;
                }
            }

            /// <summary>
            /// Returns the stored double. An unset pressure throws rather than reading as 0.
            /// </summary>
            public double Pressure {
                get {
                    try {
                        return ((double)(this[this.tableAtmosphericRecord.PressureColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Pressure\' in table \'AtmosphericRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAtmosphericRecord.PressureColumn] = value;
                }
            }

            public double Temperature {
                get {
                    try {
                        return ((double)(this[this.tableAtmosphericRecord.TemperatureColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Temperature\' in table \'AtmosphericRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAtmosphericRecord.TemperatureColumn] = value;
                }
            }

        }

        [global::System.Serializable()]
        public partial class ModelDataTable : global::System.Data.TypedTableBase<ModelRow> {
            /// <summary>
            /// Cached columns: the instrument link, a type text, a decimal revision and an int
            /// serial.
            /// </summary>
            private global::System.Data.DataColumn columnInstrumentIndex;
            private global::System.Data.DataColumn columnType;
            private global::System.Data.DataColumn columnRevision;
            private global::System.Data.DataColumn columnSerial;

            public ModelDataTable() {
                this.TableName = "Model";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal ModelDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            protected ModelDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Child key of FK_Instrument_Model.
            /// </summary>
            public global::System.Data.DataColumn InstrumentIndexColumn {
                get {
                    return this.columnInstrumentIndex;
                }
            }

            public global::System.Data.DataColumn TypeColumn {
                get {
                    return this.columnType;
                }
            }

            public global::System.Data.DataColumn RevisionColumn {
                get {
                    return this.columnRevision;
                }
            }

            public global::System.Data.DataColumn SerialColumn {
                get {
                    return this.columnSerial;
                }
            }

            public void AddModelRow(ModelRow row) {
                this.Rows.Add(row);
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new ModelDataTable();
            }

            internal void InitVars() {
                this.columnInstrumentIndex = base.Columns["InstrumentIndex"];
                this.columnType = base.Columns["Type"];
                this.columnRevision = base.Columns["Revision"];
                this.columnSerial = base.Columns["Serial"];
            }

            private void InitClass() {
                this.columnInstrumentIndex = new global::System.Data.DataColumn("InstrumentIndex", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInstrumentIndex);
                this.columnType = new global::System.Data.DataColumn("Type", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnType);
                // Revision is decimal, which keeps digits as written: 1.10 stays 1.10 with two
                // decimal places rather than becoming the binary approximation a double would
                // hold.
                this.columnRevision = new global::System.Data.DataColumn("Revision", typeof(decimal), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRevision);
                // Serial is a 32-bit int, up to 2147483647.
                this.columnSerial = new global::System.Data.DataColumn("Serial", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSerial);
            }

            public ModelRow NewModelRow() {
                return ((ModelRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ModelRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(ModelRow);
            }

        }

        public partial class ModelRow : global::System.Data.DataRow {
            private ModelDataTable tableModel;

            internal ModelRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableModel = ((ModelDataTable)(this.Table));
            }

            public int InstrumentIndex {
                get {
                    try {
                        return ((int)(this[this.tableModel.InstrumentIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'InstrumentIndex\' in table \'Model\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableModel.InstrumentIndexColumn] = value;
                }
            }

            /// <summary>
            /// Type is text with no set of allowed values imposed here, so compare it as a string.
            /// </summary>
            public string Type {
                get {
                    try {
                        return ((string)(this[this.tableModel.TypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Type\' in table \'Model\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableModel.TypeColumn] = value;
                }
            }

            /// <summary>
            /// Returns the decimal as stored; for example, 2.05 reads back as 2.05.
            /// </summary>
            public decimal Revision {
                get {
                    try {
                        return ((decimal)(this[this.tableModel.RevisionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Revision\' in table \'Model\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableModel.RevisionColumn] = value;
                }
            }

            public int Serial {
                get {
                    try {
                        return ((int)(this[this.tableModel.SerialColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Serial\' in table \'Model\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableModel.SerialColumn] = value;
                }
            }

        }

        [global::System.Serializable()]
        public partial class TagRecordDataTable : global::System.Data.TypedTableBase<TagRecordRow> {
            /// <summary>
            /// Cached columns: the Log link, a tag number and a tag text.
            /// </summary>
            private global::System.Data.DataColumn columnLogIndex;
            private global::System.Data.DataColumn columnTagNumber;
            private global::System.Data.DataColumn columnTagString;

            public TagRecordDataTable() {
                this.TableName = "TagRecord";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal TagRecordDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            protected TagRecordDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Child key of FK_Log_TagRecord.
            /// </summary>
            public global::System.Data.DataColumn LogIndexColumn {
                get {
                    return this.columnLogIndex;
                }
            }

            public global::System.Data.DataColumn TagNumberColumn {
                get {
                    return this.columnTagNumber;
                }
            }

            public global::System.Data.DataColumn TagStringColumn {
                get {
                    return this.columnTagString;
                }
            }

            public void AddTagRecordRow(TagRecordRow row) {
                this.Rows.Add(row);
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new TagRecordDataTable();
            }

            internal void InitVars() {
                this.columnLogIndex = base.Columns["LogIndex"];
                this.columnTagNumber = base.Columns["TagNumber"];
                this.columnTagString = base.Columns["TagString"];
            }

            private void InitClass() {
                this.columnLogIndex = new global::System.Data.DataColumn("LogIndex", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLogIndex);
                // TagNumber is an int and TagString is text. Neither is unique, so two tag rows
                // may repeat a number.
                this.columnTagNumber = new global::System.Data.DataColumn("TagNumber", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTagNumber);
                this.columnTagString = new global::System.Data.DataColumn("TagString", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTagString);
            }

            public TagRecordRow NewTagRecordRow() {
                return ((TagRecordRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new TagRecordRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(TagRecordRow);
            }

        }

        public partial class TagRecordRow : global::System.Data.DataRow {
            private TagRecordDataTable tableTagRecord;

            internal TagRecordRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableTagRecord = ((TagRecordDataTable)(this.Table));
            }

            public int LogIndex {
                get {
                    try {
                        return ((int)(this[this.tableTagRecord.LogIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LogIndex\' in table \'TagRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTagRecord.LogIndexColumn] = value;
                }
            }

            public int TagNumber {
                get {
                    try {
                        return ((int)(this[this.tableTagRecord.TagNumberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TagNumber\' in table \'TagRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTagRecord.TagNumberColumn] = value;
                }
            }

            /// <summary>
            /// Returns the tag text, or throws StrongTypingException when it is unset.
            /// </summary>
            public string TagString {
                get {
                    try {
                        return ((string)(this[this.tableTagRecord.TagStringColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TagString\' in table \'TagRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTagRecord.TagStringColumn] = value;
                }
            }

        }

        [global::System.Serializable()]
        public partial class AlarmRecordDataTable : global::System.Data.TypedTableBase<AlarmRecordRow> {
            /// <summary>
            /// Cached columns: the Log link, a site, an alarm type and an alarm value.
            /// </summary>
            private global::System.Data.DataColumn columnLogIndex;
            private global::System.Data.DataColumn columnSite;
            private global::System.Data.DataColumn columnAlarmType;
            private global::System.Data.DataColumn columnAlarmValue;

            public AlarmRecordDataTable() {
                this.TableName = "AlarmRecord";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal AlarmRecordDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            protected AlarmRecordDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            public global::System.Data.DataColumn LogIndexColumn {
                get {
                    return this.columnLogIndex;
                }
            }

            /// <summary>
            /// Site here is an int, like Sensor.Site, but no relation joins the two tables.
            /// </summary>
            public global::System.Data.DataColumn SiteColumn {
                get {
                    return this.columnSite;
                }
            }

            /// <summary>
            /// AlarmType is kept as a plain int, and this table defines no meaning for its values.
            /// </summary>
            public global::System.Data.DataColumn AlarmTypeColumn {
                get {
                    return this.columnAlarmType;
                }
            }

            public global::System.Data.DataColumn AlarmValueColumn {
                get {
                    return this.columnAlarmValue;
                }
            }

            public void AddAlarmRecordRow(AlarmRecordRow row) {
                this.Rows.Add(row);
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new AlarmRecordDataTable();
            }

            internal void InitVars() {
                this.columnLogIndex = base.Columns["LogIndex"];
                this.columnSite = base.Columns["Site"];
                this.columnAlarmType = base.Columns["AlarmType"];
                this.columnAlarmValue = base.Columns["AlarmValue"];
            }

            private void InitClass() {
                this.columnLogIndex = new global::System.Data.DataColumn("LogIndex", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLogIndex);
                this.columnSite = new global::System.Data.DataColumn("Site", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSite);
                this.columnAlarmType = new global::System.Data.DataColumn("AlarmType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlarmType);
                // AlarmValue is a double.
                this.columnAlarmValue = new global::System.Data.DataColumn("AlarmValue", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlarmValue);
            }

            public AlarmRecordRow NewAlarmRecordRow() {
                return ((AlarmRecordRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new AlarmRecordRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(AlarmRecordRow);
            }

        }

        public partial class AlarmRecordRow : global::System.Data.DataRow {
            private AlarmRecordDataTable tableAlarmRecord;

            internal AlarmRecordRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableAlarmRecord = ((AlarmRecordDataTable)(this.Table));
            }

            public int LogIndex {
                get {
                    try {
                        return ((int)(this[this.tableAlarmRecord.LogIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LogIndex\' in table \'AlarmRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAlarmRecord.LogIndexColumn] = value;
                }
            }

            public int Site {
                get {
                    try {
                        return ((int)(this[this.tableAlarmRecord.SiteColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Site\' in table \'AlarmRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAlarmRecord.SiteColumn] = value;
                }
            }

            public int AlarmType {
                get {
                    try {
                        return ((int)(this[this.tableAlarmRecord.AlarmTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AlarmType\' in table \'AlarmRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAlarmRecord.AlarmTypeColumn] = value;
                }
            }

            /// <summary>
            /// Returns the stored double. An unset value throws rather than reading as 0.
            /// </summary>
            public double AlarmValue {
                get {
                    try {
                        return ((double)(this[this.tableAlarmRecord.AlarmValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AlarmValue\' in table \'AlarmRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAlarmRecord.AlarmValueColumn] = value;
                }
            }

        }

        [global::System.Serializable()]
        public partial class GenericRecordDataTable : global::System.Data.TypedTableBase<GenericRecordRow> {
            /// <summary>
            /// Cached columns: the Log link, a byte code, a byte of data and a text.
            /// </summary>
            private global::System.Data.DataColumn columnLogIndex;
            private global::System.Data.DataColumn columnEventCode;
            private global::System.Data.DataColumn columnEventData;
            private global::System.Data.DataColumn columnEventString;

            public GenericRecordDataTable() {
                this.TableName = "GenericRecord";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal GenericRecordDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            protected GenericRecordDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            public global::System.Data.DataColumn LogIndexColumn {
                get {
                    return this.columnLogIndex;
                }
            }

            public global::System.Data.DataColumn EventCodeColumn {
                get {
                    return this.columnEventCode;
                }
            }

            public global::System.Data.DataColumn EventDataColumn {
                get {
                    return this.columnEventData;
                }
            }

            public global::System.Data.DataColumn EventStringColumn {
                get {
                    return this.columnEventString;
                }
            }

            public void AddGenericRecordRow(GenericRecordRow row) {
                this.Rows.Add(row);
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new GenericRecordDataTable();
            }

            internal void InitVars() {
                this.columnLogIndex = base.Columns["LogIndex"];
                this.columnEventCode = base.Columns["EventCode"];
                this.columnEventData = base.Columns["EventData"];
                this.columnEventString = base.Columns["EventString"];
            }

            private void InitClass() {
                this.columnLogIndex = new global::System.Data.DataColumn("LogIndex", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLogIndex);
                // EventCode and EventData are bytes, each 0 to 255.
                this.columnEventCode = new global::System.Data.DataColumn("EventCode", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEventCode);
                this.columnEventData = new global::System.Data.DataColumn("EventData", typeof(byte), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEventData);
                // EventString is free text stored beside the two bytes.
                this.columnEventString = new global::System.Data.DataColumn("EventString", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEventString);
            }

            public GenericRecordRow NewGenericRecordRow() {
                return ((GenericRecordRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new GenericRecordRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(GenericRecordRow);
            }

        }

        public partial class GenericRecordRow : global::System.Data.DataRow {
            private GenericRecordDataTable tableGenericRecord;

            internal GenericRecordRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableGenericRecord = ((GenericRecordDataTable)(this.Table));
            }

            public int LogIndex {
                get {
                    try {
                        return ((int)(this[this.tableGenericRecord.LogIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LogIndex\' in table \'GenericRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGenericRecord.LogIndexColumn] = value;
                }
            }

            /// <summary>
            /// Returns the byte as stored, 0 to 255.
            /// </summary>
            public byte EventCode {
                get {
                    try {
                        return ((byte)(this[this.tableGenericRecord.EventCodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EventCode\' in table \'GenericRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGenericRecord.EventCodeColumn] = value;
                }
            }

            public byte EventData {
                get {
                    try {
                        return ((byte)(this[this.tableGenericRecord.EventDataColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EventData\' in table \'GenericRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGenericRecord.EventDataColumn] = value;
                }
            }

            public string EventString {
                get {
                    try {
                        return ((string)(this[this.tableGenericRecord.EventStringColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EventString\' in table \'GenericRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGenericRecord.EventStringColumn] = value;
                }
            }

        }

        [global::System.Serializable()]
        public partial class OffRecordMMADataTable : global::System.Data.TypedTableBase<OffRecordMMARow> {
            /// <summary>
            /// Six cached columns. OffRecordNonMM declares the same six names and types.
            /// </summary>
            private global::System.Data.DataColumn columnLogIndex;
            private global::System.Data.DataColumn columnMode;
            private global::System.Data.DataColumn columnErrorCode;
            private global::System.Data.DataColumn columnBatteryType;
            private global::System.Data.DataColumn columnBatteryHours;
            private global::System.Data.DataColumn columnBatteryVolts;

            public OffRecordMMADataTable() {
                this.TableName = "OffRecordMMA";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal OffRecordMMADataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            protected OffRecordMMADataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Child key of FK_Log_OffRecordMMA.
            /// </summary>
            public global::System.Data.DataColumn LogIndexColumn {
                get {
                    return this.columnLogIndex;
                }
            }

            public global::System.Data.DataColumn ModeColumn {
                get {
                    return this.columnMode;
                }
            }

            public global::System.Data.DataColumn ErrorCodeColumn {
                get {
                    return this.columnErrorCode;
                }
            }

            public global::System.Data.DataColumn BatteryTypeColumn {
                get {
                    return this.columnBatteryType;
                }
            }

            public global::System.Data.DataColumn BatteryHoursColumn {
                get {
                    return this.columnBatteryHours;
                }
            }

            public global::System.Data.DataColumn BatteryVoltsColumn {
                get {
                    return this.columnBatteryVolts;
                }
            }

            /// <summary>
            /// Like every Log child, added rows are not checked for a matching Log row.
            /// </summary>
            public void AddOffRecordMMARow(OffRecordMMARow row) {
                this.Rows.Add(row);
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new OffRecordMMADataTable();
            }

            internal void InitVars() {
                this.columnLogIndex = base.Columns["LogIndex"];
                this.columnMode = base.Columns["Mode"];
                this.columnErrorCode = base.Columns["ErrorCode"];
                this.columnBatteryType = base.Columns["BatteryType"];
                this.columnBatteryHours = base.Columns["BatteryHours"];
                this.columnBatteryVolts = base.Columns["BatteryVolts"];
            }

            private void InitClass() {
                this.columnLogIndex = new global::System.Data.DataColumn("LogIndex", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLogIndex);
                // Mode, ErrorCode and BatteryType are ints with no fixed range.
                this.columnMode = new global::System.Data.DataColumn("Mode", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMode);
                this.columnErrorCode = new global::System.Data.DataColumn("ErrorCode", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnErrorCode);
                this.columnBatteryType = new global::System.Data.DataColumn("BatteryType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBatteryType);
                // BatteryHours and BatteryVolts are floats, holding about seven significant
                // digits: 12345.678 is stored as roughly 12345.68.
                this.columnBatteryHours = new global::System.Data.DataColumn("BatteryHours", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBatteryHours);
                this.columnBatteryVolts = new global::System.Data.DataColumn("BatteryVolts", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBatteryVolts);
            }

            public OffRecordMMARow NewOffRecordMMARow() {
                return ((OffRecordMMARow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new OffRecordMMARow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(OffRecordMMARow);
            }

        }

        public partial class OffRecordMMARow : global::System.Data.DataRow {
            private OffRecordMMADataTable tableOffRecordMMA;

            internal OffRecordMMARow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableOffRecordMMA = ((OffRecordMMADataTable)(this.Table));
            }

            public int LogIndex {
                get {
                    try {
                        return ((int)(this[this.tableOffRecordMMA.LogIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LogIndex\' in table \'OffRecordMMA\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOffRecordMMA.LogIndexColumn] = value;
                }
            }

            public int Mode {
                get {
                    try {
                        return ((int)(this[this.tableOffRecordMMA.ModeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Mode\' in table \'OffRecordMMA\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOffRecordMMA.ModeColumn] = value;
                }
            }

            public int ErrorCode {
                get {
                    try {
                        return ((int)(this[this.tableOffRecordMMA.ErrorCodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ErrorCode\' in table \'OffRecordMMA\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOffRecordMMA.ErrorCodeColumn] = value;
                }
            }

            public int BatteryType {
                get {
                    try {
                        return ((int)(this[this.tableOffRecordMMA.BatteryTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BatteryType\' in table \'OffRecordMMA\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOffRecordMMA.BatteryTypeColumn] = value;
                }
            }

            /// <summary>
            /// Returns a float. Widening it to double keeps the float's error; for example, 3.7f
            /// becomes 3.700000047683716 as a double.
            /// </summary>
            public float BatteryHours {
                get {
                    try {
                        return ((float)(this[this.tableOffRecordMMA.BatteryHoursColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BatteryHours\' in table \'OffRecordMMA\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOffRecordMMA.BatteryHoursColumn] = value;
                }
            }

            public float BatteryVolts {
                get {
                    try {
                        return ((float)(this[this.tableOffRecordMMA.BatteryVoltsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BatteryVolts\' in table \'OffRecordMMA\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOffRecordMMA.BatteryVoltsColumn] = value;
                }
            }

        }

        [global::System.Serializable()]
        public partial class OffRecordMMCDataTable : global::System.Data.TypedTableBase<OffRecordMMCRow> {
            /// <summary>
            /// Cached columns: the Log link and four double bounds.
            /// </summary>
            private global::System.Data.DataColumn columnLogIndex;
            private global::System.Data.DataColumn columnTemperatureMin;
            private global::System.Data.DataColumn columnTemperatureMax;
            private global::System.Data.DataColumn columnPressureMin;
            private global::System.Data.DataColumn columnPressureMax;

            public OffRecordMMCDataTable() {
                this.TableName = "OffRecordMMC";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal OffRecordMMCDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            protected OffRecordMMCDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Child key of FK_Log_OffRecordMMC.
            /// </summary>
            public global::System.Data.DataColumn LogIndexColumn {
                get {
                    return this.columnLogIndex;
                }
            }

            public global::System.Data.DataColumn TemperatureMinColumn {
                get {
                    return this.columnTemperatureMin;
                }
            }

            public global::System.Data.DataColumn TemperatureMaxColumn {
                get {
                    return this.columnTemperatureMax;
                }
            }

            public global::System.Data.DataColumn PressureMinColumn {
                get {
                    return this.columnPressureMin;
                }
            }

            public global::System.Data.DataColumn PressureMaxColumn {
                get {
                    return this.columnPressureMax;
                }
            }

            public void AddOffRecordMMCRow(OffRecordMMCRow row) {
                this.Rows.Add(row);
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new OffRecordMMCDataTable();
            }

            internal void InitVars() {
                this.columnLogIndex = base.Columns["LogIndex"];
                this.columnTemperatureMin = base.Columns["TemperatureMin"];
                this.columnTemperatureMax = base.Columns["TemperatureMax"];
                this.columnPressureMin = base.Columns["PressureMin"];
                this.columnPressureMax = base.Columns["PressureMax"];
            }

            private void InitClass() {
                this.columnLogIndex = new global::System.Data.DataColumn("LogIndex", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLogIndex);
                // No rule ties the min and max columns together, so a row may hold a
                // TemperatureMin above its TemperatureMax.
                this.columnTemperatureMin = new global::System.Data.DataColumn("TemperatureMin", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTemperatureMin);
                this.columnTemperatureMax = new global::System.Data.DataColumn("TemperatureMax", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTemperatureMax);
                this.columnPressureMin = new global::System.Data.DataColumn("PressureMin", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPressureMin);
                this.columnPressureMax = new global::System.Data.DataColumn("PressureMax", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPressureMax);
            }

            public OffRecordMMCRow NewOffRecordMMCRow() {
                return ((OffRecordMMCRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new OffRecordMMCRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(OffRecordMMCRow);
            }

        }

        public partial class OffRecordMMCRow : global::System.Data.DataRow {
            private OffRecordMMCDataTable tableOffRecordMMC;

            internal OffRecordMMCRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableOffRecordMMC = ((OffRecordMMCDataTable)(this.Table));
            }

            public int LogIndex {
                get {
                    try {
                        return ((int)(this[this.tableOffRecordMMC.LogIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LogIndex\' in table \'OffRecordMMC\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOffRecordMMC.LogIndexColumn] = value;
                }
            }

            /// <summary>
            /// Returns the stored minimum, or throws StrongTypingException when it is unset.
            /// </summary>
            public double TemperatureMin {
                get {
                    try {
                        return ((double)(this[this.tableOffRecordMMC.TemperatureMinColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TemperatureMin\' in table \'OffRecordMMC\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOffRecordMMC.TemperatureMinColumn] = value;
                }
            }

            public double TemperatureMax {
                get {
                    try {
                        return ((double)(this[this.tableOffRecordMMC.TemperatureMaxColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TemperatureMax\' in table \'OffRecordMMC\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOffRecordMMC.TemperatureMaxColumn] = value;
                }
            }

            public double PressureMin {
                get {
                    try {
                        return ((double)(this[this.tableOffRecordMMC.PressureMinColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'PressureMin\' in table \'OffRecordMMC\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOffRecordMMC.PressureMinColumn] = value;
                }
            }

            public double PressureMax {
                get {
                    try {
                        return ((double)(this[this.tableOffRecordMMC.PressureMaxColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'PressureMax\' in table \'OffRecordMMC\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOffRecordMMC.PressureMaxColumn] = value;
                }
            }

        }

        [global::System.Serializable()]
        public partial class OffRecordNonMMDataTable : global::System.Data.TypedTableBase<OffRecordNonMMRow> {
            /// <summary>
            /// The same six columns as OffRecordMMA, but in a table of its own with its own
            /// relation, FK_Log_OffRecordNonMM.
            /// </summary>
            private global::System.Data.DataColumn columnLogIndex;
            private global::System.Data.DataColumn columnMode;
            private global::System.Data.DataColumn columnErrorCode;
            private global::System.Data.DataColumn columnBatteryType;
            private global::System.Data.DataColumn columnBatteryHours;
            private global::System.Data.DataColumn columnBatteryVolts;

            public OffRecordNonMMDataTable() {
                this.TableName = "OffRecordNonMM";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal OffRecordNonMMDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            protected OffRecordNonMMDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Child key of FK_Log_OffRecordNonMM.
            /// </summary>
            public global::System.Data.DataColumn LogIndexColumn {
                get {
                    return this.columnLogIndex;
                }
            }

            public global::System.Data.DataColumn ModeColumn {
                get {
                    return this.columnMode;
                }
            }

            public global::System.Data.DataColumn ErrorCodeColumn {
                get {
                    return this.columnErrorCode;
                }
            }

            public global::System.Data.DataColumn BatteryTypeColumn {
                get {
                    return this.columnBatteryType;
                }
            }

            public global::System.Data.DataColumn BatteryHoursColumn {
                get {
                    return this.columnBatteryHours;
                }
            }

            public global::System.Data.DataColumn BatteryVoltsColumn {
                get {
                    return this.columnBatteryVolts;
                }
            }

            public void AddOffRecordNonMMRow(OffRecordNonMMRow row) {
                this.Rows.Add(row);
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new OffRecordNonMMDataTable();
            }

            internal void InitVars() {
                this.columnLogIndex = base.Columns["LogIndex"];
                this.columnMode = base.Columns["Mode"];
                this.columnErrorCode = base.Columns["ErrorCode"];
                this.columnBatteryType = base.Columns["BatteryType"];
                this.columnBatteryHours = base.Columns["BatteryHours"];
                this.columnBatteryVolts = base.Columns["BatteryVolts"];
            }

            private void InitClass() {
                this.columnLogIndex = new global::System.Data.DataColumn("LogIndex", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLogIndex);
                this.columnMode = new global::System.Data.DataColumn("Mode", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMode);
                this.columnErrorCode = new global::System.Data.DataColumn("ErrorCode", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnErrorCode);
                this.columnBatteryType = new global::System.Data.DataColumn("BatteryType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBatteryType);
                // Floats again, with about seven significant digits for hours and volts.
                this.columnBatteryHours = new global::System.Data.DataColumn("BatteryHours", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBatteryHours);
                this.columnBatteryVolts = new global::System.Data.DataColumn("BatteryVolts", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBatteryVolts);
            }

            public OffRecordNonMMRow NewOffRecordNonMMRow() {
                return ((OffRecordNonMMRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new OffRecordNonMMRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(OffRecordNonMMRow);
            }

        }

        public partial class OffRecordNonMMRow : global::System.Data.DataRow {
            private OffRecordNonMMDataTable tableOffRecordNonMM;

            internal OffRecordNonMMRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableOffRecordNonMM = ((OffRecordNonMMDataTable)(this.Table));
            }

            public int LogIndex {
                get {
                    try {
                        return ((int)(this[this.tableOffRecordNonMM.LogIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LogIndex\' in table \'OffRecordNonMM\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOffRecordNonMM.LogIndexColumn] = value;
                }
            }

            public int Mode {
                get {
                    try {
                        return ((int)(this[this.tableOffRecordNonMM.ModeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Mode\' in table \'OffRecordNonMM\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOffRecordNonMM.ModeColumn] = value;
                }
            }

            /// <summary>
            /// ErrorCode returns the stored int unchanged.
            /// </summary>
            public int ErrorCode {
                get {
                    try {
                        return ((int)(this[this.tableOffRecordNonMM.ErrorCodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ErrorCode\' in table \'OffRecordNonMM\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOffRecordNonMM.ErrorCodeColumn] = value;
                }
            }

            public int BatteryType {
                get {
                    try {
                        return ((int)(this[this.tableOffRecordNonMM.BatteryTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BatteryType\' in table \'OffRecordNonMM\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOffRecordNonMM.BatteryTypeColumn] = value;
                }
            }

            public float BatteryHours {
                get {
                    try {
                        return ((float)(this[this.tableOffRecordNonMM.BatteryHoursColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BatteryHours\' in table \'OffRecordNonMM\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOffRecordNonMM.BatteryHoursColumn] = value;
                }
            }

            public float BatteryVolts {
                get {
                    try {
                        return ((float)(this[this.tableOffRecordNonMM.BatteryVoltsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BatteryVolts\' in table \'OffRecordNonMM\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOffRecordNonMM.BatteryVoltsColumn] = value;
                }
            }

        }

        [global::System.Serializable()]
        public partial class OnRecordDataTable : global::System.Data.TypedTableBase<OnRecordRow> {
            /// <summary>
            /// Six cached columns. PumpStatus takes the place that ErrorCode has in the off-record
            /// tables.
            /// </summary>
            private global::System.Data.DataColumn columnLogIndex;
            private global::System.Data.DataColumn columnMode;
            private global::System.Data.DataColumn columnPumpStatus;
            private global::System.Data.DataColumn columnBatteryType;
            private global::System.Data.DataColumn columnBatteryHours;
            private global::System.Data.DataColumn columnBatteryVolts;

            public OnRecordDataTable() {
                this.TableName = "OnRecord";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal OnRecordDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            protected OnRecordDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Child key of FK_Log_OnRecord.
            /// </summary>
            public global::System.Data.DataColumn LogIndexColumn {
                get {
                    return this.columnLogIndex;
                }
            }

            public global::System.Data.DataColumn ModeColumn {
                get {
                    return this.columnMode;
                }
            }

            public global::System.Data.DataColumn PumpStatusColumn {
                get {
                    return this.columnPumpStatus;
                }
            }

            public global::System.Data.DataColumn BatteryTypeColumn {
                get {
                    return this.columnBatteryType;
                }
            }

            public global::System.Data.DataColumn BatteryHoursColumn {
                get {
                    return this.columnBatteryHours;
                }
            }

            public global::System.Data.DataColumn BatteryVoltsColumn {
                get {
                    return this.columnBatteryVolts;
                }
            }

            public void AddOnRecordRow(OnRecordRow row) {
                this.Rows.Add(row);
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new OnRecordDataTable();
            }

            internal void InitVars() {
                this.columnLogIndex = base.Columns["LogIndex"];
                this.columnMode = base.Columns["Mode"];
                this.columnPumpStatus = base.Columns["PumpStatus"];
                this.columnBatteryType = base.Columns["BatteryType"];
                this.columnBatteryHours = base.Columns["BatteryHours"];
                this.columnBatteryVolts = base.Columns["BatteryVolts"];
            }

            private void InitClass() {
                this.columnLogIndex = new global::System.Data.DataColumn("LogIndex", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLogIndex);
                this.columnMode = new global::System.Data.DataColumn("Mode", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMode);
                // PumpStatus is an int with no fixed range.
                this.columnPumpStatus = new global::System.Data.DataColumn("PumpStatus", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPumpStatus);
                this.columnBatteryType = new global::System.Data.DataColumn("BatteryType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBatteryType);
                this.columnBatteryHours = new global::System.Data.DataColumn("BatteryHours", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBatteryHours);
                this.columnBatteryVolts = new global::System.Data.DataColumn("BatteryVolts", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBatteryVolts);
            }

            public OnRecordRow NewOnRecordRow() {
                return ((OnRecordRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new OnRecordRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(OnRecordRow);
            }

        }

        public partial class OnRecordRow : global::System.Data.DataRow {
            private OnRecordDataTable tableOnRecord;

            internal OnRecordRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableOnRecord = ((OnRecordDataTable)(this.Table));
            }

            public int LogIndex {
                get {
                    try {
                        return ((int)(this[this.tableOnRecord.LogIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LogIndex\' in table \'OnRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOnRecord.LogIndexColumn] = value;
                }
            }

            public int Mode {
                get {
                    try {
                        return ((int)(this[this.tableOnRecord.ModeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Mode\' in table \'OnRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOnRecord.ModeColumn] = value;
                }
            }

            /// <summary>
            /// Returns the stored status number, or throws StrongTypingException when it is unset.
            /// </summary>
            public int PumpStatus {
                get {
                    try {
                        return ((int)(this[this.tableOnRecord.PumpStatusColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'PumpStatus\' in table \'OnRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOnRecord.PumpStatusColumn] = value;
                }
            }

            public int BatteryType {
                get {
                    try {
                        return ((int)(this[this.tableOnRecord.BatteryTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BatteryType\' in table \'OnRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOnRecord.BatteryTypeColumn] = value;
                }
            }

            public float BatteryHours {
                get {
                    try {
                        return ((float)(this[this.tableOnRecord.BatteryHoursColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BatteryHours\' in table \'OnRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOnRecord.BatteryHoursColumn] = value;
                }
            }

            public float BatteryVolts {
                get {
                    try {
                        return ((float)(this[this.tableOnRecord.BatteryVoltsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BatteryVolts\' in table \'OnRecord\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOnRecord.BatteryVoltsColumn] = value;
                }
            }

        }

        [global::System.Serializable()]
        public partial class OffRecordMMBDataTable : global::System.Data.TypedTableBase<global::System.Data.DataRow> {
            /// <summary>
            /// Only the Log link column; rows are plain DataRow objects.
            /// </summary>
            private global::System.Data.DataColumn columnLogIndex;

            public OffRecordMMBDataTable() {
                this.TableName = "OffRecordMMB";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal OffRecordMMBDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            protected OffRecordMMBDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Child key of FK_Log_OffRecordMMB, and the only column this table has.
            /// </summary>
            public global::System.Data.DataColumn LogIndexColumn {
                get {
                    return this.columnLogIndex;
                }
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new OffRecordMMBDataTable();
            }

            internal void InitVars() {
                this.columnLogIndex = base.Columns["LogIndex"];
            }

            private void InitClass() {
                this.columnLogIndex = new global::System.Data.DataColumn("LogIndex", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLogIndex);
            }

        }

        [global::System.Serializable()]
        public partial class LogDataTable : global::System.Data.TypedTableBase<LogRow> {
            /// <summary>
            /// Cached columns: the auto-numbered Index plus a hint, a time stamp, a record type and
            /// an interval.
            /// </summary>
            private global::System.Data.DataColumn columnIndex;
            private global::System.Data.DataColumn columnHint;
            private global::System.Data.DataColumn columnTimeStamp;
            private global::System.Data.DataColumn columnRecordType;
            private global::System.Data.DataColumn columnRecordInterval;

            /// <summary>
            /// Named "Log", the name the set's InitVars looks up.
            /// </summary>
            public LogDataTable() {
                this.TableName = "Log";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal LogDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            protected LogDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Index is the parent key of the ten FK_Log_ relations. A record row joins a Log row
            /// when its LogIndex equals this Index.
            /// </summary>
            public global::System.Data.DataColumn IndexColumn {
                get {
                    return this.columnIndex;
                }
            }

            public global::System.Data.DataColumn HintColumn {
                get {
                    return this.columnHint;
                }
            }

            public global::System.Data.DataColumn TimeStampColumn {
                get {
                    return this.columnTimeStamp;
                }
            }

            public global::System.Data.DataColumn RecordTypeColumn {
                get {
                    return this.columnRecordType;
                }
            }

            public global::System.Data.DataColumn RecordIntervalColumn {
                get {
                    return this.columnRecordInterval;
                }
            }

            /// <summary>
            /// Adding a row whose Index repeats an existing one fails with a ConstraintException.
            /// </summary>
            public void AddLogRow(LogRow row) {
                this.Rows.Add(row);
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new LogDataTable();
            }

            internal void InitVars() {
                this.columnIndex = base.Columns["Index"];
                this.columnHint = base.Columns["Hint"];
                this.columnTimeStamp = base.Columns["TimeStamp"];
                this.columnRecordType = base.Columns["RecordType"];
                this.columnRecordInterval = base.Columns["RecordInterval"];
            }

            private void InitClass() {
                // Numbered like Instrument.Index but with its own counter, so the first Log row
                // gets 1 however many instrument rows exist.
                this.columnIndex = new global::System.Data.DataColumn("Index", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIndex);
                this.columnIndex.AutoIncrement = true;
                this.columnIndex.AutoIncrementSeed = 1;
                this.columnIndex.AllowDBNull = false;
                // Unique adds the UniqueConstraint that EnforceConstraints checks for Log.
                this.columnIndex.Unique = true;
                this.columnHint = new global::System.Data.DataColumn("Hint", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHint);
                // TimeStamp is a DateTime with no ordering rule, so Rows keeps Log rows in the
                // order they were added, not sorted by time.
                this.columnTimeStamp = new global::System.Data.DataColumn("TimeStamp", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTimeStamp);
                // RecordType and RecordInterval are ints. Nothing in the schema ties a RecordType
                // value to one of the record tables.
                this.columnRecordType = new global::System.Data.DataColumn("RecordType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRecordType);
                this.columnRecordInterval = new global::System.Data.DataColumn("RecordInterval", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRecordInterval);
            }

            public LogRow NewLogRow() {
                return ((LogRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new LogRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(LogRow);
            }

        }

        public partial class LogRow : global::System.Data.DataRow {
            private LogDataTable tableLog;

            internal LogRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableLog = ((LogDataTable)(this.Table));
            }

            /// <summary>
            /// Index reads the number the counter gave the row, or one that was assigned to it.
            /// </summary>
            public int Index {
                get {
                    try {
                        return ((int)(this[this.tableLog.IndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Index\' in table \'Log\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableLog.IndexColumn] = value;
                }
            }

            public string Hint {
                get {
                    try {
                        return ((string)(this[this.tableLog.HintColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Hint\' in table \'Log\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableLog.HintColumn] = value;
                }
            }

            /// <summary>
            /// An unset TimeStamp throws StrongTypingException.
            /// </summary>
            public global::System.DateTime TimeStamp {
                get {
                    try {
                        return ((global::System.DateTime)(this[this.tableLog.TimeStampColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TimeStamp\' in table \'Log\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableLog.TimeStampColumn] = value;
                }
            }

            public int RecordType {
                get {
                    try {
                        return ((int)(this[this.tableLog.RecordTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RecordType\' in table \'Log\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableLog.RecordTypeColumn] = value;
                }
            }

            /// <summary>
            /// RecordInterval is returned as stored; its unit is not part of the schema.
            /// </summary>
            public int RecordInterval {
                get {
                    try {
                        return ((int)(this[this.tableLog.RecordIntervalColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RecordInterval\' in table \'Log\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableLog.RecordIntervalColumn] = value;
                }
            }

        }

        [global::System.Serializable()]
        public partial class GeneralOptionsDataTable : global::System.Data.TypedTableBase<GeneralOptionsRow> {
            /// <summary>
            /// Thirteen cached columns: the instrument link, a text ByteData and eleven option
            /// columns.
            /// </summary>
            private global::System.Data.DataColumn columnInstrumentIndex;
            private global::System.Data.DataColumn columnByteData;
            private global::System.Data.DataColumn columnAskAlternateLanguage;
            private global::System.Data.DataColumn columnAutoCalEnable;
            private global::System.Data.DataColumn columnCalibrateLockout;
            private global::System.Data.DataColumn columnFreshAirSetup;
            private global::System.Data.DataColumn columnLelUnits;
            private global::System.Data.DataColumn columnMilitaryTime;
            private global::System.Data.DataColumn columnOperatingBeep;
            private global::System.Data.DataColumn columnSafeLED;
            private global::System.Data.DataColumn columnSensorAutoConfig;
            private global::System.Data.DataColumn columnShowLastCalDate;
            private global::System.Data.DataColumn columnSimpleCal;

            public GeneralOptionsDataTable() {
                this.TableName = "GeneralOptions";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal GeneralOptionsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            protected GeneralOptionsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Child key of Instrument_GeneralOptions.
            /// </summary>
            public global::System.Data.DataColumn InstrumentIndexColumn {
                get {
                    return this.columnInstrumentIndex;
                }
            }

            public global::System.Data.DataColumn ByteDataColumn {
                get {
                    return this.columnByteData;
                }
            }

            public global::System.Data.DataColumn AskAlternateLanguageColumn {
                get {
                    return this.columnAskAlternateLanguage;
                }
            }

            public global::System.Data.DataColumn AutoCalEnableColumn {
                get {
                    return this.columnAutoCalEnable;
                }
            }

            public global::System.Data.DataColumn CalibrateLockoutColumn {
                get {
                    return this.columnCalibrateLockout;
                }
            }

            public global::System.Data.DataColumn FreshAirSetupColumn {
                get {
                    return this.columnFreshAirSetup;
                }
            }

            public global::System.Data.DataColumn LelUnitsColumn {
                get {
                    return this.columnLelUnits;
                }
            }

            public global::System.Data.DataColumn MilitaryTimeColumn {
                get {
                    return this.columnMilitaryTime;
                }
            }

            public global::System.Data.DataColumn OperatingBeepColumn {
                get {
                    return this.columnOperatingBeep;
                }
            }

            public global::System.Data.DataColumn SafeLEDColumn {
                get {
                    return this.columnSafeLED;
                }
            }

            public global::System.Data.DataColumn SensorAutoConfigColumn {
                get {
                    return this.columnSensorAutoConfig;
                }
            }

            public global::System.Data.DataColumn ShowLastCalDateColumn {
                get {
                    return this.columnShowLastCalDate;
                }
            }

            public global::System.Data.DataColumn SimpleCalColumn {
                get {
                    return this.columnSimpleCal;
                }
            }

            /// <summary>
            /// Nothing limits an instrument to one GeneralOptions row.
            /// </summary>
            public void AddGeneralOptionsRow(GeneralOptionsRow row) {
                this.Rows.Add(row);
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new GeneralOptionsDataTable();
            }

            internal void InitVars() {
                this.columnInstrumentIndex = base.Columns["InstrumentIndex"];
                this.columnByteData = base.Columns["ByteData"];
                this.columnAskAlternateLanguage = base.Columns["AskAlternateLanguage"];
                this.columnAutoCalEnable = base.Columns["AutoCalEnable"];
                this.columnCalibrateLockout = base.Columns["CalibrateLockout"];
                this.columnFreshAirSetup = base.Columns["FreshAirSetup"];
                this.columnLelUnits = base.Columns["LelUnits"];
                this.columnMilitaryTime = base.Columns["MilitaryTime"];
                this.columnOperatingBeep = base.Columns["OperatingBeep"];
                this.columnSafeLED = base.Columns["SafeLED"];
                this.columnSensorAutoConfig = base.Columns["SensorAutoConfig"];
                this.columnShowLastCalDate = base.Columns["ShowLastCalDate"];
                this.columnSimpleCal = base.Columns["SimpleCal"];
            }

            private void InitClass() {
                this.columnInstrumentIndex = new global::System.Data.DataColumn("InstrumentIndex", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInstrumentIndex);
                // ByteData and every option column are strings, so even on/off options are stored
                // as text and must be compared as text.
                this.columnByteData = new global::System.Data.DataColumn("ByteData", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnByteData);
                this.columnAskAlternateLanguage = new global::System.Data.DataColumn("AskAlternateLanguage", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAskAlternateLanguage);
                this.columnAutoCalEnable = new global::System.Data.DataColumn("AutoCalEnable", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAutoCalEnable);
                this.columnCalibrateLockout = new global::System.Data.DataColumn("CalibrateLockout", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCalibrateLockout);
                this.columnFreshAirSetup = new global::System.Data.DataColumn("FreshAirSetup", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFreshAirSetup);
                this.columnLelUnits = new global::System.Data.DataColumn("LelUnits", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLelUnits);
                this.columnMilitaryTime = new global::System.Data.DataColumn("MilitaryTime", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMilitaryTime);
                this.columnOperatingBeep = new global::System.Data.DataColumn("OperatingBeep", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOperatingBeep);
                this.columnSafeLED = new global::System.Data.DataColumn("SafeLED", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSafeLED);
                this.columnSensorAutoConfig = new global::System.Data.DataColumn("SensorAutoConfig", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSensorAutoConfig);
                this.columnShowLastCalDate = new global::System.Data.DataColumn("ShowLastCalDate", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnShowLastCalDate);
                this.columnSimpleCal = new global::System.Data.DataColumn("SimpleCal", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSimpleCal);
            }

            public GeneralOptionsRow NewGeneralOptionsRow() {
                return ((GeneralOptionsRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new GeneralOptionsRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(GeneralOptionsRow);
            }

        }

        public partial class GeneralOptionsRow : global::System.Data.DataRow {
            private GeneralOptionsDataTable tableGeneralOptions;

            internal GeneralOptionsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableGeneralOptions = ((GeneralOptionsDataTable)(this.Table));
            }

            public int InstrumentIndex {
                get {
                    try {
                        return ((int)(this[this.tableGeneralOptions.InstrumentIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'InstrumentIndex\' in table \'GeneralOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralOptions.InstrumentIndexColumn] = value;
                }
            }

            public string ByteData {
                get {
                    try {
                        return ((string)(this[this.tableGeneralOptions.ByteDataColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ByteData\' in table \'GeneralOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralOptions.ByteDataColumn] = value;
                }
            }

            /// <summary>
            /// Returns the option's text as stored. An unset option throws instead of returning an
            /// empty string.
            /// </summary>
            public string AskAlternateLanguage {
                get {
                    try {
                        return ((string)(this[this.tableGeneralOptions.AskAlternateLanguageColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AskAlternateLanguage\' in table \'GeneralOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralOptions.AskAlternateLanguageColumn] = value;
                }
            }

            public string AutoCalEnable {
                get {
                    try {
                        return ((string)(this[this.tableGeneralOptions.AutoCalEnableColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AutoCalEnable\' in table \'GeneralOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralOptions.AutoCalEnableColumn] = value;
                }
            }

            public string CalibrateLockout {
                get {
                    try {
                        return ((string)(this[this.tableGeneralOptions.CalibrateLockoutColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CalibrateLockout\' in table \'GeneralOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralOptions.CalibrateLockoutColumn] = value;
                }
            }

            public string FreshAirSetup {
                get {
                    try {
                        return ((string)(this[this.tableGeneralOptions.FreshAirSetupColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FreshAirSetup\' in table \'GeneralOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralOptions.FreshAirSetupColumn] = value;
                }
            }

            public string LelUnits {
                get {
                    try {
                        return ((string)(this[this.tableGeneralOptions.LelUnitsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LelUnits\' in table \'GeneralOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralOptions.LelUnitsColumn] = value;
                }
            }

            public string MilitaryTime {
                get {
                    try {
                        return ((string)(this[this.tableGeneralOptions.MilitaryTimeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MilitaryTime\' in table \'GeneralOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralOptions.MilitaryTimeColumn] = value;
                }
            }

            public string OperatingBeep {
                get {
                    try {
                        return ((string)(this[this.tableGeneralOptions.OperatingBeepColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'OperatingBeep\' in table \'GeneralOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralOptions.OperatingBeepColumn] = value;
                }
            }

            public string SafeLED {
                get {
                    try {
                        return ((string)(this[this.tableGeneralOptions.SafeLEDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SafeLED\' in table \'GeneralOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralOptions.SafeLEDColumn] = value;
                }
            }

            public string SensorAutoConfig {
                get {
                    try {
                        return ((string)(this[this.tableGeneralOptions.SensorAutoConfigColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SensorAutoConfig\' in table \'GeneralOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralOptions.SensorAutoConfigColumn] = value;
                }
            }

            public string ShowLastCalDate {
                get {
                    try {
                        return ((string)(this[this.tableGeneralOptions.ShowLastCalDateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ShowLastCalDate\' in table \'GeneralOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralOptions.ShowLastCalDateColumn] = value;
                }
            }

            public string SimpleCal {
                get {
                    try {
                        return ((string)(this[this.tableGeneralOptions.SimpleCalColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SimpleCal\' in table \'GeneralOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableGeneralOptions.SimpleCalColumn] = value;
                }
            }

        }

        [global::System.Serializable()]
        public partial class AlarmOptionsDataTable : global::System.Data.TypedTableBase<AlarmOptionsRow> {
            /// <summary>
            /// Two cached columns: the instrument link and a text ByteData.
            /// </summary>
            private global::System.Data.DataColumn columnInstrumentIndex;
            private global::System.Data.DataColumn columnByteData;

            public AlarmOptionsDataTable() {
                this.TableName = "AlarmOptions";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal AlarmOptionsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            protected AlarmOptionsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Child key of Instrument_AlarmOptions.
            /// </summary>
            public global::System.Data.DataColumn InstrumentIndexColumn {
                get {
                    return this.columnInstrumentIndex;
                }
            }

            public global::System.Data.DataColumn ByteDataColumn {
                get {
                    return this.columnByteData;
                }
            }

            /// <summary>
            /// Added rows are not checked against Instrument.
            /// </summary>
            public void AddAlarmOptionsRow(AlarmOptionsRow row) {
                this.Rows.Add(row);
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new AlarmOptionsDataTable();
            }

            internal void InitVars() {
                this.columnInstrumentIndex = base.Columns["InstrumentIndex"];
                this.columnByteData = base.Columns["ByteData"];
            }

            private void InitClass() {
                this.columnInstrumentIndex = new global::System.Data.DataColumn("InstrumentIndex", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInstrumentIndex);
                // ByteData is text; its layout is left to the code that reads and writes it.
                this.columnByteData = new global::System.Data.DataColumn("ByteData", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnByteData);
            }

            public AlarmOptionsRow NewAlarmOptionsRow() {
                return ((AlarmOptionsRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new AlarmOptionsRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(AlarmOptionsRow);
            }

        }

        public partial class AlarmOptionsRow : global::System.Data.DataRow {
            private AlarmOptionsDataTable tableAlarmOptions;

            internal AlarmOptionsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableAlarmOptions = ((AlarmOptionsDataTable)(this.Table));
            }

            public int InstrumentIndex {
                get {
                    try {
                        return ((int)(this[this.tableAlarmOptions.InstrumentIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'InstrumentIndex\' in table \'AlarmOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAlarmOptions.InstrumentIndexColumn] = value;
                }
            }

            /// <summary>
            /// Returns the text as stored, or throws StrongTypingException when it is unset.
            /// </summary>
            public string ByteData {
                get {
                    try {
                        return ((string)(this[this.tableAlarmOptions.ByteDataColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ByteData\' in table \'AlarmOptions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAlarmOptions.ByteDataColumn] = value;
                }
            }

        }

        [global::System.Serializable()]
        public partial class DatalogInfoDataTable : global::System.Data.TypedTableBase<DatalogInfoRow> {
            /// <summary>
            /// Two cached columns: the instrument link and a text ByteData.
            /// </summary>
            private global::System.Data.DataColumn columnInstrumentIndex;
            private global::System.Data.DataColumn columnByteData;

            public DatalogInfoDataTable() {
                this.TableName = "DatalogInfo";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            internal DatalogInfoDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }

            protected DatalogInfoDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }

            /// <summary>
            /// Child key of Instrument_DatalogInfo.
            /// </summary>
            public global::System.Data.DataColumn InstrumentIndexColumn {
                get {
                    return this.columnInstrumentIndex;
                }
            }

            public global::System.Data.DataColumn ByteDataColumn {
                get {
                    return this.columnByteData;
                }
            }

            /// <summary>
            /// Nothing limits an instrument to one DatalogInfo row.
            /// </summary>
            public void AddDatalogInfoRow(DatalogInfoRow row) {
                this.Rows.Add(row);
            }

            protected override global::System.Data.DataTable CreateInstance() {
                return new DatalogInfoDataTable();
            }

            internal void InitVars() {
                this.columnInstrumentIndex = base.Columns["InstrumentIndex"];
                this.columnByteData = base.Columns["ByteData"];
            }

            private void InitClass() {
                this.columnInstrumentIndex = new global::System.Data.DataColumn("InstrumentIndex", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInstrumentIndex);
                // ByteData is free text with no length limit.
                this.columnByteData = new global::System.Data.DataColumn("ByteData", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnByteData);
            }

            public DatalogInfoRow NewDatalogInfoRow() {
                return ((DatalogInfoRow)(this.NewRow()));
            }

            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new DatalogInfoRow(builder);
            }

            protected override global::System.Type GetRowType() {
                return typeof(DatalogInfoRow);
            }

        }

        public partial class DatalogInfoRow : global::System.Data.DataRow {
            private DatalogInfoDataTable tableDatalogInfo;

            internal DatalogInfoRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableDatalogInfo = ((DatalogInfoDataTable)(this.Table));
            }

            public int InstrumentIndex {
                get {
                    try {
                        return ((int)(this[this.tableDatalogInfo.InstrumentIndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'InstrumentIndex\' in table \'DatalogInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDatalogInfo.InstrumentIndexColumn] = value;
                }
            }

            /// <summary>
            /// Returns the text as stored, or throws StrongTypingException when it is unset.
            /// </summary>
            public string ByteData {
                get {
                    try {
                        return ((string)(this[this.tableDatalogInfo.ByteDataColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ByteData\' in table \'DatalogInfo\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDatalogInfo.ByteDataColumn] = value;
                }
            }

        }

    }
}
