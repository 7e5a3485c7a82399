/*
 * Shared value types used for status tracking: a network adapter snapshot, and enums for
 * connection and message states, log and message kinds, and the stages of a parameter upload.
 */
namespace DORVETEC
{
    /// <summary>
    /// Snapshot of one network interface: its name, its IP address as a string, and its operational
    /// status.
    /// </summary>
    public struct AdapterStatus
    {
        public string name;
        public string ip;
        public System.Net.NetworkInformation.OperationalStatus status;
    }

    public enum TConnectionState
    {
        staDisconnected,
        staDisconnecting,
        staDisconnectionFail,
        staConnected,
        staConnecting,
        staConnectionFail
    }

    internal enum TEPR100LogType
    {
        logAlarm = 0,
        logDigital = 1,
        logTotalizer = 2,
        logInstrument = 3,
        logOperator = 4,
        logBatch1 = 5,
        logBatch2 = 6,
        logBatch3 = 7,
        logBatch4 = 8,
        logBatch5 = 9,
        logBatch6 = 10,
        logBatch7 = 11,
        logBatch8 = 12,
        logBatch9 = 13,
        logBatch10 = 14,
        logBatch11 = 15,
        logBatch12 = 16,
        logBatch13 = 17,
        logBatch14 = 18,
        logBatch15 = 19,
        logBatch16 = 20,
        /// <summary>
        /// Equals 21, one past logBatch16, so it counts the log types above it and can size an
        /// array indexed by them.
        /// </summary>
        logTypeCount = 21
    }

    internal enum TLOGTab
    {
        tabServer,
        tabSQL,
        tabTCP,
        tabFTP
    }

    public enum TMessageState
    {
        staIdle,
        staSent,
        staSending,
        staSendingFail,
        staRecieved,
        staRecieving,
        staRecievingFail
    }

    public enum TMessageType
    {
        mesInstant,
        mesTrend,
        mesAlarm,
        mesDINLog,
        mesTOTLog,
        mesILog,
        mesOLog,
        logBatch1,
        logBatch2,
        logBatch3,
        logBatch4,
        logBatch5,
        logBatch6,
        logBatch7,
        logBatch8,
        logBatch9,
        logBatch10,
        logBatch11,
        logBatch12,
        /// <summary>
        /// Has the implicit value 19. The four batch entries after it take 20 to 23.
        /// </summary>
        mesCount,
        logBatch13,
        logBatch14,
        logBatch15,
        logBatch16
    }

    /// <summary>
    /// The recorder form sets SendFile when a configuration goes out and UploadFirmware when a
    /// firmware folder is picked. noUpload is the default value 0.
    /// </summary>
    public enum TParamUploadState
    {
        noUpload,
        SendFile,
        LoadParam,
        UploadFirmware
    }
}
