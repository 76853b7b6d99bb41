/*
 * Pairs a reply frame with the query that produced it. It decodes the fixed header and the
 * two-byte footer on first access and caches each in a nullable field. The common header and
 * footer are read little-endian. DatalogStartEndResponse adds a download-header view read
 * big-endian.
 */
using Elronex.ErrorDetection;
using Elronex.Serialization;
using MELVATIA.StellarSeries.Protocol;

namespace MELVATIA.StellarSeries.StellarInteraction
{
	public class Response
	{
		public const int DataStartIndex = 5;

		private static readonly PackedStructMarshaler<StellarHeader> headerMarshaler = new PackedStructMarshaler<StellarHeader>();

		private static readonly PackedStructMarshaler<StellarFooter> footerMarshaler = new PackedStructMarshaler<StellarFooter>();

		/// <summary>
		/// Shared instance whose reply and query are null, so Invalid is true for it.
		/// </summary>
		private static readonly Response none = new Response(null, null);

		StellarHeader? header;

		StellarFooter? footer;

		public byte[] ReplyMessage
		{
			get;
			set;
		}

		public byte[] QueryMessage
		{
			get ;
			set ;
		}

		public Response(byte[] response, byte[] queryMessage)
		{
			ReplyMessage = response;
			QueryMessage = queryMessage;
		}

		public bool Invalid
		{
			get
			{
				// Replies shorter than DataStartIndex bytes lack a full header, so Header should
				// only be read when this is false.
				return (ReplyMessage == null || ReplyMessage.Length < DataStartIndex);
			}
		}

		public static Response None
		{
			get
			{
				return none;
			}
		}

		public StellarHeader Header
		{
			get
			{
				if(header == null)
				{
					header = headerMarshaler.Deserialize(ReplyMessage, ByteOrder.LittleEndian);
				}
				return (StellarHeader)header;
			}
		}
		
		public StellarFooter Footer
		{
			get
			{
				if(footer == null)
				{
					// The footer starts two bytes before the end of the reply.
					footer = footerMarshaler.Deserialize(ReplyMessage, ReplyMessage.Length - 2, ByteOrder.LittleEndian);
				}
				return (StellarFooter)footer;
			}
		}
	}

	public class DatalogStartEndResponse : Response
	{
		private static readonly PackedStructMarshaler<DownloadHeader> downloadHeaderMarshaler = new PackedStructMarshaler<DownloadHeader>();

		DownloadHeader? dlHeader;

		public DatalogStartEndResponse(byte[] response)
															: base(response, null)
		{}

		public DownloadHeader StartEndResponse
		{
			get
			{
				if(dlHeader == null)
				{
					// Read big-endian from the start of the reply, unlike the base header.
					dlHeader = (DownloadHeader)downloadHeaderMarshaler.Deserialize(ReplyMessage, ByteOrder.BigEndian);
				}
				return (DownloadHeader)dlHeader;
			}
		}
	}
}
