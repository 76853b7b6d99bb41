/*
 * Exposes one M1 Bluetooth configuration module on the M1Bluetooth service bus endpoint and
 * answers two request types about it. The constructor creates the bus, registers protobuf
 * contracts with the shared serializer, builds the module from the same bus factory, and then
 * subscribes. An availability request refreshes the module and reports its id and whether another
 * endpoint holds it. A connect request attaches the module to the sender unless it is absent or
 * already held. Dispose releases the bus before the module.
 */
using System;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Messages;
using Elronex.ServiceBus;
using NLog;
using Elronex.Device.M1.Bt.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.M1.Bt
{
   public sealed class M1BluetoothModuleManager : IDisposable
   {
      private static readonly Logger Logger = NLogManager.GetLogger(typeof (M1BluetoothModuleManager));

      /// <summary>
      /// Not readonly because SafeDispose takes it by ref, which a readonly field would not allow
      /// outside the constructor.
      /// </summary>
      private IServiceBus _serviceBus;
      private readonly IM1BluetoothModule _configBluetoothModule;
      private bool _diposed;

      public M1BluetoothModuleManager(IServiceBusFactory serviceBusFactory)
      {
         Logger.Debug("Starting");
         _serviceBus = serviceBusFactory.Create(ServiceBusEndPointNames.M1Bluetooth);
         // Registers the protobuf message contracts from the assembly that defines
         // M1BluetoothStateChanged with the shared serializer instance.
         Serializer.Instance.AppendProtoBufsFromAssembly(typeof(M1BluetoothStateChanged).Assembly);
         
         _configBluetoothModule = new M1BluetoothModule(serviceBusFactory);

         SetupServiceBus();
      }

      public void Dispose()
      {
         Logger.Debug("Disposing");
         Dispose(true);
      }

      private void Dispose(bool dispose)
      {
         // Cleanup runs only on the first call made with dispose true; _diposed is set to true
         // afterwards in every case.
         if (!_diposed & dispose)
         {
            TypeExtensions.SafeDispose(ref _serviceBus);

            _configBluetoothModule.Dispose();
         }

         _diposed = true;
      }

      private void SetupServiceBus()
      {
         _serviceBus
            .Subscribe<AvailableM1BluetoothModuleRequest>(
               (args, message) =>
               {
                  // Each availability request gets a freshly built response from AvailableDevices.
                  _serviceBus.Reply(AvailableDevices());
               }
         )
            .Subscribe<ConnectToM1BluetoothModuleRequest>(
               (args, message) =>
               {
                  _serviceBus.Reply(ConnectToDevice(args, message));
               }
         );

      }

      /// <summary>
      /// Ask the M1 module for any available bluetooth configuration module, flagging it when it is blocked by another platform
      /// </summary>
      private AvailableM1BluetoothModuleResponse AvailableDevices()
      {
         var response = new AvailableM1BluetoothModuleResponse();

         // Refreshing first makes IsAvailable and ConnectedEndPoint describe the module's current
         // state rather than a cached one.
         _configBluetoothModule.ForceRefresh();

         if (_configBluetoothModule.IsAvailable)
         {
            // A non-empty ConnectedEndPoint marks the device as blocked and names that endpoint in
            // blocked_by; an empty or null endpoint gives blocked false and an empty or null
            // blocked_by.
            response.devices.Add(new BluetoothDiscoveredDevice
            {
               guid = _configBluetoothModule.Id.ToByteArray(),
               blocked = !string.IsNullOrEmpty(_configBluetoothModule.ConnectedEndPoint),
               blocked_by = _configBluetoothModule.ConnectedEndPoint
            });
         }
         return response;
      }


      private ConnectToM1BluetoothModuleResponse ConnectToDevice(IMessageArgs args, ConnectToM1BluetoothModuleRequest request)
      {
         // With no module available, the method returns null and no status object is built.
         if (!_configBluetoothModule.IsAvailable)
            return null;

         var responseMessage = new ConnectToM1BluetoothModuleResponse
         {
            guid = request.guid,
            state = ConnectToDeviceState.Success
         };

         try
         {
            // A module already held by another endpoint is never taken over; the caller gets
            // Blocked_By_Other_Platform with the holder's endpoint in details.
            if (!string.IsNullOrEmpty(_configBluetoothModule.ConnectedEndPoint))
            {
               responseMessage.state = ConnectToDeviceState.Blocked_By_Other_Platform;
               responseMessage.details = _configBluetoothModule.ConnectedEndPoint;
               return responseMessage;
            }

            // The module is attached to whichever endpoint sent the connect request.
            _configBluetoothModule.ConnectToEndpoint(args.Sender);
         }
         catch (Exception exp)
         {
            // Any failure while checking or connecting is logged with the request guid and
            // reported as Connection_Failure, with the exception message in details.
            Logger.FatalException(string.Format("Error connecting to Bluetooth device {0}", new Guid(request.guid)), exp);

            responseMessage.state = ConnectToDeviceState.Connection_Failure;
            responseMessage.details = exp.Message;
            return responseMessage;
         }

         // After a successful connect, no response object is returned from here.
         return null;
      }
   }
}
