/*
 * Declares the integer-coded choices used across the program: log and record kinds, device models,
 * network, Modbus and sample-rate settings, signal source kinds, alarm, PID and profile modes,
 * sync and backup modes, and screen kinds. Each enum either fixes its members' numbers explicitly
 * or takes them by position starting at 0.
 */
using System.Windows.Forms;
namespace ZalroVik
{
    /// <summary>
    /// recANY is -1, which sits outside the 0–4 range of the real log kinds.
    /// </summary>
    public enum TLogStatus
    {
        recANY = -1,
        recAlarm = 0,
        recTotal = 1,
        recDigital = 2,
        recILOG = 3,
        recOLOG = 4,

    }
    /// <summary>
    /// colCOUNT holds 2, between the device models, and PR100_SUPER is placed after it at 4, so the
    /// numbers do not run in list order.
    /// </summary>
    public enum TDeviceType
    {
        PR100 = 0,
        PR200 = 1,
        colCOUNT = 2,
        ProDisplay = 3,
        PR100_SUPER = 4

    }
    public enum TIPType
    {
        ipDHPC=0,
        ipManual=1
    }
    public enum TTOTPeriod
    {
        perSecond = 0,
        perMinute = 1,
        perHour = 2
    }
    public enum TFilterStyle
    {
        fltrInstantaneous=0,
        fltrAverage=1,
        fltrMin=2,
        fltrMax=3
    }
    public enum TLanguage
    {
        langTurkish=0,
        langEnglish=1
    }

    /// <summary>
    /// Unnumbered enums below take values from declaration order starting at 0, so inserting a
    /// member in the middle shifts the value of every later member.
    /// </summary>
    public enum TDirection
    {
        Left=0,Right=1, Up=2, Down=3
    }

    public enum TGraphType
    {
        graphHorizontal,
        graphVertical,
        graphCircular
    }
    public enum TGraphDirection
    {
        graphLeft,
        graphRight
    }


    public enum TOnOff
    {
        opOFF,
        opON
    }

    /// <summary>
    /// Two spellings of the same words hold different numbers: cjNO is 0 while cjNo is 10, and the
    /// cjExternal and cjInternal group starts at 10 instead of continuing from 5.
    /// </summary>
    public enum TCJType
    {
        cjNO=0,
        cjCONSTANT=1,
        cjINTERNAL=2,
        cjEXTERNAL=3,
        cjCHANNELCJ=4,
        cjCHANNEL=5,
        cjNo=10,
        cjExternal=11,
        cjInternal=12
    }

    /// <summary>
    /// Shares the member name recANY and its value -1 with TLogStatus; because each enum is its own
    /// type, references must be qualified.
    /// </summary>
    public enum TRecordStatus
    {
        recANY=-1,
        recYES,
        recNO
    }
    public enum TModbusConnectionType
    {
        NoConnection,
        modbusTCP,
        modbus485
    }
    /// <summary>
    /// Input is the last member with value 7, after the seven numeric formats 0–6.
    /// </summary>
    public enum TRegisterType
    {
        regShort, regUnsignedShort, regInteger, regUnsignedInteger, regLong, regUnsignedLong,
                        regFloat, Input
    }
    public enum TFunctionCode
    {
        fun03,fun04
    }
    public enum TSampleRate
    {
        s100ms, s500ms, s1sec, s2sec, s5sec, s10sec, s15sec, s30sec, s1min
    }
    /// <summary>
    /// Numbered without gaps from srcEMPTY at -1 through SRC_TOT at 54; the explicit values keep
    /// each member's number fixed if entries are reordered.
    /// </summary>
    public enum TSourceType
    {
        srcEMPTY=-1,
        srcREALTIME=0,
        srcMATHDIGITAL=1,
        srcMATHDIGITALFAULT=2,
        srcMATHANALOG=3,
        srcMATHANALOGALARMA=4,
        srcMATHANALOGALARMB=5,
        srcMATHANALOGFAULT=6,
        srcMATHTOT=7,
        srcMODBUSANALOG=8,
        srcMODBUSANALOGFAULT=9,
        srcMODBUSANALOGALARMA=10,
        srcMODBUSANALOGALARMB=11,
        srcMODBUSTOT=12,
        srcPROFILE=13,
        srcPID=14,
        srcAIN=15,
        srcAINALARMA=16,
        srcAINALARMB=17,
        srcAINFAULT=18,
        srcAINTOT=19,
        srcRELAY=20,
        srcDIN=21,
        srcDOUT=22,
        srcAOUT=23,
        srcAOUTFAULT=24,
        srcCOUNT=25,
        srcAOUTRELAY=26,
        srcAINSALARMA=27,
        srcAINSALARMB=28,
        srcAINSFAULT=29,
        srcAINSTOT=30,
        srcAINS=31,
        srcSTORAGE=32,
        srcGROUP=33,
        srcALARM = 34,
        srcMODBUSDIGITAL = 35,
        srcMODBUSDIGITALFAULT = 36,
        cPREV = 37,
        SRC_AI_RTD = 38,
        SRC_AI_FRQ = 39,
        SRC_AI_RES = 40,
        SRC_AI_VIRTUAL = 41,
        SRC_AI_MATH = 42,
        SRC_AI_MGA = 43,
        SRC_D_OR = 44,
        SRC_D_PLS = 45,
        SRC_D_DINT = 46,
        SRC_SYSERR = 47,
        SRC_MODERR = 48,
        SRC_DINT = 49,
        SRC_DINT_OR = 50,
        SRC_DINT_PLS = 51,
        SRC_DINT_DINT = 52,
        SRC_AINT = 53,
        SRC_TOT = 54
        };
    public enum TDAType
    {
        srcDAANY=-1,
        srcDIGITAL=0,
        srcANALOG,
        srcTOTAL
    }
    public enum TIOType
    {
        srcIOANY = -1,
        srcINPUT,
        srcOUTPUT
    }
    /// <summary>
    /// slrOFF holds 0 and the alarm kinds run 1–4 in declaration order.
    /// </summary>
    public enum TAlarmType
    {
        slrOFF,
        alrLOW,
        alrHIGH,
        alrRATELOW,
        alrRATEHIGH
    }
    public enum TPIDOutType
    {
        outAUTO,
        outMANUAL
    }
    public enum TPIDSetType
    {
        setInternal,setExternal
    }
    public enum TModbusResult
    {
        mrOK,mrNORESPONSE,mrERROR
    }
    public enum TSyncType
    {
        syncComplete,
        syncUpToDate,
        syncFromDate
    }
    public enum TControlForm
    {
        formForward,
        formReverse
    }
    public enum TPowerOnOptions
    {
        ponContinue,
        ponSuspend,
        ponStop,
        ponRestart
    }
    public enum TProfileState
    {
        profileStop,
        profileRunning,
        profileSuspend
    }
    public enum TBackupType
    {
        buSync,
        buFlood
    }
    public enum TScreenType
    {
        scrTrend, scrBar, scrDigital, scrOverview, scrAlarm, scrTotalizer, scrILog, scrOLog, scrDINLog, scrDigital2, scrBatch
    }
}
