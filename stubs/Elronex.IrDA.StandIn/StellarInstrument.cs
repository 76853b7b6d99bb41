// Stand-in for a Stellar-series gas detector behind an infrared adapter (the instrument is a
// device and is not rebuilt). It answers the frames Link writes from the values of a text file
// named by the setting ELRONEX_INSTRUMENT:
//   header = 47                     first byte of every reply frame
//   reply 0103 = 41 4C 54 ...       payload of the reply to command 0x0103 (any parameters)
//   reply 0304 01 = ...             the same, only for requests whose parameters start with 01
//   store 0127 0122                 a Set 0x0127 echoes its parameters and becomes the reply to
//                                   Get 0x0122
//   store 0121 0120 site            the same, for the Get whose first parameter (the sensor site)
//                                   equals the Set's first parameter byte
//   periodic = 01 ...               one periodic log record (frame bytes 5.., i.e. record type on)
//   session = 01 ...                one session log record
// Unknown commands get a negative acknowledgement (status 0x15) without data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;

namespace Elronex.IrDA.StandIn
{
    public sealed class StellarInstrument : IrAdapter
    {
        private const byte Ack = 0x06;
        private const byte Nak = 0x15;
        private const byte LogCommandType = 0x40;
        private const byte PeriodicLog = 0x11;
        private const byte SessionLog = 0x12;
        private const byte PeriodicRecord = 0x15;
        private const byte SessionRecord = 0x16;

        private readonly object sync = new object();
        private readonly Queue<byte> input = new Queue<byte>();
        private readonly List<byte> request = new List<byte>();
        private readonly List<KeyValuePair<string, byte[]>> replies = new List<KeyValuePair<string, byte[]>>();
        private readonly Dictionary<ushort, KeyValuePair<ushort, bool>> stores = new Dictionary<ushort, KeyValuePair<ushort, bool>>();
        private readonly Dictionary<byte, List<byte[]>> logs = new Dictionary<byte, List<byte[]>>();
        private readonly Dictionary<byte, int> logPositions = new Dictionary<byte, int>();
        private byte header = 0x47;
        private bool open;

        public StellarInstrument() : this(Environment.GetEnvironmentVariable("ELRONEX_INSTRUMENT"))
        {
        }

        public StellarInstrument(string valuesFile) : base(new SerialPort())
        {
            if (string.IsNullOrEmpty(valuesFile) || !File.Exists(valuesFile))
                throw new MissingIrAdapterException("Instrument values file not found: " + valuesFile);
            lock (Instruments)
            {
                // One instrument per values file for the life of the process, so what a connection
                // writes is there for the next connection, as in a real instrument.
                StellarInstrument known;
                if (Instruments.TryGetValue(valuesFile, out known))
                {
                    sync = known.sync;
                    replies = known.replies;
                    stores = known.stores;
                    logs = known.logs;
                    header = known.header;
                    return;
                }
                logs[PeriodicLog] = new List<byte[]>();
                logs[SessionLog] = new List<byte[]>();
                Load(File.ReadAllLines(valuesFile));
                Instruments[valuesFile] = this;
            }
        }

        private static readonly Dictionary<string, StellarInstrument> Instruments = new Dictionary<string, StellarInstrument>();

        /// <summary>
        /// Writes made to the instrument, one parameter list per Set command (for tests and runs).
        /// </summary>
        public static readonly List<string> Written = new List<string>();

        private void Load(IEnumerable<string> lines)
        {
            foreach (var raw in lines)
            {
                var line = raw.Split('#')[0].Trim();
                if (line.Length == 0) continue;
                var parts = line.Split(new[] { '=' }, 2);
                var key = parts[0].Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                var value = parts.Length > 1 ? Hex(parts[1]) : new byte[0];
                switch (key[0])
                {
                    case "header":
                        header = value[0];
                        break;
                    case "reply":
                        replies.Add(new KeyValuePair<string, byte[]>(string.Join(" ", key.Skip(1)).ToUpperInvariant(), value));
                        break;
                    case "store":
                        stores[ushort.Parse(key[1], NumberStyles.HexNumber)] = new KeyValuePair<ushort, bool>(
                            ushort.Parse(key[2], NumberStyles.HexNumber), key.Length > 3 && key[3] == "site");
                        break;
                    case "periodic":
                        logs[PeriodicLog].Add(value);
                        break;
                    case "session":
                        logs[SessionLog].Add(value);
                        break;
                }
            }
        }

        private static byte[] Hex(string text)
        {
            return text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(b => byte.Parse(b, NumberStyles.HexNumber)).ToArray();
        }

        public override void ChangeBaud(int baud)
        {
        }

        public override bool IsLegalBaud(int baud)
        {
            return baud == 9600 || baud == 19200 || baud == 57600 || baud == 115200;
        }

        public override bool IsOpen
        {
            get { return open; }
        }

