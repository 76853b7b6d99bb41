using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using Elronex.Link.Elronex.Link.Storage;
using Elronex.Stellar.Data;
using Elronex.Trace;

namespace Elronex.Link.Storage
{
    /// <summary>
    /// Reads and writes instrument session files: the data set is serialized to XML, signed with an
    /// enveloped RSA signature and gzip-compressed. On load the file is decompressed, its signature
    /// is checked, and the data set is read back.
    /// </summary>
    public sealed class InstrumentFile : IDisposable
    {
        #region Private Fields
        /// <summary>
        /// Created once in the static constructor and shared by every Save and Open call in the
        /// process.
        /// </summary>
        private static readonly RSA RsaKey;
        private bool disposed;
        #endregion

        #region Constructors
        /// <summary>
        /// create static properties
        /// </summary>
        static InstrumentFile()
        {
            RsaKey = RSA.Create();
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Saves a session to a XML file, gzipps it and signs it using RSA
        /// </summary>
        /// <param name="instrumentData">instrument data</param>
        /// <param name="targetFile">targetFile</param>
        public static void Save(InstrumentDataSet instrumentData, string targetFile)
        {
            try
            {
                // Order matters: sign the complete XML, then serialize the signed document, then
                // compress. Signing after serialization would leave the signature out of the file.
                var data = ConvertDataSetToStream(instrumentData);
                var doc = new XmlDocument();
                doc.Load(data);
                SignXml(doc, RsaKey);
                Stream signedDocument = ConvertXmlDocumentToStream(doc);
                GzipFile(signedDocument, targetFile);
            }
            catch (Exception e)
            {
                // Any failure in the pipeline reaches callers only as a StorageException, with the
                // cause as the inner exception.
                throw new StorageException("could not save the file",e);
            }
        }

        /// <summary>
        /// Converts InstrumentDataSet to stream
        /// </summary>
        /// <param name="data">data</param>
        /// <returns>stream</returns>
        private static Stream ConvertDataSetToStream(DataSet data)
        {
            var log = new MemoryStream();
            data.WriteXml(log);
            // Rewind so the next reader starts at the beginning rather than at the end of what was
            // written.
            log.Position = 0;
            return log;
        }

        /// <summary>
        /// Converts XmlDocument to stream
        /// </summary>
        /// <param name="document">document</param>
        /// <returns>stream</returns>
        private static Stream ConvertXmlDocumentToStream(XmlDocument document)
        {
            var log = new MemoryStream();
            document.Save(log);
            log.Position = 0;
            return log;
        }

        /// <summary>
        /// Retrieves a session from a XML file
        /// </summary>
        /// <param name="sessionFile">sessionFile</param>
        /// <returns>informs if the file opening succeeded and a dataSet</returns>
        public static Tuple<bool, InstrumentDataSet> Open(string sessionFile)
        {
            bool   success = true;
            var instrumentDataSet = new InstrumentDataSet();

            // A missing file and a failed load both return false with an empty data set, never
            // null.
            if(File.Exists(sessionFile))
            {
                try
                {
                    Stream data = UnGzipFile(@sessionFile);
                    // create a signed xml object
                    var doc = new XmlDocument();
                    // DTD processing is prohibited, so a document that declares a DTD throws and
                    // the load reports failure.
                    doc.Load(XmlReader.Create(data, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }));
                    VerifyXml(doc, RsaKey);
                    // load dataSet back from the stream
                    data.Position = 0;
                    instrumentDataSet.ReadXml(data); 
                }
                catch (Exception e)
                {
                    // Only the message is logged; the exception itself is not rethrown.
                    Logger.WriteLine(e.Message);
                    success = false;
                }
            }
            else
            {
                success = false;
            }

            return new Tuple<bool, InstrumentDataSet>(success, instrumentDataSet);
        }

