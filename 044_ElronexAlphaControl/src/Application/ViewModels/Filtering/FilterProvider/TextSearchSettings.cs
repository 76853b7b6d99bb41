/*
 * Protocol buffer contract that stores the text-search phrase as field 1, using protobuf-net
 * attributes.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    /// <summary>
    /// Saved text-search filter choice (field 1 of FilterSettingsContainer).
    /// </summary>
    [ProtoContract(Name = "TextSearchSettings")]
    public class TextSearchSettings : IExtensible
    {
        /// <summary>
        /// Starts empty rather than null, matching the default value declared below.
        /// </summary>
        private string _search_phrase = "";

        /// <summary>
        /// protobuf-net leaves out a member that equals its default, so an empty phrase is not
        /// written and reads back as empty.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(1, IsRequired = false, Name = "search_phrase", DataFormat = DataFormat.Default)]
        public string search_phrase
        {
            get { return _search_phrase; }
            set { _search_phrase = value; }
        }

        /// <summary>
        /// Holds fields this contract does not know, so protobuf-net can carry them through a read
        /// and write.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
