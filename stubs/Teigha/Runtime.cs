// Stand-in for the CAD drawing library (Teigha .NET), namespace Teigha.Runtime: its exception,
// runtime class descriptions and file streams.
using System.IO;

namespace Teigha.Runtime
{
    /// <summary>An error raised by the drawing library.</summary>
    public class Exception : System.Exception
    {
        public Exception(string message)
            : base(message)
        {
        }
    }

    /// <summary>Runtime class description of a drawing object, e.g. "AcDbText".</summary>
    public class RXClass
    {
        internal RXClass(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>A stream the library reads from.</summary>
    public abstract class StreamBuf : System.IDisposable
    {
        public abstract void Dispose();
    }

    /// <summary>A stream over a file on disk, opened for reading.</summary>
    public class FileStreamBuf : StreamBuf
    {
        private readonly FileStream _stream;

        public FileStreamBuf(string fileName)
        {
            _stream = File.OpenRead(fileName);
        }

        public override void Dispose()
        {
            _stream.Dispose();
        }
    }
}
