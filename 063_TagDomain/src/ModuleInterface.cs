using System;
using System.Collections.Generic;
using Tag.Domain.Factories;
using Tag.Domain.Tags;
using Tag.Domain.TagMessages;
using Tag.MultiIsoInterface;
using Tag.MultiIsoInterface.Elatec;
using Tag.MultiIsoInterface.Exceptions;

namespace Tag.Domain
{
	/// <summary>
	/// Facade over one reader module; every call that talks to a tag first checks the connection,
	/// so a missing reader surfaces as a CommunicationException before any tag command is sent.
	/// </summary>
	public sealed class ModuleInterface : IInternalModuleInterface
	{
		private readonly IRfidInterfaceBox mInterfaceBox;
		private readonly ITransponderFactory mTransponderFactory;


		/// <summary>
		/// Internal so instances are only built by the module factory, which pairs the box with the
		/// transponder factory used to wrap selected tags.
		/// </summary>
		internal ModuleInterface(IRfidInterfaceBox rfidInterfaceBox, ITransponderFactory transponderFactory)
		{
			mInterfaceBox = rfidInterfaceBox;
			mTransponderFactory = transponderFactory;
		}



		#region Implementation of ICommandSet

		// defined in IRfidInterfaceBox ICommandSet interface
		public string PortName
		{
			get { return mInterfaceBox.PortName; }
		}

		// defined in IRfidInterfaceBox ICommandSet interface
		public int PortNumber
		{
			get { return mInterfaceBox.PortNumber; }
		}
		#endregion

		#region Implementation of IRfidInterfaceBox Tag Reader

		public byte[] InterfaceBoxDeviceId
		{
			get
			{
				CheckConnection();
				return mInterfaceBox.GetDeviceId(ReaderType.RfidModule);
			}
		}

		public byte StationId
		{
			get
			{
				CheckConnection();
				return mInterfaceBox.GetStationId();
			}
		}

		public int BaudRate
		{
			get
			{
				CheckConnection();
				return mInterfaceBox.GetReaderBaudRate(ReaderType.RfidModule);
			}
		}

		///<summary>
		///Gets the interface box information.
		///</summary>
		///<returns>The firmware information for the connected interface box.</returns>
		///<exception cref="CommunicationException">Thrown when there is no interface box connected.</exception>
		public ModuleInfo InterfaceBoxInfo
		{
			get
			{
				CheckConnection();
				return mInterfaceBox.GetFirmwareVersion(mInterfaceBox.GetDeviceId(ReaderType.RfidModule));
			}
		}

		public bool IsConnected
		{
			get { return mInterfaceBox.IsConnected; }
		}

        /// <summary>
        /// Reports false rather than throwing when no tag is in the field, but a dropped connection
        /// still throws because only TransponderException is caught.
        /// </summary>
        public bool IsTransponderPresent
        {
            // No connection check here, unlike the other tag calls, so the box decides what
            // happens when unplugged.
            get
            {
                try
                {
                    return mInterfaceBox.SelectTransponder() != null;
                }
                catch (TransponderException)
                {
                    return false;
                }
            }  
        }
		#endregion
		#region Implementation of rfid interface box Tag Functions

		///<summary>
		/// Sends a command to the module to read the  serial number (UID) of the in antenna field
		/// transponder and returns that value if found. Otherwise a 'TransponderException' 
		/// is thrown.
		///</summary>		
		///<returns>the serial number of the UID of the in antenna field transponder</returns>
		/// <remarks>This method does not set the transponders state and therefore is usually used to check
		/// whether a transponder is in the reader field or not.
		///</remarks>
		///<exception cref="CommunicationException">Thrown when the device is not connected.</exception>
		///<exception cref="TransponderException">Thrown when no valid transponder found.</exception>
		public ITransponder SelectTransponder()
		{
			CheckConnection();
			// The factory picks the transponder class (TagIt or S12) from the selected tag's info,
			// so the result's write behaviour depends on the tag type.
			return mTransponderFactory.CreateTransponder(this, mInterfaceBox.SelectTransponder());
		}

