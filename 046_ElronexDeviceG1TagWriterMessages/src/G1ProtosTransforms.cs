/*
 * Converts between the domain messages (personnel, resource assignment, G1 system configuration,
 * Bluetooth pairing, asset info) and the G1TagContents envelope that is stored on a tag. Each
 * builder sets the envelope's tagType and wraps the message's GetBytes() output in a G1TagRecord
 * whose messageType names the payload. The combo builder puts a pairing record ahead of the
 * records of another contents. Each reader does the reverse: it checks tagType, takes the first
 * record of the expected messageType and passes that record's bytes to the type's Parse method.
 * The readers return null instead of throwing, so callers must test the result.
 */
using System;
using ELRONEX.Scba.G1;
using ELRONEX.BluetoothPairingTag;
using ELRONEX.PersonnelTag;

namespace Elronex.Device.G1.TagWriter.Messages
{
	public static class G1ProtosTransforms
	{
		private const G1TagContents.TagType G1BluetooothAudioPairingTagType = G1TagContents.TagType.BLUETOOTH_PAIRING_TAG;
		private const G1TagRecord.MessageType G1BluetooothAudioPairingMessageType = G1TagRecord.MessageType.BT_PAIRING_MSG;

		/// <summary>
		/// The result holds exactly one record, and its tagType and messageType pair is the one
		/// TagContentsToPersonnel requires.
		/// </summary>
		public static G1TagContents PersonnelToTagContents( ELRONEX.PersonnelTag.Personnel personnel )
		{
			return new G1TagContents {
				tagType = G1TagContents.TagType.PERSONNEL_TAG,
				records = {
					new G1TagRecord { messageType = G1TagRecord.MessageType.PERSONNEL_MSG, serializedMessage = personnel.GetBytes() } 
				}
			};
		}

		/// <summary>
		/// Builds one record of type RESOURCE_ASSIGNMENT_MSG under RESOURCE_ASSIGNMENT_TAG, which
		/// is the pair TagContentsToResourceAssignment checks for.
		/// </summary>
		public static G1TagContents ResourceAssignmentToTagContents( ELRONEX.PersonnelTag.ResourceAssignment assignment )
		{
			return new G1TagContents {
				tagType = G1TagContents.TagType.RESOURCE_ASSIGNMENT_TAG,
				records = {
					new G1TagRecord { messageType = G1TagRecord.MessageType.RESOURCE_ASSIGNMENT_MSG, serializedMessage = assignment.GetBytes() }
				}
			};
		}

		/// <summary>
		/// Builds one record of type CONFIGURATION_MSG under CONFIGURATION_TAG, which is the pair
		/// TagContentsToG1SystemConfiguration checks for.
		/// </summary>
		public static G1TagContents G1SystemConfigToTagContents( ELRONEX.Scba.G1.SystemConfiguration config )
		{
			return new G1TagContents {
				tagType = G1TagContents.TagType.CONFIGURATION_TAG,
				records = {
					new G1TagRecord { messageType = G1TagRecord.MessageType.CONFIGURATION_MSG, serializedMessage = config.GetBytes() }
				}
			};
		}

		/// <summary>
		/// Builds the same envelope as G1ComboToTagContents but without the personnel records, and
		/// TagContentsToBluetooothAudioPairing reads either form.
		/// </summary>
		public static G1TagContents G1BluetooothAudioPairingToTagContents( ELRONEX.BluetoothPairingTag.PairingTag pairing )
		{
			return new G1TagContents {
				tagType = G1TagContents.TagType.BLUETOOTH_PAIRING_TAG,
				records = {
					new G1TagRecord { messageType = G1TagRecord.MessageType.BT_PAIRING_MSG, serializedMessage = pairing.GetBytes() }
				}
			};
		}

		/// <summary>
		/// The pairing record goes first, followed by every record of personnelTagContent in its
		/// original order, whatever their types. The tagType of personnelTagContent is dropped and
		/// the result is tagged BLUETOOTH_PAIRING_TAG. Records are added by reference, so both
		/// envelopes then share the same G1TagRecord objects. A null personnelTagContent throws
		/// here, because nothing in this method catches it.
		/// </summary>
		public static G1TagContents G1ComboToTagContents( ELRONEX.BluetoothPairingTag.PairingTag pairing, G1TagContents personnelTagContent )
		{
			var contents = new G1TagContents { tagType = G1TagContents.TagType.BLUETOOTH_PAIRING_TAG };
			contents.records.Add( new G1TagRecord { messageType = G1TagRecord.MessageType.BT_PAIRING_MSG, serializedMessage = pairing.GetBytes() } );
			personnelTagContent.records.ForEach( r => contents.records.Add( r ) );
			return contents;
		}

