/*
 * Screen for choosing a discovered cloud service. It keeps FilteredServices in step with what the
 * cloud service locator knows, admitting only allowed device types whose computer name can be
 * resolved. Picking a service creates an edit conductor as EditViewModel. Read and Write are
 * published as messages, and their availability comes back through MessageHubConfigCanReadWrite.
 * The constructor registers protobuf types and subscribes to messages, and Dispose undoes both;
 * discovery starts only when the view loads.
 */
using Caliburn.Micro;

using Elronex.AlphaControl.Application.ViewModels.Hub;
using Elronex.AlphaControl.Domain.AlphaService.Cloud;
using Elronex.AlphaControl.Infrastructure.AlphaService;
using Elronex.AlphaControl.Infrastructure.AlphaService.Cloud;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Networking.Peer;
using Elronex.AlphaService.Services.Messages;
using Elronex.AlphaService.Telemetry;
using Elronex.Library;
using Elronex.Library.Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.ServiceBus;
using Elronex.Device.Hub.Messages;
using Elronex.AlphaControl.Application.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.Cloud
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(CloudServicesSelectViewModel))]
    public class CloudServicesSelectViewModel : ViewModelBase, IEditShell, IHandle<MessageHubConfigCanReadWrite>, IHandle<MessageHubRemoved>
    {
        private readonly IServiceLocator _serviceLocator;
        private readonly IEventAggregator _messenger;
        private object _editViewModel;
        private ICloudServiceLocator _cloudServiceLocator;
        private ICloudServiceViewModel _selectedService;
        private bool _canRead;
        private bool _canWrite;

        /// <summary>
        ///     Filters Cloud services in case that someone pairs not allowed device.
        /// </summary>
        private readonly CloudService.TypeOfDevice[] allowedTypes = new[]
        {
            CloudService.TypeOfDevice.Unknown,
            CloudService.TypeOfDevice.Hub,
        };

        [ImportingConstructor]
        public CloudServicesSelectViewModel(IEventAggregator messenger, IServiceLocator serviceLocator)
        {
            _messenger = messenger;
            _serviceLocator = serviceLocator;
            _cloudServiceLocator = serviceLocator.Resolve<ICloudServiceLocator>();
            // The subscription routes MessageHubConfigCanReadWrite and MessageHubRemoved to the
            // Handle methods below until Dispose unsubscribes.
            _messenger.Subscribe(this);
            // Registers the protobuf contracts from the assembly that holds HubConfigReadRequest;
            // Dispose removes that same assembly again.
            Serializer.Instance.AppendProtoBufsFromAssembly(Assembly.GetAssembly(typeof(HubConfigReadRequest)));
            FilteredServices = new BindableCollection<ICloudServiceViewModel>();
            // Found and lost events both rebuild the list from the locator's KnownServices. Change
            // events only invalidate the existing view models whose NetworkNode matches, which
            // refreshes their bindings without recreating them.
            _cloudServiceLocator.ServicesFound = services => UpdateFilteredServices();
            _cloudServiceLocator.ServicesLost = services => UpdateFilteredServices();
            _cloudServiceLocator.ServicesChange = s => FilteredServices.Where(service => s.Any(svc => svc.NetworkNode.Equals(service.CloudService.NetworkNode))).ForEach(service =>
            {
                service.Invalidate();
            });
        }

        public IObservableCollection<ICloudServiceViewModel> FilteredServices { get; private set; }

        /// <summary>
        /// Set only by UpdateFilteredServices, which raises the change notification by hand.
        /// </summary>
        public bool HasServices { get; private set; }

        public ICloudServiceViewModel SelectedService
        {
            get { return _selectedService; }
            set
            {
                _selectedService = value;
                NotifyOfPropertyChange(() => SelectedService);
            }
        }

        public object EditViewModel
        {
            get { return _editViewModel; }
            private set
            {
                _editViewModel = value;
                // Any change of edit view model disables Read and Write until the next
                // MessageHubConfigCanReadWrite message sets the flags again.
                _canRead = false;
                _canWrite = false;
                NotifyOfPropertyChange(() => EditViewModel);
                NotifyOfPropertyChange(() => CanRead);
                NotifyOfPropertyChange(() => CanWrite);
            }
        }

        public void Read()
        {
            _messenger.Publish(new MessageHubPerformRead());
        }

        public void Write()
        {
            _messenger.Publish(new MessageHubPerformWrite());
        }

        public bool CanRead
        {
            get
            {
                return EditViewModel != null && _canRead;
            }
        }

        public bool CanWrite
        {
            get
            {
                return EditViewModel != null && _canWrite;
            }
        }

        public override void Dispose(bool disposing, bool disposed)
        {
            // Unsubscribing and removing the protobufs happen only on the first dispose. Disposing
            // the locator and the current edit view model runs on every call.
            if (!disposed)
            {
                _messenger.Unsubscribe(this);
                Serializer.Instance.RemoveProtoBufsFromAssembly(Assembly.GetAssembly(typeof(HubConfigReadRequest)));
            }
            TypeExtensions.SafeDispose(ref _cloudServiceLocator);
            ActivateEditViewModel(null);

            base.Dispose(disposing, disposed);
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            // Discovery begins only once the view has loaded, so the locator callbacks that fill
            // FilteredServices fire only after that.
            _cloudServiceLocator.Start();
        }

        public void Back()
        {
            _serviceLocator.Resolve<IEventAggregator>().Publish(new GoBackMessage());
        }

        public void ActivateEditViewModel(object viewModel)
        {
            // Returns early only when both the current and the new view model are null. In every
            // other case the current one is disposed first if it is IDisposable.
            if (EditViewModel == viewModel && EditViewModel == null)
            {
                return;
            }

            var disposable = EditViewModel as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }

            EditViewModel = viewModel;

            // An edit child gets a reference back to this shell.
            var editChild = EditViewModel as IEditChild;
            if (editChild != null)
            {
                editChild.EditShell = this;
            }

            NotifyOfPropertyChange(() => EditViewModel);
        }

        public void Cancel()
        {
            SelectedService = null;
            ActivateEditViewModel(null);
        }

        public void Accept()
        {
        }

        public void Select(CloudServiceViewModel param)
        {
            SelectedService = param;
            // Each selection creates a new edit conductor for the chosen service; a null parameter
            // just clears the edit area.
            ActivateEditViewModel(param == null ? null : new CloudServiceEditConductor(_messenger, _serviceLocator, param));
        }

        public void RefreshCloudServices()
        {
            _cloudServiceLocator.Refresh();
        }

        /// <summary>
        /// Compares the list with KnownServices by NetworkNode. For example, if the list holds A
        /// and B and the locator knows B and C, then A is removed, B keeps its existing view model,
        /// and C is added if CanAdd allows it. A known service that was rejected is not in the
        /// list, so it is checked again on every update.
        /// </summary>
        private void UpdateFilteredServices()
        {
            IObservableCollection<ICloudServiceViewModel> RemovedServices = new BindableCollection<ICloudServiceViewModel>();

            //find removed Services
            FilteredServices.ForEach(filteredService =>
            {
                if (_cloudServiceLocator.KnownServices.Any(cloudService => cloudService.NetworkNode == filteredService.CloudService.NetworkNode) == false)
                {
                    // Removals are collected first because removing items from FilteredServices
                    // while ForEach walks over it would change the collection during enumeration.
                    RemovedServices.Add(filteredService);
                }
            });

            //remove Services
            RemovedServices.ForEach(removedService => FilteredServices.Remove(removedService));

            //find new Services
            _cloudServiceLocator.KnownServices.ForEach(cloudService =>
            {
                if (FilteredServices.Any(filteredService => cloudService.NetworkNode == filteredService.CloudService.NetworkNode) == false)
                {
                    Logger.Debug("Found new Service - check if we can Add this");
                    //call validate and add
                    if (CanAdd(cloudService))
                        FilteredServices.Add(new CloudServiceViewModel(cloudService, _serviceLocator));
                }
            });

            // inform wrapper if we have some service online
            HasServices = FilteredServices.Any();
            // HasServices is a plain auto-property, so bindings learn of the change only through
            // this explicit notification.
            NotifyOfPropertyChange(() => HasServices);

            //in case if service was removed and it was selected
            if (SelectedService != null && RemovedServices.Contains(SelectedService))
                Cancel();
        }

        private IAlphaPersonalNetworkService AlphaPersonalNetwork
        {
            get { return _serviceLocator.Resolve<IAlphaPersonalNetworkService>(); }
        }

        /// <summary>
        /// Rejects booting services and device types outside allowedTypes. It then resolves a
        /// computer name from the peer monitor's active nodes and stores it on the service when it
        /// finds one.
        /// </summary>
        private bool CanAdd(CloudService cloudService)
        {
            // ignore booting hubs
            if (cloudService.IsBooting)
            {
                return false;
            }

            if (allowedTypes.Contains(cloudService.DeviceType) == false)
            {
                return false;
            }

            string computerName = string.Empty;
            // The lookup key is the first segment that ServiceBusEndPointNameHelper splits out of
            // the service's node name.
            string machine_name = ServiceBusEndPointNameHelper.Split(cloudService.Node).First();
            IMonitoredNode monitoredNode;
            if (AlphaPersonalNetwork.PeerNodeMonitor.ActiveNodes.TryGetValue(machine_name, out monitoredNode))
            {
                // A non-blank display name wins; otherwise the name falls back to the node's own
                // names.
                computerName = string.IsNullOrWhiteSpace(monitoredNode.Node.display_name) ? GetOriginalComputerName(monitoredNode) : monitoredNode.Node.display_name;
            }
            // A machine with no active monitored node, or with only blank names, is left out.
            if (string.IsNullOrWhiteSpace(computerName))
            {
                return false;
            }
            // CloudServiceViewModel.ComputerName reads this value.
            cloudService.ComputerName = computerName;
            return true;
        }


        private string GetOriginalComputerName(IMonitoredNode networkNode)
        {
            // Prefers node_name and falls back to machine_name; both are trimmed.
            if (string.IsNullOrWhiteSpace(networkNode.Node.node_name) == false)
            {
                return networkNode.Node.node_name.Trim();
            }
            return networkNode.Node.machine_name.Trim();
        }






        public void Handle(MessageHubConfigCanReadWrite message)
        {
            // The flags are stored raw, and CanRead and CanWrite still require a non-null
            // EditViewModel.
            _canRead = message.HubConfigCanRead;
            _canWrite = message.HubConfigCanWrite;
            NotifyOfPropertyChange(() => CanRead);
            NotifyOfPropertyChange(() => CanWrite);
        }

        public void Handle(MessageHubRemoved message)
        {
            if (SelectedService != null)
            {
                // Marking the service as booting makes CanAdd reject it when the list is rebuilt,
                // as long as IsBooting stays true.
                SelectedService.CloudService.IsBooting = true;
                FilteredServices.Remove(SelectedService);
            }

            Cancel();
        }
    }
}
