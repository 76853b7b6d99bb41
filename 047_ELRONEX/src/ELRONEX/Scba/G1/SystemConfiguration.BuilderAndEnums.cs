/*
 * Gives the MotorTest message nested in SystemConfiguration its wire form, and declares the
 * enumerations nested in SystemConfiguration, two of which MotorTest's fields use. Property
 * setters record each change by setting the updated flag, which makes SerializedSize recompute and
 * memoize the body length instead of reusing the cached one. WriteTo and WriteDelimitedTo size a
 * CodedOutputStream from SerializedSize before Write fills it, so Write and SerializedSize must
 * encode the same fields under the same conditions. Parsing runs the reverse path: tags are read
 * until 0, known tags go through the setters, and any other tag is kept as an unknown field and
 * written back out later. Every state change and write takes one static lock object, shared by all
 * MotorTest instances.
 */
using VarintEncodingBase;

namespace ELRONEX.Scba.G1
{
        
    public partial class SystemConfiguration:Message
    {
        
        #region Nested types
        /// <summary>
        /// Lets the generic MessageBuilder base produce a SystemConfiguration by passing the input
        /// stream to the static parser.
        /// </summary>
        public sealed class SystemConfigurationBuilder:MessageBuilder<SystemConfiguration>
        {
            
            protected override SystemConfiguration Parse(CodedInputStream input)
            {
                return ParseSystemConfiguration(input);
            }
        }
        
        public partial class MotorTest:Message
        {
            /// <summary>
            /// Static, so one lock guards every MotorTest instance; C# locks are re-entrant, which
            /// lets GetBytes call WriteTo, which in turn calls SerializedSize and Write, while each
            /// of them takes this same lock again.
            /// </summary>
            private static readonly object MotorTestSyncLock = new object();
                    /// <summary>
                    /// -1 means no size has been computed yet; SerializedSize treats it, like a set
                    /// updated flag, as a cache miss.
                    /// </summary>
                    private int memoizedSerializedSize = -1;

            

            /// <summary>
            /// Gives MessageBuilder a way to build a MotorTest from a CodedInputStream by
            /// delegating to the private parser.
            /// </summary>
            public sealed class MotorTestBuilder:MessageBuilder<MotorTest>
            {
                
                protected override MotorTest Parse(CodedInputStream input)
                {
                    return ParseMotorTest(input);
                }
            }
            #region Properties
            /// <summary>
            /// An unset field reads as DISABLED, which is value 0; because Write emits field 1 on
            /// every call, an unset state goes out as 0 rather than being left out.
            /// </summary>
            public SystemConfiguration.OperationalState testState
            {
                get { return m_testState ?? SystemConfiguration.OperationalState.DISABLED; }
                set
                {
                    // Nullable comparison: assigning the value already held leaves updated alone,
                    // so the cached size stays valid, while assigning any value when unset counts
                    // as a change.
                    if (m_testState != value)
                    {
                        lock (MotorTestSyncLock)
                        {
                                                            m_testState = value;
                                                        updated = true;
                        }
                    }
                }
            }
            
            /// <summary>
            /// True only after testPattern has been assigned, by a caller or by parsing tag 16, and
            /// until ClearTestPattern runs; it decides whether field 2 is written and counted.
            /// </summary>
            public bool HasTestPattern
            {
                get { return m_testPattern != null; }
            }
            public SystemConfiguration.MotorPattern testPattern
            {
                // Unset reads as MOTOR_PATTERN_OFF, but unlike testState the field is then omitted
                // from the output entirely.
                get { return m_testPattern ?? SystemConfiguration.MotorPattern.MOTOR_PATTERN_OFF; }
                set
                {
                    if (m_testPattern != value)
                    {
                        lock (MotorTestSyncLock)
                        {
                                                            m_testPattern = value;
                                                        updated = true;
                        }
                    }
                }
            }
            /// <summary>
            /// Returns the field to the unset state so Write and SerializedSize skip field 2;
            /// updated is set even if it was already unset, costing one extra size recomputation.
            /// </summary>
            public void ClearTestPattern()
            {
                lock (MotorTestSyncLock)
                {
                                        m_testPattern = null;
                                    updated = true;
                }
            }
            
            #endregion
            
            #region Write
            public override void WriteTo(global::System.IO.Stream output)
            {
                lock (MotorTestSyncLock)
                {
                    // The output buffer is sized to exactly the body plus the unknown fields, so
                    // SerializedSize must agree byte for byte with what Write produces.
                    int size = SerializedSize();
                    CodedOutputStream output2 = CodedOutputStream.newInstance(output, size);
                    Write(output2);

                    output2.flush();
                }
            }