		/// <summary>
		/// Does not check the connection first.
		/// </summary>
		public void SwitchLed(bool switchOn)
		{
			mInterfaceBox.SwitchLed(switchOn);
		}

		///<summary>
		/// Reads the dsfId and the memory of the transponder and converts the read bytes into the tag content.
		///</summary>
		///<exception cref="CommunicationException">Thrown when the device is not connected.</exception>
		///<returns>The tag content that was read from the transponder.</returns>
		///<exception cref="TransponderException">Thrown when no valid transponder found. </exception>
		public ITagContent Read(ITransponder transponder)
		{
			CheckConnection();

			// The DSF ID is read before the memory because it tells the factory which content
			// format to parse the bytes with.
			var dsf = mInterfaceBox.ReadDsfId(transponder.TransponderInfo.SerialNumber);
			var bytes = mInterfaceBox.Read(transponder.TransponderInfo);
			return mTransponderFactory.CreateTagContents(dsf, bytes);
		}




		///<summary>
		/// Writes the transponder content given in the parameter and appends the optionSet as the 
		/// option set. It set the transponders state and therefore cannot be used as a method to check if
		/// a transponder is in the reader field or not. Use select tag for that.
		///</summary>
		///<param name="transponder">The transponder to write</param>
		///<param name="content">The content to write.</param>
		///<param name="optionSet">An option set to turn on blocking or other options.</param>
		///<returns>Returns if the Writing succeeded.</returns>
		/// <remarks>It is assumed that the transponder has already been selected via the 'SelectTransponder' 
		/// method. If not, then this method will return false.</remarks>
		///<exception cref="CommunicationException">Thrown when the device is not connected.</exception>
		///<exception cref="TransponderException">Thrown when no valid transponder found.</exception>
		public bool Write(ITransponder transponder, ITagContent content, bool optionSet)
		{
			// Serialising can throw from inside the content's own message code; wrapping it as
			// ArgumentException keeps it apart from reader and tag errors.
			CheckConnection();
			List<byte> payload;
			try
			{
				payload = content.TagTypePayload;
			}
			catch (Exception e)
			{
				throw new ArgumentException("Could not serialize tag content", e);
			}
			// A false return means the box did not complete the write; exceptions are kept for
			// connection and tag faults.
			return mInterfaceBox.Write(transponder.TransponderInfo, payload, optionSet);
		}


		///<summary>
		/// Sets all the data on the tag, writes the data to the specified tag, and then locks all the blocks that were set with this method.
		///</summary>
		///<param name="transponder">The transponder to write</param>
		///<param name="content">The content to write.</param>
		///<param name="optionSet">An option set to turn on blocking or other options.</param>
		///<returns>Returns if the Writing succeeded.</returns>
		/// <remarks>It is assumed that the transponder has already been selected via the 'SelectTransponder' 
		/// method. If not, then this method will return false.</remarks>
		///<exception cref="CommunicationException">Thrown when the device is not connected.</exception>
		///<exception cref="TransponderException">Thrown when no valid transponder found.</exception>
		public bool WriteAndLock(ITransponder transponder, ITagContent content, bool optionSet)
		{
			CheckConnection();
			List<byte> payload;
			try
			{
				payload = content.TagTypePayload;
			}
			catch (Exception e)
			{
				throw new ArgumentException("Could not serialize tag content", e);
			}
			// Same payload as Write; the box also locks every block it wrote, so those blocks
			// cannot be rewritten afterwards.
			return mInterfaceBox.WriteAndLock(transponder.TransponderInfo, payload, optionSet);
		}

