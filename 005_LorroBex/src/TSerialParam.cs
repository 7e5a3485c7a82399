/*
 * Holds the Modbus serial link settings as enums plus a device address and mode, and converts the
 * enums into the numeric baud rate and the System.IO.Ports Parity and StopBits values a serial
 * port needs.
 */
using System.IO.Ports;

namespace LorroBex
{
    public class TSerialParam
    {
        public TBaudRate BaudRate;
        public TParity ParityBit;
        public TStop Stop;
        public int Adres;
        public TModbusType ModbusType;

        /// <summary>
        /// Factory defaults: address 1, master mode, 38400 baud, even parity, one stop bit.
        /// </summary>
        public void Default()
        {
            Adres = 1;
            ModbusType = TModbusType.mdbMaster;
            BaudRate = TBaudRate.baud38400;
            ParityBit = TParity.prtyEven;
            Stop = TStop.stpOne;
        }

        public void Init()
        {
        }

        /// <summary>
        /// Maps the enum to its bit rate. An unrecognized value falls back to 38400, matching
        /// Default, so an out-of-range setting still yields a usable rate.
        /// </summary>
        public int GetBaudRate()
        {
            switch (BaudRate)
            {
                case TBaudRate.baud2400:
                    return 2400;
                case TBaudRate.baud4800:
                    return 4800;
                case TBaudRate.baud9600:
                    return 9600;
                case TBaudRate.baud19200:
                    return 19200;
                case TBaudRate.baud38400:
                    return 38400;
                case TBaudRate.baud56000:
                    return 56000;
                case TBaudRate.baud115200:
                    return 115200;
                default:
                    return 38400;
            }
        }

        /// <summary>
        /// Unmatched values fall back to Parity.Even, the Default choice; Mark and Space parity are
        /// never produced.
        /// </summary>
        public Parity GetParity()
        {
            switch (ParityBit)
            {
                case TParity.prtyNone:
                    return Parity.None;
                case TParity.prtyOdd:
                    return Parity.Odd;
                case TParity.prtyEven:
                    return Parity.Even;
                default:
                    return Parity.Even;
            }
        }

        /// <summary>
        /// Unmatched values give StopBits.One, so StopBits.None is never returned.
        /// </summary>
        public StopBits GetStop()
        {
            switch (Stop)
            {
                case TStop.stpOne:
                    return StopBits.One;
                case TStop.stpOnePointFive:
                    return StopBits.OnePointFive;
                case TStop.stpTwo:
                    return StopBits.Two;
                default:
                    return StopBits.One;
            }
        }

    }
}
