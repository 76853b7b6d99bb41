/*
 * Holds one configuration record as two dozen optional, numbered fields and converts it to and
 * from a tag-and-varint wire format. Each field keeps a nullable backing value, so an absent field
 * differs from one set to its default. Setters and Clear methods raise a shared updated flag,
 * which tells SerializedSize that its cached byte count is stale. WriteTo and WriteDelimitedTo
 * first ask SerializedSize for the exact length; Write then emits each present field in
 * field-number order, followed by unknown fields, and the GetBytes variants capture that output in
 * memory. ParseSystemConfiguration reads tags until the input ends and applies each one through
 * the public setters, so a parsed object reports those fields as present.
 */
using System.IO;
using VarintEncodingBase;

namespace ELRONEX.Scba.M1 {
        /// <summary>
        /// Message supplies the serialization members overridden here, along with
        /// WriteUnknownFields, UnknownFieldsSerializedSize and ParseUnknownField, which are used
        /// for tags this class has no case for.
        /// </summary>
        public class SystemConfiguration : Message {
            /// <summary>
            /// Static, so one lock object is shared by every SystemConfiguration instance, and
            /// writes to different instances still wait on each other. C# lock is reentrant, which
            /// lets WriteTo hold it while it calls SerializedSize and Write, which take it again.
            /// </summary>
            private static readonly object SystemConfigurationSyncLock = new object();
            /// <summary>
            /// DISABLED is 0, and it is what every OperationalState getter returns for an absent
            /// field.
            /// </summary>
            public enum OperationalState {
              DISABLED = 0,
              ENABLED = 1,
            }
            /// <summary>
            /// BAR is 0, so it is both the displayUnit getter's fallback and the value
            /// default(PressureUnitTypeDef) would give.
            /// </summary>
            public enum PressureUnitTypeDef {
              PRESSURE_UNIT_BAR = 0,
              PRESSURE_UNIT_MPA = 1,
            }
            /// <summary>
            /// This enum, like StartScreenDef and ScbaCheckProcedureDef, has no member with value
            /// 0. For that reason each getter names its first member explicitly as the fallback
            /// instead of relying on default(), which would be 0.
            /// </summary>
            public enum RemainingTimeDef {
              TILL_EMPTY_CYLINDER = 1,
              TILL_PRESSURE_ALARM = 2,
            }
            public enum StartScreenDef {
              PRESSURE_SCREEN = 1,
              TIME_SCREEN = 2,
            }
            /// <summary>
            /// Each member name pairs a test duration with a pressure drop; this class only stores
            /// and transmits the chosen number and does not act on it.
            /// </summary>
            public enum ScbaCheckProcedureDef {
              DURATION_15SEC_PRESSURE_DROP_2BAR = 1,
              DURATION_30SEC_PRESSURE_DROP_4BAR = 2,
              DURATION_45SEC_PRESSURE_DROP_6BAR = 3,
              DURATION_60SEC_PRESSURE_DROP_10BAR = 4,
            }
            /// <summary>
            /// Dirty flag: it is set by every setter that changes a value and by every Clear call,
            /// and it is reset only inside SerializedSize after that method recomputes the size.
            /// While it is true, the memoized size is ignored.
            /// </summary>
            private bool updated = false;

            /// <summary>
            /// Field number on the wire; Write and SerializedSize pass the literal 1 instead of
            /// this constant, and the parser matches the full tag 8 (1 times 8 plus wire type 0 for
            /// a varint). Every field below follows the same pattern of constant, nullable field,
            /// Has property, getter, setter and Clear method.
            /// </summary>
            public const int PRESSURESOUNDWARNINGSTATE_FIELD_NUMBER = 1;
            /// <summary>
            /// null means the field is absent and will not be serialized; any non-null value, even
            /// DISABLED, is written.
            /// </summary>
            private OperationalState? m_pressureSoundWarningState = null;
            public bool HasPressureSoundWarningState{
                get{return m_pressureSoundWarningState != null;}
            } 
            public OperationalState pressureSoundWarningState{
                // An absent field reads as DISABLED, so check HasPressureSoundWarningState to tell
                // an unset field from an explicit DISABLED.
                get{return m_pressureSoundWarningState ?? OperationalState.DISABLED;}
                // The equality check runs before the lock is taken. Assigning the value already
                // stored leaves updated untouched, so the cached size stays valid. Assigning
                // DISABLED to an absent field still counts as a change, because null differs from
                // DISABLED, so the field becomes present and will be written.
                set{if(m_pressureSoundWarningState != value){lock(SystemConfigurationSyncLock){
                    m_pressureSoundWarningState = value;
                    updated = true;}}}
            }public void ClearPressureSoundWarningState(){lock(SystemConfigurationSyncLock){
                m_pressureSoundWarningState = null;
                updated = true;}}

