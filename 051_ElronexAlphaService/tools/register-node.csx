// Sends RegisterNodeInCloudRequest to a running alphaSERVICE over its peer link, as a client on this machine would
// (nothing in the repository's clients sends it), and prints the answer. Run from the service folder:
//   csharp -lib:. -r:Elronex.Library.dll -r:Elronex.ServiceBus.dll -r:Elronex.AlphaService.Messages.dll \
//     -r:Elronex.AlphaService.Networking.dll -r:Elronex.AlphaService.Contracts.dll -r:protobuf-net.dll \
//     <repo>/051_ElronexAlphaService/tools/register-node.csx
// Environment: REGISTRATION_CODE (default A2-TEST-CODE), NODE_NAME (default Station 1), SERVICE (default 127.0.0.1:4711).
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Elronex.AlphaService.Messages.Cloud;
using Elronex.AlphaService.Networking;
using Elronex.AlphaService.Networking.AutoDiscovery;
using Elronex.AlphaService.Networking.Peer;
using Elronex.Library;
using Elronex.Library.Settings;
using Elronex.Library.Threading;

var code = Environment.GetEnvironmentVariable("REGISTRATION_CODE") ?? "A2-TEST-CODE";
var nodeName = Environment.GetEnvironmentVariable("NODE_NAME") ?? "Station 1";
var service = Environment.GetEnvironmentVariable("SERVICE") ?? "127.0.0.1:4711";
var settingsFile = Path.GetTempFileName();
File.WriteAllText(settingsFile, "<config><alphaService><Networking><Connections><Value>" + service + "</Value></Connections></Networking></alphaService></config>");
ServiceLocator.Instance.Add<ISettings>(new Settings(settingsFile, "alphaService"));
ServiceLocator.Instance.Add<IBackgroundFactory>(new BackgroundFactory());
ServiceLocator.Instance.Add<IAutoDiscoveryFactory>(new AutoDiscoveryFactory());
var node = new PeerNode("RegisterNodeClient", new PeerNodeServiceBus("RegisterNodeClient", "registerNode"));
var connections = new ManualConnections();
connections.Initialize(ServiceLocator.Instance, new PeerManagerServiceFactory(), node, new NetworkAddress());
connections.Reconnect();
for (var i = 0; i < 100 && !node.Items.Values.Any(item => item.State == PeerItemState.Connected); i++) Thread.Sleep(100);
Console.WriteLine("connected to " + string.Join(", ", node.Items.Keys));
var answered = new ManualResetEventSlim();
var bus = new Elronex.ServiceBus.ServiceBus("registerNode.client", "registerNode", true);
bus.Subscribe<RegisterNodeInCloudResponse>((args, response) => { Console.WriteLine("RegisterNodeInCloudResponse: state=" + response.state + " node_name=" + response.node_name + " customer_name=" + response.customer_name); answered.Set(); });
bus.Send(new RegisterNodeInCloudRequest { code = code, name = nodeName });
Console.WriteLine(answered.Wait(TimeSpan.FromSeconds(20)) ? "done" : "no answer");
connections.Dispose();
node.Dispose();
File.Delete(settingsFile);
