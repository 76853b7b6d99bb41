/*
 * Defines four message types (asset tag details, a calendar date, a power state and an operation
 * result) that encode to and decode from a tag-and-varint wire format through the
 * VarintEncodingBase coded streams. Each optional field is held in a nullable or reference backing
 * field whose presence decides whether it is written, and every setter or clear raises an updated
 * flag that invalidates the cached encoded size. Writing always computes the size first, then
 * emits present fields in ascending field-number order, then any retained unknown fields. Parsing
 * reads tags until a zero tag, dispatches known tags to setters and keeps the rest as unknown
 * fields, and each nested builder routes the base builder's Parse to the matching static parser.
 */
namespace ELRONEX {
  /// <summary>
  /// Manufacturing and asset details, eight optional fields numbered 1 to 8; integer fields are
  /// nullable so that "never set" differs from zero, while string fields count as present only when
  /// non-empty.
  /// </summary>
  public class AssetTagInfo : global::VarintEncodingBase.Message {
	  /// <summary>
	  /// Raised by every setter and clear, and lowered by SerializedSize once it has recomputed
	  /// memoizedSerializedSize, so a true value means the cached size may no longer match the
	  /// fields.
	  /// </summary>
	  private bool updated;
    public const int PRODUCTIONSITE_FIELD_NUMBER = 1;
    /// <summary>
    /// Null means absent: the getter then reports 0, HasProductionSite is false and Write skips
    /// field 1.
    /// </summary>
    private int? m_productionSite;
    public bool HasProductionSite {
      get { return m_productionSite.HasValue; }
    }
    /// <summary>
    /// Returns the field to absent, which differs from assigning 0: after this call the field is
    /// not written at all.
    /// </summary>
    public void ClearProductionSite() {
      lock (AssetTagInfoSyncLock) {
        m_productionSite = null;
        updated = true;
      }
    }
    public int productionSite {
      get { return m_productionSite ?? 0; }
      set {
        // The comparison is lifted over the nullable, so null != 0 is true; assigning 0 to an
        // unset field therefore marks it present and it is then written as field 1 with value 0,
        // while assigning the value already held leaves updated untouched.
        if (m_productionSite != value) {
          lock (AssetTagInfoSyncLock) {
            m_productionSite = value;
            updated = true;
          }
        }
      }
    }

    public const int SHIFTNUMBER_FIELD_NUMBER = 2;
    private int? m_shiftNumber;
    public bool HasShiftNumber {
      get { return m_shiftNumber.HasValue; }
    }
    public void ClearShiftNumber() {
      lock (AssetTagInfoSyncLock) {
        m_shiftNumber = null;
        updated = true;
      }
    }
    public int shiftNumber {
      get { return m_shiftNumber ?? 0; }
      set {
        if (m_shiftNumber != value) {
          lock (AssetTagInfoSyncLock) {
            m_shiftNumber = value;
            updated = true;
          }
        }
      }
    }

    public const int BUILDDATEANDTIME_FIELD_NUMBER = 3;
    /// <summary>
    /// Held as a 64-bit value and encoded with writeInt64, unlike the other numeric fields, which
    /// are 32-bit.
    /// </summary>
    private long? m_buildDateAndTime;
    public bool HasBuildDateAndTime {
      get { return m_buildDateAndTime.HasValue; }
    }
    public void ClearBuildDateAndTime() {
      lock (AssetTagInfoSyncLock) {
        m_buildDateAndTime = null;
        updated = true;
      }
    }
    public long buildDateAndTime {
      get { return m_buildDateAndTime ?? 0L; }
      set {
        if (m_buildDateAndTime != value) {
          lock (AssetTagInfoSyncLock) {
            m_buildDateAndTime = value;
            updated = true;
          }
        }
      }
    }

    public const int PARTNUMBER_FIELD_NUMBER = 4;
    private string m_partNumber;
    public bool HasPartNumber {
      // Presence is by content, so an empty string and null both count as absent and neither is
      // written; there is no Clear method for string fields, and assigning null or "" has the same
      // effect.
      get { return !string.IsNullOrEmpty(m_partNumber); }
    }
    public string partNumber {
      // Null is reported as the empty string, so callers never receive null from this getter.
      get { return m_partNumber ?? string.Empty; }
      set {
        // String != compares contents, so assigning an equal string held in a different instance
        // does not raise updated.
        if (m_partNumber != value) {
          lock (AssetTagInfoSyncLock) {
            m_partNumber = value;
            updated = true;
          }
        }
      }
    }

