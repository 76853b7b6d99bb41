/*
 * Performs tag operations on one reader module: every read, write, erase and memory query first
 * selects the transponder now in the field, then hands it to the transponder helper for the frame
 * transfer. The typed write methods build fresh content sized from the transponder's block
 * geometry, add one or two typed messages and write a single frame. Transponder, communication and
 * argument exceptions pass through unchanged, while any other failure is wrapped in
 * TagManagerException with the original as inner exception. Disposing this object disposes the
 * module interface it was given.
 */
using System;
using Tag.Domain;
using Tag.Domain.TagMessages;
using Tag.Factory;
using Tag.MultiIsoInterface.Exceptions;

namespace Lib.TagManager
{
    public class G1TagDomain : IG1TagDomain, IDisposable
    {
        /// <summary>
        /// Owned by this object: Dispose disposes it, so it must not be shared with code that keeps
        /// using it afterwards.
        /// </summary>
        private readonly IModuleInterface mModuleInterface;
        /// <summary>
        /// Performs the frame reads, writes, locked writes and erases on a selected transponder.
        /// </summary>
        private readonly IFactoryTransponder mTagHelper;
		/// <summary>
		/// Chooses between CRC16 and plain skip-list content for non-asset tags in CreateContent.
		/// </summary>
		private readonly bool mCrc;

        /// <summary>
        /// Guards Dispose so the module interface is disposed only once.
        /// </summary>
        private bool mDisposed;

		/// <summary>
		/// Stores the collaborators without checking them; a null argument shows up only when an
		/// operation first uses it.
		/// </summary>
		public G1TagDomain(IModuleInterface moduleInterface, IFactoryTransponder transponderImpl, bool crc)
        {
            mModuleInterface = moduleInterface;
            mTagHelper = transponderImpl;
            mCrc = crc;
        }

		/// <summary>
		/// Tag capacity in bytes as block count times block size; e.g. 28 blocks of 4 bytes give
		/// 112.
		/// </summary>
		private int GetTagSize(ITransponder transponder)
	{
		return transponder.TransponderInfo.BlockCount * transponder.TransponderInfo.BlockSize;
	}

        /// <summary>
        /// Passes the module's presence flag straight through, without the exception wrapping used
        /// by the operations.
        /// </summary>
        public bool IsTransponderPresent
        {
            get { return mModuleInterface.IsTransponderPresent; }
        }

        /// <summary>
        /// A transponder whose info is null yields G1Tag's "no tag" result rather than an
        /// exception.
        /// </summary>
        public G1Tag AvailableTag
        {
            get
            {
                try
                {
                    // The transponder is selected again on every operation; nothing is cached
                    // between calls.
                    ITransponder transponder = mModuleInterface.SelectTransponder();
                    return G1Tag.CreateFromTransponderInfo(transponder.TransponderInfo);
                }
                catch (TransponderException)
                {
                    // A bare throw keeps the original stack trace.
                    throw;
                }
                catch (CommunicationException)
                {
                    throw;
                }
                catch (ArgumentException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    // Any other failure, such as a NullReferenceException from a null transponder,
                    // is wrapped here.
                    throw new Exceptions.TagManagerException("Couldn't write tag frame for unknown reason", ex);
                }
            }
        }

        /// <summary>
        /// Read directly from the module, without exception wrapping.
        /// </summary>
        public bool IsConnected
        {
            get { return mModuleInterface.IsConnected; }
        }
		