		///<summary>
		/// This method will write all the data to the transponder, this is assumed that the first blocks are
		/// already locked and must not be changed, those blocks will be skipped and other data will be written to the tag.
		///</summary>
		///<param name="transponder">The transponder to write</param>
		///<param name="content">The content to write.</param>
		///<param name="optionSet">An option set to turn on blocking or other options.</param>
		///<returns>Returns if the Writing succeeded.</returns>
		/// <remarks>It is assumed that the transponder has already been selected via the 'SelectTransponder' 
		/// method. If not, then this method will return false.</remarks>
		///<exception cref="CommunicationException">Thrown when the device is not connected.</exception>
		///<exception cref="TransponderException">Thrown when no valid transponder found.</exception>
		public bool WriteAfterLockedBlocks(ITransponder transponder, ITagContent content, bool optionSet)
		{
			CheckConnection();
			List<byte> payload;
			try
			{
				payload = content.TagTypePayload;
			}
			catch (Exception e)
			{
				throw new ArgumentException("Could not serialize tag content", e);
			}
			// The box skips blocks already locked at the start of memory, so only the remaining
			// payload must fit in the unlocked part.
			return mInterfaceBox.WriteAfterLockedBlocks(transponder.TransponderInfo, payload, optionSet);
		}

		///<summary>
		/// Calls the interfaces 'GetAvailableBytes' method to get the remaining space for the given tag (in bytes).
		///</summary>
		///<param name="transponder">The transponder on which to get the used space from.</param>
		///<returns>Returns the amount of bytes that are free to write on the transponder.</returns>
		/// <remarks>It is assumed that the transponder has already been selected via the 'SelectTransponder' 
		/// method.</remarks>
		///<exception cref="CommunicationException">Thrown when the device is not connected.</exception>
		///<exception cref="TransponderException">Thrown when no valid transponder found.</exception>
		public int GetAvailabeSpace(ITransponder transponder)
		{
			// Space is counted in bytes, not blocks.
			CheckConnection();
			return mInterfaceBox.GetAvailableBytes(transponder.TransponderInfo);
		}

		///<summary>
		/// Calls the 'WriteDsfId' method from the interface with the 'addressed' and 'blocking' parameters set to false.
		///</summary>
		///<param name="transponder">The transponder on which the write the dsfId</param>
		///<param name="dsfIdToWrite">The dsfId to write</param>
		///<returns>Returns if the writing succeeded.</returns>
		/// <remarks>It is assumed that the transponder has already been selected via the 'SelectTransponder' 
		/// method. If not, then this method will return false.</remarks>
		///<exception cref="CommunicationException">Thrown when the device is not connected.</exception>
		///<exception cref="TransponderException">Thrown when no valid transponder found.</exception>
		public bool WriteDsfId(ITransponder transponder, byte dsfIdToWrite)
		{
			CheckConnection();
			// Flags are passed as addressed then blocking; all four DSF ID methods differ only in
			// this pair.
			return mInterfaceBox.WriteDsfId(false, false, transponder.TransponderInfo.SerialNumber, dsfIdToWrite);
		}

		///<summary>
		/// Calls the 'WriteDsfId' method from the interface with the 'blocking' parameter set to false and the addressed parameter set to true.
		///</summary>
		///<param name="transponder">The transponder on which the write the dsfId</param>
		///<param name="dsfIdToWrite">The dsfId to write</param>
		///<returns>Returns if the writing succeeded.</returns>
		/// <remarks>It is assumed that the transponder has already been selected via the 'SelectTransponder' 
		/// method. If not, then this method will return false. When an addresses call is made, the transponder must have been selected.</remarks>
		///<exception cref="CommunicationException">Thrown when the device is not connected.</exception>
		///<exception cref="TransponderException">Thrown when no valid transponder found.</exception>
		public bool WriteDsfIdAddressed(ITransponder transponder, byte dsfIdToWrite)
		{
			CheckConnection();
			return mInterfaceBox.WriteDsfId(true, false, transponder.TransponderInfo.SerialNumber, dsfIdToWrite);
		}

