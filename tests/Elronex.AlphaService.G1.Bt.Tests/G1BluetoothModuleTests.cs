/*
 * Sends a G1 configuration request from a client bus to the module's device endpoint and waits for
 * the reply. No unit is in reach, so the reply must report CouldNotConnect.
 */
using System;
using System.Collections.Concurrent;
using Elronex.AlphaControl.TechnicalServices;
using Elronex.AlphaService.Contracts;
using Elronex.Device.G1.Bt.Messages;
using Elronex.ServiceBus;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.AlphaService.G1.Bt.Tests
{
    /// <summary>
    /// The G1 module on the queue of the project's default bus factory, with its own device layer over the Bluetooth
    /// stand-in: no unit is in reach.
    /// </summary>
    [TestClass]
    public class G1BluetoothModuleTests
    {
        [TestMethod]
        public void ConfigRequest_ForAUnitOutOfReach_AnswersCouldNotConnect()
        {
            var received = new BlockingCollection<object>();
            using (var client = new ServiceBus.ServiceBus("client"))
            using (var g1 = new G1BluetoothModule(new ServiceBusFactory()))
            {
                // Subscribing to object collects every message delivered to the client, including
                // replies of other types.
                client.Subscribe<object>((args, message) => received.Add(message));
                // The module sends its replies to the "client" endpoint.
                g1.ConnectToEndpoint("client");

                client.Send(new MessageQueueItem
                {
                    Message = new G1BluetoothConfigRequest { device = new G1BluetoothDevice { name = "G1", address = "001122334455", addressAsLong = 0x001122334455 } },
                    ReceiverEndpoint = ServiceBusEndPointNameHelper.Concat(ServiceBusEndPointNames.G1Bluetooth, "BluetoothDevice_G1")
                });

                object message;
                // Messages of other types are skipped; each take waits up to 10 seconds, so the
                // loop gives up only after 10 seconds with nothing new.
                while (received.TryTake(out message, TimeSpan.FromSeconds(10)))
                {
                    var response = message as G1BluetoothConfigResponse;
                    if (response == null)
                        continue;
                    Assert.AreEqual(OperationStatus.CouldNotConnect, response.status);
                    return;
                }
                Assert.Fail("No G1BluetoothConfigResponse arrived");
            }
        }
    }
}
