/*
 * Builds a one-day report of recorder measurements, one CSV row per second, and zips it.
 * ReadSettings loads the header values and the slot/channel table from Settings.txt, or writes
 * defaults when the file is absent; WriteSettings saves them in the same layout. DosyaOlustur
 * drives the export: ReadOlcumler clears the shared static Olcumler table, then the analog and
 * digital readers fill its rows from binary trend files, and the writer emits rows 0 to 7 for
 * 86400 seconds. Because Olcumler is static and cleared on each export, every export replaces the
 * previous data.
 */
using System;
using System.IO;
using System.Text;
using EASendMail;
using ZalroVik;

namespace LorroBex
{
	internal class T_DRAVIDOR
	{
		/// <summary>
		/// All three folders are joined to file names by plain concatenation, so each must end with
		/// a backslash.
		/// </summary>
		public static string ReadPath = @"\CF Card\Archive\";
		public static string WritePath = @"\CF Card\Archive\";
		public static string SettingsPath = @"\CF Card\Archive\";

		public static string AYARLAR_SANTRALADI = "Santral Ad";
		public static string AYARLAR_UNITENO = "Unite No";
		public static string AYARLAR_GUC = "100000";
		public static int AYARLAR_UNo = 1;
		/// <summary>
		/// One slot/channel pair per measurement; ReadSettings and WriteSettings handle indices 0
		/// to 8.
		/// </summary>
		public static int[] OlcSlot = new int[10];
		public static int[] OlcCh = new int[10];
		/// <summary>
		/// Row = measurement (0 to 8), column = second of the day, computed as minute*60 + sample.
		/// Only the first 1440*60 = 86400 columns are cleared and exported.
		/// </summary>
		public static float[,] Olcumler= new float[9,99400];
		public static int LastSecond;
		public static int LastMinute;
		/// <summary>
		/// XORs each character with key, keeping the low 16 bits; calling it again with the same
		/// key restores the input, since XOR undoes itself.
		/// </summary>
		public string XOREncryptDecrypt(string textToEncrypt, int key)
		{
			StringBuilder inSb = new StringBuilder(textToEncrypt);
			StringBuilder outSb = new StringBuilder(textToEncrypt.Length);
			char c;
			for (int i = 0; i < textToEncrypt.Length; i++)
			{
				c = inSb[i];
				c = (char)(c ^ key);
				outSb.Append(c);
			}
			return outSb.ToString();
		}
		/// <summary>
		/// Seeds LastSecond and LastMinute with the clock when the class is first used.
		/// </summary>
		static T_DRAVIDOR()
		{
			DateTime T1 = DateTime.Now;			
			LastSecond = T1.Second;			
			LastMinute = DateTime.Now.Minute;
		}
		/// <summary>
		/// Zeroes every row for 86400 seconds, so seconds that no file covers export as 0.
		/// </summary>
		private static void InitOlcumler()
		{
			for (int h=0;h<9;h++)
			{
				for (int y=0; y<(1440*60);y++)
				{
					Olcumler[h, y] = 0;
				}
			}
		}
		/// <summary>
		/// Expected layout: name line, unit number line (parsed with Convert.ToInt32, so
		/// non-numeric text throws), power line, then nine "slot;channel;" lines. A short file
		/// makes ReadLine return null and the Split call throw.
		/// </summary>
		public static void ReadSettings()
		{
			string FullName;
			string LLF_Txt = "Settings.txt";


			if(File.Exists(SettingsPath  + LLF_Txt))
			{
				TextReader LLFile = File.OpenText(SettingsPath  + LLF_Txt);
				AYARLAR_SANTRALADI = LLFile.ReadLine();
				FullName = LLFile.ReadLine();
				AYARLAR_UNITENO = FullName;
				AYARLAR_UNo = Convert.ToInt32(FullName);
				AYARLAR_GUC = LLFile.ReadLine();
				string[] strArray;
				string S;


				for (int i = 0; i <9; i++)
				{
					S = LLFile.ReadLine();
					strArray = S.Split(';');
					OlcSlot[i] = Convert.ToInt32(strArray[0]);
					OlcCh[i] = Convert.ToInt32(strArray[1]);
				}

				LLFile.Close();
			}
			else
			{
				AYARLAR_SANTRALADI = "Santral Ad";
				AYARLAR_UNITENO    = "Unite No";
				AYARLAR_UNo = 1;
				AYARLAR_GUC = "100000";

				// Writes the same layout the read branch expects, so the next call takes the read
				// path.
				TextWriter LLFile = File.CreateText(SettingsPath + LLF_Txt);
				LLFile.WriteLine("Santral Ad");
				LLFile.WriteLine("1");
				LLFile.WriteLine("100000");
				OlcSlot[0] = 3;
				OlcCh[0] = 1;
				OlcSlot[1] = 3;
				OlcCh[1] = 2;
				OlcSlot[2] = 3;
				OlcCh[2] = 3;

				OlcSlot[3] = 6;
				OlcCh[3] = 1;
				OlcSlot[4] = 6;
				OlcCh[4] = 2;

				OlcSlot[5] = 9;
				OlcCh[5] = 1;

				OlcSlot[6] = 4;
				OlcCh[6] = 1;
				OlcSlot[7] = 4;
				OlcCh[7] = 2;
				OlcSlot[8] = 4;
				OlcCh[8] = 3;

				string S = "";
				for (int i = 0; i <9; i++)
				{
					S=  OlcSlot[i].ToString("0")+";";
					S +=  OlcCh[i].ToString("0")+";";
					LLFile.WriteLine(S);
				}

				LLFile.Flush();
				LLFile.Close();

				
			}
		}
		/// <summary>
		/// Writes the layout ReadSettings reads. AYARLAR_UNITENO must hold digits, or the next
		/// ReadSettings fails on the integer conversion.
		/// </summary>
		public static void WriteSettings()
		{
			string LLF_Txt = "Settings.txt";


			TextWriter LLFile = File.CreateText(SettingsPath  + LLF_Txt);
			LLFile.WriteLine(AYARLAR_SANTRALADI);
			LLFile.WriteLine(AYARLAR_UNITENO);
			LLFile.WriteLine(AYARLAR_GUC);

			string S = "";
			for (int i = 0; i <9; i++)
			{
				S=  OlcSlot[i].ToString("0")+";";
				S +=  OlcCh[i].ToString("0")+";";
				LLFile.WriteLine(S);
			}

			LLFile.Flush();
			LLFile.Close();


		}
		/// <summary>
		/// Maps the file's rate code to the number of samples stored per one-minute record, e.g.
		/// code 3 gives 30 and code 8 gives 1. Unknown codes fall back to 1.
		/// </summary>
		private static int SampleCount(int SCod)
		{
			switch (SCod)
			{
				case 0:return 10*60;
				case 1:return 2*60;
				case 2:return 1*60;
				case 3:return 1*30;
				case 4:return 1*12;
				case 5:return 1*6;
				case 6:return 1*4;
				case 7:return 1*2;
				case 8:return 1;
				default:return 1;
			}
		}
		private static void ReadAnalogDosya(int SlotNo, int Ind,int KNo, DateTime DT_Sec)
		{
			// The recorder's trend file of the channel; slot and channel numbers count from 0, as in
			// ESource (ARCHIVE's conversion of the old SLOT_n folders keeps n as SNo).
			string FName = TRecorder.FileName(ReadPath, new ESource(TSourceType.srcAIN, SlotNo, Ind), DT_Sec);
			bool DosyaVar;
			DosyaVar = File.Exists(FName);
			if (DosyaVar)
			{
				int T1 = Environment.TickCount;
				FileStream fs = new FileStream(FName, FileMode.Open, FileAccess.Read); //open the database file
				BinaryReader br = new BinaryReader(fs);
				try
				{
					fs.Seek(0,SeekOrigin.Begin);
					// The 16-byte header has two checked pairs: the second value must equal the
					// first plus 99. Otherwise the file is skipped and Olcumler keeps its zeros.
					int Haritalanadi = br.ReadInt32();
					int Slottami = br.ReadInt32();
					if (Slottami != Haritalanadi+99) 
					{
						return;
					}
					int soft = br.ReadInt32();
					int Pasiv2  = br.ReadInt32();
					if (Pasiv2 != soft+99) 
					{
						return;
					}
					float[] Deger = new float[10*60];
					int SampleCount = T_DRAVIDOR.SampleCount(soft);
					DateTime Now2 = new DateTime(2000,1,1,Haritalanadi/60,Haritalanadi % 60,0,0);
					// The first value is the file's starting minute of the day; i advances one
					// minute per record.
					int i = Haritalanadi;
					int RecordLength = SampleCount*4 +  8; // Slot Saat, Sample Arrays
					// This counts bytes, not records. For example, with code 3 a record is 30*4+8
					// = 128 bytes, so from minute 0 the total is 1440*128 = 184320 bytes.
					int RecordCount = (1440-Haritalanadi)*RecordLength;
					// Blocks hold whole records of about 100000 bytes: 100000/128 = 781 records,
					// or 99968 bytes. Since 184320 is not a multiple of that, a second, shorter
					// block is added.
					int MaxBlockLength = 100000 / RecordLength;
					int MaxBlockSize = MaxBlockLength * RecordLength;
					int BlockCount = RecordCount / MaxBlockSize;
					bool TamIndex = false;
					if (BlockCount * MaxBlockSize != RecordCount) {BlockCount++; TamIndex=true;}
					int i2;
					for (int j=0; j < BlockCount; j++)
					{
						// DOSYA DAN OKU				
						fs.Seek(16+j*MaxBlockSize ,SeekOrigin.Begin);
						// Shrinks only the last block. In the example it gets 184320-99968 = 84352
						// bytes = 659 records, and 781+659 = 1440 minutes.
						if (TamIndex & j== BlockCount-1)
						{
							MaxBlockSize = RecordCount - j*MaxBlockSize;
							MaxBlockLength= MaxBlockSize / RecordLength;
						}
						byte[] b = br.ReadBytes(MaxBlockSize);
						// The length check stops at a file that ends early, so a partial day
						// leaves the rest of the row at zero.
						for (i2=0; i2 < MaxBlockLength && (i2 + 1) * RecordLength <= b.Length; i2++) // BLOCK LENGTH = Max Record COUNT
						{	
							int Lslot = BitConverter.ToInt32(b,i2* RecordLength +0);
							for (int s=0; s <SampleCount; s++)
							{
								Deger[s] = BitConverter.ToSingle(b, 4+ i2*RecordLength +s * 4);
								// Only seconds 0 to SampleCount-1 of each minute are filled; with
								// 30 samples, seconds 30 to 59 stay zero.
								Olcumler[KNo,(i * 60) + s] = Deger[s];
							}
							int Llst = BitConverter.ToInt32(b, i2 * RecordLength + SampleCount*4);
							i++;
						}
					}
				}
				finally
				{
					br.Close();
					fs.Close();
				}
			}
		}
		/// <summary>
		/// Reads the same record layout as ReadAnalogDosya, but splits each sample into bit flags
		/// for rows 3 to 5.
		/// </summary>
		private static void ReadDigitalDosya(int SlotNo, DateTime DT_Sec)
		{
			// The recorder keeps one trend file for a slot's digital inputs, the group's bits.
			string FName = TRecorder.FileName(ReadPath, new ESource(TSourceType.srcDIN, SlotNo, 0), DT_Sec);

			bool DosyaVar;
			DosyaVar = File.Exists(FName);
			if (DosyaVar)
			{
				int T1 = Environment.TickCount;
				FileStream fs = new FileStream(FName, FileMode.Open, FileAccess.Read); //open the database file
				BinaryReader br = new BinaryReader(fs);
				try
				{
					fs.Seek(0,SeekOrigin.Begin);
					int Haritalanadi = br.ReadInt32();
					int Slottami = br.ReadInt32();
					if (Slottami != Haritalanadi+99) 
					{
						return;
					}
					int soft = br.ReadInt32();
					int Pasiv2  = br.ReadInt32();
					if (Pasiv2 != soft+99) 
					{
						return;
					}
					float[] Deger = new float[10*60];
					int SampleCount =  T_DRAVIDOR.SampleCount(soft);
					DateTime Now2 = new DateTime(2000,1,1,Haritalanadi/60,Haritalanadi % 60,0,0);
					int i = Haritalanadi;
					int RecordLength = SampleCount*4 +  8; // Slot Saat, Sample Arrays
					int RecordCount = (1440-Haritalanadi)*RecordLength;
					int MaxBlockLength = 100000 / RecordLength;
					int MaxBlockSize = MaxBlockLength * RecordLength;
					int BlockCount = RecordCount / MaxBlockSize;
					bool TamIndex = false;
					if (BlockCount * MaxBlockSize != RecordCount) {BlockCount++; TamIndex=true;}
					int i2;
					for (int j=0; j < BlockCount; j++)
					{
						// DOSYA DAN OKU				
						fs.Seek(16+j*MaxBlockSize ,SeekOrigin.Begin);
						if (TamIndex & j== BlockCount-1)
						{
							MaxBlockSize = RecordCount - j*MaxBlockSize;
							MaxBlockLength= MaxBlockSize / RecordLength;
						}
						byte[] b = br.ReadBytes(MaxBlockSize);
						for (i2=0; i2 < MaxBlockLength && (i2 + 1) * RecordLength <= b.Length; i2++) // BLOCK LENGTH = Max Record COUNT
						{	
							int Lslot = BitConverter.ToInt32(b,i2 * RecordLength + 0);
							for (int s=0; s <SampleCount; s++)
							{
								Deger[s] = BitConverter.ToSingle(b, 4 + i2 * RecordLength+s  * 4);
								// The float is truncated to an integer. Bits 0, 1 and 2 become 0/1
								// values; e.g. 5 gives 1, 0, 1.
								int deg = (int)Deger[s];
								Olcumler[3,(i * 60) + s] = deg & (1 );
								Olcumler[4,(i * 60) + s] = (deg & (2 )) / 2;
								Olcumler[5,(i * 60) + s] = (deg & (4 )) / 4;
							}
							int Llst = BitConverter.ToInt32(b, i2 * RecordLength + SampleCount*4);
							i++;
						}
					}
				}
				finally
				{
					br.Close();
					fs.Close();
				}
			}
		}
		/// <summary>
		/// Clearing must come first, because the readers only overwrite what their files cover.
		/// Slot 2 channels 0 to 2 fill rows 0 to 2, slot 3 channels 0 and 1 fill rows 6 and 7, and
		/// slot 1's digital bits fill rows 3 to 5.
		/// </summary>
		private static void ReadOlcumler(DateTime DT_Sec)
		{
			InitOlcumler();
			for (int i=0; i<3; i++)
			{
				ReadAnalogDosya(2, i,i,DT_Sec);
			}
			for (int i=0; i<2; i++)
			{
				ReadAnalogDosya(3, i,i+6,DT_Sec);
			}
			ReadDigitalDosya(1,DT_Sec);
		}
		public static void DosyaOlustur(DateTime DT_Sec)
		{
			ReadOlcumler(DT_Sec);
			int i, sira;
			int sat= 0;
			string del = ";";

			string TS = "";


			// The CSV and zip names come from the start date, and both files go to WritePath.
			string FName = DT_Sec.ToString("yyyMMdd") + "U01.csv"; 
			string FNameZip = DT_Sec.ToString("yyyMMdd") + "U01.zip"; 

			TextWriter LLFile = File.CreateText(WritePath  + FName);
			TS = "SANTRAL ADI:" + del+ AYARLAR_SANTRALADI + del;LLFile.WriteLine(TS);
			TS = "UNITE NO:"+ del + AYARLAR_UNITENO     +del;LLFile.WriteLine(TS);
			TS = "UNITE KURULU GUCU:"+ del + AYARLAR_GUC          +del;LLFile.WriteLine(TS);
			TS = "TARIH" + del+ "SAAT"+ del+ "SIRA_NO"+ del; 
			TS = TS + "FREKANS_Hz" + del;
			TS = TS + "PSET_MW" + del;
			TS = TS + "AKTIF_MW" + del;
			TS = TS + "PFCO_ON/OFF" + del;
			TS = TS + "MCB_ON/OFF" + del;
			TS = TS + "ISL_MOD" + del;
			TS = TS +"HIZ_EGIMI_%" + del;
			TS = TS +"OLU_BAND_mHz" + del;
			LLFile.WriteLine(TS);

			// The date column is fixed at the start date. Only the time column follows DT_Sec as
			// it advances by one second per row.
			string SaatSn = DT_Sec.ToString("dd.MM.yyyy");

			for (sira=0; sira<86400; sira++)
			{
				i = sira / 864;
				if (sat!=i) 
				{
					sat=i;
				}
				string SaatMn = DT_Sec.ToString("HH:mm:ss");
				TS = 	SaatSn + del+ SaatMn + del+ (sira+1).ToString()+ del; 
				// Row order follows the header: rows 0 to 2 take the first three measurement
				// columns, rows 3 to 5 the flag columns, and rows 6 and 7 the last two.
				TS = TS + Olcumler[0,sira].ToString("0.000") + del;
				TS = TS + Olcumler[1,sira].ToString("0.000") + del;
				TS = TS + Olcumler[2,sira].ToString("0.000") + del;
				TS = TS + Olcumler[3,sira].ToString("0") + del;
				TS = TS + Olcumler[4,sira].ToString("0") + del;
				TS = TS + Olcumler[5,sira].ToString("0") + del;
				TS = TS + Olcumler[6,sira].ToString("0.000") + del;
				TS = TS + Olcumler[7,sira].ToString("0.000") + del;
				LLFile.WriteLine(TS);

				DT_Sec = DT_Sec.AddSeconds(1);
			}
			LLFile.Flush();
			LLFile.Close();

			// Packs the finished CSV into a zip beside it. The writer must be closed first so the
			// whole file is on disk.
			Ionic.Zip.ZipFile OlcumZip = new Ionic.Zip.ZipFile();
			OlcumZip.AddFile(WritePath + FName);
			OlcumZip.Save(WritePath + FNameZip);

		}
	}
}
