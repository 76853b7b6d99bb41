/*
 * Finds one framed message in a receive buffer. Doubled DLE bytes are masked in a copy so they are
 * not read as frame markers. The first trailer is located, and the nearest leader before it starts
 * the frame. The frame is copied with each doubled DLE collapsed to one byte. The buffer may be
 * replaced by a new stream holding only the bytes after the frame.
 */
using System.IO;
using System.Linq;
using Elronex.Library.Extensions;
using NLog;
using Elronex.Device.TagWriter.Messages;

namespace Elronex.Device.TagWriter
{
  public static class TagWriterMessageRecognizer
  {
    private static readonly Logger Logger = Elronex.Library.NLogManager.GetLogger(typeof (TagWriterMessageRecognizer));

    /// <summary>
    /// Basic problem: Raw data has to be converted into a MemoryStream and into a byte array (all 3 object must contain the same amount of data)
    /// After message has been recognized, the returned MemoryStream must reference the same amount of data (adjusted by the size of bytes removed)
    /// </summary>
    public static byte[] ExtractNextMessage(ref MemoryStream buffer, bool removeBytesRead)
    {
      if (buffer.Length < MessageHelper.LeadingBytes.Length + MessageHelper.TrailingBytes.Length)
      {
        return null;
      }

      var rawData = buffer.ToArray();
      var dataWithoutDoubleDle = buffer.ToArray();
      // Pairs are scanned left to right, so in a run of three DLEs the first two are zeroed and
      // the third stays.
      for (var i = 0; i < dataWithoutDoubleDle.Length - 1; i++)
      {
        if (dataWithoutDoubleDle[i] == MessageHelper.DLE && dataWithoutDoubleDle[i + 1] == MessageHelper.DLE)
        {
          dataWithoutDoubleDle[i] = 0;
          dataWithoutDoubleDle[i + 1] = 0;
        }
      }

      int endIndex = IndexOf(dataWithoutDoubleDle, MessageHelper.TrailingBytes);
      if (endIndex == -1)
      {
        return null;
      }

      // endIndex now points at the trailer's last byte. For example, a two-byte trailer found at 5
      // gives 6.
      endIndex += MessageHelper.TrailingBytes.Length - 1;

      int startIndex = IndexOfMatchingLeadingBytes(dataWithoutDoubleDle, endIndex);
      if (startIndex == -1)
      {
        // Junk is dropped even when removeBytesRead is false. The new buffer starts at endIndex,
        // so it keeps the trailer's final byte.
        if (endIndex > 0 )
        {
          if (Logger.IsWarnEnabled) Logger.Warn("Dropping junk bytes: {0}", rawData.Take(endIndex).ToArray().ToHex());
          buffer.Dispose();
          buffer = new MemoryStream();
          buffer.Write(rawData, endIndex, rawData.Length - endIndex);
        }
        return null;
      }

      using (var retValue = new MemoryStream())
      {
        var dleFound = false;
        // Only the first DLE of each pair is written. For example, four DLEs in a row yield two.
        for (var i = startIndex; i <= endIndex; i++)
        {
          if (rawData[i] == MessageHelper.DLE)
          {
            if (dleFound)
            {
              dleFound = false;
            }
            else
            {
              retValue.WriteByte(rawData[i]);
              dleFound = true;
            }
            continue;
          }

          retValue.WriteByte(rawData[i]);
          dleFound = false;
        }
        if (removeBytesRead)
        {
          if (startIndex > 0 && Logger.IsWarnEnabled) Logger.Warn("Dropping junk bytes: {0}", rawData.Take(startIndex).ToArray().ToHex());
          buffer.Dispose();
          buffer = new MemoryStream();
          // The new stream holds only the bytes after the frame, so junk before startIndex is
          // discarded too.
          buffer.Write(rawData, endIndex + 1, rawData.Length - endIndex - 1);
        }

        return retValue.ToArray();
      }
    }

    public static int IndexOf(byte[] sourceBytes, byte[] bytesToFind)
    {
      for (int i = 0; i <= sourceBytes.Length - bytesToFind.Length; i++)
      {
        if (IsAtPos(sourceBytes, bytesToFind, i))
        {
          return i;
        }
      }

      return -1;
    }

    /// <summary>
    /// Searching backwards picks the leader closest to the trailer, so an earlier leader without
    /// its own trailer becomes junk.
    /// </summary>
    public static int IndexOfMatchingLeadingBytes(byte[] sourceBytes, int endPos)
    {
      for (int i = endPos - 1; i >= 0; i--)
      {
        if (IsAtPos(sourceBytes, MessageHelper.LeadingBytes, i))
        {
          return i;
        }
      }

      return -1;
    }

    public static bool IsAtPos(byte[] sourceBytes, byte[] bytesToFind, int position)
    {
      if ((position + bytesToFind.Length) > sourceBytes.Length)
      {
        return false;
      }

      for (int i = 0; i < bytesToFind.Length; i++)
      {
        if (sourceBytes[position + i] != bytesToFind[i])
        {
          return false;
        }
      }

      return true;
    }

    /// <summary>
    /// Counts the run of DLEs ending at index. The byte counts as content if it is not a DLE or the
    /// run length is odd: one DLE gives true, two give false. Index 0 itself is never counted.
    /// </summary>
    public static bool CanIncludeByteInMessageContent(int index, byte[] buffer)
    {
      if (index == 0)
      {
        return true;
      }

      var counter = 0;
      while (buffer[index] == MessageHelper.DLE && index > 0)
      {
        counter++;
        index--;
      }

      return counter == 0 || counter % 2 != 0;
    }

    public static int GetMessageLength(int messageStartIndex, byte[] buffer)
    {
      return 0;
    }
  }
}
