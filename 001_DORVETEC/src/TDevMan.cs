using System;
using System.IO;

namespace DORVETEC
{
    /// <summary>
    /// The program's settings: the general ones (language, working mode, server path, printing),
    /// the network adapters, the SQL server and the recorder list, each an XML file. The general
    /// and adapter settings belong to this computer; in server mode the SQL settings and the
    /// recorder list are in the local data folder, in client (normal) mode in the server's shared
    /// data folder (GeneralParam.ServerPath).
    /// </summary>
    public class TDevMan
    {
        public static TGeneralParam GeneralParam;
        public static TSQLParam SQLParam;
        public static TPortParam PortParam;
        public static TDeviceParam DeviceParam;

        /// <summary>This computer's folder for the program: settings, logs, and data in server mode.</summary>
        public static string LocalFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "DORVETEC");

        public static string SettingsPath()
        {
            return LocalFolder + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Where the recorders' data is kept, with a closing separator.
        /// </summary>
        public static string DataPath()
        {
            if (GeneralParam != null && GeneralParam.WorkingMode == TWorkingMode.modeClient && !string.IsNullOrEmpty(GeneralParam.ServerPath))
                return GeneralParam.ServerPath.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            return SettingsPath();
        }

        public static void LoadParams()
        {
            Directory.CreateDirectory(LocalFolder);
            GeneralParam = MyBlock.LoadFromFile<TGeneralParam>(SettingsPath() + "General.xml");
            PortParam = MyBlock.LoadFromFile<TPortParam>(SettingsPath() + "Port.xml");
            SQLParam = MyBlock.LoadFromFile<TSQLParam>(DataPath() + "SQL.xml");
            DeviceParam = MyBlock.LoadFromFile<TDeviceParam>(DataPath() + "Device.xml");
            for (int i = 0; i < DeviceParam.Device.Length; i++)
                DeviceParam.Device[i].ID = i;
            ZalroVik.TUtils.UtilsLang = GeneralParam.Lang;
        }

        public static void SaveParams()
        {
            GeneralParam.WriteToFile<TGeneralParam>();
            PortParam.WriteToFile<TPortParam>();
            SQLParam.WriteToFile<TSQLParam>();
            DeviceParam.WriteToFile<TDeviceParam>();
        }
    }
}
