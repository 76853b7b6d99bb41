/*
 * Defines the serial contract for infrared dongles and an abstract base that wraps one SerialPort,
 * finding a USB dongle by vendor and product ID and building the matching subclass. New tries
 * Actisys before JetEye, opens no port itself, and calls ChangeBaud(9600) so the subclass sets its
 * own line pattern. The base passes open, read, write and flush through to the port and re-raises
 * DataReceived as OnSerialDataReceived, polling on a thread under Mono. Dispose unhooks that
 * handler and closes and disposes the port.
 */
using System.IO.Ports;

using System;
using System.Diagnostics;

using System.Collections.Generic;
using System.Linq;

using Elronex.Usb;

namespace Elronex.IrDA {
	public enum IrDongleType {
		Usb,
		NinePin,
		Actisys
	}

	/// <summary>
	/// Holds a port name, baud rate and dongle type, all settable after construction.
	/// </summary>
	public class SerialCommunicationSettings {
		public SerialCommunicationSettings(string port, int baud, IrDongleType dongle) {
			Port = port;
			Baud = baud;
			DongleType = dongle;
		}
		public SerialCommunicationSettings(string port, int baud, IrDongleType dongle, int timeout) : this(port, baud, dongle) {
		}
		public string Port { get; set; }
		public int Baud { get; set; }
		public IrDongleType DongleType { get; set; }
	}

	/// <summary>
	/// Contract the adapters meet; ChangeBaud expects a rate that IsLegalBaud accepts.
	/// </summary>
	public interface ISerialCommunicator {
		void ChangeBaud(int baud);
		bool IsLegalBaud(int baud);
		bool IsOpen { get; }
		int BytesToRead { get; }
		void Open();
		void Close();
		void Write(byte[] data, int offset, int count);
		int Read(byte[] buffer, int offset, int count);
		event SerialDataReceivedEventHandler OnSerialDataReceived;
		void FlushInputBuffer();
	}

	public abstract class IrAdapter : ISerialCommunicator, IDisposable {
		#region Usb IDs
		private const uint JeteyeVid = 0x10C4;
		private const uint JeteyePid = 0xEA60;

		private const uint ActisysVid = 0x067B;
		private const uint ActisysPid = 0x2303;
		#endregion

		/// <summary>
		/// Set once by the constructor; subclasses change its speed and RTS/DTR lines, and Dispose
		/// releases it.
		/// </summary>
		protected readonly SerialPort Port; 

		public abstract void ChangeBaud(int baud);

		public abstract bool IsLegalBaud(int baud);

		/// <summary>
		/// Accepts the name only if it is among the COM ports listed for the Actisys IDs, then the
		/// JetEye IDs; a name on both lists gets an ActisysAdapter, one on neither throws
		/// MissingIrAdapterException.
		/// </summary>
		public static IrAdapter New(string portName) {
			IrAdapter adapter;

			if (GetAllPortNames(ActisysVid, ActisysPid).Contains(portName)) {
				var port = CreateSerialPort(portName);
				adapter = new ActisysAdapter(port);
			} else if (GetAllPortNames(JeteyeVid, JeteyePid).Contains(portName)) {
				var port = CreateSerialPort(portName);
				adapter = new UsbJetEyeAdapter(port);
			} else {
				throw new MissingIrAdapterException("Adapter not present.");
			}

			adapter.ChangeBaud(9600); //sets the baud correctly for layer-up discovery

			return adapter;
		}

		public static IrAdapter New() {
			IrAdapter adapter;
			string portName;

			// A stand-in adapter named by the setting ELRONEX_IRADAPTER ("Type, Assembly") replaces
			// the USB search on a machine without an infrared dongle.
			var standIn = Environment.GetEnvironmentVariable("ELRONEX_IRADAPTER");
			if (!string.IsNullOrEmpty(standIn)) {
				// Type.GetType with true throws if the name does not resolve, and CreateInstance
				// needs a public parameterless constructor; this path returns before the
				// ChangeBaud(9600) call below.
				return (IrAdapter)Activator.CreateInstance(Type.GetType(standIn, true));
			}

			if (GetPortName(ActisysVid, ActisysPid, out portName)) {
				var port = CreateSerialPort(portName);
				adapter = new ActisysAdapter(port);
			}
			else if (GetPortName(JeteyeVid, JeteyePid, out portName)) {
				var port = CreateSerialPort(portName);
				adapter = new UsbJetEyeAdapter(port);
			}
			else {
				throw new MissingIrAdapterException("Adapter not present.");
			}
			
			adapter.ChangeBaud(9600); //sets the baud correctly for layer-up discovery

			return adapter;
		}

