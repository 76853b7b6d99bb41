/*
 * Serializes and parses a set of up to six ThermalImagePalette messages, held in palette0 through
 * palette5 and carried as fields 1 to 6. Writing sizes the output from SerializedSize, then Write
 * emits palette0 on every call and palettes 1 to 5 only when set, followed by unknown fields
 * collected during parsing. SerializedSize caches the known-field total until a setter raises
 * updated. Parsing loops over tags, assigns each palette through its setter and passes every other
 * tag to ParseUnknownField. All instances share one static lock object.
 */
using pb = global::VarintEncodingBase;
namespace TIC.Messaging {
  public class Scenes : pb::Message {
    public Scenes() { }

    public override void WriteTo(global::System.IO.Stream output) {
      lock(ScenesSyncLock) {
        // SerializedSize and Write must agree on which palettes are included, because the stream
        // is created with the computed size before any byte is written.
        int size = SerializedSize();
        pb::CodedOutputStream codedOutput = pb::CodedOutputStream.newInstance(output, size);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    public override void WriteDelimitedTo(global::System.IO.Stream output, int address) {
      lock(ScenesSyncLock) {
        // The frame is a varint length, then the address as an unsigned varint, then the body, and
        // the length covers the address and body. A 130-byte body with address 5 gives size 131
        // (the address takes 1 byte), whose varint prefix needs 2 bytes, so total is 133.
        int size = SerializedSize() + pb::CodedOutputStream.computeUInt32SizeNoTag(address);
        int total = size;
        total += pb::CodedOutputStream.computeInt32SizeNoTag(size);
        pb::CodedOutputStream codedOutput = pb::CodedOutputStream.newInstance(output, total);
        codedOutput.writeInt32NoTag(size);
        codedOutput.writeUInt32NoTag(address);
        Write(codedOutput);
        codedOutput.flush();
      }
    }

    public override byte[] GetBytes() {
      byte[] bbuf;
      lock(ScenesSyncLock) {
        using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
          this.WriteTo(ms);
          // The stream is rewound because WriteTo leaves its position at the end of the data.
          ms.Seek(0, global::System.IO.SeekOrigin.Begin);
          bbuf = new byte[ms.Length];
          ms.Read(bbuf, 0, (int)ms.Length);
          return bbuf;
        }
      }
    }

    public override byte[] GetBytesDelimited(int address) {
      byte[] bbuf;
      lock(ScenesSyncLock) {
        using (global::System.IO.MemoryStream ms = new global::System.IO.MemoryStream()) {
          this.WriteDelimitedTo(ms, address);
          ms.Seek(0, global::System.IO.SeekOrigin.Begin);
          bbuf = new byte[ms.Length];
          ms.Read(bbuf, 0, (int)ms.Length);
          return bbuf;
        }
      }
    }
    /// <summary>
    /// Every Scenes instance shares this lock, and the public methods take it and then call each
    /// other, which works because C# locks are reentrant on the same thread.
    /// </summary>
    private static readonly object ScenesSyncLock = new object();
      
    override protected void Write(pb::CodedOutputStream output) {
      lock(ScenesSyncLock) {
        // palette0 has no Has check here or in SerializedSize, so it is sent on every write, and
        // the two methods must keep that same shape.
        output.writeMessage(1, palette0);
        if (HasPalette1) {
          output.writeMessage(2, palette1);
        }
        if (HasPalette2) {
          output.writeMessage(3, palette2);
        }
        if (HasPalette3) {
          output.writeMessage(4, palette3);
        }
        if (HasPalette4) {
          output.writeMessage(5, palette4);
        }
        if (HasPalette5) {
          output.writeMessage(6, palette5);
        }
        base.WriteUnknownFields(output);
      }
    }

    /// <summary>
    /// -1 means the size has not been computed yet.
    /// </summary>
    private int memoizedSerializedSize = -1;
    override protected int SerializedSize() {
      int size = base.UnknownFieldsSerializedSize;
      int memoized = memoizedSerializedSize;
      // The cached total is reused unless a setter has run since it was computed, and the
      // unknown-field size is added fresh each time.
      if (memoized != -1 && !updated){
        return size + memoized;
      }
      lock(ScenesSyncLock) {
        memoized = 0;
        memoized += pb::CodedOutputStream.computeMessageSize(1, palette0);
        if (HasPalette1) {
          memoized += pb::CodedOutputStream.computeMessageSize(2, palette1);
        }
        if (HasPalette2) {
          memoized += pb::CodedOutputStream.computeMessageSize(3, palette2);
        }
        if (HasPalette3) {
          memoized += pb::CodedOutputStream.computeMessageSize(4, palette3);
        }
        if (HasPalette4) {
          memoized += pb::CodedOutputStream.computeMessageSize(5, palette4);
        }
        if (HasPalette5) {
          memoized += pb::CodedOutputStream.computeMessageSize(6, palette5);
        }
        memoizedSerializedSize = memoized;
        updated = false;
      }
      return memoized + size;
    }

    public static Scenes ParseScenes(byte[] bytes) {
      pb::CodedInputStream input = pb::CodedInputStream.newInstance(bytes);
      return ParseScenes(input);
    }
    public static Scenes ParseScenes(byte[] bytes, int offset, int length) {
        pb::CodedInputStream input = pb::CodedInputStream.newInstance(bytes, offset, length);
        return ParseScenes(input);
    }
    public static Scenes ParseScenes(global::System.IO.Stream stream) {
      pb::CodedInputStream input = pb::CodedInputStream.newInstance(stream);
      return ParseScenes(input);
    }

    /// <summary>
    /// Each tag is the field number shifted left three bits, ORed with wire type 2 for these nested
    /// messages, so 10, 18, 26, 34, 42 and 50 are fields 1 to 6. A later duplicate replaces the
    /// earlier palette, and a tag read as 0 ends the loop, so empty input gives an instance with
    /// every palette null.
    /// </summary>
    private static Scenes ParseScenes(pb::CodedInputStream input){
      Scenes scenes = new Scenes();
      int tag;
      while ((tag = input.readTag()) != 0) {
        switch (tag) {
          case 10: {
            // Each case passes a new ThermalImagePaletteBuilder so readMessage can construct the
            // nested palette.
            scenes.palette0 = input.readMessage<global::TIC.Messaging.ThermalImagePalette>(new global::TIC.Messaging.ThermalImagePalette.ThermalImagePaletteBuilder());
            break;
          }
          case 18: {
            scenes.palette1 = input.readMessage<global::TIC.Messaging.ThermalImagePalette>(new global::TIC.Messaging.ThermalImagePalette.ThermalImagePaletteBuilder());
            break;
          }
          case 26: {
            scenes.palette2 = input.readMessage<global::TIC.Messaging.ThermalImagePalette>(new global::TIC.Messaging.ThermalImagePalette.ThermalImagePaletteBuilder());
            break;
          }
          case 34: {
            scenes.palette3 = input.readMessage<global::TIC.Messaging.ThermalImagePalette>(new global::TIC.Messaging.ThermalImagePalette.ThermalImagePaletteBuilder());
            break;
          }
          case 42: {
            scenes.palette4 = input.readMessage<global::TIC.Messaging.ThermalImagePalette>(new global::TIC.Messaging.ThermalImagePalette.ThermalImagePaletteBuilder());
            break;
          }
          case 50: {
            scenes.palette5 = input.readMessage<global::TIC.Messaging.ThermalImagePalette>(new global::TIC.Messaging.ThermalImagePalette.ThermalImagePaletteBuilder());
            break;
          }
          default: {
            // Any other tag goes here, including fields 1 to 6 sent with a different wire type.
            scenes.ParseUnknownField( tag, input);
            break;
          }
        }
      }
      return scenes;
    }

#region Nested types
    /// <summary>
    /// This routes generic MessageBuilder parsing to the private ParseScenes, the same path the
    /// public overloads use.
    /// </summary>
    public sealed class ScenesBuilder : pb::MessageBuilder<Scenes>{
      override protected global::TIC.Messaging.Scenes Parse(pb::CodedInputStream input) {
        return Scenes.ParseScenes(input);
      }
    }
    #endregion
    public const int PALETTE0_FIELD_NUMBER = 1;
    /// <summary>
    /// Any palette setter raises this flag and SerializedSize clears it after recomputing, so the
    /// cache follows each reassignment of a palette reference.
    /// </summary>
    private bool updated = false;
    private global::TIC.Messaging.ThermalImagePalette m_palette0 = null;
    /// <summary>
    /// Neither Write nor SerializedSize consults HasPalette0.
    /// </summary>
    public bool HasPalette0 {
      get { return m_palette0 != null; }
    }
    public global::TIC.Messaging.ThermalImagePalette palette0 {
      get { return m_palette0; }
      // A setter marks updated only when the new value differs under !=, and setting null on
      // palettes 1 to 5 removes them from the output.
      set { if ((m_palette0!=value)) { lock (ScenesSyncLock) { m_palette0 = value; updated=true; } } }
    }
    public const int PALETTE1_FIELD_NUMBER = 2;
    private global::TIC.Messaging.ThermalImagePalette m_palette1 = null;
    public bool HasPalette1 {
      get { return m_palette1 != null; }
    }
    public global::TIC.Messaging.ThermalImagePalette palette1 {
      get { return m_palette1; }
      set { if ((m_palette1!=value)) { lock (ScenesSyncLock) { m_palette1 = value; updated=true; } } }
    }
    public const int PALETTE2_FIELD_NUMBER = 3;
    private global::TIC.Messaging.ThermalImagePalette m_palette2 = null;
    public bool HasPalette2 {
      get { return m_palette2 != null; }
    }
    public global::TIC.Messaging.ThermalImagePalette palette2 {
      get { return m_palette2; }
      set { if ((m_palette2!=value)) { lock (ScenesSyncLock) { m_palette2 = value; updated=true; } } }
    }
    public const int PALETTE3_FIELD_NUMBER = 4;
    private global::TIC.Messaging.ThermalImagePalette m_palette3 = null;
    public bool HasPalette3 {
      get { return m_palette3 != null; }
    }
    public global::TIC.Messaging.ThermalImagePalette palette3 {
      get { return m_palette3; }
      set { if ((m_palette3!=value)) { lock (ScenesSyncLock) { m_palette3 = value; updated=true; } } }
    }
    public const int PALETTE4_FIELD_NUMBER = 5;
    private global::TIC.Messaging.ThermalImagePalette m_palette4 = null;
    public bool HasPalette4 {
      get { return m_palette4 != null; }
    }
    public global::TIC.Messaging.ThermalImagePalette palette4 {
      get { return m_palette4; }
      set { if ((m_palette4!=value)) { lock (ScenesSyncLock) { m_palette4 = value; updated=true; } } }
    }
    public const int PALETTE5_FIELD_NUMBER = 6;
    private global::TIC.Messaging.ThermalImagePalette m_palette5 = null;
    public bool HasPalette5 {
      get { return m_palette5 != null; }
    }
    public global::TIC.Messaging.ThermalImagePalette palette5 {
      get { return m_palette5; }
      set { if ((m_palette5!=value)) { lock (ScenesSyncLock) { m_palette5 = value; updated=true; } } }
    }
  }
}