        /// <summary>
        /// Generates a filename containing the instrument name and the serial number as long as
        /// the .elronex extension
        /// </summary>
        /// <param name="info">info</param>
        /// <returns>filename</returns>
        public static string GenerateFileName(InstrumentInfo info)
        {
            var fileName = new StringBuilder();
            // The name is trimmed but otherwise copied as is, e.g. "  Unit " with serial 12345
            // gives "Unit_0000012345.elronex".
            fileName.Append(info.Name.Trim());
            fileName.Append("_");
            fileName.Append(GenerateSerialIdString(info.FactorySerial));
            fileName.Append(".elronex");
            return fileName.ToString();
        }

        /// <summary>
        /// Generates a serial number string with zeros at the beginning, so as to fill the 10 digits
        /// </summary>
        /// <param name="serial">serial</param>
        /// <returns>serial number string</returns>
        public static string GenerateSerialIdString(int serial)
        {
            // Pads to at least 10 characters and never truncates, e.g. 12345 becomes "0000012345".
            // A positive int has at most 10 digits, so it never exceeds that width. The minus sign
            // is padded like any other character: -5 becomes "00000000-5".
            return serial.ToString().PadLeft(10, '0');
        }

        /// <summary>
        /// Sign an XML File. 
        /// This document cannot be verified unless the verifying code has the key with which it was signed
        /// </summary>
        /// <param name="doc">XmlDocument to sign.</param>
        /// <param name="key">The RSA key to use in signing.</param>
        public static void SignXml(XmlDocument doc, RSA key)
        {
            // Check arguments.
            if (doc == null) throw new ArgumentException("doc");
            if (key == null) throw new ArgumentException("key");

            // Create a SignedXml object.
            var signedXml = new SignedXml(doc)
                                {
                                    SigningKey = key
                                };

            // Create a reference to be signed.
            var reference = new Reference {Uri = ""};

            // Add an enveloped transformation to the reference.
            var env = new XmlDsigEnvelopedSignatureTransform();
            // The enveloped transform leaves the Signature element out of the digest, so it can
            // later be appended inside the very element it signs.
            reference.AddTransform(env);

            // Add the reference to the SignedXml object.
            signedXml.AddReference(reference);

            // Compute the signature.
            signedXml.ComputeSignature();

            // Get the XML representation of the signature
            //and save it to an XmlElement object.
            XmlElement xmlDigitalSignature = signedXml.GetXml();

            // Append the element to the XML document.
            if (doc.DocumentElement != null) 
                doc.DocumentElement.AppendChild(doc.ImportNode(xmlDigitalSignature, true));
        }

        /// <summary>
        /// Verify the signature of an XML file against an asymmetric algorithm and return the result.
        /// </summary>
        /// <param name="doc">Represents an XML document.</param>
        /// <param name="key">The RSA public key to use in verifying.</param>
        /// <returns>Signed document verification.</returns>
        public static bool VerifyXml(XmlDocument doc, RSA key)
        {
            // Check arguments.
            if (doc == null) throw new ArgumentException("doc");
            if (key == null) throw new ArgumentException("key");

            // Create a new SignedXml object and pass it the xml document class.
            var signedXml = new SignedXml(doc);

            // Find the "Signature" node and create a new XmlNodeList object.
            XmlNodeList nodeList = doc.GetElementsByTagName("Signature");

            // Throw an exception if no signature was found.
            if (!(nodeList.Count > 0))
            {
                // No signature and more than one signature both throw rather than return false.
                // Only a single signature reaches CheckSignature.
                throw new CryptographicException("Verification failed: No Signature was found in the document.");
            }

            // Throw an exception if more than one signature was found.
            if (!(nodeList.Count < 2))
            {
                throw new CryptographicException("Verification failed: More that one signature was found for the document.");
            }

            // Load the first <signature> node.  
            signedXml.LoadXml((XmlElement)(nodeList[0]));

            // Check the signature and return the result.
            return signedXml.CheckSignature(key);
        }

