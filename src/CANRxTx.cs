using System;
using System.Collections.Generic;

namespace PelvoLio
{
    /// <summary>
    /// One CAN frame as it crosses the translator link.
    /// </summary>
    public struct stCAN_FRAME
    {
        public byte u8Port;
        public uint u32Id;
        public ushort u16DLC;
        public byte[] au8Data;
    }

    /// <summary>
    /// One receive slot: the last frame seen with one identifier.
    /// </summary>
    public struct stRX_DATA
    {
        public uint u32Id;
        public ushort u16DLC;
        public byte[] au8Data;
        public uint u32Count;
        public ulong u64TimeStamp;
        public bool flUpdate;
    }

    /// <summary>
    /// The receive slots of one CAN port, filled in arrival order.
    /// </summary>
    public struct stRX_REPEAT_DATA
    {
        public byte u8MessagesReceived;
        public stRX_DATA[] astData;
    }

    /// <summary>
    /// Keeps the frames received on both CAN ports for the trees, queues them for the upload
    /// engine, and sends frames through the translator.
    /// </summary>
    public class CANRxTx
    {
        public const uint RX_SLOTS = 1000;

        /// <summary>
        /// Index 0 is CAN port 1 (ISO bus tree), index 1 is CAN port 2 (Zennerix bus tree).
        /// </summary>
        public stRX_REPEAT_DATA[] gastRxRepeatData = new stRX_REPEAT_DATA[2];
        /// <summary>
        /// The form's 10 ms tick count, stamped on each received frame.
        /// </summary>
        public ulong RxTimer;

        USBCommunication gcUSB;
        /// <summary>
        /// Written by the read thread and drained by the UI thread, so every use locks it.
        /// </summary>
        Queue<stCAN_FRAME> gqRxFrames = new Queue<stCAN_FRAME>();

        public CANRxTx()
        {
            for (int i = 0; i < 2; i++)
            {
                gastRxRepeatData[i].astData = new stRX_DATA[RX_SLOTS];
                for (int j = 0; j < RX_SLOTS; j++)
                {
                    gastRxRepeatData[i].astData[j].au8Data = new byte[8];
                }
            }
        }

        public void fnInitializeCANRxTxClass(ref USBCommunication cUSB)
        {
            gcUSB = cUSB;
        }

        /// <summary>
        /// Called by the read thread for each frame received. A new identifier takes the next
        /// slot, up to 255 of them on each port.
        /// </summary>
        public void fnRxMessage(stCAN_FRAME stFrame)
        {
            int s32Port = stFrame.u8Port - 1;
            int j;
            for (j = 0; j < gastRxRepeatData[s32Port].u8MessagesReceived; j++)
            {
                if (gastRxRepeatData[s32Port].astData[j].u32Id == stFrame.u32Id)
                {
                    break;
                }
            }
            if (j < byte.MaxValue)
            {
                Array.Copy(stFrame.au8Data, gastRxRepeatData[s32Port].astData[j].au8Data, 8);
                gastRxRepeatData[s32Port].astData[j].u32Id = stFrame.u32Id;
                gastRxRepeatData[s32Port].astData[j].u16DLC = stFrame.u16DLC;
                gastRxRepeatData[s32Port].astData[j].u32Count++;
                gastRxRepeatData[s32Port].astData[j].u64TimeStamp = RxTimer;
                gastRxRepeatData[s32Port].astData[j].flUpdate = true;
                if (j == gastRxRepeatData[s32Port].u8MessagesReceived)
                {
                    gastRxRepeatData[s32Port].u8MessagesReceived++;
                }
            }
            lock (gqRxFrames)
            {
                gqRxFrames.Enqueue(stFrame);
            }
        }

        /// <summary>
        /// Takes the oldest queued frame; false when none is left.
        /// </summary>
        public bool fnGetRxFrame(out stCAN_FRAME stFrame)
        {
            lock (gqRxFrames)
            {
                stFrame = new stCAN_FRAME();
                if (gqRxFrames.Count == 0)
                {
                    return false;
                }
                stFrame = gqRxFrames.Dequeue();
                return true;
            }
        }

        /// <summary>
        /// Sends one frame on a CAN port (1 or 2).
        /// </summary>
        public void fnTxMessage(byte u8Port, uint u32Id, byte u8DLC, byte[] au8Data)
        {
            gcUSB.fnTxReport(USBCommunication.REPORT_CAN_FRAME, u8Port, u32Id, u8DLC, au8Data);
        }

        /// <summary>
        /// Sets the receive filter of both ports to pass every identifier (mask 0).
        /// </summary>
        public void fnBuildFilterRequestMessage()
        {
            for (byte u8Port = 1; u8Port <= 2; u8Port++)
            {
                gcUSB.fnTxReport(USBCommunication.REPORT_FILTER, u8Port, 0, 0, new byte[8]);
            }
        }
    }
}