            public const int PRESSURESOUNDWARNINGFIRST_FIELD_NUMBER = 2;
            private double? m_pressureSoundWarningFirst = null;
            public bool HasPressureSoundWarningFirst{
                get{return m_pressureSoundWarningFirst != null;}
            }public void ClearPressureSoundWarningFirst(){lock(SystemConfigurationSyncLock){
                m_pressureSoundWarningFirst = null;
                updated = true;}}
            public double pressureSoundWarningFirst{
                // An absent field reads as 0.0; only HasPressureSoundWarningFirst tells that apart
                // from a stored zero.
                get{return m_pressureSoundWarningFirst ?? 0;}
                // For double fields, NaN never equals the stored value, so assigning NaN always
                // marks the object updated, even when NaN is already stored.
                set{if(m_pressureSoundWarningFirst != value){lock(SystemConfigurationSyncLock){
                    m_pressureSoundWarningFirst = value;
                    updated = true;}}}
            }

            public const int PRESSURESOUNDWARNINGSECOND_FIELD_NUMBER = 3;
            private double? m_pressureSoundWarningSecond = null;
            public bool HasPressureSoundWarningSecond{
                get{return m_pressureSoundWarningSecond != null;}
            }public void ClearPressureSoundWarningSecond(){lock(SystemConfigurationSyncLock){
                m_pressureSoundWarningSecond = null;
                updated = true;}}
            public double pressureSoundWarningSecond{
                get{return m_pressureSoundWarningSecond ?? 0;}
                set{if(m_pressureSoundWarningSecond != value){lock(SystemConfigurationSyncLock){
                    m_pressureSoundWarningSecond = value;
                    updated = true;}}}
            }

            public const int PRESSURELEDWARNING_FIELD_NUMBER = 4;
            private double? m_pressureLedWarning = null;
            public bool HasPressureLedWarning{
                get{return m_pressureLedWarning != null;}
            }public void ClearPressureLedWarning(){lock(SystemConfigurationSyncLock){
                m_pressureLedWarning = null;
                updated = true;}}
            public double pressureLedWarning{
                get{return m_pressureLedWarning ?? 0;}
                set{if(m_pressureLedWarning != value){lock(SystemConfigurationSyncLock){
                    m_pressureLedWarning = value;
                    updated = true;}}}
            }

            public const int PRESSURELEDALARM_FIELD_NUMBER = 5;
            private double? m_pressureLedAlarm = null;
            public bool HasPressureLedAlarm{
                get{return m_pressureLedAlarm != null;}
            }public void ClearPressureLedAlarm(){lock(SystemConfigurationSyncLock){
                m_pressureLedAlarm = null;
                updated = true;}}
            public double pressureLedAlarm{
                get{return m_pressureLedAlarm ?? 0;}
                set{if(m_pressureLedAlarm != value){lock(SystemConfigurationSyncLock){
                    m_pressureLedAlarm = value;
                    updated = true;}}}
            }

            public const int DISPLAYUNIT_FIELD_NUMBER = 6;
            private PressureUnitTypeDef? m_displayUnit = null;
            public bool HasDisplayUnit{
                get{return m_displayUnit != null;}
            } 
            public PressureUnitTypeDef displayUnit{
                get{return m_displayUnit ?? PressureUnitTypeDef.PRESSURE_UNIT_BAR;}
                set{if(m_displayUnit != value){lock(SystemConfigurationSyncLock){
                    m_displayUnit = value;
                    updated = true;}}}
            }public void ClearDisplayUnit(){lock(SystemConfigurationSyncLock){
                m_displayUnit = null;
                updated = true;}}

            public const int DISPLAYTIMEOUT_FIELD_NUMBER = 7;
            private uint? m_displayTimeout = null;
            public bool HasDisplayTimeout{
                get{return m_displayTimeout != null;}
            }public void ClearDisplayTimeout(){lock(SystemConfigurationSyncLock){
                m_displayTimeout = null;
                updated = true;}}
            public uint displayTimeout{
                // An absent field reads as 0, and the setter applies no unit or range check, so
                // any uint is stored and sent as given.
                get{return m_displayTimeout ?? 0;}
                set{if(m_displayTimeout != value){lock(SystemConfigurationSyncLock){
                    m_displayTimeout = value;
                    updated = true;}}}
            }

            public const int MOTIONPREALARMTIMEFIRST_FIELD_NUMBER = 8;
            private uint? m_motionPreAlarmTimeFirst = null;
            public bool HasMotionPreAlarmTimeFirst{
                get{return m_motionPreAlarmTimeFirst != null;}
            }public void ClearMotionPreAlarmTimeFirst(){lock(SystemConfigurationSyncLock){
                m_motionPreAlarmTimeFirst = null;
                updated = true;}}
            public uint motionPreAlarmTimeFirst{
                get{return m_motionPreAlarmTimeFirst ?? 0;}
                set{if(m_motionPreAlarmTimeFirst != value){lock(SystemConfigurationSyncLock){
                    m_motionPreAlarmTimeFirst = value;
                    updated = true;}}}
            }

