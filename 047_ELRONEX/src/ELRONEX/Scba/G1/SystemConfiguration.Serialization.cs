/*
 * Turns a SystemConfiguration into its varint-based wire form, and turns bytes or a stream back
 * into one. Write emits each field whose Has flag is set, tagged with its field number, and then
 * the message's unknown fields. SerializedSize walks the same fields in the same order to predict
 * the byte count, and it caches the part that covers the known fields. Both methods hold
 * SystemConfigurationSyncLock while they read fields. The static ParseSystemConfiguration
 * overloads only wrap their input in a CodedInputStream and hand it to the overload that reads
 * such a stream.
 */
namespace ELRONEX.Scba.G1 {
  
  public partial class SystemConfiguration : global::VarintEncodingBase.Message {
    
    /// <summary>
    /// Emits fields in a fixed sequence, so a given set of values always produces the same byte
    /// layout. A field with its Has flag clear writes nothing at all, not even a default value.
    /// Anything added here must also be added to SerializedSize, in the same place. Otherwise the
    /// predicted size and the bytes actually written will no longer agree.
    /// </summary>
    override protected void Write(global::VarintEncodingBase.CodedOutputStream output) {
      // Holding the lock for the whole walk means each Has check and the value written after it
      // are read under the same lock. Other code that locks the same object cannot change a field
      // between the check and the write.
      lock (SystemConfigurationSyncLock) {
        // Fields 1 to 9 use literal field numbers, while the fields from here on use named
        // constants. Either way, the first argument is the tag under which a reader will find the
        // value.
        if (HasTagStoreDuration) {
          // The value is cast to int because the writer's signature takes an int, even for this
          // unsigned writer.
          output.writeUInt32(1, (int) tagStoreDuration);
        }
        if (HasCylinderDescription) {
          // A nested message is written as one field under tag 2. Its own contents are produced by
          // that message's serializer.
          output.writeMessage(2, cylinderDescription);
        }
        if (HasLowPressureSoundState) {
          // Enum values go out as their integer value, so changing an enum's numbers would change
          // what the wire holds.
          output.writeEnum(3, (int) lowPressureSoundState);
        }
        if (HasLowPressureAlarm) {
          output.writeEnum(4, (int) lowPressureAlarm);
        }
        if (HasMediumPressureSoundState) {
          output.writeEnum(5, (int) mediumPressureSoundState);
        }
        if (HasMediumPressureAlarm) {
          output.writeEnum(6, (int) mediumPressureAlarm);
        }
        if (HasThermalAlarmMode) {
          output.writeMessage(7, thermalAlarmMode);
        }
        if (HasPassAlarmMode) {
          output.writeMessage(8, passAlarmMode);
        }
        if (HasPressureDropAlarmState) {
          output.writeEnum(9, (int) pressureDropAlarmState);
        }
        if (HasBacklightTiltBehavior) {
          // From here on the tag comes from a named constant rather than a literal. The constant's
          // value decides where a reader looks for this field.
          output.writeMessage(BACKLIGHTTILTBEHAVIOR_FIELD_NUMBER, backlightTiltBehavior);
        }
        if (HasHudDisplayMode) {
          output.writeMessage(HUDDISPLAYMODE_FIELD_NUMBER, hudDisplayMode);
        }
        if (HasBluetoothState) {
          output.writeEnum(BLUETOOTHSTATE_FIELD_NUMBER, (int) bluetoothState);
        }
        if (HasIkodaState) {
          output.writeEnum(IKODASTATE_FIELD_NUMBER, (int) ikodaState);
        }
        if (HasPressureLightState) {
          output.writeEnum(PRESSURELIGHTSTATE_FIELD_NUMBER, (int) pressureLightState);
        }
        if (HasTrainingMode) {
          output.writeEnum(TRAININGMODE_FIELD_NUMBER, (int) trainingMode);
        }
        if (HasVoiceAmplification) {
          output.writeEnum(VOICEAMPLIFICATION_FIELD_NUMBER, (int) voiceAmplification);
        }
        if (HasIkodaPreferredBaseStation) {
          // An unsigned value is sent through writeUInt32 as an int cast, the same way as
          // tagStoreDuration.
          output.writeUInt32(IKODAPREFERREDBASESTATION_FIELD_NUMBER, (int) ikodaPreferredBaseStation);
        }
        if (HasOverhaulAlarmState) {
          output.writeEnum(OVERHAULALARMSTATE_FIELD_NUMBER, (int) overhaulAlarmState);
        }
        // This is the only repeated field: one entry is written per element, all under the same
        // tag, in list order. An empty list writes nothing. Because there is no Has check, the
        // list itself must not be null when Write runs.
        foreach (UserDataState element in m_userDataState) {
          output.writeMessage(USERDATASTATE_FIELD_NUMBER, element);
        }
        if (HasTagPriority) {
          output.writeEnum(TAGPRIORITY_FIELD_NUMBER, (int) tagPriority);
        }
        if (HasPurposePriority) {
          output.writeEnum(PURPOSEPRIORITY_FIELD_NUMBER, (int) purposePriority);
        }
        if (HasScreenContent) {
          output.writeEnum(SCREENCONTENT_FIELD_NUMBER, (int) screenContent);
        }
        if (HasParAlarmState) {
          output.writeEnum(PARALARMSTATE_FIELD_NUMBER, (int) parAlarmState);
        }
        if (HasPagerState) {
          output.writeEnum(PAGERSTATE_FIELD_NUMBER, (int) pagerState);
        }
        if (HasApprovalMode) {
          output.writeEnum(APPROVALMODE_FIELD_NUMBER, (int) approvalMode);
        }
        if (HasHudLightSensor) {
          output.writeEnum(HUDLIGHTSENSOR_FIELD_NUMBER, (int) hudLightSensor);
        }
        if (HasHudHallControl) {
          output.writeMessage(HUDHALLCONTROL_FIELD_NUMBER, hudHallControl);
        }
        if (HasMediumPressureSound) {
          output.writeEnum(MEDIUMPRESSURESOUND_FIELD_NUMBER, (int) mediumPressureSound);
        }
        if (HasPressureTimeRemaining) {
          output.writeEnum(PRESSURETIMEREMAINING_FIELD_NUMBER, (int) pressureTimeRemaining);
        }
        if (HasVoiceAmpPreAlarmSound) {
          output.writeEnum(VOICEAMPPREALARMSOUND_FIELD_NUMBER, (int) voiceAmpPreAlarmSound);
        }
        if (HasPressureLightAlarm) {
          output.writeEnum(PRESSURELIGHTALARM_FIELD_NUMBER, (int) pressureLightAlarm);
        }
        if (HasOverhaulAlarmAck) {
          output.writeEnum(OVERHAULALARMACK_FIELD_NUMBER, (int) overhaulAlarmAck);
        }
        if (HasBluetoothName) {
          // Strings are written under their own tag. Only the Has flag decides whether one
          // appears; the string's length does not.
          output.writeString(BLUETOOTHNAME_FIELD_NUMBER, bluetoothName);
        }
        if (HasBluetoothPin) {
          // The value goes out exactly as stored in the field, in the same string form as the name
          // above.
          output.writeString(BLUETOOTHPIN_FIELD_NUMBER, bluetoothPin);
        }
        if (HasTimeZone) {
          output.writeMessage(TIMEZONE_FIELD_NUMBER, timeZone);
        }
        if (HasHudAttention) {
          output.writeEnum(HUDATTENTION_FIELD_NUMBER, (int) hudAttention);
        }
        if (HasPeriodicLogInterval) {
          output.writeUInt32(PERIODICLOGINTERVAL_FIELD_NUMBER, (int) periodicLogInterval);
        }
        if (HasRequiredModules) {
          output.writeEnum(REQUIREDMODULES_FIELD_NUMBER, (int) requiredModules);
        }
        if (HasHudMicLevel) {
          output.writeMessage(HUDMICLEVEL_FIELD_NUMBER, hudMicLevel);
        }
        if (HasTicDefaultTurnOn) {
          output.writeEnum(TICDEFAULTTURNON_FIELD_NUMBER, (int) ticDefaultTurnOn);
        }
        if (HasTicBacklightTiltDownBehavior) {
          output.writeMessage(TICBACKLIGHTTILTDOWNBEHAVIOR_FIELD_NUMBER, ticBacklightTiltDownBehavior);
        }
        if (HasTicBacklightTiltUpBehavior) {
          output.writeMessage(TICBACKLIGHTTILTUPBEHAVIOR_FIELD_NUMBER, ticBacklightTiltUpBehavior);
        }
        if (HasTicUserPalettes) {
          output.writeMessage(TICUSERPALETTES_FIELD_NUMBER, ticUserPalettes);
        }
        if (HasPressureOverAlarm) {
          output.writeEnum(PRESSUREOVERALARM_FIELD_NUMBER, (int) pressureOverAlarm);
        }
        if (HasBluetoothPairSave) {
          output.writeEnum(BLUETOOTHPAIRSAVE_FIELD_NUMBER, (int) bluetoothPairSave);
        }
        if (HasTicOverylay) {
          output.writeEnum(TICOVERYLAY_FIELD_NUMBER, (int) ticOverylay);
        }
        if (HasTicThermographyInfo) {
          output.writeMessage(TICTHERMOGRAPHYINFO_FIELD_NUMBER, ticThermographyInfo);
        }
        if (HasAudioFilter) {
          output.writeEnum(AUDIOFILTER_FIELD_NUMBER, (int) audioFilter);
        }
        if (HasEngineeringMode) {
          output.writeEnum(ENGINEERINGMODE_FIELD_NUMBER, (int) engineeringMode);
        }
        if (HasBeaconState) {
          output.writeEnum(BEACONSTATE_FIELD_NUMBER, (int) beaconState);
        }
        if (HasBeaconPower) {
          // This is the only field written with the signed writer instead of the unsigned or enum
          // writers. It is passed without a cast, and SerializedSize must use the matching
          // computeSInt32Size.
          output.writeSInt32(BEACONPOWER_FIELD_NUMBER, beaconPower);
        }
        if (HasBeaconChannel) {
          output.writeMessage(BEACONCHANNEL_FIELD_NUMBER, beaconChannel);
        }
        if (HasBeaconModulation) {
          // Like the other unsigned fields, this one is cast to int before writing.
          output.writeUInt32(BEACONMODULATION_FIELD_NUMBER, (int) beaconModulation);
        }
        if (HasBeaconCca) {
          output.writeEnum(BEACONCCA_FIELD_NUMBER, (int) beaconCca);
        }
        if (HasBeaconPanId) {
          output.writeUInt32(BEACONPANID_FIELD_NUMBER, (int) beaconPanId);
        }
        if (HasBeaconAntenna) {
          output.writeMessage(BEACONANTENNA_FIELD_NUMBER, beaconAntenna);
        }
        if (HasRadioTestMode) {
          output.writeMessage(RADIOTESTMODE_FIELD_NUMBER, radioTestMode);
        }
        if (HasBeaconTestOptions) {
          output.writeMessage(BEACONTESTOPTIONS_FIELD_NUMBER, beaconTestOptions);
        }
        if (HasBluetoothTestOptions) {
          output.writeMessage(BLUETOOTHTESTOPTIONS_FIELD_NUMBER, bluetoothTestOptions);
        }
        if (HasMotorTest) {
          output.writeMessage(MOTORTEST_FIELD_NUMBER, motorTest);
        }
        // Unknown fields go last, after every known field. This matches SerializedSize, which adds
        // their size separately on top of the known-field total.
        WriteUnknownFields(output);
      }
    }
    
