/*
 * Decodes and encodes the ICM status message. Fixed header fields come first: message id, minutes
 * after logon, 16-bit pressure, remaining minutes, temperature, battery and a 16-bit alarm status.
 * Then comes a 9-byte content block whose first byte holds a 7-bit content type plus a toggle bit.
 * Reading picks the nested IcmStatus content type whose IcmStatusPayloadContentAttribute matches,
 * falling back to PayloadContentUnknown. It fills that instance through a type-specific
 * Deserialize overload found by reflection and stores it in the IcmStatus property of that type.
 * Writing finds the first non-null content property and dispatches to the matching Serialize
 * overload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Elronex.Device.AlphaBase.Messages.Icm;
using Elronex.Library.Extensions;

namespace Elronex.Device.AlphaBase.Messages.Icm
{
    [IcmMessageFromIcm(IcmMessageCommand.IcmStatus)]
    internal class SurrogateIcmStatus : IcmMessageSurrogate<IcmStatus>
    {
        /// <summary>
        /// Six sensors at two alarm bits each fill bits 0 to 11 of the 16-bit alarm word, leaving
        /// the upper bits for device alarms.
        /// </summary>
        const int MaxAltairSensorCount = 6;
        /// <summary>
        /// Size of the content block after the alarm status: one type/toggle byte plus eight data
        /// bytes.
        /// </summary>
        const int DataLength = 9;

        /// <summary>
        /// Reflection caches, filled lazily by the properties near the end of the class and reused
        /// for every message this instance handles.
        /// </summary>
        private IEnumerable<Type> _nestedContentTypes;
        private IEnumerable<PropertyInfo> _propertyInfos;
        private IEnumerable<MethodInfo> _methodInfos;

        public SurrogateIcmStatus(IChecksum checksum) : base(checksum)
        {
        }

        #region Altair

        #region specific deserialize/serialize

        /// <summary>
        /// Content layout: byte 0 is type and toggle, bytes 1 and 2 are the alarm word, and bytes 3
        /// to 8 hold one value per sensor.
        /// </summary>
        private void Deserialize(IcmStatus.PayloadContentAltairSensorConfiguration message, IEnumerable<Byte> content)
        {
            // ack_content keeps the first three bytes, which are the type byte plus the alarm
            // word, or fewer if content is shorter.
            message.ack_content = content.Take(Math.Min(content.Count(), 3)).ToArray();

            // Offset 1 skips the type byte; device alarms and sensor alarms are both decoded from
            // the same two bytes.
            var offset = 1;

            message.AlarmStatus = ParseAltairDeviceAlarm(content, offset);
            message.sensor_alarms.AddRange(GetSensorAlarms(content, offset));
            offset += 2;
            
            // Take the first 6 but only if there are enough values
            message.sensor_values.AddRange(content.Skip(offset).Take(MaxAltairSensorCount).Select(b => (int) b));
        }


        /// <summary>
        /// The dispatching Serialize writes the type byte before this runs, so the output here
        /// starts at the alarm word.
        /// </summary>
        private void Serialize(IcmStatus.PayloadContentAltairSensorConfiguration message, Stream target)
        {
            var bytes = new Byte[2];
            
            WriteAltairDeviceAlarm(message.AlarmStatus, ref bytes);
            WriteSensorAlarms(message.sensor_alarms, ref bytes);
            
            target.Write(bytes, 0, bytes.Length);
            
            
            // At most six values are written, each cast to one byte, so values above 255 keep only
            // their low eight bits. Fewer values give a shorter block.
            for (var x = 0; x < Math.Min(message.sensor_values.Count, MaxAltairSensorCount); x++)
            {
                target.WriteByte((Byte) message.sensor_values[x]);
            }
        }

        /// <summary>
        /// Same layout and decoding as the sensor configuration content.
        /// </summary>
        private void Deserialize(IcmStatus.PayloadContentAltairMeasurement message, IEnumerable<Byte> content)
        {
            message.ack_content = content.Take(Math.Min(content.Count(), 3)).ToArray();

            var offset = 1;

            message.AlarmStatus = ParseAltairDeviceAlarm(content, offset);
            message.sensor_alarms.AddRange(GetSensorAlarms(content, offset));
            offset += 2;
            
            // Take the first 6 but only if there are enough values
            message.sensor_values.AddRange(content.Skip(offset).Take(MaxAltairSensorCount).Select(b => (int) b));
        }

        /// <summary>
        /// Mirrors the sensor configuration writer.
        /// </summary>
        private void Serialize(IcmStatus.PayloadContentAltairMeasurement message, Stream target)
        {
            var bytes = new Byte[2];
            
            WriteAltairDeviceAlarm(message.AlarmStatus, ref bytes);
            WriteSensorAlarms(message.sensor_alarms, ref bytes);
            
            target.Write(bytes, 0, bytes.Length);

            for (var x = 0; x < Math.Min(message.sensor_values.Count, MaxAltairSensorCount); x++)
            {
                target.WriteByte((Byte) message.sensor_values[x]);
            }
        }

        /// <summary>
        /// Only the ack bytes are kept; the rest of the content is ignored.
        /// </summary>
        private void Deserialize(IcmStatus.PayloadContentAltairCalibration message, IEnumerable<Byte> content)
        {
            message.ack_content = content.Take(Math.Min(content.Count(), 3)).ToArray();
        }

        /// <summary>
        /// Writes no data bytes; any type byte comes from the dispatching Serialize.
        /// </summary>
        private void Serialize(IcmStatus.PayloadContentAltairCalibration message, Stream target)
        {
            
        }

        private void Deserialize(IcmStatus.PayloadContentAltairWait message, IEnumerable<Byte> content)
        {
            message.ack_content = content.Take(Math.Min(content.Count(), 3)).ToArray();
        }

        private void Serialize(IcmStatus.PayloadContentAltairWait message, Stream target)
        {
            
        }

        /// <summary>
        /// Bytes 3 to 5 carry a three-byte serial id after the alarm word.
        /// </summary>
        private void Deserialize(IcmStatus.PayloadContentAltairSerialId message, IEnumerable<Byte> content)
        {
            message.ack_content = content.Take(Math.Min(content.Count(), 3)).ToArray();

            var offset = 1;

            message.AlarmStatus = ParseAltairDeviceAlarm(content, offset);
            message.sensor_alarms.AddRange(GetSensorAlarms(content, offset));
            offset += 2;

            // Content must reach index 5, or the indexing below fails; the read path always
            // supplies nine bytes.
            var serialId = content.Skip(offset).Take(3).ToArray();
            
            // Note that we need to reverse the byte order (3E E5 24 -> 24 E5 3E)
            message.serial_id = BitConverter.ToInt32(new [] {serialId[2], serialId[1], serialId[0], (Byte) 0}, 0);
        }

        private void Serialize(IcmStatus.PayloadContentAltairSerialId message, Stream target)
        {
            var bytes = new Byte[2];
            
            WriteAltairDeviceAlarm(message.AlarmStatus, ref bytes);
            WriteSensorAlarms(message.sensor_alarms, ref bytes);
            
            target.Write(bytes, 0, bytes.Length);
            
            // GetBytes gives the least significant byte first on a little-endian host. Indices 2,
            // 1, 0 send the low 24 bits high byte first, and the top byte is dropped.
            var serialIdBytes = BitConverter.GetBytes(message.serial_id);
            
            // Note that we need to reverse the byte order (3E E5 24 -> 24 E5 3E)
            target.Write(new [] {serialIdBytes[2], serialIdBytes[1], serialIdBytes[0]}, 0, 3);
        }
        #endregion
        

        #region static serialization helpers

        /// <summary>
        /// BitArray numbers bits least significant first within each byte. Indices 12, 13 and 15
        /// are therefore bits 4, 5 and 7 of the second alarm byte, so 0x90 there gives Diagnostic
        /// and Fault.
        /// </summary>
        private static IcmStatus.AltairDeviceAlarm ParseAltairDeviceAlarm(IEnumerable<byte> content, int offset)
        {
            var alarms = IcmStatus.AltairDeviceAlarm.None;
            // Needs two bytes at offset; with only one byte the array has eight bits and the
            // indexing below throws.
            var bits = new BitArray(content.Skip(offset).Take(2).ToArray());
            
            // 12 = Diagnostic
            // 13 = Service
            // 15 = Fault

            if (bits[12]) alarms |= IcmStatus.AltairDeviceAlarm.Diagnostic;
            if (bits[13]) alarms |= IcmStatus.AltairDeviceAlarm.Service;
            if (bits[15]) alarms |= IcmStatus.AltairDeviceAlarm.Fault;

            return alarms;
        }

        /// <summary>
        /// Sets or clears only bits 12, 13 and 15, so sensor bits already in target survive. The
        /// caller's array is replaced with the one ToBytes returns.
        /// </summary>
        private static void WriteAltairDeviceAlarm(IcmStatus.AltairDeviceAlarm alarms, ref Byte[] target)
        {
            BitArray bits = new BitArray(target);
            
            bits[12] = alarms.Contains(IcmStatus.AltairDeviceAlarm.Diagnostic);
            bits[13] = alarms.Contains(IcmStatus.AltairDeviceAlarm.Service);
            bits[15] = alarms.Contains(IcmStatus.AltairDeviceAlarm.Fault);

            target = bits.ToBytes();
        }
        
        
        /// <summary>
        /// Always returns six entries, one per sensor, from bit pair 2x and 2x+1: both set is
        /// Invalid, only the odd bit is Low, only the even bit is High. A first byte of 0x06 sets
        /// bits 1 and 2, giving Low for sensor 0 and High for sensor 1.
        /// </summary>
        private IEnumerable<IcmStatus.AltairSensorAlarm> GetSensorAlarms(IEnumerable<byte> content, int offset)
        {
            var bits = new BitArray(content.Skip(offset).Take(2).ToArray()).Cast<Boolean>();
            var alarms = new List<IcmStatus.AltairSensorAlarm>();

            for (var x = 0; x < MaxAltairSensorCount; x++)
            {
                var sensorBits = bits.Skip(x * 2).Take(2).ToArray();
                
                if (sensorBits[0] && sensorBits[1])
                {
                    alarms.Add(IcmStatus.AltairSensorAlarm.Invalid);
                }
                else if (sensorBits[1])
                {
                    alarms.Add(IcmStatus.AltairSensorAlarm.Low);
                }
                else if (sensorBits[0])
                {
                    alarms.Add(IcmStatus.AltairSensorAlarm.High);
                }
                else
                {
                    alarms.Add(IcmStatus.AltairSensorAlarm.None);
                }
            }
            
            return alarms;
        }

        /// <summary>
        /// Inverse of GetSensorAlarms for up to six entries. Sensors without an entry keep their
        /// bits from target, and bits 12 to 15 are never touched. WriteAltairDeviceAlarm uses
        /// disjoint bits, so the two writers can run in either order.
        /// </summary>
        private void WriteSensorAlarms(IEnumerable<IcmStatus.AltairSensorAlarm> alarms, ref Byte[] target)
        {
            var bits = new BitArray(target);

            var sensorAlarms = alarms.ToList();
            for (var x = 0; x < Math.Min(sensorAlarms.Count, 6); x++)
            {
                switch (sensorAlarms[x])
                {
                    // Low|High sets both bits, the pattern GetSensorAlarms reads back as Invalid.
                    case IcmStatus.AltairSensorAlarm.Low | IcmStatus.AltairSensorAlarm.High:
                        bits.Set(x * 2, true);
                        bits.Set((x * 2) + 1, true);
                        break;
                    case IcmStatus.AltairSensorAlarm.Low:
                        bits.Set(x * 2, false);
                        bits.Set((x * 2) + 1, true);
                        break;
                    case IcmStatus.AltairSensorAlarm.High:
                        bits.Set(x * 2, true);
                        bits.Set((x * 2) + 1, false);
                        break;
                    // None and any other value clear both bits.
                    default:
                        bits.Set(x * 2, false);
                        bits.Set((x * 2) + 1, false);
                        break;
                }
            }

            target = bits.ToBytes();
        }
        #endregion
        #endregion
        
        /// <summary>
        /// Writes the header fields in the same order ReadFromStream reads them, then the content
        /// block.
        /// </summary>
        public override void WriteToStream(IcmStatus messageData, Stream stream)
        {
            // handle header
            base.WriteToStream(messageData, stream);

            // handle message
            stream.WriteByte((Byte) messageData.message_id);
            stream.WriteByte((Byte) messageData.minutes_after_logon);

            // pressure: signed to unsigned 
            stream.Write(BitConverter.GetBytes(messageData.pressure_in_psi).Reverse().ToArray(), 2, 2);

            // In the pressure write above, reversing the BitConverter bytes puts them most
            // significant first on a little-endian host. Offset 2 with count 2 then keeps the low
            // two bytes of a four-byte value, so 3000 is sent as 0B B8. Alarm status below is
            // written the same way.
            stream.WriteByte((Byte) messageData.minutes_remaining);
            stream.WriteByte((Byte) messageData.temperature_raw);
            stream.WriteByte((Byte) messageData.battery_raw);

            // alarm status: signed to unsigned
            stream.Write(BitConverter.GetBytes(messageData.alarm_status).Reverse().ToArray(), 2, 2);

            // message content
            var contentMessage = GetCurrentContent(messageData);
            // With no content property set, nothing follows the alarm status.
            if (contentMessage != null)
            {
                Serialize(contentMessage, stream);
            }
        }

        public override void ReadFromStream(IcmStatus messageData, Stream stream)
        {
            // handle header
            base.ReadFromStream(messageData, stream);

            // handle message
            messageData.message_id = stream.ReadByte();
            messageData.minutes_after_logon = stream.ReadByte();

            var buffer = new byte[2];
            var length = stream.Read(buffer, 0, buffer.Length);
            if (length != buffer.Length)
            {
                Logger.Fatal("Error reading pressure_in_psi. [Expected data length: {0} bytes / Data length read: {1} bytes", buffer.Length, length);
            }

            // The wire sends the high byte first, so the pair is swapped for BitConverter and read
            // as signed 16-bit: 0B B8 gives 3000 and FF FF gives -1.
            messageData.pressure_in_psi = BitConverter.ToInt16(new[] {buffer[1], buffer[0]}, 0);

            messageData.minutes_remaining = stream.ReadByte();
            messageData.temperature_raw = stream.ReadByte();
            messageData.battery_raw = stream.ReadByte();

            // The alarm status pair is read high byte first and padded with two zero bytes, so
            // alarm_status ranges from 0 to 65535.
            length = stream.Read(buffer, 0, buffer.Length);
            if (length != buffer.Length)
            {
                Logger.Fatal("Error reading alarm_status. [Expected data length: {0} bytes / Data length read: {1} bytes", buffer.Length, length);
            }

            // convert 2 bytes to 32bit integer
            messageData.alarm_status = BitConverter.ToInt32(new byte[] {buffer[1], buffer[0], 0, 0}, 0);

            var content = new byte[DataLength];

            length = stream.Read(content, 0, content.Length);
            // A short content block is logged and then raised as EndOfStreamException, so no
            // content message is built from partial data.
            if (length != content.Length)
            {
                Logger.Fatal("Error reading message content. [Expected data length: {0} bytes / Data length read: {1} bytes", content.Length, length);
                throw new EndOfStreamException("Message content is shorter than expected.");
            }

            // Order matters: the first byte chooses the type, the matching overload fills the new
            // instance, and only then is it stored on the IcmStatus property of that type.
            var contentMessage = CreateContentMessage(content);

            Deserialize(contentMessage, content);

            SetContentMessage(messageData, contentMessage);
        }

        /// <summary>
        ///     Create a IAlphaBasePayloadContentMessage instance based on the message type contained inside of content.
        ///     If the type of the message could not be determined PayloadContentUnknown will be used.
        /// </summary>
        /// <param name="content">Contains the message content</param>
        /// <returns>Returns an instance of IAlphaBasePayloadContentMessage.</returns>
        private IAlphaBasePayloadContentMessage CreateContentMessage(IEnumerable<Byte> content)
        {
            // The low seven bits are the content type and the top bit is the toggle, so 0x83
            // selects type 3 with the toggle set.
            var messageTypeAndToggleBit = content.First();
            var messageType = messageTypeAndToggleBit & 127;

            // The first nested type whose attribute matches wins, and PayloadContentUnknown is
            // used when none matches. Activator.CreateInstance needs a public parameterless
            // constructor on the chosen type.
            return (IAlphaBasePayloadContentMessage) Activator.CreateInstance(NestedContentTypes.FirstOrDefault(t => t.GetAttribute<IcmStatusPayloadContentAttribute>().MessageType == messageType) ?? typeof (IcmStatus.PayloadContentUnknown));
        }

        /// <summary>
        ///     Sets IcmStatus.{{contentMessage.GetType.Name}} to the specified contentMessage instance.
        /// </summary>
        /// <param name="messageData">The IcmStatus instance</param>
        /// <param name="contentMessage">The content message</param>
        private void SetContentMessage(IcmStatus messageData, IAlphaBasePayloadContentMessage contentMessage)
        {
            // First throws InvalidOperationException if IcmStatus has no public property of
            // exactly this content type.
            PropertyInfos.First(p => p.PropertyType == contentMessage.GetType()).SetValue(messageData, contentMessage);
        }

        /// <summary>
        ///     Gets the current content message contained inside of messageData. This function returns null if no content message is set.
        /// </summary>
        /// <param name="messageData">The IcmStatus instance.</param>
        /// <returns></returns>
        private IAlphaBasePayloadContentMessage GetCurrentContent(IcmStatus messageData)
        {
            // Returns the first content-typed property with a non-null value; any further content
            // that is set is ignored.
            var pi = PropertyInfos.FirstOrDefault(p => (NestedContentTypes.Contains(p.PropertyType) || p.PropertyType == typeof (IcmStatus.PayloadContentUnknown)) && p.GetValue(messageData) != null);
            if (pi != null)
            {
                return (IAlphaBasePayloadContentMessage) pi.GetValue(messageData);
            }

            return null;
        }

        /// <summary>
        ///     Calls MethodInfos.First to handle serialization of the specific message.
        /// </summary>
        /// <param name="contentMessage">Contains the data</param>
        /// <param name="content">The resulting bytes</param>
        private void Deserialize(IAlphaBasePayloadContentMessage contentMessage, IEnumerable<Byte> content)
        {
            // The toggle bit is decoded here for every content type, before the type-specific
            // overload runs.
            contentMessage.toggle_bit = (content.First() & 128) == 128;

            // Picks the private overload whose first parameter is exactly the concrete content
            // type; this dispatcher is declared with the interface type, so it never matches
            // itself. A type with no overload makes First throw, and exceptions from the overload
            // arrive wrapped by Invoke in TargetInvocationException.
            MethodInfos.First(m =>
            {
                var parameters = m.GetParameters();
                return parameters.Count() == 2 && parameters.First().ParameterType == contentMessage.GetType() && parameters.Skip(1).First().ParameterType == typeof (IEnumerable<Byte>);
            }).Invoke(this, new Object[] {contentMessage, content});
        }

        /// <summary>
        ///     Calls MethodInfos.First to handle serialization of the specific message and adds the message type and toggle bit to the byte stream.
        /// </summary>
        /// <param name="contentMessage">Contains the data</param>
        /// <param name="target">The resulting bytes</param>
        private void Serialize(IAlphaBasePayloadContentMessage contentMessage, Stream target)
        {
            // Same exact-type lookup as Deserialize, matched on a Stream second parameter; every
            // content type needs both overloads.
            var serializeInfo = MethodInfos.First(m =>
            {
                var parameters = m.GetParameters();
                return parameters.Count() == 2 && parameters.First().ParameterType == contentMessage.GetType() && parameters.Skip(1).First().ParameterType == typeof (Stream);
            });

            // Attributed types get their type and toggle byte written here. A type without the
            // attribute must write its own, as the PayloadContentUnknown overload does.
            var attribute = contentMessage.GetType().GetAttribute<IcmStatusPayloadContentAttribute>();
            if (attribute != null)
            {
                target.WriteByte((Byte) (attribute.MessageType | (contentMessage.toggle_bit ? 128 : 0)));
            }

            // Execute
            serializeInfo.Invoke(this, new Object[] {contentMessage, target});
        }

        /// <summary>
        /// Public nested IcmStatus types carrying IcmStatusPayloadContentAttribute;
        /// CreateContentMessage chooses among them.
        /// </summary>
        private IEnumerable<Type> NestedContentTypes
        {
            get { return _nestedContentTypes ?? (_nestedContentTypes = typeof (IcmStatus).GetNestedTypes(BindingFlags.Instance | BindingFlags.Public).Where(t => t.HasAttribute(typeof (IcmStatusPayloadContentAttribute))).ToList()); }
        }

        private IEnumerable<PropertyInfo> PropertyInfos
        {
            // All public instance properties of IcmStatus, used both to store content and to find
            // it.
            get { return _propertyInfos ?? (_propertyInfos = typeof (IcmStatus).GetProperties(BindingFlags.Instance | BindingFlags.Public).ToList()); }
        }

        private IEnumerable<MethodInfo> MethodInfos
        {
            // Non-public instance methods of this surrogate, searched by both dispatchers; the
            // static bit helpers are left out by the Instance flag.
            get { return _methodInfos ?? (_methodInfos = GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).ToList()); }
        }

        #region deserialize/serialize

        /// <summary>
        /// Keeps the raw type number and the eight remaining bytes, so an unrecognised content can
        /// be written back with the same layout.
        /// </summary>
        private void Deserialize(IcmStatus.PayloadContentUnknown message, IEnumerable<Byte> content)
        {
            message.message_type = content.First() & 127;
            message.data.AddRange(content.Skip(1).Select(b => (int) b));
        }

        private void Serialize(IcmStatus.PayloadContentUnknown message, Stream target)
        {
            // encode message type and toggle bit
            target.WriteByte((Byte) (message.message_type | (message.toggle_bit ? 128 : 0)));

            // encode payload
            var payload = message.data.Select(i => (Byte) i).ToArray();
            // Values above 255 keep only their low byte, and the count of data items decides how
            // many bytes follow.
            target.Write(payload, 0, payload.Length);
        }
        #endregion
    }
}