            public const int MOTIONALARMTIME_FIELD_NUMBER = 9;
            private uint? m_motionAlarmTime = null;
            public bool HasMotionAlarmTime{
                get{return m_motionAlarmTime != null;}
            }public void ClearMotionAlarmTime(){lock(SystemConfigurationSyncLock){
                m_motionAlarmTime = null;
                updated = true;}}
            public uint motionAlarmTime{
                get{return m_motionAlarmTime ?? 0;}
                set{if(m_motionAlarmTime != value){lock(SystemConfigurationSyncLock){
                    m_motionAlarmTime = value;
                    updated = true;}}}
            }

            public const int MOTIONALARMSTATE_FIELD_NUMBER = 10;
            private OperationalState? m_motionAlarmState = null;
            public bool HasMotionAlarmState{
                get{return m_motionAlarmState != null;}
            } 
            public OperationalState motionAlarmState{
                get{return m_motionAlarmState ?? OperationalState.DISABLED;}
                set{if(m_motionAlarmState != value){lock(SystemConfigurationSyncLock){
                    m_motionAlarmState = value;
                    updated = true;}}}
            }public void ClearMotionAlarmState(){lock(SystemConfigurationSyncLock){
                m_motionAlarmState = null;
                updated = true;}}

            public const int CYLINDERSIZE_FIELD_NUMBER = 11;
            /// <summary>
            /// Single precision, unlike the double pressure fields, so it goes on the wire as four
            /// bytes instead of eight.
            /// </summary>
            private float? m_cylinderSize = null;
            public bool HasCylinderSize{
                get{return m_cylinderSize != null;}
            }public void ClearCylinderSize(){lock(SystemConfigurationSyncLock){
                m_cylinderSize = null;
                updated = true;}}
            public float cylinderSize{
                get{return m_cylinderSize ?? 0;}
                set{if(m_cylinderSize != value){lock(SystemConfigurationSyncLock){
                    m_cylinderSize = value;
                    updated = true;}}}
            }

            public const int CYLINDERTYPE_FIELD_NUMBER = 12;
            private uint? m_cylinderType = null;
            public bool HasCylinderType{
                get{return m_cylinderType != null;}
            }public void ClearCylinderType(){lock(SystemConfigurationSyncLock){
                m_cylinderType = null;
                updated = true;}}
            public uint cylinderType{
                get{return m_cylinderType ?? 0;}
                set{if(m_cylinderType != value){lock(SystemConfigurationSyncLock){
                    m_cylinderType = value;
                    updated = true;}}}
            }

            public const int REMAININGTIME_FIELD_NUMBER = 13;
            private RemainingTimeDef? m_remainingTime = null;
            public bool HasRemainingTime{
                get{return m_remainingTime != null;}
            } 
            public RemainingTimeDef remainingTime{
                // Falls back to TILL_EMPTY_CYLINDER (value 1) because the enum has no zero member;
                // HasRemainingTime tells whether the field was actually set.
                get{return m_remainingTime ?? RemainingTimeDef.TILL_EMPTY_CYLINDER;}
                set{if(m_remainingTime != value){lock(SystemConfigurationSyncLock){
                    m_remainingTime = value;
                    updated = true;}}}
            }public void ClearRemainingTime(){lock(SystemConfigurationSyncLock){
                m_remainingTime = null;
                updated = true;}}

            public const int OVERHAULALARMSTATE_FIELD_NUMBER = 14;
            private OperationalState? m_overhaulAlarmState = null;
            public bool HasOverhaulAlarmState{
                get{return m_overhaulAlarmState != null;}
            } 
            public OperationalState overhaulAlarmState{
                get{return m_overhaulAlarmState ?? OperationalState.DISABLED;}
                set{if(m_overhaulAlarmState != value){lock(SystemConfigurationSyncLock){
                    m_overhaulAlarmState = value;
                    updated = true;}}}
            }public void ClearOverhaulAlarmState(){lock(SystemConfigurationSyncLock){
                m_overhaulAlarmState = null;
                updated = true;}}

            public const int LONGRANGERADIO_FIELD_NUMBER = 15;
            private OperationalState? m_longRangeRadio = null;
            public bool HasLongRangeRadio{
                get{return m_longRangeRadio != null;}
            } 
            public OperationalState longRangeRadio{
                get{return m_longRangeRadio ?? OperationalState.DISABLED;}
                set{if(m_longRangeRadio != value){lock(SystemConfigurationSyncLock){
                    m_longRangeRadio = value;
                    updated = true;}}}
            }public void ClearLongRangeRadio(){lock(SystemConfigurationSyncLock){
                m_longRangeRadio = null;
                updated = true;}}

