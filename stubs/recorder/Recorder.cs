// Stand-in for a network recorder as DORVETEC sees it: no recorder hardware or program runs here.
// It builds its sources from a Param.xml with LorroBex's own TSourceInit, keeps its logs and trend
// files with ZalroVik's writers, answers UDP "WHOYOUARE" with ZalroVik's TUDPClient, and answers
// DORVETEC's requests on TCP port 502, computing each reply with ZalroVik's encoders:
//   function 4 (address 400)   the value block of TSourceManager.WriteToBuffer, after a byte count
//   function 16 (100 = 1981)   writes its Param.xml into its archive, where its FTP server serves it
//   function 100               trend minutes as TRecorder.ReadFile gives them
//   function 101               a page of log records: start, count, the records
//
//   recorder.exe ADDRESS FOLDER [VALUE]
// FOLDER is the recorder's disk (its archive is FOLDER/Archive, with the UpdateParam and Update folders
// that configurations and programs are sent to; serve FOLDER over FTP). Without an
// Archive/Param.xml there, one is written with a digital card in slot 1 and two recorded math
// channels. Every analog channel that records reads VALUE (default 42.5); its trend holds the last
// three whole minutes at that value, and its alarm and operator logs one and two records.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Serialization;
using LorroBex;
using ZalroVik;

class Recorder
{
    static TParam P;
    static readonly XmlSerializer Xml = new XmlSerializer(typeof(TParam));

    static void Main(string[] Args)
    {
        ZalroVik.TUtils.MainPathDirectorty = Path.GetFullPath(Args[1]) + "/";
        float Value = Args.Length > 2 ? float.Parse(Args[2], System.Globalization.CultureInfo.InvariantCulture) : 42.5f;
        string CF = ZalroVik.TUtils.ArchivePath() + "Param.xml";
        Directory.CreateDirectory(ZalroVik.TUtils.ArchivePath() + "UpdateParam");
        Directory.CreateDirectory(ZalroVik.TUtils.ArchivePath() + "Update");
        if (File.Exists(CF))
            P = TParam.LoadFromFile(CF, Xml);
        else
        {
            P = new TParam();
            P.DeviceTag = "REC-STANDIN";
            P.DeviceType = TDeviceType.PR200;
            P.ConfigurationDate = DateTime.Now.Ticks;
            P.Slot[0].Type = TSlotType.cDIN;
            P.MathAnalog[0].Name = "LEVEL";
            P.MathAnalog[1].Name = "FLOW";
            P.MathAnalog[0].Recording = P.MathAnalog[1].Recording = TOnOff.opON;
            WriteParam();
        }
        TDevMan.Param = P;
        TSourceInit.AssignSourceGroups();
        TSourceInit.AssignValues();
        TSourceManager.Version = 1203;
        TRecorder.Init();

        TAlarms.Init();
        TDINLogs.Init();
        TTotMan.Init();
        ZalroVik.TILogMan.Init();
        TOLogMan.Init();
        TBatchMan.Init();
        TAlarm A = new TAlarm { Date = DateTime.Now.ToOADate(), Def = "LEVEL HIGH" };
        TAlarms.AddAlarm(ref A);
        for (int i = 0; i < 2; i++)
        {
            TOLog O = new TOLog { Date = DateTime.Now.ToOADate(), Operator = "ADMIN", Def = "LOGIN " + i };
            TOLogMan.AddOLog(ref O);
        }
        TSourceManager.SourceGroups[(int)TSourceType.srcDIN, 0].Sources[2].PV = 1;

        foreach (TSourceGroup G in TSourceManager.SourceGroups)
        {
            if (G.DAType != TDAType.srcANALOG || G.Sources == null) continue;
            for (int c = 0; c < G.Sources.Length; c++)
            {
                if (G.Sources[c].Recording != TOnOff.opON) continue;
                G.Sources[c].PV = Value;
                DateTime Minute = DateTime.Now.Date.AddMinutes(Math.Max(0, (int)DateTime.Now.TimeOfDay.TotalMinutes - 3));
                for (; Minute.AddMinutes(1) <= DateTime.Now; Minute = Minute.AddMinutes(1))
                {
                    TSourceBuffer SB = G.Buffers[c];
                    if (!SB.Created) SB.CreateBuffers();
                    for (int i = 0; i < SB.Buffer.Length; i++) SB.Buffer[i] = Value;
                    SB.TransferDate = Minute;
                    SB.BufferReady = true;
                    TRecorder.FlushChannelBufferFromTCP(ZalroVik.TUtils.ArchivePath(), G.Sources[c], ref SB);
                }
            }
        }

        new TUDPClient { Tag = P.DeviceTag }.SetIP(Args[0], true);
        TcpListener L = new TcpListener(IPAddress.Parse(Args[0]), 502);
        L.Start();
        Console.WriteLine("recorder stand-in " + P.DeviceTag + " on " + Args[0] + ":502");
        while (true)
        {
            TcpClient C = L.AcceptTcpClient();
            new Thread(() => Serve(C)) { IsBackground = true }.Start();
        }
    }