    /// <summary>
    /// Returns the byte count that Write would produce: the known fields plus the unknown fields.
    /// Only the known-field part is cached, so a change in unknown fields is still reflected on a
    /// cached call.
    /// </summary>
    override protected int SerializedSize() {
      // This value is read fresh on every call, before any cache check, and is never stored in
      // memoizedSerializedSize.
      int unknownSize = UnknownFieldsSerializedSize;
      // A cached value is used only when one exists (not -1) and updated is false. For example,
      // with memoizedSerializedSize at 40 and unknownSize at 5, the call returns 45 without taking
      // the lock. A true updated flag forces a full recount even when a number is cached.
      if (memoizedSerializedSize != -1 && !updated) {
        return memoizedSerializedSize + unknownSize;
      }
      
      // The recount happens under the same lock as Write, so the fields it sizes are read under
      // the lock that Write itself holds.
      lock (SystemConfigurationSyncLock) {
        // The known-field total starts at zero, so a message with no Has flags set and an empty
        // list sizes to 0 plus unknownSize.
        int size = 0;
        if (HasTagStoreDuration) {
          // Each compute call sizes the tag and the value together, using the same field number
          // and value that Write passes to the matching write call.
          size += global::VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (int) tagStoreDuration);
        }
        if (HasCylinderDescription) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(2, cylinderDescription);
        }
        if (HasLowPressureSoundState) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(3, (int) lowPressureSoundState);
        }
        if (HasLowPressureAlarm) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(4, (int) lowPressureAlarm);
        }
        if (HasMediumPressureSoundState) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(5, (int) mediumPressureSoundState);
        }
        if (HasMediumPressureAlarm) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(6, (int) mediumPressureAlarm);
        }
        if (HasThermalAlarmMode) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(7, thermalAlarmMode);
        }
        if (HasPassAlarmMode) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(8, passAlarmMode);
        }
        if (HasPressureDropAlarmState) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(9, (int) pressureDropAlarmState);
        }
        
        if (HasBacklightTiltBehavior) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(BACKLIGHTTILTBEHAVIOR_FIELD_NUMBER, backlightTiltBehavior);
        }
        if (HasHudDisplayMode) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(HUDDISPLAYMODE_FIELD_NUMBER, hudDisplayMode);
        }
        if (HasBluetoothState) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(BLUETOOTHSTATE_FIELD_NUMBER, (int) bluetoothState);
        }
        if (HasIkodaState) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(IKODASTATE_FIELD_NUMBER, (int) ikodaState);
        }
        if (HasPressureLightState) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(PRESSURELIGHTSTATE_FIELD_NUMBER, (int) pressureLightState);
        }
        if (HasTrainingMode) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(TRAININGMODE_FIELD_NUMBER, (int) trainingMode);
        }
        if (HasVoiceAmplification) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(VOICEAMPLIFICATION_FIELD_NUMBER, (int) voiceAmplification);
        }
        if (HasIkodaPreferredBaseStation) {
          size += global::VarintEncodingBase.CodedOutputStream.computeUInt32Size(IKODAPREFERREDBASESTATION_FIELD_NUMBER, (int) ikodaPreferredBaseStation);
        }
        if (HasOverhaulAlarmState) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(OVERHAULALARMSTATE_FIELD_NUMBER, (int) overhaulAlarmState);
        }
        // Each list element adds its own tagged size, mirroring the one write per element in
        // Write. An empty list adds nothing.
        foreach (UserDataState element in m_userDataState) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(USERDATASTATE_FIELD_NUMBER, element);
        }
        if (HasTagPriority) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(TAGPRIORITY_FIELD_NUMBER, (int) tagPriority);
        }
        if (HasPurposePriority) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(PURPOSEPRIORITY_FIELD_NUMBER, (int) purposePriority);
        }
        if (HasScreenContent) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(SCREENCONTENT_FIELD_NUMBER, (int) screenContent);
        }
        if (HasParAlarmState) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(PARALARMSTATE_FIELD_NUMBER, (int) parAlarmState);
        }
        if (HasPagerState) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(PAGERSTATE_FIELD_NUMBER, (int) pagerState);
        }
        if (HasApprovalMode) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(APPROVALMODE_FIELD_NUMBER, (int) approvalMode);
        }
        if (HasHudLightSensor) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(HUDLIGHTSENSOR_FIELD_NUMBER, (int) hudLightSensor);
        }
        if (HasHudHallControl) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(HUDHALLCONTROL_FIELD_NUMBER, hudHallControl);
        }
        if (HasMediumPressureSound) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(MEDIUMPRESSURESOUND_FIELD_NUMBER, (int) mediumPressureSound);
        }
        if (HasPressureTimeRemaining) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(PRESSURETIMEREMAINING_FIELD_NUMBER, (int) pressureTimeRemaining);
        }
        if (HasVoiceAmpPreAlarmSound) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(VOICEAMPPREALARMSOUND_FIELD_NUMBER, (int) voiceAmpPreAlarmSound);
        }
        if (HasPressureLightAlarm) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(PRESSURELIGHTALARM_FIELD_NUMBER, (int) pressureLightAlarm);
        }
        if (HasOverhaulAlarmAck) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(OVERHAULALARMACK_FIELD_NUMBER, (int) overhaulAlarmAck);
        }
        if (HasBluetoothName) {
          // The string's size counts its encoded length as well as the tag, so a longer name
          // enlarges the total.
          size += global::VarintEncodingBase.CodedOutputStream.computeStringSize(BLUETOOTHNAME_FIELD_NUMBER, bluetoothName);
        }
        if (HasBluetoothPin) {
          size += global::VarintEncodingBase.CodedOutputStream.computeStringSize(BLUETOOTHPIN_FIELD_NUMBER, bluetoothPin);
        }
        if (HasTimeZone) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(TIMEZONE_FIELD_NUMBER, timeZone);
        }
        if (HasHudAttention) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(HUDATTENTION_FIELD_NUMBER, (int) hudAttention);
        }
        if (HasPeriodicLogInterval) {
          size += global::VarintEncodingBase.CodedOutputStream.computeUInt32Size(PERIODICLOGINTERVAL_FIELD_NUMBER, (int) periodicLogInterval);
        }
        if (HasRequiredModules) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(REQUIREDMODULES_FIELD_NUMBER, (int) requiredModules);
        }
        if (HasHudMicLevel) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(HUDMICLEVEL_FIELD_NUMBER, hudMicLevel);
        }
        if (HasTicDefaultTurnOn) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(TICDEFAULTTURNON_FIELD_NUMBER, (int) ticDefaultTurnOn);
        }
        if (HasTicBacklightTiltDownBehavior) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(TICBACKLIGHTTILTDOWNBEHAVIOR_FIELD_NUMBER, ticBacklightTiltDownBehavior);
        }
        if (HasTicBacklightTiltUpBehavior) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(TICBACKLIGHTTILTUPBEHAVIOR_FIELD_NUMBER, ticBacklightTiltUpBehavior);
        }
        if (HasTicUserPalettes) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(TICUSERPALETTES_FIELD_NUMBER, ticUserPalettes);
        }
        if (HasPressureOverAlarm) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(PRESSUREOVERALARM_FIELD_NUMBER, (int) pressureOverAlarm);
        }
        if (HasBluetoothPairSave) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(BLUETOOTHPAIRSAVE_FIELD_NUMBER, (int) bluetoothPairSave);
        }
        if (HasTicOverylay) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(TICOVERYLAY_FIELD_NUMBER, (int) ticOverylay);
        }
        if (HasTicThermographyInfo) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(TICTHERMOGRAPHYINFO_FIELD_NUMBER, ticThermographyInfo);
        }
        if (HasAudioFilter) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(AUDIOFILTER_FIELD_NUMBER, (int) audioFilter);
        }
        if (HasEngineeringMode) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(ENGINEERINGMODE_FIELD_NUMBER, (int) engineeringMode);
        }
        if (HasBeaconState) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(BEACONSTATE_FIELD_NUMBER, (int) beaconState);
        }
        if (HasBeaconPower) {
          // The signed sizer must match the signed writer used for this field in Write, or the
          // predicted count and the written bytes will differ.
          size += global::VarintEncodingBase.CodedOutputStream.computeSInt32Size(BEACONPOWER_FIELD_NUMBER, beaconPower);
        }
        if (HasBeaconChannel) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(BEACONCHANNEL_FIELD_NUMBER, beaconChannel);
        }
        if (HasBeaconModulation) {
          size += global::VarintEncodingBase.CodedOutputStream.computeUInt32Size(BEACONMODULATION_FIELD_NUMBER, (int) beaconModulation);
        }
        if (HasBeaconCca) {
          size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(BEACONCCA_FIELD_NUMBER, (int) beaconCca);
        }
        if (HasBeaconPanId) {
          size += global::VarintEncodingBase.CodedOutputStream.computeUInt32Size(BEACONPANID_FIELD_NUMBER, (int) beaconPanId);
        }
        if (HasBeaconAntenna) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(BEACONANTENNA_FIELD_NUMBER, beaconAntenna);
        }
        if (HasRadioTestMode) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(RADIOTESTMODE_FIELD_NUMBER, radioTestMode);
        }
        if (HasBeaconTestOptions) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(BEACONTESTOPTIONS_FIELD_NUMBER, beaconTestOptions);
        }
        if (HasBluetoothTestOptions) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(BLUETOOTHTESTOPTIONS_FIELD_NUMBER, bluetoothTestOptions);
        }
        if (HasMotorTest) {
          size += global::VarintEncodingBase.CodedOutputStream.computeMessageSize(MOTORTEST_FIELD_NUMBER, motorTest);
        }
        
        // Only the known-field total is stored. Unknown fields are added on each return instead,
        // which keeps them out of the cache.
        memoizedSerializedSize = size;
        // Clearing the flag lets the next call take the cached path until something sets updated
        // again.
        updated = false;
        // The returned total covers the known fields plus the unknown fields, matching everything
        // Write emits.
        return size + unknownSize;
      }
    }
    
    /// <summary>
    /// Reads the whole array as one message by wrapping it in a CodedInputStream and delegating to
    /// the stream-reading overload.
    /// </summary>
    public static SystemConfiguration ParseSystemConfiguration(byte[] bytes) {
      return ParseSystemConfiguration(global::VarintEncodingBase.CodedInputStream.newInstance(bytes));
    }
    /// <summary>
    /// Reads only the slice starting at offset and spanning length bytes. Bytes outside that window
    /// are not part of the message.
    /// </summary>
    public static SystemConfiguration ParseSystemConfiguration(byte[] bytes, int offset, int length) {
      return ParseSystemConfiguration(global::VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
    }
    /// <summary>
    /// Wraps an open stream the same way as the array overloads. Reading starts wherever the stream
    /// is currently positioned.
    /// </summary>
    public static SystemConfiguration ParseSystemConfiguration(global::System.IO.Stream stream) {
      return ParseSystemConfiguration(global::VarintEncodingBase.CodedInputStream.newInstance(stream));
    }
  }
}
