/*
 * Answers Modbus RTU requests as a slave on a Win32 serial port. Configure stops any running
 * listener, reopens the port with the new settings and starts CheckPort on a background thread.
 * That thread reads one frame at a time, hands it to ProcessMessage and then purges the port
 * buffers. ProcessMessage drops frames that are short, fail the CRC or carry another unit address.
 * It answers function 3 from TRegister, accepts function 16 only for one fixed write, and sends an
 * exception reply for anything else.
 */
using System;
using System.Collections.Generic;
using ZalroVik;
using System.Threading;

namespace LorroBex
{
	public class TNativeSlave
	{
		public IntPtr hComm;
		public int port;
		NParity parity;
		NStopBits stopBits;
		int dataBits;
		int baudRate;
		uint inQueue;
		uint outQueue;

		public byte[] sentBuffer;
		public byte[] recieveBuffer;
		public System.Threading.Thread Com;
		public bool Stop;
		public bool Started;
		int address;

		TModbusMessage Message = new TModbusMessage();

		public static void ErrorMessage(int Address, int Function, int ErrorCode, List<byte> Message)
		{
			Message.Clear();
			Message.Add((byte)Address);
			Message.Add((byte)(Function + 0x80));
			Message.Add((byte)ErrorCode);
		}

		public void ProcessMessage()
		{
			int ErrorCode = 0;
			
			// Eight bytes is the smallest frame parsed here: address, function, four header bytes
			// and two CRC bytes.
			if (Message.Recieved.Count < 8)
				return;
			int rAddress = Message.Recieved[0];
			// Frames failing the CRC, or not addressed to TDevMan.Param.SerialParam.Adres, get no
			// reply at all.
			if ((CheckCRC(Message.Recieved) == false) || (rAddress != TDevMan.Param.SerialParam.Adres))
				return;
			byte crcB = 0;
			byte crcL = 0;
			int Function = Message.Recieved[1];
			int Adress = Message.Recieved[2] * 256 + Message.Recieved[3];
			int No_of_Registers = Message.Recieved[4] * 256 + Message.Recieved[5];

			if (Function == 16)
			{
				// For two registers this is 2*2+9 = 13 bytes: seven header bytes, four data bytes
				// and the CRC.
				if (Message.Recieved.Count == 2 * No_of_Registers + 9)
				{
					int cnt = Message.Recieved[6];

					if (Adress == 82 && No_of_Registers == 2 && cnt == 4)
					{
						// BitConverter reads the four data bytes at offset 7 in the platform's
						// byte order. The reply echoes the first six request bytes.
						int val = BitConverter.ToInt32(Message.Recieved.ToArray(), 7);
						TDevMan.TotReset = val;
						Message.Sent.Clear();
						for (int i = 0; i < 6; i++)
							Message.Sent.Add(Message.Recieved[i]);
					}
					else
						ErrorCode = 0x02;
				}
				else
					ErrorCode = 0x02;
			}
			else if (Function == 3)
			{
				// Reads may cover register addresses 0 to 2000 only; anything else gets exception
				// code 2.
				if (No_of_Registers <= 0 || Adress < 0 || Adress + No_of_Registers - 1 > 2000)
					ErrorCode = 0x02;
				else
				{
					Message.Sent.Clear();
					Message.Sent.Add(Message.Recieved[0]);
					Message.Sent.Add(Message.Recieved[1]);
					Message.Sent.Add((byte)(No_of_Registers * 2));
					int Counter = 0;
					int StartIdx = 0;                   
					do
					{
						byte[] Temp = TRegister.Register(Adress + Counter, ref StartIdx, false);
						int Per = Temp.Length / 2;
						// Words of Temp go out last word first and high byte first, starting
						// StartIdx words in. With a 4-byte Temp and StartIdx 0 the bytes are sent
						// as Temp[3], Temp[2], Temp[1], Temp[0]. Counter counts words sent, so the
						// loop can stop partway through one Temp.
						for (int i = StartIdx; i < Per; i++)
						{
							Message.Sent.Add(Temp[(Per - i - 1) * 2 + 1]);
							Message.Sent.Add(Temp[(Per - i - 1) * 2]);
							Counter++;
							if (Counter >= No_of_Registers)
								break;
						}
					} while (Counter < No_of_Registers);
				}
			}
			else
				ErrorCode = 0x01;

			// ErrorMessage replaces whatever Sent held with the three-byte exception reply.
			if (ErrorCode > 0)
				ErrorMessage(rAddress, Function, ErrorCode, Message.Sent);
			
			// The CRC is appended low byte first, as Modbus RTU requires.
			crcB = (byte)CRC(Message.Sent, 1);
			crcL = (byte)CRC(Message.Sent, 0);
			Message.Sent.Add(crcL);
			Message.Sent.Add(crcB);
			WriteVector(Message.Sent);
		}

