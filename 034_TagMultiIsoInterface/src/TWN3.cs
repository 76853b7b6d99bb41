/*
 * Reads a TWN3 reader's configuration from its EEPROM and reads, writes and locks ISO 15693
 * transponder memory one block at a time. Configuration queries call the inherited ReadEEPROM and
 * decode single bits or small bit fields from the returned bytes. Each transponder operation
 * builds a private command object and passes it to ExecuteCommand. ExecuteCommand sends the
 * object's CommandString through DoTransmitReceive and hands the reply back to the same object's
 * ParseResults, and callers then read the result properties. When a write reply starts with "N",
 * the outcome is treated as unknown and checked by reading the value back. Block data is sent in
 * reverse byte order and reversed again when read.
 */
namespace Tag.MultiIsoInterface
{
   using System;
   using System.Collections.Generic;
   using System.Linq;

   using Elronex.Extensions;

   using global::Tag.MultiIsoInterface.Elatec;
   using global::Tag.MultiIsoInterface.Exceptions;
   using global::Tag.MultiIsoInterface.ISO15693;
   using global::Tag.MultiIsoInterface.Tag;

   /// <summary>
   /// Every transponder call in this class goes through ExecuteCommand, so each command object
   /// makes exactly one request-reply exchange. Configuration calls go straight to ReadEEPROM
   /// instead.
   /// </summary>
   public class TWN3 : CommandSet, IRfidInterfaceBox
   {
      #region Constants

      /// <summary>
      /// The baud rate used to communicate with the TWN3.
      /// </summary>
      private const int BAUD_RATE = 9600;

