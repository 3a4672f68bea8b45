// Stand-in for the USB CAN translator and the devices on its two CAN buses: hardware that can't
// be had here. It speaks the translator's 16-byte reports on standard input and output, so that
// socat can put it behind a pseudo-terminal that TRANSLATOR_DEVICE names. Once initialized it
// sends the bus file's frames every 100 ms through each port's receive filter, and each device of
// the bus file answers the tool's requests from its own state. One line per step goes to standard
// error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace TranslatorStandIn
{
    class stDEVICE
    {
        public byte u8Port;
        public byte u8Address;
        public byte[] au8NAME;
        /// <summary>Hardware, application major and minor, boot major and minor.</summary>
        public byte[] au8Versions;
        /// <summary>0 boot loader, 1 application.</summary>
        public byte u8Mode;
        public bool flErased;
        public SortedDictionary<uint, byte> Memory = new SortedDictionary<uint, byte>();
    }

    static class Program
    {
        const byte TOOL_ADDRESS = 0xF9;
        static Stream gsOut;
        static bool gflInitialized;
        static bool[] aflFilterSet = new bool[3];
        static uint[] au32Code = new uint[3];
        static uint[] au32Mask = new uint[3];
        static List<byte[]> gaBusFrames = new List<byte[]>();
        static List<stDEVICE> gaDevices = new List<stDEVICE>();

        static int Main(string[] args)
        {
            fnLog("stand-in for the USB CAN translator and the devices on its buses; no hardware is used.");
            fnReadBusFile(args[0]);
            gsOut = Console.OpenStandardOutput();
            Stream sIn = Console.OpenStandardInput();
            Thread BusThread = new Thread(fnSendBusFrames);
            BusThread.IsBackground = true;
            BusThread.Start();
            byte[] au8Report = new byte[16];
            while (true)
            {
                for (int s32Read = 0; s32Read < 16; )
                {
                    int s32Count = sIn.Read(au8Report, s32Read, 16 - s32Read);
                    if (s32Count <= 0)
                    {
                        return 0;
                    }
                    s32Read += s32Count;
                }
                fnReport(au8Report);
            }
        }

        static void fnLog(String sLine)
        {
            Console.Error.WriteLine("translator stand-in: " + sLine);
        }

        static byte fnHex(String s)
        {
            return Convert.ToByte(s.Trim(), 16);
        }

        /// <summary>
        /// F,port,identifier,DLC,data bytes: a frame sent every 100 ms. D,port,source address,
        /// NAME (8 bytes),hardware,application major,minor,boot major,minor,mode: a device.
        /// Numbers in hex; '#' starts a comment line.
        /// </summary>
        static void fnReadBusFile(String sPath)
        {
            foreach (String sLine in File.ReadAllLines(sPath))
            {
                String[] asField = sLine.Split(',');
                if (asField[0] == "F")
                {
                    byte[] au8Report = new byte[16];
                    au8Report[0] = 1;
                    au8Report[1] = fnHex(asField[1]);
                    BitConverter.GetBytes(Convert.ToUInt32(asField[2], 16)).CopyTo(au8Report, 2);
                    au8Report[6] = fnHex(asField[3]);
                    for (int i = 0; i < au8Report[6]; i++)
                    {
                        au8Report[7 + i] = fnHex(asField[4 + i]);
                    }
                    gaBusFrames.Add(au8Report);
                }
                else if (asField[0] == "D")
                {
                    stDEVICE stDevice = new stDEVICE();
                    stDevice.u8Port = fnHex(asField[1]);
                    stDevice.u8Address = fnHex(asField[2]);
                    stDevice.au8NAME = asField.Skip(3).Take(8).Select(fnHex).ToArray();
                    stDevice.au8Versions = asField.Skip(11).Take(5).Select(fnHex).ToArray();
                    stDevice.u8Mode = fnHex(asField[16]);
                    gaDevices.Add(stDevice);
                }
            }
            fnLog(gaBusFrames.Count + " bus frames and " + gaDevices.Count + " devices read from " + sPath + ".");
        }

        /// <summary>
        /// Hands a frame from the bus to the tool when the translator is initialized and the
        /// port's receive filter passes it.
        /// </summary>
        static void fnToTool(byte[] au8Report)
        {
            byte u8Port = au8Report[1];
            uint u32Id = BitConverter.ToUInt32(au8Report, 2);
            if (!gflInitialized || !aflFilterSet[u8Port] || ((u32Id & au32Mask[u8Port]) != (au32Code[u8Port] & au32Mask[u8Port])))
            {
                return;
            }
            lock (gsOut)
            {
                gsOut.Write(au8Report, 0, 16);
                gsOut.Flush();
            }
        }

        static void fnSendBusFrames()
        {
            while (true)
            {
                Thread.Sleep(100);
                foreach (byte[] au8Report in gaBusFrames)
                {
                    fnToTool(au8Report);
                }
            }
        }

        static void fnReport(byte[] au8Report)
        {
            byte u8Port = au8Report[1];
            if (au8Report[0] == 2)
            {
                gflInitialized = true;
                fnLog("initialized, both ports started.");
            }
            else if ((au8Report[0] == 3) && (u8Port >= 1) && (u8Port <= 2))
            {
                aflFilterSet[u8Port] = true;
                au32Code[u8Port] = BitConverter.ToUInt32(au8Report, 2);
                au32Mask[u8Port] = BitConverter.ToUInt32(au8Report, 7);
                fnLog(String.Format("port {0} receive filter: code 0x{1:X8}, mask 0x{2:X8}.", u8Port, au32Code[u8Port], au32Mask[u8Port]));
            }
            else if ((au8Report[0] == 1) && gflInitialized)
            {
                uint u32Id = BitConverter.ToUInt32(au8Report, 2);
                byte[] au8Data = new byte[8];
                Array.Copy(au8Report, 7, au8Data, 0, 8);
                foreach (stDEVICE stDevice in gaDevices)
                {
                    if (stDevice.u8Port == u8Port)
                    {
                        fnDeviceReceive(stDevice, u32Id, au8Data);
                    }
                }
            }
        }

        static void fnDeviceSend(stDEVICE stDevice, uint u32Id, byte[] au8Data)
        {
            byte[] au8Report = new byte[16];
            au8Report[0] = 1;
            au8Report[1] = stDevice.u8Port;
            BitConverter.GetBytes(u32Id | stDevice.u8Address).CopyTo(au8Report, 2);
            au8Report[6] = 8;
            Array.Copy(au8Data, 0, au8Report, 7, 8);
            fnToTool(au8Report);
        }

        /// <summary>
        /// One device's answer to a frame on its bus: Address Claimed to a request for it, and the
        /// Zennerix commands (PGN 0xEF00, byte 7) addressed to it.
        /// </summary>
        static void fnDeviceReceive(stDEVICE stDevice, uint u32Id, byte[] au8Data)
        {
            uint u32Format = (u32Id >> 16) & 0xFF;
            uint u32Destination = (u32Id >> 8) & 0xFF;
            bool flToMe = (u32Destination == stDevice.u8Address);
            String sMe = String.Format("device 0x{0:X2} on port {1}: ", stDevice.u8Address, stDevice.u8Port);
            if ((u32Format == 0xEA) && (flToMe || (u32Destination == 0xFF)) && (au8Data[0] == 0x00) && (au8Data[1] == 0xEE) && (au8Data[2] == 0x00))
            {
                fnLog(sMe + "address claimed.");
                fnDeviceSend(stDevice, 0x18EEFF00, stDevice.au8NAME);
                return;
            }
            if ((u32Format != 0xEF) || !(flToMe || ((u32Destination == 0xFF) && (au8Data[7] == 3))))
            {
                return;
            }
            byte[] au8Answer = new byte[8];
            au8Answer[7] = au8Data[7];
            switch (au8Data[7])
            {
                case 1:
                    stDevice.au8Versions.CopyTo(au8Answer, 0);
                    au8Answer[5] = stDevice.u8Mode;
                    fnLog(sMe + "versions sent, " + (stDevice.u8Mode == 0 ? "boot loader" : "application") + " mode.");
                    break;
                case 2:
                    if (au8Data[0] == stDevice.au8NAME[5])
                    {
                        stDevice.u8Mode = 0;
                        fnLog(sMe + "restarted into its boot loader.");
                    }
                    else
                    {
                        au8Answer[0] = 1;
                        fnLog(sMe + "refused to enter its boot loader: device type " + au8Data[0] + " is not " + stDevice.au8NAME[5] + ".");
                    }
                    break;
                case 3:
                    if (stDevice.u8Mode != 0)
                    {
                        return;
                    }
                    fnLog(sMe + "answered force boot from its boot loader.");
                    break;
                case 4:
                    if (stDevice.u8Mode == 0)
                    {
                        stDevice.Memory.Clear();
                        stDevice.flErased = true;
                        fnLog(sMe + (au8Data[0] == 1 ? "erased all sectors." : "erased the application sectors."));
                    }
                    else
                    {
                        au8Answer[0] = 1;
                        fnLog(sMe + "refused to erase: not in its boot loader.");
                    }
                    break;
                case 5:
                    uint u32Address = au8Data[0] | ((uint)au8Data[1] << 8) | ((uint)au8Data[2] << 16);
                    Array.Copy(au8Data, au8Answer, 3);
                    if ((stDevice.u8Mode == 0) && stDevice.flErased)
                    {
                        if (stDevice.Memory.Count == 0)
                        {
                            fnLog(sMe + String.Format("receiving the image from address 0x{0:X6}.", u32Address));
                        }
                        for (uint i = 0; i < 4; i++)
                        {
                            stDevice.Memory[u32Address + i] = au8Data[3 + i];
                        }
                    }
                    else
                    {
                        au8Answer[3] = 1;
                        fnLog(sMe + "refused a write: not erased.");
                    }
                    break;
                case 6:
                    uint u32ToolSum = BitConverter.ToUInt32(au8Data, 0);
                    uint u32OwnSum = 0;
                    foreach (byte u8Byte in stDevice.Memory.Values)
                    {
                        u32OwnSum += u8Byte;
                    }
                    fnLog(sMe + String.Format("image of {0} bytes received; sum 0x{1:X8}, the tool's 0x{2:X8}: {3}.", stDevice.Memory.Count, u32OwnSum, u32ToolSum, u32OwnSum == u32ToolSum ? "sums match" : "sums differ"));
                    if ((stDevice.u8Mode == 0) && stDevice.flErased && (u32OwnSum == u32ToolSum))
                    {
                        stDevice.u8Mode = 1;
                        stDevice.flErased = false;
                        fnLog(sMe + "running the new application.");
                    }
                    else
                    {
                        au8Answer[0] = 1;
                    }
                    break;
                default:
                    return;
            }
            fnDeviceSend(stDevice, 0x18EF0000 | ((uint)TOOL_ADDRESS << 8), au8Answer);
        }
    }
}