            /// <summary>
            /// Field 16 is the first whose tag (16 times 8 = 128) no longer fits in one varint
            /// byte, so from here on each present field costs one extra tag byte.
            /// </summary>
            public const int PREFERREDBASEID_FIELD_NUMBER = 16;
            private uint? m_preferredBaseId = null;
            public bool HasPreferredBaseId{
                get{return m_preferredBaseId != null;}
            }public void ClearPreferredBaseId(){lock(SystemConfigurationSyncLock){
                m_preferredBaseId = null;
                updated = true;}}
            public uint preferredBaseId{
                get{return m_preferredBaseId ?? 0;}
                set{if(m_preferredBaseId != value){lock(SystemConfigurationSyncLock){
                    m_preferredBaseId = value;
                    updated = true;}}}
            }

            public const int STARTSCREEN_FIELD_NUMBER = 17;
            private StartScreenDef? m_startScreen = null;
            public bool HasStartScreen{
                get{return m_startScreen != null;}
            } 
            public StartScreenDef startScreen{
                get{return m_startScreen ?? StartScreenDef.PRESSURE_SCREEN;}
                set{if(m_startScreen != value){lock(SystemConfigurationSyncLock){
                    m_startScreen = value;
                    updated = true;}}}
            }public void ClearStartScreen(){lock(SystemConfigurationSyncLock){
                m_startScreen = null;
                updated = true;}}

            public const int SCBACHECKACTIVATIONPRESSURE_FIELD_NUMBER = 18;
            private double? m_scbaCheckActivationPressure = null;
            public bool HasScbaCheckActivationPressure{
                get{return m_scbaCheckActivationPressure != null;}
            }public void ClearScbaCheckActivationPressure(){lock(SystemConfigurationSyncLock){
                m_scbaCheckActivationPressure = null;
                updated = true;}}
            public double scbaCheckActivationPressure{
                get{return m_scbaCheckActivationPressure ?? 0;}
                set{if(m_scbaCheckActivationPressure != value){lock(SystemConfigurationSyncLock){
                    m_scbaCheckActivationPressure = value;
                    updated = true;}}}
            }

            public const int SCBACHECKACTIVATIONTIME_FIELD_NUMBER = 19;
            private uint? m_scbaCheckActivationTime = null;
            public bool HasScbaCheckActivationTime{
                get{return m_scbaCheckActivationTime != null;}
            }public void ClearScbaCheckActivationTime(){lock(SystemConfigurationSyncLock){
                m_scbaCheckActivationTime = null;
                updated = true;}}
            public uint scbaCheckActivationTime{
                get{return m_scbaCheckActivationTime ?? 0;}
                set{if(m_scbaCheckActivationTime != value){lock(SystemConfigurationSyncLock){
                    m_scbaCheckActivationTime = value;
                    updated = true;}}}
            }

            public const int SCBACHECKPROCEDURE_FIELD_NUMBER = 20;
            private ScbaCheckProcedureDef? m_scbaCheckProcedure = null;
            public bool HasScbaCheckProcedure{
                get{return m_scbaCheckProcedure != null;}
            } 
            public ScbaCheckProcedureDef scbaCheckProcedure{
                get{return m_scbaCheckProcedure ?? ScbaCheckProcedureDef.DURATION_15SEC_PRESSURE_DROP_2BAR;}
                set{if(m_scbaCheckProcedure != value){lock(SystemConfigurationSyncLock){
                    m_scbaCheckProcedure = value;
                    updated = true;}}}
            }public void ClearScbaCheckProcedure(){lock(SystemConfigurationSyncLock){
                m_scbaCheckProcedure = null;
                updated = true;}}

            public const int DELETETAGAFTER24H_FIELD_NUMBER = 21;
            private OperationalState? m_deleteTagAfter24H = null;
            public bool HasDeleteTagAfter24H{
                get{return m_deleteTagAfter24H != null;}
            } 
            public OperationalState deleteTagAfter24H{
                get{return m_deleteTagAfter24H ?? OperationalState.DISABLED;}
                set{if(m_deleteTagAfter24H != value){lock(SystemConfigurationSyncLock){
                    m_deleteTagAfter24H = value;
                    updated = true;}}}
            }public void ClearDeleteTagAfter24H(){lock(SystemConfigurationSyncLock){
                m_deleteTagAfter24H = null;
                updated = true;}}

