/*
 * Defines the serializable parameter blocks and their defaults: database connection settings,
 * general settings with print layouts, channel colors and drawing options, four TCP ports, and
 * twelve named groups. Each constructor allocates and fills its arrays, so a new object is usable
 * without further calls.
 */
using System.Drawing;
using System;
using ZalroVik;

namespace DORVETEC
{
    //********************************************************************
    [Serializable]
    public class TSQLParam : MyBlock, MyBlockInterface
    {
        public string Name;
        public string UserName;
        public string Password;
        public string LabName;
        public int Frequency;


        public TSQLParam()
        {
            Name = "TCP:dbhost01.example\\RECORDERDB";
            UserName = "recorder_user";
            Password = "<password>";
            LabName = "AUDITSOLO";
            Frequency = 15;
        }
        public string DatabaseName()
        {
            return "ELBISTAN";
        }
        /// <summary>
        /// Built from DatabaseName(), so the two names always change together.
        /// </summary>
        public string DatabaseFileName()
        {
            return "File" + DatabaseName();
        }
    }
    //*******************************************************************
    //*******************************************************************
    [Serializable]
    public class TGeneralParam : MyBlock, MyBlockInterface
    {
        public const int MAX_PRINT_AREA_COUNT = 12;
        public const int MAX_PRINT_PARAMS = 8;
        public TWorkingMode WorkingMode;
        public string ServerPath;
        public ZalroVik.TLanguage Lang;
        public TPrintParam[] PrintParams;
        public int[] ChannelColors;
        public TDrawingOptions DrawingOptions;
        /// <summary>Where the device search sends its query: every recorder of the network by default.</summary>
        public string SearchAddress = "255.255.255.255";

        public TGeneralParam()
        {
            // Order matters: sub-objects and arrays are allocated first because Default() and
            // Init() index into them. Default() runs after Lang is set to Turkish, so a new object
            // ends up with English.
            DrawingOptions = new TDrawingOptions();
            // One color per print area, 12 in all, matching the number of areas in each
            // TPrintParam.
            ChannelColors = new int[MAX_PRINT_AREA_COUNT];
            ZalroVik.TUtils.DefeaultColors(ref ChannelColors, Color.White);
            Lang = ZalroVik.TLanguage.langTurkish;
            PrintParams = new TPrintParam[MAX_PRINT_PARAMS];
            for (int i = 0; i < MAX_PRINT_PARAMS; i++)
            {
                PrintParams[i] = new TPrintParam();
            }
            Default();
            Init();
        }
        public void Init()
        {
            for (int i = 0; i < MAX_PRINT_PARAMS; i++)
            {
                PrintParams[i].Init();
            }
            DrawingOptions.Init();
        }
        /// <summary>
        /// Resets language, working mode, every print layout and the drawing options, then sets a
        /// black background, a white foreground and a trace width of 1.
        /// </summary>
        public void Default()
        {
            Lang = ZalroVik.TLanguage.langEnglish;
            WorkingMode = TWorkingMode.modeServer;
            for (int i = 0; i < MAX_PRINT_PARAMS; i++)
            {
                PrintParams[i].Defaults();
            }
            DrawingOptions.Default();
            // Colors are stored as ARGB ints rather than Color values.
            DrawingOptions.FBackground = Color.Black.ToArgb();
            DrawingOptions.FForeground = Color.White.ToArgb();
            DrawingOptions.TraceWidth = 1;
        }
    }
    //*******************************************************************
    //*******************************************************************
    [Serializable]
    public class TTCPPort
    {
        public string Name;
        public string IPAddress;

        public TTCPPort(string N, string IP)
        {
            Name = N;
            IPAddress = IP;
        }
        /// <summary>
        /// Leaves Name and IPAddress null.
        /// </summary>
        public TTCPPort()
        {

        }
    }
    [Serializable]
    public class TPortParam : MyBlock, MyBlockInterface
    {
        /// <summary>
        /// Fixed at four entries; the constructor names them Port 1 to Port 4, each with address
        /// 0.0.0.0.
        /// </summary>
        public const int MAX_PORT = 4;
        public TTCPPort[] Items;
        public TPortParam()
        {
            Items = new TTCPPort[MAX_PORT];
            for (int i = 0; i < MAX_PORT; i++)
            {
                Items[i] = new TTCPPort("Port " + (i + 1).ToString(), "0.0.0.0");
            }
        }
    }
    //*******************************************************************
    public class TLocalSettings
    {
        public const int MAX_CHANNEL = 12;
        public const int MAX_GROUP = 12;
        public TGroup[] Groups;

        public TLocalSettings()
        {
            Groups = new TGroup[MAX_GROUP];
            for (int i = 0; i < Groups.Length; i++)
            {
                // Each group is built with MAX_GROUP (12) as its size argument and named GROUP- 1
                // to GROUP- 12.
                Groups[i] = new TGroup(MAX_GROUP);
                Groups[i].Name = "GROUP- " + (i + 1);
            }
        }
    }
}
