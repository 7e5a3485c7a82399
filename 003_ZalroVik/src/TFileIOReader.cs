/*
 * Reads raw bytes and 32-bit integers from a file at chosen offsets, through a BinaryReader over a
 * read-only FileStream. Open creates both and must succeed before Read, Seek, ReadInt or Size are
 * called; Close releases them. FileShare.ReadWrite lets other handles keep the file open for
 * writing meanwhile.
 */
using System;
using System.IO;
using ZalroVik;

namespace ZalroVik
{
  public class TFileIOReader
  {
      string FileName;

      FileStream FS;
      BinaryReader BR;
      public void Init()
      {
      }

      public TFileIOReader()
      {
          Init();
      }

      public TFileIOReader(string FN)
      {
          Open(FN);
      }

      // file open
      public bool Open(string FN)	
      {
          FileName = FN;
          // A missing file returns false and creates no stream or reader.
          if(!File.Exists(FileName)) 
              return false;

          FS = new FileStream(FN, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
          BR = new BinaryReader(FS);
          return true;

      }

      // file close
      public bool Close()
      {
          try{
                BR.Close();
                FS.Close();
                return true; 
             }
          catch(Exception) {
                return false; 
             }
      }

      // read data(Byte)
      public bool Read(byte[] BUFFER, int Count)
      {
          BR.Read(BUFFER, 0, Count);
          return true;
      }

      public bool Read(byte[] BUFFER, int Index, int Count)
      {
	      BR.Read(BUFFER, Index, Count);
	      return true;
      }

      public bool Seek(int Pos)
      {
          FS.Seek(Pos, SeekOrigin.Begin);
          return true;
      }

      public bool ReadInt(ref int Value)
      {
          // Reads four bytes at the current position as a little-endian Int32 and advances the
          // position by four.
          Value = BR.ReadInt32();
	      return true;
      }

      public long Size()
      {
	      return FS.Length;
      }

    };
}