		/// <summary>
		/// Succeeds only when tagType is BLUETOOTH_PAIRING_TAG and both a BT_PAIRING_MSG record and
		/// a PERSONNEL_MSG record exist. List.Find takes the first record of each type, so for
		/// contents built by G1ComboToTagContents the leading pairing record wins even if the
		/// personnel contents carried its own. In every other case, or if either parse throws, the
		/// result is null.
		/// </summary>
		public static Tuple<ELRONEX.BluetoothPairingTag.PairingTag, ELRONEX.PersonnelTag.Personnel> TagContentsToCombo( G1TagContents contents )
		{
			// The catch also covers a null contents: the NullReferenceException from reading
			// tagType is swallowed and the method returns null.
			try
			{
				if ( contents.tagType == G1TagContents.TagType.BLUETOOTH_PAIRING_TAG )
				{
					var pairingRecord = contents.records.Find( t => t.messageType == G1TagRecord.MessageType.BT_PAIRING_MSG );
					var personnelRecord = contents.records.Find( t => t.messageType == G1TagRecord.MessageType.PERSONNEL_MSG );
					if ( pairingRecord != null && personnelRecord != null )
					{
						var pairingTag = ELRONEX.BluetoothPairingTag.PairingTag.ParsePairingTag( pairingRecord.serializedMessage );
						var personnel = ELRONEX.PersonnelTag.Personnel.ParsePersonnel( personnelRecord.serializedMessage );
						return new Tuple<PairingTag, Personnel>( pairingTag, personnel );
					}
				}
			}
			catch
			{ }
			return null;
		}

		/// <summary>
		/// A combo tag also has tagType BLUETOOTH_PAIRING_TAG, so this method returns the pairing
		/// part of a combo tag as well.
		/// </summary>
		public static ELRONEX.BluetoothPairingTag.PairingTag TagContentsToBluetooothAudioPairing( G1TagContents contents )
		{
			try
			{
				if ( contents.tagType == G1TagContents.TagType.BLUETOOTH_PAIRING_TAG )
				{
					var r = contents.records.Find( t => t.messageType == G1TagRecord.MessageType.BT_PAIRING_MSG );
					if ( r != null )
					{
						return ELRONEX.BluetoothPairingTag.PairingTag.ParsePairingTag( r.serializedMessage );
					}
				}
			}
			catch
			{ }
			return null;
		}

		/// <summary>
		/// Requires tagType PERSONNEL_TAG, so for a combo tag (tagged BLUETOOTH_PAIRING_TAG) this
		/// returns null even though a PERSONNEL_MSG record is present; TagContentsToCombo reads
		/// that case.
		/// </summary>
		public static ELRONEX.PersonnelTag.Personnel TagContentsToPersonnel( G1TagContents contents )
		{
			try
			{
				if ( contents.tagType == G1TagContents.TagType.PERSONNEL_TAG )
				{
					var r = contents.records.Find( t => t.messageType == G1TagRecord.MessageType.PERSONNEL_MSG );
					if ( r != null )
					{
						return ELRONEX.PersonnelTag.Personnel.ParsePersonnel( r.serializedMessage );
					}
				}
			}
			catch
			{ }
			return null;
		}

		/// <summary>
		/// Returns null unless tagType is RESOURCE_ASSIGNMENT_TAG and a RESOURCE_ASSIGNMENT_MSG
		/// record is present and parses.
		/// </summary>
		public static ELRONEX.PersonnelTag.ResourceAssignment TagContentsToResourceAssignment( G1TagContents contents )
		{
			try
			{
				if ( contents.tagType == G1TagContents.TagType.RESOURCE_ASSIGNMENT_TAG )
				{
					var r = contents.records.Find( t => t.messageType == G1TagRecord.MessageType.RESOURCE_ASSIGNMENT_MSG );
					if ( r != null )
					{
						return ELRONEX.PersonnelTag.ResourceAssignment.ParseResourceAssignment( r.serializedMessage );
					}
				}
			}
			catch
			{ }
			return null;
		}

		/// <summary>
		/// Returns null unless tagType is CONFIGURATION_TAG and a CONFIGURATION_MSG record is
		/// present and parses.
		/// </summary>
		public static ELRONEX.Scba.G1.SystemConfiguration TagContentsToG1SystemConfiguration( G1TagContents contents )
		{
			try
			{
				if ( contents.tagType == G1TagContents.TagType.CONFIGURATION_TAG )
				{
					var r = contents.records.Find( t => t.messageType == G1TagRecord.MessageType.CONFIGURATION_MSG );
					if ( r != null )
					{
						return ELRONEX.Scba.G1.SystemConfiguration.ParseSystemConfiguration( r.serializedMessage );
					}
				}
			}
			catch
			{ }
			return null;
		}

		/// <summary>
		/// Reads ASSET_TAG contents. No builder in this class writes that tag type.
		/// </summary>
		public static ELRONEX.AssetTagInfo TagContentsToAssetTag( G1TagContents contents )
		{
			try
			{
				if ( contents.tagType == G1TagContents.TagType.ASSET_TAG )
				{
					var r = contents.records.Find( t => t.messageType == G1TagRecord.MessageType.ASSET_MSG );
					if ( r != null )
					{
						return ELRONEX.AssetTagInfo.ParseAssetTagInfo( r.serializedMessage );
					}
				}
			}
			catch
			{ }
			return null;
		}
	}
}
