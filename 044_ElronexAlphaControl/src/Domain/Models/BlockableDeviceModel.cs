/*
 * Holds the observable state shared by every blockable device model: whether the device is blocked
 * and by whom, its node and network node, when it was discovered, and whether it is selected. Each
 * setter stores the value and raises a change notification only when the new value differs from
 * the stored one. Copy pulls the shared fields from an IBlockableDevice source. Subclasses extend
 * Copy for their own fields and define IdEquals to say when two models describe the same device.
 */
using System;
using Caliburn.Micro;
using Elronex.AlphaControl.Infrastructure.AlphaService;

namespace Elronex.AlphaControl.Domain.Models
{
    public abstract class BlockableDeviceModel : PropertyChangedBase
    {
        private bool _isBlocked;
        private string _blockedBy;
        private string _node;
        private string _networkNode;
        private DateTime _discovered;
        private bool _isSelected;

        protected BlockableDeviceModel()
        {
        }
        /// <summary>
        /// Copy is virtual, so this call runs the subclass override before the subclass constructor
        /// body executes; the subclasses rely on that to fill their own fields from the same
        /// source.
        /// </summary>
        protected BlockableDeviceModel(IBlockableDevice sourceDevice)
        {
            this.Copy(sourceDevice);
        }
        public bool IsBlocked
        {
            get => _isBlocked;
            set
            {
                if (_isBlocked != value)
                {
                    _isBlocked = value;
                    NotifyOfPropertyChange(() => IsBlocked);
                }
            }
        }
        public string BlockedBy
        {
            get => _blockedBy;
            set
            {
                if (_blockedBy != value)
                {
                    _blockedBy = value;
                    NotifyOfPropertyChange(() => BlockedBy);
                }
            }
        }
        public string Node
        {
            get => _node;
            set
            {
                if (_node != value)
                {
                    _node = value;
                    NotifyOfPropertyChange(() => Node);
                }
            }
        }
        public string NetworkNode
        {
            get => _networkNode;
            set
            {
                if (_networkNode != value)
                {
                    _networkNode = value;
                    NotifyOfPropertyChange(() => NetworkNode);
                }
            }
        }
        /// <summary>
        /// DateTime equality compares ticks only, so assigning a value that differs just in Kind
        /// raises no notification.
        /// </summary>
        public DateTime Discovered
        {
            get => _discovered;
            set
            {
                if (_discovered != value)
                {
                    _discovered = value;
                    NotifyOfPropertyChange(() => Discovered);
                }
            }
        }
        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    NotifyOfPropertyChange(() => IsSelected);
                }
            }
        }
        /// <summary>
        /// A null source leaves every field unchanged. IsSelected is not copied, so refreshing from
        /// a source keeps the current selection.
        /// </summary>
        public virtual void Copy(IBlockableDevice sourceDevice)
        {
            if (sourceDevice == null)
            {
                return;
            }
            this.BlockedBy = sourceDevice.BlockedBy;
            this.IsBlocked = sourceDevice.IsBlocked;
            this.Node = sourceDevice.Node;
            this.NetworkNode = sourceDevice.NetworkNode;
            this.Discovered = sourceDevice.Discovered;
        }
        public abstract bool IdEquals(BlockableDeviceModel other);
    }


}