        public override int BytesToRead
        {
            get { lock (sync) return input.Count; }
        }

        public override void Open()
        {
            open = true;
        }

        public override void Close()
        {
            open = false;
        }

        public override void FlushInputBuffer()
        {
            lock (sync) input.Clear();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (sync)
            {
                var n = Math.Min(count, input.Count);
                for (var i = 0; i < n; i++) buffer[offset + i] = input.Dequeue();
                return n;
            }
        }

        public override void Write(byte[] data, int offset, int count)
        {
            if (!open) throw new InvalidOperationException("The port is closed.");
            for (var i = 0; i < count; i++)
            {
                request.Add(data[offset + i]);
                // A request frame is complete when its length byte (index 1) is reached.
                if (request.Count >= 2 && request.Count == request[1])
                {
                    var frame = request.ToArray();
                    request.Clear();
                    Answer(frame);
                }
            }
            if (BytesToRead > 0) Fire(this, null);
        }

        private void Answer(byte[] frame)
        {
            lock (replies) AnswerLocked(frame);
        }

        private void AnswerLocked(byte[] frame)
        {
            var commandType = frame[3];
            var command = frame[4];
            var parameters = frame.Skip(5).Take(frame.Length - 6).ToArray();
            if (commandType == LogCommandType && (command == PeriodicLog || command == SessionLog))
            {
                AnswerLog(command, parameters);
                return;
            }
            var code = (ushort)((commandType << 8) | command);
            KeyValuePair<ushort, bool> store;
            if (stores.TryGetValue(code, out store))
            {
                lock (Written) Written.Add(string.Format("{0:X4} {1}", code, BitConverter.ToString(parameters).Replace("-", " ")));
                var key = store.Value && parameters.Length > 0
                    ? string.Format("{0:X4} {1:X2}", store.Key, parameters[0])
                    : store.Key.ToString("X4");
                replies.RemoveAll(r => r.Key == key);
                replies.Insert(0, new KeyValuePair<string, byte[]>(key, parameters));
                Send(commandType, command, parameters, Ack);
                return;
            }
            var requestKey = (code.ToString("X4") + " " + BitConverter.ToString(parameters).Replace("-", " ")).Trim();
            var reply = replies.Where(r => requestKey.StartsWith(r.Key, StringComparison.Ordinal))
                .OrderByDescending(r => r.Key.Length).Select(r => r.Value).FirstOrDefault();
            if (reply == null) Send(commandType, command, new byte[0], Nak);
            else Send(commandType, command, reply, Ack);
        }

        /// <summary>
        /// One block per request: a start frame, up to maxRecords record frames and an end frame
        /// whose progress byte says whether records remain (step 2 starts over, 0 continues).
        /// </summary>
        private void AnswerLog(byte logType, byte[] parameters)
        {
            var step = parameters.Length > 0 ? parameters[0] : (byte)0;
            var maxRecords = parameters.Length > 1 ? parameters[1] : (byte)25;
            var records = logs[logType];
            if (step == 2 || !logPositions.ContainsKey(logType)) logPositions[logType] = 0;
            var position = logPositions[logType];
            var count = Math.Min(maxRecords, records.Count - position);
            Send(LogCommandType, logType, DownloadHeader(0x00, maxRecords, records.Count), Ack);
            var recordCommand = logType == PeriodicLog ? PeriodicRecord : SessionRecord;
            for (var i = 0; i < count; i++) Send(LogCommandType, recordCommand, records[position + i], Ack);
            position += count;
            logPositions[logType] = position;
            var progress = position >= records.Count ? (byte)0x02 : (byte)0x01;
            Send(LogCommandType, logType, DownloadHeader(progress, maxRecords, records.Count), Ack);
        }

        /// <summary>
        /// Frame bytes 5..13 of a download header: tag, records requested, progress, total record
        /// count (16-bit big-endian, 32-bit for the headers 0x46-0x48), site use, options, interval.
        /// </summary>
        private byte[] DownloadHeader(byte progress, byte requested, int total)
        {
            var wide = header >= 0x46 && header <= 0x48;
            var data = new List<byte> { 0x00, requested, progress };
            if (wide) data.AddRange(new[] { (byte)(total >> 24), (byte)(total >> 16) });
            data.AddRange(new[] { (byte)(total >> 8), (byte)total, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00 });
            return data.ToArray();
        }

        private void Send(byte commandType, byte command, byte[] payload, byte status)
        {
            var frame = new List<byte> { header, (byte)(payload.Length + 7), 0x00, commandType, command };
            frame.AddRange(payload);
            frame.Add(status);
            byte checksum = 0;
            foreach (var b in frame) checksum ^= b;
            frame.Add(checksum);
            lock (sync)
            {
                foreach (var b in frame) input.Enqueue(b);
            }
        }
    }
}
