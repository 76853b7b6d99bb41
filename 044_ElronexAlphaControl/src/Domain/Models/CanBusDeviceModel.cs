using System;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Infrastructure.AlphaService;

namespace Elronex.AlphaControl.Domain.Models
{
    /// <summary>
    /// Model class for CAN bus device.
    /// </summary>
    public class CanBusDeviceModel : BlockableDeviceModel, ICanBusDeviceModel
    {
        #region Fields (1)

        /// <summary>
        /// Default Guid.Empty until a source device or the setter assigns one.
        /// </summary>
        private Guid _id;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Initializes a new instance of the <see cref="CanBusDeviceModel" /> class.
        /// </summary>
        public CanBusDeviceModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanBusDeviceModel"/> class.
        /// </summary>
        /// <param name="sourceDevice">The source device.</param>
        public CanBusDeviceModel(IG1CanBusDevice sourceDevice)
            : base(sourceDevice)
        {
        }

        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id of the device.</value>
        public Guid Id
        {
            get { return _id; }
            set
            {
                // Change notification fires only when the value actually differs.
                if (_id != value)
                {
                    _id = value;
                    NotifyOfPropertyChange(() => Id);
                }
            }
        }

        #endregion Properties

        #region Methods (12)

        /// <summary>
        /// Ids the check.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>System.Boolean.</returns>
        public override bool IdEquals(BlockableDeviceModel other)
        {
            var otherCanBus = other as CanBusDeviceModel;
            return otherCanBus != null && this.Id == otherCanBus.Id;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return string.Format("CanBus device:{0} - [{1}]", Id, Node);
        }

        /// <summary>
        /// Copies the specified source device.
        /// </summary>
        /// <param name="sourceDevice">The source device.</param>
        public override void Copy(IBlockableDevice sourceDevice)
        {
            // Non-CAN sources copy only the base fields and leave Id unchanged.
            var sourceCanBusDevice = sourceDevice as IG1CanBusDevice;
            if (sourceCanBusDevice == null)
            {
                base.Copy(sourceDevice);
            }
            else
            {
                this.Copy(sourceCanBusDevice);
            }
        }

        /// <summary>
        /// Copies the specified source device.
        /// </summary>
        /// <param name="sourceDevice">The source device.</param>
        public void Copy(IG1CanBusDevice sourceDevice)
        {
            // A null source is ignored and leaves the model as it was.
            if (sourceDevice == null) return;

            base.Copy(sourceDevice);
            // Base fields are copied first, then Id, which raises its own change notice if it
            // differs.
            this.Id = sourceDevice.Id;
        }

        #endregion Methods
    }
}
