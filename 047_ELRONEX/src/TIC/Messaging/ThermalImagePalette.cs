/*
 * Holds one thermal image palette's display and gain settings as a message with numbered fields,
 * and converts it to and from a varint-based tagged wire format using CodedOutputStream and
 * CodedInputStream. Each setter stores a nullable backing value and sets a dirty flag.
 * SerializedSize uses that flag to decide whether to recompute and cache the encoded length. Write
 * emits every field in field-number order, and the parser rebuilds an instance tag by tag through
 * the same setters. All instances take one static lock for setting, sizing and writing, and a
 * local image reference travels alongside but is never encoded.
 */
using System;
using System.IO;
using System.Text;

using VarintEncodingBase;

namespace TIC.Messaging
{
	/// <summary>
	/// Message subclass whose numbered fields line up with the *_FIELD_NUMBER constants; the
	/// WriteTo, GetBytes and Parse members override or mirror the base message contract.
	/// </summary>
	public class ThermalImagePalette : Message
	{
		public sealed class ThermalImagePaletteBuilder : MessageBuilder<ThermalImagePalette>
		{
			/// <summary>
			/// A nested class can call the private stream parser, so builder parsing and the public
			/// static overloads share one decoding path.
			/// </summary>
			protected override ThermalImagePalette Parse(CodedInputStream input)
			{
				return ParseThermalImagePalette(input);
			}
		}


    #region Enumerations

		/// <summary>
		/// The numeric value, not the name, is what goes on the wire via writeEnum, so renumbering
		/// a member changes the encoded bytes.
		/// </summary>
		public enum TempDisplayType
		{
			DISPLAY_OFF = 0,
			NUMERIC_ONLY = 1,
			THERMOMETER_ONLY = 2,
			NUMERIC_AND_THERMOMETER = 3,
		}

		/// <summary>
		/// Each *_NO_ISOTHERMS member equals its base mode plus 128, so bit 7 separates the two
		/// groups; for example RAINBOW 3 becomes RAINBOW_NO_ISOTHERMS 131.
		/// </summary>
		public enum LookUpTableMode
		{
			WHITE_HOT = 0,
			BLACK_HOT = 1,
			FUSION = 2,
			RAINBOW = 3,
			GLOWBOW = 4,
			IRONBOW_1 = 5,
			IRONBOW_2 = 6,
			SEPIA = 7,
			COLOR_1 = 8,
			COLOR_2 = 9,
			ICEFIRE = 10,
			RAIN = 11,
			REDHOT = 12,
			GREENHOT = 13,
			WHITE_HOT_NO_ISOTHERMS = 128,
			BLACK_HOT_NO_ISOTHERMS = 129,
			FUSION_NO_ISOTHERMS = 130,
			RAINBOW_NO_ISOTHERMS = 131,
			GLOWBOW_NO_ISOTHERMS = 132,
			IRONBOW_1_NO_ISOTHERMS = 133,
			IRONBOW_2_NO_ISOTHERMS = 134,
			SEPIA_NO_ISOTHERMS = 135,
			COLOR_1_NO_ISOTHERMS = 136,
			COLOR_2_NO_ISOTHERMS = 137,
			ICEFIRE_NO_ISOTHERMS = 138,
			RAIN_NO_ISOTHERMS = 139,
			REDHOT_NO_ISOTHERMS = 140,
			GREENHOT_NO_ISOTHERMS = 141,
		}

		public enum GainMode
		{
			AUTO = 0,
			LOW_ONLY = 1,
			HIGH_ONLY = 2,
		}

		/// <summary>
		/// No member has the value 4; a 4 read from the wire is still cast into this type because
		/// the parser does not check against declared members.
		/// </summary>
		public enum AutomaticGainControlMode
		{
			PLATEAU_HISTOGRAM = 0,
			ONCE_BRIGHT = 1,
			AUTO_BRIGHT = 2,
			MANUAL = 3,
			LINEAR = 5,
		}