		private static IEnumerable<string> GetAllPortNames(uint vid, uint pid) {
			var ports = Elronex.Usb.Usb.GetAllComPorts(vid, pid);
			return ports;
		}

		/// <summary>
		/// A null or empty result from GetUsbComPort yields false and an empty name, so callers
		/// test the return value, not the name.
		/// </summary>
		private static bool GetPortName(uint vid, uint pid, out string portName) {
			var present = false;

			var port = Elronex.Usb.Usb.GetUsbComPort(vid, pid);
			if (!string.IsNullOrEmpty(port)) {
				present = true;
				portName = port;
			}
			else {
				portName = string.Empty;
			}

			return present;
		}

		private static SerialPort CreateSerialPort(string portName) {
			// Starts at 9600 baud, 8 data bits, no parity and one stop bit; with 500 ms timeouts,
			// a Read that waits longer throws TimeoutException.
			var port = new SerialPort {
					BaudRate = 9600,
					PortName = portName,
					Parity = Parity.None,
					DataBits = 8,
					StopBits = StopBits.One,
					ReadTimeout = 500,
					WriteTimeout = 500
				};
			// Mono has no ReceivedBytesThreshold (it throws) and never raises DataReceived; Open
			// polls there instead.
			if (!IsMono) port.ReceivedBytesThreshold = 1;
			
			return port;
		}

		protected IrAdapter(SerialPort port) {
			Port = port;
			// Every DataReceived goes through Fire.
			Port.DataReceived += Fire;
		}

		public virtual bool IsOpen { get { return Port.IsOpen; } }

		public virtual int BytesToRead { 
			[DebuggerStepThrough]
			get { return Port.BytesToRead; }
		}

		/// <summary>
		/// Checked once per process by whether the Mono.Runtime type exists.
		/// </summary>
		private static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

		public virtual void Open() {
			Port.Open();
			if (IsMono) {
				// The thread ends when IsOpen turns false or the port throws, so Close needs no
				// extra step.
				new System.Threading.Thread(PollReceived) { IsBackground = true, Name = "IrAdapter read" }.Start();
			}
		}

		/// <summary>
		/// Stands in for DataReceived under Mono: raises it while bytes wait, until the port closes.
		/// </summary>
		private void PollReceived() {
			try {
				while (Port.IsOpen) {
					// Fire gets null event args here. It keeps firing while bytes remain, so a
					// handler that does not read them is raised again on every pass; it sleeps 5
					// ms when none wait.
					if (Port.BytesToRead > 0) Fire(Port, null);
					else System.Threading.Thread.Sleep(5);
				}
			} catch (Exception exception) {
				// A port error ends polling; the message only goes to debug output.
				Debug.WriteLine(exception.Message);
			}
		}

		public virtual void Close() {
			Port.Close();
        }

        public virtual void Write(byte[] data, int offset, int count) {
            Port.Write(data, offset, count);
        }

		public virtual int Read(byte[] buffer, int offset, int count) {
			return Port.Read(buffer, offset, count);
		}

		public event SerialDataReceivedEventHandler OnSerialDataReceived;
		/// <summary>
		/// Passes the adapter as sender, so subscribers see the IrAdapter rather than the
		/// SerialPort.
		/// </summary>
		protected void Fire(object sender, SerialDataReceivedEventArgs data) {
				if (OnSerialDataReceived != null) OnSerialDataReceived(this, data);
			}

		public virtual void FlushInputBuffer() {
			Port.DiscardInBuffer();
		}

	    private bool disposed;
        /// <summary>
        /// The first call with disposing true unhooks Fire, closes an open port and disposes it;
        /// any call sets the flag, so later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!disposed) {
                if (disposing) {
	                Port.DataReceived -= Fire;
                    if (Port.IsOpen) {
                        Port.Close();                        
                    }
                    Port.Dispose();
                }
            }
            disposed = true;
        }

	    /// <summary>
	    /// Disposes the object
	    /// </summary>
	    public void Dispose() {
            // Dispose(true) is ok, cause we want to get rid of managed resources.
            Dispose(true);
        }

	    /// <summary>
	    /// Only writes a debug line; it does not release the port.
	    /// </summary>
	    ~IrAdapter() {
            Debug.WriteLine("JetEye finalized.");
        }
    }
}
