/*
 * Turns a SystemConfiguration settings message into bytes in the library's tagged varint format,
 * and turns such bytes back into a message. The property setters and Clear methods change fields
 * under SystemConfigurationSyncLock and set the updated flag. SerializedSize uses that flag to
 * decide whether its memoized byte count can be reused. WriteTo and WriteDelimitedTo first size a
 * CodedOutputStream from SerializedSize, then call Write, which emits each present field in a
 * fixed order followed by any unknown fields. GetBytes and GetBytesDelimited capture that output
 * in a MemoryStream, and the ParseSystemConfiguration overloads wrap their input in a
 * CodedInputStream for decoding.
 */
using System.IO;
using VarintEncodingBase;
namespace ELRONEX.Scba.G1
{
    public partial class SystemConfiguration : VarintEncodingBase.Message
    {
        /// <summary>
        /// When unset, the getter reports MODULES_PM, but Write emits this field only when
        /// HasRequiredModules passes, so that fallback never reaches the output. Assigning the
        /// value already stored skips the lock and leaves updated unchanged, so the memoized size
        /// stays valid. Any other assignment stores the value and sets updated, which forces
        /// SerializedSize to recount.
        /// </summary>
        public ModulesPresent requiredModules { get { return m_requiredModules ?? ModulesPresent.MODULES_PM; } set { if (m_requiredModules != value) { lock (SystemConfigurationSyncLock) { m_requiredModules = value; updated = true; } } } }
        /// <summary>
        /// Sets updated even when the field was already null, so the next SerializedSize recounts
        /// every field instead of reusing the memoized value.
        /// </summary>
        public void ClearRequiredModules() { lock (SystemConfigurationSyncLock) { m_requiredModules = (ModulesPresent?)null; updated = true; } }
        /// <summary>
        /// Presence means the backing nullable holds a value; Write and SerializedSize test this
        /// before touching overhaulAlarmAck.
        /// </summary>
        public bool HasOverhaulAlarmAck { get { return m_overhaulAlarmAck != null; } }
        /// <summary>
        /// The DISABLED fallback only answers reads of an unset field. Assigning DISABLED to an
        /// unset field still stores it, because null compares unequal to any value. The field then
        /// becomes present and is written with an explicit DISABLED.
        /// </summary>
        public OperationalState overhaulAlarmAck { get { return m_overhaulAlarmAck ?? OperationalState.DISABLED; } set { if (m_overhaulAlarmAck != value) { lock (SystemConfigurationSyncLock) { m_overhaulAlarmAck = value; updated = true; } } } }
        /// <summary>
        /// Makes the field absent again, so HasOverhaulAlarmAck turns false and the field drops out
        /// of the output; updated is set so the size gets recounted.
        /// </summary>
        public void ClearOverhaulAlarmAck() { lock (SystemConfigurationSyncLock) { m_overhaulAlarmAck = (OperationalState?)null; updated = true; } }
        /// <summary>
        /// Writes the bare message with no length prefix, so a reader must know where it ends from
        /// the surrounding stream. The lock is re-entered by SerializedSize and Write on the same
        /// thread, which C# monitors allow, so no field can change between sizing and writing.
        /// </summary>
        public override void WriteTo(global::System.IO.Stream output)
        {
            lock (SystemConfigurationSyncLock)
            {
                // The size must be computed before the coded stream is created, because the stream
                // is built with this count.
                var size = SerializedSize();
                // The computed size is handed to the coded stream when it is built, so Write has
                // to produce exactly what SerializedSize counted. If either method changes alone,
                // the count and the bytes no longer agree.
                var codedOutput = CodedOutputStream.newInstance(output, size);
                Write(codedOutput);
                // Flushing passes any bytes the coded stream still holds on to output before the
                // lock is released.
                codedOutput.flush();
            }
        }
        /// <summary>
        /// Frames the message as a varint length, then a varint address, then the body. The length
        /// counts the address bytes as well as the body. For example, a 10-byte body with an
        /// address that fits in one varint byte gives a length of 11. That length itself fits in
        /// one byte, so 12 bytes go out in all.
        /// </summary>
        public override void WriteDelimitedTo(global::System.IO.Stream output, int address)
        {
            lock (SystemConfigurationSyncLock)
            {
                // The address is counted in the length, so a reader that consumes the prefix also
                // reads the address as part of the framed record.
                var size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
                var delimSize = size;
                // The prefix is added on top only for sizing the coded stream; size itself stays
                // as body plus address, because that is the value the prefix announces.
                delimSize += CodedOutputStream.computeInt32SizeNoTag(size);
                var codedOutput = CodedOutputStream.newInstance(output, delimSize);
                // The prefix is written without a tag, so a reader must take the first varint as
                // the length before anything else.
                codedOutput.writeInt32NoTag(size);
                // The address follows the prefix untagged as well, and comes before every field of
                // the body.
                codedOutput.writeUInt32NoTag(address);
                Write(codedOutput);
                codedOutput.flush();
            }
        }
        /// <summary>
        /// Runs WriteTo against an in-memory stream and copies the result out. The outer lock keeps
        /// the fields stable for the whole capture, and WriteTo re-enters the same lock on this
        /// thread.
        /// </summary>
        public override byte[] GetBytes()
        {
            byte[] result;
            lock (SystemConfigurationSyncLock)
            {
                using (var stream = new MemoryStream())
                {
                    WriteTo(stream);
                    // WriteTo leaves the position at the end, so the stream is rewound before
                    // reading; without this, Read would return no bytes.
                    stream.Seek(0, SeekOrigin.Begin);
                    result = new byte[stream.Length];
                    // The array is sized from the stream length, so a single Read fills the whole
                    // array with exactly the bytes WriteTo produced.
                    stream.Read(result, 0, (int)stream.Length);
                }
            }
            return result;
        }
        /// <summary>
        /// Same capture as GetBytes, except the bytes carry the length and address framing from
        /// WriteDelimitedTo. Callers that need the framed form with an address use this method.
        /// </summary>
        public override byte[] GetBytesDelimited(int address)
        {
            byte[] result;
            lock (SystemConfigurationSyncLock)
            {
                using (var stream = new MemoryStream())
                {
                    WriteDelimitedTo(stream, address);
                    stream.Seek(0, SeekOrigin.Begin);
                    result = new byte[stream.Length];
                    stream.Read(result, 0, (int)stream.Length);
                }
            }
            return result;
        }
        /// <summary>
        /// Emits every present field tagged with its field number, in a fixed order, and appends
        /// unknown fields last. The sequence and the choice of encoder for each field must match
        /// SerializedSize entry for entry, since the output stream was sized from that count.
        /// </summary>
        protected override void Write(CodedOutputStream output)
        {
            lock (SystemConfigurationSyncLock)
            {
                // Each optional field costs bytes only when its Has check passes. The first
                // argument to each writer is the tag number, and fields 1 to 9 use literal numbers
                // while later fields use named constants.
                if (HasTagStoreDuration)
                {
                    // Field 1 goes out as an unsigned varint of the value cast to int, the same
                    // encoder SerializedSize uses to count it.
                    output.writeUInt32(1, (int)this.tagStoreDuration);
                }
                if (HasCylinderDescription)
                {
                    // Nested settings are written as embedded messages under their field number,
                    // so their encoded bytes form part of this message's body.
                    output.writeMessage(2, (Message)cylinderDescription);
                }
                if (HasLowPressureSoundState)
                {
                    output.writeEnum(3, (int)this.lowPressureSoundState);
                }
                if (HasLowPressureAlarm)
                {
                    output.writeEnum(4, (int)this.lowPressureAlarm);
                }
                if (HasMediumPressureSoundState)
                {
                    output.writeEnum(5, (int)this.mediumPressureSoundState);
                }
                if (HasMediumPressureAlarm)
                {
                    output.writeEnum(6, (int)this.mediumPressureAlarm);
                }
                if (HasThermalAlarmMode)
                {
                    output.writeMessage(7, (Message)thermalAlarmMode);
                }
                if (HasPassAlarmMode)
                {
                    output.writeMessage(8, (Message)passAlarmMode);
                }
                if (HasPressureDropAlarmState)
                {
                    output.writeEnum(9, (int)this.pressureDropAlarmState);
                }
                // From here on, tag numbers come from the *_FIELD_NUMBER constants, so changing a
                // constant alters the encoded output for that field.
                if (HasBacklightTiltBehavior)
                {
                    output.writeMessage(BACKLIGHTTILTBEHAVIOR_FIELD_NUMBER, (Message)backlightTiltBehavior);
                }
                if (HasHudDisplayMode)
                {
                    output.writeMessage(HUDDISPLAYMODE_FIELD_NUMBER, (Message)hudDisplayMode);
                }
                if (HasBluetoothState)
                {
                    output.writeEnum(BLUETOOTHSTATE_FIELD_NUMBER, (int)this.bluetoothState);
                }
                if (HasIkodaState)
                {
                    output.writeEnum(IKODASTATE_FIELD_NUMBER, (int)this.ikodaState);
                }
                if (HasPressureLightState)
                {
                    output.writeEnum(PRESSURELIGHTSTATE_FIELD_NUMBER, (int)this.pressureLightState);
                }
                if (HasTrainingMode)
                {
                    output.writeEnum(TRAININGMODE_FIELD_NUMBER, (int)this.trainingMode);
                }
                if (HasVoiceAmplification)
                {
                    output.writeEnum(VOICEAMPLIFICATION_FIELD_NUMBER, (int)this.voiceAmplification);
                }
                if (HasIkodaPreferredBaseStation)
                {
                    output.writeUInt32(IKODAPREFERREDBASESTATION_FIELD_NUMBER, (int)this.ikodaPreferredBaseStation);
                }
                if (HasOverhaulAlarmState)
                {
                    output.writeEnum(OVERHAULALARMSTATE_FIELD_NUMBER, (int)this.overhaulAlarmState);
                }
                // The repeated entries are each written under the same field number, one per
                // element in list order. An empty list writes nothing, and nothing is tested for
                // presence here.
                foreach (ELRONEX.Scba.G1.UserDataState userDataState in m_userDataState)
                {
                    output.writeMessage(USERDATASTATE_FIELD_NUMBER, (Message)userDataState);
                }
                if (HasTagPriority)
                {
                    output.writeEnum(TAGPRIORITY_FIELD_NUMBER, (int)tagPriority);
                }
                if (HasPurposePriority)
                {
                    output.writeEnum(PURPOSEPRIORITY_FIELD_NUMBER, (int)purposePriority);
                }
                if (HasScreenContent)
                {
                    output.writeEnum(SCREENCONTENT_FIELD_NUMBER, (int)this.screenContent);
                }
                if (HasParAlarmState)
                {
                    output.writeEnum(PARALARMSTATE_FIELD_NUMBER, (int)this.parAlarmState);
                }
                if (HasPagerState)
                {
                    output.writeEnum(PAGERSTATE_FIELD_NUMBER, (int)this.pagerState);
                }
                if (HasApprovalMode)
                {
                    output.writeEnum(APPROVALMODE_FIELD_NUMBER, (int)this.approvalMode);
                }
                if (HasHudLightSensor)
                {
                    output.writeEnum(HUDLIGHTSENSOR_FIELD_NUMBER, (int)this.hudLightSensor);
                }
                if (HasHudHallControl)
                {
                    output.writeMessage(HUDHALLCONTROL_FIELD_NUMBER, (Message)hudHallControl);
                }
                if (HasMediumPressureSound)
                {
                    output.writeEnum(MEDIUMPRESSURESOUND_FIELD_NUMBER, (int)this.mediumPressureSound);
                }
                if (HasPressureTimeRemaining)
                {
                    output.writeEnum(PRESSURETIMEREMAINING_FIELD_NUMBER, (int)this.pressureTimeRemaining);
                }
                if (HasVoiceAmpPreAlarmSound)
                {
                    output.writeEnum(VOICEAMPPREALARMSOUND_FIELD_NUMBER, (int)this.voiceAmpPreAlarmSound);
                }
                if (HasPressureLightAlarm)
                {
                    output.writeEnum(PRESSURELIGHTALARM_FIELD_NUMBER, (int)this.pressureLightAlarm);
                }
                // The getter is used rather than the backing field. It is safe here because the
                // presence check has just proven the field is set, so the DISABLED fallback does
                // not apply.
                if (HasOverhaulAlarmAck)
                {
                    output.writeEnum(OVERHAULALARMACK_FIELD_NUMBER, (int)overhaulAlarmAck);
                }
                // Strings are written only when present; the bytes come from the string encoder
                // and are counted by computeStringSize in SerializedSize.
                if (HasBluetoothName)
                {
                    output.writeString(BLUETOOTHNAME_FIELD_NUMBER, bluetoothName);
                }
                if (HasBluetoothPin)
                {
                    output.writeString(BLUETOOTHPIN_FIELD_NUMBER, bluetoothPin);
                }
                if (HasTimeZone)
                {
                    output.writeMessage(TIMEZONE_FIELD_NUMBER, (Message)timeZone);
                }
                if (HasHudAttention)
                {
                    output.writeEnum(HUDATTENTION_FIELD_NUMBER, (int)this.hudAttention);
                }
                if (HasPeriodicLogInterval)
                {
                    output.writeUInt32(PERIODICLOGINTERVAL_FIELD_NUMBER, (int)this.periodicLogInterval);
                }
                // The MODULES_PM fallback of the getter is never written, because this branch only
                // runs when the field is present.
                if (HasRequiredModules)
                {
                    output.writeEnum(REQUIREDMODULES_FIELD_NUMBER, (int)requiredModules);
                }
                if (HasHudMicLevel)
                {
                    output.writeMessage(HUDMICLEVEL_FIELD_NUMBER, (Message)hudMicLevel);
                }
                if (HasTicDefaultTurnOn)
                {
                    output.writeEnum(TICDEFAULTTURNON_FIELD_NUMBER, (int)this.ticDefaultTurnOn);
                }
                if (HasTicBacklightTiltDownBehavior)
                {
                    output.writeMessage(TICBACKLIGHTTILTDOWNBEHAVIOR_FIELD_NUMBER, (Message)ticBacklightTiltDownBehavior);
                }
                if (HasTicBacklightTiltUpBehavior)
                {
                    output.writeMessage(TICBACKLIGHTTILTUPBEHAVIOR_FIELD_NUMBER, (Message)ticBacklightTiltUpBehavior);
                }
                if (HasTicUserPalettes)
                {
                    output.writeMessage(TICUSERPALETTES_FIELD_NUMBER, (Message)ticUserPalettes);
                }
                if (HasPressureOverAlarm)
                {
                    output.writeEnum(PRESSUREOVERALARM_FIELD_NUMBER, (int)this.pressureOverAlarm);
                }
                if (HasBluetoothPairSave)
                {
                    output.writeEnum(BLUETOOTHPAIRSAVE_FIELD_NUMBER, (int)this.bluetoothPairSave);
                }
                if (HasTicOverylay)
                {
                    output.writeEnum(TICOVERYLAY_FIELD_NUMBER, (int)this.ticOverylay);
                }
                if (HasTicThermographyInfo)
                {
                    output.writeMessage(TICTHERMOGRAPHYINFO_FIELD_NUMBER, (Message)ticThermographyInfo);
                }
                if (HasAudioFilter)
                {
                    output.writeEnum(AUDIOFILTER_FIELD_NUMBER, (int)this.audioFilter);
                }
                // Unknown fields kept from parsing are written after all known fields, so data
                // this class does not model survives a round trip.
                base.WriteUnknownFields(output);
            }
        }
        /// <summary>
        /// Returns the body size in bytes, which is the known fields plus the unknown fields. Only
        /// the known-field part is memoized, in memoizedSerializedSize, and it is reused while
        /// updated is false. The unknown-field part is added fresh on every call.
        /// </summary>
        protected override int SerializedSize()
        {
            // Unknown fields are never cached; their size is read each time and added to whichever
            // known-field count is returned.
            int size = base.UnknownFieldsSerializedSize;
            int cachedSize = memoizedSerializedSize;
            // A cached value of -1 means no count has been stored yet. For example, a stored count
            // of 20 with 3 unknown-field bytes returns 23 without walking any fields.
            if (cachedSize != -1 && !updated)
            {
                return cachedSize + size;
            }
            // Recounting holds the lock so the fields cannot change mid-count, and the stored
            // count and the reset of updated happen together.
            lock (SystemConfigurationSyncLock)
            {
                // The local is reset from the stale cached value and reused as the running total.
                cachedSize = 0;
                if (HasTagStoreDuration)
                {
                    cachedSize += CodedOutputStream.computeUInt32Size(1, (int)this.tagStoreDuration);
                }
                if (HasCylinderDescription)
                {
                    cachedSize += CodedOutputStream.computeMessageSize(2, (Message)cylinderDescription);
                }
                if (HasLowPressureSoundState)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(3, (int)this.lowPressureSoundState);
                }
                if (HasLowPressureAlarm)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(4, (int)this.lowPressureAlarm);
                }
                if (HasMediumPressureSoundState)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(5, (int)this.mediumPressureSoundState);
                }
                if (HasMediumPressureAlarm)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(6, (int)this.mediumPressureAlarm);
                }
                if (HasThermalAlarmMode)
                {
                    cachedSize += CodedOutputStream.computeMessageSize(7, (Message)thermalAlarmMode);
                }
                if (HasPassAlarmMode)
                {
                    cachedSize += CodedOutputStream.computeMessageSize(8, (Message)passAlarmMode);
                }
                if (HasPressureDropAlarmState)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(9, (int)this.pressureDropAlarmState);
                }
                if (HasBacklightTiltBehavior)
                {
                    cachedSize += CodedOutputStream.computeMessageSize(BACKLIGHTTILTBEHAVIOR_FIELD_NUMBER, (Message)backlightTiltBehavior);
                }
                if (HasHudDisplayMode)
                {
                    cachedSize += CodedOutputStream.computeMessageSize(HUDDISPLAYMODE_FIELD_NUMBER, (Message)hudDisplayMode);
                }
                if (HasBluetoothState)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(BLUETOOTHSTATE_FIELD_NUMBER, (int)this.bluetoothState);
                }
                if (HasIkodaState)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(IKODASTATE_FIELD_NUMBER, (int)this.ikodaState);
                }
                if (HasPressureLightState)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(PRESSURELIGHTSTATE_FIELD_NUMBER, (int)this.pressureLightState);
                }
                if (HasTrainingMode)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(TRAININGMODE_FIELD_NUMBER, (int)this.trainingMode);
                }
                if (HasVoiceAmplification)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(VOICEAMPLIFICATION_FIELD_NUMBER, (int)this.voiceAmplification);
                }
                if (HasIkodaPreferredBaseStation)
                {
                    cachedSize += CodedOutputStream.computeUInt32Size(IKODAPREFERREDBASESTATION_FIELD_NUMBER, (int)this.ikodaPreferredBaseStation);
                }
                if (HasOverhaulAlarmState)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(OVERHAULALARMSTATE_FIELD_NUMBER, (int)this.overhaulAlarmState);
                }
                // Each repeated entry adds its own tag and embedded length, in step with the loop
                // in Write; an empty list adds zero.
                foreach (ELRONEX.Scba.G1.UserDataState userDataState in m_userDataState)
                {
                    cachedSize += CodedOutputStream.computeMessageSize(USERDATASTATE_FIELD_NUMBER, (Message)userDataState);
                }
                if (HasTagPriority)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(TAGPRIORITY_FIELD_NUMBER, (int)tagPriority);
                }
                if (HasPurposePriority)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(PURPOSEPRIORITY_FIELD_NUMBER, (int)purposePriority);
                }
                if (HasScreenContent)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(SCREENCONTENT_FIELD_NUMBER, (int)this.screenContent);
                }
                if (HasParAlarmState)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(PARALARMSTATE_FIELD_NUMBER, (int)this.parAlarmState);
                }
                if (HasPagerState)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(PAGERSTATE_FIELD_NUMBER, (int)this.pagerState);
                }
                if (HasApprovalMode)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(APPROVALMODE_FIELD_NUMBER, (int)this.approvalMode);
                }
                if (HasHudLightSensor)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(HUDLIGHTSENSOR_FIELD_NUMBER, (int)this.hudLightSensor);
                }
                if (HasHudHallControl)
                {
                    cachedSize += CodedOutputStream.computeMessageSize(HUDHALLCONTROL_FIELD_NUMBER, (Message)hudHallControl);
                }
                if (HasMediumPressureSound)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(MEDIUMPRESSURESOUND_FIELD_NUMBER, (int)this.mediumPressureSound);
                }
                if (HasPressureTimeRemaining)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(PRESSURETIMEREMAINING_FIELD_NUMBER, (int)this.pressureTimeRemaining);
                }
                if (HasVoiceAmpPreAlarmSound)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(VOICEAMPPREALARMSOUND_FIELD_NUMBER, (int)this.voiceAmpPreAlarmSound);
                }
                if (HasPressureLightAlarm)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(PRESSURELIGHTALARM_FIELD_NUMBER, (int)this.pressureLightAlarm);
                }
                if (HasOverhaulAlarmAck)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(OVERHAULALARMACK_FIELD_NUMBER, (int)overhaulAlarmAck);
                }
                if (HasBluetoothName)
                {
                    cachedSize += CodedOutputStream.computeStringSize(BLUETOOTHNAME_FIELD_NUMBER, bluetoothName);
                }
                if (HasBluetoothPin)
                {
                    cachedSize += CodedOutputStream.computeStringSize(BLUETOOTHPIN_FIELD_NUMBER, bluetoothPin);
                }
                if (HasTimeZone)
                {
                    cachedSize += CodedOutputStream.computeMessageSize(TIMEZONE_FIELD_NUMBER, (Message)timeZone);
                }
                if (HasHudAttention)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(HUDATTENTION_FIELD_NUMBER, (int)this.hudAttention);
                }
                if (HasPeriodicLogInterval)
                {
                    cachedSize += CodedOutputStream.computeUInt32Size(PERIODICLOGINTERVAL_FIELD_NUMBER, (int)this.periodicLogInterval);
                }
                if (HasRequiredModules)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(REQUIREDMODULES_FIELD_NUMBER, (int)requiredModules);
                }
                if (HasHudMicLevel)
                {
                    cachedSize += CodedOutputStream.computeMessageSize(HUDMICLEVEL_FIELD_NUMBER, (Message)hudMicLevel);
                }
                if (HasTicDefaultTurnOn)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(TICDEFAULTTURNON_FIELD_NUMBER, (int)this.ticDefaultTurnOn);
                }
                if (HasTicBacklightTiltDownBehavior)
                {
                    cachedSize += CodedOutputStream.computeMessageSize(TICBACKLIGHTTILTDOWNBEHAVIOR_FIELD_NUMBER, (Message)ticBacklightTiltDownBehavior);
                }
                if (HasTicBacklightTiltUpBehavior)
                {
                    cachedSize += CodedOutputStream.computeMessageSize(TICBACKLIGHTTILTUPBEHAVIOR_FIELD_NUMBER, (Message)ticBacklightTiltUpBehavior);
                }
                if (HasTicUserPalettes)
                {
                    cachedSize += CodedOutputStream.computeMessageSize(TICUSERPALETTES_FIELD_NUMBER, (Message)ticUserPalettes);
                }
                if (HasPressureOverAlarm)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(PRESSUREOVERALARM_FIELD_NUMBER, (int)this.pressureOverAlarm);
                }
                if (HasBluetoothPairSave)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(BLUETOOTHPAIRSAVE_FIELD_NUMBER, (int)this.bluetoothPairSave);
                }
                if (HasTicOverylay)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(TICOVERYLAY_FIELD_NUMBER, (int)this.ticOverylay);
                }
                if (HasTicThermographyInfo)
                {
                    cachedSize += CodedOutputStream.computeMessageSize(TICTHERMOGRAPHYINFO_FIELD_NUMBER, (Message)ticThermographyInfo);
                }
                if (HasAudioFilter)
                {
                    cachedSize += CodedOutputStream.computeEnumSize(AUDIOFILTER_FIELD_NUMBER, (int)this.audioFilter);
                }
                // Storing the count lets the next call return early, unless a setter or Clear
                // method sets updated again in the meantime.
                memoizedSerializedSize = cachedSize;
                // Clearing updated only after the count is stored keeps the early return from
                // using a count that predates the last change.
                updated = false;
            }
            return cachedSize + size;
        }
        /// <summary>
        /// Wraps the whole array in a coded input stream and delegates to the overload that takes a
        /// CodedInputStream, where the fields are decoded.
        /// </summary>
        public static SystemConfiguration ParseSystemConfiguration(byte[] bytes)
        {
            CodedInputStream input = CodedInputStream.newInstance(bytes);
            return ParseSystemConfiguration(input);
        }
        /// <summary>
        /// Decodes only the length bytes starting at offset, so several records held in one buffer
        /// can be parsed without copying them out.
        /// </summary>
        public static SystemConfiguration ParseSystemConfiguration(byte[] bytes, int offset, int length)
        {
            CodedInputStream input = CodedInputStream.newInstance(bytes, offset, length);
            return ParseSystemConfiguration(input);
        }
        /// <summary>
        /// Reads the message from a stream through the same CodedInputStream overload as the
        /// byte-array forms.
        /// </summary>
        public static SystemConfiguration ParseSystemConfiguration(global::System.IO.Stream stream)
        {
            CodedInputStream input = CodedInputStream.newInstance(stream);
            return ParseSystemConfiguration(input);
        }
    }
}
