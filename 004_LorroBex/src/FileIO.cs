/*
 * Wraps FileStream in a BinaryWriter or BinaryReader; each operation catches any exception and
 * returns false, or 0 for Size. Open must be called before any other operation, and Close after
 * the last. TBackupFileIOWriter sends every open, write, seek and close to two TFileIOWriter
 * instances. One writes to the given path and the other to the path from TUtils.BackupFileNameEx,
 * so both files get the same bytes at the same offsets.
 */
using System;
using System.IO;

namespace LorroBex {
	public class TBackupFileIOWriter {
		private string FileName;

		public void Init() {
		}

		private TFileIOWriter Main = new TFileIOWriter();
		private TFileIOWriter Backup = new TFileIOWriter();

		public TBackupFileIOWriter() {
			Init();
		}

		/// <summary>
		/// The &amp;&amp; short-circuits: if the main file fails to open, the backup is never
		/// opened. Every mirrored call below works the same way.
		/// </summary>
		public bool Open(string  FN) {
			return Main.Open(FN) && Backup.Open(TUtils.BackupFileNameEx(FN));
		}

		public bool Close(string FN) {
			return Main.Close() && Backup.Close();
		}

		public bool Write(byte[] BUFFER, int Count) {
			return Main.Write(BUFFER, Count) && Backup.Write(BUFFER, Count);
		}

		public bool WriteInt(int Value) {
			return Main.WriteInt(Value) && Backup.WriteInt(Value);
		}

		public bool Seek(int Pos) {
			return Main.Seek(Pos) && Backup.Seek(Pos);
		}
	}

	public class TFileIOWriter {
		private string       FileName;
		private FileStream   FS;
		private BinaryWriter BW;

		public void Init() {}

		public TFileIOWriter() {
			Init();
		}
		public TFileIOWriter(string FN) {
			Open(FN);
		}

		public bool Open(string FN) {
			try {
				// Missing parent folders are created before the stream is opened.
				if(!Directory.Exists(Path.GetDirectoryName(FN))) {
					Directory.CreateDirectory(Path.GetDirectoryName(FN));
				}
				// OpenOrCreate keeps an existing file's bytes instead of truncating them.
				// FileShare.ReadWrite lets a TFileIOReader open the same file at the same time.
				FS = new FileStream(FN, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite);
				BW = new BinaryWriter(FS);
				return true;
			} catch(Exception ) {
				return false;
			}
		}

		public bool Close() {
			try {
				BW.Close();
				FS.Close();
				return true;
			} catch(Exception ) {
				return false;
			}
		}

		public bool Write(byte[] BUFFER, int Count) {
			try {
				BW.Write(BUFFER, 0, Count);
				return true;
			} catch(Exception ) {
				return false;
			}
		}

		public bool Seek(int Pos) {
			try {
				FS.Seek(Pos, SeekOrigin.Begin);
				return true;
			} catch(Exception ) {
				return false;
			}
		}

		public long Size() {
			try {
				return FS.Length;
			} catch(Exception ) {
				return 0;
			}
		}

		public bool WriteInt(int Value) {
			try {
				// BinaryWriter writes the int as four little-endian bytes, which
				// TFileIOReader.ReadInt reads back with ReadInt32.
				BW.Write(Value);
				return true;
			} catch(Exception ) {
				return false;
			}
		}
	}

	public class TFileIOReader {
		private string       FileName;
		private FileStream   FS;
		private BinaryReader BR;

		public void Init() {}

		public TFileIOReader() {
			Init();
		}
		public TFileIOReader(string FN) {
			Open(FN);
		}

		public bool Open(string FN) {
			try {
				FS = new FileStream(FN, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				BR = new BinaryReader(FS);
				return true;
			} catch(Exception ) {
				return false;
			}
		}

		public bool Close() {
			try {
				BR.Close();
				FS.Close();
				return true;
			} catch(Exception ) {
				return false;
			}
		}

		public bool Read(byte[] BUFFER, int Count) {
			try {
				// True means only that no exception was thrown; the number of bytes actually read
				// is not returned.
				BR.Read(BUFFER, 0, Count);
				return true;
			} catch(Exception ) {
				return false;
			}
		}

		public bool Read(byte[] BUFFER, int Index, int Count) {
			try {
				BR.Read(BUFFER, Index, Count);
				return true;
			} catch(Exception ) {
				return false;
			}
		}

		public bool Seek(int Pos) {
			try {
				FS.Seek(Pos, SeekOrigin.Begin);
				return true;
			} catch(Exception ) {
				return false;
			}
		}

		/// <summary>
		/// On failure, for example when reading past the end, Value keeps whatever the caller
		/// passed in.
		/// </summary>
		public bool ReadInt(ref int Value) {
			try {
				Value = BR.ReadInt32();
				return true;
			} catch(Exception ) {
				return false;
			}
		}

		public long Size() {
			try {
				return FS.Length;
			} catch(Exception ) {
				return 0;
			}
		}
	}
}
