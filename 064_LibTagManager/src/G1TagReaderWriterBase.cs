/*
 * Tracks one RFID reader/writer module and the tag in front of it, and runs reads, writes and
 * erases on BackgroundWorker threads. A timer tick or PerformBoxAndTagDiscovery polls: without a
 * module it asks the subclass to create one, otherwise it reads the current tag and raises
 * found/lost callbacks when the tag type changes. Every module call runs under mSyncLock through
 * PerformModuleAction, which turns selected exceptions into a success flag plus a subclass-built
 * exception. A communication error drops the module and reports tag lost, then module lost. The
 * _isBusy flag makes polls return early while an operation runs.
 */
using System;
using System.ComponentModel;
using System.Threading;
using Lib.TagManager.Exceptions;
using ELRONEX.BluetoothPairingTag;
using ELRONEX.PersonnelTag;
using ELRONEX.Scba.G1;
using Tag.Domain;
using Tag.Domain.Exceptions;
using Tag.Domain.TagMessages;
using Tag.MultiIsoInterface.Exceptions;

namespace Lib.TagManager
{
    public abstract class G1TagReaderWriterBase : IG1TagReaderWriterBox
    {
        /// <summary>
        /// Once StartSearching arms the timer, the first poll runs immediately (0 s delay) and then
        /// repeats every second.
        /// </summary>
        private const int TimerDelaySeconds = 0;
        private const int TimerRepetitionSeconds = 1;

        /// <summary>
        /// Guards mReaderWriterInterface and TagAvailable; the poll, GetAvailableSpace and every
        /// task's DoWork take it. Monitor locks are reentrant, so OnReaderWriterCommunicationError
        /// can lock again while PerformModuleAction's caller already holds it.
        /// </summary>
        private readonly object mSyncLock = new object();

        /// <summary>
        /// Created disarmed in the constructor with Infinite due time and period; only
        /// StartSearching makes it fire.
        /// </summary>
        private readonly Timer mTagBoxStatusTimer;
        private IG1TagDomain mReaderWriterInterface;
        /// <summary>
        /// Set while a read, write, erase or space query runs, so a poll tick returns at once
        /// instead of queuing on the lock behind that operation.
        /// </summary>
        private bool _isBusy;

        /// <summary>
        /// Makes the cleanup in Dispose run at most once.
        /// </summary>
        private bool mDisposed;

        protected G1TagReaderWriterBase()
        {
            mTagBoxStatusTimer = new Timer(CheckForModuleAndTransponder, null, Timeout.Infinite, Timeout.Infinite);
            mReaderWriterInterface = null;
            // Starting in the no-tag state keeps TagAvailable non-null, and the first real tag
            // then differs in TagType and raises OnRfidTagFound.
            TagAvailable = G1Tag.CreateNoTagFound();
        }

        /// <summary>
        /// Gives subclasses the current module for their own calls; it is null whenever no module
        /// is connected or after a communication error.
        /// </summary>
        protected IG1TagDomain G1TagWriterInterface
        {
            get { return mReaderWriterInterface; }
        }

        public G1Tag TagAvailable { get; private set; }
        public bool BoxAvailable
        {
            get { return mReaderWriterInterface != null; }
        }

        /// <summary>
        /// Returns false without touching hardware when no module is held.
        /// </summary>
        public bool IsTagPresent
        {
            get { return (mReaderWriterInterface != null) && mReaderWriterInterface.IsTransponderPresent; }
        }

        /// <summary>
        /// Subclasses wrap a caught module exception into the type they report; PerformModuleAction
        /// and every task's RunWorkerCompleted handler call it.
        /// </summary>
        protected abstract Exception CreateException(Exception tagManagerException);
        /// <summary>
        /// Used only when turning a message into its written form fails, before any module call is
        /// made.
        /// </summary>
        protected abstract Exception CreateBadDataException(Exception tagManagerException);

        /// <summary>
        /// Reported by each task when no tag is known or no module is held at the moment it runs.
        /// </summary>
        protected abstract Exception GetTagNotAvailableException();

