/*
 * Converts G1 system configurations between the database row, the editable G1ConfigModel and the
 * contents written to a G1 tag. ToModel and ToDatabase move the ID, tag name, description and
 * proto bytes between row and model, and Clone and Copy duplicate a model. The ToTagContents
 * overloads serialize a model with ToProto and hand it to G1ProtosTransforms.
 */
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using Elronex.AlphaService.Database;
using Elronex.Device.G1.TagWriter.Messages;
using Alpha = ELRONEX.Scba.G1;

namespace Elronex.AlphaControl.Domain.Mapper {
    public static class G1ConfigMapper {
        #region Model Mapper
        public static G1ConfigModel ToModel(this G1SystemConfig fromDb) {
            // Any exception while building the model, such as a null row, is swallowed and null is
            // returned, so callers must check the result.
            try {
                G1ConfigModel ret = new G1ConfigModel {
                    ID = fromDb.ID,
                    TagName = fromDb.TagName,
                    Description = fromDb.Description,
                    ProtoBytes = fromDb.ProtoBytes
                };

                return ret;
            } catch { }
            return null;
        }
        /// <summary>
        /// Follows the same rule as ToModel: a failure gives null instead of an exception.
        /// </summary>
        public static G1ConfigModel Clone(this G1ConfigModel original) {
            try {
                return new G1ConfigModel {
                    ID = original.ID,
                    TagName = original.TagName,
                    Description = original.Description,
                    ProtoBytes = original.ProtoBytes
                };
            } catch { }
            return null;
        }
        public static void Copy(this G1ConfigModel model, G1ConfigModel toCopy) {
            model.ID = toCopy.ID;
            model.TagName = toCopy.TagName;
            model.Description = toCopy.Description;
            model.ProtoBytes = toCopy.ProtoBytes;
        }

        /// <summary>
        /// The ID is not set, so the new row keeps its default ID. The two-argument overload
        /// instead updates an existing row in place and returns that same object.
        /// </summary>
        public static G1SystemConfig ToDatabase(this G1ConfigModel model) {
            return new G1SystemConfig {
                TagName = model.TagName,
                Description = model.Description,
                ProtoBytes = model.ProtoBytes
            };
        }
        public static G1SystemConfig ToDatabase(this G1ConfigModel model, G1SystemConfig fromDb) {
            fromDb.TagName = model.TagName;
            fromDb.Description = model.Description;
            fromDb.ProtoBytes = model.ProtoBytes;
            return fromDb;
        }

        /// <summary>
        /// Both overloads pass the model's ToProto result into the same transform, so a rename
        /// model and a full config model produce the same kind of tag contents.
        /// </summary>
        public static G1TagContents ToTagContents(this G1ConfigModel model) {
            return G1ProtosTransforms.G1SystemConfigToTagContents(model.ToProto());
        }
        public static G1TagContents ToTagContents(this G1RenameModel model) {
            return G1ProtosTransforms.G1SystemConfigToTagContents(model.ToProto());
        }
        /// <summary>
        /// Proto-to-model conversion only delegates to the model constructors.
        /// </summary>
        public static G1ConfigModel ToConfigModel(this ELRONEX.Scba.G1.SystemConfiguration proto) {
            return new G1ConfigModel(proto);
        }
        public static G1RenameModel ToRenameModel(this ELRONEX.Scba.G1.SystemConfiguration proto) {
            return new G1RenameModel(proto);
        }
        #endregion
    }
}
