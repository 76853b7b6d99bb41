// Stand-in for SystemWrapper (wrappers that hand each call to System.IO); only the members the project calls.
using System.IO;
using System.Xml.Linq;
using SystemInterface.IO;
using SystemInterface.Xml;

namespace SystemWrapper.IO
{
    public class FileWrap : IFile
    {
        public bool Exists(string path)
        {
            return File.Exists(path);
        }

        public void Delete(string path)
        {
            File.Delete(path);
        }
    }

    public class PathWrap : IPath
    {
        public string Combine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        public string GetFullPath(string path)
        {
            return Path.GetFullPath(path);
        }
    }

    public class FileStreamWrap : IFileStream
    {
        private readonly FileStream _stream;

        public FileStreamWrap(string path, FileMode mode)
        {
            _stream = new FileStream(path, mode);
        }

        public void Write(byte[] array, int offset, int count)
        {
            _stream.Write(array, offset, count);
        }

        public void Dispose()
        {
            _stream.Dispose();
        }
    }

    public class FileStreamFactoryWrap : IFileStreamFactory
    {
        public IFileStream Create(string path, FileMode mode)
        {
            return new FileStreamWrap(path, mode);
        }
    }

    public class StreamReaderWrap : IStreamReader
    {
        private readonly StreamReader _reader;

        public StreamReaderWrap(string path)
        {
            _reader = new StreamReader(path);
        }

        public string ReadLine()
        {
            return _reader.ReadLine();
        }

        public void Dispose()
        {
            _reader.Dispose();
        }
    }

    public class StreamReaderFactoryWrap : IStreamReaderFactory
    {
        public IStreamReader Create(string path)
        {
            return new StreamReaderWrap(path);
        }
    }

    public class FileInfoWrap : IFileInfo
    {
        private readonly FileInfo _info;

        public FileInfoWrap(string fileName)
        {
            _info = new FileInfo(fileName);
        }

        public long Length
        {
            get { return _info.Length; }
        }

        public string FullName
        {
            get { return _info.FullName; }
        }
    }

    public class FileInfoFactory : IFileInfoFactory
    {
        public IFileInfo Create(string fileName)
        {
            return new FileInfoWrap(fileName);
        }
    }
}

namespace SystemWrapper.Xml
{
    public class XDocumentWrap : IXDocument
    {
        public XDocumentWrap(XDocument document)
        {
            Document = document;
        }

        public XDocument Document { get; private set; }
    }

    public class XDocumentFactory : IXDocumentFactory
    {
        public IXDocument Load(string uri)
        {
            return new XDocumentWrap(XDocument.Load(uri));
        }
    }
}
