/*
 * Holds up to six thermal image palettes as message fields 1 to 6 and turns them into bytes and
 * back through the CodedOutputStream and CodedInputStream classes. Property setters mark the
 * object as changed, so that SerializedSize recomputes its cached byte count before WriteTo or
 * WriteDelimitedTo size their output buffer. ParseScenes reads tags one at a time and fills the
 * matching property, and any unrecognised tag goes to the unknown-field handling. ScenesBuilder
 * lets a containing message parse a nested Scenes.
 */
using System.IO;
using VarintEncodingBase;


namespace TIC.Messaging
{
    public class Scenes : Message
    {
        /// <summary>
        /// Set by each palette setter and cleared by SerializedSize, this flag tells SerializedSize
        /// that memoizedSerializedSize no longer matches the fields.
        /// </summary>
        private bool updated;

        public const int PALETTE0_FIELD_NUMBER = 1;
        private ThermalImagePalette m_palette0;

        /// <summary>
        /// A palette counts as present only when it is non-null, and Write and SerializedSize skip
        /// absent palettes 1 to 5.
        /// </summary>
        public bool HasPalette0 { get { return m_palette0 != null; } }

        public ThermalImagePalette palette0
        {
            get { return m_palette0; }

            set
            {
                // Assigning a value equal to the current one under != leaves the cached size valid
                // and takes no lock.
                if (m_palette0 != value)
                {
                    lock (ScenesSyncLock)
                    {
                        m_palette0 = value;
                        updated = true;
                    }
                }
            }
        }

        public const int PALETTE1_FIELD_NUMBER = 2;
        private ThermalImagePalette m_palette1;

        public bool HasPalette1 { get { return m_palette1 != null; } }

        public ThermalImagePalette palette1
        {
            get { return m_palette1; }

            set
            {
                if (m_palette1 != value)
                {
                    lock (ScenesSyncLock)
                    {
                        m_palette1 = value;
                        updated = true;
                    }
                }
            }
        }

        public const int PALETTE2_FIELD_NUMBER = 3;
        private ThermalImagePalette m_palette2;

        public bool HasPalette2 { get { return m_palette2 != null; } }

        public ThermalImagePalette palette2
        {
            get { return m_palette2; }

            set
            {
                if (m_palette2 != value)
                {
                    lock (ScenesSyncLock)
                    {
                        m_palette2 = value;
                        updated = true;
                    }
                }
            }
        }

        public const int PALETTE3_FIELD_NUMBER = 4;
        private ThermalImagePalette m_palette3;

        public bool HasPalette3 { get { return m_palette3 != null; } }

        public ThermalImagePalette palette3
        {
            get { return m_palette3; }

            set
            {
                if (m_palette3 != value)
                {
                    lock (ScenesSyncLock)
                    {
                        m_palette3 = value;
                        updated = true;
                    }
                }
            }
        }

        public const int PALETTE4_FIELD_NUMBER = 5;
        private ThermalImagePalette m_palette4;

        public bool HasPalette4 { get { return m_palette4 != null; } }

        public ThermalImagePalette palette4
        {
            get { return m_palette4; }

            set
            {
                if (m_palette4 != value)
                {
                    lock (ScenesSyncLock)
                    {
                        m_palette4 = value;
                        updated = true;
                    }
                }
            }
        }

        public const int PALETTE5_FIELD_NUMBER = 6;
        private ThermalImagePalette m_palette5;

        public bool HasPalette5 { get { return m_palette5 != null; } }

        public ThermalImagePalette palette5
        {
            get { return m_palette5; }

            set
            {
                if (m_palette5 != value)
                {
                    lock (ScenesSyncLock)
                    {
                        m_palette5 = value;
                        updated = true;
                    }
                }
            }
        }


    /// <summary>
    /// Because this lock is static, all Scenes instances share it, so only one instance at a time
    /// can serialize or change a palette. C# locks can be re-entered, so GetBytes can call WriteTo
    /// and WriteTo can call Write on the same thread.
    /// </summary>
    private static readonly object ScenesSyncLock = new object();
    /// <summary>
    /// A value of -1 means the size has never been computed.
    /// </summary>
    private int memoizedSerializedSize = -1;

    public override void WriteTo(Stream output)
    {
      lock (ScenesSyncLock)
      {
        // The size must be known before the stream is created, because it is passed to
        // newInstance.
        int size = SerializedSize();

        CodedOutputStream output2 = CodedOutputStream.newInstance(output, size);

        Write(output2);
        output2.flush();
      }
    }

    public override void WriteDelimitedTo(Stream output, int address)
    {
      lock (ScenesSyncLock)
      {
        // The prefix layout is a varint length, then a varint address, then the body, and the
        // length covers the address and the body. For example, a 20-byte body with address 5 takes
        // 1 address byte, so size is 21, and 1 more byte for that length gives a totalSize of 22.
        int size = SerializedSize();

        // this is the size of address field
        size += CodedOutputStream.computeUInt32SizeNoTag(address);

        // Add the size of this size field as well
        int totalSize = size;
        totalSize += CodedOutputStream.computeInt32SizeNoTag(size);

        CodedOutputStream output2 = CodedOutputStream.newInstance(output, totalSize);

        output2.writeInt32NoTag(size);
        output2.writeUInt32NoTag(address);
        Write(output2);
        output2.flush();
      }
    }