		public void CheckPort()
		{
			while (!Stop)
			{
				Message.Recieved.Clear();
				uint Len = Read();
				for (int i = 0; i < Len; i++)
					Message.Recieved.Add(recieveBuffer[i]);
				ProcessMessage();
				// Purging after each exchange discards bytes that arrived meanwhile, so they are
				// not joined onto the next frame.
				ClearBuffers();              
			}
		}

		public TNativeSlave()
		{
			hComm = new IntPtr(-1);
			port = 2;
			parity = NParity.even;
			stopBits = NStopBits.one;
			dataBits = 8;
			baudRate = 38400;
			inQueue = 256;
			outQueue = 256;
			sentBuffer = new byte[inQueue];
			recieveBuffer = new byte[outQueue];
		}

		public void Configure(int PortNumber, int Baud, NParity Parity, int DataBits, NStopBits StopBits, int Address)
		{
			Stop = true;
			ClosePort();
			if (Com != null && Com.IsAlive)
				Com.Join();
			Started = false;
			
			port = PortNumber;
			baudRate = Baud;
			parity = Parity;
			dataBits = DataBits;
			stopBits = StopBits;
			address = Address;

			OpenPort();
			ApplySettings();
			Stop = false;
			if (hComm != new IntPtr(-1))
			{
				Com = new System.Threading.Thread(CheckPort);
				Com.IsBackground = true;
				Com.Priority = System.Threading.ThreadPriority.AboveNormal;
				Started = true;
				Com.Start();
			}
		}

		public void Close()
		{
			Stop = true;
			if (Started)
			{
				ClosePort();
				Started = false;
			}
			// ClosePort returns at once when the handle is already -1, so this second call does
			// nothing after the first.
			ClosePort();
		}

		private string PortName()
		{
			switch (port)
			{
				case 1: return "COM1:";
				case 2: return "COM2:";
				default: return "COM1:";
			}
		}

		private bool CheckCRC(List<byte> Data)
		{
			// A CRC run over an intact frame, including its own CRC sent low byte then high,
			// leaves zero in both bytes.
			return ((CRC(Data, 0) == 0) & (CRC(Data, 1) == 0));
		}
        
		public UInt16 CRC(List<byte> Data, int what)
		{
			UInt16 i;
			UInt16 j;
			// Modbus CRC-16: start at 0xFFFF and use the reflected polynomial 0xA001. The what
			// argument selects the high byte (1) or the low byte (any other value).
			UInt16 CRC_reg = 0xFFFF;
    
			for (int c1 = 0; c1 < Data.Count; c1++)
			{
				j = (UInt16)Data[c1];
				CRC_reg ^= j;
				for (int c2 = 0; c2 < 8; c2++)
				{
					i = (UInt16)(CRC_reg & 0x01);
					CRC_reg >>= 1;
					if (i == 1)
						CRC_reg ^= 0xA001;
				}
			}
			if (what == 1)
				return (UInt16)((UInt16)(CRC_reg & 0xFF00) / 256);
			return (UInt16)(CRC_reg & 0x00FF);
		}

		public bool IsOpen()
		{
			IntPtr TempHandle = Win32Com.CreateFile(PortName(), Win32Com.GENERIC_READ | Win32Com.GENERIC_WRITE, 0,
								IntPtr.Zero, Win32Com.OPEN_EXISTING, 0, IntPtr.Zero);
			// True when the port cannot be opened exclusively, for example while this instance's
			// own handle holds it.
			if (TempHandle == new IntPtr(-1))
				return true;
			Win32Com.CloseHandle(TempHandle);
			return false;
		}

