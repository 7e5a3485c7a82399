using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ZalroVik;

namespace DORVETEC
{
    /// <summary>
    /// One recorder of the list: its address, tag, type, admin password and adapter (saved), and
    /// what the polling has learnt of it (not saved). Its data is kept in its own folder under the
    /// data folder: the copy of its archive (Archive/: logs, trend files, param.xml).
    /// </summary>
    public class TRDevice
    {
        public string IP = "0.0.0.0";
        public string Tag = "";
        public string Password = "";
        public int Aktif;
        public int TCPPort;
        public TDeviceType Type = TDeviceType.PR200;

        [XmlIgnore] public int ID;
        [XmlIgnore] public bool TCPCom;
        [XmlIgnore] public bool ParamLoaded;
        [XmlIgnore] public string Version = "---";
        [XmlIgnore] public int ModelNumber;
        [XmlIgnore] public TParamUploadState ParamUpload = TParamUploadState.noUpload;
        [XmlIgnore] public int firmwareSend;
        [XmlIgnore] public int confSend;
        [XmlIgnore] public string FirmwareDirectory = "";
        /// <summary>The newest record number of each of the recorder's logs, from its instant values.</summary>
        [XmlIgnore] public int[] LogCount = new int[(int)TEPR100LogType.logTypeCount];
        /// <summary>The copies of the recorder's logs, filled from the log pages it sends.</summary>
        [XmlIgnore] public TGenericWriterBaseClass[] Writers = new TGenericWriterBaseClass[(int)TEPR100LogType.logTypeCount];
        /// <summary>The recorder's sources in the layout of its value block, and those it records.</summary>
        [XmlIgnore] public TSourceGroup[,] SourceGroups;
        [XmlIgnore] public TSource[] RecordingSource = new TSource[0];
        [XmlIgnore] public int LastChannel;
        /// <summary>The configuration date of the parameters the layout was built from.</summary>
        [XmlIgnore] public long ConfigurationDate;