            public override void WriteDelimitedTo(global::System.IO.Stream output, int address)
            {
                lock (MotorTestSyncLock)
                {
                    // The length prefix counts the address varint and the body but not itself.
                    // Example: a 4-byte body and an address whose varint takes 2 bytes give size
                    // 6; a 1-byte prefix for 6 brings the buffer to 7 bytes.
                    int size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
                    int totalBufferSize = size + CodedOutputStream.computeInt32SizeNoTag(size);
                    CodedOutputStream output2 = CodedOutputStream.newInstance(output, totalBufferSize);

                    // Order on the wire is length, then address, then body; a reader has to
                    // consume them in that same order.
                    output2.writeInt32NoTag(size);
                    output2.writeUInt32NoTag(address);

                    Write(output2);

                    output2.flush();
                }
            }

            public override byte[] GetBytes()
            {
                lock (MotorTestSyncLock)
                {
                    byte[] arr;

                    using (var aStream = new global::System.IO.MemoryStream())
                    {
                        WriteTo(aStream);
                        // WriteTo leaves the position at the end of the stream, so it is rewound
                        // before the whole stream is copied into the array.
                        aStream.Seek(0, global::System.IO.SeekOrigin.Begin);
                        arr = new byte[aStream.Length];
                        aStream.Read(arr, 0, (int) aStream.Length);
                    }
                    
                    return arr;
                }
            }

            public override byte[] GetBytesDelimited(int address)
            {
                lock (MotorTestSyncLock)
                {
                    byte[] arr;

                    using (var aStream = new global::System.IO.MemoryStream())
                    {
                        WriteDelimitedTo(aStream, address);
                        aStream.Seek(0, global::System.IO.SeekOrigin.Begin);
                        arr = new byte[aStream.Length];
                        aStream.Read(arr, 0, (int) aStream.Length);
                    }
                    
                    return arr;
                }
            }

            protected override void Write(CodedOutputStream output)
            {
                lock (MotorTestSyncLock)
                {
                                            // Must mirror SerializedSize: field 1 unconditionally,
                                            // field 2 only when set, then the unknown fields kept
                                            // from parsing, in that order.
                                            output.writeEnum(1, (int) testState);
                                                                                if (HasTestPattern)
                        output.writeEnum(2, (int) testPattern);
                                                            WriteUnknownFields(output);
                }
            }
            #endregion

            #region Read
            public static MotorTest ParseMotorTest(byte[] bytes)
            {
                return ParseMotorTest(CodedInputStream.newInstance(bytes));
            }

            public static MotorTest ParseMotorTest(byte[] bytes, int offset, int length)
            {
                return ParseMotorTest(CodedInputStream.newInstance(bytes, offset, length));
            }

            public static MotorTest ParseMotorTest(global::System.IO.Stream stream)
            {
                return ParseMotorTest(CodedInputStream.newInstance(stream));
            }

            private static MotorTest ParseMotorTest(CodedInputStream input)
            {
                var result = new MotorTest();

                int tag;
                // readTag returns 0 at the end of input, which ends the loop; a repeated tag
                // overwrites the earlier value through the setter.
                while ((tag = input.readTag()) != 0)
                {
                    switch (tag)
                    {
                                                                                        // 8 and 16 are field numbers 1 and 2 shifted left
                                                                                        // three bits with wire type 0 (varint), matching the
                                                                                        // field numbers Write passes to writeEnum.
                                                                                        case 8:
                        {
                            // The enum cast does not check range, so a number with no named
                            // member, such as 9 here, is kept as that raw value and written back
                            // unchanged.
                            result.testState = (SystemConfiguration.OperationalState)input.readEnum();
                            break;
                        }
                                                                                        case 16:
                        {
                            result.testPattern = (SystemConfiguration.MotorPattern)input.readEnum();
                            break;
                        }
                                                        
                        default:
                        {
                            // Unrecognized tags, including fields 1 or 2 arriving with another
                            // wire type, are stored so WriteUnknownFields can reproduce them.
                            result.ParseUnknownField(tag, input);
                            break;
                        }
                    }
                }

                return result;
            }
            #endregion

            protected override int SerializedSize()
            {
                // Unknown fields are measured on every call and kept out of the cache, so only the
                // known-field part is memoized.
                int unknownFieldsSerializedSize = UnknownFieldsSerializedSize;
                int size = memoizedSerializedSize;
                // This fast path reads the cache without taking the lock; setters and
                // ClearTestPattern set updated, so any change since the last computation forces a
                // recount.
                if (size != -1 && !updated)
                    return size + unknownFieldsSerializedSize;

                lock (MotorTestSyncLock)
                {
                    size = 0;

                                                                                        // Same conditions as Write: field 1 always counts,
                                                                                        // field 2 only when HasTestPattern is true.
                                                                                        size += CodedOutputStream.computeEnumSize(1, (int) testState);
                                                                                if (HasTestPattern)
                        size += CodedOutputStream.computeEnumSize(2, (int) testPattern);
                                        
                    memoizedSerializedSize = size;
                    updated = false;
                }
                return size + unknownFieldsSerializedSize;
            }
        }
        
