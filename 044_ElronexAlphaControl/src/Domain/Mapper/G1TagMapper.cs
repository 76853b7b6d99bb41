/*
 * Bridges G1 tag contents and domain models. One class extracts an asset tag from raw tag
 * contents. The other builds a Bluetooth audio pairing model from a stored device and turns it,
 * optionally together with personnel data, into tag contents. G1ProtosTransforms handles all
 * conversion to and from the proto form.
 */
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using Elronex.Device.G1.TagWriter.Messages;

namespace Elronex.AlphaControl.Domain.Mapper
{
    public static class AssetTagMapper
    {
        public static Models.AssetTagModel ToAssetTagModel(this G1TagContents contents)
        {
            var assetTag = G1ProtosTransforms.TagContentsToAssetTag(contents);
            // Any result other than an ELRONEX.AssetTagInfo, including null, returns null, so
            // callers must handle a missing asset tag.
            if (assetTag is ELRONEX.AssetTagInfo && (ELRONEX.AssetTagInfo)assetTag is ELRONEX.AssetTagInfo)
            {
                return new Models.AssetTagModel((ELRONEX.AssetTagInfo)assetTag);
            }
            return null;
        }
    }

    public static class G1BluetooothAudioPairingMapper
    {
        public static G1BluetooothAudioPairingModel ToModel(this Models.BluetoothDeviceModel fromDb)
        {
            // Any exception raised while the model is built, such as from a null fromDb, is
            // swallowed, and the method returns null instead.
            try
            {
                G1BluetooothAudioPairingModel model = new G1BluetooothAudioPairingModel()
                {
                    Uuid = "1112",
                    Pin = "",
                    Name = fromDb.Name,
                    AddressAsLong = fromDb.AddressAsLong,
                    ServiceType = ELRONEX.BluetoothPairingTag.PairingTag.ServiceTypes.AudioGateway,
                    PairingType = ELRONEX.BluetoothPairingTag.PairingTag.PairingTypes.SSPJustWorks
                };
                return model;
            }
            catch
            {
            }
            return null;
        }

        public static G1TagContents ToTagContents(this G1BluetooothAudioPairingModel model)
        {
            return G1ProtosTransforms.G1BluetooothAudioPairingToTagContents(model.ToProto());
        }
        /// <summary>
        /// The personnel contents are built first and passed, together with the pairing proto, to
        /// G1ComboToTagContents, so the result combines both.
        /// </summary>
        public static G1TagContents ToTagContents(this G1BluetooothAudioPairingModel model, PersonnelModel personnelModel)
        {
            var personnelTagContent = G1PersonnelMapper.ToTagContents(personnelModel);
            return G1ProtosTransforms.G1ComboToTagContents(model.ToProto(), personnelTagContent);
        }
    }
}