    public const int SERIALNUMBER_FIELD_NUMBER = 5;
    private string m_serialNumber;
    public bool HasSerialNumber {
      get { return !string.IsNullOrEmpty(m_serialNumber); }
    }
    public string serialNumber {
      get { return m_serialNumber ?? string.Empty; }
      set {
        if (m_serialNumber != value) {
          lock (AssetTagInfoSyncLock) {
            m_serialNumber = value;
            updated = true;
          }
        }
      }
    }

    public const int SALESORDERNUMBER_FIELD_NUMBER = 6;
    private string m_salesOrderNumber;
    public bool HasSalesOrderNumber {
      get { return !string.IsNullOrEmpty(m_salesOrderNumber); }
    }
    public string salesOrderNumber {
      get { return m_salesOrderNumber ?? string.Empty; }
      set {
        if (m_salesOrderNumber != value) {
          lock (AssetTagInfoSyncLock) {
            m_salesOrderNumber = value;
            updated = true;
          }
        }
      }
    }

    public const int REPAIRNUMBER_FIELD_NUMBER = 7;
    private int? m_repairNumber;
    public bool HasRepairNumber {
      get { return m_repairNumber.HasValue; }
    }
    public void ClearRepairNumber() {
      lock (AssetTagInfoSyncLock) {
        m_repairNumber = null;
        updated = true;
      }
    }
    public int repairNumber {
      // Same pattern as productionSite: the getter reports 0 when absent, so use HasRepairNumber
      // to tell "unset" from an explicit 0.
      get { return m_repairNumber ?? 0; }
      set {
        if (m_repairNumber != value) {
          lock (AssetTagInfoSyncLock) {
            m_repairNumber = value;
            updated = true;
          }
        }
      }
    }

    public const int COMPONENTTYPEID_FIELD_NUMBER = 8;
    private int? m_componentTypeId;
    public bool HasComponentTypeId {
      get { return m_componentTypeId.HasValue; }
    }
    public void ClearComponentTypeId() {
      lock (AssetTagInfoSyncLock) {
        m_componentTypeId = null;
        updated = true;
      }
    }
    public int componentTypeId {
      get { return m_componentTypeId ?? 0; }
      set {
        if (m_componentTypeId != value) {
          lock (AssetTagInfoSyncLock) {
            m_componentTypeId = value;
            updated = true;
          }
        }
      }
    }

		/// <summary>
		/// -1 marks "not yet computed"; once computed, SerializedSize returns this until a setter
		/// or clear raises updated.
		/// </summary>
		private int memoizedSerializedSize = -1;
		/// <summary>
		/// Static, so all AssetTagInfo instances share one lock; the nested calls (GetBytes into
		/// WriteTo into SerializedSize and Write) take it again on the same thread, which
		/// Monitor-based C# lock permits because it is reentrant.
		/// </summary>
		private static readonly object AssetTagInfoSyncLock = new object();

		public AssetTagInfo() {
		}

		/// <summary>
		/// Writes the message without any length prefix; the size is computed before the coded
		/// stream is created because newInstance takes it as its second argument.
		/// </summary>
		public override void WriteTo(global::System.IO.Stream output) {
			lock (AssetTagInfoSyncLock) {
				int serialized_size = SerializedSize();
				global::VarintEncodingBase.CodedOutputStream coded_output = global::VarintEncodingBase.CodedOutputStream.newInstance(output, serialized_size);
				Write(coded_output);
				coded_output.flush();
			}
		}

		/// <summary>
		/// Frames the message as a varint length, then a varint address, then the fields.
		/// msg_length counts the address bytes too, so a 5-byte body with address 3 (a 1-byte
		/// varint) gives msg_length 6, a 1-byte prefix and 7 bytes in total.
		/// </summary>
		public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
			lock (AssetTagInfoSyncLock) {
				int msg_length = SerializedSize() + global::VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
				int total_length = msg_length + global::VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(msg_length);
				global::VarintEncodingBase.CodedOutputStream coded_output = global::VarintEncodingBase.CodedOutputStream.newInstance(output, total_length);
				// The length must come first and the address before the fields, because that is
				// the order that msg_length and total_length were computed for.
				coded_output.writeInt32NoTag(msg_length);
				coded_output.writeUInt32NoTag(address);
				Write(coded_output);
				coded_output.flush();
			}
		}

