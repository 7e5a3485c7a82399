/*
 * Declares enumerations for serial port settings, sensor inputs and their tables, linearisation,
 * slot and operation kinds, backup, output, device errors, time protocol fields and CPU types.
 * Members without an explicit value are numbered from 0 in declaration order, so reordering
 * members changes their integers.
 */
#region                       Using directives


#endregion

#region                       Enums

namespace LorroBex
{
	/// <summary>
	/// Members are ordinals, not speeds: baud9600 is 2, so the integer is not the rate itself.
	/// </summary>
	public enum TBaudRate
	{baud2400,
		baud4800,
		baud9600,
		baud19200,
		baud38400,
		baud56000,
		baud115200}

	public enum TParity
	{prtyNone,
		prtyOdd,
		prtyEven}

	public enum TStop
	{stpOne,
		stpTwo,
		stpOnePointFive}

	/// <summary>
	/// Same order as TRTTableNo, so casting between them keeps the sensor: NI_100 and NI100 are
	/// both 4.
	/// </summary>
	public enum TRTTypes
	{PT_50,
		PT_100,
		PT_500,
		PT_1000,
		NI_100,
		NI_200,
		NI_500,
		NI_1000,
		R50,
		R53}

	public enum TRTTableNo
	{PT50,
		PT100,
		PT500,
		PT1000,
		NI100,
		NI200,
		NI500,
		NI1000,
		R50,
		R53,
		/// <summary>
		/// Equals 10, the number of entries before it, so it works as a count or bound.
		/// </summary>
		MAX_RT}

	public enum TTCTypes
	{tcB,
		tcE,
		tcJ,
		tcK,
		tcL,
		tcN,
		tcR,
		tcS,
		tcT,
		tcU,
		tcL2}

	public enum TTCTableNo
	{TYPE_B,
		TYPE_E,
		TYPE_J,
		TYPE_K,
		TYPE_L,
		TYPE_N,
		TYPE_R,
		TYPE_S,
		TYPE_T,
		TYPE_U,
		TYPE_L_V2,
		/// <summary>
		/// Equals 11, the number of entries before it; TYPE_L_V2 lines up with tcL2 at 10.
		/// </summary>
		MAX_TC}

	public enum TAInputType
	{inpTC,inpRT,inpOHM,inpMV,inpMA,
		inpVOLT
	}

	public enum TSensorBreak
	{sbrkLOW,sbrkHIGH}

	public enum TLineerTypes
	{LINEAR,
		SQUAREROOT,
		CUST_TABLE01,
		CUST_TABLE02,
		CUST_TABLE03,
		CUST_TABLE04,
		CUST_TABLE05,
		CUST_TABLE06,
		CUST_TABLE07,
		CUST_TABLE08,
		CUST_TABLE09,
		CUST_TABLE10,
	}

	public enum TModbusType
	{mdbSlave,mdbMaster}

	/// <summary>
	/// Same names as TStop but a different order: two is 2 here while stpTwo is 1.
	/// </summary>
	public enum NStopBits
	{one,onePointFive,two}

	public enum NHandshake
	{none = 0,XonXoff = 1,CtsRts = 2,DsrDtr = 3}

	public enum NParity
	{none = 0,odd = 1,even = 2,mark = 3,space = 4}

	public enum HSOutput
	{online = 1,handshake = 2,gate = 3,none = 0}

	public enum Tured
	{tuRED_STOP,tuRED_START}

	public enum TSlotType
	{cEMPTY,cAIN,cRELAY,cDOUT,cDIN,cDINV2,
		cMATHD,cMATHA,cMODBUS,cAINS,cAOUT,cINOUT,
		cUNKNOWN
	}

	public enum TOperations
	{opCalibration,opChannel,opDevice,opDisplay,
		opArchiveConf
	}

	public enum TBackupType
	{buSync,buFlood}

	public enum TBackupPeriod
	{bpOneDay,bpOneWeek,bpOneMonth}

	public enum TOutCalType
	{Low,High}

	public enum TDeviceErrors {Disk,RTC,IO,WATCHDOG,count}

	internal enum TDirection {Left,Right,Up,Down}

	public enum TSyncDirection
	{syncDeviceToDisk,syncDiskToDevice}

	public enum TAOUTType {outCurrent,outVoltage}

	public enum TRealTimePeriod
	{rtcMinute,rtcHour,rtcDay,
		rtcWeek,rtcMonth,rtcCustom
	}

	public enum _Mode
	{SymmetricActive,SymmetricPassive,Client,
		Server,Broadcast,Unknown
	}

	public enum _Stratum
	{Unspecified,PrimaryReference,SecondaryReference,
		Reserved
	}

	public enum _LeapIndicator
	{NoWarning,LastMinute61,LastMinute59,Alarm}

	public enum TCPUType {cpu270,cpu320,cpuTEGRA2,cpuIMX6}
}

#endregion
