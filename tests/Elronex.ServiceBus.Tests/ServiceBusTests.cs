/*
 * Tests that run several ServiceBus instances in one process on a single freshly named queue, so
 * they exchange messages with one another. Each test waits with a timeout on an event that a
 * handler sets, so a lost message fails an assertion instead of hanging the run. The tests cover
 * four cases: delivery that skips the sender, blocking request and reply, a sender-filtered await
 * that times out, and a message put back at the head of the queue.
 */
using System;
using System.Threading;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.ServiceBus.Tests
{
    [TestClass]
    public class ServiceBusTests
    {
        /// <summary>
        /// The usual bound for event waits and awaits; if a message never comes, WaitOne returns
        /// false and the assertion fails.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);

        private static string NewQueueName()
        {
            // A new GUID per call gives each test its own queue name, so buses from other tests do
            // not share it.
            return "test_" + Guid.NewGuid();
        }

        [TestMethod]
        public void SentMessageReachesTheSubscriberButNotTheSender()
        {
            var queue = NewQueueName();
            using (var sender = new ServiceBus("sender", queue))
            using (var receiver = new ServiceBus("receiver", queue))
            using (var received = new ManualResetEvent(false))
            {
                string text = null, from = null;
                var senderGotOwn = false;
                // This flag records whether the sending bus hears its own message; the test
                // expects it to stay false.
                sender.Subscribe<string>((args, message) => senderGotOwn = true);
                receiver.Subscribe<string>((args, message) =>
                {
                    text = message;
                    from = args.Sender;
                    received.Set();
                });

                sender.Send("hello");

                Assert.IsTrue(received.WaitOne(Wait));
                Assert.AreEqual("hello", text);
                Assert.AreEqual("sender", from);
                Assert.IsFalse(senderGotOwn);
            }
        }

        [TestMethod]
        public void BlockingAwaitGetsTheReplyAlsoFromInsideAHandler()
        {
            var queue = NewQueueName();
            using (var client = new ServiceBus("client", queue))
            using (var server = new ServiceBus("server", queue))
            using (var done = new ManualResetEvent(false))
            {
                server.Subscribe<string>((args, request) => server.Reply(new Uri("http://" + request)));

                BlockingWaitResult<Uri> fromTestThread;
                // With Blocking(out), Send returns only after a reply arrives or Wait runs out,
                // and the outcome is stored in fromTestThread.
                client.Message.Await<Uri>(Wait).Blocking(out fromTestThread).Send("a");
                Assert.IsTrue(fromTestThread.Succeeded);
                Assert.AreEqual("server", fromTestThread.Arguments.Sender);

                // On the queue's own thread the wait must pump the queue itself, or it never ends.
                BlockingWaitResult<Uri> fromHandler = null;
                client.Subscribe<Version>((args, v) =>
                {
                    client.Message.Await<Uri>(Wait).Blocking(out fromHandler).Send("b");
                    done.Set();
                });
                // The client's Version handler runs on the queue thread and blocks there, waiting
                // for the reply to "b".
                server.Send(new Version(1, 0));

                // This wait is longer than the 5 second await nested in the handler.
                Assert.IsTrue(done.WaitOne(TimeSpan.FromSeconds(10)));
                Assert.AreEqual(new Uri("http://b"), fromHandler.Response);
            }
        }

        [TestMethod]
        public void AwaitFromTimesOutWhenOnlyAnotherSenderReplies()
        {
            var queue = NewQueueName();
            using (var client = new ServiceBus("client", queue))
            using (var other = new ServiceBus("other", queue))
            using (var ended = new ManualResetEvent(false))
            {
                other.Subscribe<string>((args, request) => other.Reply(new Uri("http://" + request)));
                var response = new Uri("http://unset");

                // The predicate accepts replies only from "server", but only "other" replies, so
                // after 500 ms the callback runs with a null reply.
                client.Message.AwaitFrom<Uri>(TimeSpan.FromMilliseconds(500), "server", (expected, sentBy) => expected == sentBy)
                      .ExecuteAsync((args, reply) => { response = reply; ended.Set(); }).Send("a");

                Assert.IsTrue(ended.WaitOne(Wait), "the wait never ended");
                Assert.IsNull(response);
            }
        }

        [TestMethod]
        public void ReEnqueuedAtHeadMessageSkipsItsHandlerAndReachesALaterSubscriber()
        {
            var queue = NewQueueName();
            ServiceBus late = null;
            var firstCalls = 0;
            using (var sender = new ServiceBus("sender", queue))
            using (var first = new ServiceBus("first", queue))
            using (var lateReceived = new ManualResetEvent(false))
            {
                first.Subscribe<string>((args, message) =>
                {
                    Interlocked.Increment(ref firstCalls);
                    // The late bus is created during dispatch, so it can get "logon" only if the
                    // message is enqueued again.
                    late = new ServiceBus("late", queue);
                    late.Subscribe<string>((a, m) => lateReceived.Set());
                    var handling = (IMessageHandling) args;
                    // Head puts the message back at the front of the queue, and
                    // SkipCurrentSubscriber stops it from coming back to this handler; firstCalls
                    // checks that.
                    handling.ReEnqueueAt = ReEnqueueAt.Head;
                    handling.SkipCurrentSubscriber = true;
                });

                sender.Send("logon");

                Assert.IsTrue(lateReceived.WaitOne(Wait));
                // The pause gives a second delivery to first time to happen before the count is
                // checked.
                Thread.Sleep(100);
                Assert.AreEqual(1, firstCalls);
                // The late bus was created outside a using block, so it is disposed here by hand.
                late.Dispose();
            }
        }
    }
}
