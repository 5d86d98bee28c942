/*
 * A read-only wrapper that raises ProgressChanged after each Read, with the running byte total and
 * the inner stream's length. Seeking and Position pass straight through. It owns the inner stream
 * and disposes it along with itself.
 */
using System;
using System.IO;

namespace Validador.Core.Util
{
    /// <summary>
    /// A read-only wrapper that tells, after each read, how many bytes have been read of the whole.
    /// </summary>
    public class StreamWithProgress : Stream
    {
        readonly Stream _stream;
        /// <summary>
        /// Counts only the bytes that Read returns; seeking does not change it, so after a seek it
        /// no longer matches Position.
        /// </summary>
        long _bytesLidos;

        public StreamWithProgress(Stream stream)
        {
            _stream = stream;
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        public override int Read(byte[] buffer, int offset, int count)
        {
            var lidos = _stream.Read(buffer, offset, count);
            _bytesLidos += lidos;
            // Raised even when Read returns 0 at the end. The inner stream must support Length.
            // Example: a 200000-byte file read in 81920-byte blocks reports 81920, 163840, 200000,
            // and 200000 again.
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(_bytesLidos, _stream.Length));
            return lidos;
        }

        public override bool CanRead => _stream.CanRead;
        public override bool CanSeek => _stream.CanSeek;
        /// <summary>
        /// Write and SetLength below throw NotSupportedException, matching this false.
        /// </summary>
        public override bool CanWrite => false;
        public override long Length => _stream.Length;
        public override long Position { get => _stream.Position; set => _stream.Position = value; }
        public override void Flush() => _stream.Flush();
        public override long Seek(long offset, SeekOrigin origin) => _stream.Seek(offset, origin);
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();

        protected override void Dispose(bool disposing)
        {
            // The inner stream is closed only through Dispose; there is no finalizer.
            if (disposing)
                _stream.Dispose();
            base.Dispose(disposing);
        }

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(long bytesRead, long length)
            {
                BytesRead = bytesRead;
                Length = length;
            }

            public long BytesRead { get; private set; }
            public long Length { get; private set; }
        }
    }
}
