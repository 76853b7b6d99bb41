/*
 * Protobuf-net message contracts for firmware updates, update availability, hub restart, LTE and
 * Wi-Fi scans, and config reads. Each is a request or response class, with nested enums where a
 * field takes a fixed set of codes. Most optional scalars keep a nullable backing field so that
 * "never set" stays distinct from "set to the default value". Each such field pairs a getter that
 * falls back to the default with a Specified flag and ShouldSerialize/Reset methods that
 * serializers find by name. FirmwareUpdateResponse carries ResponseProgress and ResponseUpdateInfo
 * as nested sub-messages, and every class implements IExtensible so that fields it does not
 * declare are still kept after a read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using ProtoBuf;

namespace Elronex.Device.Hub.Messages {
			/// <summary>
			/// Request with two optional fields, a string on field 1 and an instruction enum on
			/// field 2. A fresh instance serializes to zero bytes, because neither backing field is
			/// set until a value or a Specified flag is assigned.
			/// </summary>
			[global::ProtoBuf.ProtoContractAttribute(Name=@"FirmwareUpdateRequest")]
			public class FirmwareUpdateRequest : global::ProtoBuf.IExtensible {
				public FirmwareUpdateRequest() {}
				/// <summary>
				/// Null here means "not sent". The getter hides this by returning "", so only
				/// PasswordSpecified tells an unset password from an explicitly empty one.
				/// </summary>
				private string _Password;
				/// <summary>
				/// Field number 1 is what identifies this value on the wire. Changing it breaks
				/// peers that still read number 1, while renaming the property leaves the encoding
				/// unchanged.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"Password", DataFormat = global::ProtoBuf.DataFormat.Default)]
				public string Password {
					get { return _Password ?? ""; }
					set { _Password = value; }
				}
				/// <summary>
				/// XmlIgnore keeps the flag from becoming an XML element of its own; XmlSerializer
				/// still pairs a Name+Specified property with its member to decide whether to emit
				/// it.
				/// </summary>
				[global::System.Xml.Serialization.XmlIgnore]
				public bool PasswordSpecified {
					get { return _Password != null; }
					// Acts only when the flag really changes. Example: on a fresh object, setting
					// it to true gives value (true) == (_Password == null) (true), so _Password
					// becomes this.Password, which is "", and an empty string is written from then
					// on. Setting true again is a no-op that keeps any existing text, and setting
					// false on a set field nulls it.
					set { if (value == (_Password == null)) _Password = value ? this.Password : (string)null; }
				}
				/// <summary>
				/// Looked up by name. Protobuf-net and System.ComponentModel call it to decide
				/// whether to write the member, so a null field is skipped rather than sent as "".
				/// </summary>
				private bool ShouldSerializePassword() { return PasswordSpecified; }
				/// <summary>
				/// Clears the field back to null through the flag, following the ComponentModel
				/// Reset convention that pairs with ShouldSerialize.
				/// </summary>
				private void ResetPassword() { PasswordSpecified = false; }
				
				/// <summary>
				/// Nullable so an instruction that was never sent stays distinct from DOWNLOAD.
				/// DOWNLOAD is value 0, which is what the getter returns when the field is unset.
				/// </summary>
				private Elronex.Device.Hub.Messages.FirmwareUpdateRequest.RequestInstruction? _Instruction;
				/// <summary>
				/// TwosComplement writes the enum's underlying number as a varint. It is that
				/// number, not the member name, that travels on the wire.
				/// </summary>
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"Instruction", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
				public Elronex.Device.Hub.Messages.FirmwareUpdateRequest.RequestInstruction Instruction {
					get { return _Instruction ?? default(Elronex.Device.Hub.Messages.FirmwareUpdateRequest.RequestInstruction); }
					set { _Instruction = value; }
				}
				[global::System.Xml.Serialization.XmlIgnore]
				public bool InstructionSpecified {
					get { return _Instruction != null; }
					// Same rule as PasswordSpecified: setting true on an unset instruction stores
					// DOWNLOAD (0) explicitly, so it is serialized afterwards.
					set { if (value == (_Instruction == null)) _Instruction = value ? this.Instruction : (Elronex.Device.Hub.Messages.FirmwareUpdateRequest.RequestInstruction?)null; }
				}
				private bool ShouldSerializeInstruction() { return InstructionSpecified; }
				private void ResetInstruction() { InstructionSpecified = false; }
					/// <summary>
					/// Instruction codes for field 2, numbered 0 through 5. Each ProtoEnum Value
					/// matches the member's own number, and the numbers rather than the names fix
					/// the wire meaning.
					/// </summary>
					[global::ProtoBuf.ProtoContractAttribute(Name=@"RequestInstruction")]
					public enum RequestInstruction
					{
								[global::ProtoBuf.ProtoEnumAttribute(Name=@"DOWNLOAD", Value=0)]
				DOWNLOAD = 0,
					[global::ProtoBuf.ProtoEnumAttribute(Name=@"INSTALL", Value=1)]
				INSTALL = 1,
					[global::ProtoBuf.ProtoEnumAttribute(Name=@"ABORT", Value=2)]
				ABORT = 2,
					[global::ProtoBuf.ProtoEnumAttribute(Name=@"PAUSE", Value=3)]
				PAUSE = 3,
					[global::ProtoBuf.ProtoEnumAttribute(Name=@"CONTINUE", Value=4)]
				CONTINUE = 4,
					[global::ProtoBuf.ProtoEnumAttribute(Name=@"CHECK", Value=5)]
				CHECK = 5
					
					}
			
				/// <summary>
				/// Store for fields the contract does not declare. Protobuf-net keeps them here
				/// while deserializing, so they are written back out if the same object is
				/// serialized again.
				/// </summary>
				private global::ProtoBuf.IExtension extensionObject;
				/// <summary>
				/// Explicit IExtensible member. Extensible.GetExtensionObject creates the store in
				/// the referenced field only when createIfMissing is true; otherwise it returns
				/// whatever the field holds, which may be null.
				/// </summary>
				global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
					{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			}
			
			/// <summary>
			/// Response with seven fields: a required result, optional status and error enums, two
			/// optional nested sub-messages, and two optional strings on fields 6 and 7.
			/// </summary>
			[global::ProtoBuf.ProtoContractAttribute(Name=@"FirmwareUpdateResponse")]
			public class FirmwareUpdateResponse : global::ProtoBuf.IExtensible {
				public FirmwareUpdateResponse() {}
				
				/// <summary>
				/// Plain bool with no Specified pair. IsRequired makes protobuf-net write field 1
				/// on every serialization, even when it is false.
				/// </summary>
				private bool _result;
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
				public bool result {
					get { return _result; }
					set { _result = value; }
				}
				/// <summary>
				/// An unset status reads as AVAILABLE (0), so check StatusSpecified before treating
				/// AVAILABLE as a real answer from the peer.
				/// </summary>
				private Elronex.Device.Hub.Messages.FirmwareUpdateResponse.ResponseStatus? _Status;
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"Status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
				public Elronex.Device.Hub.Messages.FirmwareUpdateResponse.ResponseStatus Status {
					get { return _Status ?? default(Elronex.Device.Hub.Messages.FirmwareUpdateResponse.ResponseStatus); }
					set { _Status = value; }
				}
				[global::System.Xml.Serialization.XmlIgnore]
				public bool StatusSpecified {
					get { return _Status != null; }
					set { if (value == (_Status == null)) _Status = value ? this.Status : (Elronex.Device.Hub.Messages.FirmwareUpdateResponse.ResponseStatus?)null; }
				}
				private bool ShouldSerializeStatus() { return StatusSpecified; }
				private void ResetStatus() { StatusSpecified = false; }
				
				/// <summary>
				/// Sub-message on field 3 and a reference type, so null is its only "absent" state
				/// and needs no Specified flag. Nothing is written while it is null.
				/// </summary>
				private global::Elronex.Device.Hub.Messages.ResponseProgress _Progress;
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"Progress", DataFormat = global::ProtoBuf.DataFormat.Default)]
				[global::System.ComponentModel.DefaultValue(null)]
				public global::Elronex.Device.Hub.Messages.ResponseProgress Progress {
					get { return _Progress; }
					set { _Progress = value; }
				}
				/// <summary>
				/// An unset error reads as NOERROR (0), so a missing field and an explicit "no
				/// error" look the same unless ErrorSpecified is checked.
				/// </summary>
				private Elronex.Device.Hub.Messages.FirmwareUpdateResponse.ResponseError? _Error;
				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
				public Elronex.Device.Hub.Messages.FirmwareUpdateResponse.ResponseError Error {
					get { return _Error ?? default(Elronex.Device.Hub.Messages.FirmwareUpdateResponse.ResponseError); }
					set { _Error = value; }
				}
				[global::System.Xml.Serialization.XmlIgnore]
				public bool ErrorSpecified {
					get { return _Error != null; }
					set { if (value == (_Error == null)) _Error = value ? this.Error : (Elronex.Device.Hub.Messages.FirmwareUpdateResponse.ResponseError?)null; }
				}
				private bool ShouldSerializeError() { return ErrorSpecified; }
				private void ResetError() { ErrorSpecified = false; }
				
				/// <summary>
				/// Update details as a nested ResponseUpdateInfo on field 5. As with Progress, null
				/// means not sent.
				/// </summary>
				private global::Elronex.Device.Hub.Messages.ResponseUpdateInfo _Update;
				[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"Update", DataFormat = global::ProtoBuf.DataFormat.Default)]
				[global::System.ComponentModel.DefaultValue(null)]
				public global::Elronex.Device.Hub.Messages.ResponseUpdateInfo Update {
					get { return _Update; }
					set { _Update = value; }
				}
				/// <summary>
				/// Fields 6 and 7 hold two strings under the same null-as-absent rule. Their
				/// getters return "" when the value was not received.
				/// </summary>
				private string _CurrentFirmwareVersionRelease;
				[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"CurrentFirmwareVersionRelease", DataFormat = global::ProtoBuf.DataFormat.Default)]
				public string CurrentFirmwareVersionRelease {
					get { return _CurrentFirmwareVersionRelease ?? ""; }
					set { _CurrentFirmwareVersionRelease = value; }
				}
				[global::System.Xml.Serialization.XmlIgnore]
				public bool CurrentFirmwareVersionReleaseSpecified {
					get { return _CurrentFirmwareVersionRelease != null; }
					set { if (value == (_CurrentFirmwareVersionRelease == null)) _CurrentFirmwareVersionRelease = value ? this.CurrentFirmwareVersionRelease : (string)null; }
				}
				private bool ShouldSerializeCurrentFirmwareVersionRelease() { return CurrentFirmwareVersionReleaseSpecified; }
				private void ResetCurrentFirmwareVersionRelease() { CurrentFirmwareVersionReleaseSpecified = false; }
				
				private string _CurrentFirmwareVersionBuild;
				[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"CurrentFirmwareVersionBuild", DataFormat = global::ProtoBuf.DataFormat.Default)]
				public string CurrentFirmwareVersionBuild {
					get { return _CurrentFirmwareVersionBuild ?? ""; }
					set { _CurrentFirmwareVersionBuild = value; }
				}
				[global::System.Xml.Serialization.XmlIgnore]
				public bool CurrentFirmwareVersionBuildSpecified {
					get { return _CurrentFirmwareVersionBuild != null; }
					set { if (value == (_CurrentFirmwareVersionBuild == null)) _CurrentFirmwareVersionBuild = value ? this.CurrentFirmwareVersionBuild : (string)null; }
				}
				private bool ShouldSerializeCurrentFirmwareVersionBuild() { return CurrentFirmwareVersionBuildSpecified; }
				private void ResetCurrentFirmwareVersionBuild() { CurrentFirmwareVersionBuildSpecified = false; }
					/// <summary>
					/// Error codes for field 4, numbered 0 through 6. Code 0 is also what the Error
					/// getter reports when the field is unset.
					/// </summary>
					[global::ProtoBuf.ProtoContractAttribute(Name=@"ResponseError")]
					public enum ResponseError
					{
								[global::ProtoBuf.ProtoEnumAttribute(Name=@"NOERROR", Value=0)]
				NOERROR = 0,
					[global::ProtoBuf.ProtoEnumAttribute(Name=@"DOWNLOAD_ERROR", Value=1)]
				DOWNLOAD_ERROR = 1,
					[global::ProtoBuf.ProtoEnumAttribute(Name=@"UPDATE_ERROR", Value=2)]
				UPDATE_ERROR = 2,
					[global::ProtoBuf.ProtoEnumAttribute(Name=@"INVALID_INSTRUCTION", Value=3)]
				INVALID_INSTRUCTION = 3,
					[global::ProtoBuf.ProtoEnumAttribute(Name=@"CONNECTION_ERROR", Value=4)]
				CONNECTION_ERROR = 4,
					[global::ProtoBuf.ProtoEnumAttribute(Name=@"SERVICE_ERROR", Value=5)]
				SERVICE_ERROR = 5,
					// Any error the other values do not name (alphaCONTROL reads it).
					[global::ProtoBuf.ProtoEnumAttribute(Name=@"OTHER_ERROR", Value=6)]
				OTHER_ERROR = 6
					
					}
					
					/// <summary>
					/// Status codes for field 2, numbered 0 through 6. Peers decode by number, so
					/// reusing or reordering a number changes the meaning of already-encoded
					/// messages.
					/// </summary>
					[global::ProtoBuf.ProtoContractAttribute(Name=@"ResponseStatus")]
					public enum ResponseStatus
					{
								[global::ProtoBuf.ProtoEnumAttribute(Name=@"AVAILABLE", Value=0)]
				AVAILABLE = 0,
					[global::ProtoBuf.ProtoEnumAttribute(Name=@"NOTAVAILABLE", Value=1)]
				NOTAVAILABLE = 1,
					[global::ProtoBuf.ProtoEnumAttribute(Name=@"DOWNLOADING", Value=2)]
				DOWNLOADING = 2,
					[global::ProtoBuf.ProtoEnumAttribute(Name=@"DOWNLOADED", Value=3)]
				DOWNLOADED = 3,
					[global::ProtoBuf.ProtoEnumAttribute(Name=@"ERROR", Value=4)]
				ERROR = 4,
					[global::ProtoBuf.ProtoEnumAttribute(Name=@"INSTALLING", Value=5)]
				INSTALLING = 5,
					[global::ProtoBuf.ProtoEnumAttribute(Name=@"PAUSED", Value=6)]
				PAUSED = 6
					
					}
			
				/// <summary>
				/// Unknown-field store for this message, handled the same way as in
				/// FirmwareUpdateRequest.
				/// </summary>
				private global::ProtoBuf.IExtension extensionObject;
				global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
					{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			}
			
			/// <summary>
			/// Progress sub-message with three optional int32 fields, each encoded as a
			/// TwosComplement varint and each reading 0 when unset.
			/// </summary>
			[global::ProtoBuf.ProtoContractAttribute(Name=@"ResponseProgress")]
			public class ResponseProgress : global::ProtoBuf.IExtensible {
				public ResponseProgress() {}
				/// <summary>
				/// No range check is made here. Any int is stored and sent as given, and a negative
				/// value encodes as a 10-byte varint.
				/// </summary>
				private int? _PercentDone;
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"PercentDone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
				public int PercentDone {
					get { return _PercentDone ?? default(int); }
					set { _PercentDone = value; }
				}
				[global::System.Xml.Serialization.XmlIgnore]
				public bool PercentDoneSpecified {
					get { return _PercentDone != null; }
					// Example: PercentDone = 40, then PercentDoneSpecified = false nulls the
					// field, so the 40 is lost and the getter reads 0. Setting the flag true on an
					// unset field instead records an explicit 0.
					set { if (value == (_PercentDone == null)) _PercentDone = value ? this.PercentDone : (int?)null; }
				}
				private bool ShouldSerializePercentDone() { return PercentDoneSpecified; }
				private void ResetPercentDone() { PercentDoneSpecified = false; }
				
				/// <summary>
				/// Same nullable pattern on field 2. An unset value reads 0, the same as a real 0,
				/// unless DownloadedMbSpecified is consulted.
				/// </summary>
				private int? _DownloadedMb;
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"DownloadedMb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
				public int DownloadedMb {
					get { return _DownloadedMb ?? default(int); }
					set { _DownloadedMb = value; }
				}
				[global::System.Xml.Serialization.XmlIgnore]
				public bool DownloadedMbSpecified {
					get { return _DownloadedMb != null; }
					set { if (value == (_DownloadedMb == null)) _DownloadedMb = value ? this.DownloadedMb : (int?)null; }
				}
				private bool ShouldSerializeDownloadedMb() { return DownloadedMbSpecified; }
				private void ResetDownloadedMb() { DownloadedMbSpecified = false; }
				
				/// <summary>
				/// Field 3 follows the same pattern. Nothing in this class fixes a unit for the
				/// number.
				/// </summary>
				private int? _Eta;
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"Eta", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
				public int Eta {
					get { return _Eta ?? default(int); }
					set { _Eta = value; }
				}
				[global::System.Xml.Serialization.XmlIgnore]
				public bool EtaSpecified {
					get { return _Eta != null; }
					set { if (value == (_Eta == null)) _Eta = value ? this.Eta : (int?)null; }
				}
				private bool ShouldSerializeEta() { return EtaSpecified; }
				private void ResetEta() { EtaSpecified = false; }
				/// <summary>
				/// Unknown-field store, so fields added by a newer sender survive inside this
				/// sub-message.
				/// </summary>
				private global::ProtoBuf.IExtension extensionObject;
				global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
					{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			}
			
			/// <summary>
			/// Update-info sub-message with an optional int on field 1 and two optional strings on
			/// fields 2 and 3.
			/// </summary>
			[global::ProtoBuf.ProtoContractAttribute(Name=@"ResponseUpdateInfo")]
			public class ResponseUpdateInfo : global::ProtoBuf.IExtensible {
				public ResponseUpdateInfo() {}
				/// <summary>
				/// An unset SizeMb reads as 0, so SizeMbSpecified is the only way to tell a
				/// reported zero from a missing value.
				/// </summary>
				private int? _SizeMb;
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"SizeMb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
				public int SizeMb {
					get { return _SizeMb ?? default(int); }
					set { _SizeMb = value; }
				}
				[global::System.Xml.Serialization.XmlIgnore]
				public bool SizeMbSpecified {
					get { return _SizeMb != null; }
					set { if (value == (_SizeMb == null)) _SizeMb = value ? this.SizeMb : (int?)null; }
				}
				private bool ShouldSerializeSizeMb() { return SizeMbSpecified; }
				private void ResetSizeMb() { SizeMbSpecified = false; }
				
				/// <summary>
				/// The getter returns "" when the field is absent, and BuildSpecified distinguishes
				/// the two cases.
				/// </summary>
				private string _Build;
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"Build", DataFormat = global::ProtoBuf.DataFormat.Default)]
				public string Build {
					get { return _Build ?? ""; }
					set { _Build = value; }
				}
				[global::System.Xml.Serialization.XmlIgnore]
				public bool BuildSpecified {
					get { return _Build != null; }
					set { if (value == (_Build == null)) _Build = value ? this.Build : (string)null; }
				}
				private bool ShouldSerializeBuild() { return BuildSpecified; }
				private void ResetBuild() { BuildSpecified = false; }
				
				/// <summary>
				/// Same rule as Build, on field 3.
				/// </summary>
				private string _Release;
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"Release", DataFormat = global::ProtoBuf.DataFormat.Default)]
				public string Release {
					get { return _Release ?? ""; }
					set { _Release = value; }
				}
				[global::System.Xml.Serialization.XmlIgnore]
				public bool ReleaseSpecified {
					get { return _Release != null; }
					set { if (value == (_Release == null)) _Release = value ? this.Release : (string)null; }
				}
				private bool ShouldSerializeRelease() { return ReleaseSpecified; }
				private void ResetRelease() { ReleaseSpecified = false; }
				/// <summary>
				/// Unknown-field store for this sub-message.
				/// </summary>
				private global::ProtoBuf.IExtension extensionObject;
				global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
					{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			}
			
			/// <summary>
			/// Declares no fields, so an instance serializes to an empty payload and only the type
			/// the receiver decodes into gives it meaning. Any fields a sender includes are kept in
			/// the extension store.
			/// </summary>
			[global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableHubUpdatesRequest")]
			public class AvailableHubUpdatesRequest : global::ProtoBuf.IExtensible
			{
				public AvailableHubUpdatesRequest() {}
				private global::ProtoBuf.IExtension extensionObject;
				global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
					{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			}
			
			/// <summary>
			/// Reply with a required result on field 1, followed by two optional string-and-bool
			/// pairs on fields 2 to 5.
			/// </summary>
			[global::ProtoBuf.ProtoContractAttribute(Name=@"AvailableHubUpdatesResponse")]
			public class AvailableHubUpdatesResponse : global::ProtoBuf.IExtensible {
				public AvailableHubUpdatesResponse() {}
				
				private bool _result;
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
				public bool result {
					get { return _result; }
					set { _result = value; }
				}
				/// <summary>
				/// Null means not reported. The getter turns this into "", so test
				/// A2ServiceUpdateVersionSpecified before reading an empty version as meaningful.
				/// </summary>
				private string _A2ServiceUpdateVersion;
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"A2ServiceUpdateVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
				public string A2ServiceUpdateVersion {
					get { return _A2ServiceUpdateVersion ?? ""; }
					set { _A2ServiceUpdateVersion = value; }
				}
				[global::System.Xml.Serialization.XmlIgnore]
				public bool A2ServiceUpdateVersionSpecified {
					get { return _A2ServiceUpdateVersion != null; }
					set { if (value == (_A2ServiceUpdateVersion == null)) _A2ServiceUpdateVersion = value ? this.A2ServiceUpdateVersion : (string)null; }
				}
				private bool ShouldSerializeA2ServiceUpdateVersion() { return A2ServiceUpdateVersionSpecified; }
				private void ResetA2ServiceUpdateVersion() { A2ServiceUpdateVersionSpecified = false; }
				
				/// <summary>
				/// bool? keeps "not reported" apart from false. The getter returns false in both
				/// cases, so read the Specified flag first.
				/// </summary>
				private bool? _A2ServiceUpdateDownloaded;
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"A2ServiceUpdateDownloaded", DataFormat = global::ProtoBuf.DataFormat.Default)]
				public bool A2ServiceUpdateDownloaded {
					get { return _A2ServiceUpdateDownloaded ?? default(bool); }
					set { _A2ServiceUpdateDownloaded = value; }
				}
				[global::System.Xml.Serialization.XmlIgnore]
				public bool A2ServiceUpdateDownloadedSpecified {
					get { return _A2ServiceUpdateDownloaded != null; }
					// Setting the flag to true on an unset value records an explicit false, which
					// is then written on field 3.
					set { if (value == (_A2ServiceUpdateDownloaded == null)) _A2ServiceUpdateDownloaded = value ? this.A2ServiceUpdateDownloaded : (bool?)null; }
				}
				private bool ShouldSerializeA2ServiceUpdateDownloaded() { return A2ServiceUpdateDownloadedSpecified; }
				private void ResetA2ServiceUpdateDownloaded() { A2ServiceUpdateDownloadedSpecified = false; }
				
				/// <summary>
				/// Same null-as-absent string rule as field 2, on field 4.
				/// </summary>
				private string _FirmwareUpdateVersion;
				[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"FirmwareUpdateVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
				public string FirmwareUpdateVersion {
					get { return _FirmwareUpdateVersion ?? ""; }
					set { _FirmwareUpdateVersion = value; }
				}
				[global::System.Xml.Serialization.XmlIgnore]
				public bool FirmwareUpdateVersionSpecified {
					get { return _FirmwareUpdateVersion != null; }
					set { if (value == (_FirmwareUpdateVersion == null)) _FirmwareUpdateVersion = value ? this.FirmwareUpdateVersion : (string)null; }
				}
				private bool ShouldSerializeFirmwareUpdateVersion() { return FirmwareUpdateVersionSpecified; }
				private void ResetFirmwareUpdateVersion() { FirmwareUpdateVersionSpecified = false; }
				
				/// <summary>
				/// Same nullable bool rule as field 3, on field 5.
				/// </summary>
				private bool? _FirmwareUpdateDownloaded;
				[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"FirmwareUpdateDownloaded", DataFormat = global::ProtoBuf.DataFormat.Default)]
				public bool FirmwareUpdateDownloaded {
					get { return _FirmwareUpdateDownloaded ?? default(bool); }
					set { _FirmwareUpdateDownloaded = value; }
				}
				[global::System.Xml.Serialization.XmlIgnore]
				public bool FirmwareUpdateDownloadedSpecified {
					get { return _FirmwareUpdateDownloaded != null; }
					set { if (value == (_FirmwareUpdateDownloaded == null)) _FirmwareUpdateDownloaded = value ? this.FirmwareUpdateDownloaded : (bool?)null; }
				}
				private bool ShouldSerializeFirmwareUpdateDownloaded() { return FirmwareUpdateDownloadedSpecified; }
				private void ResetFirmwareUpdateDownloaded() { FirmwareUpdateDownloadedSpecified = false; }
				private global::ProtoBuf.IExtension extensionObject;
				global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
					{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			}
			
			/// <summary>
			/// Restart request with one optional string. Unlike the other optional fields in these
			/// messages, it has no nullable backing or Specified flag.
			/// </summary>
			[global::ProtoBuf.ProtoContractAttribute(Name=@"HubRestartRequest")]
			public class HubRestartRequest : global::ProtoBuf.IExtensible {
				public HubRestartRequest() {}
				/// <summary>
				/// Starts as "", and DefaultValue("") marks that as the default. Protobuf-net
				/// therefore omits an empty password, and a reader keeps its own "", so on the wire
				/// sending "" is the same as sending nothing.
				/// </summary>
				private string _password = "";
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
				[global::System.ComponentModel.DefaultValue("")]
				public string password {
					get { return _password; }
					set { _password = value; }
				}
				private global::ProtoBuf.IExtension extensionObject;
				global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
					{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			}
				
			/// <summary>
			/// Reply holding only the required result, which is written even when false.
			/// </summary>
			[global::ProtoBuf.ProtoContractAttribute(Name=@"HubRestartResponse")]
			public class HubRestartResponse : global::ProtoBuf.IExtensible {
				public HubRestartResponse() {}
				
				private bool _result;
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
				public bool result {
					get { return _result; }
					set { _result = value; }
				}
				private global::ProtoBuf.IExtension extensionObject;
				global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
					{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			}
			
			/// <summary>
			/// No fields: an empty payload whose type alone carries the request.
			/// </summary>
			[global::ProtoBuf.ProtoContractAttribute(Name=@"LteCarrierScanRequest")]
			public class LteCarrierScanRequest : global::ProtoBuf.IExtensible
			{
				public LteCarrierScanRequest() {}
				private global::ProtoBuf.IExtension extensionObject;
				global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
					{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			}
			
			/// <summary>
			/// Reply with a required result and a repeated string field.
			/// </summary>
			[global::ProtoBuf.ProtoContractAttribute(Name=@"LteCarrierScanResponse")]
			public class LteCarrierScanResponse : global::ProtoBuf.IExtensible
			{
				public LteCarrierScanResponse() {}
				
				private bool _result;
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
				public bool result {
					get { return _result; }
					set { _result = value; }
				}
				/// <summary>
				/// Readonly and created with the object, so the list is never null. Protobuf-net
				/// adds decoded items to it through the getter, which is why there is no setter.
				/// Each entry becomes its own field-2 record in list order, and an empty list
				/// writes nothing.
				/// </summary>
				private readonly global::System.Collections.Generic.List<string> _lteCarriersAvailable = new global::System.Collections.Generic.List<string>();
				[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"lteCarriersAvailable", DataFormat = global::ProtoBuf.DataFormat.Default)]
				public global::System.Collections.Generic.List<string> lteCarriersAvailable
				{
					get { return _lteCarriersAvailable; }
				}
			
				private global::ProtoBuf.IExtension extensionObject;
				global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
					{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			}
			
			/// <summary>
			/// No fields, like the other scan request, so an instance serializes to zero bytes.
			/// </summary>
			[global::ProtoBuf.ProtoContractAttribute(Name=@"WifiScanRequest")]
			public class WifiScanRequest : global::ProtoBuf.IExtensible
			{
				public WifiScanRequest() {}
				private global::ProtoBuf.IExtension extensionObject;
				global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
					{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			}
			
			/// <summary>
			/// Reply with a required result and a repeated list of nested WifiInfo messages.
			/// </summary>
			[global::ProtoBuf.ProtoContractAttribute(Name=@"WifiScanResponse")]
			public class WifiScanResponse : global::ProtoBuf.IExtensible
			{
				public WifiScanResponse() {}
				
				private bool _result;
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
				public bool result {
					get { return _result; }
					set { _result = value; }
				}
				/// <summary>
				/// Each WifiInfo is written as a separate length-delimited field-2 record. List
				/// order is preserved, and duplicate entries are kept as they are.
				/// </summary>
				private readonly global::System.Collections.Generic.List<WifiInfo> _wifisAvailable = new global::System.Collections.Generic.List<WifiInfo>();
				[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"wifisAvailable", DataFormat = global::ProtoBuf.DataFormat.Default)]
				public global::System.Collections.Generic.List<WifiInfo> wifisAvailable
				{
					get { return _wifisAvailable; }
				}
			
				private global::ProtoBuf.IExtension extensionObject;
				global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
					{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			}
			
			/// <summary>
			/// One scanned network, made of a required string and an optional int and bool. These
			/// are stored as plain fields with declared defaults rather than nullable backing.
			/// </summary>
			[global::ProtoBuf.ProtoContractAttribute(Name=@"WifiInfo")]
			public class WifiInfo : global::ProtoBuf.IExtensible {
				public WifiInfo() {}
				
				/// <summary>
				/// The field has no initializer, so a fresh instance's ssid is null until it is
				/// assigned or read from a message.
				/// </summary>
				private string _ssid;
				[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"ssid", DataFormat = global::ProtoBuf.DataFormat.Default)]
				public string ssid {
					get { return _ssid; }
					set { _ssid = value; }
				}
				/// <summary>
				/// DefaultValue(0) lets protobuf-net skip writing a strength of 0, and a reader
				/// then keeps the initial 0, so "0" and "not reported" cannot be told apart. A
				/// negative value, being a TwosComplement varint, takes ten bytes.
				/// </summary>
				private int _strength = default(int);
				[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"strength", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
				[global::System.ComponentModel.DefaultValue(default(int))]
				public int strength {
					get { return _strength; }
					set { _strength = value; }
				}
				/// <summary>
				/// Same default rule: false is not written, and an absent field reads back as
				/// false.
				/// </summary>
				private bool _secured = default(bool);
				[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"secured", DataFormat = global::ProtoBuf.DataFormat.Default)]
				[global::System.ComponentModel.DefaultValue(default(bool))]
				public bool secured {
					get { return _secured; }
					set { _secured = value; }
				}
				/// <summary>
				/// Unknown-field store, so extra fields in a network entry survive a read and
				/// rewrite.
				/// </summary>
				private global::ProtoBuf.IExtension extensionObject;
				global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
					{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			}
			
			/// <summary>
			/// No fields: serializes to an empty payload, with any extra fields a sender adds kept
			/// in the extension store.
			/// </summary>
			[global::ProtoBuf.ProtoContractAttribute(Name=@"HubConfigReadRequest")]
			public class HubConfigReadRequest : global::ProtoBuf.IExtensible
			{
				public HubConfigReadRequest() {}
				private global::ProtoBuf.IExtension extensionObject;
				global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
					{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			}
}
