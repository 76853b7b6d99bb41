/*
 * Defines four device models for tag writers, each adding its own identifying fields to the shared
 * blockable-device state. All four follow one pattern: setters notify only on change, IdEquals
 * matches only another model of its own type with an equal identifier, ToString builds a display
 * label, and Copy fills the model from a source device. The virtual Copy checks whether the source
 * is the matching device interface; if so it forwards to a typed overload that copies the shared
 * fields and then the type's own, otherwise it copies only the shared fields.
 */
using System;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter;
using Elronex.AlphaService.Messages;

namespace Elronex.AlphaControl.Domain.Models
{
    public class AlphaTagWriterDeviceModel : BlockableDeviceModel
    {
        private string _serialId;
        private string _description;

        public AlphaTagWriterDeviceModel()
        {
        }

        /// <summary>
        /// The base constructor's call to the virtual Copy reaches the override here, so SerialId
        /// and Description are filled although this body is empty.
        /// </summary>
        public AlphaTagWriterDeviceModel(IAlphaTagWriterDevice sourceDevice) : base(sourceDevice)
        {
        }

        public string SerialId
        {
            get => _serialId;
            set
            {
                if (_serialId != value)
                {
                    _serialId = value;
                    NotifyOfPropertyChange(() => SerialId);
                }
            }
        }
        public string Description
        {
            get => _description;
            set
            {
                if (_description != value)
                {
                    _description = value;
                    NotifyOfPropertyChange(() => Description);
                }
            }
        }

        /// <summary>
        /// Comparison is ordinal and case-sensitive; two models whose SerialId is null count as
        /// equal, and any other model type gives false.
        /// </summary>
        public override bool IdEquals(BlockableDeviceModel other)
        {
            return other is AlphaTagWriterDeviceModel otherAlpha && string.Equals(SerialId, otherAlpha.SerialId);
        }

        /// <summary>
        /// For Description "Reader", SerialId "A12" and Node "N1" this yields "Reader:A12 [N1]"; a
        /// null part prints as empty text.
        /// </summary>
        public override string ToString()
        {
            return $"{Description}:{SerialId} [{Node}]";
        }

        /// <summary>
        /// A null source fails the type test and reaches the base Copy, which ignores it.
        /// </summary>
        public override void Copy(IBlockableDevice sourceDevice)
        {
            if (!(sourceDevice is IAlphaTagWriterDevice alphaTagWriterDevice))
            {
                base.Copy(sourceDevice);
                return;
            }

            // The pattern variable's static type is IAlphaTagWriterDevice, so overload resolution
            // picks the typed Copy below instead of calling this method again.
            this.Copy(alphaTagWriterDevice);
        }

        public void Copy(IAlphaTagWriterDevice sourceDevice)
        {
            if (sourceDevice == null)
            {
                return;
            }
            // base.Copy is a non-virtual call, so it copies only the shared fields and does not
            // dispatch back to the override.
            base.Copy(sourceDevice);
            this.SerialId = sourceDevice.SerialId;
            this.Description = sourceDevice.Description;
        }
    }

    public class SlsTagWriterDeviceModel : BlockableDeviceModel
    {
        private Guid _serialId;
        private string _portName;
        private string _description;

        public SlsTagWriterDeviceModel()
        {
        }

        /// <summary>
        /// As with the Alpha model, the virtual Copy run from the base constructor fills SerialId,
        /// PortName and Description.
        /// </summary>
        public SlsTagWriterDeviceModel(ISlsTagWriterDevice sourceDevice) : base(sourceDevice)
        {
        }
        public Guid SerialId
        {
            get => _serialId;
            set
            {
                if (_serialId != value)
                {
                    _serialId = value;
                    NotifyOfPropertyChange(() => SerialId);
                }
            }
        }
        public string PortName
        {
            get => _portName;
            set
            {
                if (_portName != value)
                {
                    _portName = value;
                    NotifyOfPropertyChange(() => PortName);
                }
            }
        }
        public string Description
        {
            get => _description;
            set
            {
                if (_description != value)
                {
                    _description = value;
                    NotifyOfPropertyChange(() => Description);
                }
            }
        }

        /// <summary>
        /// Equals on two Guid values compares them by value, so models with the same SerialId match
        /// regardless of port or description.
        /// </summary>
        public override bool IdEquals(BlockableDeviceModel other)
        {
            return other is SlsTagWriterDeviceModel otherSls && Equals(SerialId, otherSls.SerialId);
        }

        public override string ToString()
        {
            // Labels the device by PortName, then SerialId in its default Guid format, then Node
            // in brackets.
            return $"{PortName}:{SerialId} [{Node}]";
        }