        #endregion
        
        #region Enumerations
        /// <summary>
        /// Enum members travel as their integer values through writeEnum and readEnum, so changing
        /// an existing number alters the meaning of data already encoded, while adding new numbers
        /// leaves existing ones intact.
        /// </summary>
        public enum TrainingModeType
        {
            TRAINING_DISABLED = 0,
            TRAINING_PASS_DELAY = 1,
            TRAINING_EVAC = 2,
            TRAINING_BATTERY = 3,
            TRAINING_TEMPERATURE = 4,
            TRAINING_NO_PASS = 5,
        }
        
        public enum LowPressureAlarmThresholdType
        {
            LOW_ALARM_PERCENT25 = 0,
            LOW_ALARM_PERCENT33 = 1,
            LOW_ALARM_BAR55 = 2,
            LOW_ALARM_PERCENT29 = 3,
            LOW_ALARM_PERCENT31 = 4,
        }
        
        public enum MediumPressureSoundType
        {
            MEDIUM_PRESSURE_TYPE_SOUND_ONCE = 0,
            MEDIUM_PRESSURE_TYPE_SOUND_CONTINUOUS = 1,
        }
        
        public enum MediumPressureAlarmThresholdType
        {
            MEDIUM_ALARM_PERCENT50 = 0,
            MEDIUM_ALARM_PERCENT66 = 1,
            MEDIUM_ALARM_PERCENT_DUAL = 2,
            MEDIUM_ALARM_BAR100 = 3,
            MEDIUM_ALARM_BAR150 = 4,
            MEDIUM_ALARM_BAR_DUAL = 5,
            MEDIUM_ALARM_PERCENTAGE42 = 6,
            MEDIUM_ALARM_PERCENTAGE45 = 7,
        }
        
        public enum ModulesPresent
        {
            MODULES_PM = 0,
            MODULES_PM_CM = 1,
            MODULES_PM_SSM = 2,
            MODULES_PM_CM_SSM = 3,
        }
        
        public enum ApprovalSettingType
        {
            APPROV_NFPA_1981_1982_Y2013 = 0,
            APPROV_BLACKHAWK = 1,
            APPROV_GA_401_Y2002 = 2,
            APPROV_BS_10999_Y2010 = 3,
            APPROV_EN_137 = 4,
            APPROV_NFPA_1981_1982_Y2018 = 5,
            APPROV_NFPA_1981_1982_Y2024 = 6,
        }
        
        /// <summary>
        /// DISABLED is 0, the value testState returns, and therefore writes, while the field is
        /// unset.
        /// </summary>
        public enum OperationalState
        {
            DISABLED = 0,
            ENABLED = 1,
        }
        
        public enum TemperatureUnitsType
        {
            TEMPERATURE_UNITS_FAHRENHEIT = 0,
            TEMPERATURE_UNITS_CELSIUS = 1,
        }
        
        public enum HudDisplayModeType
        {
            HUD_MODE_AUTO_REFRESH = 0,
            HUD_MODE_CONTINUOUS = 1,
            HUD_MODE_INTERMITTENT = 2,
            HUD_MODE_OSCILLATE = 3,
            HUD_MODE_INTERMITTANT_MEDIUM_BLINK = 4,
        }
        
        public enum BeaconTestType
        {
            BEACON_TEST_TYPE_NONE = 0,
            BEACON_TEST_TYPE_CW = 1,
            BEACON_TEST_TYPE_MODULATED_CW = 2,
            BEACON_TEST_TYPE_BYPASS = 3,
        }
        
        public enum ModulationMode
        {
            MODULATION_MODE_UNMODULATED = 0,
            MODULATION_MODE_PRBS9 = 1,
            MODULATION_MODE_PRBS15 = 2,
            MODULATION_MODE_ALL_ZEROS = 3,
            MODULATION_MODE_ALL_ONES = 4,
            MODULATION_MODE_INCREMENTING_SYMBOLS = 5,
        }
        
        public enum PressureUnitsType
        {
            PRESSURE_UNITS_BAR = 0,
            PRESSURE_UNITS_PSI = 1,
            PRESSURE_UNITS_MPA = 2,
        }
        
        public enum EngineeringModeType
        {
            ENGINEERING_MODE_DISABLED = 0,
            ENGINEERING_MODE_VOICE_EMULATION = 1,
        }
        
        public enum ModulationType
        {
            MODULATION_TYPE_GFSK = 0,
            MODULATION_TYPE_QPSK = 1,
            MODULATION_TYPE_8PSK = 2,
            MODULATION_TYPE_LE = 3,
        }
        
