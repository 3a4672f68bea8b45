/*
 * Drives a tick-by-tick state machine that finds devices on one CAN port and loads a new
 * application image into them. A locate run broadcasts a request for address claims, records each
 * device that claims, then asks each one for its versions. An upload reads an Intel HEX file into
 * a padded image. Then, for each selected device, it walks through enter boot, erase, write and
 * finish. Each step sends one Zennerix command and waits for fnGetResponse to copy in the matching
 * reply; the two share gflMessageSent, gflAnswerReceived and gau8Answer. A failed step or file
 * read ends the run and returns the engine to idle.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace PelvoLio
{
    /// <summary>
    /// Run after each line is added to gasStatus.
    /// </summary>
    public delegate void UploadUpdate();

    /// <summary>
    /// One device found by Locate.
    /// </summary>
    public struct stDEVICE_INFO
    {
        public byte[] au8NAME;
        public byte u8SourceAddress;
        public String sHardwareVersion;
        public String sApplicationVersion;
        public String sBootVersion;
        /// <summary>0 boot loader, 1 application.</summary>
        public FloatUnion u32Mode;
        public FloatUnion u32SerialNumber;
        public bool flVersionReceived;
    }

    /// <summary>
    /// The devices found by Locate, in the order of the form's list, and the list's selection.
    /// </summary>
    public struct stDEVICE_LIST
    {
        /// <summary>
        /// Devices recorded so far; fnAddressClaimed stops adding at 255, one short of the
        /// 256-entry arrays.
        /// </summary>
        public byte u8Count;
        public stDEVICE_INFO[] astInfo;
        /// <summary>
        /// How many entries of as32DevicesSelected are in use; each entry is an index into astInfo,
        /// and the upload visits them in order.
        /// </summary>
        public int s32NumberSelected;
        public int[] as32DevicesSelected;
    }

    /// <summary>
    /// Locates the devices on a bus and uploads new application software into them. The form's
    /// 10 ms timer runs fnSoftwareUploadEngine and fnGetResponse; the form's buttons start it by
    /// setting gu8EngineState to 1 (locate), 3 (upload) or 10 (force boot).
    /// </summary>
    public class SoftwareUpload
    {
        /// <summary>
        /// STATE_IDLE has no case in fnSoftwareUploadEngine, so the engine does nothing until
        /// another state is set.
        /// </summary>
        const byte STATE_IDLE = 0;
        const byte STATE_LOCATE = 1;
        const byte STATE_VERSIONS = 2;
        const byte STATE_UPLOAD = 3;
        const byte STATE_ENTER_BOOT = 4;
        const byte STATE_ERASE = 5;
        const byte STATE_WRITE = 6;
        const byte STATE_FINISH = 7;
        const byte STATE_FORCE_BOOT = 10;

        // Zennerix commands: PGN 0xEF00, data byte 7.
        const byte CMD_VERSIONS = 1;
        const byte CMD_ENTER_BOOT = 2;
        const byte CMD_FORCE_BOOT = 3;
        const byte CMD_ERASE = 4;
        const byte CMD_WRITE = 5;
        const byte CMD_FINISH = 6;

        /// <summary>
        /// Source address the tool sends from; replies are taken only when addressed to it, as PGN
        /// 0xEF00 with destination 0xF9.
        /// </summary>
        const byte TOOL_ADDRESS = 0xF9;
        const byte GLOBAL_ADDRESS = 0xFF;
        /// <summary>
        /// Wait, in gu64SystemTime units, for address claims, version replies and each command
        /// reply before giving up or asking again.
        /// </summary>
        const ulong ANSWER_TIMEOUT = 1000;
        /// <summary>
        /// Gap between repeated force-boot broadcasts, which go on until some device answers.
        /// </summary>
        const ulong FORCE_BOOT_INTERVAL = 100;
        const byte TRIES = 3;
        const int MAX_DEVICES = 256;

        /// <summary>
        /// Every timeout is an unsigned difference against this value, so it must only grow; a step
        /// backwards would wrap and time out at once.
        /// </summary>
        public ulong gu64SystemTime;
        public byte gu8EngineState;
        /// <summary>
        /// True once the current step's request is out; clearing it makes the next engine tick send
        /// the step's command.
        /// </summary>
        public bool gflMessageSent;
        /// <summary>
        /// Write progress in tenths of a percent, 0 to 1000.
        /// </summary>
        public ushort UploadProgressBarValue;
        /// <summary>
        /// Set in this class and never cleared here.
        /// </summary>
        public bool flReturnToInitState;
        public bool gflUpdateButtons;
        public bool gflAddressClaimReceived;
        public bool gflForceBoot;
        public bool gflEraseAllSectors;
        /// <summary>
        /// True sends and listens on CAN port 2, false on port 1; frames from the other port are
        /// ignored.
        /// </summary>
        public bool gflPinpointCANPort = true;
        public String gsUploadFile = "";
        /// <summary>The device type (NAME byte 5) that the upload file is for.</summary>
        public byte gu8Device;
        public List<String> gasStatus = new List<String>();
        public UploadUpdate fnUploadUpdate;
        public stDEVICE_LIST gstDevice;

        CANRxTx gcCAN;
        /// <summary>
        /// Device the current command goes to; it is GLOBAL_ADDRESS during force boot until a
        /// device answers and its address replaces it.
        /// </summary>
        byte gu8TargetAddress;
        /// <summary>
        /// Position in as32DevicesSelected of the device now being uploaded.
        /// </summary>
        int gs32Selected;
        /// <summary>
        /// Kept after sending so a timeout can resend the same bytes; byte 7 holds the command that
        /// a reply must echo.
        /// </summary>
        byte[] gau8Request;
        byte gu8Tries;
        ulong gu64SentTime;
        bool gflAnswerReceived;
        /// <summary>
        /// Source of the last accepted reply; force boot adopts it as the target.
        /// </summary>
        byte gu8AnswerAddress;
        byte[] gau8Answer = new byte[8];
        /// <summary>The image from gu32ImageStart, padded with 0xFF to whole 4-byte frames.</summary>
        byte[] gau8Image;
        uint gu32ImageStart;
        uint gu32WriteOffset;
        /// <summary>
        /// Byte sum of the confirmed written data, sent with the finish command.
        /// </summary>
        uint gu32CheckSum;
        /// <summary>
        /// Text of the current step, reused in failure messages.
        /// </summary>
        String gsStep;

        public SoftwareUpload(ref CANRxTx cCAN, ref USBCommunication cUSB)
        {
            gcCAN = cCAN;
            gstDevice.astInfo = new stDEVICE_INFO[MAX_DEVICES];
            gstDevice.as32DevicesSelected = new int[MAX_DEVICES];
            for (int i = 0; i < MAX_DEVICES; i++)
            {
                gstDevice.astInfo[i].au8NAME = new byte[8];
                gstDevice.astInfo[i].sHardwareVersion = "";
                gstDevice.astInfo[i].sApplicationVersion = "";
                gstDevice.astInfo[i].sBootVersion = "";
            }
        }

        byte fnPort()
        {
            return (byte)(gflPinpointCANPort ? 2 : 1);
        }

        /// <summary>
        /// Takes every received frame off the queue: address claims while locating, version
        /// replies at any time, and the reply that the engine awaits.
        /// </summary>
        public void fnGetResponse()
        {
            stCAN_FRAME stFrame;
            while (gcCAN.fnGetRxFrame(out stFrame))
            {
                // In the 29-bit identifier the low byte is the sender and bits 8-23 are the PDU
                // format and specific, so 0x18EFF9F3 gives source 0xF3 and 0xEFF9, a proprietary A
                // message to the tool.
                byte u8Source = (byte)stFrame.u32Id;
                uint u32PGNAndDestination = (stFrame.u32Id >> 8) & 0xFFFF;
                // Frames from the other port are taken off the queue and dropped, not kept for
                // later.
                if (stFrame.u8Port != fnPort())
                {
                    continue;
                }
                // Address claims to the global address count only while locating; at other times
                // they are discarded.
                if ((u32PGNAndDestination == 0xEEFF) && (gu8EngineState == STATE_LOCATE))
                {
                    fnAddressClaimed(u8Source, stFrame.au8Data);
                }
                else if (u32PGNAndDestination == (0xEF00 | TOOL_ADDRESS))
                {
                    // Version replies are stored whenever they come, so late answers still fill in
                    // the list.
                    if (stFrame.au8Data[7] == CMD_VERSIONS)
                    {
                        fnVersionsReceived(u8Source, stFrame.au8Data);
                    }
                    else if (gflMessageSent && (gau8Request != null) && (stFrame.au8Data[7] == gau8Request[7]) && ((u8Source == gu8TargetAddress) || (gu8TargetAddress == GLOBAL_ADDRESS)))
                    {
                        // A reply counts only while a request is out, echoes the request's command
                        // byte and comes from the target, or from any device when the target is
                        // global; a later match overwrites the saved answer.
                        Array.Copy(stFrame.au8Data, gau8Answer, 8);
                        gu8AnswerAddress = u8Source;
                        gflAnswerReceived = true;
                    }
                }
            }
        }

        void fnAddressClaimed(byte u8Source, byte[] au8NAME)
        {
            int i;
            // A known source address is updated in place; a new one takes the next slot.
            for (i = 0; i < gstDevice.u8Count; i++)
            {
                if (gstDevice.astInfo[i].u8SourceAddress == u8Source)
                {
                    break;
                }
            }
            // Index 255 can only mean a new device past the limit, so its claim is dropped and
            // u8Count tops out at 255 without wrapping.
            if (i == byte.MaxValue)
            {
                return;
            }
            Array.Copy(au8NAME, gstDevice.astInfo[i].au8NAME, 8);
            gstDevice.astInfo[i].u8SourceAddress = u8Source;
            if (i == gstDevice.u8Count)
            {
                gstDevice.u8Count++;
            }
            gflAddressClaimReceived = true;
        }

        /// <summary>
        /// A version reply: bytes 0 hardware, 1-2 application, 3-4 boot, 5 mode.
        /// </summary>
        void fnVersionsReceived(byte u8Source, byte[] au8Data)
        {
            // A reply from an address that is not in the list is ignored.
            for (int i = 0; i < gstDevice.u8Count; i++)
            {
                if (gstDevice.astInfo[i].u8SourceAddress == u8Source)
                {
                    gstDevice.astInfo[i].sHardwareVersion = au8Data[0].ToString();
                    // Two bytes become major.minor with the minor padded to two digits, so bytes 3
                    // and 7 give "3.07".
                    gstDevice.astInfo[i].sApplicationVersion = String.Format("{0}.{1:d2}", au8Data[1], au8Data[2]);
                    gstDevice.astInfo[i].sBootVersion = String.Format("{0}.{1:d2}", au8Data[3], au8Data[4]);
                    // Assigning the whole value fills the low byte from byte 5 and zeroes the
                    // other three.
                    gstDevice.astInfo[i].u32Mode.u32 = au8Data[5];
                    gstDevice.astInfo[i].flVersionReceived = true;
                    gflAddressClaimReceived = true;
                }
            }
        }

        public void fnSoftwareUploadEngine()
        {
            switch (gu8EngineState)
            {
                case STATE_LOCATE:
                    // The first tick sends the request; later ticks only wait while claims gather.
                    if (gflMessageSent == false)
                    {
                        // Request (PGN 0xEA00) for Address Claimed (PGN 0xEE00) to every device.
                        gcCAN.fnTxMessage(fnPort(), 0x18EAFFF9, 3, new byte[] { 0x00, 0xEE, 0x00 });
                        gu64SentTime = gu64SystemTime;
                        gflMessageSent = true;
                    }
                    else if (gu64SystemTime - gu64SentTime >= ANSWER_TIMEOUT)
                    {
                        // After the wait, each recorded device is asked for its versions in one
                        // burst, and fnGetResponse fills them in as they arrive.
                        for (int i = 0; i < gstDevice.u8Count; i++)
                        {
                            fnTxCommand(gstDevice.astInfo[i].u8SourceAddress, new byte[] { 0, 0, 0, 0, 0, 0, 0, CMD_VERSIONS });
                        }
                        gu64SentTime = gu64SystemTime;
                        gu8EngineState = STATE_VERSIONS;
                    }
                    break;
                case STATE_VERSIONS:
                    int s32Answered = 0;
                    for (int i = 0; i < gstDevice.u8Count; i++)
                    {
                        s32Answered += gstDevice.astInfo[i].flVersionReceived ? 1 : 0;
                    }
                    // Ends when every listed device has answered or one more timeout passes; with
                    // no devices found, 0 equals 0 and it ends at once.
                    if ((s32Answered == gstDevice.u8Count) || (gu64SystemTime - gu64SentTime >= ANSWER_TIMEOUT))
                    {
                        gu8EngineState = STATE_IDLE;
                        gflUpdateButtons = true;
                    }
                    break;
                case STATE_UPLOAD:
                    gs32Selected = 0;
                    // Needs at least one selection; the file is read once and serves every
                    // selected device.
                    gu8TargetAddress = gstDevice.astInfo[gstDevice.as32DevicesSelected[0]].u8SourceAddress;
                    if (fnReadUploadFile())
                    {
                        // On a failed read, fnReadUploadFile has already ended the run, so the
                        // state is idle.
                        fnNextStep(STATE_ENTER_BOOT, "entering its boot loader");
                    }
                    break;
                case STATE_FORCE_BOOT:
                    if (gflMessageSent == false)
                    {
                        gu8TargetAddress = GLOBAL_ADDRESS;
                        if (fnReadUploadFile())
                        {
                            fnStatus("Force boot: waiting for a device in its boot loader; cycle the power of the device to upload.");
                            // fnRequest marks the request as sent, so later ticks either take an
                            // answer or repeat the broadcast.
                            fnRequest(CMD_FORCE_BOOT, new byte[8]);
                        }
                    }
                    else if (gflAnswerReceived)
                    {
                        // Only the answer's command byte was matched in fnGetResponse; its content
                        // is not checked here.
                        gu8TargetAddress = gu8AnswerAddress;
                        fnNextStep(STATE_ERASE, gflEraseAllSectors ? "erasing all sectors" : "erasing the application sectors");
                    }
                    else if (gu64SystemTime - gu64SentTime >= FORCE_BOOT_INTERVAL)
                    {
                        // fnSendRequest counts tries, but this state never compares the count with
                        // TRIES, so the broadcast repeats until an answer.
                        fnSendRequest();
                    }
                    break;
                case STATE_ENTER_BOOT:
                    // Byte 0 carries the device type the file is meant for.
                    if (fnAwaitAnswer(CMD_ENTER_BOOT, new byte[] { gu8Device, 0, 0, 0, 0, 0, 0, 0 }))
                    {
                        fnNextStep(STATE_ERASE, gflEraseAllSectors ? "erasing all sectors" : "erasing the application sectors");
                    }
                    break;
                case STATE_ERASE:
                    // Byte 0 is 1 to erase all sectors and 0 to erase only the application
                    // sectors.
                    if (fnAwaitAnswer(CMD_ERASE, new byte[] { (byte)(gflEraseAllSectors ? 1 : 0), 0, 0, 0, 0, 0, 0, 0 }))
                    {
                        // Each device's write starts at offset 0 with a fresh sum, since one run
                        // can upload several devices.
                        gu32WriteOffset = 0;
                        gu32CheckSum = 0;
                        UploadProgressBarValue = 0;
                        fnNextStep(STATE_WRITE, "writing " + gau8Image.Length + " bytes");
                    }
                    break;
                case STATE_WRITE:
                    // Bytes 0-2 hold the address, low byte first, with bits above 23 dropped;
                    // bytes 3-6 hold four image bytes; fnRequest puts the command in byte 7.
                    uint u32Address = gu32ImageStart + gu32WriteOffset;
                    byte[] au8Write = new byte[8];
                    au8Write[0] = (byte)u32Address;
                    au8Write[1] = (byte)(u32Address >> 8);
                    au8Write[2] = (byte)(u32Address >> 16);
                    Array.Copy(gau8Image, gu32WriteOffset, au8Write, 3, 4);
                    // The reply repeats the address; a late reply to an earlier frame is passed over.
                    if (fnAwaitAnswer(CMD_WRITE, au8Write) && (gau8Answer[0] == au8Write[0]) && (gau8Answer[1] == au8Write[1]) && (gau8Answer[2] == au8Write[2]))
                    {
                        // When the echoed address differs, fnAwaitAnswer has already cleared the
                        // answer flag while the request stays sent, so the engine waits for the
                        // right reply or resends on timeout; the sum grows only on a confirmed
                        // write.
                        for (int i = 3; i < 7; i++)
                        {
                            gu32CheckSum += au8Write[i];
                        }
                        gu32WriteOffset += 4;
                        // For a 64-byte image, the first confirmed write gives 4 * 1000 / 64 = 62.
                        UploadProgressBarValue = (ushort)(gu32WriteOffset * 1000 / gau8Image.Length);
                        // The next tick sends the following four bytes as a new request with fresh
                        // tries.
                        gflMessageSent = false;
                        // The image length is a multiple of 4, so the offset lands on it exactly.
                        if (gu32WriteOffset == gau8Image.Length)
                        {
                            fnNextStep(STATE_FINISH, "checking the image");
                        }
                    }
                    break;
                case STATE_FINISH:
                    // The sum goes out as eight bytes in machine byte order; being 32-bit, bytes
                    // 4-7 are zero before fnRequest writes the command into byte 7.
                    if (fnAwaitAnswer(CMD_FINISH, BitConverter.GetBytes((ulong)gu32CheckSum)))
                    {
                        fnStatus(fnDeviceName() + ": image checked, running the new application.");
                        // After a force boot only the device that answered is uploaded; otherwise
                        // the next selected device follows until all are done.
                        if ((gflForceBoot == false) && (++gs32Selected < gstDevice.s32NumberSelected))
                        {
                            gu8TargetAddress = gstDevice.astInfo[gstDevice.as32DevicesSelected[gs32Selected]].u8SourceAddress;
                            fnNextStep(STATE_ENTER_BOOT, "entering its boot loader");
                        }
                        else
                        {
                            fnEndUpload("Upload complete");
                        }
                    }
                    break;
            }
        }

        String fnDeviceName()
        {
            return "Device at address " + gu8TargetAddress;
        }

        void fnStatus(String sStatus)
        {
            // Every status line calls fnUploadUpdate, so it must be set before the engine runs.
            gasStatus.Add(sStatus);
            fnUploadUpdate();
        }

        /// <summary>
        /// Moves the engine to the next step of the upload and says so in the status.
        /// </summary>
        void fnNextStep(byte u8State, String sStep)
        {
            gu8EngineState = u8State;
            gflMessageSent = false;
            gsStep = sStep;
            fnStatus(fnDeviceName() + ": " + sStep + ".");
        }

        void fnEndUpload(String sStatus)
        {
            // Serves success and failure alike; the status line carries the reason.
            gu8EngineState = STATE_IDLE;
            gflMessageSent = false;
            flReturnToInitState = true;
            fnStatus(sStatus);
        }

        /// <summary>
        /// Sends a Zennerix command to the target device and starts counting its tries.
        /// </summary>
        void fnRequest(byte u8Command, byte[] au8Data)
        {
            // The caller's array is kept and its byte 7 is overwritten, so each call passes a
            // fresh array.
            gau8Request = au8Data;
            gau8Request[7] = u8Command;
            gflAnswerReceived = false;
            gflMessageSent = true;
            // Counts sends: 0 here, then 1 after the send below.
            gu8Tries = 0;
            fnSendRequest();
        }

        void fnSendRequest()
        {
            fnTxCommand(gu8TargetAddress, gau8Request);
            gu64SentTime = gu64SystemTime;
            gu8Tries++;
        }

        /// <summary>
        /// A Zennerix command (PGN 0xEF00, byte 7) from the tool to one device, or to all (0xFF).
        /// </summary>
        void fnTxCommand(byte u8Address, byte[] au8Data)
        {
            // Priority 6, PGN 0xEF00, source 0xF9, with the destination in bits 8-15; address 0x23
            // gives 0x18EF23F9.
            gcCAN.fnTxMessage(fnPort(), 0x18EF00F9 | ((uint)u8Address << 8), 8, au8Data);
        }

        /// <summary>
        /// Sends the command on the first call of a step, and is true once the device has
        /// answered it with byte 3 (a write) or byte 0 (the others) zero. A reply that doesn't
        /// come within a second is asked again, three times in all; then, or on a refusal, the
        /// upload ends.
        /// </summary>
        bool fnAwaitAnswer(byte u8Command, byte[] au8Data)
        {
            if (gflMessageSent == false)
            {
                fnRequest(u8Command, au8Data);
            }
            else if (gflAnswerReceived)
            {
                gflAnswerReceived = false;
                // A write reports its result in byte 3 because bytes 0-2 echo the address; the
                // other commands report in byte 0.
                if (gau8Answer[(u8Command == CMD_WRITE) ? 3 : 0] == 0)
                {
                    return true;
                }
                fnEndUpload(fnDeviceName() + ((u8Command == CMD_FINISH) ? ": the image sum does not match." : ": refused while " + gsStep + "."));
            }
            else if (gu64SystemTime - gu64SentTime >= ANSWER_TIMEOUT)
            {
                // After 1 or 2 sends a timeout resends; after the third it ends the upload.
                if (gu8Tries < TRIES)
                {
                    fnSendRequest();
                }
                else
                {
                    fnEndUpload(fnDeviceName() + ": no answer while " + gsStep + ".");
                }
            }
            // Also false after the run has ended, so the caller's step never advances.
            return false;
        }

        /// <summary>
        /// Reads the Intel HEX records after the five header lines into gau8Image. A record that
        /// can't be read ends the upload.
        /// </summary>
        bool fnReadUploadFile()
        {
            String[] asLines = File.ReadAllLines(gsUploadFile);
            SortedDictionary<uint, byte> Memory = new SortedDictionary<uint, byte>();
            uint u32Upper = 0;
            bool flEnd = false;
            int s32Line;
            for (s32Line = 6; (s32Line <= asLines.Length) && (flEnd == false); s32Line++)
            {
                String sLine = asLines[s32Line - 1].Trim();
                // A record is a colon and an even number of hex digits, at least five bytes, so a
                // valid line has odd length; ":00000001FF" is 11 characters.
                if ((sLine.Length < 11) || (sLine[0] != ':') || (sLine.Length % 2 == 0))
                {
                    break;
                }
                // Halving drops the colon: 11 characters make 5 bytes.
                byte[] au8Record = new byte[sLine.Length / 2];
                byte u8Sum = 0;
                int i;
                for (i = 0; i < au8Record.Length; i++)
                {
                    if (Byte.TryParse(sLine.Substring(1 + i * 2, 2), NumberStyles.HexNumber, null, out au8Record[i]) == false)
                    {
                        break;
                    }
                    // The byte sum wraps at 256, and a valid record, its checksum byte included,
                    // sums to zero.
                    u8Sum += au8Record[i];
                }
                // The count byte plus five (count, two address bytes, type and checksum) must
                // equal the record size.
                if ((i < au8Record.Length) || (u8Sum != 0) || (au8Record[0] + 5 != au8Record.Length))
                {
                    break;
                }
                // The record's 16-bit address goes under the upper 16 bits from the last type 04
                // record.
                uint u32Address = (u32Upper << 16) + ((uint)au8Record[1] << 8) + au8Record[2];
                if (au8Record[3] == 0x00)
                {
                    for (i = 0; i < au8Record[0]; i++)
                    {
                        // A later record for the same address overwrites the earlier byte.
                        Memory[u32Address + (uint)i] = au8Record[4 + i];
                    }
                }
                else if ((au8Record[3] == 0x04) && (au8Record[0] == 2))
                {
                    // Accepted only with exactly two data bytes; any other length falls to the
                    // final else and stops reading.
                    u32Upper = ((uint)au8Record[4] << 8) + au8Record[5];
                }
                else if (au8Record[3] == 0x01)
                {
                    flEnd = true;
                }
                else
                {
                    // Any other record type stops reading, and without an end record the file
                    // fails.
                    break;
                }
            }
            // s32Line then holds the line that stopped the loop, or the line after the last one
            // read.
            if ((flEnd == false) || (Memory.Count == 0))
            {
                String sDevice = (gu8TargetAddress == GLOBAL_ADDRESS) ? "Force boot" : fnDeviceName();
                fnEndUpload(sDevice + ": reading the upload file failed at line " + s32Line + ".");
                return false;
            }
            // SortedDictionary keeps its keys in order, so First and Last are the lowest and
            // highest addresses.
            gu32ImageStart = Memory.Keys.First();
            uint u32Length = Memory.Keys.Last() - gu32ImageStart + 1;
            // Rounded up to whole 4-byte frames: addresses 0x1000 to 0x1009 give 10 bytes and an
            // image of 12.
            gau8Image = new byte[(u32Length + 3) / 4 * 4];
            for (int i = 0; i < gau8Image.Length; i++)
            {
                // Gaps between records and the padding stay 0xFF.
                gau8Image[i] = 0xFF;
            }
            foreach (KeyValuePair<uint, byte> Entry in Memory)
            {
                gau8Image[Entry.Key - gu32ImageStart] = Entry.Value;
            }
            return true;
        }
    }
}
