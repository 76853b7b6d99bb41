/*
 * Carries an ITWN4Message to the tag through its memory. The constructor serializes the origin
 * message with a shared SLSSurrogateDictionary and writes it as sixteen 4-byte pages from page
 * 240. It then reads page 248 in sector 3 and fast-reads the same sixteen pages back. SetResponse
 * completes items as their replies arrive, and GetResponse deserializes the fast-read data once
 * all items are complete.
 */
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using NLog;
using System;
using System.Linq;

namespace Elronex.Device.SLS.TagWriter.SpecialMessages
{
    internal abstract class SpecialMessageSLSBase : SpecialMessage
    {
        /// <summary>
        /// Static, so every instance, along with its serializer and deserializer, uses this one
        /// dictionary.
        /// </summary>
        private static SLSSurrogateDictionary _surrogates = new SLSSurrogateDictionary();

        /// <summary>
        /// The number of consecutive not-ready replies to the page 248 read that are tolerated; the
        /// 301st sets ErrorOccurred.
        /// </summary>
        private const int MAX_RETRIES = 300;
        private const int MSG_LEN = 64;
        private const int BLOCK_LEN = 4;

        protected int _wait_for_ready_flag;

        protected Serializer _serializer;
        protected Deserializer _deserializer;
        protected SpecialMessageAttribute _attribute;
        protected Logger Logger;

        public SpecialMessageSLSBase(ITWN4Message message)
            : base(message)
        {
            Logger = NLogManager.GetLogger(GetType());
            _attribute = GetType().GetAttribute<SpecialMessageAttribute>();
            _serializer = new Serializer(_surrogates);
            _deserializer = new Deserializer(_surrogates);
            // This virtual call runs before any subclass constructor body, so an override still
            // sees subclass fields at their defaults.
            InitializeMessageItems();
        }

        /// <summary>
        /// The exact type must match the attribute's Request or Response, so subtypes are refused.
        /// </summary>
        public override bool CanProcess(ITWN4Message msg)
        {
            return msg != null && 
                   _surrogates.FindSurrogate(msg) != null && 
                   (msg.GetType() == _attribute.Request || msg.GetType() == _attribute.Response);
        }

        /// <summary>
        /// A reply goes to the first Requested item whose Response type equals the reply's exact
        /// type; if no such item exists, the reply is dropped.
        /// </summary>
        public override void SetResponse(object message)
        {
            var item =
                SpecialMessages.FirstOrDefault(
                    item1 => (item1.State == SpecialMessageItemState.Requested && item1.Response == message.GetType()));
            if (item == null)
            {
                return;
            }

            if (HasErrorOccurred(item, message))
            {
                return;
            }

            // A not-ready reply to the page 248 read puts the item back to Pending instead of
            // completing it. A ready reply resets the counter and proceeds.
            if (item.Request == typeof(NTAGReadRequest))
            {
                if (((NTAGReadResponse)message).IsSRAM_RF_READY() == false)
                {
                    item.State = SpecialMessageItemState.Pending;
                    _wait_for_ready_flag++;
                    if (_wait_for_ready_flag > MAX_RETRIES)
                    {
                        ErrorOccurred = true;
                    }
                    return;
                }

                _wait_for_ready_flag = 0;
            }

            base.SetResponse(message);
        }

        /// <summary>
        /// The last item is the fast read of pages 240 to 255; its data is deserialized into a
        /// TagWriterMessage, whose Object is returned.
        /// </summary>
        public override object GetResponse()
        {
            if (IsCompleted() == false)
            {
                return null;
            }

            var responseItem = SpecialMessages.Last();
            var response = responseItem.ResponseMessage as NTAGFastReadResponse;

            return (_deserializer.FromArray(response.data) as TagWriterMessage).Object;
        }

        /// <summary>
        /// Only TWN4RawData is checked: a null array, fewer than 2 bytes, or a second byte other
        /// than 1 sets the flag. The flag accumulates, so after one error every later reply is
        /// dropped.
        /// </summary>
        protected virtual bool HasErrorOccurred(SpecialMessageItem specialMessage, object message)
        {
            var rawData = message as TWN4RawData;
            if (rawData != null)
            {
                if (rawData.bytes == null || rawData.bytes.Length < 2 || rawData.bytes[1] != 1)
                {
                    ErrorOccurred = true;
                }
            }
            return ErrorOccurred;
        }
        
        protected virtual void InitializeMessageItems()
        {
            SpecialMessages.Clear();
            _wait_for_ready_flag = 0;
            InitializeMessageItems(OriginMessage);
        }

        protected virtual void InitializeMessageItems(ITWN4Message message)
        {            
            var bytes = _serializer.ToArray(new TagWriterMessage() { Object = message });
            
            // A shorter serialization leaves zero padding; one over 64 bytes throws
            // IndexOutOfRangeException in the copy loop.
            var msgBytes = new byte[MSG_LEN];

            for (int i = 0; i < bytes.Length; i++)
            {
                msgBytes[i] = bytes[i];                
            }
            // At i = 0, bytes 0 to 3 go to page 240; at i = 60, bytes 60 to 63 go to page 255.
            for (int i = 0; i < msgBytes.Length; i += BLOCK_LEN)
            {
                var pageIndex = 240 + i / 4;
                // Copied on each iteration because the for variable is shared by all iterations;
                // capturing i directly would give every factory 64.
                var offset = i;
                SpecialMessages.Add(new SpecialMessageItem()
                {
                    Request = typeof(NTAGWrite),
                    Response = typeof(TWN4RawData),
                    RequestMessage = () => new NTAGWrite() { page = pageIndex, data = msgBytes.Skip(offset).Take(BLOCK_LEN).ToArray()}
                });
            }

            // Sector 3 is selected for the page 248 read, and sector 0 is selected again before
            // the fast read.
            SpecialMessages.Add(new SpecialMessageItem()
            {
                Request = typeof(NTAGSectorSelect),
                Response = typeof(TWN4RawData),
                RequestMessage = () => new NTAGSectorSelect() { sector = 3 }
            });

            SpecialMessages.Add(new SpecialMessageItem()
            {
                Request = typeof(NTAGReadRequest),
                Response = typeof(NTAGReadResponse),
                RequestMessage = () => new NTAGReadRequest() { page = 248 } //Page 248 in secteur 3 is the SramDirectCfg
            });

            SpecialMessages.Add(new SpecialMessageItem()
            {
                Request = typeof(NTAGSectorSelect),
                Response = typeof(TWN4RawData),
                RequestMessage = () => new NTAGSectorSelect() { sector = 0 }
            });

            SpecialMessages.Add(new SpecialMessageItem()
            {
                Request = typeof(NTAGFastReadRequest),
                Response = typeof(NTAGFastReadResponse),
                RequestMessage = () => new NTAGFastReadRequest() { start_page = 240, number_of_pages = 16}
            });
        }
    }

    internal class SLSSurrogateDictionary : SurrogateDictionary
    {
        protected override void BuildDictionary()
        {

            var interfaceType = typeof(IMessageSurrogate<>);
            // The interface is matched by Name alone, so any generic interface with the same name
            // as IMessageSurrogate<> counts.
            foreach (var type in GetType().Assembly.GetTypes().Where(type =>
                type.IsInterface == false &&
                type
                    .GetInterfaces()
                    .Any(item => item.UnderlyingSystemType.Name == interfaceType.UnderlyingSystemType.Name) &&
                type.HasAttribute(typeof(SLSMessageAttribute))))
            {
                AddSurrogateToDictionary(type);
            }
        }
    }
}
