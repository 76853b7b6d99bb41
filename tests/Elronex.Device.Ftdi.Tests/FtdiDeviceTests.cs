/*
 * Drives FtdiDevice against a Moq mock of IFtdi. One test follows Open, Send and Receive through
 * the driver calls, using the baud rate and timeouts the device was given. The other checks that a
 * write reporting fewer bytes than asked, and an open that fails, both surface as
 * FTDI.FT_EXCEPTION. The private delegates are needed because Moq callbacks for methods with ref
 * parameters take delegate types that declare those ref parameters.
 */
using System;
using Elronex.Ftdi;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;

namespace Elronex.Device.Ftdi.Tests
{
    [TestClass]
    public class FtdiDeviceTests
    {
        [TestMethod]
        public void OpenConfiguresThePortAndBytesGoBothWays()
        {
            var ftdi = new Mock<IFtdi>();
            var open = false;
            // IsOpen reads the captured flag on each call, so it reports false until the
            // OpenBySerialNumber setup sets the flag.
            ftdi.Setup(f => f.IsOpen).Returns(() => open);
            ftdi.Setup(f => f.OpenBySerialNumber("FT123")).Returns(() => { open = true; return FTDI.FT_STATUS.FT_OK; });
            ftdi.Setup(f => f.SetBaudRate(38400)).Returns(FTDI.FT_STATUS.FT_OK);
            ftdi.Setup(f => f.SetTimeouts(100, 100)).Returns(FTDI.FT_STATUS.FT_OK);
            // Reports two bytes waiting; the Read setup matches only a request for exactly 2, so
            // Receive has to ask for the count it was told.
            ftdi.Setup(f => f.GetRxBytesAvailable(ref It.Ref<uint>.IsAny))
                .Callback(new AvailableCallback((ref uint n) => n = 2))
                .Returns(FTDI.FT_STATUS.FT_OK);
            ftdi.Setup(f => f.Read(It.IsAny<byte[]>(), 2, ref It.Ref<uint>.IsAny))
                .Callback(new ReadCallback((byte[] buffer, uint count, ref uint n) => { buffer[0] = 0x10; buffer[1] = 0x03; n = 2; }))
                .Returns(FTDI.FT_STATUS.FT_OK);
            // Reports every byte as written, but only for a 3-byte write, which is what the Send
            // below makes.
            ftdi.Setup(f => f.Write(It.IsAny<byte[]>(), 3, ref It.Ref<uint>.IsAny))
                .Callback(new WriteCallback((byte[] buffer, int count, ref uint n) => n = (uint)count))
                .Returns(FTDI.FT_STATUS.FT_OK);

            var device = new FtdiDevice(ftdi.Object, "FT123", 0) { BaudRate = 38400, ReadTimeout = 100, WriteTimeout = 100 };
            device.Open();
            device.Send(new byte[] { 1, 2, 3 });

            // Receive returns exactly the two bytes the Read callback put in the buffer.
            CollectionAssert.AreEqual(new byte[] { 0x10, 0x03 }, device.Receive());
            ftdi.Verify(f => f.SetBaudRate(38400));
            ftdi.Verify(f => f.SetTimeouts(100, 100));
        }

        [TestMethod]
        public void ShortWriteAndFailedOpenRaiseDriverErrors()
        {
            var ftdi = new Mock<IFtdi>();
            // IsOpen is true from the start, so Send runs without Open.
            ftdi.Setup(f => f.IsOpen).Returns(true);
            // Only 1 of the 3 bytes is reported as written, which Send has to turn into a driver
            // error.
            ftdi.Setup(f => f.Write(It.IsAny<byte[]>(), 3, ref It.Ref<uint>.IsAny))
                .Callback(new WriteCallback((byte[] buffer, int count, ref uint n) => n = 1))
                .Returns(FTDI.FT_STATUS.FT_OK);
            Assert.ThrowsException<FTDI.FT_EXCEPTION>(() => new FtdiDevice(ftdi.Object, "FT123", 0).Send(new byte[] { 1, 2, 3 }));

            var absent = new Mock<IFtdi>();
            absent.Setup(f => f.OpenBySerialNumber("FT123")).Returns(FTDI.FT_STATUS.FT_DEVICE_NOT_FOUND);
            // When OpenBySerialNumber returns FT_DEVICE_NOT_FOUND, Open has to throw.
            Assert.ThrowsException<FTDI.FT_EXCEPTION>(() => new FtdiDevice(absent.Object, "FT123", 0).Open());
        }

        private delegate void AvailableCallback(ref uint available);
        private delegate void ReadCallback(byte[] buffer, uint count, ref uint read);
        private delegate void WriteCallback(byte[] buffer, int count, ref uint written);
    }
}
