/*
 * Starts the real service host, which picks up FirstAddin and LastAddin from this assembly, and
 * records their lifecycle calls in a shared static list. The tests check that every add-in
 * initialises before any starts, that FirstAddin comes first and disposal runs in reverse, and
 * that the licence is invalid. They also check that the unlicensed tag writer add-ins log that
 * they were not started and answer a switch request with Inactive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Contracts.Attributes;
using Elronex.AlphaService.Contracts.Interfaces;
using Elronex.AlphaService.Messages;
using Elronex.Library;
using Elronex.ServiceBus;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace Elronex.AlphaService.Tests
{
    /// <summary>
    /// The host finds these add-ins in its own folder (this assembly is Elronex*.dll), beside the licence-gated SLS (016)
    /// and G1 (045) tag writer add-ins the service ships.
    /// </summary>
    [AddinExport]
    public class LastAddin : RecordingAddin { }

    /// <summary>
    /// AddinSort(0) places this add-in before LastAddin, which has no sort attribute, in the
    /// expected order.
    /// </summary>
    [AddinExport, AddinSort(0)]
    public class FirstAddin : RecordingAddin
    {
        public override void Initialize()
        {
            base.Initialize();
            // What a first add-in registers, a later one resolves (as the database add-in does).
            ServiceLocator.Instance.Remove<FirstAddin>();
            ServiceLocator.Instance.Add(this);
        }
    }

    public abstract class RecordingAddin : IAddin
    {
        /// <summary>
        /// Static and shared by every add-in instance, so the first test clears it before each
        /// phase it checks.
        /// </summary>
        public static readonly List<string> Events = new List<string>();

        public virtual void Initialize() { Events.Add(GetType().Name + ".Initialize"); }
        public void Start() { Events.Add(GetType().Name + ".Start"); }
        public void Dispose() { Events.Add(GetType().Name + ".Dispose"); }
    }

    [TestClass]
    public class AlphaServiceHostTests
    {
        /// <summary>
        /// Each host starts as in a new service process: the add-ins register their parts once per process.
        /// </summary>
        [TestInitialize]
        public void NewProcess()
        {
            ((ServiceLocator)ServiceLocator.Instance).Clear();
        }

        [TestMethod]
        public void StartAndDispose_RunsAddinsInOrder_LicenceGatedAddinStaysStopped()
        {
            RecordingAddin.Events.Clear();
            var host = new AlphaService();

            host.Start();
            // Every Initialize comes before any Start.
            CollectionAssert.AreEqual(new[] { "FirstAddin.Initialize", "LastAddin.Initialize", "FirstAddin.Start", "LastAddin.Start" }, RecordingAddin.Events);
            Assert.IsFalse(ServiceLocator.Instance.Resolve<Elronex.Library.Licensing.License>().IsValid);
            Assert.IsFalse(string.IsNullOrEmpty(ServiceLocator.Instance.Resolve<ICommonSettings>().UniqueSystemId));

            RecordingAddin.Events.Clear();
            host.Dispose();
            // Disposal runs in the reverse of the start order.
            CollectionAssert.AreEqual(new[] { "LastAddin.Dispose", "FirstAddin.Dispose" }, RecordingAddin.Events);
        }

        [TestMethod]
        public void TagWriterAddins_WithoutAValidLicence_StayStoppedAndASwitchAnswersInactive()
        {
            var log = new MemoryTarget { Layout = "${message}" };
            // Routes NLog Info messages to memory so the "not licensed" lines can be looked up.
            SimpleConfigurator.ConfigureForTargetLogging(log, LogLevel.Info);
            var host = new AlphaService();
            try
            {
                host.Start();
                foreach (var addin in new[] { typeof(Addin.SLS.Addin), typeof(Addin.G1.TagWriter.Addin) })
                    CollectionAssert.Contains(log.Logs.ToList(), addin.FullName + " not started: not licensed");

                MessageSwitchTagWriterAddinResponse response = null;
                using (var done = new ManualResetEventSlim())
                using (var client = new ServiceBus.ServiceBus("client"))
                {
                    client.Subscribe<MessageSwitchTagWriterAddinResponse>((args, message) => { response = message; done.Set(); });
                    // Asks this computer's host to activate a tag writer; without a licence the
                    // answer must be Inactive.
                    client.Send(new MessageSwitchTagWriterAddin { guid = Computer.UniqueIdOfComputer().ToByteArray(), Action = TagWriterActivate.Eranio });

                    Assert.IsTrue(done.Wait(TimeSpan.FromSeconds(5)));
                }

                Assert.AreEqual(TagWriterActivate.Inactive, response.Result);
            }
            finally
            {
                // Disposed in finally so a failed assertion does not leave the host running into
                // the next test.
                host.Dispose();
            }
        }
    }
}
