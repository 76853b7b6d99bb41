using Tag.Domain.TagMessages;
using Tag.MultiIsoInterface.Exceptions;
using Tag.MultiIsoInterface.Tag;
using ELRONEX;

namespace Tag.Domain.Tags
{
	/// <summary>
	/// Shared tag wrapper; each call passes this instance back to the module interface, which uses
	/// its TransponderInfo.
	/// </summary>
	public abstract class RfidTransponderBase : ITransponder
	{
	    internal IInternalModuleInterface ModuleInterface { get; private set; }
		public ITransponderInfo TransponderInfo { get; private set; }
		/// <summary>
		/// abstract protected constructor
		/// </summary>
		/// <param name="moduleInterface">interface interface to communicate to the tag</param>
		/// <param name="transponderInfo">the transponder information for the system tag</param>
		internal RfidTransponderBase(IInternalModuleInterface moduleInterface, ITransponderInfo transponderInfo)
		{
			// A null module is reported as a communication error, not an argument error.
			if (moduleInterface == null)
			{
				throw new CommunicationException("RFID Interface Error");
			}
			ModuleInterface = moduleInterface;
			TransponderInfo = transponderInfo;
		}

		///<summary>
		/// Read the Dsf Id using the 'addressing' method
		///</summary>
		///<returns>
		/// Returns the Dsf Id on the tag
		///</returns>
		public TagType ReadTransponderDsfIdAddressed()
		{
			return (TagType)ModuleInterface.ReadDsfIdAddressed(this);
		}

		///<summary>
		/// Gets the content on the transponder.
		///</summary>
		///<returns>Returns the content that was on the transponder </returns>
		public ITagContent ReadTransponder()
		{
			return ModuleInterface.Read(this);
		}

		///<summary>
		/// Writes the data found in the content to the transponder.
		///</summary>
		///<param name="content"> content contains the data to write to the RFID tag.</param>
		///<returns>Returns if the writing succeeded. </returns>
		///<exception cref="ArgumentNullException">Thrown if we are trying to write non-existent data</exception>
		public virtual bool WriteTransponder(ITagContent content)
		{
            // The option-set flag is false for plain tags; TagIt overrides pass true.
            return ModuleInterface.Write(this, content, false);
		}

		public virtual bool WriteAndLockTransponder(ITagContent contentsToLock)
		{
			return ModuleInterface.WriteAndLock(this, contentsToLock, false);
		}

        public int GetAvailableMemory()
        {
            return ModuleInterface.GetAvailabeSpace(this);
        }

		public virtual bool WriteAfterLockedBlocksTransponder(ITagContent contents)
        {
            return ModuleInterface.WriteAfterLockedBlocks(this, contents, false);
        }

		public abstract bool WriteTransponderDsfIdAddressed(TagType dsfIdToWrite);
		public abstract bool WriteTransponderDsfIdAddressedAndBlocking(TagType dsfIdToWrite);
	}
}