            public const int THRESHOLDOVERHAULALARMYEARSSINCELASTSERVICE_FIELD_NUMBER = 22;
            private uint? m_thresholdOverhaulAlarmYearsSinceLastService = null;
            public bool HasThresholdOverhaulAlarmYearsSinceLastService{
                get{return m_thresholdOverhaulAlarmYearsSinceLastService != null;}
            }public void ClearThresholdOverhaulAlarmYearsSinceLastService(){lock(SystemConfigurationSyncLock){
                m_thresholdOverhaulAlarmYearsSinceLastService = null;
                updated = true;}}
            public uint thresholdOverhaulAlarmYearsSinceLastService{
                get{return m_thresholdOverhaulAlarmYearsSinceLastService ?? 0;}
                set{if(m_thresholdOverhaulAlarmYearsSinceLastService != value){lock(SystemConfigurationSyncLock){
                    m_thresholdOverhaulAlarmYearsSinceLastService = value;
                    updated = true;}}}
            }

            public const int FULLALARMCONFIRMATION_FIELD_NUMBER = 23;
            private OperationalState? m_fullAlarmConfirmation = null;
            public bool HasFullAlarmConfirmation{
                get{return m_fullAlarmConfirmation != null;}
            } 
            public OperationalState fullAlarmConfirmation{
                get{return m_fullAlarmConfirmation ?? OperationalState.DISABLED;}
                set{if(m_fullAlarmConfirmation != value){lock(SystemConfigurationSyncLock){
                    m_fullAlarmConfirmation = value;
                    updated = true;}}}
            }public void ClearFullAlarmConfirmation(){lock(SystemConfigurationSyncLock){
                m_fullAlarmConfirmation = null;
                updated = true;}}

