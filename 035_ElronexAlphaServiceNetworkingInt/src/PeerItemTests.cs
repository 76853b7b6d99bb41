/*
 * Integration tests for PeerItem, the link that authenticates two peer nodes and then carries
 * routed messages between them. The first tests wire a PeerItem to a real ServiceBus pair and
 * drive its handshake with PeerAuthenticate messages, while a Moq IPeerNode supplies the local
 * node id and item table. The later tests build two or three nodes through PeerNodeWrapper, join
 * them with cross-wired MemoryStream pairs, and move traffic by calling ForceReceive on every node
 * in rounds. Every multi-node test follows the same order: add items, call Authenticate, pump,
 * assert Authenticated on both ends, send, pump again, then count Send calls on each node's bus or
 * inspect the routing names a real bus saw. The static lock held between TestInitialize and
 * TestCleanup lets only one test run at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using Elronex.AlphaService.Messages;
using Elronex.AlphaService.Networking.Peer;
using Elronex.Library;
using Elronex.ServiceBus;
using ProtoBuf;

namespace Elronex.AlphaService.Networking.Integration.Tests
{
   [TestClass]
   public class PeerItemTests
   {
      /// <summary>
      /// Static, so one lock object is shared by every test in the class. Holding it from
      /// initialize to cleanup keeps two tests from running at once, even when the runner starts
      /// them in parallel in the same process.
      /// </summary>
      private static readonly object LockObject = new object();

      [TestInitialize]
      public void TestInitialize()
      {
         // Blocks until the previous test's cleanup has released the lock. Monitor is owned per
         // thread, so this works only if the runner calls cleanup on the thread that ran
         // initialize.
         Monitor.Enter(LockObject);
      }

      [TestCleanup]
      public void TestCleanup()
      {
         // Must pair with the Enter above. Monitor.Exit throws SynchronizationLockException when
         // the calling thread does not hold the lock, and a missed Exit would make every later
         // test wait forever.
         Monitor.Exit(LockObject);
      }

      [TestMethod]
      public void Authenticate_WithEmptyId_ReturnsAuthRejectMessage()
      {
         // Set by the subscription closure and read only after the using block has disposed both
         // buses. Because Subscribe<object> matches every message type, it ends up holding
         // whichever message arrived last.
         object receivedResponse = null;

         var peerNode = new Mock<IPeerNode>();
         // The local node's own id. The same-id test below sends exactly this value, and the
         // accept test expects it back in the counter-authentication.
         peerNode.SetupGet(node => node.Id).Returns("myNode");

         // Both buses use the same second argument, "test". These tests depend on a message sent
         // on one reaching the PeerItem attached to the other, and on replies coming back to
         // senderBus's subscription.
         using(var senderBus = new ServiceBus.ServiceBus("sender", "test", new MessageQueueSyncFactory()))
         using(var receiverBus = new ServiceBus.ServiceBus("receiver", "test", new MessageQueueSyncFactory()))
         {
            // The item listens on receiverBus, and its first argument names the peer it expects.
            // Here the incoming PeerAuthenticate carries no id at all, so it matches neither that
            // name nor anything else.
            var peerItem = new PeerItem("mySenderNode", receiverBus, peerNode.Object, new PeerNaming());

            senderBus.Subscribe<object>(
               (args, msg) =>
               {
                  receivedResponse = msg;
               });

            // State is checked right after Send with no wait or pump. The test therefore depends
            // on the synchronous queue factory finishing delivery, and the item's reply, before
            // Send returns.
            senderBus.Send(new PeerAuthenticate());

            // A rejected peer link is closed.
            Assert.AreEqual(PeerItemState.Disconnected, peerItem.State);
         }

         // Checked outside the using block, so any reply still pending is flushed by the time the
         // buses are disposed.
         Assert.IsNotNull(receivedResponse);
         Assert.IsInstanceOfType(receivedResponse, typeof(PeerAuthReject));
      }

      [TestMethod]
      public void Authenticate_WithSameId_ReturnsAuthRejectMessage()
      {
         object receivedResponse = null;

         var peerNode = new Mock<IPeerNode>();
         // Same setup as the empty-id case. Only the id sent below differs, and it equals this
         // node's own id, which means a node trying to authenticate to itself.
         peerNode.SetupGet(node => node.Id).Returns("myNode");

         using(var senderBus = new ServiceBus.ServiceBus("sender", "test", new MessageQueueSyncFactory()))
         using(var receiverBus = new ServiceBus.ServiceBus("receiver", "test", new MessageQueueSyncFactory()))
         {
            var peerItem = new PeerItem("mySenderNode", receiverBus, peerNode.Object, new PeerNaming());

            senderBus.Subscribe<object>(
               (args, msg) =>
               {
                  receivedResponse = msg;
               });

            // id equals the mocked node Id "myNode" rather than the expected peer "mySenderNode",
            // so the item must reject and close the link.
            senderBus.Send(new PeerAuthenticate()
            {
               id = "myNode",
            });

            Assert.AreEqual(PeerItemState.Disconnected, peerItem.State);
         }

         Assert.IsNotNull(receivedResponse);
         Assert.IsInstanceOfType(receivedResponse, typeof(PeerAuthReject));
      }

      [TestMethod]
      public void Authenticate_WithUnKnownId_ReturnsAuthRejectMessage()
      {
         object receivedResponse = null;

         var peerNode = new Mock<IPeerNode>();
         peerNode.SetupGet(node => node.Id).Returns("myNode");
         // The node's item table already has an entry under "mySenderNode", the item's own peer
         // name, with a null value. The sent id "myUnknownNode" matches nothing, and the expected
         // result is a reject.
         peerNode.SetupGet(node => node.Items).Returns(new Dictionary<string, IPeerItem>()
         {
            ["mySenderNode"] = null,
         });

         using(var senderBus = new ServiceBus.ServiceBus("sender", "test", new MessageQueueSyncFactory()))
         using(var receiverBus = new ServiceBus.ServiceBus("receiver", "test", new MessageQueueSyncFactory()))
         {
            var peerItem = new PeerItem("mySenderNode", receiverBus, peerNode.Object, new PeerNaming());

            senderBus.Subscribe<object>(
               (args, msg) =>
               {
                  receivedResponse = msg;
               });

            // The id differs from the name the item was built with, while the item table is
            // non-empty as set up above.
            senderBus.Send(new PeerAuthenticate()
            {
               id = "myUnknownNode",
            });

            Assert.AreEqual(PeerItemState.Disconnected, peerItem.State);
         }

         Assert.IsNotNull(receivedResponse);
         Assert.IsInstanceOfType(receivedResponse, typeof(PeerAuthReject));
      }

      [TestMethod]
      public void Authenticate_WithUnknownId_SetsItemStateToAuthenticating()
      {
         object receivedResponse = null;

         var peerNode = new Mock<IPeerNode>();
         peerNode.SetupGet(node => node.Id).Returns("myNode");
         // An empty item table, and below the sent id matches the item's peer name. This is the
         // one combination in these single-item tests that is accepted.
         peerNode.SetupGet(node => node.Items).Returns(new Dictionary<string, IPeerItem>());

         using(var senderBus = new ServiceBus.ServiceBus("sender", "test", new MessageQueueSyncFactory()))
         using(var receiverBus = new ServiceBus.ServiceBus("receiver", "test", new MessageQueueSyncFactory()))
         {
            var peerItem = new PeerItem("mySenderNode", receiverBus, peerNode.Object, new PeerNaming());

            senderBus.Subscribe<object>(
               (args, msg) =>
               {
                  receivedResponse = msg;
               });

            senderBus.Send(new PeerAuthenticate()
            {
               id = "mySenderNode",
            });

            // The item stops at ReceiverAuthenticating, not Authenticated. It has accepted the
            // remote id and sent its own PeerAuthenticate back, but senderBus has no PeerItem to
            // answer that, so the second half of the handshake never completes.
            Assert.AreEqual(PeerItemState.ReceiverAuthenticating, peerItem.State);
         }
      }

      [TestMethod]
      public void Authenticate_WithUnknownId_ReturnsAcceptAndAuthenticationMessage()
      {
         // A list instead of a single field, so the order of the replies can be checked as well as
         // their count.
         List<object> receivedResponses = new List<object>();

         var peerNode = new Mock<IPeerNode>();
         peerNode.SetupGet(node => node.Id).Returns("myNode");
         peerNode.SetupGet(node => node.Items).Returns(new Dictionary<string, IPeerItem>());

         using(var senderBus = new ServiceBus.ServiceBus("sender", "test", new MessageQueueSyncFactory()))
         using(var receiverBus = new ServiceBus.ServiceBus("receiver", "test", new MessageQueueSyncFactory()))
         {
            var peerItem = new PeerItem("mySenderNode", receiverBus, peerNode.Object, new PeerNaming());

            senderBus.Subscribe<object>(
               (args, msg) =>
               {
                  receivedResponses.Add(msg);
               });

            senderBus.Send(new PeerAuthenticate()
            {
               id = "mySenderNode",
            });
         }

         // Exactly two replies, in this order: PeerAuthAccept for the incoming request, then a
         // PeerAuthenticate of the item's own. That one carries the mocked node id "myNode", so
         // the remote side can check this node in turn.
         Assert.AreEqual(2, receivedResponses.Count);
         Assert.IsInstanceOfType(receivedResponses[0], typeof(PeerAuthAccept));
         Assert.IsInstanceOfType(receivedResponses[1], typeof(PeerAuthenticate));
         Assert.AreEqual("myNode", ((PeerAuthenticate)receivedResponses[1]).id);
      }

      [TestMethod]
      public void Authenticate_TwoNodes_BothAreConnected()
      {
         var peerNode = new Mock<IPeerNode>();
         peerNode.SetupGet(node => node.Id).Returns("myFirstNode");
         peerNode.SetupGet(node => node.Items).Returns(new Dictionary<string, IPeerItem>());

         // Each mock owns an empty item table and a distinct id. Each PeerItem below is given the
         // other node's id as its peer name, so both sides accept each other.
         var otherNode = new Mock<IPeerNode>();
         otherNode.SetupGet(node => node.Id).Returns("mySecondNode");
         otherNode.SetupGet(node => node.Items).Returns(new Dictionary<string, IPeerItem>());

         using(var senderBus = new ServiceBus.ServiceBus("first", "test", new MessageQueueSyncFactory()))
         using(var receiverBus = new ServiceBus.ServiceBus("second", "test", new MessageQueueSyncFactory()))
         {
            // peerItem lives on the "first" bus under node "myFirstNode" and expects
            // "mySecondNode"; otherPeerItem is the mirror image.
            var peerItem = new PeerItem("mySecondNode", senderBus, peerNode.Object, new PeerNaming());
            var otherPeerItem = new PeerItem("myFirstNode", receiverBus, otherNode.Object, new PeerNaming());

            // One call runs the whole handshake. Following the reply pattern asserted in the
            // previous test, each side's PeerAuthenticate is answered with an accept plus a
            // counter-authenticate, and no pumping is needed because the buses deliver
            // synchronously.
            peerItem.Authenticate();

            Assert.AreEqual(PeerItemState.Authenticated, peerItem.State, $"State of {peerItem.Id} invalid");
            Assert.AreEqual(PeerItemState.Authenticated, otherPeerItem.State, $"State of {otherPeerItem.Id} invalid");
         }
      }

      [TestMethod]
      public void TwoNodes_SendDirected_SecondNodeReceives()
      {
         // The two streams form one duplex link. nodeA's item gets them in one order and nodeB's
         // item in the swapped order, so what one side writes is what the other side reads.
         var senderStream = new MemoryStream();
         var receiverStream = new MemoryStream();

         // Disposing the list at the end of the block disposes every wrapped node added to it.
         using(var nodes = new DisposableList<PeerNodeWrapper>())
         {
            var nodeA = new PeerNodeWrapper("NodeA");
            nodes.Add(nodeA);
            var itemA = nodeA.AddItem("NodeB", senderStream, receiverStream);

            var nodeB = new PeerNodeWrapper("NodeB");
            // The callback makes a null message fail the test inside the call itself. Verify still
            // counts every Send call made on this mock, whether or not it matched the setup.
            nodeB.MockedServiceBus.Setup(bus => bus.Send(It.IsAny<object>())).Callback<object>(msg =>
            {
               Assert.IsNotNull(msg);
            });

            nodes.Add(nodeB);
            var itemB = nodeB.AddItem("NodeA", receiverStream, senderStream);

            // Only itemA starts the handshake; itemB joins as messages arrive when the nodes are
            // pumped.
            itemA.Item.Authenticate();

            // Each ForceReceive round lets every node process what has reached it so far. The
            // handshake takes several exchanges back and forth, so one round would leave an item
            // short of Authenticated, which the asserts below would catch.
            nodes.ForEach(node => node.ForceReceive());
            nodes.ForEach(node => node.ForceReceive());
            nodes.ForEach(node => node.ForceReceive());

            Assert.AreEqual(PeerItemState.Authenticated, itemA.Item.State);
            Assert.AreEqual(PeerItemState.Authenticated, itemB.Item.State);

            // Receiver equals nodeB's name, so this is a message addressed directly to the node on
            // the other end of the link.
            var message = new RawMessage(new AvailableBaseStationsRequest());
            message.Id = "myId";
            message.Sender = "mySender";
            message.Receiver = "NodeB";
            message.Source = "mySource";

            itemA.Item.Send(message);

            // One round is enough because the message makes only one hop.
            nodes.ForEach(node => node.ForceReceive());

            // Exactly one call in total, even though the handshake ran earlier on the same links.
            // Handshake traffic therefore never reaches MockedServiceBus.Send; only routed
            // messages do.
            nodeB.MockedServiceBus.Verify(bus => bus.Send(It.IsAny<object>()), Times.Exactly(1));
         }
      }

      [TestMethod]
      public void TwoNodes_SendBroadcast_SecondNodeReceives()
      {
         var senderStream = new MemoryStream();
         var receiverStream = new MemoryStream();

         using(var nodes = new DisposableList<PeerNodeWrapper>())
         {
            var nodeA = new PeerNodeWrapper("NodeA");
            nodes.Add(nodeA);
            var itemA = nodeA.AddItem("NodeB", senderStream, receiverStream);

            var nodeB = new PeerNodeWrapper("NodeB");
            nodeB.MockedServiceBus.Setup(bus => bus.Send(It.IsAny<object>())).Callback<object>(msg =>
            {
               Assert.IsNotNull(msg);
            });

            nodes.Add(nodeB);
            var itemB = nodeB.AddItem("NodeA", receiverStream, senderStream);

            itemA.Item.Authenticate();

            nodes.ForEach(node => node.ForceReceive());
            nodes.ForEach(node => node.ForceReceive());
            nodes.ForEach(node => node.ForceReceive());

            Assert.AreEqual(PeerItemState.Authenticated, itemA.Item.State);
            Assert.AreEqual(PeerItemState.Authenticated, itemB.Item.State);

            var message = new RawMessage(new AvailableBaseStationsRequest());
            message.Id = "myId";
            message.Sender = "mySender";
            // A null Receiver marks a broadcast. With only one peer, nodeB is the sole recipient
            // and still delivers the message locally once.
            message.Receiver = null;
            message.Source = "mySource";

            itemA.Item.Send(message);

            nodes.ForEach(node => node.ForceReceive());

            nodeB.MockedServiceBus.Verify(bus => bus.Send(It.IsAny<object>()), Times.Exactly(1));
         }
      }

      [TestMethod]
      public void TwoNodes_SendDirectedToUnknown_SecondNodeSwallows()
      {
         var senderStream = new MemoryStream();
         var receiverStream = new MemoryStream();

         using(var nodes = new DisposableList<PeerNodeWrapper>())
         {
            var nodeA = new PeerNodeWrapper("NodeA");
            nodes.Add(nodeA);
            var itemA = nodeA.AddItem("NodeB", senderStream, receiverStream);

            var nodeB = new PeerNodeWrapper("NodeB");
            nodeB.MockedServiceBus.Setup(bus => bus.Send(It.IsAny<object>())).Callback<object>(msg =>
            {
               Assert.IsNotNull(msg);
            });

            nodes.Add(nodeB);
            var itemB = nodeB.AddItem("NodeA", receiverStream, senderStream);

            itemA.Item.Authenticate();

            nodes.ForEach(node => node.ForceReceive());
            nodes.ForEach(node => node.ForceReceive());
            nodes.ForEach(node => node.ForceReceive());

            Assert.AreEqual(PeerItemState.Authenticated, itemA.Item.State);
            Assert.AreEqual(PeerItemState.Authenticated, itemB.Item.State);

            var message = new RawMessage(new AvailableBaseStationsRequest());
            message.Id = "myId";
            message.Sender = "mySender";
            // The name matches neither node. nodeB has no further link to pass it along, so it
            // drops the message instead of delivering it.
            message.Receiver = "unknownReceiver";
            message.Source = "mySource";

            itemA.Item.Send(message);

            nodes.ForEach(node => node.ForceReceive());

            // Never, rather than Exactly(1), is what separates this case from the directed test
            // above.
            nodeB.MockedServiceBus.Verify(bus => bus.Send(It.IsAny<object>()), Times.Never());
         }
      }

      [TestMethod]
      public void ThreeNodes_NodeASendBroadcast_NodeBAndCReceive()
      {
         using(var resourcesToDispose = new DisposableList<IDisposable>())
         {
            // Add returns the object it registers, so each resource is declared and queued for
            // disposal in one line.
            var one = resourcesToDispose.Add(new MemoryStream());
            var two = resourcesToDispose.Add(new MemoryStream());

            var three = resourcesToDispose.Add(new MemoryStream());
            var four = resourcesToDispose.Add(new MemoryStream());

            // The node list is itself registered, so disposing resourcesToDispose also disposes
            // every node inside it.
            var peerNodes = resourcesToDispose.Add(new DisposableList<PeerNodeWrapper>());
            var sendingNode = peerNodes.Add(new PeerNodeWrapper("NodeA"));
            var receivingNode = peerNodes.Add(new PeerNodeWrapper("NodeB"));
            var otherReceivingNode = peerNodes.Add(new PeerNodeWrapper("NodeC"));

            // The three nodes form a chain A–B–C. Streams one and two link A and B, and streams
            // three and four link B and C, each pair swapped on the far side. B therefore holds
            // two items and is the only route from A to C.
            var itemFromSendingToReceiving = sendingNode.AddItem("NodeB", one, two);
            var itemFromReceivingToSending = receivingNode.AddItem("NodeA", two, one);

            var itemFromReceivingToOtherReceiving = receivingNode.AddItem("NodeC", three, four);
            var itemFromOtherReceivingToReceiving = otherReceivingNode.AddItem("NodeB", four, three);

            // connect
            itemFromSendingToReceiving.Item.Authenticate();
            // Both outer nodes start a handshake toward B before any pumping, so both links
            // authenticate during the same three rounds.
            itemFromOtherReceivingToReceiving.Item.Authenticate();

            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());

            Assert.AreEqual(PeerItemState.Authenticated, itemFromSendingToReceiving.Item.State);
            Assert.AreEqual(PeerItemState.Authenticated, itemFromReceivingToSending.Item.State);

            Assert.AreEqual(PeerItemState.Authenticated, itemFromReceivingToOtherReceiving.Item.State);
            Assert.AreEqual(PeerItemState.Authenticated, itemFromOtherReceivingToReceiving.Item.State);

            var message = new RawMessage(new AvailableBaseStationsRequest());
            message.Id = "myId";
            message.Sender = sendingNode.Node.Id;
            // Receiver is never set, so the message goes out as a broadcast, assuming RawMessage
            // leaves it null by default.
            message.Source = sendingNode.Node.Id;

            itemFromSendingToReceiving.Item.Send(message);

            // A single round still reaches C. ForEach visits A, B, C in order, so B reads and
            // forwards onto stream three before C's ForceReceive runs in the same pass.
            peerNodes.ForEach(node => node.ForceReceive());

            // The originating node never receives its own broadcast back. B delivers once locally
            // and forwards once to C, which delivers once.
            sendingNode.MockedServiceBus.Verify(bus => bus.Send(It.IsAny<object>()), Times.Never());
            receivingNode.MockedServiceBus.Verify(bus => bus.Send(It.IsAny<object>()), Times.Exactly(1));
            otherReceivingNode.MockedServiceBus.Verify(bus => bus.Send(It.IsAny<object>()), Times.Exactly(1));
         }
      }

      [TestMethod]
      public void ThreeNodes_NodeASendToB_OnlyNodeBReceives()
      {
         using(var resourcesToDispose = new DisposableList<IDisposable>())
         {
            var one = resourcesToDispose.Add(new MemoryStream());
            var two = resourcesToDispose.Add(new MemoryStream());

            var three = resourcesToDispose.Add(new MemoryStream());
            var four = resourcesToDispose.Add(new MemoryStream());

            var peerNodes = resourcesToDispose.Add(new DisposableList<PeerNodeWrapper>());
            var sendingNode = peerNodes.Add(new PeerNodeWrapper("NodeA"));
            var receivingNode = peerNodes.Add(new PeerNodeWrapper("NodeB"));
            var otherReceivingNode = peerNodes.Add(new PeerNodeWrapper("NodeC"));

            var itemFromSendingToReceiving = sendingNode.AddItem("NodeB", one, two);
            var itemFromReceivingToSending = receivingNode.AddItem("NodeA", two, one);

            var itemFromReceivingToOtherReceiving = receivingNode.AddItem("NodeC", three, four);
            var itemFromOtherReceivingToReceiving = otherReceivingNode.AddItem("NodeB", four, three);

            // connect
            itemFromSendingToReceiving.Item.Authenticate();
            itemFromOtherReceivingToReceiving.Item.Authenticate();

            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());

            Assert.AreEqual(PeerItemState.Authenticated, itemFromSendingToReceiving.Item.State);
            Assert.AreEqual(PeerItemState.Authenticated, itemFromReceivingToSending.Item.State);

            Assert.AreEqual(PeerItemState.Authenticated, itemFromReceivingToOtherReceiving.Item.State);
            Assert.AreEqual(PeerItemState.Authenticated, itemFromOtherReceivingToReceiving.Item.State);

            var message = new RawMessage(new AvailableBaseStationsRequest());
            message.Id = "myId";
            message.Sender = sendingNode.Node.Id;
            message.Source = sendingNode.Node.Id;
            // Addressed to B, the middle node.
            message.Receiver = receivingNode.Node.Id;

            itemFromSendingToReceiving.Item.Send(message);

            // Three rounds give a wrongly forwarded copy time to reach C, so Never on C shows that
            // B keeps messages addressed to itself and does not forward them.
            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());

            sendingNode.MockedServiceBus.Verify(bus => bus.Send(It.IsAny<object>()), Times.Never());
            receivingNode.MockedServiceBus.Verify(bus => bus.Send(It.IsAny<object>()), Times.Exactly(1));
            otherReceivingNode.MockedServiceBus.Verify(bus => bus.Send(It.IsAny<object>()), Times.Never());
         }
      }

      [TestMethod]
      public void ThreeNodes_NodeASendToC_OnlyNodeCReceives()
      {
         using(var resourcesToDispose = new DisposableList<IDisposable>())
         {
            var one = resourcesToDispose.Add(new MemoryStream());
            var two = resourcesToDispose.Add(new MemoryStream());

            var three = resourcesToDispose.Add(new MemoryStream());
            var four = resourcesToDispose.Add(new MemoryStream());

            var peerNodes = resourcesToDispose.Add(new DisposableList<PeerNodeWrapper>());
            var sendingNode = peerNodes.Add(new PeerNodeWrapper("NodeA"));
            var receivingNode = peerNodes.Add(new PeerNodeWrapper("NodeB"));
            var otherReceivingNode = peerNodes.Add(new PeerNodeWrapper("NodeC"));

            var itemFromSendingToReceiving = sendingNode.AddItem("NodeB", one, two);
            var itemFromReceivingToSending = receivingNode.AddItem("NodeA", two, one);

            var itemFromReceivingToOtherReceiving = receivingNode.AddItem("NodeC", three, four);
            var itemFromOtherReceivingToReceiving = otherReceivingNode.AddItem("NodeB", four, three);

            // connect
            itemFromSendingToReceiving.Item.Authenticate();
            itemFromOtherReceivingToReceiving.Item.Authenticate();

            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());

            Assert.AreEqual(PeerItemState.Authenticated, itemFromSendingToReceiving.Item.State);
            Assert.AreEqual(PeerItemState.Authenticated, itemFromReceivingToSending.Item.State);

            Assert.AreEqual(PeerItemState.Authenticated, itemFromReceivingToOtherReceiving.Item.State);
            Assert.AreEqual(PeerItemState.Authenticated, itemFromOtherReceivingToReceiving.Item.State);

            var message = new RawMessage(new AvailableBaseStationsRequest());
            message.Id = "myId";
            message.Sender = sendingNode.Node.Id;
            message.Source = sendingNode.Node.Id;
            // Addressed to C, so B has to act as a relay.
            message.Receiver = otherReceivingNode.Node.Id;

            itemFromSendingToReceiving.Item.Send(message);

            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());

            sendingNode.MockedServiceBus.Verify(bus => bus.Send(It.IsAny<object>()), Times.Never());
            // B's bus sees nothing, so a node that passes a message on does not also deliver it
            // locally.
            receivingNode.MockedServiceBus.Verify(bus => bus.Send(It.IsAny<object>()), Times.Never());
            otherReceivingNode.MockedServiceBus.Verify(bus => bus.Send(It.IsAny<object>()), Times.Exactly(1));
         }
      }

      [TestMethod]
      public void ThreeNodes_NodeASendToUnknown_NoNodeReceives()
      {
         using(var resourcesToDispose = new DisposableList<IDisposable>())
         {
            var one = resourcesToDispose.Add(new MemoryStream());
            var two = resourcesToDispose.Add(new MemoryStream());

            var three = resourcesToDispose.Add(new MemoryStream());
            var four = resourcesToDispose.Add(new MemoryStream());

            var peerNodes = resourcesToDispose.Add(new DisposableList<PeerNodeWrapper>());
            var sendingNode = peerNodes.Add(new PeerNodeWrapper("NodeA"));
            var receivingNode = peerNodes.Add(new PeerNodeWrapper("NodeB"));
            var otherReceivingNode = peerNodes.Add(new PeerNodeWrapper("NodeC"));

            var itemFromSendingToReceiving = sendingNode.AddItem("NodeB", one, two);
            var itemFromReceivingToSending = receivingNode.AddItem("NodeA", two, one);

            var itemFromReceivingToOtherReceiving = receivingNode.AddItem("NodeC", three, four);
            var itemFromOtherReceivingToReceiving = otherReceivingNode.AddItem("NodeB", four, three);

            // connect
            itemFromSendingToReceiving.Item.Authenticate();
            itemFromOtherReceivingToReceiving.Item.Authenticate();

            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());

            Assert.AreEqual(PeerItemState.Authenticated, itemFromSendingToReceiving.Item.State);
            Assert.AreEqual(PeerItemState.Authenticated, itemFromReceivingToSending.Item.State);

            Assert.AreEqual(PeerItemState.Authenticated, itemFromReceivingToOtherReceiving.Item.State);
            Assert.AreEqual(PeerItemState.Authenticated, itemFromOtherReceivingToReceiving.Item.State);

            var message = new RawMessage(new AvailableBaseStationsRequest());
            message.Id = "myId";
            message.Sender = sendingNode.Node.Id;
            message.Source = sendingNode.Node.Id;
            // The name matches no node in the chain, so the message must die at B, neither
            // delivered nor forwarded to C.
            message.Receiver = "unknownNode";

            itemFromSendingToReceiving.Item.Send(message);

            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());

            sendingNode.MockedServiceBus.Verify(bus => bus.Send(It.IsAny<object>()), Times.Never());
            receivingNode.MockedServiceBus.Verify(bus => bus.Send(It.IsAny<object>()), Times.Never());
            otherReceivingNode.MockedServiceBus.Verify(bus => bus.Send(It.IsAny<object>()), Times.Never());
         }
      }

      [TestMethod]
      public void ThreeNodes_NodeASendBroadcast_NodeCReceivesValidMessage()
      {
         PeerNaming naming = new PeerNaming();
         int messagesReceived = 0;
         IExtensible messageReceived = null;
         IMessageArgs argsReceived = null;

         using(var resourcesToDispose = new DisposableList<IDisposable>())
         {
            // A real bus pair per end node. "NodeA" serves as node A's bus, and "SENDER" is a
            // separate endpoint sharing the second argument "A" with it; "NodeC" and "RECEIVER"
            // are paired the same way under "C".
            var serviceBusSending = new ServiceBus.ServiceBus("NodeA", "A", new MessageQueueSyncFactory(), true);
            var serviceBusSender = new ServiceBus.ServiceBus("SENDER", "A", new MessageQueueSyncFactory(), true);
            resourcesToDispose.Add(serviceBusSender);

            var serviceBusReceiving = new ServiceBus.ServiceBus("NodeC", "C", new MessageQueueSyncFactory(), true);
            var serviceBusReceiver = new ServiceBus.ServiceBus("RECEIVER", "C", new MessageQueueSyncFactory(), true);
            resourcesToDispose.Add(serviceBusReceiver);

            // Any message reaching SENDER fails the test. A broadcast that SENDER itself started
            // must never be routed back to it.
            serviceBusSender.Subscribe<IExtensible>((args, msg) =>
            {
               Assert.Fail("Sender servicebus not allowed to receive any message");
            });
            
            // Captures the count and the arguments of what reaches the endpoint on node C's side,
            // for the asserts at the end.
            serviceBusReceiver.Subscribe<IExtensible>((args, msg) =>
            {
               messagesReceived++;
               argsReceived = args;
               messageReceived = msg;
            });

            var one = resourcesToDispose.Add(new MemoryStream());
            var two = resourcesToDispose.Add(new MemoryStream());

            var three = resourcesToDispose.Add(new MemoryStream());
            var four = resourcesToDispose.Add(new MemoryStream());

            var peerNodes = resourcesToDispose.Add(new DisposableList<PeerNodeWrapper>());
            // A and C get the real buses above; B, passed no bus, keeps the mocked one used in the
            // earlier tests.
            var sendingNode = peerNodes.Add(new PeerNodeWrapper("NodeA", serviceBusSending));
            var receivingNode = peerNodes.Add(new PeerNodeWrapper("NodeB"));
            var otherReceivingNode = peerNodes.Add(new PeerNodeWrapper("NodeC", serviceBusReceiving));

            var itemFromSendingToReceiving = sendingNode.AddItem("NodeB", one, two);
            var itemFromReceivingToSending = receivingNode.AddItem("NodeA", two, one);

            var itemFromReceivingToOtherReceiving = receivingNode.AddItem("NodeC", three, four);
            var itemFromOtherReceivingToReceiving = otherReceivingNode.AddItem("NodeB", four, three);

            // connect
            itemFromSendingToReceiving.Item.Authenticate();
            itemFromOtherReceivingToReceiving.Item.Authenticate();

            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());

            Assert.AreEqual(PeerItemState.Authenticated, itemFromSendingToReceiving.Item.State);
            Assert.AreEqual(PeerItemState.Authenticated, itemFromReceivingToSending.Item.State);

            Assert.AreEqual(PeerItemState.Authenticated, itemFromReceivingToOtherReceiving.Item.State);
            Assert.AreEqual(PeerItemState.Authenticated, itemFromOtherReceivingToReceiving.Item.State);

            // send
            serviceBusSender.Send(new AvailableBaseStationsRequest() {});

            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());

            // After three rounds the broadcast has crossed A, B and C, and RECEIVER has seen it
            // exactly once.
            Assert.AreEqual(1, messagesReceived, "Exactly one message must be received");
            // Still a broadcast on arrival, so the receiver name stays null or blank.
            Assert.IsTrue(string.IsNullOrWhiteSpace(argsReceived.Receiver), $"Invalid receiver (expected: null/empty | found:{argsReceived.Receiver})");
            // With the plain ServiceBus on C, Sender holds only the name of node C, where the
            // message entered the local bus.
            Assert.AreEqual("NodeC", argsReceived.Sender);
            // Source keeps where the message started: the origin node plus SENDER turned into an
            // endpoint name, joined by PeerNaming. Building the expected value with the same
            // helpers keeps the test independent of the separator format.
            Assert.AreEqual(naming.JoinNames(new [] {"NodeA", naming.ToEndpoint("SENDER")}), argsReceived.Source);
         }
      }

      [TestMethod]
      public void ThreeNodes_NodeASendBroadcast_NodeCReplies()
      {
         PeerNaming naming = new PeerNaming();
         int messagesReceivedBySender = 0;
         IExtensible messageReceivedBySender = null;
         IMessageArgs argsReceivedBySender = null;

         int messagesReceivedByReceiver = 0;
         IExtensible messageReceivedByReceiver = null;
         IMessageArgs argsReceivedByReceiver = null;

         using(var resourcesToDispose = new DisposableList<IDisposable>())
         {
            // PeerNodeServiceBus replaces the plain bus on A and C. The expected Sender values
            // below change with it and carry the full path rather than a single node name.
            var serviceBusSending = new PeerNodeServiceBus("NodeA", "A", new MessageQueueSyncFactory(), true);
            var serviceBusSender = new ServiceBus.ServiceBus("SENDER", "A", new MessageQueueSyncFactory(), true);
            resourcesToDispose.Add(serviceBusSender);

            var serviceBusReceiving = new PeerNodeServiceBus("NodeC", "C", new MessageQueueSyncFactory(), true);
            var serviceBusReceiver = new ServiceBus.ServiceBus("RECEIVER", "C", new MessageQueueSyncFactory(), true);
            resourcesToDispose.Add(serviceBusReceiver);

            serviceBusSender.Subscribe<IExtensible>((args, msg) =>
            {
               messagesReceivedBySender++;
               argsReceivedBySender = args;
               messageReceivedBySender = msg;
            });
            
            serviceBusReceiver.Subscribe<IExtensible>((args, msg) =>
            {
               messagesReceivedByReceiver++;
               argsReceivedByReceiver = args;
               messageReceivedByReceiver = msg;

               // Reply is given no address. The asserts on argsReceivedBySender show it is routed
               // back to the SENDER endpoint on node A, following the request's path in reverse.
               serviceBusReceiver.Reply(new AvailableBaseStationsResponse());
            });

            var one = resourcesToDispose.Add(new MemoryStream());
            var two = resourcesToDispose.Add(new MemoryStream());

            var three = resourcesToDispose.Add(new MemoryStream());
            var four = resourcesToDispose.Add(new MemoryStream());

            var peerNodes = resourcesToDispose.Add(new DisposableList<PeerNodeWrapper>());
            var sendingNode = peerNodes.Add(new PeerNodeWrapper("NodeA", serviceBusSending));
            var receivingNode = peerNodes.Add(new PeerNodeWrapper("NodeB"));
            var otherReceivingNode = peerNodes.Add(new PeerNodeWrapper("NodeC", serviceBusReceiving));

            var itemFromSendingToReceiving = sendingNode.AddItem("NodeB", one, two);
            var itemFromReceivingToSending = receivingNode.AddItem("NodeA", two, one);

            var itemFromReceivingToOtherReceiving = receivingNode.AddItem("NodeC", three, four);
            var itemFromOtherReceivingToReceiving = otherReceivingNode.AddItem("NodeB", four, three);

            // connect
            itemFromSendingToReceiving.Item.Authenticate();
            itemFromOtherReceivingToReceiving.Item.Authenticate();

            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());

            Assert.AreEqual(PeerItemState.Authenticated, itemFromSendingToReceiving.Item.State);
            Assert.AreEqual(PeerItemState.Authenticated, itemFromReceivingToSending.Item.State);

            Assert.AreEqual(PeerItemState.Authenticated, itemFromReceivingToOtherReceiving.Item.State);
            Assert.AreEqual(PeerItemState.Authenticated, itemFromOtherReceivingToReceiving.Item.State);

            // send
            serviceBusSender.Send(new AvailableBaseStationsRequest() {});

            // ForEach order is A, B, C. The request reaches C in the first round, but the reply
            // travels against that order and needs a round per hop: C to B in the second round, B
            // to A in the third.
            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());
            peerNodes.ForEach(node => node.ForceReceive());

            // B still delivers locally only once, for the broadcast request. The reply, addressed
            // to SENDER, passes through B without touching its bus, as in the relay test above.
            receivingNode.MockedServiceBus.Verify(bus => bus.Send(It.IsAny<object>()), Times.Exactly(1));

            // ensure listeners listened
            Assert.AreEqual(1, messagesReceivedByReceiver, "Exactly one message must be received");
            Assert.IsInstanceOfType(messageReceivedByReceiver, typeof(AvailableBaseStationsRequest));
            Assert.IsTrue(string.IsNullOrWhiteSpace(argsReceivedByReceiver.Receiver), $"Invalid receiver (expected: null/empty | found:{argsReceivedByReceiver.Receiver})");
            // With PeerNodeServiceBus, Sender is the receiving node name followed by the origin
            // node and endpoint, here NodeC, NodeA, SENDER. Source stays as origin node plus
            // endpoint.
            Assert.AreEqual(naming.JoinNames(new [] {"NodeC", "NodeA", naming.ToEndpoint("SENDER")}), argsReceivedByReceiver.Sender);
            Assert.AreEqual(naming.JoinNames(new [] {"NodeA", naming.ToEndpoint("SENDER")}), argsReceivedByReceiver.Source);

            Assert.AreEqual(1, messagesReceivedBySender, "Exactly one message must be replied");
            Assert.IsInstanceOfType(messageReceivedBySender, typeof(AvailableBaseStationsResponse));
            // The reply is directed, and its Receiver is the plain endpoint name, not a joined
            // path.
            Assert.AreEqual("SENDER", argsReceivedBySender.Receiver);
            // The reply names mirror the request: Sender is the receiving node A followed by the
            // replying node C and its endpoint RECEIVER, and Source is C plus RECEIVER.
            Assert.AreEqual(naming.JoinNames(new [] {"NodeA", "NodeC", naming.ToEndpoint("RECEIVER")}), argsReceivedBySender.Sender);
            Assert.AreEqual(naming.JoinNames(new [] {"NodeC", naming.ToEndpoint("RECEIVER")}), argsReceivedBySender.Source);
         }
      }
   }
}
