/*
 * Turns S-record text into address-prefixed frames for writing firmware. GetContiguous merges data
 * records whose addresses follow on from each other into blocks of hex text. TransmissionUnits
 * slices each block into frames no larger than maxTransmissionUnitSize. Each frame is a 4-byte
 * little-endian start address followed by its data bytes. The reader is shared state:
 * PercentComplete reports its position, Reset rewinds it and Close disposes it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Elronex.Extensions;
using Elronex.Serialization;
using SRecordEncrypter;

namespace Bootloader
{
  public class FirmwareStream
  {
    private readonly SRecordReader recordReader;
    private readonly int maxTransmissionUnitSize;
    private readonly string pattern;

    public double PercentComplete
    {
      // Gives a fraction rather than a percentage: 250 read of 1000 gives 0.25.
      get { return ((double)recordReader.CurrentLength / recordReader.Length); }
    }
    
    public FirmwareStream(SRecordReader recordReader, int maxTransmissionUnitSize, string pattern)
    {
      this.recordReader = recordReader;
      this.maxTransmissionUnitSize = maxTransmissionUnitSize;
      this.pattern = pattern;
    }

    /// <summary>
    /// Address is the byte address of the first data byte, and Memory holds that data as hex text,
    /// two characters per byte.
    /// </summary>
    public class ContiguousMemory
    {
      public UInt32 Address;
      public StringBuilder Memory;
    }

    /// <summary>
    /// Produces an enumerable of contiguous memory blocks out of the validated s-records input.
    /// </summary>
    /// <param name="srecords">Validated s-records input</param>
    /// <returns>Outputs an enumerable object of contiguous memory blocks</returns>
    internal IEnumerable<ContiguousMemory> GetContiguous(IEnumerable<string> srecords)
    {
      UInt32 startAddress = 0;
      StringBuilder memory = new StringBuilder();
      // State 1 only covers the first record, which has no block to extend yet; every later record
      // is handled in state 2.
      int state = 1;

      // Only the records that Srec.SrecDataRecords selects with pattern are grouped. If none are
      // selected, memory stays empty and nothing is yielded.
      foreach (var record in Srec.SrecDataRecords(srecords, pattern))
      {
        switch (state)
        {
          case 1:
            startAddress = Srec.SrecAddress(record);
            memory = new StringBuilder();
            memory.Append(Srec.SrecDataPart(record));
            state = 2;
            break;

          case 2:
            // Two hex characters make one byte. A block starting at 0x1000 holding 32 characters
            // ends at 0x1010, so only a record at 0x1010 extends it.
            var contiguousAddress = memory.Length/2 + startAddress;
            var currentAddress = Srec.SrecAddress(record);
            if (contiguousAddress == currentAddress)
            {
              memory.Append(Srec.SrecDataPart(record));
            }
            else
            {
              // On a gap or overlap, the finished block is yielded and the current record starts a
              // new one.
              yield return new ContiguousMemory {Address = startAddress, Memory = memory};
              startAddress = Srec.SrecAddress(record);
              memory = new StringBuilder();
              memory.Append(Srec.SrecDataPart(record));
            }
            break;
        }
      }

      // The last block is never closed by a gap inside the loop, so it is yielded here.
      if (memory.Length != 0)
      {
        yield return new ContiguousMemory { Address = startAddress, Memory = memory };
      }
    }

    public IEnumerable<byte[]> TransmissionUnits()
    {
      foreach (var contiguous in GetContiguous(recordReader.AllLines()))
      {

        // Counts hex characters after reserving 4 bytes for the address: MTU 64 gives 128 - 8 =
        // 120 characters, i.e. 60 data bytes, for a 64-byte frame.
        var dataBytes = maxTransmissionUnitSize*2 - 4*2;// *2 for 4 bit nibbles -> 8 bit bytes
        var indexMemory = 0;
        var startAddress = contiguous.Address;
        // A do-while yields at least one frame per block, even when the block is shorter than one
        // frame.
        do
        {

          // The last slice takes only what is left. For 300 characters at 120 per frame, the
          // slices are 120, 120 and 60.
          var length = dataBytes < contiguous.Memory.Length - indexMemory
                         ? dataBytes
                         : contiguous.Memory.Length - indexMemory;
          var data = contiguous.Memory.ToString(indexMemory, length).ToBinary();

          var frame = new byte[4 /* address bytes */ + data.Length];
          // Advances by bytes, not characters: a 120-character slice moves the address on by 60.
          var nextAddress = (uint)(startAddress + length / 2); // div by 2 --> 4 bit nibbles -> 8 bit bytes

         var addressBytes = BinaryConverter.GetBytes(
            startAddress,
            ByteOrder.LittleEndian);

          Buffer.BlockCopy(addressBytes, 0, frame, 0, 4);
          Buffer.BlockCopy(data, 0, frame, 4, data.Length);

          indexMemory    += length;
          startAddress   =  nextAddress;
          yield return frame;
        } while (indexMemory < contiguous.Memory.Length);
      
      }
    }

    public void Reset()
    {
      recordReader.Reset();
    }

    public void Close()
    {
      recordReader.Dispose();
    }
  }
}