      #endregion

      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="TWN3"/> class.
      /// </summary>
      /// <param name="portNumber">The port number to communicate with the TWN3.</param>
      /// <param name="baudRate">The default baud rate used to communicate with the TWN3.  Defaults to 9600.</param>
      public TWN3(int portNumber, int baudRate = TWN3.BAUD_RATE)
         : base(portNumber, baudRate)
      {
         // Connect runs after the base constructor has stored the port and baud rate, so a new
         // instance is already connected. Any exception from Connect propagates out of the
         // constructor.
         this.Connect();
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="TWN3"/> class.
      /// </summary>
      /// <param name="portName">Name of the port.</param>
      /// <param name="baudRate">The default baud rate used to communicate with the TWN3.  Defaults to 9600.</param>
      public TWN3(string portName, int baudRate = TWN3.BAUD_RATE)
         : base(portName, baudRate)
      {
         // Same order as the port-number constructor: base setup first, then Connect.
         this.Connect();
      }

      #endregion

      #region IRfidInterfaceBox Members

      /// <summary>
      /// Returns the device identifier.
      /// </summary>
      /// <param name="readerType">Type of the reader, not always required but overrides on a per device basis.</param>
      /// <returns><see cref="IRfidInterfaceBox"/>.</returns>
      public byte[] GetDeviceId(ReaderType readerType)
      {
         // Only the MultiISO reader type has a device id here. Every other type gets null rather
         // than an exception, so callers must check for null.
         if(readerType != ReaderType.MultiISO)
         {
            return null;
         }

         // The id is the five EEPROM bytes at addresses 0x00 to 0x04, read with one call each and
         // stored in address order. So deviceIdBytes[i] holds the byte read from address i.
         var deviceIdBytes = new byte[5];
         for(byte baseAddress = 0x00; baseAddress < 0x05; baseAddress++)
         {
            deviceIdBytes[baseAddress] = this.ReadEEPROM(baseAddress, readerType);
         }

         return deviceIdBytes;
      }

      /// <summary>
      /// Returns the reader baud rate.
      /// </summary>
      /// <param name="readerType">Type of the reader.</param>
      /// <returns><see cref="IRfidInterfaceBox"/>.</returns>
      public int GetReaderBaudRate(ReaderType readerType)
      {
         // EEPROM addresses holding the baud rate setting.
         // If the setting is unknown the default baud rate is returned.
         const byte InitialBaudRateMulti = 0x0C;
         // InitialBaudRate is the address used for every reader type other than MultiISO.
         const byte InitialBaudRate = 0x06;

         byte readVal = InitialBaudRate;
         if(readerType == ReaderType.MultiISO)
         {
            readVal = InitialBaudRateMulti;
         }

         // The stored code maps 1 to 19200, 2 to 38400, 3 to 57600 and 4 to 115200. Zero or any
         // code above 4 falls back to BAUD_RATE. Example: a MultiISO reader whose byte at 0x0C is
         // 0x03 reports 57600.
         switch(this.ReadEEPROM(readVal, readerType))
         {
            case 0x01:
               return 19200;
            case 0x02:
               return 38400;
            case 0x03:
               return 57600;
            case 0x04:
               return 115200;
            default:
               return BAUD_RATE;
         }
      }

      /// <summary>
      /// Returns the supported Protocol Configuration Map.
      /// </summary>
      /// <param name="rt">The Reader Type.</param>
      /// <returns>ProtocolConfigMap.</returns>
      public ProtocolConfigurationMap GetProtocolConfiguration(ReaderType rt)
      {
         byte read;
         // A flag is set to true only when its bit is 1. Properties a reader type does not decode
         // keep whatever default ProtocolConfigurationMap gives them.
         var protMap = new ProtocolConfigurationMap();

         if(rt == ReaderType.MultiISO)
         {
            // MultiISO settings are spread over three EEPROM bytes: 0x0B supplies bits 0, 2, 3 and
            // 7; 0x13 supplies bits 1 and 3 plus the two-bit field in bits 4-5; 0x1B supplies bits
            // 6 and 7.
            read = this.ReadEEPROM(0x0B, rt);

            if((read & 0x01) > 0)
            {
               protMap.AutoStart = true;
            }

            if((read & 0x04) > 0)
            {
               protMap.MultiTag = true;
            }

            if((read & 0x08) > 0)
            {
               protMap.NewSerialMode = true;
            }

            if((read & 0x80) > 0)
            {
               protMap.ExtendId = true;
            }

            read = this.ReadEEPROM(0x13, rt);

            if((read & 0x02) > 0)
            {
               protMap.DisableStartupMessage = true;
            }

            if((read & 0x08) > 0)
            {
               protMap.NoisyEnvironment = true;
            }

            // Example: a byte of 0x38 at 0x13 sets NoisyEnvironment from bit 3 and leaves
            // DisableStartupMessage false. Shifting gives 0x03, so the multiplier is 3. The mask
            // keeps the result in the range 0 to 3.
            read = (byte)(read >> 4);
            protMap.ResetRecoveryTimeMultiplier = read & 0x03;

            read = this.ReadEEPROM(0x1B, rt);

            if((read & 0x40) > 0)
            {
               protMap.ReqAExtId = true;
            }

            if((read & 0x80) > 0)
            {
               protMap.TagInfo = true;
            }

            // Returning here keeps the single-byte decoding below from running for MultiISO
            // readers.
            return protMap;
         }

         // Other reader types keep all five flags in the byte at 0x05, in bits 0 to 4. Example:
         // 0x13 sets AutoStart, BinaryProtocol and MultiTag.
         read = this.ReadEEPROM(0x05, rt);

         if((read & 0x01) > 0)
         {
            protMap.AutoStart = true;
         }

         if((read & 0x02) > 0)
         {
            protMap.BinaryProtocol = true;
         }

         if((read & 0x04) > 0)
         {
            protMap.ExtendId = true;
         }

         if((read & 0x08) > 0)
         {
            protMap.BinaryTimeout = true;
         }

         if((read & 0x10) > 0)
         {
            protMap.MultiTag = true;
         }

         return protMap;
      }

      /// <summary>
      /// Returns the supported Transponders Map.
      /// </summary>
      /// <param name="rt">The Reader Type.</param>
      /// <returns>TransponderMap.</returns>
      public TransponderMap GetSupportedTransponders(ReaderType rt)
      {
         var transMap = new TransponderMap();

         if(rt == ReaderType.MultiISO)
         {
            // Bits 0, 1, 2 and 4 of the byte at 0x0E select four transponder families; bit 3 and
            // the upper bits are not read. Example: 0x13 enables ISO14443A, ISO14443B and
            // ISO15693.
            byte read = this.ReadEEPROM(0x0E, rt);
            if((read & 0x01) > 0)
            {
               transMap.ISO14443A = true;
            }

            if((read & 0x02) > 0)
            {
               transMap.ISO14443B = true;
            }

            if((read & 0x04) > 0)
            {
               transMap.SRX = true;
            }

            if((read & 0x10) > 0)
            {
               transMap.ISO15693 = true;
            }

            // Picopass support is read separately, from bit 0 of the byte at 0xFE.
            read = this.ReadEEPROM(0xFE, rt);
            if((read & 0x01) > 0)
            {
               transMap.Picopass = true;
            }

            return transMap;
         }

         // Non-MultiISO readers report ISO14443A alone, without any EEPROM read.
         transMap.ISO14443A = true;

         return transMap;
      }

      /// <summary>
      /// Selects the transponder.
      /// </summary>
      /// <returns>TransponderInfo.</returns>
      /// <exception cref="TransponderException"></exception>
      public ITransponderInfo SelectTransponder()
      {
         // Wraps whatever the inherited Select returns in a Transponder. Exceptions from Select
         // propagate unchanged.
         return new Transponder(this.Select());
      }

      /// <summary>
      /// Switches the led.
      /// </summary>
      /// <param name="switchOn">if set to <c>true</c> [switch on].</param>
      public void SwitchLed(bool switchOn)
      {
      }

      #endregion

      #region Command Specific Methods

      public byte ReadDsfId(byte[] serialNumber)
      {
         // Addressed mode. The command constructor throws ArgumentNullException for a null or
         // empty serial number before anything is sent.
         var getSystemInformation = new GetSystemInformationCommand(true, serialNumber);
         this.ExecuteCommand(getSystemInformation);

         if(getSystemInformation.HasDsfId)
         {
            return getSystemInformation.DsfId;
         }

         // A reply too short to hold the DSFID leaves HasDsfId false, which is reported here as no
         // response. A reply with the error flag set already threw GeneralFailure inside
         // ParseResults.
         throw new TransponderException(TransponderException.ErrorType.NoResponseFromTransponder);
      }

      public byte ReadDsfId()
      {
         // Unaddressed variant: no serial number is placed in the request, so its data part stays
         // empty.
         var getSystemInformation = new GetSystemInformationCommand(false, null);
         this.ExecuteCommand(getSystemInformation);

         if(getSystemInformation.HasDsfId)
         {
            return getSystemInformation.DsfId;
         }

         throw new TransponderException(TransponderException.ErrorType.NoResponseFromTransponder);
      }

      public bool WriteDsfId(bool addressed, bool blocking, byte[] serialNumber, byte dsfId)
      {
         var writeCommand = new WriteDsfIdCommand(addressed, blocking, serialNumber, dsfId);
         this.ExecuteCommand(writeCommand);

         // Unknown means the reply started with "N", so the write is confirmed by reading the
         // DSFID back with an addressed request. That readback needs a non-empty serialNumber and
         // throws TransponderException when no DSFID is returned.
         if(writeCommand.WriteStatus == WriteResults.Unknown)
         {
            return this.ReadDsfId(serialNumber) == dsfId;
         }

         // Failed covers both an error flag in the status byte and a reply whose length byte is
         // zero or larger than the bytes received.
         return writeCommand.WriteStatus == WriteResults.Passed;
      }

      /// <summary>
      /// Reads all contents of a transponder.
      /// </summary>
      /// <param name="transponder">The transponder.</param>
      /// <returns>List&lt;Byte&gt;.</returns>
      public List<byte> Read(ITransponderInfo transponder)
      {
         // Blocks are read in index order, one request each, and appended. The result therefore
         // holds BlockCount × BlockSize bytes. If any block returns no data, the exception
         // discards everything read so far.
         int blockCount = transponder.BlockCount;

         var data = new List<byte>();
         for(int i = 0; i != blockCount; ++i)
         {
            data.AddRange(this.ReadDataBlock(transponder.SerialNumber, i, transponder.BlockSize));
         }

         return data;
      }

      /// <summary>
      /// Writes a byte array of (optional) length to a transponder.  Null bytes are added at the end of the supplied data to fill up the remaining blocks.  The supplied data byte collection must not be greater than transponder capacity.
      /// </summary>
      /// <param name="transponder">The transponder.</param>
      /// <param name="data">The data to write to the transponder.</param>
      /// <param name="optionSet">if set to <c>true</c> [option set].</param>
      /// <returns><c>true</c> if the write was successful, <c>false</c> otherwise.</returns>
      public bool Write(ITransponderInfo transponder, List<byte> data, bool optionSet)
      {
         int numBlocks = transponder.BlockCount;
         int blockSize = transponder.BlockSize;

         int capacity = blockSize * numBlocks;
         // The size check comes before any write, so oversized data leaves the tag unchanged.
         if(data.Count > capacity)
         {
            throw new ArgumentException("Data Array Greater than Transponder Capacity");
         }
         
         var dataArray = new List<byte>(numBlocks * blockSize);
         dataArray.AddRange(data);

         // Added Null bytes if required.
         for(int i = data.Count; i != capacity; i++)
         {
            dataArray.Add(0);
         }

         // Example: BlockSize 4 and BlockCount 3 give a capacity of 12, so 5 data bytes get seven
         // zeros appended. Block 0 receives d0-d3, block 1 receives d4 and three zeros, and block
         // 2 receives four zeros. Every block is written, including blocks the data does not
         // reach.
         int offset = 0;
         for(int blockNum = 0; blockNum != numBlocks; blockNum++)
         {
            var bytes = new byte[blockSize];
            for(int i = 0; i != bytes.Length; ++i)
            {
               bytes[i] = dataArray[offset + i];
            }

            // Stops at the first block that fails and returns false. Earlier blocks keep the new
            // content and later blocks keep their old content.
            if(!this.WriteDataBlock(transponder.SerialNumber, blockNum, bytes, optionSet))
            {
               return false;
            }

            offset += blockSize;
         }

         return true;
      }

      /// <summary>
      /// Writes a byte array of (optional) length to a transponder.  Null bytes are added at the end of the supplied data to fill up the remaining blocks.  The supplied data byte collection must not be greater than transponder capacity.
      /// </summary>
      /// <param name="transponder">The transponder.</param>
      /// <param name="data">The data.</param>
      /// <param name="optionSet">if set to <c>true</c> [option set].</param>
      /// <returns><c>true</c> if the write was successful, <c>false</c> otherwise.</returns>
      public bool WriteAndLock(ITransponderInfo transponder, List<byte> data, bool optionSet)
      {
         // Writes from the first unlocked block to the last block, then locks. Locking starts only
         // after every write succeeds, so a failed write leaves nothing newly locked.
         int numBlocks = transponder.BlockCount;
         int blockSize = transponder.BlockSize;

         int capacity = blockSize * numBlocks;
         int maxCapacity = blockSize * numBlocks;
         if(data.Count > maxCapacity)
         {
            throw new ArgumentException("Data Array Greater than Transponder Capacity");
         }

         // Get the first unlocked block.
         int firstUnlockedBlockIndex = this.FindFirstUnlockedBlockIndex(transponder);

         // Get tag remaining capacity from Block Selected.
         int remainingCapacity = capacity - (blockSize * firstUnlockedBlockIndex);
         // The second check limits the data to the blocks from the first unlocked one onward. The
         // first check only compares against the full tag size.
         if(data.Count > remainingCapacity)
         {
            throw new ArgumentException("Data Array Greater than Transponder Capacity");
         }

         var dataArray = new List<byte>(remainingCapacity);
         dataArray.AddRange(data);

         // Add Null bytes if required.
         for (int i = data.Count; i != remainingCapacity; i++)
         {
            dataArray.Add(0);
         }

         // Determine how many blocks to lock.
         int numBlocksToLock = (int)Math.Ceiling((double)data.Count / blockSize);

         // Example: BlockSize 4 and BlockCount 8, with blocks 0 and 1 locked, give a first
         // unlocked index of 2 and 24 free bytes. Ten data bytes get 14 zeros appended, blocks 2-7
         // are written, and Ceiling(10 / 4) = 3 blocks (2, 3 and 4) are locked. offset starts at 0
         // because dataArray begins at the first unlocked block.
         int offset = 0;
         for(int blockNum = firstUnlockedBlockIndex; blockNum != numBlocks; blockNum++)
         {
            var bytes = new byte[blockSize];
            for(int i = 0; i != bytes.Length; ++i)
            {
               bytes[i] = dataArray[offset + i];
            }

            if(!this.WriteDataBlock(transponder.SerialNumber, blockNum, bytes, optionSet))
            {
               return false;
            }

            offset += blockSize;
         }

         // The loop visits every remaining block but locks only while the counter is positive.
         // Empty data therefore locks nothing. A failed lock returns false, and blocks locked
         // before it stay locked.
         for(int blockNum = firstUnlockedBlockIndex; blockNum != numBlocks; blockNum++)
         {
            if(numBlocksToLock > 0)
            {
               if(!this.LockDataBlock(blockNum))
               {
                  return false;
               }

               numBlocksToLock--;
            }
         }

         return true;
      }

      /// <summary>
      /// Determines the number of free bytes on the transponder.
      /// </summary>
      /// <param name="transponder">The transponder.</param>
      /// <returns>The number of free bytes.</returns>
      public int GetAvailableBytes(ITransponderInfo transponder)
      {
         int numBlocks = transponder.BlockCount;
         int blockSize = transponder.BlockSize;
         int capacity = blockSize * numBlocks;

         // Free bytes are counted from the first unlocked block to the end. Example: 8 blocks of 4
         // bytes with index 2 give 24. When the scan finds no unlocked block, the index is 0 and
         // the result equals the full capacity.
         int firstUnlockedBlockIndex = this.FindFirstUnlockedBlockIndex(transponder);
         return capacity - (blockSize * firstUnlockedBlockIndex);
      }

      /// <summary>
      /// Writes the specified byte collection after last locked block.  Null bytes are added at the end of the supplied data to fill up the remaining blocks.  
      /// The supplied data byte collection must not be greater than transponder capacity - count of locked blocks.
      /// </summary>
      /// <param name="transponder">The transponder.</param>
      /// <param name="data">The data to write to the transponder.</param>
      /// <param name="optionSet">if set to <c>true</c> [option set].</param>
      /// <returns><c>true</c> if the write was successful, <c>false</c> otherwise.</returns>
      public bool WriteAfterLockedBlocks(ITransponderInfo transponder, List<byte> data, bool optionSet)
      {
         int numBlocks = transponder.BlockCount;
         int blockSize = transponder.BlockSize;
         int capacity = blockSize * numBlocks;

         // Uses the same scan and capacity rule as WriteAndLock but never locks. Blocks before the
         // first unlocked one are never written.
         int firstUnlockedBlockIndex = this.FindFirstUnlockedBlockIndex(transponder);
         int remainingCapacity = capacity - blockSize * firstUnlockedBlockIndex;

         if(data.Count > remainingCapacity)
         {
            throw new ArgumentException("Data Array Greater than Transponder Capacity");
         }

         var dataArray = new List<byte>(remainingCapacity);
         dataArray.AddRange(data);

         // Add Null bytes if required.
         for(int i = data.Count; i != remainingCapacity; i++)
         {
            dataArray.Add(0);
         }

         int offset = 0;
         // Writes every block from the first unlocked one to the end, padding included, and stops
         // with false at the first failure.
         for(int blockNum = firstUnlockedBlockIndex; blockNum != numBlocks; blockNum++)
         {
            var bytes = new byte[blockSize];
            for(int i = 0; i != bytes.Length; ++i)
            {
               bytes[i] = dataArray[offset + i];
            }

            if(!this.WriteDataBlock(transponder.SerialNumber, blockNum, bytes, optionSet))
            {
               return false;
            }

            offset += blockSize;
         }

         return true;
      }

      #endregion

      #region Private Methods

      /// <summary>
      /// Writes the data block.
      /// </summary>
      /// <param name="id">The id.</param>
      /// <param name="blockIndex">Index of the block.</param>
      /// <param name="data">The data.</param>
      /// <param name="optionSet">if set to <c>true</c> [option set].</param>
      /// <returns><c>true</c> if block was written, <c>false</c> otherwise.</returns>
      private bool WriteDataBlock(byte[] id, int blockIndex, byte[] data, bool optionSet)
      {
         // Always sent in addressed mode with the serial number, so a null or empty id throws
         // ArgumentNullException from the command constructor.
         var writeBlockCommand = new WriteBlockCommand(true, id, blockIndex, data, optionSet);
         this.ExecuteCommand(writeBlockCommand);

         if(writeBlockCommand.WriteStatus == WriteResults.Failed)
         {
            return false;
         }

         if(writeBlockCommand.WriteStatus == WriteResults.Unknown)
         {
            // Read the data we just wrote if command status is unknown.
            byte[] bytes = this.ReadDataBlock(id, blockIndex, data.Length);
            // The indexed Where compares the written and read-back bytes position by position. The
            // method returns true only when no position differs. If the readback returns no data,
            // ReadDataBlock throws instead of this returning false.
            return !data.Where((t, temp) => bytes[temp] != t).Any();
         }

         return true;
      }

      /// <summary>
      /// Reads the data block.
      /// </summary>
      /// <param name="id">The id.</param>
      /// <param name="blockIndex">Index of the block.</param>
      /// <param name="blockSize">Size of the block.</param>
      /// <returns>System.Byte[].</returns>
      /// <exception cref="TransponderException"></exception>
      private byte[] ReadDataBlock(byte[] id, int blockIndex, int blockSize)
      {
         var readBlockCommand = new ReadBlockCommand(id, blockIndex, blockSize);

         this.ExecuteCommand(readBlockCommand);

         // HasData is false when the status byte has the error flag set or the reply is too short
         // for blockSize data bytes. Both cases become a TransponderException with a message.
         if(!readBlockCommand.HasData)
         {
            throw new TransponderException(TransponderException.ErrorType.NoResponseFromTransponder, "Transponder returned null data while reading");
         }

         return readBlockCommand.ReadData;
      }

      /// <summary>
      /// Locks the data block.
      /// </summary>
      /// <param name="blockIndex">Index of the block.</param>
      /// <returns><c>true</c> if the block was locked, <c>false</c> otherwise.</returns>
      private bool LockDataBlock(int blockIndex)
      {
         // The lock request carries no serial number and is not addressed, so the block index is
         // its only data byte. Success comes from the status byte of the reply.
         var lockCommand = new LockBlockCommand(null, false, blockIndex);
         this.ExecuteCommand(lockCommand);

         return lockCommand.LockedSuccessfully;
      }

      /// <summary>
      /// Finds the first unlocked block.
      /// </summary>
      /// <param name="transponder">The transponder.</param>
      /// <returns>Int.</returns>
      private int FindFirstUnlockedBlockIndex(ITransponderInfo transponder)
      {
         int numBlocks = transponder.BlockCount;

         // Get the next unlocked Block to Lock.  Returns the first block if all blocks are locked.
         int firstUnlockedBlockIndex = 0;

         // Sends one lock-state query per block, in order, and stops at the first unlocked block.
         // With n locked leading blocks this costs n + 1 exchanges. Any error reply throws and
         // aborts the scan.
         for(int blockCount = 0; blockCount != numBlocks; blockCount++)
         {
            var isLockedCheck = new CheckIfBlockLockedCommand(transponder.SerialNumber, blockCount, transponder.BlockSize);
            this.ExecuteCommand(isLockedCheck);

            if(!isLockedCheck.IsLocked)
            {
               firstUnlockedBlockIndex = blockCount;
               break;
            }
         }


         return firstUnlockedBlockIndex;
      }

      /// <summary>
      /// Unknown is 0, the enum's default. Parsers set it when a reply starts with "N", and callers
      /// respond by reading the value back.
      /// </summary>
      private enum WriteResults
      {
         Unknown = 0,

         Passed = 1,

         Failed = 2
      }

      /// <summary>
      /// The command object carries both the request and the parsed result, so callers read its
      /// properties only after this returns. Exceptions from ParseResults propagate to the caller.
      /// </summary>
      private void ExecuteCommand(IRfidCommand command)
      {
         string commandString = command.CommandString;

         // RX
         string results = this.DoTransmitReceive(commandString);
         command.ParseResults(results);
      }

      #endregion

      // ReSharper disable once ClassTooBig
      private class LockBlockCommand : Generic15693Command
      {
         /// <summary>
         /// Opcode 0x22. The serial number is sent in reversed byte order. Only the low eight bits
         /// of blockIndex are sent, so block 256 becomes 0.
         /// </summary>
         public LockBlockCommand(byte[] id, bool addressed, int blockIndex)
            : base(0x22)
         {
            var addressFlag = TransponderRequestMode.AddressFlag.Reset;
            if(addressed)
            {
               addressFlag = TransponderRequestMode.AddressFlag.Set;
               if((id == null) || (id.Length == 0))
               {
                  throw new ArgumentNullException("serialNumber", "Addressed Mode: Transponder Serial Number cannot be NULL.");
               }
            }

            var dataBytes = new List<byte>();
            if(addressed)
            {
               dataBytes.AddRange(id);
               dataBytes.Reverse();
            }

            dataBytes.Add((byte)(blockIndex & 0xFF));

            this.Flags = TransponderRequestMode.GetRequestFlags(addressed ? TransponderRequestMode.SelectFlag.Set : TransponderRequestMode.SelectFlag.Reset, addressFlag, TransponderRequestMode.OptionFlag.Reset, TransponderRequestMode.ProtocolExtensionFlag.Reset, TransponderRequestMode.SubCarrierFlag.Reset, TransponderRequestMode.DataRateFlag.Set);
            this.Data = dataBytes.ToArray();
         }

         public bool LockedSuccessfully { get; private set; }

         public override void ParseResults(string results)
         {
            if(string.IsNullOrEmpty(results))
            {
               throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
            }

            // After the empty check, the inherited ValidateResponse runs on the raw reply. An
            // odd-length reply is then rejected before ToBinary converts it.
            CommandSet.ValidateResponse(results);
            if((results.Length % 2) != 0)
            {
               throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
            }

            byte[] rx = results.ToBinary();

            // rx[0] gives the number of bytes that follow it. If it claims more than were
            // received, the lock is reported as failed rather than thrown. Otherwise, a clear bit
            // 0 in the status byte rx[1] means success.
            if(rx[0] > rx.Length - 1)
            {
               this.LockedSuccessfully = false;
               return;
            }

            byte status = rx[1];
            this.LockedSuccessfully = (status & this.ErrorFlag) == 0;
         }
      }

      /// <summary>
      /// Opcode 0x29. In addressed mode the reversed serial number comes before the DSFID byte;
      /// otherwise the DSFID is the only data byte.
      /// </summary>
      private class WriteDsfIdCommand : Generic15693Command
      {
         public WriteDsfIdCommand(bool addressed, bool blocking, IEnumerable<byte> id, byte dsfId)
            : base(0x29)
         {
            if(addressed && id == null)
            {
               throw new ArgumentNullException("serialNumber", "Addressed Mode: Transponder Serial Number cannot be NULL.");
            }

            var dataBytes = new List<byte>();
            if(addressed)
            {
               dataBytes.AddRange(id);
               dataBytes.Reverse();
            }

            dataBytes.Add(dsfId);

            this.Flags = TransponderRequestMode.GetRequestFlags(addressed ? TransponderRequestMode.SelectFlag.Set : TransponderRequestMode.SelectFlag.Reset, addressed ? TransponderRequestMode.AddressFlag.Reset : TransponderRequestMode.AddressFlag.Set, blocking ? TransponderRequestMode.OptionFlag.Reset : TransponderRequestMode.OptionFlag.Set, TransponderRequestMode.ProtocolExtensionFlag.Reset, TransponderRequestMode.SubCarrierFlag.Reset, TransponderRequestMode.DataRateFlag.Set);
            this.Data = dataBytes.ToArray();
         }

         public WriteResults WriteStatus { get; private set; }

         public override void ParseResults(string results)
         {
            if(string.IsNullOrEmpty(results))
            {
               throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
            }

            // The "N" check comes before ValidateResponse, so such a reply is never validated and
            // becomes Unknown. WriteDsfId then confirms the write by reading the DSFID back.
            if(results.StartsWith("N"))
            {
               // Call back.
               this.WriteStatus = WriteResults.Unknown;
               return;
            }

            CommandSet.ValidateResponse(results);
            if((results.Length % 2) != 0)
            {
               throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
            }

            byte[] rx = results.ToBinary();

            int length = rx[0];
            // A length of zero also counts as Failed, since no status byte is counted. Example:
            // the reply "0100" gives length 1 and status 0, so the result is Passed.
            if(length > rx.Length - 1 || length == 0)
            {
               this.WriteStatus = WriteResults.Failed;
               return;
            }

            byte status = rx[1];
            this.WriteStatus = (status & this.ErrorFlag) == 0 ? WriteResults.Passed : WriteResults.Failed;
         }
      }

      /// <summary>
      /// Opcode 0x21. The request data is the reversed serial number, one block-number byte and the
      /// block data in reversed order.
      /// </summary>
      private class WriteBlockCommand : Generic15693Command
      {
         public WriteBlockCommand(bool addressed, byte[] id, int blockNumber, byte[] blockData, bool optionSet)
            : base(0x21)
         {
            var addressedMode = TransponderRequestMode.AddressFlag.Reset;
            if(addressed)
            {
               addressedMode = TransponderRequestMode.AddressFlag.Set;
               if((id == null) || (id.Length == 0))
               {
                  throw new ArgumentNullException("serialNumber", "Addressed Mode: Transponder Serial Number cannot be NULL.");
               }
            }

            var dataBytes = new List<byte>();
            // The serial number is included whenever id is non-null, even when addressed is false.
            if(id != null)
            {
               dataBytes.AddRange(id);
               dataBytes.Reverse();
            }

            dataBytes.Add((byte)(blockNumber & 0xFF));

            // Need to reverse the data bytes.
            for(int i = blockData.Length - 1; i >= 0; i--)
            {
               // Example: block data 11 22 33 44 is sent as 44 33 22 11 after the block number.
               // ReadBlockCommand reverses it again on reading.
               dataBytes.Add(blockData[i]);
            }

            this.Flags = TransponderRequestMode.GetRequestFlags(addressed ? TransponderRequestMode.SelectFlag.Set : TransponderRequestMode.SelectFlag.Reset, addressedMode, optionSet ? TransponderRequestMode.OptionFlag.Reset : TransponderRequestMode.OptionFlag.Set, TransponderRequestMode.ProtocolExtensionFlag.Reset, TransponderRequestMode.SubCarrierFlag.Reset, TransponderRequestMode.DataRateFlag.Set);
            this.Data = dataBytes.ToArray();
         }

         public WriteResults WriteStatus { get; private set; }

         public override void ParseResults(string results)
         {
            if(string.IsNullOrEmpty(results))
            {
               throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
            }

            if(results.StartsWith("N"))
            {
               // Call back.
               this.WriteStatus = WriteResults.Unknown;
               return;
            }

            CommandSet.ValidateResponse(results);
            if((results.Length % 2) != 0)
            {
               throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
            }

            byte[] rx = results.ToBinary();

            // Failed is assigned first, so a reply whose length byte exceeds what arrived ends as
            // Failed.
            this.WriteStatus = WriteResults.Failed;
            if(rx[0] > rx.Length - 1)
            {
               return;
            }

            byte status = rx[1];
            this.WriteStatus = (status & this.ErrorFlag) == 0 ? WriteResults.Passed : WriteResults.Failed;
         }
      }

      /// <summary>
      /// Opcode 0x2B. The only value taken from the reply is the DSFID.
      /// </summary>
      private class GetSystemInformationCommand : Generic15693Command
      {
         public GetSystemInformationCommand(bool addressed, byte[] id)
            : base(0x2B)
         {
            var addressFlag = TransponderRequestMode.AddressFlag.Reset;
            if(addressed)
            {
               addressFlag = TransponderRequestMode.AddressFlag.Set;
               if((id == null) || (id.Length == 0))
               {
                  throw new ArgumentNullException("serialNumber", "Addressed Mode: Transponder Serial Number cannot be NULL.");
               }
            }

            var dataBytes = new List<byte>();
            if(id != null)
            {
               dataBytes.AddRange(id);
               dataBytes.Reverse();
            }

            Flags = TransponderRequestMode.GetRequestFlags(addressed ? TransponderRequestMode.SelectFlag.Set : TransponderRequestMode.SelectFlag.Reset, addressFlag, TransponderRequestMode.OptionFlag.Reset, TransponderRequestMode.ProtocolExtensionFlag.Reset, TransponderRequestMode.SubCarrierFlag.Reset, TransponderRequestMode.DataRateFlag.Set);
            // Data is assigned only in addressed mode. In unaddressed mode a non-null id is still
            // not sent, and Data stays the empty array from the base constructor.
            if(addressed)
            {
               Data = dataBytes.ToArray();
            }
         }

         public bool HasDsfId { get; private set; }

         public byte DsfId { get; private set; }

         public override void ParseResults(string results)
         {
            if(string.IsNullOrEmpty(results))
            {
               throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
            }

            CommandSet.ValidateResponse(results);
            if((results.Length % 2) != 0)
            {
               throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
            }

            byte[] rx = results.ToBinary();

            // A length byte below 12 means no DSFID is present, and the DSFID is taken from
            // rx[11]. An error flag throws instead of clearing HasDsfId.
            if(rx[0] < 12)
            {
               HasDsfId = false;
               return;
            }

            byte status = rx[1];
            if((status & this.ErrorFlag) != 0)
            {
               throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
            }

            DsfId = rx[11];
            HasDsfId = true;
         }
      }

      /// <summary>
      /// Opcode 0x20, always addressed. mBlockSize tells the parser how many data bytes to take
      /// from the reply.
      /// </summary>
      private class ReadBlockCommand : Generic15693Command
      {
         private readonly int mBlockSize;

         public ReadBlockCommand(byte[] id, int blockNumber, int blockSize)
            : base(0x20)
         {
            this.mBlockSize = blockSize;
            if((id == null) || (id.Length == 0))
            {
               throw new ArgumentNullException("serialNumber", "Addressed Mode: Transponder Serial Number cannot be NULL.");
            }

            var dataBytes = new List<byte>();
            dataBytes.AddRange(id);
            dataBytes.Reverse();

            dataBytes.Add((byte)(blockNumber & 0xFF));

            this.Flags = TransponderRequestMode.GetRequestFlags(TransponderRequestMode.SelectFlag.Reset, TransponderRequestMode.AddressFlag.Set, TransponderRequestMode.OptionFlag.Reset, TransponderRequestMode.ProtocolExtensionFlag.Reset, TransponderRequestMode.SubCarrierFlag.Reset, TransponderRequestMode.DataRateFlag.Set);
            this.Data = dataBytes.ToArray();
         }

         public bool HasData { get; private set; }

         public byte[] ReadData { get; private set; }

         public override void ParseResults(string results)
         {
            if(string.IsNullOrEmpty(results))
            {
               throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
            }

            CommandSet.ValidateResponse(results);

            if((results.Length % 2) != 0)
            {
               throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
            }

            byte[] rx = results.ToBinary();

            // A length byte larger than the data received throws here. The lock and write parsers
            // report failure instead in that case.
            if((rx[0] > rx.Length - 1))
            {
               throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
            }

            // ReadData is allocated before the status check, so it holds zeros whenever HasData
            // ends false.
            this.ReadData = new byte[this.mBlockSize];
            byte status = rx[1];
            if(((status & this.ErrorFlag) == 0) && (rx.Length >= 2 + this.mBlockSize))
            {
               for(int i = 0; i < this.mBlockSize; i++)
               {
                  // Example with blockSize 4: ReadData[0] = rx[5], ReadData[1] = rx[4],
                  // ReadData[2] = rx[3] and ReadData[3] = rx[2]. This undoes the reversal
                  // WriteBlockCommand applies.
                  this.ReadData[i] = rx[1 + this.mBlockSize - i];
               }

               this.HasData = true;
            }
            else
            {
               this.HasData = false;
            }
         }
      }

      /// <summary>
      /// Uses the same opcode, 0x20, as ReadBlockCommand but with the option flag set. Its result
      /// is the lock-state byte that follows the status byte.
      /// </summary>
      private class CheckIfBlockLockedCommand : Generic15693Command
      {
         public CheckIfBlockLockedCommand(byte[] id, int blockNumber, int blockSize)
            : base(0x20)
         {
            if((id == null) || (id.Length == 0))
            {
               throw new ArgumentNullException("serialNumber", "Addressed Mode: Transponder Serial Number cannot be NULL.");
            }

            var dataBytes = new List<byte>();
            dataBytes.AddRange(id);
            dataBytes.Reverse();

            dataBytes.Add((byte)(blockNumber & 0xFF));

            this.Flags = TransponderRequestMode.GetRequestFlags(TransponderRequestMode.SelectFlag.Reset, TransponderRequestMode.AddressFlag.Set, TransponderRequestMode.OptionFlag.Set, TransponderRequestMode.ProtocolExtensionFlag.Reset, TransponderRequestMode.SubCarrierFlag.Reset, TransponderRequestMode.DataRateFlag.Set);
            this.Data = dataBytes.ToArray();
         }

         public bool IsLocked { get; private set; }

         public override void ParseResults(string results)
         {
            if(string.IsNullOrEmpty(results))
            {
               throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
            }

            CommandSet.ValidateResponse(results);

            if((results.Length % 2) != 0)
            {
               throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
            }

            byte[] rx = results.ToBinary();

            int length = rx[0];
            // The length byte must be at least 2 so that both the status byte and the lock-state
            // byte are counted. Every rejected reply throws, which aborts
            // FindFirstUnlockedBlockIndex and its callers.
            if((length > rx.Length - 1) || (length < 2))
            {
               throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
            }

            byte status = rx[1];
            if((status & this.ErrorFlag) != 0)
            {
               throw new TransponderException(TransponderException.ErrorType.GeneralFailure);
            }

            byte lockState = rx[2];
            // Any non-zero lock-state byte counts as locked.
            this.IsLocked = lockState != 0;
         }
      }

      /// <summary>
      /// This is the contract ExecuteCommand relies on: produce the request string, then parse the
      /// reply into the same object.
      /// </summary>
      private interface IRfidCommand
      {
         string CommandString { get; }

         void ParseResults(string results);
      }

      /// <summary>
      /// Holds the opcode, flags and data of one request. Derived constructors fill Flags and Data.
      /// Derived parsers test the status byte against ErrorFlag.
      /// </summary>
      private abstract class Generic15693Command : IRfidCommand
      {
         protected Generic15693Command(byte command)
         {
            this.Command = command;
            // Starting with an empty array lets CommandString format even when a derived class
            // never assigns Data.
            this.Data = new byte[0];
         }

         public string CommandString
         {
            get
            {
               // The leading length field is Data.Length + 2 in two hex digits. Example: an 8-byte
               // serial number plus a block byte is 9 data bytes, giving "0B". The flags, opcode
               // and data follow as produced by ToHex.
               return string.Format("t{0}0F{1}{2}{3}", (this.Data.Length + 2).ToString("X2"), this.Flags.ToHex(), this.Command.ToHex(), this.Data.ToHex());
            }
         }

         protected byte Flags { get; set; }
         protected byte[] Data { get; set; }

         private byte Command { get; set; }

         protected byte ErrorFlag
         {
            // Bit 0 of the reply's status byte signals an error.
            get { return 1; }
         }

         public abstract void ParseResults(string results);
      }

   }
}