        /// <summary>The recorder's folder, with a closing separator.</summary>
        public string MainDirectory()
        {
            return TDevMan.DataPath() + (ID + 1).ToString("000") + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// The address of a file on the recorder's FTP server, logged in as ADMIN with the admin
        /// password when there is one.
        /// </summary>
        public string FtpUrl(string Target)
        {
            return "ftp://" + (Password == "" ? "" : "ADMIN:" + Uri.EscapeDataString(Password) + "@") + IP + "/" + Target;
        }

        /// <summary>The copy of the recorder's archive, with a closing separator.</summary>
        public string ArchiveDirectory()
        {
            return MainDirectory() + "Archive" + Path.DirectorySeparatorChar;
        }

        public TParam PR100Param
        {
            get { return TParam.Read(ArchiveDirectory() + "Param.xml"); }
        }

        public TParam PR200Param
        {
            get { return PR100Param; }
        }

        /// <summary>
        /// Opens the copies of the recorder's logs: alarms, digital changes, totals, instrument
        /// and operator events, and the batches of its groups.
        /// </summary>
        public void CreateWriters()
        {
            Directory.CreateDirectory(ArchiveDirectory());
            Writers[0] = Writer<TAlarm>("ALARM");
            Writers[1] = Writer<TAlarm>("DLOG");
            Writers[2] = Writer<TTot>("TOTLOG");
            Writers[3] = Writer<ZalroVik.TILog>("ILOG");
            Writers[4] = Writer<TOLog>("OLOG");
            for (int i = 5; i < Writers.Length; i++)
                Writers[i] = Writer<TBatch>("BATCH_" + (i - 5));
        }

        private TGenericWriterBaseClass Writer<T>(string Name) where T : MyGenericRecord, new()
        {
            ZalroVik.TGenericFile<T> F = new ZalroVik.TGenericFile<T>();
            F.FileName = ArchiveDirectory() + Name;
            F.MAX_RECORD_COUNT = 10000;
            F.Init();
            return F;
        }

        /// <summary>
        /// The minute buffer of a recorded source, or null when it is not in the layout.
        /// </summary>
        public TSourceBuffer SourceBuffer(ESource S)
        {
            if (!TSourceManager.IsReachable(ref SourceGroups, S)) return null;
            TSourceGroup G = SourceGroups[(int)S.Type, S.SNo];
            if (G.Buffers == null) G.CreateBuffers();
            if (!G.Buffers[S.CNo].Created) G.Buffers[S.CNo].CreateBuffers();
            return G.Buffers[S.CNo];
        }

        /// <summary>
        /// The groups of each card type, and of slot 0, in the recorder's own order: source type,
        /// the Param.xml element that lists its channels, and A(nalog), D(igital) or T(otal).
        /// </summary>
        private static readonly Dictionary<string, string[]> SlotGroups = new Dictionary<string, string[]>
        {
            { "cAIN", new[] { "srcAIN AIN A", "srcAINALARMA AINAlarm1 D", "srcAINALARMB AINAlarm2 D", "srcAINFAULT AINFault D", "srcAINTOT AINTOT T" } },
            { "cAINS", new[] { "srcAINS AINS A", "srcAINSALARMA AINSAlarm1 D", "srcAINSALARMB AINSAlarm2 D", "srcAINSFAULT AINSFault D", "srcAINSTOT AINSTOT T" } },
            { "cRELAY", new[] { "srcRELAY Relay D" } },
            { "cDOUT", new[] { "srcDOUT DOUT D" } },
            { "cDIN", new[] { "srcDIN DIN D" } },
            { "cDINV2", new[] { "srcDIN DIN D" } },
            { "cINOUT", new[] { "srcDIN DIN D", "srcDOUT DOUT D" } },
            { "cAOUT", new[] { "srcAOUT AOUT A", "srcAOUTFAULT AOUTFault D", "srcAOUTRELAY AOUTRelay D" } },
            { "", new[] { "srcREALTIME RTCSources D", "srcMATHANALOG MathAnalog A", "srcMATHANALOGALARMA MathAlarm1 D",
                "srcMATHANALOGALARMB MathAlarm2 D", "srcMATHANALOGFAULT MathAnalogFault D", "srcMATHTOT MathTOT T",
                "srcMATHDIGITAL MathDigital D", "srcMATHDIGITALFAULT MathDigitalFault D", "srcMODBUSANALOG ModbusAnalog A",
                "srcMODBUSANALOGALARMA ModbusAlarm1 D", "srcMODBUSANALOGALARMB ModbusAlarm2 D",
                "srcMODBUSANALOGFAULT ModbusAnalogFault D", "srcMODBUSTOT ModbusTOT T", "srcPID PID A", "srcPROFILE Profile A" } }
        };

        /// <summary>
        /// Builds the layout of the recorder's value block from the Param.xml in its archive copy,
        /// and the channels it records (analog channels with recording on, and a digital card whose
        /// first channel records), each starting where its local trend file ends.
        /// </summary>
        public void LoadSources()
        {
            XmlDocument X = new XmlDocument();
            X.Load(ArchiveDirectory() + "Param.xml");
            XmlNodeList Slots = X.SelectNodes("/TParam/Slot/TSlot");
            TSourceGroup[,] SG = null;
            TSourceManager.CreateSourceGroups(ref SG, Slots.Count);
            List<TSource> Rec = new List<TSource>();
            for (int k = 0; k < Slots.Count; k++)
            {
                string[] Groups;
                if (SlotGroups.TryGetValue(Slots[k]["Type"].InnerText, out Groups))
                    foreach (string G in Groups) AddGroup(SG, Slots[k], G, k, Rec);
            }
            foreach (string G in SlotGroups[""]) AddGroup(SG, X.DocumentElement, G, 0, Rec);
            XmlElement Date = X.DocumentElement["ConfigurationDate"];
            ConfigurationDate = Date == null ? 0 : long.Parse(Date.InnerText);
            SourceGroups = SG;
            LastChannel = 0;
            foreach (TSource S in Rec)
                SourceBuffer(S.Src).LastSetTime = TRecorder.FindLastSetTime(ArchiveDirectory(), S, DateTime.Now);
            RecordingSource = Rec.ToArray();
        }

        private static void AddGroup(TSourceGroup[,] SG, XmlNode Parent, string Spec, int Slot, List<TSource> Rec)
        {
            string[] F = Spec.Split(' ');
            XmlElement List = Parent[F[1]];
            if (List == null) return;
            TSourceGroup G = new TSourceGroup(F[1]);
            G.Type = (TSourceType)Enum.Parse(typeof(TSourceType), F[0]);
            G.Slot = Slot;
            G.DAType = F[2] == "A" ? TDAType.srcANALOG : F[2] == "T" ? TDAType.srcTOTAL : TDAType.srcDIGITAL;
            G.Sources = new TSource[List.ChildNodes.Count];
            G.CC = G.Sources.Length;
            for (int i = 0; i < G.Sources.Length; i++)
            {
                XmlNode N = List.ChildNodes[i];
                TSource S = new TSource();
                S.Src = new ESource(G.Type, Slot, i);
                if (N["Name"] != null) S.Name = N["Name"].InnerText;
                if (N["Recording"] != null) S.Recording = (TOnOff)Enum.Parse(typeof(TOnOff), N["Recording"].InnerText);
                if (N["SampleRate"] != null) S.SampleRate = (TSampleRate)Enum.Parse(typeof(TSampleRate), N["SampleRate"].InnerText);
                if (S.Recording == TOnOff.opON && (G.DAType == TDAType.srcANALOG || (G.Type == TSourceType.srcDIN && i == 0)))
                    Rec.Add(S);
                G.Sources[i] = S;
            }
            SG[(int)G.Type, Slot] = G;
        }

        /// <summary>
        /// The remote configuration: the recorder's param.xml kept in its archive copy is what is
        /// sent; there is none until it was copied from the recorder or chosen by the user.
        /// </summary>
        public bool Configure()
        {
            if (File.Exists(ArchiveDirectory() + "param.xml") || File.Exists(ArchiveDirectory() + "Param.xml"))
                return true;
            TUtils.Message(TUtils.Lang("Konfigürasyon dosyası yok", "There is no configuration file"));
            return false;
        }
    }
}
