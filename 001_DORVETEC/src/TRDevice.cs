using System;
using System.IO;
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

        /// <summary>The recorder's folder, with a closing separator.</summary>
        public string MainDirectory()
        {
            return TDevMan.DataPath() + (ID + 1).ToString("000") + Path.DirectorySeparatorChar;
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
            return G.Buffers[S.CNo];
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
