using System;
using System.Collections.Concurrent;
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Application;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.AssetTag;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.AssetTag.AssetTags;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaService.Addin.G1.TagWriter;
using Elronex.AlphaService.Messages;
using Elronex.Device.G1.TagWriter;
using Elronex.Library;
using Lib.TagManager.Tests;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Elronex.A2.Tests
{
    /// <summary>
    /// The asset tag reader screen finds the G1 tag writer of the add-in (045) over 070, with a reader double holding
    /// the tag's memory, connects to it and reads the tag on it; the routines it asks for show their dialogs.
    /// </summary>
    [TestClass]
    public class AssetTagTests : IHandle<ShellModalDialogShowMessage>
    {
        private readonly BlockingCollection<IModelDialogViewModel> dialogs = new BlockingCollection<IModelDialogViewModel>();

        public void Handle(ShellModalDialogShowMessage message)
        {
            // The screen's writer choice picks a writer that has gone since the list showed it.
            (message.ViewModel as SelectBlockableDeviceViewModel)?.Select(new G1TagWriterDeviceModel { Id = Guid.NewGuid(), NetworkNode = "tests.g1TagWriterManager" });
            dialogs.Add(message.ViewModel);
        }

        [TestMethod]
        public void AssetTagIsReadThroughTheAddin_AndAnEmptyTagOrAWriterThatFailsToConnectIsShown()
        {
            var network = TagWriterServiceTests.Network();
            var messenger = new EventAggregator();
            messenger.Subscribe(this);
            ServiceLocator.Instance.Remove<IEventAggregator>();
            ServiceLocator.Instance.Add<IEventAggregator>(messenger);
            ServiceLocator.Instance.Remove<IIoC>();
            ServiceLocator.Instance.Add<IIoC>(new IocWrapper());
            ServiceLocator.Instance.Remove<ICoRoutineFactory>();
            ServiceLocator.Instance.Add<ICoRoutineFactory>(new CoRoutineFactory(new CoRoutineResultFactory()));
            // As the bootstrapper's container does: a new writer service for each connection, the messenger for routines.
            IoC.GetInstance = (type, key) => new G1TagWriterDeviceService(network);
            IoC.BuildUp = instance => instance.GetType().GetProperty("Messenger")?.SetValue(instance, messenger);

            // productionSite 5, serialNumber "S42" (see Lib.TagManager.Tests.TagParsingTests)
            var reader = new IcodeSliReader();
            reader.Memory = new byte[] { 0x0B, 0x09, 0x89, 0x0B, 0x08, 0x05, 0x2A, 0x03, 0x53, 0x34, 0x32 }.Concat(new byte[28 * 4 - 11]).ToList();
            using (var tagWriter = new TagWriter(new TagReaderWriterBox(reader.Factory())))
            using (var manager = network.Create("tests.g1TagWriterManager"))
            {
                // As the add-in's manager does: the writer is listed, and connected to whoever asks for it.
                manager.Subscribe<AvailableG1TagWriterRequest>((args, request) => manager.Reply(new AvailableG1TagWriterResponse { devices = { new AvailableG1TagWriterResponse.G1TagWriterDevice { guid = tagWriter.Id.ToByteArray() } } }));
                manager.Subscribe<ConnectToG1TagWriterRequest>((args, request) =>
                {
                    if (new Guid(request.guid) == tagWriter.Id) tagWriter.ConnectToEndpoint(args.Sender);
                    else manager.Reply(new ConnectToG1TagWriterResponse { guid = request.guid, state = ConnectToDeviceState.DoesNotExist });
                });
                var screen = new AssetTagViewModel(ServiceLocator.Instance, new BlockableDeviceLocatorFactoryG1Tag(network),
                    new AssetTagsViewModel(new AssetTagsViewModelFactory(), ServiceLocator.Instance, messenger));
                try
                {
                    Wait(() => screen.CanRead);
                    screen.Read();
                    Wait(() => screen.ActiveItem is AssetTagsViewModel assets && assets.ActiveItem != null);
                    Assert.AreEqual("S42", ((AssetTagContentViewModel)((AssetTagsViewModel)screen.ActiveItem).ActiveItem).AssetTag.SerialNumber);

                    reader.Memory = Enumerable.Repeat((byte)0, reader.Memory.Count).ToList();
                    screen.Read();
                    Assert.AreEqual(Resources.G1EmptyTagMessage, ((InfoDialogViewModel)Next()).Message);

                    Coroutine.BeginExecute(screen.SelectOtherDevice().GetEnumerator());
                    Assert.IsInstanceOfType(Next(), typeof(SelectBlockableDeviceViewModel));
                    Assert.AreEqual(TagWriterConnectResult.ConnectToDeviceFailed.ToString(), ((ErrorDialogViewModel)Next()).Message);
                    // Searching resumes after the failure and picks the listed writer up again; only then is the
                    // screen closed, as Dispose stops the locator without the lock a reconnect takes.
                    Wait(() => screen.ConnectedDevice != null);
                }
                finally
                {
                    screen.Dispose();
                }
            }
        }

        private IModelDialogViewModel Next()
        {
            IModelDialogViewModel dialog;
            Assert.IsTrue(dialogs.TryTake(out dialog, TimeSpan.FromSeconds(15)), "no dialog");
            return dialog;
        }

        private static void Wait(Func<bool> condition)
        {
            var until = DateTime.Now.AddSeconds(15);
            while (!condition())
            {
                Assert.IsTrue(DateTime.Now < until, "timed out");
                System.Threading.Thread.Sleep(50);
            }
        }
    }
}