        /// <summary>
        /// gzips a file
        /// </summary>
        /// <param name="sourceStream">sourceStream</param>
        /// <param name="destinationFileName">destinationFileName</param>
        private static void GzipFile(Stream sourceStream, string destinationFileName)
        {
            try
            {
                // Converts the input stream into a byte array.
                var inFile = new byte[sourceStream.Length];
                // The whole source is buffered in memory before compressing, and the source stream
                // is closed here.
                sourceStream.Read(inFile, 0, inFile.Length);
                sourceStream.Close();

                // Creates either an empty compressed file, or opens an existing compressed data file for
                // output.
                var outFile = new System.IO.FileStream(destinationFileName,System.IO.FileMode.Create);

                // Creates a new gzip stream using the specified output file and compression
                // method.
                System.IO.Compression.GZipStream zipStream =
                    new System.IO.Compression.GZipStream(outFile,
                    System.IO.Compression.CompressionMode.Compress);

                // Writes the contents of the byte array (inFile) to the output data file.
                zipStream.Write(inFile, 0, inFile.Length);

                // Closes the gzip stream to free up any resources that it is holding.
                zipStream.Close();

                outFile.Close();
            }
            catch (InvalidDataException)
            {
                // Only InvalidDataException is handled here; other I/O errors reach Save and are
                // wrapped there.
                Logger.WriteLine("Error: The file being read contains invalid data.");
            }
        }

        /// <summary>
        /// UnZips the xml file into a stream
        /// </summary>
        /// <param name="sourceFileName">sourceFileName</param>
        /// <returns>stream</returns>
        private static Stream UnGzipFile(string sourceFileName)
        {
            var outFile = new MemoryStream();
            System.IO.Compression.GZipStream zipStream =
                new System.IO.Compression.GZipStream(new System.IO.FileStream(sourceFileName,System.IO.FileMode.Open),
                System.IO.Compression.CompressionMode.Decompress);

            // Since dotNet doesn't provide a method to get the decompressed length of the file,
            // we need to read the last four bytes of the stream, to calculate the uncompressed
            // file length
            var bufferOriginalLength = new byte[4];

            // In the gzip format the last four bytes of the file hold the uncompressed size,
            // modulo 2^32, in little-endian order.
            var positionOriginalLength = (int)zipStream.BaseStream.Length - 4;

            // Read the length of the de-compressed stream from
            // the last four bytes of the compressed stream.
            zipStream.BaseStream.Seek(positionOriginalLength, SeekOrigin.Begin);
            zipStream.BaseStream.Read(bufferOriginalLength, 0, 4);

            // Position back at the start of the zip stream.
            zipStream.BaseStream.Seek(0, SeekOrigin.Begin);
            // BitConverter uses the machine's byte order, so this matches the gzip trailer only on
            // little-endian hardware.
            var uncompressedLength = BitConverter.ToInt32(bufferOriginalLength, 0);
            // The extra 100 bytes give room for the final Read, which always asks for 100 bytes.
            // For example, 250 uncompressed bytes give a 350-byte buffer: reads fill it to offset
            // 250, and the last Read at offset 250 needs 250 + 100 = 350 bytes.
            var buffer = new byte[uncompressedLength + 100];
            // Starting position, before any bytes have been read.
            int pos = 0;
            int total = 0;

            while (true)
            {
                // Reading continues until Read returns 0; a short read only advances the offset.
                int bytesRead = zipStream.Read(buffer, pos, 100);
                if (bytesRead == 0)
                {
                    break;
                }
                pos += bytesRead;
                total += bytesRead;
            }

            // Only the bytes actually read are copied, so the 100 spare bytes never reach the
            // caller.
            outFile.Write(buffer, 0, total);
            outFile.Position = 0;
            zipStream.Close();            
            return outFile;
        }
        #endregion

        #region Dispose pattern routine
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    // The RSA key is static and shared by all instances, so it is not released here.
                }
            }
            // The flag is set even when disposing is false. Repeated calls do nothing beyond this.
            this.disposed = true;
        }
        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the runtime from inside the finalizer and you should not reference other objects. Only unmanaged resources can be disposed.
        /// </summary>
        public void Dispose()
        {
            // There is no finalizer, so Dispose(false) is never called from the shown code.
            Dispose(true);
        }
        #endregion
    }
}