        /// <summary>
        /// Selects the transponder and lets the helper read and parse its frame; here
        /// TagContentsException is also passed through, which the write methods do not list.
        /// </summary>
        public ITagContent ReadTag()
        {
            try
            {
                ITransponder transponder = mModuleInterface.SelectTransponder();
                return mTagHelper.ReadTagFrame(transponder);
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (TransponderException)
            {
                throw;
            }
            catch (Tag.Domain.Exceptions.TagContentsException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Wrapping keeps the original as inner exception, so callers need to catch only
                // four exception types from this method.
                throw new Exceptions.TagManagerException("Unknown error occurred", ex);
            }

        }

        /// <summary>
        /// The Asset type always gets ISO asset content whatever the CRC setting; every other type
        /// gets a skip list, with CRC16 when the domain was built with crc set.
        /// </summary>
        private ITagContent CreateContent(ELRONEX.TagType type, int size)
        {
            if (type == ELRONEX.TagType.Asset)
            {
                return new IsoAssetTagContent(size);
            }

            if (mCrc)
            {
                return new Crc16SkipListTagContent(type, size);
            }
            else
            {
                return new SkipListTagContent(type, size);
            }
        }

        /// <summary>
        /// Builds Dynamic content holding one personnel message and writes it in one frame; the tag
        /// is selected and sized anew on each call.
        /// </summary>
        public void WritePersonnelTag(ELRONEX.PersonnelTag.Personnel personnel)
        {
            try
            {
                ITransponder transponder = mModuleInterface.SelectTransponder();
                int tagSize = GetTagSize(transponder);
                ITagContent tagContent = CreateContent(ELRONEX.TagType.Dynamic, tagSize);

                // Tagged with MessageType.Personnel, the key G1TagParser uses to decode it back
                // into a Personnel.
                tagContent.Add(new VarintMessage<ELRONEX.PersonnelTag.Personnel>(personnel, ELRONEX.MessageType.Personnel));

                mTagHelper.WriteTagFrame(transponder, tagContent, false);

            }
            catch (TransponderException)
            {
                throw;
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Exceptions.TagManagerException("Couldn't write tag frame for unknown reason", ex);
            }
        }

        /// <summary>
        /// Same flow as WritePersonnelTag, with one resource-assignment message.
        /// </summary>
        public void WriteApparatusTag(ELRONEX.PersonnelTag.ResourceAssignment assignment)
        {
            try
            {
                ITransponder transponder = mModuleInterface.SelectTransponder();
                int tagSize = GetTagSize(transponder);
                ITagContent tagContent = CreateContent(ELRONEX.TagType.Dynamic, tagSize);

                tagContent.Add(new VarintMessage<ELRONEX.PersonnelTag.ResourceAssignment>(assignment, ELRONEX.MessageType.ResourceAssignment));
   
                mTagHelper.WriteTagFrame(transponder, tagContent, false);

            }
            catch (TransponderException)
            {
                throw;
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Exceptions.TagManagerException("Couldn't write tag frame for unknown reason", ex);
            }
        }

        /// <summary>
        /// Same flow, carrying one system-configuration message.
        /// </summary>
        public void WriteG1SystemConfigurationTag(ELRONEX.Scba.G1.SystemConfiguration systemConfiguration)
        {
            try
            {
                ITransponder transponder = mModuleInterface.SelectTransponder();
                int tagSize = GetTagSize(transponder);
                ITagContent tagContent = CreateContent(ELRONEX.TagType.Dynamic, tagSize);

                tagContent.Add(new VarintMessage<ELRONEX.Scba.G1.SystemConfiguration>(systemConfiguration, ELRONEX.MessageType.SystemConfiguration));
                
                mTagHelper.WriteTagFrame(transponder, tagContent, false);

            }
            catch (TransponderException)
            {
                throw;
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Exceptions.TagManagerException("Couldn't write tag frame for unknown reason", ex);
            }
        }

        /// <summary>
        /// Writes the MAC address and PIN as two separate struct messages, MAC first, instead of
        /// the single varint pairing message of the other overload.
        /// </summary>
        public void WriteBluetoothPairingTag(BluetoothPairingData pairingData)
        {
            try
            {
                ITransponder transponder = mModuleInterface.SelectTransponder();
                int tagSize = GetTagSize(transponder);
                var tagContent = CreateContent(ELRONEX.TagType.Dynamic, tagSize);

                tagContent.Add(new StructMessage<global::Messages.StructMessages.MacAddressMessage>(new global::Messages.StructMessages.MacAddressMessage(pairingData.MacAddress), ELRONEX.MessageType.BluetoothMacAddress));
                tagContent.Add(new StructMessage<global::Messages.StructMessages.PinCodeMessage>(new global::Messages.StructMessages.PinCodeMessage(pairingData.PinCode), ELRONEX.MessageType.BluetoothPin));

                mTagHelper.WriteTagFrame(transponder, tagContent, false);

            }
            catch (TransponderException)
            {
                throw;
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Exceptions.TagManagerException("Couldn't write tag frame for unknown reason", ex);
            }
        }

        /// <summary>
        /// Writes one varint-encoded pairing message, in contrast to the two-message overload
        /// above.
        /// </summary>
        public void WriteBluetoothPairingTag(ELRONEX.BluetoothPairingTag.PairingTag pairingTag)
        {
            try
            {
                ITransponder transponder = mModuleInterface.SelectTransponder();
                int tagSize = GetTagSize(transponder);
                ITagContent tagContent = CreateContent(ELRONEX.TagType.Dynamic, tagSize);
                
                tagContent.Add(new VarintMessage<ELRONEX.BluetoothPairingTag.PairingTag>(pairingTag, ELRONEX.MessageType.BluetoothPairingTag));

                mTagHelper.WriteTagFrame(transponder, tagContent, false);

            }
            catch (TransponderException)
            {
                throw;
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Exceptions.TagManagerException("Couldn't write tag frame for unknown reason", ex);
            }
        }
        
        /// <summary>
        /// Both messages go into one content object and one frame write, the pairing message added
        /// before the personnel one.
        /// </summary>
        public void WriteCombiTag(ELRONEX.BluetoothPairingTag.PairingTag pairingTag, ELRONEX.PersonnelTag.Personnel personnel)
        {
            try
            {
                ITransponder transponder = mModuleInterface.SelectTransponder();
                int tagSize = GetTagSize(transponder);
                ITagContent tagContent = CreateContent(ELRONEX.TagType.Dynamic, tagSize);

                tagContent.Add(new VarintMessage<ELRONEX.BluetoothPairingTag.PairingTag>(pairingTag, ELRONEX.MessageType.BluetoothPairingTag));
                tagContent.Add(new VarintMessage<ELRONEX.PersonnelTag.Personnel>(personnel, ELRONEX.MessageType.Personnel));

                mTagHelper.WriteTagFrame(transponder, tagContent, false);

            }
            catch (TransponderException)
            {
                throw;
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Exceptions.TagManagerException("Couldn't write tag frame for unknown reason", ex);
            }
        }

        /// <summary>
        /// Content is created with TagType.Dynamic, so CreateContent returns skip-list content, not
        /// IsoAssetTagContent; the frame write gets true as its last argument, where the non-asset
        /// writes pass false.
        /// </summary>
        public void WriteAssetTag(ELRONEX.AssetTagInfo assetTagInfo)
        {
            try
            {
                ITransponder transponder = mModuleInterface.SelectTransponder();
                int tagSize = GetTagSize(transponder);
                ITagContent tagContent = CreateContent(ELRONEX.TagType.Dynamic, tagSize);
                tagContent.Add(new VarintMessage<ELRONEX.AssetTagInfo>(assetTagInfo, ELRONEX.MessageType.AssetTagInfo));

                mTagHelper.WriteTagFrame(transponder, tagContent, true);
            }
            catch (TransponderException)
            {
                throw;
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Exceptions.TagManagerException("Couldn't write tag frame for unknown reason", ex);
            }

        }
       

        /// <summary>
        /// Same content as WriteAssetTag, but written through WriteLockTagFrame instead of
        /// WriteTagFrame.
        /// </summary>
        public void WriteAndLockAssetTag(ELRONEX.AssetTagInfo assetTagInfo)
        {
            try
            {
                ITransponder transponder = mModuleInterface.SelectTransponder();
                int tagSize = GetTagSize(transponder);
                ITagContent tagContent = CreateContent(ELRONEX.TagType.Dynamic, tagSize);
                tagContent.Add(new VarintMessage<ELRONEX.AssetTagInfo>(assetTagInfo, ELRONEX.MessageType.AssetTagInfo));

                mTagHelper.WriteLockTagFrame(transponder, tagContent, true);

            }
            catch (TransponderException)
            {
                throw;
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Exceptions.TagManagerException("Couldn't write tag frame for unknown reason", ex);
            }
        }

        /// <summary>
        /// Returns the transponder's own free-memory figure, or -1 when no transponder is present;
        /// the presence check and the selection are separate module calls.
        /// </summary>
        public int GetAvailableMemory()
        {
            try
            {
                if (IsTransponderPresent)
                {
                    ITransponder transponder = mModuleInterface.SelectTransponder();
                    return transponder.GetAvailableMemory();
                }
            }
            catch (TransponderException)
            {
                throw;
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Exceptions.TagManagerException("Couldn't write tag frame for unknown reason", ex);
            }

            return -1;
        }

        /// <summary>
        /// Writes caller-built content as given; no content is created here, so sizing and the CRC
        /// choice rest with the caller.
        /// </summary>
        public void WriteTag(ITagContent content)
        {
            try
            {
                ITransponder transponder = mModuleInterface.SelectTransponder();
                mTagHelper.WriteTagFrame(transponder, content, false);
            }
            catch (TransponderException)
            {
                throw;
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (ArgumentException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Exceptions.TagManagerException("Couldn't write tag frame for unknown reason", ex);
            }
        }

        /// <summary>
        /// ArgumentException is not passed through here, so it reaches the caller wrapped in
        /// TagManagerException.
        /// </summary>
        public void EraseTag()
        {
            try
            {
                ITransponder transponder = mModuleInterface.SelectTransponder();
                mTagHelper.Erase(transponder);
            }
            catch (TransponderException)
            {
                throw;
            }
            catch (CommunicationException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new Exceptions.TagManagerException("Couldn't write tag frame for unknown reason", ex);
            }
        }

        /// <summary>
        /// Every failure, whatever its type, is wrapped in TagManagerException.
        /// </summary>
        public void SwitchLed(bool switchOn)
        {
            try
            {
                mModuleInterface.SwitchLed(switchOn);
            }
			catch (Exception ex)
            {
                throw new Exceptions.TagManagerException("Couldn't switch LED for unknown reason", ex);
            }
        }
        #region IDisposable

        /// <summary>
        /// Calling it again does nothing, because of mDisposed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// With dispose false nothing is released; the flag is set before the module is disposed,
        /// so a throwing module Dispose still leaves this object marked disposed.
        /// </summary>
        private void Dispose(bool dispose)
        {
            if(dispose && !mDisposed)
            {
                mDisposed = true;

                mModuleInterface.Dispose();
            }
        }

        #endregion
    }
}
