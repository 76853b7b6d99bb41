/*
 * Collects a raw event log from an NTAG. A header is decoded from a fast-read item added by the
 * base class, and its length says how many bytes to gather. A cycle of four items follows: select
 * sector 3, read page 248, select sector 0, then fast-read 16 pages from page 240. Each fast read
 * appends its data to a stream. While the stream is shorter than the header length, the four items
 * are reset and run again. Progress snapshots are shared under a lock, and GetResponse trims the
 * data to the announced length and adds a CRC.
 */
using System;
using System.Linq;
using System.IO;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Library.Extensions;

namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    [SpecialMessage(Request = typeof(SLSEventLogRawRequest), Response = typeof(SLSEventLogRawResponse))]
    class SpecialMessageSLSEventLogRaw : SpecialMessageSLSBase
    {
        /// <summary>
        /// Marks the items of the read cycle, so they can be reset together and kept apart from the
        /// items the base class adds.
        /// </summary>
        protected class SpecialMessageItemBlock : SpecialMessageItem
        {
            public SpecialMessageItemBlock() { }
        }

        protected class SpecialMessageItemBlockSectorSwitch : SpecialMessageItemBlock
        {
            public SpecialMessageItemBlockSectorSwitch(byte sectorNumber)
            {
                Request = typeof(NTAGSectorSelect);
                Response = typeof(TWN4RawData);
                // Each instance captures its own sector number.
                RequestMessage = () => { return new NTAGSectorSelect { sector = sectorNumber }; };
            }
        }

        protected class SpecialMessageItemBlockRequest : SpecialMessageItemBlock
        {
            public SpecialMessageItemBlockRequest()
            {
                Request = typeof(NTAGReadRequest);
                Response = typeof(NTAGReadResponse);
                RequestMessage = () => { return new NTAGReadRequest { page = 248 }; };
            }
        }

        protected class SpecialMessageItemBlockContent : SpecialMessageItemBlock
        {
            public SpecialMessageItemBlockContent()
            {
                Request = typeof(NTAGFastReadRequest);
                Response = typeof(NTAGFastReadResponse);
                RequestMessage = () => { return new NTAGFastReadRequest{start_page = 240, number_of_pages = 16}; };
            }
        }

        /// <summary>
        /// Caches the decoded header. Once it is set, it is never decoded again.
        /// </summary>
        private SLSEventLogRawResponse _eventLogRawResponse;
        /// <summary>
        /// Collects the data of every content read across all cycles, and may hold more than the
        /// announced length.
        /// </summary>
        private Stream _contentStream = new MemoryStream();

        /// <summary>
        /// Guards _progressState, which SetResponse writes and GetProgressState takes.
        /// </summary>
        private object _syncObj;
        private SLSEventLogRawProgress _progressState;

        public SpecialMessageSLSEventLogRaw(ITWN4Message message) : base(message)
        {
            _syncObj = new object();
        }

        protected override void InitializeMessageItems(ITWN4Message message)
        {
            base.InitializeMessageItems(message);

            // The order of the four steps matters: sector 3 is selected before page 248 is read,
            // and sector 0 is selected again before pages 240 to 255 are fast-read.
            SpecialMessages.Add(new SpecialMessageItemBlockSectorSwitch(3));
            SpecialMessages.Add(new SpecialMessageItemBlockRequest());
            SpecialMessages.Add(new SpecialMessageItemBlockSectorSwitch(0));
            SpecialMessages.Add(new SpecialMessageItemBlockContent());
        }

        public override void SetResponse(object message)
        {
            // A reply goes to the first requested item that expects its type. A reply with no such
            // item is dropped.
            var specialMessage = SpecialMessages.FirstOrDefault(item => item.State == SpecialMessageItemState.Requested &&
                                                                        item.Response == message.GetType());
            if (specialMessage == null)
            {
                return;
            }

            // The base class records the reply first. Only a successful content read goes on to
            // add data.
            base.SetResponse(message);

            // Die Nachricht mit den gesuchten Daten?
            if (ErrorOccurred || !(specialMessage is SpecialMessageItemBlockContent))
            {
                return;
            }

            // Alles wird jetzt gesammelt
            var eventLogRawResponse = GetEventLogRawResponse();
            // Without a decoded header the total length is unknown, so this read's data is not
            // stored.
            if (eventLogRawResponse == null)
            {
                return;
            }

            NTAGFastReadResponse response = specialMessage.ResponseMessage as NTAGFastReadResponse;
            // All returned bytes are appended. For example, with 64 bytes per read and a length of
            // 100, two cycles give 128 bytes, which GetResponse trims to 100.
            _contentStream.Write(response.data, 0, response.data.Length);

            lock (_syncObj)
            {
                // Replaces the previous snapshot rather than queueing it, so a poller sees only
                // the latest one.
                _progressState = new SLSEventLogRawProgress
                {
                    length_received = (int)_contentStream.Length,
                    length_total = eventLogRawResponse.length
                };
            }

            // The cycle items get back the Pending state and lose their replies, so the same four
            // requests are sent again. The items from the base class keep their state, so the
            // header is not read again.
            if (_contentStream.Length < eventLogRawResponse.length)
            {
                // Liste zurücksetzen
                // Anfang wiederholen
                SpecialMessages.OfType<SpecialMessageItemBlock>().ForEach(msg =>
                {
                    msg.ResponseMessage = null;
                    msg.State = SpecialMessageItemState.Pending;
                });
            }
        }

        public override object GetResponse()
        {
            // Returns null before completion. This path is outside the try block, so the stream is
            // not disposed here.
            if (!IsCompleted())
            {
                return null;
            }

            try
            {
                // On error, an empty response is returned instead of null.
                if (ErrorOccurred)
                {
                    return new SLSEventLogRawResponse();
                }

                var eventLogRawResponse = GetEventLogRawResponse();
                if (eventLogRawResponse == null)
                {
                    return new SLSEventLogRawResponse();
                }

                _contentStream.Flush();
                // The data length is the smaller of the bytes collected and the announced length,
                // which cuts off any overshoot from the last read.
                var data = new byte[Math.Min(_contentStream.Length, eventLogRawResponse.length)];
                _contentStream.Seek(0, SeekOrigin.Begin);
                _contentStream.Read(data, 0, data.Length);

                eventLogRawResponse.data = data;
                using (var stream = new MemoryStream(data))
                {
                    stream.Seek(0, SeekOrigin.Begin);
                    // The CRC covers only the trimmed data.
                    eventLogRawResponse.crc_calculated = (int)Crc.Calculate(stream);
                }

                return eventLogRawResponse;
            }
            finally
            {
                // The stream is disposed on every path that reached the try block, including the
                // error and missing-header paths.
                TypeExtensions.SafeDispose(ref _contentStream);
            }
        }

        public override object GetProgressState()
        {
            object progress;

            lock (_syncObj)
            {
                // Hands out the latest snapshot and clears it, so each snapshot is returned at
                // most once. The result is null when nothing new has arrived.
                progress = _progressState;
                _progressState = null;
            }

            return progress;
        }

        private SLSEventLogRawResponse GetEventLogRawResponse()
        {
            if (_eventLogRawResponse != null)
            {
                return _eventLogRawResponse;
            }

            // The header comes from the last item outside the read cycle whose reply is a
            // fast-read response. The cycle's own content reads are excluded.
            var eventData = SpecialMessages.Where(x => !(x is SpecialMessageItemBlock)).LastOrDefault(msg => msg.ResponseMessage is NTAGFastReadResponse);
            if (eventData == null)
            {
                return null;
            }

            var response = eventData.ResponseMessage as NTAGFastReadResponse;
            if (response == null)
            {
                return null;
            }

            object decodedObject = null;
            // A failed read or one with null data leaves decodedObject null. Then null is returned
            // and nothing is cached, so a later call tries again.
            if (response != null && response.result && response.data != null)
            {
                decodedObject = (_deserializer.FromArray(response.data) as TagWriterMessage).Object;
            }
            // The cast gives null when the decoded object is of another type. A null result counts
            // as not cached, because of the check above.
            return _eventLogRawResponse = decodedObject as SLSEventLogRawResponse;
        }
    }
}
