// Stands in for the FTDI D2XX managed wrapper (FTD2XX_NET.FTDI) over the FTDI USB driver:
// a PC with no FTDI device attached. Only the members the program calls.
namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS { FT_OK, FT_INVALID_HANDLE, FT_DEVICE_NOT_FOUND, FT_DEVICE_NOT_OPENED, FT_IO_ERROR }

        public class FT_DATA_BITS { public const byte FT_BITS_8 = 8; }
        public class FT_STOP_BITS { public const byte FT_STOP_BITS_1 = 0; }
        public class FT_PARITY { public const byte FT_PARITY_NONE = 0; }
        public class FT_FLOW_CONTROL { public const ushort FT_FLOW_NONE = 0x0000; }

        public class FT_DEVICE_INFO_NODE { public string Description = ""; }

        // No device is ever attached, so nothing can be opened.
        public bool IsOpen { get; private set; }

        FT_STATUS Opened() => IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_OPENED;

        public FT_STATUS GetNumberOfDevices(ref uint devcount) { devcount = 0; return FT_STATUS.FT_OK; }

        // Fills the caller's array with as many devices as are attached: none.
        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist) =>
            devicelist == null ? FT_STATUS.FT_INVALID_HANDLE : FT_STATUS.FT_OK;

        public FT_STATUS OpenByDescription(string description) { IsOpen = false; return FT_STATUS.FT_DEVICE_NOT_FOUND; }

        public FT_STATUS Close() { IsOpen = false; return FT_STATUS.FT_OK; }

        public FT_STATUS GetRxBytesAvailable(ref uint rxQueue) { rxQueue = 0; return Opened(); }

        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead) { numBytesRead = 0; return Opened(); }

        public FT_STATUS Write(string dataBuffer, int numBytesToWrite, ref uint numBytesWritten) { numBytesWritten = 0; return Opened(); }

        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten) { numBytesWritten = 0; return Opened(); }

        public FT_STATUS SetRTS(bool enable) => Opened();
        public FT_STATUS SetDTR(bool enable) => Opened();
        public FT_STATUS SetBaudRate(uint baudRate) => Opened();
        public FT_STATUS SetTimeouts(uint readTimeout, uint writeTimeout) => Opened();
        public FT_STATUS SetDataCharacteristics(byte dataBits, byte stopBits, byte parity) => Opened();
        public FT_STATUS SetFlowControl(ushort flowControl, byte xon, byte xoff) => Opened();

        public FT_STATUS GetModemStatus(ref byte modemStatus) { modemStatus = 0; return Opened(); }
    }
}