        /// <summary>
        /// These callbacks are raised while mSyncLock is held, from the poll or from the
        /// communication-error path.
        /// </summary>
        protected abstract void OnRfidModuleFound();
        protected abstract void OnRfidModuleLost();
        protected abstract void OnRfidTagFound(G1Tag tagType);
        protected abstract void OnRfidTagLost();

        #region Background Searching

        /// <summary>
        /// Timer callbacks run on thread-pool threads and may overlap with each other or with
        /// PerformBoxAndTagDiscovery, which is why the poll relies on mSyncLock.
        /// </summary>
        protected void StartSearching()
        {
            mTagBoxStatusTimer.Change(TimeSpan.FromSeconds(TimerDelaySeconds), 
                                      TimeSpan.FromSeconds(TimerRepetitionSeconds));
        }

        /// <summary>
        /// Disarms the timer; a callback that has already started still runs to the end.
        /// </summary>
        protected void StopSearching()
        {
            mTagBoxStatusTimer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Should return true with a non-null interface when a module was opened; false or a null
        /// interface leaves the base without a module, and the next poll tries again.
        /// </summary>
        protected abstract bool TryToCreateModuleInterface(out IG1TagDomain iG1TagDomain);

        /// <summary>
        /// Runs one poll synchronously on the caller's thread, under the same busy check and lock
        /// as a timer tick.
        /// </summary>
        public void PerformBoxAndTagDiscovery()
        {
            CheckForModuleAndTransponder(null);
        }

        /// <summary>
        /// One poll step. Without a module it only tries to create one, with no tag check in that
        /// tick. With a module it compares TagType only: stored None and reported Scba raises
        /// OnRfidTagFound; stored Scba and reported None raises OnRfidTagLost; stored Scba and
        /// reported Scba just stores the new object, so swapping two tags of the same type raises
        /// no event.
        /// </summary>
        private void CheckForModuleAndTransponder(object args)
        {
            if (_isBusy)
            {
                return;
            }
            lock (mSyncLock)
            {
                if (mReaderWriterInterface == null)
                {
                    // If there's no reader/writer, try to create one
                    IG1TagDomain readerWriterInterface;
                    if (TryToCreateModuleInterface(out readerWriterInterface) && (readerWriterInterface != null))
                    {
                        mReaderWriterInterface = readerWriterInterface;
                        // The LED is switched on before subclasses are told the module exists.
                        mReaderWriterInterface.SwitchLed(true);
                        OnRfidModuleFound();
                    }
                }
                else
                {
                    // result.Item1 is false when the tag read threw a caught exception. After a
                    // CommunicationException the module is already dropped and TagAvailable
                    // already reset to None, so the check below only acts for the other caught
                    // types.
                    var result = PerformModuleAction(
                        () =>
                        {
                            // Read once per tick; if it throws, the lambda ends before
                            // TagAvailable is changed.
                            var tagFound = mReaderWriterInterface.AvailableTag;

                            // Check to see if there is a tag available for reading
                            if (tagFound.TagType != TagAvailable.TagType)
                            {
                                // Tag IS available
                                if (tagFound.TagType != G1TagType.None)
                                {
                                    // A tag was found or changed
                                    TagAvailable = tagFound;
                                    OnRfidTagFound(TagAvailable);
                                }
                                else
                                {
                                    //  Tag was lost
                                    TagAvailable = tagFound;
                                    OnRfidTagLost();
                                }
                            }
                            else {
                                // nothing to see here, same tag, move on
                                TagAvailable = tagFound;
                            }
                        });
                    // If the module call failed while a tag was still known, treat the tag as lost
                    if (!result.Item1 && TagAvailable.TagType != G1TagType.None)
                    {
                        TagAvailable = G1Tag.CreateNoTagFound();
                        OnRfidTagLost();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Runs one module call and reports (performed, exception): Item1 is true only when the
        /// action returned normally, Item2 is the subclass-wrapped exception or null. Only the six
        /// listed exception types are caught; any other propagates to the caller. Every caller
        /// holds mSyncLock around it.
        /// </summary>
        private Tuple<bool, Exception> PerformModuleAction(Action moduleAction)
        {
            Exception moduleException = null;
            var moduleActionPerformed = false;
            try
            {
                moduleAction.Invoke();
                moduleActionPerformed = true;
            }
            catch (CommunicationException e)
            {
                // Drops the module before wrapping the error, so the next poll starts over by
                // trying to create a module.
                OnReaderWriterCommunicationError();
                moduleException = CreateException(e);
            }
            catch (NullReferenceException e)
            {
                // With no module held the failure is reported with a null exception, giving Item1
                // false and Item2 null.
                if (mReaderWriterInterface != null)
                {
                    moduleException = CreateException(e);
                }
            }
            catch (TransponderException e)
            {
                moduleException = CreateException(e);
            }
            catch (ArgumentException e)
            {
                moduleException = CreateException(e);
            }
            catch (TagContentsException e)
            {
                moduleException = CreateException(e);
            }
            catch (TagManagerException e)
            {
                moduleException = CreateException(e);
            }
            return new Tuple<bool, Exception>(moduleActionPerformed, moduleException);
        }

        /// <summary>
        /// Disposes and forgets the module, then raises OnRfidTagLost only if a tag was known, and
        /// OnRfidModuleLost last, so listeners see the tag go before the module.
        /// </summary>
        private void OnReaderWriterCommunicationError()
        {
            lock (mSyncLock)
            {
                if (mReaderWriterInterface != null)
                {
                    try
                    {
                        mReaderWriterInterface.Dispose();
                    }
                    catch (CommunicationException)
                    {
                        // Swallow the exception since the reader is probably already gone.
                    }
                    mReaderWriterInterface = null;
                    if (TagAvailable.TagType != G1TagType.None)
                    {
                        TagAvailable = G1Tag.CreateNoTagFound();
                        OnRfidTagLost();
                    }
                    OnRfidModuleLost();
                }
            }
        }

        #region Read/Write tags
        /// <summary>
        /// Synchronous query that returns the module's free memory, or -1 when the call fails. With
        /// no module the call throws a NullReferenceException that PerformModuleAction absorbs, so
        /// the result is -1. The finally block clears _isBusy even if an uncaught exception
        /// escapes.
        /// </summary>
        public int GetAvailableSpace()
        {
            var memoryAvailable = -1;
            _isBusy = true;
            Tuple<bool, Exception> result;
            try
            {
                lock (mSyncLock)
                {
                    result = PerformModuleAction(
                        () =>
                        {
                            memoryAvailable = mReaderWriterInterface.GetAvailableMemory();
                        });
                }
            }
            finally
            {
                _isBusy = false;
            }
            return result.Item1 ? memoryAvailable : -1;
        }

        #region Read
        /// <summary>
        /// Returns an unstarted task; the caller subscribes to Completed and then calls Execute.
        /// </summary>
        public IReadTagTask ReadTag()
        {
            return new ReadTagTask(this);
        }

        /// <summary>
        /// Reads the current tag on a BackgroundWorker and reports through Completed; Tag and
        /// TagContent are set for a handler to read.
        /// </summary>
        private class ReadTagTask : IReadTagTask
        {
            private readonly G1TagReaderWriterBase mReaderBox;

            /// <summary>
            /// Success and ordinary failures are raised from DoWork on the worker's thread; only
            /// the args.Error path raises it from RunWorkerCompleted.
            /// </summary>
            public event EventHandler<CompletedEventArgs> Completed;

            public ITagContent TagContent { get; private set; }

            public G1Tag Tag { get; private set; }

            public ReadTagTask(G1TagReaderWriterBase reader)
            {
                mReaderBox = reader;
            }

            public void Execute()
            {
                // Each Execute call makes its own worker, so calling it twice starts two reads
                // that run one after the other on the lock.
                var worker = new BackgroundWorker();
                worker.DoWork += (sender, args) =>
                {
                    mReaderBox._isBusy = true;
                    Tuple<bool, Exception> result;
                    lock (mReaderBox.mSyncLock)
                    {
                        var tag = mReaderBox.TagAvailable;
                        // Fails without any module call when no tag is known or no module is held.
                        if (tag == null || tag.TagType == G1TagType.None || mReaderBox.mReaderWriterInterface == null)
                        {
                            OnFailed(mReaderBox.GetTagNotAvailableException());
                            return;
                        }

                        // Tag is set before the read, so it is filled even when the read then
                        // fails.
                        this.Tag = tag;
                        result = mReaderBox.PerformModuleAction(
                            () =>
                            {
                                TagContent = mReaderBox.mReaderWriterInterface.ReadTag();
                            });
                    }
                    // Completed is raised after the lock is released, so handlers run without
                    // holding mSyncLock.
                    if (result.Item1)
                    {
                        OnCompleted();
                    }
                    else
                    {
                        OnFailed(result.Item2);
                    }
                };
                // args.Error is non-null only when DoWork threw, for example an exception type
                // PerformModuleAction does not catch; _isBusy is cleared here in every case.
                worker.RunWorkerCompleted += (sender, args) =>
                {
                    if (args.Error != null)
                    {
                        OnFailed(mReaderBox.CreateException(args.Error));
                    }
                    mReaderBox._isBusy = false;
                };
                // Returns at once; the outcome arrives only through Completed.
                worker.RunWorkerAsync();

            }

            private void OnCompleted()
            {
                if (Completed != null)
                {
                    Completed(this, new CompletedEventArgs(true));
                }
            }

            private void OnFailed(Exception e)
            {
                if (Completed != null)
                {
                    Completed(this, new CompletedEventArgs(false, e));
                }
            }
        }
        #endregion

        #region Write

        /// <summary>
        /// The lambda reads mReaderWriterInterface when the task runs, not when it is created, so
        /// it uses whichever module is held at that time.
        /// </summary>
        public IBackgroundTask WriteTagContents(ITagContent contents)
        {
            return new WriteGenericTagTask(this, () => mReaderWriterInterface.WriteTag(contents));
        }

        /// <summary>
        /// Same pattern as WriteTagContents, with no content captured.
        /// </summary>
        public IBackgroundTask EraseTag()
        {
            return new WriteGenericTagTask(this, () => mReaderWriterInterface.EraseTag());
        }

        /// <summary>
        /// Writes a ProtocolBuffer message to a tag through a background task.  Delegates several of its tasks to subclasses:
        /// ** Converting the message to the correct message type.
        /// ** Writing the message to the tag.
        /// Has the logic for executing this task explicitly contained within its own definition.
        /// </summary>
        /// <typeparam name="PairingTag">The first message type to write to the tag.</typeparam>
        /// <typeparam name="Personnel">The second message type to write to the tag.</typeparam>
        protected class WriteMessageToTagTask<PairingTag, Personnel> : IBackgroundTask
        {
            #region Fields

            private readonly G1TagReaderWriterBase mReaderBox;
            private readonly IConvertable<PairingTag> mConvertable;
            private readonly IConvertable<Personnel> mConvertablePersonnel;
            /// <summary>
            /// Receives both converted messages together, so subclasses can write them in a single
            /// module call.
            /// </summary>
            private readonly Action<PairingTag, Personnel> mWriteAction;

            #endregion

            #region Constructors

            /// <summary>
            /// Constructs a WriteMessageToTask.
            /// </summary>
            public WriteMessageToTagTask(G1TagReaderWriterBase reader, IConvertable<PairingTag> toWrite, IConvertable<Personnel> toAdd, Action<PairingTag, Personnel> writeAction)
            {
                mReaderBox = reader;
                mConvertable = toWrite;
                mConvertablePersonnel = toAdd;
                mWriteAction = writeAction;
            }

            #endregion

            #region Event Handling

            public event EventHandler<CompletedEventArgs> Completed;

            /// <summary>
            /// Throws when ToProto yields the type's default value; a null result throws from the
            /// Equals call itself. Execute turns either into a bad-data failure.
            /// </summary>
            private static PairingTag Convert(IConvertable<PairingTag> convertable)
            {
                var message = convertable.ToProto();
                if (message.Equals(default(PairingTag)))
                    throw new InvalidOperationException("Message serialized to null");
                return message;                
            }

            /// <summary>
            /// Same check for the second message.
            /// </summary>
            private static Personnel Convert(IConvertable<Personnel> convertable)
            {
                var message = convertable.ToProto();
                if (message.Equals(default(Personnel)))
                    throw new InvalidOperationException("Message serialized to null");
                return message;                
            }

            public void Execute()
            {
                var worker = new BackgroundWorker();
                worker.DoWork += (sender, args) =>
                {
                    mReaderBox._isBusy = true;
                    Tuple<bool, Exception> result;
                    lock (mReaderBox.mSyncLock)
                    {
                        // Tag and module are checked before converting, so bad data is only
                        // reported when a tag is present.
                        if (mReaderBox.TagAvailable.TagType == G1TagType.None
                            || mReaderBox.mReaderWriterInterface == null)
                        {
                            OnFailed(mReaderBox.GetTagNotAvailableException());
                            return;
                        }

                        PairingTag convertedPairing;
                        Personnel convertedPersonnel;
                        try
                        {
                            // Both conversions finish before any module call, so if either throws
                            // nothing is written.
                            convertedPairing = Convert(mConvertable);
                            convertedPersonnel = Convert(mConvertablePersonnel);
                        }
                        catch (Exception e)
                        {
                            // Conversion errors bypass PerformModuleAction and are reported
                            // through the subclass's bad-data exception instead.
                            OnFailed(mReaderBox.CreateBadDataException(e));
                            return;
                        }

                        result = mReaderBox.PerformModuleAction(
                            () =>
                            {
                                // The write runs inside PerformModuleAction, so its module
                                // exceptions are mapped exactly as for reads.
                                mWriteAction.Invoke(convertedPairing, convertedPersonnel);
                            });
                    }
                    if (result.Item1)
                    {
                        OnCompleted();
                    }
                    else
                    {
                        OnFailed(result.Item2);
                    }
                };
                worker.RunWorkerCompleted += (sender, args) =>
                {
                    if (args.Error != null)
                    {
                        OnFailed(mReaderBox.CreateException(args.Error));
                    }
                    mReaderBox._isBusy = false;
                };
                worker.RunWorkerAsync();
            }
            
            private void OnCompleted()
            {
                if (Completed != null)
                {
                    Completed(this, new CompletedEventArgs(true));
                }
            }

            private void OnFailed(Exception e)
            {
                if (Completed != null)
                {
                    Completed(this, new CompletedEventArgs(false, e));
                }
            }

            #endregion
        }

        /// <summary>
        /// Writes a ProtocolBuffer message to a tag through a background task.  Delegates several of its tasks to subclasses:
        /// ** Converting the message to the correct message type.
        /// ** Writing the message to the tag.
        /// Has the logic for executing this task explicitly contained within its own definition.
        /// </summary>
        /// <typeparam name="T">The IConvertable message type to write to the tag, and the expected type of the message being contained in the tag.</typeparam>
        protected class WriteMessageToTagTask<T> : IBackgroundTask where T : class
        {
            #region Fields

            private readonly G1TagReaderWriterBase mReaderBox;
            private readonly IConvertable<T> mConvertable;
            private readonly Action<T> mWriteAction;

            #endregion

            #region Constructors

            /// <summary>
            /// Constructs a WriteMessageToTask.
            /// </summary>
            public WriteMessageToTagTask(G1TagReaderWriterBase reader, IConvertable<T> toWrite, Action<T> writeAction)
            {
                mReaderBox = reader;
                mConvertable = toWrite;
                mWriteAction = writeAction;
            }

            #endregion

            #region Event Handling

            public event EventHandler<CompletedEventArgs> Completed;

            /// <summary>
            /// T is a reference type, so null is tested directly; the NullReferenceException thrown
            /// here is caught in Execute and reported as bad data.
            /// </summary>
            private T Convert(IConvertable<T> convertable)
            {
                var message = convertable.ToProto();
                if (message == null)
                    throw new NullReferenceException("Message serialized to null");
                return message;                
            }

            public void Execute()
            {
                var worker = new BackgroundWorker();
                worker.DoWork += (sender, args) =>
                {
                    mReaderBox._isBusy = true;
                    Tuple<bool, Exception> result;
                    lock (mReaderBox.mSyncLock)
                    {
                        if (mReaderBox.TagAvailable.TagType == G1TagType.None
                            || mReaderBox.mReaderWriterInterface == null)
                        {
                            OnFailed(mReaderBox.GetTagNotAvailableException());
                            return;
                        }

                        T converted;
                        try
                        {
                            converted = Convert(mConvertable);
                        }
                        catch (Exception e)
                        {
                            // As in the two-message task, a conversion failure ends the task
                            // before any module call.
                            OnFailed(mReaderBox.CreateBadDataException(e));
                            return;
                        }

                        result = mReaderBox.PerformModuleAction(
                            () =>
                            {
                                mWriteAction.Invoke(converted);
                            });
                    }
                    if (result.Item1)
                    {
                        OnCompleted();
                    }
                    else
                    {
                        OnFailed(result.Item2);
                    }
                };
                worker.RunWorkerCompleted += (sender, args) =>
                {
                    if (args.Error != null)
                    {
                        OnFailed(mReaderBox.CreateException(args.Error));
                    }
                    mReaderBox._isBusy = false;
                };
                worker.RunWorkerAsync();
            }
            
            private void OnCompleted()
            {
                if (Completed != null)
                {
                    Completed(this, new CompletedEventArgs(true));
                }
            }

            private void OnFailed(Exception e)
            {
                if (Completed != null)
                {
                    Completed(this, new CompletedEventArgs(false, e));
                }
            }

            #endregion
        }

        /// <summary>
        /// Runs an arbitrary module action such as a write or erase, with the same tag and module
        /// checks and Completed reporting as the read task, but with no conversion step.
        /// </summary>
        private class WriteGenericTagTask : IBackgroundTask
        {
            #region Fields

            private readonly G1TagReaderWriterBase mReaderBox;
            private readonly Action mWriteAction;

            #endregion

            #region Constructors

            public WriteGenericTagTask(G1TagReaderWriterBase reader, Action writeAction)
            {
                mReaderBox = reader;
                mWriteAction = writeAction;
            }

            #endregion

            #region Event Handling

            public event EventHandler<CompletedEventArgs> Completed;

            public void Execute()
            {
                // Unlike the other tasks, _isBusy is set on the caller's thread before the worker
                // starts, so polling pauses from the moment Execute is called.
                mReaderBox._isBusy = true;
                var worker = new BackgroundWorker();
                worker.DoWork += (sender, args) =>
                    {
                        Tuple<bool, Exception> result;
                        lock (mReaderBox.mSyncLock)
                        {
                            if (mReaderBox.TagAvailable.TagType == G1TagType.None
                                || mReaderBox.mReaderWriterInterface == null)
                            {
                                OnFailed(mReaderBox.GetTagNotAvailableException());
                                return;
                            }
                            result = mReaderBox.PerformModuleAction(
                                () =>
                                {
                                    mWriteAction.Invoke();
                                });
                        }
                        if (result.Item1)
                        {
                            OnCompleted();
                        }
                        else
                        {
                            OnFailed(result.Item2);
                        }
                    };

                worker.RunWorkerCompleted += (sender, args) =>
                {
                    if (args.Error != null)
                    {
                        OnFailed(mReaderBox.CreateException(args.Error));
                    }
                    mReaderBox._isBusy = false;
                };

                worker.RunWorkerAsync();
            }
            
            private void OnCompleted()
            {
                if (Completed != null)
                {
                    Completed(this, new CompletedEventArgs(true));
                }
            }

            private void OnFailed(Exception e)
            {
                if (Completed != null)
                {
                    Completed(this, new CompletedEventArgs(false, e));
                }
            }

            #endregion
        }
        #endregion
        #endregion

        /// <summary>
        /// The timer is stopped and disposed before the module, so no further ticks are scheduled
        /// against a disposed module.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool dispose)
        {
            // The flag is set first, so repeat calls skip the whole cleanup.
            if (dispose && !mDisposed)
            {
                mDisposed = true;
                mTagBoxStatusTimer.Change(Timeout.Infinite, Timeout.Infinite);
                mTagBoxStatusTimer.Dispose();
                if (mReaderWriterInterface != null)
                {
                    mReaderWriterInterface.Dispose();
                }
            }
        }
    }
}