		public int ClosePort()
		{
			if (hComm == new IntPtr(-1))
				return 0;
			Win32Com.CloseHandle(hComm);
			hComm = new IntPtr(-1);
			return 1;
		}

		public int OpenPort()
		{
			if (hComm != new IntPtr(-1))
				return 0;
			hComm = Win32Com.CreateFile(PortName(), Win32Com.GENERIC_READ | Win32Com.GENERIC_WRITE, 0,
								IntPtr.Zero, Win32Com.OPEN_EXISTING, 0, IntPtr.Zero);
			if (hComm == new IntPtr(-1))
				return 0;
			return 1;
		}

		public int SetRTS(bool State)
		{
			if (TDevMan.CPUType != TCPUType.cpuIMX6)
			{
				if (State)
					Win32Com.EscapeCommFunction(hComm, Win32Com.SETRTS);
				else
					Win32Com.EscapeCommFunction(hComm, Win32Com.CLRRTS);
			}
			return 1;
		}

		public int ApplySettings()
		{
			Win32Com.COMMTIMEOUTS TimeOut;
			Win32Com.DCB Dcb;

			if (hComm == IntPtr.Zero)
				return 0;
			if (!Win32Com.SetupComm(hComm, inQueue, outQueue))
				return 0;
			// A 15 ms gap between bytes ends a read, which is how one request frame is separated
			// from the next.
			TimeOut.ReadIntervalTimeout = 15;
			TimeOut.ReadTotalTimeoutMultiplier = uint.MaxValue;
			TimeOut.ReadTotalTimeoutConstant = uint.MaxValue;
			TimeOut.WriteTotalTimeoutMultiplier = 0;
			TimeOut.WriteTotalTimeoutConstant = 1000;
			if (!Win32Com.SetCommTimeouts(hComm, ref TimeOut))
				return 0;
            
			Dcb = new Win32Com.DCB();
			if (!Win32Com.GetCommState(hComm, ref Dcb))
				return 0;
			if (TDevMan.CPUType != TCPUType.cpuIMX6)
				Dcb.init(parity == NParity.odd || parity == NParity.even, false, false, 0, false, false, false,
					false, 0);
			else
				Dcb.init(parity == NParity.odd || parity == NParity.even, false, false, 0, false, false, false,
					false, 0x3);
			Dcb.BaudRate = baudRate;
			Dcb.ByteSize = (byte)dataBits;
			Dcb.Parity = (byte)parity;
			Dcb.StopBits = Win32Com.ONESTOPBIT;
			Dcb.XoffChar = 0;
			Dcb.XonChar = 1;
			Dcb.XoffLim = 2;
			Dcb.XonLim = 4;
			if (!Win32Com.SetCommState(hComm, ref Dcb))
				return 0;
			return 1;
		}

		public int WriteVector(List<byte> Sent)
		{
			UInt32 Error = 0;
			UInt32 len = (UInt32)Sent.Count;

			// sentBuffer only grows; len limits WriteFile to the current message.
			if (Sent.Count > sentBuffer.Length)
				sentBuffer = new byte[Sent.Count];
			for (int i = 0; i < Sent.Count; i++)
				sentBuffer[i] = Sent[i];
			if (TDevMan.CPUType != TCPUType.cpuIMX6)
				SetRTS(true);
			Win32Com.WriteFile(hComm, sentBuffer, len, out Error, IntPtr.Zero);
			if (TDevMan.CPUType != TCPUType.cpuIMX6)
				SetRTS(false);
			return 0;
		}

		public uint Read()
		{
			UInt32 len = 256;
			UInt32 Error = 0;

			Win32Com.ReadFile(hComm, recieveBuffer, len, out Error, IntPtr.Zero);
			return Error;
		}

		public void ClearBuffers()
		{
			Win32Com.PurgeComm(hComm, Win32Com.PURGE_RXCLEAR | Win32Com.PURGE_RXABORT | Win32Com.PURGE_TXCLEAR | Win32Com.PURGE_TXABORT);
		}
	}
}
