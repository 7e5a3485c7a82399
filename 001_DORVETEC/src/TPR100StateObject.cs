/*
 * Holds the polling state for one PR100 device reached over Modbus TCP, and builds each request
 * sent to it. FindMessage reads MessageType and has one of the Find*Message methods fill Message
 * with a Modbus TCP header and body. It then copies the resulting bytes into sentbuffer through
 * TransferToBuffer. NextMessage moves MessageType around a cycle of instant and log requests,
 * skipping trend requests and any log type not due. Each builder looks the device up by ID in
 * TDevMan.DeviceParam.Device, so ID must be set before any call.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;

namespace DORVETEC {
    public class TPR100StateObject {

        public TMessageState MessageState;
        public TConnectionState ConnectionState;
        public TMessageType MessageType;
        public int TrendChannel;
        public DateTime LastRecieved;
        public TcpClient TCP;
        public SocketError Err = SocketError.Success;
        public ZalroVik.TModbusMessage Message;
        /// <summary>
        /// Receive area; TransferToList copies out its first Count bytes, so Count must not exceed
        /// 4096.
        /// </summary>
        public byte[] buffer;
        /// <summary>
        /// Outgoing bytes of the current request, filled by TransferToBuffer from Message.Sent.
        /// </summary>
        public byte[] sentbuffer;
        public int ID;
        public int WaitCount;
        public int TimeOut;
        public int CID = -1;
        public int LastAlarmNo = -1;
        private bool Initialized;

        public TPR100StateObject() {
            Message = new ZalroVik.TModbusMessage();
            ConnectionState = TConnectionState.staDisconnected;
            MessageType = TMessageType.mesInstant;
            buffer = new byte[4096];
            sentbuffer = new byte[32];
            WaitCount = 0;
            TimeOut = 0;

        }

        public void FindInstantMessage(ref ZalroVik.TModbusMessage M) {
            TRDevice Dev = TDevMan.DeviceParam.Device[ID];
            M.Init();
            M.Type = ZalroVik.TModbusConnectionType.modbusTCP;
            M.IP = Dev.IP;
            M.EstimatedResponseTime = 5000;
            M.TRY_COUNT = 1;

            M.RegType = ZalroVik.TRegisterType.Input;

            // Header: transaction id 0, protocol id 0, then length 6, which counts the unit id,
            // function code 4 (read input registers) and the four bytes of start address and
            // quantity.
            M.Add(0x00);
            M.Add(0x00);
            M.Add(0x00);
            M.Add(0x00);
            M.Add(0x00);
            M.Add(0x06);
            M.Add(0x00);
            M.Add(0x04);

            //2008.12.24. 섬도 지원
            if (Dev.Type == ZalroVik.TDeviceType.PR100_SUPER) {
                // Both device types ask for the same range: 1601 registers starting at address
                // 400.
                M.AddShort(400);
                M.AddShort(1601);
            /*2010.09.09 수동으로 상세값 수정시 PR 새로운 상세값 참조 하도록 하기 위해 1601만 읽어옴.
             * 1601도 DATA가 1000번대 이므로 다 가져옴
             * 결론적으로 400 + (1600+1) 바이트 가져옴*/
            } else {
                M.AddShort(400);
                M.AddShort(1601);  //동일
            }
        }

        public void FindLoadParamMessage(ref ZalroVik.TModbusMessage M) {
            TRDevice Dev = TDevMan.DeviceParam.Device[ID];
            M.Init();
            M.Type = ZalroVik.TModbusConnectionType.modbusTCP;
            M.IP = Dev.IP;
            M.EstimatedResponseTime = 5000;
            M.TRY_COUNT = 1;

            M.RegType = ZalroVik.TRegisterType.Input;

            // Length 11 covers unit id, function 16, address, quantity, the byte count and the
            // four data bytes that byte count announces for two registers.
            M.Add(0x00);
            M.Add(0x00);
            M.Add(0x00);
            M.Add(0x00);
            M.Add(0x00);
            M.Add(11);
            M.Add(0x00);
            M.Add(16); //Preset-Single Hold Register

            M.AddShort(100); //address - 40100(Param_Upload) 해당
            M.AddShort(2); //Quantity to Output

            M.Add(0x04); //byte_N (2 * Quantity to output 계산됨)
            M.AddInt(1981); //Input Value

        }

        public bool FindNextChannel() {
            return false;
        }

        public void FindTrendMessage(ref ZalroVik.TModbusMessage M) {
            TRDevice Dev = TDevMan.DeviceParam.Device[ID];
            ZalroVik.TSource Src = Dev.RecordingSource[Dev.LastChannel];
            ZalroVik.TSourceBuffer SBuff = Dev.SourceBuffer(Src.Src);
            M.Init();
            M.Type = ZalroVik.TModbusConnectionType.modbusTCP;
            M.IP = Dev.IP;
            M.EstimatedResponseTime = 5000;
            M.TRY_COUNT = 1;

            M.RegType = ZalroVik.TRegisterType.Input;

            // Length 13 counts unit id, function 100, the three source bytes, year, month, day,
            // minute of day and the trailing 2.
            M.Add(0x00);
            M.Add(0x00);
            M.Add(0x00);
            M.Add(0x00);
            M.Add(0x00);
            M.Add(13);
            M.Add(0x00);
            M.Add(100);
            M.Add((byte)Src.Src.SNo);
            M.Add((byte)Src.Src.CNo);
            M.Add((byte)Src.Src.Type);
            short x = 0;
            DateTime TT = SBuff.LastSetTime;
            M.AddShort((short)TT.Year);
            // Minute of the day of the last time this source's buffer was set, e.g. 14:30 gives 14
            // * 60 + 30 = 870.
            x = (short)(((TT.Hour * 60) + TT.Minute));
            M.Add((byte)TT.Month);
            M.Add((byte)TT.Day);
            M.AddShort(x);
            M.AddShort(2);
        }

        public void FindLogMessage(ref ZalroVik.TModbusMessage M, ZalroVik.TGenericWriterBaseClass RB, int i) {
            TRDevice Dev = TDevMan.DeviceParam.Device[ID];
            int LCount = Dev.LogCount[i];
            int SelectedRecord = RB.RNo;
            M.Init();
            M.Type = ZalroVik.TModbusConnectionType.modbusTCP;
            M.IP = Dev.IP;
            M.EstimatedResponseTime = 5000;
            M.TRY_COUNT = 1;

            M.RegType = ZalroVik.TRegisterType.Input;

            // Log type and log number sent in the request; below index 5 the type is the index
            // itself and the number stays 0.
            byte LNo = 0x00;
            byte LT = (byte)i;

            // Indexes 5 and above all use log type 5 with number i - 5, so i = 7 sends type 5,
            // number 2.
            if (i >= 5) {
                LT = (byte)5;
                LNo = (byte)(i - 7 + 2);

                // Writers tagged 1 step back ten records, clamped to -1 so the value sent below is
                // at least 0; RNo 4 becomes -6, then -1, and 0 is sent.
                if (RB.Tag == 1) {
                    SelectedRecord -= 10;
                    if (SelectedRecord < 0) SelectedRecord = -1;
                }
            }
            M.Add(0x00);
            M.Add(0x00);
            M.Add(0x00);
            M.Add(0x00);
            M.Add(0x00);
            // Length 10: unit id, function 101, type, number, the record index and the 16-bit -1.
            M.Add(10);
            M.Add(0x00);
            M.Add(101);
            M.Add(LT);
            M.Add(LNo);
            // Record numbers go out one-based.
            M.AddInt(SelectedRecord + 1);
            M.AddShort((short)(-1));
        }

        public void FindMessage() {
            TRDevice Dev = TDevMan.DeviceParam.Device[ID];

            if (MessageType == TMessageType.mesInstant) {
                // While the device is in LoadParam, the instant slot sends the parameter upload
                // write instead of the read.
                if (Dev.ParamUpload == TParamUploadState.LoadParam) {
                    FindLoadParamMessage(ref Message);
                } else {
                    FindInstantMessage(ref Message);
                }
            } else if (MessageType == TMessageType.mesTrend) {
                FindTrendMessage(ref Message);
            } else if (((int)MessageType) >= 2) {
                int LogType = (int)MessageType - 2;
                FindLogMessage(ref Message, Dev.Writers[LogType], LogType);
            }

            // Runs after every branch, so sentbuffer always reflects whatever Message now holds.
            TransferToBuffer(Message.Sent);
        }


        public void NextMessage() {
            TRDevice Dev = TDevMan.DeviceParam.Device[ID];
            // Values run 0 to 18; 19 wraps to 0.
            int message = (int)MessageType + 1;
            if (message >= 19) {
                message = 0;
            }

            MessageType = (TMessageType)message;


            if (MessageType == TMessageType.mesInstant) {
            } else if (MessageType == TMessageType.mesTrend) {
                // Trend requests are never chosen; the method recurses straight on to the next
                // value.
                NextMessage();
            } else if (((int)MessageType) >= 2) {
                int LogType = (int)MessageType - 2;
                int LCount = Dev.LogCount[LogType];
                // A log slot is kept only when its count is non-negative and its writer is
                // missing, behind the count or tagged, and, on PR100_SUPER devices, the value is
                // at most 12. Otherwise recursion moves on. At most one value below 2 is the trend
                // type, so a full lap always stops.
                if (!(LCount >= 0 && (Dev.Writers[LogType] == null || Dev.Writers[LogType].RNo < LCount || Dev.Writers[LogType].Tag != 0) && (Dev.Type != ZalroVik.TDeviceType.PR100_SUPER || (int)MessageType <= 12))) {
                    NextMessage();
                }
            } else {
                MessageType = TMessageType.mesInstant;
            }

        }





        /// <summary>
        /// Copies element by element into the fixed 32-byte array; bytes past Data.Count keep
        /// whatever an earlier request left there.
        /// </summary>
        public void TransferToBuffer(List<byte> Data) {

            for (int X = 0; X < Data.Count; X++) {
                sentbuffer[X] = Data[X];
            }
        }

        /// <summary>
        /// Appends to the caller's list rather than replacing its contents.
        /// </summary>
        public void TransferToList(ref List<byte> Data, int Count) {

            for (int X = 0; X < Count; X++) {
                Data.Add(buffer[X]);
            }
        }

    }
}
