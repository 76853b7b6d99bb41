// Stand-in for SystemInterface (testable interfaces over System.IO); only the members the project calls.
using System;
using System.IO;

namespace SystemInterface.IO
{
    public interface IFile
    {
        bool Exists(string path);
        void Delete(string path);
    }

    public interface IPath
    {
        string Combine(string path1, string path2);
        string GetFullPath(string path);
    }

    public interface IFileStream : IDisposable
    {
        void Write(byte[] array, int offset, int count);
    }

    public interface IFileStreamFactory
    {
        IFileStream Create(string path, FileMode mode);
    }

    public interface IStreamReader : IDisposable
    {
        string ReadLine();
    }

    public interface IStreamReaderFactory
    {
        IStreamReader Create(string path);
    }

    public interface IFileInfo
    {
        long Length { get; }
        string FullName { get; }
    }

    public interface IFileInfoFactory
    {
        IFileInfo Create(string fileName);
    }
}

namespace SystemInterface.Xml
{
    public interface IXDocument
    {
        System.Xml.Linq.XDocument Document { get; }
    }

    public interface IXDocumentFactory
    {
        IXDocument Load(string uri);
    }
}
