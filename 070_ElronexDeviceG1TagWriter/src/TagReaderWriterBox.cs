/*
 * Runs a G1 tag writer on top of G1TagReaderWriterBase. It creates the RFID module through an
 * injected factory and turns the base class's module and tag callbacks into DeviceStateChanged
 * events. GetDeviceState instead runs discovery on demand and reads the current box and tag. Write
 * requests and space checks are returned as task objects. Each write wraps its message in Wrapper
 * and passes a lambda that chooses the G1TagWriterInterface call that stores it.
 */
using System;
using System.Data;
using Lib.TagManager;
using Elronex.Device.G1.TagWriter.Messages;
using Tag.Domain.Factories;

namespace Elronex.Device.G1.TagWriter
{
    public class TagReaderWriterBox : G1TagReaderWriterBase, IG1TagReaderWriter
    {
        /// <summary>
        /// Adapts a message that is already built to IConvertable: ToProto hands back the same
        /// instance, so no conversion takes place.
        /// </summary>
        private class Wrapper<T> : IConvertable<T> where T : VarintEncodingBase.Message
        {
            private readonly T mItem;
            public Wrapper(T item)
            {
                mItem = item;
            }

            public T ToProto()
            {
                return mItem;
            }
        }

        /// <summary>
        /// Measures free tag space off the calling thread. Nothing runs until Execute is called,
        /// and each call makes a new BackgroundWorker.
        /// </summary>
        private class AvailableSpaceBackgroundTask : IAvailableSpaceBackgroundTask
        {
            /// <summary>
            /// Stays 0 until the worker's DoWork has assigned it.
            /// </summary>
            public int AvailableSpace { get; private set; }

            public event EventHandler<CompletedEventArgs> Completed;
            private readonly TagReaderWriterBox _tagReader;

            public AvailableSpaceBackgroundTask(TagReaderWriterBox tagReader)
            {
                _tagReader = tagReader;
            }

            public void Execute()
            {
                var background = new System.ComponentModel.BackgroundWorker();

                background.DoWork += (sender, args) => AvailableSpace = _tagReader.GetAvailableSpace();
                background.RunWorkerCompleted += (sender, args) =>
                {
                    if (Completed != null)
                    {
                        // Success needs DoWork to finish without an exception and a space above
                        // -1. For example, 0 counts as success and -1 counts as failure. If DoWork
                        // threw, Error is set and the result is failure whatever AvailableSpace
                        // holds. BackgroundWorker raises RunWorkerCompleted on the synchronization
                        // context captured by RunWorkerAsync, if one exists.
                        Completed(this, new CompletedEventArgs(args.Error == null && AvailableSpace > -1));
                    }
                };
                background.RunWorkerAsync();
            }
        }

        public event DeviceStateChanged DeviceStateChanged;

        private readonly IModuleFactory<IG1TagDomain> _moduleFactory;

        public TagReaderWriterBox(IModuleFactory<IG1TagDomain> moduleFactory)
        {
            _moduleFactory = moduleFactory;
        }

        /// <summary>
        /// Any exception from module discovery is swallowed. A failed discovery therefore returns
        /// false with a null module instead of throwing.
        /// </summary>
        protected override bool TryToCreateModuleInterface(out IG1TagDomain iG1TagDomain)
        {
            try
            {
                iG1TagDomain = _moduleFactory.DiscoverAndCreateModelInterface(true);
            }
            catch
            {
                iG1TagDomain = null;
            }

            return iG1TagDomain != null;
        }

        #region Overrides of G1TagReaderWriterBase

        /// <summary>
        /// Errors from the tag manager pass through unchanged.
        /// </summary>
        protected override Exception CreateException(Exception tagManagerException)
        {
            return tagManagerException;
        }

        protected override Exception CreateBadDataException(Exception tagManagerException)
        {
            // Conversion failures become a DataException with the key "DATA_CONVERSION_FAILED",
            // keeping the original error as the inner exception.
            return new DataException("DATA_CONVERSION_FAILED", tagManagerException);
        }

        protected override Exception GetTagNotAvailableException()
        {
            return new TagNotAvailableException();
        }

        protected override void OnRfidModuleFound()
        {
            // A newly found module has no tag yet, so it reports the same state as a lost tag.
            OnDeviceStateChanged(G1TagWriterStateChanged.DeviceState.NoTagFound);
        }

        protected override void OnRfidModuleLost()
        {
            OnDeviceStateChanged(G1TagWriterStateChanged.DeviceState.Disconnected);
        }

        /// <summary>
        /// Only combination and master (G1 formatted) tags raise an event here; other tag types leave the last
        /// reported state as it was.
        /// </summary>
        protected override void OnRfidTagFound(G1Tag tag)
        {
            if (tag.TagType == G1TagType.Combi)
            {
                OnDeviceStateChanged(G1TagWriterStateChanged.DeviceState.CombinationTagFound);
                return;
            }

            if (tag.TagType == G1TagType.G1Tag)
            {
                OnDeviceStateChanged(G1TagWriterStateChanged.DeviceState.MasterTagFound);
            }
        }

