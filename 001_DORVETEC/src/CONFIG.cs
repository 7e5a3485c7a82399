using System;
using System.Xml.XPath;

namespace DORVETEC
{
    /// <summary>
    /// Working modes
    /// </summary>
    public enum TWorkingMode
    {
        /// <summary>
        /// Relies on default numbering, modeServer is 0, so an unset value reads as server.
        /// </summary>
        modeServer,
        modeClient
    }

    /// <summary>
    /// Where we get synchronization information
    /// </summary>
    public enum TSycnConnection
    {
        syncDISK,
        syncFTP
    }

    /// <summary>
    /// Type of printed areas
    /// </summary>
    public enum TPrintAreaType
    {
        /// <summary>
        /// Values are set explicitly, so persisted or configured area types depend on these
        /// numbers; renumbering or reordering members would change what existing settings mean.
        /// </summary>
        areaNotUsed=0,
        areaDateandTime=1,
        areaGroupName=2,
        areaBatchName=3,
        areaBatchStart=4,
        areaBatchEnd=5,
        areaBatchSerialNo=6,
        areaBatchPartNo=7,
        areaOperatorName=8,
        areaStandartText=9
    }

}
