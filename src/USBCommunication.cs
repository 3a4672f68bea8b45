using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace PelvoLio
{
    /// <summary>
    /// The link to the USB CAN translator: a device file read and written as fixed 16-byte
    /// reports. Byte 0 is the kind, byte 1 the port (1 or 2), bytes 2-5 the identifier (29 bits,
    /// little-endian), byte 6 the DLC, bytes 7-14 the data (always 8) and byte 15 zero.
    /// </summary>
    public class USBCommunication
    {
        public const byte REPORT_CAN_FRAME = 1;
        public const byte REPORT_INITIALIZE = 2;
        /// <summary>
        /// Bytes 2-5 the acceptance code and bytes 7-10 the mask: a frame passes when
        /// (id &amp; mask) == (code &amp; mask).
        /// </summary>
        public const byte REPORT_FILTER = 3;
        const int REPORT_SIZE = 16;
        const int DBT_DEVICEARRIVAL = 0x8000;
        const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        /// <summary>
        /// Frames received since the form last showed the bus load.
        /// </summary>
        public uint gu32BusLoadCount;
        /// <summary>
        /// Set for each frame received; the form's timer redraws the trees and clears it.
        /// </summary>
        public bool gflUpdate;
        public bool gflLogFileOpen;
        public String sLastLogFileOpen = "";
        public StreamWriter LogWriter;
        public PelvoLio frmMy;

        CANRxTx gcCAN;
        String gsDevicePath = Environment.GetEnvironmentVariable("TRANSLATOR_DEVICE") ?? "/dev/hidraw0";
        FileStream gfsRead;
        FileStream gfsWrite;

        public USBCommunication(ref CANRxTx cCAN)
        {
            gcCAN = cCAN;
        }

        /// <summary>
        /// Opens the translator. Without one the program goes on, and sending does nothing.
        /// </summary>
        public void Startup()
        {
            try
            {
                gfsWrite = new FileStream(gsDevicePath, FileMode.Open, FileAccess.Write, FileShare.ReadWrite);
                gfsRead = new FileStream(gsDevicePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
            catch (Exception)
            {
                fnClose();
                return;
            }
            Thread ReadThread = new Thread(fnReadReports);
            ReadThread.IsBackground = true;
            ReadThread.Start(gfsRead);
        }

        public void Shutdown()
        {
            fnClose();
            if (gflLogFileOpen)
            {
                gflLogFileOpen = false;
                LogWriter.Close();
            }
        }

        void fnClose()
        {
            if (gfsWrite != null)
            {
                gfsWrite.Close();
                gfsWrite = null;
            }
            if (gfsRead != null)
            {
                gfsRead.Close();
                gfsRead = null;
            }
        }

        /// <summary>
        /// Opens the translator again when a device arrives, and closes it when its device file
        /// is gone.
        /// </summary>
        public void OnDeviceChange(Message m)
        {
            if (m.WParam.ToInt32() == DBT_DEVICEARRIVAL)
            {
                fnClose();
                Startup();
                gcCAN.fnBuildFilterRequestMessage();
                fnTxInitializeTranslator();
            }
            else if ((m.WParam.ToInt32() == DBT_DEVICEREMOVECOMPLETE) && (File.Exists(gsDevicePath) == false))
            {
                fnClose();
            }
        }

        /// <summary>
        /// Starts both ports; the translator passes no frames before it.
        /// </summary>
        public void fnTxInitializeTranslator()
        {
            fnTxReport(REPORT_INITIALIZE, 0, 0, 0, new byte[8]);
        }

        public void fnTxReport(byte u8Kind, byte u8Port, uint u32Id, byte u8DLC, byte[] au8Data)
        {
            byte[] au8Report = new byte[REPORT_SIZE];
            au8Report[0] = u8Kind;
            au8Report[1] = u8Port;
            BitConverter.GetBytes(u32Id).CopyTo(au8Report, 2);
            au8Report[6] = u8DLC;
            Array.Copy(au8Data, 0, au8Report, 7, Math.Min(au8Data.Length, 8));
            lock (this)
            {
                if (gfsWrite != null)
                {
                    gfsWrite.Write(au8Report, 0, REPORT_SIZE);
                    gfsWrite.Flush();
                }
            }
        }

        /// <summary>
        /// The read thread: hands each received frame to CANRxTx, counts it, logs it and flags
        /// the form. It ends when the device file ends or is closed.
        /// </summary>
        void fnReadReports(Object oStream)
        {
            FileStream fsRead = (FileStream)oStream;
            byte[] au8Report = new byte[REPORT_SIZE];
            try
            {
                while (true)
                {
                    for (int s32Read = 0; s32Read < REPORT_SIZE; )
                    {
                        int s32Count = fsRead.Read(au8Report, s32Read, REPORT_SIZE - s32Read);
                        if (s32Count == 0)
                        {
                            return;
                        }
                        s32Read += s32Count;
                    }
                    if (au8Report[0] != REPORT_CAN_FRAME)
                    {
                        continue;
                    }
                    stCAN_FRAME stFrame;
                    stFrame.u8Port = au8Report[1];
                    stFrame.u32Id = BitConverter.ToUInt32(au8Report, 2) & 0x1FFFFFFF;
                    stFrame.u16DLC = au8Report[6];
                    stFrame.au8Data = new byte[8];
                    Array.Copy(au8Report, 7, stFrame.au8Data, 0, 8);
                    gcCAN.fnRxMessage(stFrame);
                    gu32BusLoadCount++;
                    if (gflLogFileOpen)
                    {
                        String sLine = DateTime.Now.ToString("HH:mm:ss.fff") + ", " + stFrame.u8Port + ", 0x" + String.Format("{0:X8}", stFrame.u32Id) + ", " + stFrame.u16DLC + ",";
                        for (int i = 0; i < stFrame.u16DLC && i < 8; i++)
                        {
                            sLine += String.Format(" {0:X2}", stFrame.au8Data[i]);
                        }
                        try
                        {
                            LogWriter.WriteLine(sLine);
                        }
                        catch (ObjectDisposedException)
                        {
                            // The form closed the log since the flag was read.
                        }
                    }
                    gflUpdate = true;
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }
}