    static void WriteParam()
    {
        using (FileStream F = File.Create(ZalroVik.TUtils.ArchivePath() + "Param.xml"))
            Xml.Serialize(F, P);
    }

    static void Serve(TcpClient C)
    {
        try
        {
            NetworkStream N = C.GetStream();
            byte[] Q = new byte[260];
            while (true)
            {
                Read(N, Q, 0, 6);
                Read(N, Q, 6, (Q[4] << 8) | Q[5]);
                TSocketBuffer R = new TSocketBuffer();
                for (int i = 0; i < 4; i++) R.Add(Q[i]);
                R.AddShort(0);
                R.Add(Q[6]);
                R.Add(Q[7]);
                int Error = Answer(Q, R);
                if (Error != 0)
                {
                    R.Count = 7;
                    R.Add((byte)(Q[7] | 0x80));
                    R.Add((byte)Error);
                }
                R.data[4] = (byte)((R.Count - 6) >> 8);
                R.data[5] = (byte)(R.Count - 6);
                N.Write(R.data, 0, R.Count);
            }
        }
        catch (Exception) { }
        C.Close();
    }

    static void Read(NetworkStream N, byte[] B, int O, int Count)
    {
        while (Count > 0)
        {
            int R = N.Read(B, O, Count);
            if (R <= 0) throw new IOException("closed");
            O += R;
            Count -= R;
        }
    }

    static int Answer(byte[] Q, TSocketBuffer R)
    {
        switch (Q[7])
        {
            case 4:
                byte[] Table = new byte[(TModbusTable.EndAddress - TModbusTable.StartAddress) * 2 + 2];
                TSourceManager.WriteToBuffer(Table);
                R.Add((byte)Table.Length);
                Array.Copy(Table, 0, R.data, R.Count, Table.Length);
                R.Count += Table.Length;
                return 0;
            case 16:
                if (ZalroVik.TUtils.TakeShort(ref Q, 8) != 100 || ZalroVik.TUtils.TakeInt32(ref Q, 13) != 1981) return 2;
                WriteParam();
                for (int i = 8; i < 12; i++) R.Add(Q[i]);
                return 0;
            case 100:
                ESource S = new ESource((TSourceType)Q[10], Q[8], Q[9]);
                DateTime D = new DateTime(ZalroVik.TUtils.TakeShort(ref Q, 11), Q[13], Q[14]);
                return TRecorder.ReadFile(S, D, ZalroVik.TUtils.TakeShort(ref Q, 15), ZalroVik.TUtils.TakeShort(ref Q, 17), R);
            case 101:
                int Start = ZalroVik.TUtils.TakeInt32(ref Q, 10);
                switch (Q[8])
                {
                    case 0: return Page(TAlarms.Filer, Q, Start, R);
                    case 1: return Page(TDINLogs.Filer, Q, Start, R);
                    case 2: return Page(TTotMan.Filer, Q, Start, R);
                    case 3: return Page(ZalroVik.TILogMan.Filer, Q, Start, R);
                    case 4: return Page(TOLogMan.Filer, Q, Start, R);
                    default: return Q[9] < TBatchMan.Files.Length ? Page(TBatchMan.Files[Q[9]], Q, Start, R) : 2;
                }
        }
        return 1;
    }

    /// <summary>The records from Start on that fit in one reply.</summary>
    static int Page<T>(TGenericFile<T> F, byte[] Q, int Start, TSocketBuffer R) where T : MyGenericRecord, new()
    {
        int Size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(T));
        int Count = Math.Max(0, Math.Min(F.RNo - Start + 1, (R.data.Length - 20) / Size));
        R.Add(Q[8]);
        R.Add(Q[9]);
        R.AddInt(Start);
        R.AddShort((short)Count);
        T[] Records = new T[Count];
        for (int i = 0; i < Count; i++) Records[i] = new T();
        if (Count > 0 && !F.Read(Records, Start, Count, false)) return 4;
        foreach (T Rec in Records)
        {
            ZalroVik.TUtils.SerializeExactEx(Rec, R.data, R.Count);
            R.Count += Size;
        }
        return 0;
    }
}
