/*
 * Wraps a TextReader so that lines can be read ahead and still be read later. PeekLine and Peek
 * take the next line or character from the underlying reader and append it to a MemoryStream. The
 * read methods drain that stream from bufferPosition on, and fall back to the underlying reader
 * once it is used up. Successive peeks therefore return successive lines, not the same one.
 */
namespace Melradex.Software.Cad.TruTopsGeoInterface.Internal {
	using System;
	using System.IO;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Runtime.Remoting;

	internal class PeekableTextReader : TextReader {
		TextReader underlying;
		MemoryStream buffer;
		StreamReader bufferReader;
		StreamWriter bufferWriter;
		/// <summary>
		/// Byte offset in buffer up to which reads have consumed; peeks write at the end and seek
		/// back here.
		/// </summary>
		long bufferPosition;

		public PeekableTextReader(TextReader underlying) {
			this.underlying = underlying;
			this.buffer = new MemoryStream();
			this.bufferReader = new StreamReader(this.buffer);
			this.bufferWriter = new StreamWriter(this.buffer);
		}

		public string PeekLine() {
			// internal buffer always allows more input, while the StreamWriter does have a "full buffer detection"
			var line = this.underlying.ReadLine();
			// At end of input nothing is buffered and null is returned.
			if (line == null) {
				return null;
			}
			// Appends at the end because reads may have moved the shared stream's position; Flush
			// makes the line visible to bufferReader before the seek back.
			this.buffer.Seek(0L, SeekOrigin.End);
			this.bufferWriter.WriteLine(line);
			this.bufferWriter.Flush();
			this.buffer.Seek(this.bufferPosition, SeekOrigin.Begin);
			return line;
		}

		/// <summary>
		/// Works like PeekLine for one character; -1 at end of input appends nothing.
		/// </summary>
		public override int Peek() {
			var read = this.underlying.Read();
			this.buffer.Seek(0L, SeekOrigin.End);
			if (read >= 0) {
				this.bufferWriter.Write((char)read);
			}
			this.bufferWriter.Flush();
			this.buffer.Seek(this.bufferPosition, SeekOrigin.Begin);
			return read;
		}

		public override void Close() {
			this.underlying.Close();
		}

		public override ObjRef CreateObjRef(Type requestedType) {
			return this.underlying.CreateObjRef(requestedType);
		}

		public override bool Equals(object obj) {
			return this.underlying.Equals(obj);
		}

		public override int GetHashCode() {
			return this.underlying.GetHashCode();
		}

		public override object InitializeLifetimeService() {
			return this.underlying.InitializeLifetimeService();
		}

		public override String ReadLine() {
			// Buffered data is pending while bytes remain past bufferPosition or bufferReader
			// still holds characters it decoded earlier; only when neither holds does reading skip
			// the buffer.
			if (this.buffer.Length > this.bufferPosition || !this.bufferReader.EndOfStream) {
				return ReadFromBuffer(reader => reader.ReadLine());
			}
			return this.underlying.ReadLine();
		}

		public override int Read() {
			if (this.buffer.Length > this.bufferPosition || !this.bufferReader.EndOfStream) {
				return ReadFromBuffer(reader => reader.Read());
			}
			return this.underlying.Read();
		}

		public override int Read([In, Out] char[] buffer, int index, int count) {
			if (this.buffer.Length > this.bufferPosition || !this.bufferReader.EndOfStream) {
				var read = ReadFromBuffer(reader => reader.Read(buffer, index, count));
				// A short buffered read is topped up from the underlying reader only once the
				// buffer is fully used, so the characters stay in order.
				if (count > read && this.buffer.Position == this.buffer.Length) {
					read += this.underlying.Read(buffer, index + read, count - read);
				}
				return read;
			}
			return this.underlying.Read(buffer, index, count);
		}

		public override int ReadBlock([In, Out] char[] buffer, int index, int count) {
			if (this.buffer.Length > this.bufferPosition || !this.bufferReader.EndOfStream) {
				var read = ReadFromBuffer(reader => reader.ReadBlock(buffer, index, count));
				if (count > read && this.buffer.Position == this.buffer.Length) {
					read += this.underlying.ReadBlock(buffer, index + read, count - read);
				}
				return read;
			}
			return this.underlying.ReadBlock(buffer, index, count);
		}

		public override String ReadToEnd() {
			if (this.buffer.Length > this.bufferPosition || !this.bufferReader.EndOfStream) {
				// Reading all the characters from the underlying reader should be fine, the position is restored on subsequent calls
				return ReadFromBuffer(reader => reader.ReadToEnd()) + this.underlying.ReadToEnd();
			}
			return this.underlying.ReadToEnd();
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				// Disposes the wrapped reader too; each failure is ignored so the remaining parts
				// still get disposed.
				this.TryDispose(ref this.underlying);
				this.TryDispose(ref this.buffer);
				this.TryDispose(ref this.bufferReader);
				this.TryDispose(ref this.bufferWriter);
			}
		}

		void TryDispose<T>(ref T obj) where T : class, IDisposable {
			try {
				if (obj != null) {
					obj.Dispose();
				}
			} catch (Exception) {
				// Ignore, since we don't really need the result
			}
			obj = null;
		}

		T ReadFromBuffer<T>(Func<StreamReader, T> cmd) {
			// Realigns the shared stream with the last consumed offset before bufferReader reads
			// from it.
			if (this.bufferPosition != this.buffer.Position) {
				this.buffer.Seek(this.bufferPosition, SeekOrigin.Begin);
			}
			var result = cmd(this.bufferReader);
			// Records where buffered reading stopped, so later reads go on from there. The
			// StreamReader may have taken more than it returned, so the read methods also serve
			// what it still holds.
			this.bufferPosition = this.buffer.Position;
			return result;
		}
	}
}