        protected override void OnRfidTagLost()
        {
            OnDeviceStateChanged(G1TagWriterStateChanged.DeviceState.NoTagFound);
        }

        #endregion

        /// <summary>
        /// Forwards the state to subscribers; with no subscriber it does nothing.
        /// </summary>
        private void OnDeviceStateChanged(G1TagWriterStateChanged.DeviceState state)
        {
            if (DeviceStateChanged != null)
                DeviceStateChanged(state);
        }


        public G1TagWriterStateChanged.DeviceState GetDeviceState()
        {
            // Discovery runs first and synchronously, so the answer reflects the hardware now, not
            // the last event raised. Disconnected is checked before TagAvailable is read.
            PerformBoxAndTagDiscovery();

            if (!BoxAvailable)
            {
                return G1TagWriterStateChanged.DeviceState.Disconnected;
            }

            if (TagAvailable.TagType == G1TagType.G1Tag)
            {
                return G1TagWriterStateChanged.DeviceState.MasterTagFound;
            }

            if (TagAvailable.TagType == G1TagType.Combi)
            {
                return G1TagWriterStateChanged.DeviceState.CombinationTagFound;
            }

            // Unlike OnRfidTagFound, this query also reports SCBA tags. For example, with a box
            // present and an SCBA tag on it, the result is ScbaTagFound.
            if (TagAvailable.TagType == G1TagType.Scba)
            {
                return G1TagWriterStateChanged.DeviceState.ScbaTagFound;
            }

            // Any other tag type falls through to NoTagFound.
            return G1TagWriterStateChanged.DeviceState.NoTagFound;
        }

        public IAvailableSpaceBackgroundTask FindAvailableSpace()
        {
            // Returns an unstarted task. Subscribe to Completed before calling Execute, or the
            // result is missed.
            return new AvailableSpaceBackgroundTask(this);
        }

        public IBackgroundTask WriteTag(ELRONEX.PersonnelTag.Personnel toWrite)
        {
            // The lambda fixes which interface call gets the wrapped message. The same pattern
            // repeats in each overload below.
            return new WriteMessageToTagTask<ELRONEX.PersonnelTag.Personnel>(
                this
                , new Wrapper<ELRONEX.PersonnelTag.Personnel>(toWrite)
                , converted =>
                    {
                        G1TagWriterInterface.WritePersonnelTag(converted);
                    }
                );
        }

        public IBackgroundTask WriteTag(ELRONEX.PersonnelTag.ResourceAssignment toWrite)
        {
            // A ResourceAssignment is stored through the apparatus-tag write.
            return new WriteMessageToTagTask<ELRONEX.PersonnelTag.ResourceAssignment>(
                this
                , new Wrapper<ELRONEX.PersonnelTag.ResourceAssignment>(toWrite)
                , converted =>
                    {
                        // ApparatusTag
                        G1TagWriterInterface.WriteApparatusTag(converted);
                    }
                );
        }

        public IBackgroundTask WriteTag(ELRONEX.Scba.G1.SystemConfiguration toWrite)
        {
            return new WriteMessageToTagTask<ELRONEX.Scba.G1.SystemConfiguration>(
                this
                , new Wrapper<ELRONEX.Scba.G1.SystemConfiguration>(toWrite)
                , converted =>
                    {
                        // G1SystemConfiguration
                        G1TagWriterInterface.WriteG1SystemConfigurationTag(converted);
                    }
                );
        }

        public IBackgroundTask WriteTag(ELRONEX.BluetoothPairingTag.PairingTag toWrite)
        {
            return new WriteMessageToTagTask<ELRONEX.BluetoothPairingTag.PairingTag>(
                this
                , new Wrapper<ELRONEX.BluetoothPairingTag.PairingTag>(toWrite)
                , converted =>
                    {
                        G1TagWriterInterface.WriteBluetoothPairingTag(converted);
                    }
                );
        }

        public IBackgroundTask WriteTag(ELRONEX.BluetoothPairingTag.PairingTag toWrite, ELRONEX.PersonnelTag.Personnel toAdd)
        {
            // Both wrapped messages go into a single combination-tag write instead of two separate
            // writes.
            return new WriteMessageToTagTask<ELRONEX.BluetoothPairingTag.PairingTag, ELRONEX.PersonnelTag.Personnel>(
                this
                , new Wrapper<ELRONEX.BluetoothPairingTag.PairingTag>(toWrite)
                , new Wrapper<ELRONEX.PersonnelTag.Personnel>(toAdd)
                , (convertedPairing, convertedPersonnel) =>
                {
                    G1TagWriterInterface.WriteCombiTag(convertedPairing,convertedPersonnel);
                }
                );
        }
    }
}