		public enum RegionOfInterestMode
		{
			NONE = 0,
			TOP_THIRD = 1,
			MIDDLE = 2,
			BOTTOM_THIRD = 3,
		}

    #endregion Enumerations

    #region Fields

		/// <summary>
		/// Set by every setter that changes a value and cleared by SerializedSize after it
		/// recomputes; while it is true the cached size is not used.
		/// </summary>
		private bool updated;
		/// <summary>
		/// -1 means no size has been computed yet, so SerializedSize must run the full calculation
		/// at least once.
		/// </summary>
		private int memoizedSerializedSize = -1;

		public const int INDEX_FIELD_NUMBER = 1;
		public bool HasIndex { get { return m_index != null; } }
		/// <summary>
		/// Null means never set; HasIndex reports that, while the getter yields 0, so an unset
		/// field and an explicit 0 read the same through the getter.
		/// </summary>
		private uint? m_index = null;
		public uint index
		{
			get { return m_index ?? (uint)0; }
			set
			{
				// Assigning an equal value does nothing, which leaves updated unchanged and keeps
				// the cached size valid.
				if (m_index != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_index = value;
						updated = true;
					}
				}
			}
		}

		public const int TEMPERATUREDISPLAY_FIELD_NUMBER = 2;
		public bool HasTemperatureDisplay { get { return m_temperatureDisplay != null; } }
		private TempDisplayType? m_temperatureDisplay = null;
		public TempDisplayType temperatureDisplay
		{
			get { return m_temperatureDisplay ?? TempDisplayType.DISPLAY_OFF; }
			set
			{
				if (m_temperatureDisplay != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_temperatureDisplay = value;
						updated = true;
					}
				}
			}
		}

		public const int SHORTLABEL_FIELD_NUMBER = 3;
		/// <summary>
		/// An empty string counts as not set, the same as null, so HasShortLabel cannot tell those
		/// two apart.
		/// </summary>
		public bool HasShortLabel { get { return !string.IsNullOrEmpty(m_shortLabel); } }
		private string m_shortLabel;
		public string shortLabel
		{
			// Null is turned into string.Empty so the writer and size code never receive null.
			get { return string.IsNullOrEmpty(m_shortLabel) ? string.Empty : m_shortLabel; }
			set
			{
				if (m_shortLabel != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_shortLabel = value;
						updated = true;
					}
				}
			}
		}

		public const int LABEL_FIELD_NUMBER = 4;
		public bool HasLabel { get { return !string.IsNullOrEmpty(m_label); } }
		private string m_label;
		public string label
		{
			get { return string.IsNullOrEmpty(m_label) ? string.Empty : m_label; }
			set
			{
				if (m_label != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_label = value;
						updated = true;
					}
				}
			}
		}

		public const int PALETTEID_FIELD_NUMBER = 5;
		public bool HasPaletteId { get { return m_paletteId != null; } }
		private uint? m_paletteId = null;
		public uint paletteId
		{
			get { return m_paletteId ?? (uint)0; }
			set
			{
				if (m_paletteId != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_paletteId = value;
						updated = true;
					}
				}
			}
		}

		public const int LOOKUPTABLE_FIELD_NUMBER = 6;
		public bool HasLookUpTable { get { return m_lookUpTable != null; } }
		private LookUpTableMode? m_lookUpTable = null;
		public LookUpTableMode lookUpTable
		{
			// Unset reads as WHITE_HOT (0), so code that needs to know whether a table was chosen
			// must use HasLookUpTable.
			get { return m_lookUpTable ?? LookUpTableMode.WHITE_HOT; }
			set
			{
				if (m_lookUpTable != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_lookUpTable = value;
						updated = true;
					}
				}
			}
		}

		public const int GAIN_FIELD_NUMBER = 7;
		public bool HasGain { get { return m_gain != null; } }
		private GainMode? m_gain = null;
		public GainMode gain
		{
			get { return m_gain ?? GainMode.AUTO; }
			set
			{
				if (m_gain != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_gain = value;
						updated = true;
					}
				}
			}
		}

		public const int DIGITALDETAILENHANCEMENTFILTERGAIN_FIELD_NUMBER = 8;
		public bool HasDigitalDetailEnhancementFilterGain { get { return m_digitalDetailEnhancementFilterGain != null; } }
		private uint? m_digitalDetailEnhancementFilterGain = null;
		public uint digitalDetailEnhancementFilterGain
		{
			get { return m_digitalDetailEnhancementFilterGain ?? (uint)0; }
			set
			{
				if (m_digitalDetailEnhancementFilterGain != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_digitalDetailEnhancementFilterGain = value;
						updated = true;
					}
				}
			}
		}

		public const int DIGITALDETAILENHANCEMENTFILTERCONTROL_FIELD_NUMBER = 9;
		public bool HasDigitalDetailEnhancementFilterControl { get { return m_digitalDetailEnhancementFilterControl != null; } }
		private uint? m_digitalDetailEnhancementFilterControl = null;
		public uint digitalDetailEnhancementFilterControl
		{
			get { return m_digitalDetailEnhancementFilterControl ?? (uint)0; }
			set
			{
				if (m_digitalDetailEnhancementFilterControl != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_digitalDetailEnhancementFilterControl = value;
						updated = true;
					}
				}
			}
		}

		public const int DIGITALDETAILENHANCEMENTSPATIALTHRESHOLD_FIELD_NUMBER = 10;
		public bool HasDigitalDetailEnhancementSpatialThreshold { get { return m_digitalDetailEnhancementSpatialThreshold != null; } }
		private uint? m_digitalDetailEnhancementSpatialThreshold = null;
		public uint digitalDetailEnhancementSpatialThreshold
		{
			get { return m_digitalDetailEnhancementSpatialThreshold ?? (uint)0; }
			set
			{
				if (m_digitalDetailEnhancementSpatialThreshold != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_digitalDetailEnhancementSpatialThreshold = value;
						updated = true;
					}
				}
			}
		}

		public const int AUTOMATICGAINCONTROLMEAN_FIELD_NUMBER = 11;
		public bool HasAutomaticGainControlMean { get { return m_automaticGainControlMean != null; } }
		private uint? m_automaticGainControlMean = null;
		public uint automaticGainControlMean
		{
			get { return m_automaticGainControlMean ?? (uint)0; }
			set
			{
				if (m_automaticGainControlMean != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_automaticGainControlMean = value;
						updated = true;
					}
				}
			}
		}

		public const int AUTOMATICGAINCONTROLGAIN_FIELD_NUMBER = 12;
		public bool HasAutomaticGainControlGain { get { return m_automaticGainControlGain != null; } }
		private uint? m_automaticGainControlGain = null;
		public uint automaticGainControlGain
		{
			get { return m_automaticGainControlGain ?? (uint)0; }
			set
			{
				if (m_automaticGainControlGain != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_automaticGainControlGain = value;
						updated = true;
					}
				}
			}
		}

		public const int AUTOMATICGAINCONTROLPLATEU_FIELD_NUMBER = 13;
		public bool HasAutomaticGainControlPlateu { get { return m_automaticGainControlPlateu != null; } }
		private uint? m_automaticGainControlPlateu = null;
		public uint automaticGainControlPlateu
		{
			get { return m_automaticGainControlPlateu ?? (uint)0; }
			set
			{
				if (m_automaticGainControlPlateu != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_automaticGainControlPlateu = value;
						updated = true;
					}
				}
			}
		}

		public const int AUTOMATICGAINCONTROL_FIELD_NUMBER = 14;
		public bool HasAutomaticGainControl { get { return m_automaticGainControl != null; } }
		private AutomaticGainControlMode? m_automaticGainControl = null;
		public AutomaticGainControlMode automaticGainControl
		{
			get { return m_automaticGainControl ?? AutomaticGainControlMode.PLATEAU_HISTOGRAM; }
			set
			{
				if (m_automaticGainControl != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_automaticGainControl = value;
						updated = true;
					}
				}
			}
		}

		public const int REGIONOFINTEREST_FIELD_NUMBER = 15;
		public bool HasRegionOfInterest { get { return m_regionOfInterest != null; } }
		private RegionOfInterestMode? m_regionOfInterest = null;
		public RegionOfInterestMode regionOfInterest
		{
			get { return m_regionOfInterest ?? RegionOfInterestMode.NONE; }
			set
			{
				if (m_regionOfInterest != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_regionOfInterest = value;
						updated = true;
					}
				}
			}
		}

		public const int CONTRAST_FIELD_NUMBER = 16;
		public bool HasContrast { get { return m_contrast != null; } }
		private uint? m_contrast = null;
		public uint contrast
		{
			get { return m_contrast ?? (uint)0; }
			set
			{
				if (m_contrast != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_contrast = value;
						updated = true;
					}
				}
			}
		}

		public const int BRIGHTNESS_FIELD_NUMBER = 17;
		public bool HasBrightness { get { return m_brightness != null; } }
		private uint? m_brightness = null;
		public uint brightness
		{
			get { return m_brightness ?? (uint)0; }
			set
			{
				if (m_brightness != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_brightness = value;
						updated = true;
					}
				}
			}
		}

		public const int BRIGHTNESSBIAS_FIELD_NUMBER = 18;
		public bool HasBrightnessBias { get { return m_brightnessBias != null; } }
		/// <summary>
		/// The only signed field; it is encoded with the zigzag SInt32 form, so small negatives
		/// stay short, for example -1 maps to 1 and 1 maps to 2.
		/// </summary>
		private int? m_brightnessBias = null;
		public int brightnessBias
		{
			get { return m_brightnessBias ?? 0; }
			set
			{
				if (m_brightnessBias != value)
				{
					lock (ThermalImagePaletteSyncLock)
					{
						m_brightnessBias = value;
						updated = true;
					}
				}
			}
		}

		/// <summary>
		/// Static, so every instance shares this one lock, and a setter on one palette waits while
		/// any other palette is being written. Monitor locks are reentrant, so the nested calls
		/// from GetBytes into WriteTo and Write do not deadlock.
		/// </summary>
		private static readonly object ThermalImagePaletteSyncLock = new object();
    #endregion Fields

    #region Write/Byte Methods

		public override void WriteTo(Stream output)
		{
			lock (ThermalImagePaletteSyncLock)
			{
				// The size is passed to newInstance as a buffer hint before any bytes are written.
				int messageSize = SerializedSize();
				CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, messageSize);
				Write(codedOutput);
				codedOutput.flush();
			}
		}

		/// <summary>
		/// Frames the message as varint length, then the address varint, then the body, and the
		/// length also counts the address bytes. For example, a 40-byte body with address 5 gives 1
		/// + 40 = 41 as the length, whose varint is 1 byte, so 42 bytes are written.
		/// </summary>
		public override void WriteDelimitedTo(Stream output, int address)
		{
			lock (ThermalImagePaletteSyncLock)
			{
				int messageSize = this.SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
				int headerSize = messageSize;
				headerSize += CodedOutputStream.computeInt32SizeNoTag(messageSize);
				CodedOutputStream codedOutput = CodedOutputStream.newInstance(output, headerSize);
				codedOutput.writeInt32NoTag(messageSize);
				codedOutput.writeUInt32NoTag(address);
				Write(codedOutput);
				codedOutput.flush();
			}
		}

		public override byte[] GetBytes()
		{
			lock (ThermalImagePaletteSyncLock)
			{
				byte[] result;
				using (MemoryStream outputStream = new MemoryStream())
				{
					WriteTo(outputStream);
					// WriteTo leaves the position at the end, so it is rewound before the whole
					// buffer is copied out.
					outputStream.Seek(0, SeekOrigin.Begin);
					result = new byte[outputStream.Length];
					outputStream.Read(result, 0, (int)outputStream.Length);
				}
				return result;
			}
		}

		public override byte[] GetBytesDelimited(int address)
		{
			lock (ThermalImagePaletteSyncLock)
			{
				byte[] result;
				using (MemoryStream outputStream = new MemoryStream())
				{
					WriteDelimitedTo(outputStream, address);
					outputStream.Seek(0, SeekOrigin.Begin);
					result = new byte[outputStream.Length];
					outputStream.Read(result, 0, (int)outputStream.Length);
				}
				return result;
			}
		}

		/// <summary>
		/// Every field is written even when unset, using the getter defaults, so the encoded form
		/// always carries all eighteen fields and a parse of it sets every Has* property. Strings
		/// are never null here because their getters return string.Empty.
		/// </summary>
		protected override void Write(CodedOutputStream output)
		{
			lock (ThermalImagePaletteSyncLock)
			{
				output.writeUInt32(INDEX_FIELD_NUMBER, (int)index);
				output.writeEnum(TEMPERATUREDISPLAY_FIELD_NUMBER, (int)temperatureDisplay);
				output.writeString(SHORTLABEL_FIELD_NUMBER, shortLabel);
				output.writeString(LABEL_FIELD_NUMBER, label);
				output.writeUInt32(PALETTEID_FIELD_NUMBER, (int)paletteId);
				output.writeEnum(LOOKUPTABLE_FIELD_NUMBER, (int)lookUpTable);
				output.writeEnum(GAIN_FIELD_NUMBER, (int)gain);
				output.writeUInt32(DIGITALDETAILENHANCEMENTFILTERGAIN_FIELD_NUMBER, (int)digitalDetailEnhancementFilterGain);
				output.writeUInt32(DIGITALDETAILENHANCEMENTFILTERCONTROL_FIELD_NUMBER, (int)digitalDetailEnhancementFilterControl);
				output.writeUInt32(DIGITALDETAILENHANCEMENTSPATIALTHRESHOLD_FIELD_NUMBER, (int)digitalDetailEnhancementSpatialThreshold);
				output.writeUInt32(AUTOMATICGAINCONTROLMEAN_FIELD_NUMBER, (int)automaticGainControlMean);
				output.writeUInt32(AUTOMATICGAINCONTROLGAIN_FIELD_NUMBER, (int)automaticGainControlGain);
				output.writeUInt32(AUTOMATICGAINCONTROLPLATEU_FIELD_NUMBER, (int)automaticGainControlPlateu);
				output.writeEnum(AUTOMATICGAINCONTROL_FIELD_NUMBER, (int)automaticGainControl);
				output.writeEnum(REGIONOFINTEREST_FIELD_NUMBER, (int)regionOfInterest);
				output.writeUInt32(CONTRAST_FIELD_NUMBER, (int)contrast);
				output.writeUInt32(BRIGHTNESS_FIELD_NUMBER, (int)brightness);
				output.writeSInt32(BRIGHTNESSBIAS_FIELD_NUMBER, brightnessBias);
				// Appended after the known fields so that unknown fields picked up while parsing
				// are written out again.
				WriteUnknownFields(output);
			}
		}

		/// <summary>
		/// Returns the body length, which must match exactly what Write emits. The unknown-field
		/// size is read fresh on each call and added outside the cache, so only the known-field
		/// total is memoized.
		/// </summary>
		protected override int SerializedSize()
		{
			int iNumBytesInUnknownFields = UnknownFieldsSerializedSize;
			int size = memoizedSerializedSize;
			// Uses the cache only when a size exists and no setter has changed a value since it
			// was computed.
			if ((size != -1) && !updated)
			{
				return size + iNumBytesInUnknownFields;
			}

			lock (ThermalImagePaletteSyncLock)
			{

				size = 0;
				// Each term counts the tag varint plus the value; for example index 1 adds 1 tag
				// byte and 1 value byte, so 2 bytes. Fields 16 to 18 have tags of 128 or more,
				// which need 2-byte tag varints.
				size += CodedOutputStream.computeUInt32Size(INDEX_FIELD_NUMBER, (int)index);
				size += CodedOutputStream.computeEnumSize(TEMPERATUREDISPLAY_FIELD_NUMBER, (int)temperatureDisplay);
				size += CodedOutputStream.computeStringSize(SHORTLABEL_FIELD_NUMBER, shortLabel);
				size += CodedOutputStream.computeStringSize(LABEL_FIELD_NUMBER, label);
				size += CodedOutputStream.computeUInt32Size(PALETTEID_FIELD_NUMBER, (int)paletteId);
				size += CodedOutputStream.computeEnumSize(LOOKUPTABLE_FIELD_NUMBER, (int)lookUpTable);
				size += CodedOutputStream.computeEnumSize(GAIN_FIELD_NUMBER, (int)gain);
				size += CodedOutputStream.computeUInt32Size(DIGITALDETAILENHANCEMENTFILTERGAIN_FIELD_NUMBER, (int)digitalDetailEnhancementFilterGain);
				size += CodedOutputStream.computeUInt32Size(DIGITALDETAILENHANCEMENTFILTERCONTROL_FIELD_NUMBER, (int)digitalDetailEnhancementFilterControl);
				size += CodedOutputStream.computeUInt32Size(DIGITALDETAILENHANCEMENTSPATIALTHRESHOLD_FIELD_NUMBER, (int)digitalDetailEnhancementSpatialThreshold);
				size += CodedOutputStream.computeUInt32Size(AUTOMATICGAINCONTROLMEAN_FIELD_NUMBER, (int)automaticGainControlMean);
				size += CodedOutputStream.computeUInt32Size(AUTOMATICGAINCONTROLGAIN_FIELD_NUMBER, (int)automaticGainControlGain);
				size += CodedOutputStream.computeUInt32Size(AUTOMATICGAINCONTROLPLATEU_FIELD_NUMBER, (int)automaticGainControlPlateu);
				size += CodedOutputStream.computeEnumSize(AUTOMATICGAINCONTROL_FIELD_NUMBER, (int)automaticGainControl);
				size += CodedOutputStream.computeEnumSize(REGIONOFINTEREST_FIELD_NUMBER, (int)regionOfInterest);
				size += CodedOutputStream.computeUInt32Size(CONTRAST_FIELD_NUMBER, (int)contrast);
				size += CodedOutputStream.computeUInt32Size(BRIGHTNESS_FIELD_NUMBER, (int)brightness);
				size += CodedOutputStream.computeSInt32Size(BRIGHTNESSBIAS_FIELD_NUMBER, brightnessBias);
				// Clearing updated together with storing the size inside the lock keeps the cache
				// and the flag consistent for the next call.
				memoizedSerializedSize = size;
				updated = false;
			}
			return size + iNumBytesInUnknownFields;
		}

    #endregion Write/Byte Methods

    #region Parse

		public static ThermalImagePalette ParseThermalImagePalette(byte[] bytes)
		{
			return ParseThermalImagePalette(CodedInputStream.newInstance(bytes));
		}

		public static ThermalImagePalette ParseThermalImagePalette(byte[] bytes, int offset, int length)
		{
			return ParseThermalImagePalette(CodedInputStream.newInstance(bytes, offset, length));
		}

		public static ThermalImagePalette ParseThermalImagePalette(Stream stream)
		{
			return ParseThermalImagePalette(CodedInputStream.newInstance(stream));
		}

		/// <summary>
		/// Starts from a fresh instance with all fields unset and assigns only the tags that are
		/// present. The assignments go through the setters, so updated is true afterwards and the
		/// first sizing recomputes.
		/// </summary>
		private static ThermalImagePalette ParseThermalImagePalette(CodedInputStream input)
		{
			var result = new ThermalImagePalette();

			// A tag of 0 ends the loop, which is how readTag signals that the input is exhausted.
			for (int readTag = input.readTag(); readTag != 0; readTag = input.readTag())
			{
				// A tag is field number times 8 plus wire type; 8 is field 1 with varint type 0,
				// so index is handled in the else branch.
				if (readTag != 8)
				{
					switch (readTag)
					{
						case 16:
							result.temperatureDisplay = (TempDisplayType)input.readEnum();
							break;
						// 26 is field 3 times 8 plus wire type 2, the length-prefixed type used
						// for strings.
						case 26:
							result.shortLabel = input.readString();
							break;
						case 34:
							result.label = input.readString();
							break;
						case 40:
							result.paletteId = (uint)input.readUInt32();
							break;
						case 48:
							result.lookUpTable = (LookUpTableMode)input.readEnum();
							break;
						case 56:
							result.gain = (GainMode)input.readEnum();
							break;
						case 64:
							result.digitalDetailEnhancementFilterGain = (uint)input.readUInt32();
							break;
						case 72:
							result.digitalDetailEnhancementFilterControl = (uint)input.readUInt32();
							break;
						case 80:
							result.digitalDetailEnhancementSpatialThreshold = (uint)input.readUInt32();
							break;
						case 88:
							result.automaticGainControlMean = (uint)input.readUInt32();
							break;
						case 96:
							result.automaticGainControlGain = (uint)input.readUInt32();
							break;
						case 104:
							result.automaticGainControlPlateu = (uint)input.readUInt32();
							break;
						case 112:
							result.automaticGainControl = (AutomaticGainControlMode)input.readEnum();
							break;
						case 120:
							result.regionOfInterest = (RegionOfInterestMode)input.readEnum();
							break;
						// 128 is field 16 with varint type 0, the first tag too large for one
						// varint byte.
						case 128:
							result.contrast = (uint)input.readUInt32();
							break;
						case 136:
							result.brightness = (uint)input.readUInt32();
							break;
						case 144:
							// Read as zigzag, matching writeSInt32 in Write.
							result.brightnessBias = input.readSInt32();
							break;
					default:
							// Any other tag, including a known field number arriving with a
							// different wire type, is handed to the base class and not assigned to
							// a property.
							result.ParseUnknownField(readTag, input);
							break;
					}
				}
				else
				{
					result.index = (uint)input.readUInt32();
				}
			}
			return result;
		}

    #endregion Parse

    #region Non-serialized, local-only properties and methods

		/// <summary>
		/// Local display data only; it takes no part in Write, SerializedSize or parsing.
		/// </summary>
		private System.Windows.Media.ImageSource paletteImageSource;
		public System.Windows.Media.ImageSource PaletteImageSource
		{
			get { return paletteImageSource; }
			set
			{
				// Setting the same reference again is skipped; unlike the wire fields it neither
				// takes the lock nor sets updated.
				if (paletteImageSource != value)
					paletteImageSource = value;
			}
		}

		/// <summary>
		/// Copies the wire fields by encoding to bytes and parsing them back, so the clone holds
		/// separate values. The image reference is then copied by reference, since it is not part
		/// of the encoding.
		/// </summary>
		public ThermalImagePalette Clone()
		{
			ThermalImagePalette theClone;

			try
			{
				theClone = ParseThermalImagePalette(this.GetBytes());
				theClone.PaletteImageSource = this.PaletteImageSource;
			}
			catch
			{
				// On any failure during the round trip, the method returns this same instance
				// instead of a copy, so callers cannot assume they hold a separate object.
				theClone = this;
			}
			
			return theClone;
		}

    #endregion Non-serialized, local-only properties and methods
	}
}
