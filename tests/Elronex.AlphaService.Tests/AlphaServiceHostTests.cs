using System;
using System.Collections.Generic;
using System.Threading;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Contracts.Attributes;
using Elronex.AlphaService.Contracts.Interfaces;
using Elronex.AlphaService.Messages;
using Elronex.Library;
using Elronex.ServiceBus;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.AlphaService.Tests
{
    /// <summary>
    /// The host finds these add-ins in its own folder (this assembly is Elronex*.dll).
    /// </summary>
    [AddinExport]
    public class LastAddin : RecordingAddin { }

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

    /// <summary>
    /// A licence-gated tag writer add-in, gated the way the G1 add-in is.
    /// </summary>
    [AddinExport]
    public class GatedAddin : LicenseReader, ICheckingAddin
    {
        public TagWriterActivate CheckAttribute => TagWriterActivate.G1;
        public bool IsStarted { get; private set; }
        public bool CheckForStart() { SetupLicensing(); return CanStartG1(); }
        public void Initialize() { }
        public void Start() { IsStarted = true; RecordingAddin.Events.Add("Gated.Start"); }
        public void Stop() { IsStarted = false; }
        public void Dispose() { }
    }

    public abstract class RecordingAddin : IAddin
    {
        public static readonly List<string> Events = new List<string>();

        public virtual void Initialize() { Events.Add(GetType().Name + ".Initialize"); }
        public void Start() { Events.Add(GetType().Name + ".Start"); }
        public void Dispose() { Events.Add(GetType().Name + ".Dispose"); }
    }

    [TestClass]
    public class AlphaServiceHostTests
    {
        [TestMethod]
        public void StartAndDispose_RunsAddinsInOrder_LicenceGatedAddinStaysStopped()
        {
            RecordingAddin.Events.Clear();
            var host = new AlphaService();

            host.Start();
            CollectionAssert.AreEqual(new[] { "FirstAddin.Initialize", "LastAddin.Initialize", "FirstAddin.Start", "LastAddin.Start" }, RecordingAddin.Events);
            Assert.IsFalse(ServiceLocator.Instance.Resolve<Elronex.Library.Licensing.License>().IsValid);
            Assert.IsFalse(string.IsNullOrEmpty(ServiceLocator.Instance.Resolve<ICommonSettings>().UniqueSystemId));

            RecordingAddin.Events.Clear();
            host.Dispose();
            CollectionAssert.AreEqual(new[] { "LastAddin.Dispose", "FirstAddin.Dispose" }, RecordingAddin.Events);
        }

        [TestMethod]
        public void SwitchTagWriterAddin_WithoutLicence_AnswersInactive()
        {
            var host = new AlphaService();
            try
            {
                host.Start();
                MessageSwitchTagWriterAddinResponse response = null;
                using (var done = new ManualResetEventSlim())
                using (var client = new ServiceBus.ServiceBus("client"))
                {
                    client.Subscribe<MessageSwitchTagWriterAddinResponse>((args, message) => { response = message; done.Set(); });
                    client.Send(new MessageSwitchTagWriterAddin { guid = Computer.UniqueIdOfComputer().ToByteArray(), Action = TagWriterActivate.Eranio });

                    Assert.IsTrue(done.Wait(TimeSpan.FromSeconds(5)));
                }

                Assert.AreEqual(TagWriterActivate.Inactive, response.Result);
                CollectionAssert.DoesNotContain(RecordingAddin.Events, "Gated.Start");
            }
            finally
            {
                host.Dispose();
            }
        }
    }
}