            public const int LRRLINKWARNINGTONE_FIELD_NUMBER = 24;
            private OperationalState? m_lrrLinkWarningTone = null;
            public bool HasLrrLinkWarningTone{
                get{return m_lrrLinkWarningTone != null;}
            } 
            public OperationalState lrrLinkWarningTone{
                get{return m_lrrLinkWarningTone ?? OperationalState.DISABLED;}
                set{if(m_lrrLinkWarningTone != value){lock(SystemConfigurationSyncLock){
                    m_lrrLinkWarningTone = value;
                    updated = true;}}}
            }public void ClearLrrLinkWarningTone(){lock(SystemConfigurationSyncLock){
                m_lrrLinkWarningTone = null;
                updated = true;}}
            /// <summary>
            /// Writes the message body with no length prefix. The size is computed before the coded
            /// stream is created, and flush is what pushes the written bytes on to output.
            /// </summary>
            public override void WriteTo(global::System.IO.Stream output){
                lock(SystemConfigurationSyncLock){
                    // Calling SerializedSize here also refreshes the memoized size and clears
                    // updated before Write runs.
                    int size=this.SerializedSize();
                    CodedOutputStream codedOutput=CodedOutputStream.newInstance(output,size);
                    Write(codedOutput);
                    codedOutput.flush();
                }
            }
            /// <summary>
            /// Frames the message for a stream that carries several messages: a varint length, then
            /// the address as a varint, then the body. The length counts the address bytes plus the
            /// body, but not the length prefix itself.
            /// </summary>
            public override void WriteDelimitedTo(global::System.IO.Stream output, int address){
                lock(SystemConfigurationSyncLock){
                    int serialized_size = this.SerializedSize()+CodedOutputStream.computeUInt32SizeNoTag(address);
                    // Worked example: a 10-byte body with address 5 gives serialized_size = 10 + 1
                    // = 11, whose varint takes 1 byte, so size is 12. With address 300 the address
                    // varint takes 2 bytes, so serialized_size is 12 and size is 13.
                    int size=serialized_size + CodedOutputStream.computeInt32SizeNoTag(serialized_size);
                    CodedOutputStream codedOutput=CodedOutputStream.newInstance(output,size);
                    // The order matters: a reader must find the length first, then the address,
                    // and only then the body whose fields it parses.
                    codedOutput.writeInt32NoTag(serialized_size);
                    codedOutput.writeUInt32NoTag(address);
                    Write(codedOutput);
                    codedOutput.flush();
                }             
            }
            /// <summary>
            /// Serializes into a MemoryStream and copies the result into an exactly sized array.
            /// The lock is held across WriteTo, so assignments from setters on any instance wait
            /// until the bytes are captured.
            /// </summary>
            public override byte[] GetBytes(){
                lock(SystemConfigurationSyncLock){
                    byte[] bytes;
                    using (MemoryStream stream = new MemoryStream()){
                        WriteTo(stream);
                        // WriteTo leaves the position at the end of the stream; without rewinding
                        // to 0, Read would return no bytes.
                        stream.Seek(0, SeekOrigin.Begin);
                        bytes = new byte[stream.Length];
                        stream.Read(bytes, 0, (int)stream.Length);
                    }
                    return bytes;
                }
            }
            /// <summary>
            /// Same as GetBytes, but produces the framed length-and-address form from
            /// WriteDelimitedTo.
            /// </summary>
            public override byte[] GetBytesDelimited(int address){
                lock(SystemConfigurationSyncLock){
                    byte[] bytes;
                    using (MemoryStream stream = new MemoryStream()){
                        WriteDelimitedTo(stream,address);
                        stream.Seek(0, SeekOrigin.Begin);
                        bytes = new byte[stream.Length];
                        stream.Read(bytes, 0, (int)stream.Length);
                    }
                    return bytes;
                }
            }   
        /// <summary>
        /// Emits only fields whose Has property is true, in ascending field-number order, each as a
        /// tag plus a value. It checks no size itself, so callers size buffers through
        /// SerializedSize, as WriteTo and WriteDelimitedTo do.
        /// </summary>
        protected override void Write(CodedOutputStream output){
            lock(SystemConfigurationSyncLock){
                if(HasPressureSoundWarningState){
                    // Enums go out as their integer values, so the member numbers in the enums
                    // above are the wire values and must not be renumbered.
                    output.writeEnum(1, (int)pressureSoundWarningState);
                }
                if(HasPressureSoundWarningFirst){
                    output.writeDouble(2, pressureSoundWarningFirst);
                }
                if(HasPressureSoundWarningSecond){
                    output.writeDouble(3, pressureSoundWarningSecond);
                }
                if(HasPressureLedWarning){
                    output.writeDouble(4, pressureLedWarning);
                }
                if(HasPressureLedAlarm){
                    output.writeDouble(5, pressureLedAlarm);
                }
                if(HasDisplayUnit){
                    output.writeEnum(6, (int)displayUnit);
                }
                if(HasDisplayTimeout){
                    output.writeUInt32(7, (int)displayTimeout);
                }
                if(HasMotionPreAlarmTimeFirst){
                    output.writeUInt32(8, (int)motionPreAlarmTimeFirst);
                }
                if(HasMotionAlarmTime){
                    output.writeUInt32(9, (int)motionAlarmTime);
                }
                if(HasMotionAlarmState){
                    output.writeEnum(10, (int)motionAlarmState);
                }
                if(HasCylinderSize){
                    output.writeFloat(11, cylinderSize);
                }
                if(HasCylinderType){
                    output.writeUInt32(12, (int)cylinderType);
                }
                if(HasRemainingTime){
                    output.writeEnum(13, (int)remainingTime);
                }
                if(HasOverhaulAlarmState){
                    output.writeEnum(14, (int)overhaulAlarmState);
                }
                if(HasLongRangeRadio){
                    output.writeEnum(15, (int)longRangeRadio);
                }
                if(HasPreferredBaseId){
                    output.writeUInt32(16, (int)preferredBaseId);
                }
                if(HasStartScreen){
                    output.writeEnum(17, (int)startScreen);
                }
                if(HasScbaCheckActivationPressure){
                    output.writeDouble(18, scbaCheckActivationPressure);
                }
                if(HasScbaCheckActivationTime){
                    output.writeUInt32(19, (int)scbaCheckActivationTime);
                }
                if(HasScbaCheckProcedure){
                    output.writeEnum(20, (int)scbaCheckProcedure);
                }
                if(HasDeleteTagAfter24H){
                    output.writeEnum(21, (int)deleteTagAfter24H);
                }
                if(HasThresholdOverhaulAlarmYearsSinceLastService){
                    output.writeUInt32(22, (int)thresholdOverhaulAlarmYearsSinceLastService);
                }
                if(HasFullAlarmConfirmation){
                    output.writeEnum(23, (int)fullAlarmConfirmation);
                }
                if(HasLrrLinkWarningTone){
                    output.writeEnum(24, (int)lrrLinkWarningTone);
                }
                // Unknown fields captured by the parser are written after the known ones, so a
                // message passed through this class keeps fields it has no case for.
                WriteUnknownFields(output);
            }
        }
        /// <summary>
        /// -1 marks that no size has been computed yet; any real size is 0 or more, and 0 means a
        /// message with no present known fields.
        /// </summary>
        private int memoizedSerializedSize = -1;
        /// <summary>
        /// Returns the body length in bytes: the total for all present known fields plus the
        /// unknown fields. It must match exactly what Write emits, so any field added to Write
        /// needs the matching term here.
        /// </summary>
        protected override int SerializedSize(){
                // The unknown-field size is read fresh on each call and never folded into the
                // memo, so changes to unknown fields need no updated flag.
                int unknownSize = UnknownFieldsSerializedSize;
                int size = memoizedSerializedSize;
                // Fast path, taken without the lock: a computed size is reused when no setter or
                // Clear has run since. Example: after one call returns 9 for a single present
                // double field (1 tag byte plus 8 data bytes), a second call returns 9 again
                // without recomputing.
                if(size != -1 && !updated){
                    return size + unknownSize;
                }
                lock(SystemConfigurationSyncLock){
                    // Recomputation starts from 0 and adds the tag-plus-value size of each present
                    // field, mirroring Write branch for branch.
                    size = 0;
                    if(HasPressureSoundWarningState){
                        size += CodedOutputStream.computeEnumSize(1, (int)pressureSoundWarningState);
                    }
                    if(HasPressureSoundWarningFirst){
                        size += CodedOutputStream.computeDoubleSize(2, pressureSoundWarningFirst);
                    }
                    if(HasPressureSoundWarningSecond){
                        size += CodedOutputStream.computeDoubleSize(3, pressureSoundWarningSecond);
                    }
                    if(HasPressureLedWarning){
                        size += CodedOutputStream.computeDoubleSize(4, pressureLedWarning);
                    }
                    if(HasPressureLedAlarm){
                        size += CodedOutputStream.computeDoubleSize(5, pressureLedAlarm);
                    }
                    if(HasDisplayUnit){
                        size += CodedOutputStream.computeEnumSize(6, (int)displayUnit);
                    }
                    if(HasDisplayTimeout){
                        size += CodedOutputStream.computeUInt32Size(7, (int)displayTimeout);
                    }
                    if(HasMotionPreAlarmTimeFirst){
                        size += CodedOutputStream.computeUInt32Size(8, (int)motionPreAlarmTimeFirst);
                    }
                    if(HasMotionAlarmTime){
                        size += CodedOutputStream.computeUInt32Size(9, (int)motionAlarmTime);
                    }
                    if(HasMotionAlarmState){
                        size += CodedOutputStream.computeEnumSize(10, (int)motionAlarmState);
                    }
                    if(HasCylinderSize){
                        size += CodedOutputStream.computeFloatSize(11, cylinderSize);
                    }
                    if(HasCylinderType){
                        size += CodedOutputStream.computeUInt32Size(12, (int)cylinderType);
                    }
                    if(HasRemainingTime){
                        size += CodedOutputStream.computeEnumSize(13, (int)remainingTime);
                    }
                    if(HasOverhaulAlarmState){
                        size += CodedOutputStream.computeEnumSize(14, (int)overhaulAlarmState);
                    }
                    if(HasLongRangeRadio){
                        size += CodedOutputStream.computeEnumSize(15, (int)longRangeRadio);
                    }
                    if(HasPreferredBaseId){
                        size += CodedOutputStream.computeUInt32Size(16, (int)preferredBaseId);
                    }
                    if(HasStartScreen){
                        size += CodedOutputStream.computeEnumSize(17, (int)startScreen);
                    }
                    if(HasScbaCheckActivationPressure){
                        size += CodedOutputStream.computeDoubleSize(18, scbaCheckActivationPressure);
                    }
                    if(HasScbaCheckActivationTime){
                        size += CodedOutputStream.computeUInt32Size(19, (int)scbaCheckActivationTime);
                    }
                    if(HasScbaCheckProcedure){
                        size += CodedOutputStream.computeEnumSize(20, (int)scbaCheckProcedure);
                    }
                    if(HasDeleteTagAfter24H){
                        size += CodedOutputStream.computeEnumSize(21, (int)deleteTagAfter24H);
                    }
                    if(HasThresholdOverhaulAlarmYearsSinceLastService){
                        size += CodedOutputStream.computeUInt32Size(22, (int)thresholdOverhaulAlarmYearsSinceLastService);
                    }
                    if(HasFullAlarmConfirmation){
                        size += CodedOutputStream.computeEnumSize(23, (int)fullAlarmConfirmation);
                    }
                    if(HasLrrLinkWarningTone){
                        size += CodedOutputStream.computeEnumSize(24, (int)lrrLinkWarningTone);
                    }
                    // Storing the memo and resetting updated happen together inside the lock; a
                    // setter that changes a value afterwards sets updated again, so the next call
                    // recomputes.
                    memoizedSerializedSize = size;
                    updated = false;
                }
                return size + unknownSize;
        }
        /// <summary>
        /// Parses a whole byte array; the three public overloads differ only in how the
        /// CodedInputStream is created.
        /// </summary>
        public static SystemConfiguration ParseSystemConfiguration(byte[] bytes){
            return ParseSystemConfiguration(CodedInputStream.newInstance(bytes));
     	}