		///<summary>
		/// Calls the 'WriteDsfId' method from the interface with the 'addressed' and 'blocking' parameters set to true.
		///</summary>
		///<param name="transponder">The transponder on which the write the dsfId</param>
		///<param name="dsfIdToWrite">The dsfId to write</param>
		///<returns>Returns if the writing succeeded.</returns>
		/// <remarks>It is assumed that the transponder has already been selected via the 'SelectTransponder' 
		/// method. If not, then this method will return false. When an addresses call is made, the transponder must have been selected.</remarks>
		///<exception cref="CommunicationException">Thrown when the device is not connected.</exception>
		///<exception cref="TransponderException">Thrown when no valid transponder found.</exception>
		public bool WriteDsfIdAddressedAndBlocking(ITransponder transponder, byte dsfIdToWrite)
		{
			CheckConnection();
			return mInterfaceBox.WriteDsfId(true, true, transponder.TransponderInfo.SerialNumber, dsfIdToWrite);
		}

		///<summary>
		/// Calls the 'WriteDsfId' method from the interface with the 'blocking' parameter set to true and the addressed parameter set to false.
		///</summary>
		///<param name="transponder">The transponder on which the write the dsfId</param>
		///<param name="dsfIdToWrite">The dsfId to write</param>
		///<returns>Returns if the writing succeeded.</returns>
		/// <remarks>It is assumed that the transponder has already been selected via the 'SelectTransponder' 
		/// method. If not, then this method will return false.</remarks>
		///<exception cref="CommunicationException">Thrown when the device is not connected.</exception>
		///<exception cref="TransponderException">Thrown when no valid transponder found.</exception>
		public bool WriteDsfIdBlocking(ITransponder transponder, byte dsfIdToWrite)
		{
			CheckConnection();
			return mInterfaceBox.WriteDsfId(false, true, transponder.TransponderInfo.SerialNumber, dsfIdToWrite);
		}

		///<summary>
		/// Calls the 'ReadDsfId' method from the interface with the serial number of the transponder.
		///</summary>
		///<param name="transponder">The transponder from which to read the dsfId</param>
		///<returns>Returns the read dsfId.</returns>
		/// <remarks>It is assumed that the transponder has already been selected via the 'SelectTransponder' 
		/// method. When an addresses call is made, the transponder must have been selected.</remarks>
		///<exception cref="CommunicationException">Thrown when the device is not connected.</exception>
		///<exception cref="TransponderException">Thrown when no valid transponder found.</exception>
		public byte ReadDsfIdAddressed(ITransponder transponder)
		{
			CheckConnection();
			// Reads by serial number, so the transponder must be one already selected.
			return mInterfaceBox.ReadDsfId(transponder.TransponderInfo.SerialNumber);
		}

		#endregion
		#region Internal methods

		///<summary>
		///Checks if we have a connection to the reader device. Otherwise a 'CommunicationException' is thrown.
		///</summary>
		///<exception cref="CommunicationException">Thrown when the device is not connected.</exception>
		private void CheckConnection()
		{
			// Only the box's IsConnected flag is trusted here; a reader removed between this check
			// and the command still fails inside the box.
			if (!mInterfaceBox.IsConnected)
			{
				throw new CommunicationException("No Reader Connected!");
			}
		}

		#endregion
		#region IDisposable methods

		///<summary>
		/// Disposes of the interface and calls the dispose methods of his children.
		///</summary>
		public void Dispose()
		{
			// No finalizer exists, but suppressing keeps the standard dispose pattern if one is
			// added.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		///<summary>
		/// Custom dispose method that provides the ability to dispose of the resources used, but to not get rid of 
		/// the item. Calls the child dispose methods.
		///</summary>
		///<param name="bDisposing">If total dispose is needed or just enough to establish a new connection.</param>
		private void Dispose(bool bDisposing)
		{
			// The box is only disposed on an explicit Dispose call.
			if (bDisposing)
			{
				try
				{
					// Disposing an unplugged box throws CommunicationException; it is swallowed so
					// Dispose can always be called.
					mInterfaceBox.Dispose();
				}
				catch (CommunicationException)
				{
					// The interface box was already unplugged so do nothing. Everything would have been closed already.
				}
			}
		}

		#endregion
	}
}