    public override byte[] GetBytes()
    {
      lock (ScenesSyncLock)
      {
        byte[] bytes;
        using (MemoryStream ms = new MemoryStream())
        {
          WriteTo(ms);
          // The stream has to be rewound after writing, or Read would start at the end and copy
          // nothing.
          ms.Seek(0, SeekOrigin.Begin);
          bytes = new byte[ms.Length];
          ms.Read(bytes, 0, (int)ms.Length);
        }
        return bytes;
      }
    }

    public override byte[] GetBytesDelimited(int address)
    {
      lock (ScenesSyncLock)
      {
        byte[] bytes;
        using (MemoryStream ms = new MemoryStream())
        {
          WriteDelimitedTo(ms, address);
          ms.Seek(0, SeekOrigin.Begin);
          bytes = new byte[ms.Length];
          ms.Read(bytes, 0, (int)ms.Length);
        }
        return bytes;
      }
    }

    protected override void Write(CodedOutputStream output)
    {
      lock (ScenesSyncLock)
      {
        // palette0 is written without the HasPalette0 check that fields 2 to 6 get.
        output.writeMessage(1, palette0);
        if (HasPalette1) { output.writeMessage(2, palette1); }
        if (HasPalette2) { output.writeMessage(3, palette2); }
        if (HasPalette3) { output.writeMessage(4, palette3); }
        if (HasPalette4) { output.writeMessage(5, palette4); }
        if (HasPalette5) { output.writeMessage(6, palette5); }

        // Unknown fields kept from parsing are written after the known ones, so they survive a
        // parse followed by a write.
        WriteUnknownFields(output);
      }
    }

    protected override int SerializedSize()
    {
      // The unknown-field size is fetched on every call and is never part of the memoized value.
      int unknownSize = UnknownFieldsSerializedSize;
      int size = memoizedSerializedSize;
      // This fast path runs outside the lock, and it returns the cached total only when a size has
      // been computed and no setter has run since.
      if (memoizedSerializedSize != -1 && !updated) return size + unknownSize;
      lock (ScenesSyncLock)
      {
        size = 0;
        size += CodedOutputStream.computeMessageSize(1, palette0);
        if (HasPalette1) { size += CodedOutputStream.computeMessageSize(2, palette1); }
        if (HasPalette2) { size += CodedOutputStream.computeMessageSize(3, palette2); }
        if (HasPalette3) { size += CodedOutputStream.computeMessageSize(4, palette3); }
        if (HasPalette4) { size += CodedOutputStream.computeMessageSize(5, palette4); }
        if (HasPalette5) { size += CodedOutputStream.computeMessageSize(6, palette5); }

        // The count stored here covers only the six palette fields, and unknownSize is added on
        // return.
        memoizedSerializedSize = size;
        updated = false;
      }
      return size + unknownSize;
    }

    public static Scenes ParseScenes(byte[] bytes)
    {
      return ParseScenes(CodedInputStream.newInstance(bytes));
    }
    public static Scenes ParseScenes(byte[] bytes, int offset, int length)
    {
      return ParseScenes(CodedInputStream.newInstance(bytes, offset, length));
    }
    public static Scenes ParseScenes(Stream stream)
    {
      return ParseScenes(CodedInputStream.newInstance(stream));
    }


    /// <summary>
    /// Each tag is the field number shifted left by three, ORed with wire type 2 for a
    /// length-delimited message. For example, field 1 gives 8 + 2 = 10 and field 6 gives 48 + 2 =
    /// 50. Reading stops when readTag returns 0.
    /// </summary>
    static Scenes ParseScenes(CodedInputStream input)
    {
      Scenes scenes = new Scenes();
      int tag;
      while ((tag = input.readTag()) != 0)
      {
        switch (tag)
        {
          case 10:
            {
              // Each assignment goes through the property setter, so the parsed object starts with
              // updated set and its size is computed on first use. A repeated tag replaces the
              // earlier palette.
              scenes.palette0 = input.readMessage<ThermalImagePalette>(new ThermalImagePalette.ThermalImagePaletteBuilder());
              break;
            }
          case 18:
            {
              scenes.palette1 = input.readMessage<ThermalImagePalette>(new ThermalImagePalette.ThermalImagePaletteBuilder());
              break;
            }
          case 26:
            {
              scenes.palette2 = input.readMessage<ThermalImagePalette>(new ThermalImagePalette.ThermalImagePaletteBuilder());
              break;
            }
          case 34:
            {
              scenes.palette3 = input.readMessage<ThermalImagePalette>(new ThermalImagePalette.ThermalImagePaletteBuilder());
              break;
            }
          case 42:
            {
              scenes.palette4 = input.readMessage<ThermalImagePalette>(new ThermalImagePalette.ThermalImagePaletteBuilder());
              break;
            }
          case 50:
            {
              scenes.palette5 = input.readMessage<ThermalImagePalette>(new ThermalImagePalette.ThermalImagePaletteBuilder());
              break;
            }

          default:
            {
              scenes.ParseUnknownField(tag, input);
              // Inside the while loop, continue moves straight to the next tag, the same as break
              // does for the other cases.
              continue;
            }
        }
      }
      return scenes;
    }

    /// <summary>
    /// Gives generic callers such as readMessage a way to build a Scenes from a stream, in the same
    /// way that ThermalImagePaletteBuilder is used above for each palette.
    /// </summary>
    public sealed class ScenesBuilder : MessageBuilder<Scenes>
    {
      protected override Scenes Parse(CodedInputStream input)
      {
        return Scenes.ParseScenes(input);
      }
    }
  }
}