        /// <summary>
        /// Reads only length bytes, starting at offset within bytes.
        /// </summary>
        public static SystemConfiguration ParseSystemConfiguration(byte[] bytes, int offset, int length) {
                return ParseSystemConfiguration(CodedInputStream.newInstance(bytes, offset, length));
        }

        public static SystemConfiguration ParseSystemConfiguration(global::System.IO.Stream stream){
                return ParseSystemConfiguration(CodedInputStream.newInstance(stream));
        }

        /// <summary>
        /// Starts from an empty object and applies each field through its public setter. Every
        /// field read therefore becomes present, and updated ends up true whenever any field
        /// changed, so the first SerializedSize call recomputes. A field that appears twice keeps
        /// its last value.
        /// </summary>
        private static SystemConfiguration ParseSystemConfiguration(CodedInputStream input) {
            SystemConfiguration result = new SystemConfiguration();
            // When readTag returns 0 the loop ends, which is how the end of input is detected.
            // Each tag is the field number times 8 plus the wire type.
            for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
                switch (tag) {
                    // 8 is field 1 with wire type 0 (varint). Whatever integer arrives is cast
                    // straight into the enum, whether or not it names a member.
                    case 8: {
                        result.pressureSoundWarningState = (OperationalState)input.readEnum();
                        break;
                    }
                    // 17 is field 2 times 8 plus 1; wire type 1 marks a fixed 8-byte value, as
                    // used by every double field here (tags 25, 33, 41 and 145).
                    case 17: {
                        result.pressureSoundWarningFirst = input.readDouble();
                        break;
                    }
                    case 25: {
                        result.pressureSoundWarningSecond = input.readDouble();
                        break;
                    }
                    case 33: {
                        result.pressureLedWarning = input.readDouble();
                        break;
                    }
                    case 41: {
                        result.pressureLedAlarm = input.readDouble();
                        break;
                    }
                    case 48: {
                        result.displayUnit = (PressureUnitTypeDef)input.readEnum();
                        break;
                    }
                    case 56: {
                        result.displayTimeout = (uint)input.readUInt32();
                        break;
                    }
                    case 64: {
                        result.motionPreAlarmTimeFirst = (uint)input.readUInt32();
                        break;
                    }
                    case 72: {
                        result.motionAlarmTime = (uint)input.readUInt32();
                        break;
                    }
                    case 80: {
                        result.motionAlarmState = (OperationalState)input.readEnum();
                        break;
                    }
                    // 93 is 11 times 8 plus 5; wire type 5 is a fixed 4-byte value, matching the
                    // float written for cylinderSize.
                    case 93: {
                        result.cylinderSize = input.readFloat();
                        break;
                    }
                    case 96: {
                        result.cylinderType = (uint)input.readUInt32();
                        break;
                    }
                    case 104: {
                        result.remainingTime = (RemainingTimeDef)input.readEnum();
                        break;
                    }
                    case 112: {
                        result.overhaulAlarmState = (OperationalState)input.readEnum();
                        break;
                    }
                    case 120: {
                        result.longRangeRadio = (OperationalState)input.readEnum();
                        break;
                    }
                    // 128 is 16 times 8 plus 0; from field 16 onward the tags are two-byte
                    // varints, which readTag decodes before this switch sees them.
                    case 128: {
                        result.preferredBaseId = (uint)input.readUInt32();
                        break;
                    }
                    case 136: {
                        result.startScreen = (StartScreenDef)input.readEnum();
                        break;
                    }
                    case 145: {
                        result.scbaCheckActivationPressure = input.readDouble();
                        break;
                    }
                    case 152: {
                        result.scbaCheckActivationTime = (uint)input.readUInt32();
                        break;
                    }
                    case 160: {
                        result.scbaCheckProcedure = (ScbaCheckProcedureDef)input.readEnum();
                        break;
                    }
                    case 168: {
                        result.deleteTagAfter24H = (OperationalState)input.readEnum();
                        break;
                    }
                    case 176: {
                        result.thresholdOverhaulAlarmYearsSinceLastService = (uint)input.readUInt32();
                        break;
                    }
                    case 184: {
                        result.fullAlarmConfirmation = (OperationalState)input.readEnum();
                        break;
                    }
                    case 192: {
                        result.lrrLinkWarningTone = (OperationalState)input.readEnum();
                        break;
                    }
                    // Any tag not listed goes to ParseUnknownField, including a known field number
                    // that arrives with a different wire type. ParseUnknownField must consume the
                    // value, so that the next readTag starts at a tag boundary.
                    default: {
                        result.ParseUnknownField(tag,input);
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Lets generic MessageBuilder code create SystemConfiguration instances by forwarding its
        /// Parse hook to the private parser, which this nested class can reach.
        /// </summary>
        public sealed class SystemConfigurationBuilder : MessageBuilder<SystemConfiguration> {
            protected override SystemConfiguration Parse(CodedInputStream input) {
                return SystemConfiguration.ParseSystemConfiguration(input);
            }
        }
    }
    }
