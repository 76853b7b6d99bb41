/*
 * Writes a query to a serial link and gathers a run of replies until a datalog start/end reply
 * carries a status other than InProgress, rewriting the query up to three times. Bytes flow from
 * OnSerialDataReceived into the parser, whose OnMessage event wraps each message as a Response,
 * queues it and signals resetEvent. Query waits on that event and finally drains the queue into a
 * Block. doneNormal and queryMessage are shared between the calling thread and the event handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Threading;
using Elronex.IrDA;
using Elronex.Trace;

namespace MELVATIA.StellarSeries.StellarInteraction
{
    public class StellarMultiQuery : IDisposable  
    {
        private readonly IParser parser;
        private readonly ISerialCommunicator communicator;
        /// <summary>
        /// Lets only one DataReceived handler at a time feed bytes to the parser.
        /// </summary>
        private readonly Object syncLock = new Object();
        private readonly ManualResetEvent resetEvent = new ManualResetEvent(false);
        private readonly Queue<Response> resultSet = new Queue<Response>();
        /// <summary>
        /// Set by OnMessage once a final status arrives; Query clears it at the start of each call
        /// and checks it after every wake-up.
        /// </summary>
        private Boolean doneNormal = false;
        private Byte[] queryMessage;
        private Boolean disposed;

        private readonly object queryLock = new object();

        public StellarMultiQuery(IParser parser, ISerialCommunicator communicator)
        {
            this.parser = parser;
            this.communicator = communicator;

            this.parser.OnMessage += this.OnMessage;
            this.communicator.OnSerialDataReceived += this.OnSerialDataReceived;
        }

        private void OnSerialDataReceived(Object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                lock (syncLock)
                {
                    Int32 len;
                    do
                    {
                        // Reads whatever is buffered, then repeats while more bytes arrived
                        // meanwhile, so one event can drain several bursts.
                        len = this.communicator.BytesToRead;
                        var buf = new Byte[len];
                        communicator.Read(buf, 0, len);

                        foreach (var b in buf)
                        {
                            parser.EatByte(b);
                        }
                    } while (communicator.BytesToRead > 0);
                }
            }
            catch (IOException exception)
            {
                // Read failures are logged and not passed on to whatever raised the event.
                Logger.WriteLine(exception.Message);
            }
            catch (InvalidOperationException exception)
            {
                Logger.WriteLine(exception.Message);
            }
        }

        private void OnMessage(Object sender, MessageReceivedEventArgs e)
        {
            var response = new Response(e.Message, queryMessage);
            // Commands 17 and 18 are re-read as DatalogStartEndResponse; a status other than
            // InProgress marks the exchange finished, and the richer object is what gets queued.
            if (response.Header.Command == 17 || 
                response.Header.Command == 18 )
            {
                var datalogStartEndResponse = new DatalogStartEndResponse(e.Message);
                DownloadProgress progress = (DownloadProgress)datalogStartEndResponse.StartEndResponse.ProgressStatus;

                if (progress != DownloadProgress.InProgress)
                {
                    doneNormal = true;
                }
                response = datalogStartEndResponse;
            }
            lock (this.resultSet)
            {
                this.resultSet.Enqueue(response);
            }
            this.resetEvent.Set();
        }
        
        /// <summary>
        /// Writes the query up to three times and waits at most timeout for each expected reply. It
        /// then returns everything queued, including replies from earlier tries. When no try ends
        /// with a final status, it throws TimeoutException.
        /// </summary>
        public Block Query(Byte[] query, int expectedResponses, TimeSpan timeout)
        {
            lock (this.queryLock)
            {
                this.doneNormal = false;
                this.queryMessage = query;
                var block = new Block();
                // Clears a signal left from before this call; replies still queued from earlier
                // calls are not discarded and end up in this Block.
                this.resetEvent.Reset();
                for (int tries = 0; tries < 3; tries++)
                {
                    this.communicator.Write(query, 0, query.Length);

                    for (int i = 0; i < expectedResponses; i++)
                    {
                        // A missed wait ends this try. After each wake-up the event is reset so
                        // the next wait needs a new message, and messages arriving before that
                        // Reset count as a single wake-up.
                        if (!this.resetEvent.WaitOne(timeout, false))
                        {
                            break;
                        }
                        this.resetEvent.Reset();
                        if (this.doneNormal)
                        {
                            break;
                        }
                    }

                    if (this.doneNormal)
                    {
                        break;
                    }
                    // Trace: tries 0 and 1 log "RETRY: 0 for LOG" and "RETRY: 1 for LOG" and write
                    // the query again. The third unfinished try throws, leaving its replies queued
                    // for the next call.
                    if (tries >= 2)
                    {
                        throw new TimeoutException("Could not download session log");
                    }
                    else
                    {
                        Logger.WriteLine(String.Format("RETRY: {0} for {1}", tries, "LOG"));
                    }
                }
                lock (this.resultSet)
                {
                    var responseCount = this.resultSet.Count;
                    for (int i = 0; i < responseCount; i++)
                    {
                        var response = this.resultSet.Dequeue();
                        block.Add(response);
                    }
                }
                return block;
            }
        }
        
        /// <summary>
        /// Only the first call releases anything; an instance that is never disposed stays
        /// subscribed to the parser and communicator events.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    this.resetEvent.Close();
                    this.parser.OnMessage -= this.OnMessage;
                    this.communicator.OnSerialDataReceived -= this.OnSerialDataReceived;                    
                }                
            }
            this.disposed=true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
