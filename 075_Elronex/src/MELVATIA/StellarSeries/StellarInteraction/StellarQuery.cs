/*
 * Sends one query over a serial link and waits for a single reply, pairing the parsed message with
 * the query that prompted it. Serial data is drained into the parser by OnSerialDataReceived. The
 * parser's OnMessage stores the latest Response and signals resetEvent, which Query waits on.
 * queryLock keeps callers to one query at a time, and Dispose detaches both handlers.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Threading;
using Elronex.IrDA;
using Elronex.Trace;

namespace MELVATIA.StellarSeries.StellarInteraction
{
    public class StellarQuery : IDisposable  
    {
        readonly IParser parser;        
        readonly ISerialCommunicator communicator;
        readonly Object syncLock = new Object();
        readonly ManualResetEvent resetEvent = new ManualResetEvent(false);
        Response responseToQuery;
        Boolean disposed;
        Byte[] queryMessage;
        private readonly object queryLock = new object();

        public StellarQuery(IParser parser, ISerialCommunicator communicator)
        {
            this.parser = parser;
            this.communicator = communicator;

            this.parser.OnMessage += this.OnMessage;
            this.communicator.OnSerialDataReceived += this.OnSerialDataReceived;
        }

        /// <summary>
        /// Drains every buffered byte into the parser under syncLock; read errors are logged, not
        /// rethrown.
        /// </summary>
        private void OnSerialDataReceived(Object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                lock (syncLock)
                {
                    Int32 len;
                    do
                    {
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
                Logger.WriteLine(exception.Message);
            }
            catch (InvalidOperationException exception)
            {
                Logger.WriteLine(exception.Message);
            }
        }

        private void OnMessage(Object sender, MessageReceivedEventArgs e)
        {
            // Overwrites any earlier reply, so if two messages arrive before Query reads the
            // field, the later one is returned. The query bytes it stores are whichever query is
            // current at that moment.
            responseToQuery = new Response(e.Message, queryMessage);
            this.resetEvent.Set();
        }

        public Response Query(Byte[] query, TimeSpan timeout)
        {
            lock (queryLock)
            {
                queryMessage = query;

                // Reset happens before writing, so a signal left by an earlier late reply cannot
                // satisfy this wait.
                this.resetEvent.Reset();
                this.communicator.Write(query, 0, query.Length);
                if (!this.resetEvent.WaitOne(timeout, false))
                {
                    // On timeout the caller gets Response.None rather than an exception.
                    return Response.None;
                }
                return this.responseToQuery;
            }
        }
        
        void Dispose(Boolean disposing)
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
            this.Dispose(true);
        }
    }
}
