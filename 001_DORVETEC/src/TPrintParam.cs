/*
 * Describes a print layout: a header text and twelve areas, each with a name, a content type, a
 * default text and a flag saying whether it is written. TPrintParam's constructor only allocates
 * the areas; Defaults then gives them their standard names and types. Init passes through to each
 * area's Init, which does nothing.
 */
using System;

namespace DORVETEC
{
    public class TPrintArea
    {
        public string Name;
        public TPrintAreaType Type;
        public string Default;
        public bool Write;

        public void Init()
        {

        }

        /// <summary>
        /// Single-area defaults that set no Write flag and use a one-space default text, unlike the
        /// values TPrintParam.Defaults assigns.
        /// </summary>
        public void Defaults()
        {
            Name = "Date And Time";
            Type = TPrintAreaType.areaDateandTime;
            Default = " ";
        }
    }

    public class TPrintParam
    {
        public TPrintArea[] Areas;
        public string Header;


        public TPrintParam()
        {
            // The same constant sizes TGeneralParam.ChannelColors, so a layout and the color table
            // have equal lengths.
            Areas = new TPrintArea[TGeneralParam.MAX_PRINT_AREA_COUNT];
            for (int i = 0; i < TGeneralParam.MAX_PRINT_AREA_COUNT; i++)
            {
                Areas[i] = new TPrintArea();
            }
        }

        public void Init()
        {
            for (int i = 0; i < TGeneralParam.MAX_PRINT_AREA_COUNT; i++)
            {
                Areas[i].Init();
            }
        }

        /// <summary>
        /// Assigns indices 0 to 11 directly, so MAX_PRINT_AREA_COUNT must be at least 12 or this
        /// throws IndexOutOfRangeException. With 12, every area is set, marked for writing and
        /// given an empty default.
        /// </summary>
        public void Defaults()
        {
            Header = "TREND OUTPUT";
            //areaDateandTime,
            Areas[0].Name = "Date";
            Areas[0].Type = TPrintAreaType.areaDateandTime;
            Areas[0].Write = true;
            Areas[0].Default = "";

            //areaOperatorName,
            Areas[1].Name = "Operator Name";
            Areas[1].Type = TPrintAreaType.areaOperatorName;
            Areas[1].Write = true;
            Areas[1].Default = "";


            //areaBatchName,
            Areas[2].Name = "Batch Name";
            Areas[2].Type = TPrintAreaType.areaBatchName;
            Areas[2].Write = true;
            Areas[2].Default = "";


            //areaBatchStart,
            Areas[3].Name = "Batch Start";
            Areas[3].Type = TPrintAreaType.areaBatchStart;
            Areas[3].Write = true;
            Areas[3].Default = "";

            //areaBatchEnd,
            Areas[4].Name = "Batch End";
            Areas[4].Type = TPrintAreaType.areaBatchEnd;
            Areas[4].Write = true;
            Areas[4].Default = "";


            //areaBatchSerialNo,
            Areas[5].Name = "Batch Serial";
            Areas[5].Type = TPrintAreaType.areaBatchSerialNo;
            Areas[5].Write = true;
            Areas[5].Default = "";

            //areaBatchPartNo,
            Areas[6].Name = "Batch Part No";
            Areas[6].Type = TPrintAreaType.areaBatchPartNo;
            Areas[6].Write = true;
            Areas[6].Default = "";

            // The group name gets its own area type, separate from the batch fields above.
            Areas[7].Name = "Group Name";
            Areas[7].Type = TPrintAreaType.areaGroupName;
            Areas[7].Write = true;
            Areas[7].Default = "";

            // Areas 8 to 11 all use the standard-text type and differ only in their names, Tag-1
            // to Tag-4.
            Areas[8].Name = "Tag-1";
            Areas[8].Type = TPrintAreaType.areaStandartText;
            Areas[8].Write = true;
            Areas[8].Default = "";


            Areas[9].Name = "Tag-2";
            Areas[9].Type = TPrintAreaType.areaStandartText;
            Areas[9].Write = true;
            Areas[9].Default = "";


            Areas[10].Name = "Tag-3";
            Areas[10].Type = TPrintAreaType.areaStandartText;
            Areas[10].Write = true;
            Areas[10].Default = "";

            Areas[11].Name = "Tag-4";
            Areas[11].Type = TPrintAreaType.areaStandartText;
            Areas[11].Write = true;
            Areas[11].Default = "";
        }
    }
}