		/// <summary>
		/// Encodes into a fresh MemoryStream and copies its contents out, so the returned array
		/// holds exactly the bytes WriteTo produced.
		/// </summary>
		public override byte[] GetBytes() {
			lock (AssetTagInfoSyncLock) {
				byte[] buffer;
				using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream()) {
					WriteTo(stream);
					// The stream position sits at the end after writing, so it is rewound before
					// the contents are read back into the buffer.
					stream.Seek(0, global::System.IO.SeekOrigin.Begin);
					buffer = new byte[stream.Length];
					stream.Read(buffer, 0, (int) stream.Length);
				}
				return buffer;
			}
		}

		/// <summary>
		/// Same as GetBytes but with the length and address framing of WriteDelimitedTo.
		/// </summary>
		public override byte[] GetBytesDelimited(int address) {
			lock (AssetTagInfoSyncLock) {
				byte[] buffer;
				using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream()) {
					WriteDelimitedTo(stream, address);
					stream.Seek(0, global::System.IO.SeekOrigin.Begin);
					buffer = new byte[stream.Length];
					stream.Read(buffer, 0, (int) stream.Length);
				}
				return buffer;
			}
		}

		/// <summary>
		/// Emits only present fields, in ascending field-number order, using exactly the same
		/// presence tests as SerializedSize, so that the bytes written match the size computed
		/// beforehand.
		/// </summary>
		protected override void Write(global::VarintEncodingBase.CodedOutputStream output) {
			lock (AssetTagInfoSyncLock) {
        if (HasProductionSite) {
          output.writeInt32(1, productionSite);
        }
        if (HasShiftNumber) {
          output.writeInt32(2, shiftNumber);
        }
        if (HasBuildDateAndTime) {
          output.writeInt64(3, buildDateAndTime);
        }
        if (HasPartNumber) {
          output.writeString(4, partNumber);
        }
        if (HasSerialNumber) {
          output.writeString(5, serialNumber);
        }
        if (HasSalesOrderNumber) {
          output.writeString(6, salesOrderNumber);
        }
        if (HasRepairNumber) {
          output.writeInt32(7, repairNumber);
        }
        if (HasComponentTypeId) {
          output.writeInt32(8, componentTypeId);
        }
				// Unknown fields kept from parsing are appended after the known ones, so a parsed
				// message re-encodes them.
				WriteUnknownFields(output);
			}
		}

		/// <summary>
		/// Returns the encoded size of the known fields plus the unknown fields. Only the
		/// known-field part is cached; the unknown-field size is read afresh on each call and added
		/// on top.
		/// </summary>
		protected override int SerializedSize() {
			int unknown_fields_size = UnknownFieldsSerializedSize;
			int serialized_size = memoizedSerializedSize;
			// Fast path: with a computed cache and no change since, the fields are not re-summed.
			if (serialized_size != -1 && !updated) return serialized_size + unknown_fields_size;

			lock (AssetTagInfoSyncLock) {
				serialized_size = 0;
				if (HasProductionSite) {
          // Each compute call counts the tag bytes and the value bytes for one field; summing them
          // gives the total that WriteTo and WriteDelimitedTo pass to the coded stream.
          serialized_size += global::VarintEncodingBase.CodedOutputStream.computeInt32Size(1, productionSite);
				}
				if (HasShiftNumber) {
          serialized_size += global::VarintEncodingBase.CodedOutputStream.computeInt32Size(2, shiftNumber);
				}
				if (HasBuildDateAndTime) {
          serialized_size += global::VarintEncodingBase.CodedOutputStream.computeInt64Size(3, buildDateAndTime);
				}
				if (HasPartNumber) {
          serialized_size += global::VarintEncodingBase.CodedOutputStream.computeStringSize(4, partNumber);
				}
				if (HasSerialNumber) {
          serialized_size += global::VarintEncodingBase.CodedOutputStream.computeStringSize(5, serialNumber);
				}
				if (HasSalesOrderNumber) {
          serialized_size += global::VarintEncodingBase.CodedOutputStream.computeStringSize(6, salesOrderNumber);
				}
				if (HasRepairNumber) {
          serialized_size += global::VarintEncodingBase.CodedOutputStream.computeInt32Size(7, repairNumber);
				}
				if (HasComponentTypeId) {
          serialized_size += global::VarintEncodingBase.CodedOutputStream.computeInt32Size(8, componentTypeId);
				}
				// Caching and lowering updated happen together inside the lock, so the next call
				// can take the fast path until another setter runs.
				memoizedSerializedSize = serialized_size;
				updated = false;
			}
			return serialized_size + unknown_fields_size;
		}

		/// <summary>
		/// The three public overloads differ only in their input source: a whole array, a slice
		/// given by offset and length, or a stream. Each wraps it in a CodedInputStream and shares
		/// the private parser.
		/// </summary>
		public static AssetTagInfo ParseAssetTagInfo(byte[] bytes) {
			return ParseAssetTagInfo(global::VarintEncodingBase.CodedInputStream.newInstance(bytes));
		}

		public static AssetTagInfo ParseAssetTagInfo(byte[] bytes, int offset, int length) {
			return ParseAssetTagInfo(global::VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
		}

		public static AssetTagInfo ParseAssetTagInfo(global::System.IO.Stream stream) {
			return ParseAssetTagInfo(global::VarintEncodingBase.CodedInputStream.newInstance(stream));
		}

		/// <summary>
		/// Builds the result through the public setters, so each field read becomes present and,
		/// when the same tag appears more than once, the last value read wins.
		/// </summary>
		private static AssetTagInfo ParseAssetTagInfo(global::VarintEncodingBase.CodedInputStream input) {
			AssetTagInfo result = new AssetTagInfo();
			// readTag returning 0 ends the loop, which is how the parser recognises the end of the
			// input.
			for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
				switch (tag) {
					// Tags not matched by a case below are handed to ParseUnknownField, so they
					// are kept and written back out by WriteUnknownFields.
					default: {
						result.ParseUnknownField(tag, input);
						break;
					}
          // Each tag is the field number times 8 plus the wire type: 8 = 1*8+0 is field 1 as a
          // varint, and 16, 24, 56 and 64 follow the same pattern for fields 2, 3, 7 and 8.
          case 8: {
            result.productionSite = input.readInt32();
            break;
          }
          case 16: {
            result.shiftNumber = input.readInt32();
            break;
          }
          case 24: {
            result.buildDateAndTime = input.readInt64();
            break;
          }
          // 34 = 4*8+2 is field 4 with the length-delimited wire type, which strings use; likewise
          // 42 is field 5 and 50 is field 6.
          case 34: {
            result.partNumber = input.readString();
            break;
          }
          case 42: {
            result.serialNumber = input.readString();
            break;
          }
          case 50: {
            result.salesOrderNumber = input.readString();
            break;
          }
          case 56: {
            result.repairNumber = input.readInt32();
            break;
          }
          case 64: {
            result.componentTypeId = input.readInt32();
            break;
          }
				}
			}
			return result;
		}

		/// <summary>
		/// Adapter that lets the generic MessageBuilder base produce AssetTagInfo instances by
		/// forwarding its Parse to the private static parser.
		/// </summary>
		public sealed class AssetTagInfoBuilder : global::VarintEncodingBase.MessageBuilder<AssetTagInfo> {
			protected override AssetTagInfo Parse(global::VarintEncodingBase.CodedInputStream input) {
				return ParseAssetTagInfo(input);
			}
		}
	}
  /// <summary>
  /// Day, month and year as three optional 32-bit fields numbered 1 to 3, following the same
  /// presence, caching and locking pattern as AssetTagInfo.
  /// </summary>
  public class Date : global::VarintEncodingBase.Message {
	  private bool updated;
    public const int DAY_FIELD_NUMBER = 1;
    private int? m_day;
    public bool HasDay {
      get { return m_day.HasValue; }
    }
    public void ClearDay() {
      lock (DateSyncLock) {
        m_day = null;
        updated = true;
      }
    }
    public int day {
      get { return m_day ?? 0; }
      set {
        // No range check is made, so values such as day 0 or month 13 are stored and encoded as
        // given.
        if (m_day != value) {
          lock (DateSyncLock) {
            m_day = value;
            updated = true;
          }
        }
      }
    }

    public const int MONTH_FIELD_NUMBER = 2;
    private int? m_month;
    public bool HasMonth {
      get { return m_month.HasValue; }
    }
    public void ClearMonth() {
      lock (DateSyncLock) {
        m_month = null;
        updated = true;
      }
    }
    public int month {
      get { return m_month ?? 0; }
      set {
        if (m_month != value) {
          lock (DateSyncLock) {
            m_month = value;
            updated = true;
          }
        }
      }
    }

    public const int YEAR_FIELD_NUMBER = 3;
    private int? m_year;
    public bool HasYear {
      get { return m_year.HasValue; }
    }
    public void ClearYear() {
      lock (DateSyncLock) {
        m_year = null;
        updated = true;
      }
    }
    public int year {
      // When absent, the year is reported as 0; HasYear distinguishes this from an explicit 0.
      get { return m_year ?? 0; }
      set {
        if (m_year != value) {
          lock (DateSyncLock) {
            m_year = value;
            updated = true;
          }
        }
      }
    }

		/// <summary>
		/// Same -1 "not computed" marker as in AssetTagInfo, kept per instance.
		/// </summary>
		private int memoizedSerializedSize = -1;
		/// <summary>
		/// A separate static lock per message type, so Date instances do not contend with the other
		/// three types.
		/// </summary>
		private static readonly object DateSyncLock = new object();

		public Date() {
		}

		public override void WriteTo(global::System.IO.Stream output) {
			lock (DateSyncLock) {
				int serialized_size = SerializedSize();
				global::VarintEncodingBase.CodedOutputStream coded_output = global::VarintEncodingBase.CodedOutputStream.newInstance(output, serialized_size);
				Write(coded_output);
				coded_output.flush();
			}
		}

		/// <summary>
		/// Same framing as AssetTagInfo.WriteDelimitedTo: length including the address varint, then
		/// the address, then the fields.
		/// </summary>
		public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
			lock (DateSyncLock) {
				int msg_length = SerializedSize() + global::VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
				int total_length = msg_length + global::VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(msg_length);
				global::VarintEncodingBase.CodedOutputStream coded_output = global::VarintEncodingBase.CodedOutputStream.newInstance(output, total_length);
				coded_output.writeInt32NoTag(msg_length);
				coded_output.writeUInt32NoTag(address);
				Write(coded_output);
				coded_output.flush();
			}
		}

		public override byte[] GetBytes() {
			lock (DateSyncLock) {
				byte[] buffer;
				using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream()) {
					WriteTo(stream);
					stream.Seek(0, global::System.IO.SeekOrigin.Begin);
					buffer = new byte[stream.Length];
					stream.Read(buffer, 0, (int) stream.Length);
				}
				return buffer;
			}
		}

		public override byte[] GetBytesDelimited(int address) {
			lock (DateSyncLock) {
				byte[] buffer;
				using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream()) {
					WriteDelimitedTo(stream, address);
					stream.Seek(0, global::System.IO.SeekOrigin.Begin);
					buffer = new byte[stream.Length];
					stream.Read(buffer, 0, (int) stream.Length);
				}
				return buffer;
			}
		}

		/// <summary>
		/// Writes fields 1 to 3 in order, each only when present, so an all-unset Date encodes to
		/// the unknown fields alone.
		/// </summary>
		protected override void Write(global::VarintEncodingBase.CodedOutputStream output) {
			lock (DateSyncLock) {
        if (HasDay) {
          output.writeInt32(1, day);
        }
        if (HasMonth) {
          output.writeInt32(2, month);
        }
        if (HasYear) {
          output.writeInt32(3, year);
        }
				WriteUnknownFields(output);
			}
		}

		/// <summary>
		/// With all three fields present and small values, each takes one tag byte and one value
		/// byte, giving 6; a year of 2000 needs two value bytes, giving 7.
		/// </summary>
		protected override int SerializedSize() {
			int unknown_fields_size = UnknownFieldsSerializedSize;
			int serialized_size = memoizedSerializedSize;
			if (serialized_size != -1 && !updated) return serialized_size + unknown_fields_size;

			lock (DateSyncLock) {
				serialized_size = 0;
				if (HasDay) {
          serialized_size += global::VarintEncodingBase.CodedOutputStream.computeInt32Size(1, day);
				}
				if (HasMonth) {
          serialized_size += global::VarintEncodingBase.CodedOutputStream.computeInt32Size(2, month);
				}
				if (HasYear) {
          serialized_size += global::VarintEncodingBase.CodedOutputStream.computeInt32Size(3, year);
				}
				memoizedSerializedSize = serialized_size;
				updated = false;
			}
			return serialized_size + unknown_fields_size;
		}

		public static Date ParseDate(byte[] bytes) {
			return ParseDate(global::VarintEncodingBase.CodedInputStream.newInstance(bytes));
		}

		public static Date ParseDate(byte[] bytes, int offset, int length) {
			return ParseDate(global::VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
		}

		public static Date ParseDate(global::System.IO.Stream stream) {
			return ParseDate(global::VarintEncodingBase.CodedInputStream.newInstance(stream));
		}

		/// <summary>
		/// Tags 8, 16 and 24 are fields 1, 2 and 3 with the varint wire type; any other tag is kept
		/// as an unknown field.
		/// </summary>
		private static Date ParseDate(global::VarintEncodingBase.CodedInputStream input) {
			Date result = new Date();
			for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
				switch (tag) {
					default: {
						result.ParseUnknownField(tag, input);
						break;
					}
          case 8: {
            result.day = input.readInt32();
            break;
          }
          case 16: {
            result.month = input.readInt32();
            break;
          }
          case 24: {
            result.year = input.readInt32();
            break;
          }
				}
			}
			return result;
		}

		/// <summary>
		/// Adapter forwarding the MessageBuilder base's Parse to ParseDate.
		/// </summary>
		public sealed class DateBuilder : global::VarintEncodingBase.MessageBuilder<Date> {
			protected override Date Parse(global::VarintEncodingBase.CodedInputStream input) {
				return ParseDate(input);
			}
		}
	}
  /// <summary>
  /// A single optional enum field numbered 1 carrying a power state, encoded as its numeric value.
  /// </summary>
  public class Power : global::VarintEncodingBase.Message {
	  private bool updated;
    public const int STATE_FIELD_NUMBER = 1;
    /// <summary>
    /// Null means absent: nothing is written, while the getter still reports OFF.
    /// </summary>
    private Power.STATE? m_state;
    public bool HasState {
      get { return m_state.HasValue; }
    }
    public Power.STATE state {
      // The fallback is OFF because the enum has no member numbered 0; an unset state and an
      // explicit OFF read the same here, and only HasState tells them apart.
      get { return m_state ?? Power.STATE.OFF; }
      set {
        if (m_state != value) {
          lock (PowerSyncLock) {
            m_state = value;
            updated = true;
          }
        }
      }
    }

    /// <summary>
    /// These numbers are what goes on the wire, so renumbering a member changes the encoding of
    /// messages already in use.
    /// </summary>
    public enum STATE
    {
      OFF = 1,
      ON = 2,
      RESET = 3,
    }

    /// <summary>
    /// Returns state to absent so that field 1 is omitted when writing.
    /// </summary>
    public void ClearState() {
      lock (PowerSyncLock) {
        m_state = null;
        updated = true;
      }
    }

		private int memoizedSerializedSize = -1;
		private static readonly object PowerSyncLock = new object();

		public Power() {
		}

		public override void WriteTo(global::System.IO.Stream output) {
			lock (PowerSyncLock) {
				int serialized_size = SerializedSize();
				global::VarintEncodingBase.CodedOutputStream coded_output = global::VarintEncodingBase.CodedOutputStream.newInstance(output, serialized_size);
				Write(coded_output);
				coded_output.flush();
			}
		}

		public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
			lock (PowerSyncLock) {
				int msg_length = SerializedSize() + global::VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
				int total_length = msg_length + global::VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(msg_length);
				global::VarintEncodingBase.CodedOutputStream coded_output = global::VarintEncodingBase.CodedOutputStream.newInstance(output, total_length);
				coded_output.writeInt32NoTag(msg_length);
				coded_output.writeUInt32NoTag(address);
				Write(coded_output);
				coded_output.flush();
			}
		}

		public override byte[] GetBytes() {
			lock (PowerSyncLock) {
				byte[] buffer;
				using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream()) {
					WriteTo(stream);
					stream.Seek(0, global::System.IO.SeekOrigin.Begin);
					buffer = new byte[stream.Length];
					stream.Read(buffer, 0, (int) stream.Length);
				}
				return buffer;
			}
		}

		public override byte[] GetBytesDelimited(int address) {
			lock (PowerSyncLock) {
				byte[] buffer;
				using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream()) {
					WriteDelimitedTo(stream, address);
					stream.Seek(0, global::System.IO.SeekOrigin.Begin);
					buffer = new byte[stream.Length];
					stream.Read(buffer, 0, (int) stream.Length);
				}
				return buffer;
			}
		}

		protected override void Write(global::VarintEncodingBase.CodedOutputStream output) {
			lock (PowerSyncLock) {
        if (HasState) {
          // The enum is written by its numeric value through writeEnum; for example ON is written
          // as 2.
          output.writeEnum(1, (int) state);
        }
				WriteUnknownFields(output);
			}
		}

		protected override int SerializedSize() {
			int unknown_fields_size = UnknownFieldsSerializedSize;
			int serialized_size = memoizedSerializedSize;
			if (serialized_size != -1 && !updated) return serialized_size + unknown_fields_size;

			lock (PowerSyncLock) {
				serialized_size = 0;
				if (HasState) {
          // Sized with the same presence test as Write, so an unset state contributes 0 bytes.
          serialized_size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(1, (int) state);
				}
				memoizedSerializedSize = serialized_size;
				updated = false;
			}
			return serialized_size + unknown_fields_size;
		}

		public static Power ParsePower(byte[] bytes) {
			return ParsePower(global::VarintEncodingBase.CodedInputStream.newInstance(bytes));
		}

		public static Power ParsePower(byte[] bytes, int offset, int length) {
			return ParsePower(global::VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
		}

		public static Power ParsePower(global::System.IO.Stream stream) {
			return ParsePower(global::VarintEncodingBase.CodedInputStream.newInstance(stream));
		}

		private static Power ParsePower(global::VarintEncodingBase.CodedInputStream input) {
			Power result = new Power();
			for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
				switch (tag) {
					default: {
						result.ParseUnknownField(tag, input);
						break;
					}
          case 8: {
            // Tag 8 is field 1 as a varint; the number read is cast straight to STATE, so whatever
            // value arrives is stored as is.
            result.state = (STATE) input.readEnum();
            break;
          }
				}
			}
			return result;
		}

		/// <summary>
		/// Adapter forwarding the MessageBuilder base's Parse to ParsePower.
		/// </summary>
		public sealed class PowerBuilder : global::VarintEncodingBase.MessageBuilder<Power> {
			protected override Power Parse(global::VarintEncodingBase.CodedInputStream input) {
				return ParsePower(input);
			}
		}
	}
  /// <summary>
  /// Reports the outcome of an operation, with an optional text message and an optional byte
  /// payload, numbered 1 to 3.
  /// </summary>
  public class Result : global::VarintEncodingBase.Message {
	  private bool updated;
    public const int OUTCOME_FIELD_NUMBER = 1;
    private Result.Outcome? m_outcome;
    public bool HasOutcome {
      get { return m_outcome.HasValue; }
    }
    public Result.Outcome outcome {
      // An unset outcome reads as FAILURE, which is numbered 0.
      get { return m_outcome ?? Result.Outcome.FAILURE; }
      set {
        if (m_outcome != value) {
          lock (ResultSyncLock) {
            m_outcome = value;
            updated = true;
          }
        }
      }
    }

    /// <summary>
    /// FAILURE is 0, so the fallback used when outcome is unset is also the number encoded for it.
    /// </summary>
    public enum Outcome
    {
      FAILURE = 0,
      SUCCESS = 1,
      NOT_SUPPORTED = 2,
    }

    public const int MESSAGE_FIELD_NUMBER = 2;
    private string m_message;
    public bool HasMessage {
      // As with the string fields of AssetTagInfo, an empty message counts as absent and is not
      // written.
      get { return !string.IsNullOrEmpty(m_message); }
    }
    public string message {
      get { return m_message ?? string.Empty; }
      set {
        if (m_message != value) {
          lock (ResultSyncLock) {
            m_message = value;
            updated = true;
          }
        }
      }
    }

    public const int PAYLOAD_FIELD_NUMBER = 3;
    private byte[] m_payload;
    /// <summary>
    /// Presence here is by reference only: unlike the strings, an empty array counts as present and
    /// is written as a zero-length field 3.
    /// </summary>
    public bool HasPayload {
      get { return m_payload != null; }
    }
    /// <summary>
    /// Clears payload to absent so field 3 is omitted; message has no Clear method, so assign null
    /// or "" instead.
    /// </summary>
    public void ClearPayload() {
      lock (ResultSyncLock) {
        m_payload = null;
        updated = true;
      }
    }
    public byte[] payload {
      // Each read of an unset payload allocates a new empty array rather than sharing one.
      get { return m_payload ?? new byte[0]; }
      set {
        // Arrays compare by reference here, so only assigning a different array instance raises
        // updated; changing the contents of the array already held does not recompute the cached
        // size.
        if (m_payload != value) {
          lock (ResultSyncLock) {
            m_payload = value;
            updated = true;
          }
        }
      }
    }

		private int memoizedSerializedSize = -1;
		private static readonly object ResultSyncLock = new object();

		public Result() {
		}

		/// <summary>
		/// Same sequence as the other types: compute the size, create the coded stream with it,
		/// write the fields, flush.
		/// </summary>
		public override void WriteTo(global::System.IO.Stream output) {
			lock (ResultSyncLock) {
				int serialized_size = SerializedSize();
				global::VarintEncodingBase.CodedOutputStream coded_output = global::VarintEncodingBase.CodedOutputStream.newInstance(output, serialized_size);
				Write(coded_output);
				coded_output.flush();
			}
		}

		public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
			lock (ResultSyncLock) {
				int msg_length = SerializedSize() + global::VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
				int total_length = msg_length + global::VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(msg_length);
				global::VarintEncodingBase.CodedOutputStream coded_output = global::VarintEncodingBase.CodedOutputStream.newInstance(output, total_length);
				coded_output.writeInt32NoTag(msg_length);
				coded_output.writeUInt32NoTag(address);
				Write(coded_output);
				coded_output.flush();
			}
		}

		public override byte[] GetBytes() {
			lock (ResultSyncLock) {
				byte[] buffer;
				using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream()) {
					WriteTo(stream);
					stream.Seek(0, global::System.IO.SeekOrigin.Begin);
					buffer = new byte[stream.Length];
					stream.Read(buffer, 0, (int) stream.Length);
				}
				return buffer;
			}
		}

		public override byte[] GetBytesDelimited(int address) {
			lock (ResultSyncLock) {
				byte[] buffer;
				using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream()) {
					WriteDelimitedTo(stream, address);
					stream.Seek(0, global::System.IO.SeekOrigin.Begin);
					buffer = new byte[stream.Length];
					stream.Read(buffer, 0, (int) stream.Length);
				}
				return buffer;
			}
		}

		protected override void Write(global::VarintEncodingBase.CodedOutputStream output) {
			lock (ResultSyncLock) {
				// The outcome is written even when HasOutcome is false, so the output always
				// carries field 1 (FAILURE, 0, when unset), and a parsed copy then reports
				// HasOutcome as true.
				output.writeEnum(1, (int) outcome);
        if (HasMessage) {
          output.writeString(2, message);
        }
        if (HasPayload) {
          // The payload bytes are written with a length prefix under field 3.
          output.writeBytes(3, payload);
        }
				WriteUnknownFields(output);
			}
		}

		protected override int SerializedSize() {
			int unknown_fields_size = UnknownFieldsSerializedSize;
			int serialized_size = memoizedSerializedSize;
			if (serialized_size != -1 && !updated) return serialized_size + unknown_fields_size;

			lock (ResultSyncLock) {
				serialized_size = 0;
				// Counted without a presence test, matching the unconditional writeEnum in Write,
				// so the computed size and the written bytes agree.
				serialized_size += global::VarintEncodingBase.CodedOutputStream.computeEnumSize(1, (int) outcome);
				if (HasMessage) {
          serialized_size += global::VarintEncodingBase.CodedOutputStream.computeStringSize(2, message);
				}
				if (HasPayload) {
          // computeBytesSize counts the tag, the length varint and the payload bytes, for example
          // 1 + 1 + 10 = 12 for a 10-byte payload.
          serialized_size += global::VarintEncodingBase.CodedOutputStream.computeBytesSize(3, payload);
				}
				memoizedSerializedSize = serialized_size;
				updated = false;
			}
			return serialized_size + unknown_fields_size;
		}

		public static Result ParseResult(byte[] bytes) {
			return ParseResult(global::VarintEncodingBase.CodedInputStream.newInstance(bytes));
		}

		public static Result ParseResult(byte[] bytes, int offset, int length) {
			return ParseResult(global::VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
		}

		public static Result ParseResult(global::System.IO.Stream stream) {
			return ParseResult(global::VarintEncodingBase.CodedInputStream.newInstance(stream));
		}

		/// <summary>
		/// Decodes into a fresh Result whose outcome stays unset only if no tag 8 appears in the
		/// input.
		/// </summary>
		private static Result ParseResult(global::VarintEncodingBase.CodedInputStream input) {
			Result result = new Result();
			for (int tag = input.readTag(); tag != 0; tag = input.readTag()) {
				switch (tag) {
					default: {
						result.ParseUnknownField(tag, input);
						break;
					}
          case 8: {
            // Tag 8 is field 1 as a varint; the number is cast to Outcome without checking it
            // against the named members.
            result.outcome = (Outcome) input.readEnum();
            break;
          }
          // 18 = 2*8+2 and 26 = 3*8+2: fields 2 and 3, both length-delimited.
          case 18: {
            result.message = input.readString();
            break;
          }
          case 26: {
            // The array returned by readBytes becomes the payload, so HasPayload is true even when
            // it is empty.
            result.payload = input.readBytes();
            break;
          }
				}
			}
			return result;
		}

		/// <summary>
		/// Adapter forwarding the MessageBuilder base's Parse to ParseResult.
		/// </summary>
		public sealed class ResultBuilder : global::VarintEncodingBase.MessageBuilder<Result> {
			protected override Result Parse(global::VarintEncodingBase.CodedInputStream input) {
				return ParseResult(input);
			}
		}
	}
}