        public enum ThermalAlarmType
        {
            THERMAL_ALARM_TYPE_PRIMARY = 0,
            THERMAL_ALARM_TYPE_SECONDARY = 1,
        }
        
        public enum AudioFilterType
        {
            AUDIO_AUTO_DEFAULT = 0,
            AUDIO_FEEDBACK = 1,
            AUDIO_BLUETOOTH = 2,
            AUDIO_COMBO_A = 3,
            AUDIO_COMBO_B = 4,
        }
        
        public enum VoiceAmplificationType
        {
            VOICE_NEVER_AMPLIFY = 0,
            VOICE_AUTO_AMPLIFY = 1,
            VOICE_ALWAYS_AMPLIFY = 2,
            VOICE_ALWAYS_WHEN_DONNED = 3,
        }
        
        public enum PressureLightThresholdType
        {
            PRESSURE_LIGHT_LOW = 0,
            PRESSURE_LIGHT_MEDIUM = 1,
        }
        
        public enum ScreenContent
        {
            SCREEN_PRESSURE_TIMEREMAINING = 0,
            SCREEN_PRESSURE_TIMEONAIR = 1,
            SCREEN_TIMEREMAINING_PRESSURE = 2,
            SCREEN_TIMEREMAINING_TIMEONAIR = 3,
            SCREEN_TIMEONAIR_PRESSURE = 4,
            SCREEN_TIMEONAIR_TIMEREMAINING = 5,
            SCREEN_PRESSURE_NONE = 6,
            SCREEN_TIMEREMAINING_NONE = 7,
            SCREEN_TIMEONAIR_NONE = 8,
        }
        
        public enum BacklightTiltBehaviorType
        {
            BACKLIGHT_TILT_NEVER = 0,
            BACKLIGHT_TILT_TIMEOUT = 1,
            BACKLIGHT_TILT_ALWAYS = 2,
        }
        
        public enum BacklightTiltDownBehaviorType
        {
            BACKLIGHT_TILT_DOWN_NEVER = 0,
            BACKLIGHT_TILT_DOWN_TIMEOUT = 1,
            BACKLIGHT_TILT_DOWN_ALWAYS = 2,
        }
        
        public enum TicTurnOnOptions
        {
            TIC_TURNON_DISABLED = 0,
            TIC_TURNON_ENABLED = 1,
        }
        
        public enum TicPalettes
        {
            TIC_PALETTE_WHITE_HOT = 0,
            TIC_PALETTE_BLACK_HOT = 1,
            TIC_PALETTE_GLOW = 2,
            TIC_PALETTE_COOL = 3,
            TIC_PALETTE_IRON = 4,
            TIC_PALETTE_GLORY = 5,
            TIC_PALETTE_TYRIAN = 6,
            TIC_PALETTE_COLDEST = 7,
            TIC_PALETTE_FIRE_ICE = 8,
            TIC_PALETTE_HOT_IRON = 9,
            TIC_PALETTE_HOT_BLUE = 10,
            TIC_PALETTE_HOTTEST = 11,
            TIC_PALETTE_ICE = 12,
            TIC_PALETTE_JET = 13,
            TIC_PALETTE_PET = 14,
            TIC_PALETTE_RED = 15,
            TIC_PALETTE_RED_HOT = 16,
            TIC_PALETTE_ROYAL = 17,
            TIC_PALETTE_SEPIA = 18,
            TIC_PALETTE_SMART = 19,
            TIC_PALETTE_SPECTRUM = 20,
            TIC_PALETTE_YELLOW_HOT = 21,
        }
        
        public enum TagPurposePriority
        {
            TAG_PURPOSE_PRIORITY_ASSIGNMENT = 0,
            TAG_PURPOSE_PRIORITY_TASK = 1,
        }
        
        public enum TagTypePriority
        {
            TAG_PRIORITY_RESOURCEASSIGNMENT = 0,
            TAG_PRIORITY_PERSONNEL = 1,
        }
        
        public enum PressureTimeRemainingType
        {
            PRESSURE_TIME_REMAINING_EMPTY = 0,
            PRESSURE_TIME_REMAINING_LOW_ALARM = 1,
            PRESSURE_TIME_REMAINING_MEDIUM_ALARM = 2,
        }
        
        /// <summary>
        /// MOTOR_PATTERN_OFF is 0, the value testPattern returns while unset.
        /// </summary>
        public enum MotorPattern
        {
            MOTOR_PATTERN_OFF = 0,
            MOTOR_PATTERN_STARTUP_SEQUENCE = 1,
            MOTOR_PATTERN_LOW_PRESSURE_1 = 2,
            MOTOR_PATTERN_TEST_SWEEP = 3,
            MOTOR_PATTERN_TEST_MAX = 4,
            MOTOR_PATTERN_TEST_STEP = 5,
            MOTOR_PATTERN_EVAC = 6,
        }
        
        #endregion
    }
}