        public override void Copy(IBlockableDevice sourceDevice)
        {
            if (!(sourceDevice is ISlsTagWriterDevice slsTagWriterDevice))
            {
                base.Copy(sourceDevice);
                return;
            }

            // Resolves to the ISlsTagWriterDevice overload, which copies the shared fields first
            // through base.Copy and then SerialId, PortName and Description.
            this.Copy(slsTagWriterDevice);
        }

        public void Copy(ISlsTagWriterDevice sourceDevice)
        {
            if (sourceDevice == null)
            {
                return;
            }
            base.Copy(sourceDevice);
            this.SerialId = sourceDevice.SerialId;
            this.PortName = sourceDevice.PortName;
            this.Description = sourceDevice.Description;
        }
    }

    /// <summary>
    /// Mirrors the SLS model field for field; only the source interface accepted by Copy differs.
    /// </summary>
    public class M1TagWriterDeviceModel : BlockableDeviceModel
    {
        private Guid _serialId;
        private string _portName;
        private string _description;

        public M1TagWriterDeviceModel()
        {
        }

        public M1TagWriterDeviceModel(IM1TagWriterDevice sourceDevice) : base(sourceDevice)
        {
        }
        public Guid SerialId
        {
            get => _serialId;
            set
            {
                if (_serialId != value)
                {
                    _serialId = value;
                    NotifyOfPropertyChange(() => SerialId);
                }
            }
        }
        public string PortName
        {
            get => _portName;
            set
            {
                if (_portName != value)
                {
                    _portName = value;
                    NotifyOfPropertyChange(() => PortName);
                }
            }
        }
        public string Description
        {
            get => _description;
            set
            {
                if (_description != value)
                {
                    _description = value;
                    NotifyOfPropertyChange(() => Description);
                }
            }
        }

        /// <summary>
        /// Only another M1TagWriterDeviceModel can match; an SLS model with the same SerialId gives
        /// false.
        /// </summary>
        public override bool IdEquals(BlockableDeviceModel other)
        {
            return other is M1TagWriterDeviceModel otherM1 && Equals(SerialId, otherM1.SerialId);
        }

        public override string ToString()
        {
            return $"{PortName}:{SerialId} [{Node}]";
        }

        public override void Copy(IBlockableDevice sourceDevice)
        {
            if (!(sourceDevice is IM1TagWriterDevice m1TagWriterDevice))
            {
                base.Copy(sourceDevice);
                return;
            }

            // Static type IM1TagWriterDevice selects the typed overload, avoiding a recursive call
            // to this method.
            this.Copy(m1TagWriterDevice);
        }

        public void Copy(IM1TagWriterDevice sourceDevice)
        {
            if (sourceDevice == null)
            {
                return;
            }
            base.Copy(sourceDevice);
            this.SerialId = sourceDevice.SerialId;
            this.PortName = sourceDevice.PortName;
            this.Description = sourceDevice.Description;
        }
    }

    /// <summary>
    /// Identifies the device by Id and records its TagType; it copies no port or description.
    /// </summary>
    public class G1TagWriterDeviceModel : BlockableDeviceModel
    {
        private Guid _id;
        private AvailableG1TagWriterResponse.G1TagWriterDevice.TagType _tagType;

        public G1TagWriterDeviceModel()
        {
        }

        public G1TagWriterDeviceModel(IG1TagWriterDevice sourceDevice) : base(sourceDevice)
        {
        }
        public Guid Id
        {
            get => _id;
            set
            {
                if (_id != value)
                {
                    _id = value;
                    NotifyOfPropertyChange(() => Id);
                }
            }
        }

        public AvailableG1TagWriterResponse.G1TagWriterDevice.TagType TagType
        {
            get => _tagType;
            set
            {
                if (_tagType != value)
                {
                    _tagType = value;
                    NotifyOfPropertyChange(() => TagType);
                }
            }
        }

        /// <summary>
        /// Guid equality is by value; a model of any other type never matches.
        /// </summary>
        public override bool IdEquals(BlockableDeviceModel other)
        {
            return other is G1TagWriterDeviceModel otherG1 && Id == otherG1.Id;
        }

        public override string ToString()
        {
            return $"G1 tagwriter:{Id} [{Node}]";
        }

        public override void Copy(IBlockableDevice sourceDevice)
        {
            if (!(sourceDevice is IG1TagWriterDevice g1TagWriterDevice))
            {
                base.Copy(sourceDevice);
                return;
            }

            // Forwards to the IG1TagWriterDevice overload, which copies the shared fields and then
            // Id and TagType.
            this.Copy(g1TagWriterDevice);
        }

        public void Copy(IG1TagWriterDevice sourceDevice)
        {
            if (sourceDevice == null)
            {
                return;
            }
            base.Copy(sourceDevice);
            this.Id = sourceDevice.Id;
            this.TagType = sourceDevice.TagType;
        }
    }
}
