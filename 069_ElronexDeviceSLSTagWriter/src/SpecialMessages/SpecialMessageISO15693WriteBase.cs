using System.Collections.Generic;
using System.Linq;
using Elronex.Device.SLS.TagWriter.Messages;

namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    /// <summary>
    /// Writes the blocks a subclass supplies, one ISO15693 write single block command per block
    /// starting at block 0; the counterpart of SpecialMessageISO15693ReadBase.
    /// </summary>
    abstract class SpecialMessageISO15693WriteBase : SpecialMessageSLSBase
    {
        protected abstract IEnumerable<byte[]> GetRawDataBlocks();
        protected abstract object GetSpecificResponse();

        public SpecialMessageISO15693WriteBase(ITWN4Message message) : base(message)
        {
        }

        /// <summary>
        /// Block size of the tag on the reader; null when it is not known (4 bytes is used then).
        /// </summary>
        protected ITransponderInfo TransponderInfo { get; set; }

        protected override void InitializeMessageItems()
        {
            SpecialMessages.Clear();

            var blocks = GetRawDataBlocks();
            if (blocks == null)
            {
                return;
            }

            int blockNumber = 0;
            foreach (var block in blocks)
            {
                var req = new ISO15693GenericCommandRequest
                {
                    command = ISO15693GenericCommandRequest.Command.WRITE_SINGLE_BLOCK,
                    flags = 0x42,
                    data = new[] { (byte)blockNumber++ }.Concat(block).ToArray()
                };
                SpecialMessages.Add(new SpecialMessageItem()
                {
                    Request = typeof(ISO15693GenericCommandRequest),
                    Response = typeof(ISO15693GenericCommandResponse),
                    RequestMessage = () => req
                });
            }
        }

        public override void SetResponse(object message)
        {
            var specialMessage = SpecialMessages.FirstOrDefault(item => item.State == SpecialMessageItemState.Requested &&
                                                                        item.Response == message.GetType());
            if (specialMessage == null)
            {
                return;
            }

            if (!(message as ISO15693GenericCommandResponse).result)
            {
                ErrorOccurred = true;
                return;
            }

            base.SetResponse(message);
        }

        public override object GetResponse()
        {
            return IsCompleted() ? GetSpecificResponse() : null;
        }

        /// <summary>
        /// Cuts the payload into blocks of blockSize bytes; the last block is padded with zeros.
        /// </summary>
        protected IEnumerable<byte[]> GetBlocks(List<byte> payload, int blockSize)
        {
            for (int i = 0; i < payload.Count; i += blockSize)
            {
                var block = payload.Skip(i).Take(blockSize).ToList();
                while (block.Count < blockSize)
                {
                    block.Add(0);
                }
                yield return block.ToArray();
            }
        }
    }

    /// <summary>
    /// What a write needs to know about the tag on the reader.
    /// </summary>
    interface ITransponderInfo
    {
        int BlockSize { get; }
    }
}
