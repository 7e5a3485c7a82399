/*
 * Writes raw bytes and 32-bit integers to a file at chosen offsets, through a BinaryWriter over a
 * write-only FileStream. Open creates any missing parent directory, then the stream and writer,
 * and must succeed before Write, Seek, WriteInt or Size are called; Close releases both.
 * OpenOrCreate keeps existing content, so writes overwrite bytes in place rather than truncating
 * the file. FileShare.ReadWrite lets a reader hold the same file open.
 */
using System;
using System.IO;
using System.Threading;
using ZalroVik;


namespace ZalroVik
{
    public class TFileIOWriter
    {
      string FileName;

      FileStream FS;
      BinaryWriter BW;

      public void Init()
      {
      }

      public TFileIOWriter()
      {
          Init();
      }

      public TFileIOWriter(string FN)
      {
          Open(FN);
      }

      // file open
      public bool Open(string FN)	
      {
    	  int retry_count = 3, i=0;
    	  while(i < retry_count) {
    		  try {
                  FileName = FN;
                  // Path.GetDirectoryName is empty for a bare file name, so no directory is
                  // created in that case.
                  if(!string.IsNullOrEmpty(Path.GetDirectoryName(FN)) && !Directory.Exists(Path.GetDirectoryName(FN))) {
                      Directory.CreateDirectory(Path.GetDirectoryName(FN));
                  }
	              
	              FS = new FileStream(FN, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite);
	              BW = new BinaryWriter(FS);
	              return true;
    		  } catch(Exception e) {
                  /* if last retry throw exception */
                  if (i+1 < retry_count) {
    	              // A failure on the first or second attempt waits 50 ms and retries; a
    	              // failure on the third attempt is rethrown.
    	              Thread.Sleep(50);
    	              i++;
    	              continue;
                  }
                  throw e;
    		  }
          }
          return false;
      }

      // file close
      public bool Close()
      {
          try {
	          BW.Close();
	          FS.Close();
	          return true;
          }
          catch(Exception) {
	          return false;
          }
      }
	
      // write data(Byte)
      public bool Write(byte[] BUFFER, int Count)
      {
	    	BW.Write(BUFFER, 0, Count);
	        return true;
      }

      public bool Seek(int Pos)
      {
	        FS.Seek(Pos, SeekOrigin.Begin);
	        return true;
      }

      public long Size()
      {
	        return FS.Length;
      }

      public bool WriteInt(int Value)
      {
	        BW.Write(Value);
	        return true;
      }
    };
}
