/*
 * Shows live CAN traffic from two buses as tree views and drives firmware uploads to devices found
 * on the network. The Load handler builds the CANRxTx, USBCommunication and SoftwareUpload
 * objects, which hold references to one another, reads the translation file into stTranslation and
 * fills the filter window's list in the same row order. A 10 ms timer advances the upload engine
 * and polls flags that those objects set. It clears each flag and passes an action string through
 * MyMarshalToForm to AccessForm, which redraws the trees, the device list, the status list, the
 * progress bar or the bus load label. fnUpdateDisplay renders receive slots into preallocated
 * TreeNode pools that are reused by name.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.IO;

namespace PelvoLio
{
    public class PelvoLio : System.Windows.Forms.Form
    {
        // Screen

        const char MESSAGE = '0';
        const char STANDARD = '1';
        const char STATE = '2';
        /// <summary>
        /// Index 0 is the node pool for ISOTreeView and index 1 for CANDiagTreeView. This matches
        /// the bus index i in gcCAN.gastRxRepeatData. u32NumberOfParantNodes counts how many of the
        /// preallocated parent nodes have been added to the tree so far.
        /// </summary>
        stNodes[] stNodes = new stNodes[2];
        /// <summary>
        /// Filled once by fnOpenTranslationFile. u32MsgCount and u32ParameterCount say how many
        /// leading rows of stMessage and stParameter are valid, and fnUpdateDisplay scans only
        /// those.
        /// </summary>
        stTRANSLATION stTranslation;
        /// <summary>
        /// These capacities size the translation tables and each node pool. PARAMETER_LIST_SIZE,
        /// 1000, is also the millisecond threshold at which CANDiagTimer_Tick refreshes the bus
        /// load label.
        /// </summary>
        const uint MESSAGE_LIST_SIZE = 200;
        const uint PARAMETER_LIST_SIZE = 1000;

        // System Variables

        USBCommunication gcUSB;
        SoftwareUpload gcUpload;
        CANRxTx gcCAN;
        SDCard gcSDCard;
        /// <summary>
        /// fnOpenTranslationFile fills asFilter in message-row order, so aflChecked[k] belongs to
        /// stMessage[k]. fnUpdateDisplay also tests the last one or two entries of aflChecked as
        /// extra display switches.
        /// </summary>
        public CANFilters FilterChild = new CANFilters();

        /// <summary>
        /// Holds the milliseconds added up from timer ticks since the last bus load refresh. It is
        /// reset to 0 each time it reaches 1000.
        /// </summary>
        uint gu32BusLoadTimeout;
        /// <summary>
        /// This divisor turns the frame count into a percentage with integer division. For example,
        /// a count of 976 gives 976 * 100 / 1952 = 50, shown as "50%".
        /// </summary>
        const uint K250_BUS_LOAD = 1952;
        /// <summary>
        /// Holds the progress value last sent to the form, so Invoke runs only when
        /// SoftwareUpload's value changes.
        /// </summary>
        ushort gu16LastUploadProgressBarValue;

        // Form controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip MenuStripMain;
        private System.Windows.Forms.ToolStripMenuItem FileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LogDataToolStripMenuItem;
        private System.Windows.Forms.TabControl MainTabControl;
        private System.Windows.Forms.TabPage ZennerixTabPage;
        private System.Windows.Forms.TabPage ISOTabPage;
        private System.Windows.Forms.TreeView CANDiagTreeView;
        private System.Windows.Forms.Timer CANDiagTimer;
        private System.Windows.Forms.ToolStripMenuItem UnitsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DecimalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HexidecimalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem VersionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem softwareVersionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ToolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PortFiltersToolStripMenuItem;
        private System.Windows.Forms.Button ResetButton;
        private System.Windows.Forms.Button ContractButton;
        private System.Windows.Forms.Label PercentBusLoadLabel;
        private System.Windows.Forms.Label ActualBusLoad;
        private System.Windows.Forms.TreeView ISOTreeView;
        private System.Windows.Forms.TabPage SoftwareUploadTabPage;
        private System.Windows.Forms.GroupBox FindNetworkDevicesGroupBox;
        private System.Windows.Forms.ListBox ConnectedDevicesListBox;
        private System.Windows.Forms.Button LocateNetworkDevicesButton;
        private System.Windows.Forms.GroupBox UploadSoftwareGroupBox;
        private System.Windows.Forms.CheckBox EraseAllSectorsCheckBox;
        private System.Windows.Forms.ProgressBar UploadProgressBar;
        private System.Windows.Forms.TextBox UploadFileTextBox;
        private System.Windows.Forms.Button BrowseButton;
        private System.Windows.Forms.Button BeginUploadButton;
        private System.Windows.Forms.OpenFileDialog OpenHexFileDialog;
        private System.Windows.Forms.Label DateLabel;
        private System.Windows.Forms.TextBox DateTextBox;
        private System.Windows.Forms.Label DeviceLabel;
        private System.Windows.Forms.Label VersionLabel;
        private System.Windows.Forms.TextBox FileVersionTextBox;
        private System.Windows.Forms.TextBox DeviceTextBox;
        private System.Windows.Forms.ListBox StatusListBox;
        private System.Windows.Forms.CheckBox ForceBootCheckBox;
        private System.Windows.Forms.RadioButton SSQRadioButton;
        private System.Windows.Forms.RadioButton PinpointRadioButton;

        /// <summary>
        /// Builds the controls and then sizes the translation tables. It also allocates every tree
        /// node up front: 2 pools × 1000 parents × (1 + 64 children) = 130,000 TreeNode objects.
        /// After that, fnUpdateDisplay only rewrites text and attaches nodes, and never creates new
        /// ones.
        /// </summary>
        public PelvoLio()
        {
            InitializeComponent();
            this.PinpointRadioButton.Checked = true;
            stTranslation.stMessage = new stTRANSLATION_FILE_MSG[MESSAGE_LIST_SIZE];
            stTranslation.stParameter = new stTRANSLATION_FILE_PARAMETER[PARAMETER_LIST_SIZE];
            for (uint i = 0; i < PARAMETER_LIST_SIZE; i++)
            {
                // Each parameter row can hold up to 100 value-name pairs. The parser writes them
                // only for state rows.
                stTranslation.stParameter[i].au32Value = new uint[100];
                stTranslation.stParameter[i].asValueName = new String[100];
            }
            stNodes[0].u32NumberOfParantNodes = 0;
            stNodes[0].ParantNodes = new TreeNode[PARAMETER_LIST_SIZE];
            // The second index is a parameter's position among the parameters of one PGN.
            // fnUpdateDisplay fills it with u32ParameterCount, so a PGN can show at most 64
            // decoded parameters.
            stNodes[0].ChildNodes = new TreeNode[PARAMETER_LIST_SIZE, 64];
            stNodes[1].u32NumberOfParantNodes = 0;
            stNodes[1].ParantNodes = new TreeNode[PARAMETER_LIST_SIZE];
            stNodes[1].ChildNodes = new TreeNode[PARAMETER_LIST_SIZE, 64];

            for (uint i = 0; i < 2; i++)
            {
                for (uint v = 0; v < PARAMETER_LIST_SIZE; v++)
                {
                    // A new TreeNode has an empty Name. fnUpdateDisplay treats an empty child Name
                    // as "not yet attached", and ResetButton_Click restores it.
                    stNodes[i].ParantNodes[v] = new TreeNode();
                    for (uint c = 0; c < 64; c++)
                    {
                        stNodes[i].ChildNodes[v, c] = new TreeNode();
                    }
                }
            }
            // The column widths match the padding targets in fnUpdateDisplay: "Time Stamp  " ends
            // at 12, Count at 19, ID at 31, SA at 37, DA at 43, and "DLC  " at 48. Data bytes run
            // in 5-character cells up to 89, where the name begins. Each tree keeps this header as
            // its first node.
            String ColumnHead = "Time Stamp  Count  ID          SA    DA    DLC  Data Bytes                               Name";
            this.CANDiagTreeView.Nodes.Add(ColumnHead);
            this.ISOTreeView.Nodes.Add(ColumnHead);
            // Hexadecimal is the starting display mode. The Decimal item starts unchecked, so
            // exactly one of the two is checked.
            this.HexidecimalToolStripMenuItem.Checked = true;
        }
        /// <summary>
        /// This needs gcUSB, which is created in ZennerixCANDiag_Load. The device-change message is
        /// passed on to the base handler in every case.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x219 /* WM_DEVICECHANGE */)
            {// User plugged/unplugged a USB cable
                gcUSB.OnDeviceChange(m);
            }

            base.WndProc(ref m);
        }
        /// <summary>
        /// MyMarshalToForm uses Invoke, so the caller waits until AccessForm finishes on the thread
        /// that owns the form. When the caller is already on that thread, AccessForm simply runs
        /// inline. The second argument reaches AccessForm as formText.
        /// </summary>
        private delegate void MarshalToForm(String action, String textToAdd);
        private void MyMarshalToForm(String action, String textToDisplay)
        {
            Invoke(new MarshalToForm(AccessForm), action, textToDisplay);
        }
        /// <summary>
        /// Runs one UI update chosen by the action string. An action with no matching case, and
        /// "ScrollToBottomOfListBox", change nothing.
        /// </summary>
        private void AccessForm(String action, String formText)
        {
            FloatUnion fUnion = new FloatUnion();
            String DeviceName;
            String SerialNumber;
            String SA;
            String ApplicationVersion, BootVersion, HardwareVersion, TargetMode;
            ushort Device, IdentityNumber, FunctionInstance, VehicleIDNumber;
            switch (action)
            {
                case "UpdateScreen": 
                    fnUpdateDisplay();
                    break;
                case "UpdateBusLoad": 
                    // The count is read and then zeroed, so each reading covers about one second
                    // of frames counted by gcUSB. This is set by the 1000 ms threshold in
                    // CANDiagTimer_Tick.
                    this.ActualBusLoad.Text = ((gcUSB.gu32BusLoadCount * 100) / K250_BUS_LOAD) + "%";
                    gcUSB.gu32BusLoadCount = 0;
                    break;
                case "AddressClaim": 
                    // The list is rebuilt from scratch from gcUpload.gstDevice on each address
                    // claim, with one line per device. BeginUpdate and EndUpdate keep it from
                    // redrawing once per item.
                    this.ConnectedDevicesListBox.BeginUpdate();
                    this.ConnectedDevicesListBox.Items.Clear();
                    for (uint device = 0; device < gcUpload.gstDevice.u8Count; device++)
                    {
                        // Four fields are cut from the 8-byte NAME. IdentityNumber is bits 4-5 of
                        // byte 7. Device is all of byte 5. FunctionInstance is the upper seven
                        // bits of byte 6. VehicleIDNumber joins the top three bits of byte 2 with
                        // byte 3 shifted up three. For example, byte 2 = 0x60 and byte 3 = 0x02
                        // give 3 | 16 = 19.
                        IdentityNumber = (ushort)(gcUpload.gstDevice.astInfo[device].au8NAME[7] >> 4 & 3);
                        Device = gcUpload.gstDevice.astInfo[device].au8NAME[5];
                        FunctionInstance = (ushort)(gcUpload.gstDevice.astInfo[device].au8NAME[6] >> 1);
                        VehicleIDNumber = (ushort)(gcUpload.gstDevice.astInfo[device].au8NAME[2] >> 5);
                        VehicleIDNumber |= (ushort)(gcUpload.gstDevice.astInfo[device].au8NAME[3] << 3 & 0x7ff);

                        // This combined test must come before the generic FunctionInstance 6
                        // branch. That branch would otherwise give Device 129 its general label,
                        // even when IdentityNumber is 2.
                        if ((FunctionInstance == 6) && (IdentityNumber == 2) && (Device == 129))
                        {
                            // Every label is padded to 13 characters so the fields that follow
                            // line up in the list. The "NA" label is detected later with Trim.
                            DeviceName = ("PP3 Hub;     ");
                        }
                        else if ((FunctionInstance == 100) || (FunctionInstance == 6))
                        {
                            // The device byte picks the label. Devices 1 and 4 get a label only
                            // when VehicleIDNumber is 245, and every other code, or a failed test,
                            // gives "NA".
                            switch (Device)
                            {
                                case 128:
                                    DeviceName = ("CapView;     ");
                                    break;
                                case 129:
                                    DeviceName = ("Gateway;     ");
                                    break;
                                case 135:
                                    DeviceName = ("VCM;         ");
                                    break;
                                case 1:
                                    if (VehicleIDNumber == 245) //VT//
                                    {
                                        DeviceName = ("SSQ_VT;      ");
                                    }
                                    else
                                    {
                                        DeviceName = ("NA           ");
                                    }
                                    break;
                                case 2: //SSQ
                                    DeviceName = ("SSQ_IO 12;   ");
                                    break;
                                case 4:
                                    if (VehicleIDNumber == 245) //VT//
                                    {
                                        DeviceName = ("SSQ_IO 18;   ");
                                    }
                                    else
                                    {
                                        DeviceName = ("NA           ");
                                    }
                                    break;
                                case 3:
                                    DeviceName = ("VCM Tester;  ");
                                    break;//End of SSQ
                                case 5: //CabBox or EVO
                                    DeviceName = ("Cab Box;     ");
                                    break;
                                case 6:
                                    DeviceName = ("EVO Spray;   ");
                                    break;
                                default:
                                    DeviceName = ("NA           ");
                                    break;
                            }
                        }
                        else if (FunctionInstance == 5)
                        {//Slingshot VT
                            // Device is set to 0 here, which changes only this local copy. A
                            // device with the wrong VehicleIDNumber then matches neither test
                            // below and is labelled "NA".
                            if (VehicleIDNumber != 245)
                            {//If not slingshot SA then device must be not defined
                                Device = 0;
                            }
                            if(Device==128)
                            {//128
                                DeviceName = ("SSt_VT;      ");
                            }
                            else if (Device==129)
                            {
                                DeviceName = ("SSt_IO 18;   ");
                            }
                            else
                            {
                                DeviceName = ("NA           ");
                            }
                        }
                        else
                        {
                            DeviceName = ("NA           ");
                        }

                        // The source address is written as three zero-padded digits, so 7 becomes
                        // "007".
                        SA = ("Source Address: " + String.Format("{0:d3};  ", gcUpload.gstDevice.astInfo[device].u8SourceAddress));
                        // The serial number is built from NAME byte 0, byte 1 and the low five
                        // bits of byte 2, set through the union's byte fields. u32 is cleared
                        // first so nothing from the previous device stays in the value.
                        fUnion.u32 = 0;
                        fUnion.u8_0 = gcUpload.gstDevice.astInfo[device].au8NAME[0];
                        fUnion.u8_1 = gcUpload.gstDevice.astInfo[device].au8NAME[1];
                        fUnion.u8_2 = (byte)(gcUpload.gstDevice.astInfo[device].au8NAME[2] & 0x1F);
                        SerialNumber = ("Hardware Serial Number: " + String.Format("{0:d};  ", fUnion.u32));

                        // Unknown devices are listed with only their address and serial number,
                        // and version details are never shown for them.
                        if (DeviceName.Trim() == "NA")
                        {
                            this.ConnectedDevicesListBox.Items.Add("Device Unknown - " + SA + SerialNumber);
                        }
                        else
                        {
                            // Version fields are shown only once sBootVersion is non-empty.
                            // LocateNetworkDevicesButton_Click clears all three version strings,
                            // so they appear after a new version reply fills them. Mode 0 prints
                            // "Boot", 1 prints "App", and any other value prints nothing.
                            if (gcUpload.gstDevice.astInfo[device].sBootVersion != "")
                            {
                                HardwareVersion = ("Hardware Version: " + gcUpload.gstDevice.astInfo[device].sHardwareVersion + "; ");
                                ApplicationVersion = ("Application Version: " + gcUpload.gstDevice.astInfo[device].sApplicationVersion + "; ");
                                BootVersion = ("Boot Version: " + gcUpload.gstDevice.astInfo[device].sBootVersion + "; ");
                                if (gcUpload.gstDevice.astInfo[device].u32Mode.u32 == 0)
                                {
                                    TargetMode = "Boot";
                                }
                                else if (gcUpload.gstDevice.astInfo[device].u32Mode.u32 == 1)
                                {
                                    TargetMode = "App";
                                }
                                else
                                {
                                    TargetMode = "";
                                }
                                this.ConnectedDevicesListBox.Items.Add(DeviceName + SA + SerialNumber + HardwareVersion + ApplicationVersion + BootVersion + TargetMode);
                            }
                            else
                            {
                                this.ConnectedDevicesListBox.Items.Add(DeviceName + SA + SerialNumber);
                            }

                        }
                    }
                    this.ConnectedDevicesListBox.EndUpdate();
                    break;
                case "StatusListBox": 
                    StatusListBox.BeginUpdate();
                    // The list drains gcUpload.gasStatus into itself and empties it, so each
                    // message is added once. The oldest lines are then trimmed so fewer than 1000
                    // remain; with 1003 items, four are removed to leave 999. The last line is
                    // selected so the newest text stays in view. An empty list sets SelectedIndex
                    // to -1.
                    for (int i = 0; i < gcUpload.gasStatus.Count; i++)
                    {
                        StatusListBox.Items.Add(gcUpload.gasStatus[i]);
                    }
                    gcUpload.gasStatus.Clear();
                    while ((StatusListBox.Items.Count >= 1000))
                    {
                        StatusListBox.Items.RemoveAt(0);
                    }
                    StatusListBox.SelectedIndex = StatusListBox.Items.Count - 1;
                    StatusListBox.EndUpdate();
                    break;
                case "LocateButton": 
                    // Called when the upload engine returns to its initial state or asks for the
                    // buttons to be updated, so the user can search for devices again.
                    LocateNetworkDevicesButton.Enabled = true;
                    break;
                case "ScrollToBottomOfListBox": 
                    break;
                case "ConnectedDevicesListBox": 
                    // Re-enables the device list that BeginUploadButton_Click or force-boot mode
                    // disabled.
                    ConnectedDevicesListBox.Enabled = true;
                    break;
                case "UploadProgressBarValue": 
                    // The value must stay within the 0-1000 range set in ZennerixCANDiag_Load, or
                    // the ProgressBar setter throws.
                    UploadProgressBar.Value = gcUpload.UploadProgressBarValue;
                    break;
            }
        }
        /// <summary>
        /// Redraws only the receive slots whose flUpdate flag is set, on both buses. Each slot
        /// becomes one parent row, plus one child row per decoded parameter of its PGN. PGN 0xEF00
        /// rows are keyed by message name, other PGNs in the table by 8-digit hex ID, and PGNs
        /// missing from the table by "None Available " plus the slot index. A parent is found by
        /// its Name and rewritten, or the next unused pooled node is appended.
        /// </summary>
        private void fnUpdateDisplay()
        {            
            DoubleUnion doubleUnion = new DoubleUnion();
            this.CANDiagTreeView.BeginUpdate();
            this.ISOTreeView.BeginUpdate();

            // i selects both the bus in gcCAN.gastRxRepeatData and the node pool. Bus 0 goes to
            // ISOTreeView and bus 1 to CANDiagTreeView.
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < gcCAN.gastRxRepeatData[i].u8MessagesReceived; j++)
                {
                    if (gcCAN.gastRxRepeatData[i].astData[j].flUpdate == true)
                    {//Checks for new data
                        // The flag is cleared before rendering. The slot is then skipped on later
                        // passes until gcCAN flags new data, so rows drawn in the other number
                        // format keep that format until their next frame.
                        gcCAN.gastRxRepeatData[i].astData[j].flUpdate = false;
                        // The PGN is bits 8-24 of the identifier, less the destination byte of a
                        // PDU1 identifier (PDU format below 0xF0). For example 0x18FEF100 gives
                        // 0xFEF1, and 0x18EF001C and 0x18EF2A1C both give 0xEF00.
                        UInt32 PGN = ((gcCAN.gastRxRepeatData[i].astData[j].u32Id >> 8) & (((gcCAN.gastRxRepeatData[i].astData[j].u32Id & 0xFF0000) < 0xF00000) ? 0x0001FF00u : 0x0001FFFFu));
                        string treeData;
                        // Becomes true when any message row has this PGN, even if the filter then
                        // hides it. The "None Available" branch below therefore runs only for PGNs
                        // absent from the table.
                        bool messageParsedYesno = false;
                        int k;
                        //Find the name
                        for (k = 0; k < stTranslation.u32MsgCount; k++)
                        {//First see if the PGN is in the Ag exception list
                            if (PGN == stTranslation.stMessage[k].u32PGN)
                            {
                                messageParsedYesno = true;
                                // An 0xEF00 entry whose byte 7 value doesn't match names no row,
                                // so its parameters must not be written under another row.
                                if ((PGN == 0xEF00) && (gcCAN.gastRxRepeatData[i].astData[j].au8Data[7] != stTranslation.stMessage[k].u32Value))
                                {
                                    continue;
                                }
                                //This message has been modelled, or at least is part of the filtered PGN list.
                                if (this.FilterChild.gstItems.aflChecked[k] || this.FilterChild.gstItems.aflChecked[this.FilterChild.gstItems.u32NumberOfItems - 1] || i == 0)
                                {//Add message to the user display list.
                                    // j2 is first the byte counter for the data column and then
                                    // the index of the parent node that was found or appended. The
                                    // parameter region below relies on that final value to pick
                                    // its ChildNodes row.
                                    uint j2 = 0;

                                    #region Generate display Header

                                    if (PGN == 0xEF00)
                                    {//This is the proprietary message which contains multiple parameters.
                                        if (gcCAN.gastRxRepeatData[i].astData[j].au8Data[7] == stTranslation.stMessage[k].u32Value)
                                        {
                                            //Add message to the user display list.
                                            treeData = gcCAN.gastRxRepeatData[i].astData[j].u64TimeStamp.ToString();
                                            while (treeData.Length < 12)
                                            {
                                                treeData += " ";
                                            }
                                            treeData += gcCAN.gastRxRepeatData[i].astData[j].u32Count.ToString();
                                            while (treeData.Length < 19)
                                            {
                                                treeData += " ";
                                            }
                                            if (HexidecimalToolStripMenuItem.Checked == true)
                                            {
                                                // The full identifier is written as eight uppercase
                                                // hex digits with a 0x prefix, for example
                                                // 0x18FEF100, or as a plain decimal number in
                                                // Decimal mode.
                                                String strRx = String.Format("{0:x8}", gcCAN.gastRxRepeatData[i].astData[j].u32Id);
                                                treeData += ("0x" + strRx.ToUpper());
                                            }
                                            else
                                            {
                                                treeData += gcCAN.gastRxRepeatData[i].astData[j].u32Id.ToString();
                                            }

                                            while (treeData.Length < 31)
                                            {
                                                treeData += " ";
                                            }
                                            if (HexidecimalToolStripMenuItem.Checked == true)
                                            {
                                                // The source address is the identifier's low byte,
                                                // so 0x18EF2A1C shows SA 0x1C.
                                                String strRx = String.Format("{0:x2}", (gcCAN.gastRxRepeatData[i].astData[j].u32Id & 0xFF));
                                                treeData += ("0x" + strRx.ToUpper());
                                            }
                                            else
                                            {
                                                treeData += (gcCAN.gastRxRepeatData[i].astData[j].u32Id & 0xFF);
                                            }
                                            while (treeData.Length < 37)
                                            {
                                                treeData += " ";
                                            }
                                            // Only a PDU1 identifier (PDU format below 0xF0)
                                            // carries a destination address, in bits 8-15. So
                                            // 0x18EF2A1C shows DA 0x2A, while 0x18FEF100 shows
                                            // "NA".
                                            if ((gcCAN.gastRxRepeatData[i].astData[j].u32Id & 0xFF0000) < 0xF00000)
                                            {
                                                if (HexidecimalToolStripMenuItem.Checked == true)
                                                {
                                                    String strRx = String.Format("{0:x2}", ((gcCAN.gastRxRepeatData[i].astData[j].u32Id & 0xFF00) >> 8));
                                                    treeData += ("0x" + strRx.ToUpper());
                                                }
                                                else
                                                {
                                                    treeData += ((gcCAN.gastRxRepeatData[i].astData[j].u32Id & 0xFF00) >> 8);
                                                }

                                            }
                                            else
                                            {
                                                treeData += "NA";
                                            }
                                            while (treeData.Length < 43)
                                            {
                                                treeData += " ";
                                            }
                                            // The DLC is followed by four spaces so the data
                                            // starts at column 48. Byte n is written at column 48
                                            // + 5n and padded to 53 + 5n, so 8 bytes end at column
                                            // 88 before the pad to 89.
                                            treeData += (gcCAN.gastRxRepeatData[i].astData[j].u16DLC.ToString()) + "    ";
                                            for (j2 = 0; j2 < gcCAN.gastRxRepeatData[i].astData[j].u16DLC; j2++)
                                            {
                                                if (HexidecimalToolStripMenuItem.Checked == true)
                                                {
                                                    String strRx = String.Format("{0:x2}", gcCAN.gastRxRepeatData[i].astData[j].au8Data[j2]);
                                                    treeData += ("0x" + strRx.ToUpper());
                                                }
                                                else
                                                {
                                                    treeData += gcCAN.gastRxRepeatData[i].astData[j].au8Data[j2];
                                                }

                                                while (treeData.Length < (53 + j2 * 5))
                                                {
                                                    treeData += " ";
                                                }
                                            }

                                            while (treeData.Length < 89)
                                            {
                                                treeData += " ";
                                            }
                                            treeData = treeData + stTranslation.stMessage[k].sName;

                                            // The search stops at the first parent with this
                                            // message name. When none matches, j2 ends equal to
                                            // the count, and that unused pooled node is filled and
                                            // then appended below.
                                            for (j2 = 0; j2 < stNodes[i].u32NumberOfParantNodes; j2++)//Overwrite stale node
                                            {
                                                if (stNodes[i].ParantNodes[j2].Name == stTranslation.stMessage[k].sName)
                                                {
                                                    break;
                                                }
                                            }

                                            stNodes[i].ParantNodes[j2].Text = treeData;
                                            stNodes[i].ParantNodes[j2].Name = stTranslation.stMessage[k].sName;

                                            // Post-increment adds node j2 and then counts it, so
                                            // the next new row takes the following pooled node.
                                            if (j2 == stNodes[i].u32NumberOfParantNodes)
                                            {//New data
                                                if (i == 0)
                                                {//ISO Node
                                                    this.ISOTreeView.Nodes.Add(stNodes[i].ParantNodes[stNodes[i].u32NumberOfParantNodes++]);
                                                }
                                                else
                                                {//Zennerix Node
                                                    this.CANDiagTreeView.Nodes.Add(stNodes[i].ParantNodes[stNodes[i].u32NumberOfParantNodes++]);
                                                }

                                            }
                                        }
                                    }
                                    else
                                    {//Parameter is not part of the PGN 0xef00 group; so no message modelling exists.
                                        //Add message to the user display list.
                                        treeData = gcCAN.gastRxRepeatData[i].astData[j].u64TimeStamp.ToString();
                                        while (treeData.Length < 12)
                                        {
                                            treeData += " ";
                                        }
                                        treeData += gcCAN.gastRxRepeatData[i].astData[j].u32Count.ToString();
                                        while (treeData.Length < 19)
                                        {
                                            treeData += " ";
                                        }
                                        // The hex ID is computed in both display modes because it
                                        // is the node key. Switching between Decimal and
                                        // Hexidecimal therefore updates the same row instead of
                                        // adding a second one.
                                        String hexID = String.Format("{0:x8}", gcCAN.gastRxRepeatData[i].astData[j].u32Id);
                                        if (HexidecimalToolStripMenuItem.Checked == true)
                                        {
                                            treeData += ("0x" + hexID.ToUpper());
                                        }
                                        else
                                        {
                                            treeData += gcCAN.gastRxRepeatData[i].astData[j].u32Id.ToString();
                                        }

                                        while (treeData.Length < 31)
                                        {
                                            treeData += " ";
                                        }
                                        if (HexidecimalToolStripMenuItem.Checked == true)
                                        {
                                            String strRx = String.Format("{0:x2}", (gcCAN.gastRxRepeatData[i].astData[j].u32Id & 0xFF));
                                            treeData += ("0x" + strRx.ToUpper());
                                        }
                                        else
                                        {
                                            treeData += (gcCAN.gastRxRepeatData[i].astData[j].u32Id & 0xFF);
                                        }
                                        while (treeData.Length < 37)
                                        {
                                            treeData += " ";
                                        }
                                        if ((gcCAN.gastRxRepeatData[i].astData[j].u32Id & 0xFF0000) < 0xF00000)
                                        {
                                            if (HexidecimalToolStripMenuItem.Checked == true)
                                            {
                                                String strRx = String.Format("{0:x2}", ((gcCAN.gastRxRepeatData[i].astData[j].u32Id & 0xFF00) >> 8));
                                                treeData += ("0x" + strRx.ToUpper());
                                            }
                                            else
                                            {
                                                treeData += ((gcCAN.gastRxRepeatData[i].astData[j].u32Id & 0xFF00) >> 8);
                                            }

                                        }
                                        else
                                        {
                                            treeData += "NA";
                                        }
                                        while (treeData.Length < 43)
                                        {
                                            treeData += " ";
                                        }
                                        treeData += (gcCAN.gastRxRepeatData[i].astData[j].u16DLC.ToString()) + "    ";
                                        for (j2 = 0; j2 < gcCAN.gastRxRepeatData[i].astData[j].u16DLC; j2++)
                                        {
                                            if (HexidecimalToolStripMenuItem.Checked == true)
                                            {
                                                String strRx = String.Format("{0:x2}", gcCAN.gastRxRepeatData[i].astData[j].au8Data[j2]);
                                                treeData += ("0x" + strRx.ToUpper());
                                            }
                                            else
                                            {
                                                treeData += gcCAN.gastRxRepeatData[i].astData[j].au8Data[j2];
                                            }

                                            while (treeData.Length < (53 + j2 * 5))
                                            {
                                                treeData += " ";
                                            }
                                        }

                                        while (treeData.Length < 89)
                                        {
                                            treeData += " ";
                                        }
                                        treeData = treeData + stTranslation.stMessage[k].sName;

                                        for (j2 = 0; j2 < stNodes[i].u32NumberOfParantNodes; j2++)//Overwrite stale node
                                        {
                                            // Keying by the full identifier gives each distinct
                                            // identifier its own row. For example, one PGN sent
                                            // from two source addresses shows as two rows.
                                            if (stNodes[i].ParantNodes[j2].Name == hexID)
                                            {
                                                break;
                                            }
                                        }

                                        stNodes[i].ParantNodes[j2].Text = treeData;
                                        stNodes[i].ParantNodes[j2].Name = hexID;

                                        if (j2 == stNodes[i].u32NumberOfParantNodes)
                                        {//New data
                                            if (i == 0)
                                            {//ISO Node
                                                this.ISOTreeView.Nodes.Add(stNodes[i].ParantNodes[stNodes[i].u32NumberOfParantNodes++]);
                                            }
                                            else
                                            {//Zennerix Node
                                                this.CANDiagTreeView.Nodes.Add(stNodes[i].ParantNodes[stNodes[i].u32NumberOfParantNodes++]);
                                            }

                                        }
                                    }

                                    #endregion Generate display Header

                                    #region Generate Display Parameters
                                    // Counts the parameters found so far for this PGN and picks
                                    // the child column. The first matching parameter goes to
                                    // ChildNodes[j2, 0], the next to [j2, 1], and so on.
                                    uint u32ParameterCount = 0;
                                    for (int k2 = 0; k2 < stTranslation.u32ParameterCount; k2++)
                                    {
                                        // Parameters are matched on PGN alone. For 0xEF00, every
                                        // 0xEF00 parameter row is decoded under whichever 0xEF00
                                        // message row matched byte 7.
                                        if (PGN == stTranslation.stParameter[k2].u32PGN)
                                        {
                                            treeData = stTranslation.stParameter[k2].sName + " = ";
                                            // Bytes is the start bit plus the bit length rounded up
                                            // to whole bytes. A mask is used only when the field
                                            // ends inside a byte: 12 bits from bit 0 gives Bytes 2
                                            // and Mask 0xFFF, while 16 bits from bit 0 gives Bytes
                                            // 2 and no mask.
                                            uint Bytes = (stTranslation.stParameter[k2].u32StartBit + stTranslation.stParameter[k2].u32BitLength) / 8;
                                            ulong Mask = 0;
                                            if (((stTranslation.stParameter[k2].u32StartBit + stTranslation.stParameter[k2].u32BitLength) % 8) > 0)
                                            {
                                                Bytes++;
                                                Mask = 1;
                                                Mask = (Mask << (byte)stTranslation.stParameter[k2].u32BitLength) - 1;
                                            }

                                            doubleUnion.u64 = 0;
                                            uint u32Count = 0;
                                            for (u32Count = 0; u32Count < Bytes; u32Count++)
                                            {
                                                // Bytes are joined little-endian from u32StartByte.
                                                // For example, data[2]=0x34 and data[3]=0x12 with
                                                // start byte 2 give 0x1234 = 4660. The shift drops
                                                // the bits below the start bit and the mask keeps
                                                // the field's bits.
                                                doubleUnion.u64 += gcCAN.gastRxRepeatData[i].astData[j].au8Data[stTranslation.stParameter[k2].u32StartByte + u32Count] * (ulong)Math.Pow(256, u32Count);
                                            }
                                            doubleUnion.u64 >>= (int)stTranslation.stParameter[k2].u32StartBit;
                                            if (Mask != 0)
                                            {
                                                doubleUnion.u64 = doubleUnion.u64 & Mask;
                                            }

                                            // The scaled value is raw times resolution plus the
                                            // offset, as in J1939. For example, raw 100,
                                            // resolution 1 and offset -40 give 60.
                                            doubleUnion.db = doubleUnion.u64 * stTranslation.stParameter[k2].dResolution + stTranslation.stParameter[k2].dOffset;
                                            // The scaled value is added with double's default
                                            // ToString, which follows the current culture, for
                                            // example "60" or "0.5".
                                            treeData += doubleUnion.db;

                                            // For a state parameter, the first pair whose value
                                            // exactly equals the scaled double adds its name. With
                                            // pairs (0, "A") and (1, "B"), a value of 1 gives "=
                                            // B" and a value of 3 gives "= NA".
                                            if (stTranslation.stParameter[k2].u32ValueCount > 0)
                                            {
                                                for (u32Count = 0; u32Count < stTranslation.stParameter[k2].u32ValueCount; u32Count++)
                                                {
                                                    if (stTranslation.stParameter[k2].au32Value[u32Count] == doubleUnion.db)
                                                    {
                                                        treeData = treeData + " = " + stTranslation.stParameter[k2].asValueName[u32Count];
                                                        break;
                                                    }
                                                }
                                                if (u32Count == stTranslation.stParameter[k2].u32ValueCount)
                                                {
                                                    treeData += " = NA";
                                                }
                                            }
                                            // sUnits stays null when the file's units field was
                                            // empty, and then nothing is appended.
                                            if (stTranslation.stParameter[k2].sUnits != null)
                                            {
                                                treeData = treeData + " " + stTranslation.stParameter[k2].sUnits;
                                            }
                                            // The text is refreshed on every pass. The child is
                                            // attached to its parent only while its Name is still
                                            // empty, so it is added once, and again after
                                            // ResetButton_Click clears the names.
                                            stNodes[i].ChildNodes[j2, u32ParameterCount].Text = (treeData);
                                            if (stNodes[i].ChildNodes[j2, u32ParameterCount].Name == "")
                                            {
                                                stNodes[i].ChildNodes[j2, u32ParameterCount].Name = stTranslation.stParameter[k2].sName;
                                                stNodes[i].ParantNodes[j2].Nodes.Add(stNodes[i].ChildNodes[j2, u32ParameterCount]);
                                            }
                                            u32ParameterCount++;
                                        }
                                    }
                                    #endregion Generate Display Parameters
                                }
                            }
                        }
                        // A PGN missing from the table is shown only when the filter list has more
                        // than one item and fewer items than aflChecked can hold. It is then drawn
                        // if either of the last two entries is checked, or always on bus 0.
                        if(!messageParsedYesno && FilterChild.gstItems.u32NumberOfItems < FilterChild.gstItems.aflChecked.Length && FilterChild.gstItems.u32NumberOfItems >1)
                        {//If the PGN does not exist in the Ag exception list and we still have room, add it, and see if we should display it.
                            if (this.FilterChild.gstItems.aflChecked[this.FilterChild.gstItems.u32NumberOfItems - 1] || this.FilterChild.gstItems.aflChecked[this.FilterChild.gstItems.u32NumberOfItems - 2] || i == 0)
                            {//Add message to the user display list.
                                treeData = gcCAN.gastRxRepeatData[i].astData[j].u64TimeStamp.ToString();
                                while (treeData.Length < 12)
                                {
                                    treeData += " ";
                                }
                                treeData += gcCAN.gastRxRepeatData[i].astData[j].u32Count.ToString();
                                while (treeData.Length < 19)
                                {
                                    treeData += " ";
                                }
                                if (HexidecimalToolStripMenuItem.Checked == true)
                                {
                                    String strRx = String.Format("{0:x8}", gcCAN.gastRxRepeatData[i].astData[j].u32Id);
                                    treeData += ("0x" + strRx.ToUpper());
                                }
                                else
                                {
                                    treeData += gcCAN.gastRxRepeatData[i].astData[j].u32Id.ToString();
                                }

                                while (treeData.Length < 31)
                                {
                                    treeData += " ";
                                }
                                if (HexidecimalToolStripMenuItem.Checked == true)
                                {
                                    String strRx = String.Format("{0:x2}", (gcCAN.gastRxRepeatData[i].astData[j].u32Id & 0xFF));
                                    treeData += ("0x" + strRx.ToUpper());
                                }
                                else
                                {
                                    treeData += (gcCAN.gastRxRepeatData[i].astData[j].u32Id & 0xFF);
                                }
                                while (treeData.Length < 37)
                                {
                                    treeData += " ";
                                }
                                if ((gcCAN.gastRxRepeatData[i].astData[j].u32Id & 0xFF0000) < 0xF00000)
                                {
                                    if (HexidecimalToolStripMenuItem.Checked == true)
                                    {
                                        String strRx = String.Format("{0:x2}", ((gcCAN.gastRxRepeatData[i].astData[j].u32Id & 0xFF00) >> 8));
                                        treeData += ("0x" + strRx.ToUpper());
                                    }
                                    else
                                    {
                                        treeData += ((gcCAN.gastRxRepeatData[i].astData[j].u32Id & 0xFF00) >> 8);
                                    }

                                }
                                else
                                {
                                    treeData += "NA";
                                }
                                while (treeData.Length < 43)
                                {
                                    treeData += " ";
                                }
                                treeData += (gcCAN.gastRxRepeatData[i].astData[j].u16DLC.ToString()) + "    ";
                                uint j2;
                                for (j2 = 0; j2 < gcCAN.gastRxRepeatData[i].astData[j].u16DLC; j2++)
                                {
                                    if (HexidecimalToolStripMenuItem.Checked == true)
                                    {
                                        String strRx = String.Format("{0:x2}", gcCAN.gastRxRepeatData[i].astData[j].au8Data[j2]);
                                        treeData += ("0x" + strRx.ToUpper());
                                    }
                                    else
                                    {
                                        treeData += gcCAN.gastRxRepeatData[i].astData[j].au8Data[j2];
                                    }

                                    while (treeData.Length < (53 + j2 * 5))
                                    {
                                        treeData += " ";
                                    }
                                }

                                while (treeData.Length < 89)
                                {
                                    treeData += " ";
                                }
                                // Rows for PGNs missing from the table take the fixed name "None
                                // Available" and have no child parameters.
                                treeData = treeData + "None Available";

                                for (j2 = 0; j2 < stNodes[i].u32NumberOfParantNodes; j2++)//Overwrite stale node
                                {
                                    // The key is tied to receive slot j. Slot 5, for example,
                                    // always reuses the node named "None Available 5", whatever
                                    // identifier the slot currently holds.
                                    if (stNodes[i].ParantNodes[j2].Name == "None Available " + j)
                                    {
                                        break;
                                    }
                                }

                                stNodes[i].ParantNodes[j2].Text = treeData;
                                stNodes[i].ParantNodes[j2].Name = "None Available " + j;

                                if (j2 == stNodes[i].u32NumberOfParantNodes)
                                {//New data
                                    if (i == 0)
                                    {//ISO Node
                                        this.ISOTreeView.Nodes.Add(stNodes[i].ParantNodes[stNodes[i].u32NumberOfParantNodes++]);
                                    }
                                    else
                                    {//Zennerix Node
                                        this.CANDiagTreeView.Nodes.Add(stNodes[i].ParantNodes[stNodes[i].u32NumberOfParantNodes++]);
                                    }

                                }
                            }
                        }
                    }
                }//End of Messages Received
            }//End of Array Count

            // Matches the BeginUpdate calls at the top, so both trees repaint once after all slots
            // are written.
            this.CANDiagTreeView.EndUpdate();
            this.ISOTreeView.EndUpdate();
        }

        /// <summary>
        /// Stops USB communication when the form closes. Any exception from Shutdown is rethrown
        /// unchanged.
        /// </summary>
        private void ZennerixCANDiag_Closed(Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                gcUSB.Shutdown();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The order of calls matters. gcCAN must exist before USBCommunication takes it by
        /// reference, and is then linked back to gcUSB. frmMy is set before Startup. gcUpload needs
        /// both objects. The translation file is read so the filter list is filled before the
        /// filter request is built. Sleep blocks the UI thread for one second before
        /// fnTxInitializeTranslator, and no timer tick runs during that time.
        /// </summary>
        private void ZennerixCANDiag_Load(Object eventSender, System.EventArgs eventArgs)
        {
            UploadProgressBar.Minimum = 0;
            // The bar's range is 0-1000, so SoftwareUpload's progress value is read in tenths of a
            // percent.
            UploadProgressBar.Maximum = 1000;

            // Create our USB Communication Class passing in a CAN Rx/Tx Class
            gcCAN = new CANRxTx();
            gcUSB = new USBCommunication(ref gcCAN);
            gcCAN.fnInitializeCANRxTxClass(ref gcUSB);
            // USB Comm needs to show updates to this form
            gcUSB.frmMy = this;
            // Initialize the USB Communication
            gcUSB.Startup();
            // Create our software upload class
            gcUpload = new SoftwareUpload(ref gcCAN, ref gcUSB);
            // SoftwareUpload calls fnUploadUpdate to have its queued status lines drained into
            // StatusListBox.
            gcUpload.fnUploadUpdate = fnUpdateWindow;
            // Message Parsing
            fnOpenTranslationFile();
            //While the USB Device is looking for the hardware we can update the USB Core and Version
            gcCAN.fnBuildFilterRequestMessage();
            System.Threading.Thread.Sleep(1000);
            gcUSB.fnTxInitializeTranslator();
        }
        private void fnUpdateWindow()
        {
            MyMarshalToForm("StatusListBox", "");
        }
        /// <summary>
        /// Toggles logging. Starting logging asks for a .txt file, deletes any existing file with
        /// that name, creates a new one and sets gflLogFileOpen. Stopping clears the flag and the
        /// check mark before closing the writer. Cancelling the dialog changes nothing. Exceptions
        /// are rethrown unchanged.
        /// </summary>
        private void LogDataToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (!gcUSB.gflLogFileOpen)
                {
                    // Prompt for a log file name
                    SaveFileDialog oDlg = new SaveFileDialog();
                    oDlg.DefaultExt = ".txt";
                    oDlg.Filter = "(*.txt)|*.txt";
                    // The dialog starts with the last log file name used, which is kept on gcUSB.
                    oDlg.FileName = gcUSB.sLastLogFileOpen;
                    if (oDlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    {
                        return;
                    }
                    String sFileName = oDlg.FileName;
                    if ((sFileName == "") || (sFileName == null))
                    {
                        MessageBox.Show("Invalid File Name", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    else
                    {
                        if (File.Exists(sFileName))
                        {
                            File.Delete(sFileName);
                        }
                        gcUSB.sLastLogFileOpen = sFileName;
                        gcUSB.LogWriter = File.CreateText(gcUSB.sLastLogFileOpen);
                        gcUSB.gflLogFileOpen = true;
                        LogDataToolStripMenuItem.Checked = true;
                    }
                }
                else
                {
                    gcUSB.gflLogFileOpen = false;
                    LogDataToolStripMenuItem.Checked = false;
                    gcUSB.LogWriter.Close();
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Runs every 10 ms (Interval set in InitializeComponent) on the UI thread. It advances
        /// gcUpload.gu64SystemTime by the interval in milliseconds, runs one step of the upload
        /// engine and its response check, and increments gcCAN.RxTimer. It then relays the flags
        /// set by the other objects, clearing each one before its Invoke so that each set causes
        /// exactly one UI update.
        /// </summary>
        private void CANDiagTimer_Tick(System.Object sender, System.EventArgs e)
        {
            gcUpload.gu64SystemTime += (ulong)CANDiagTimer.Interval;
            gcUpload.fnSoftwareUploadEngine();
            gcUpload.fnGetResponse();
            gcCAN.RxTimer++;

            #region Update the Screen
            if (gu16LastUploadProgressBarValue != gcUpload.UploadProgressBarValue)
            {
                gu16LastUploadProgressBarValue = gcUpload.UploadProgressBarValue;
                MyMarshalToForm("UploadProgressBarValue", "");
            }
            // When the engine returns to its initial state, both the locate button and the device
            // list are re-enabled.
            if (gcUpload.flReturnToInitState == true)
            {
                gcUpload.flReturnToInitState = false;
                MyMarshalToForm("LocateButton", "");
                MyMarshalToForm("ConnectedDevicesListBox", "");
            }
            if (gcUpload.gflUpdateButtons == true)
            {
                gcUpload.gflUpdateButtons = false;
                MyMarshalToForm("LocateButton", "");
            }
            if (gcUpload.gflAddressClaimReceived == true)
            {
                gcUpload.gflAddressClaimReceived = false;
                MyMarshalToForm("AddressClaim", "");
            }
            if (gcUSB.gflUpdate == true)
            {
                gcUSB.gflUpdate = false;
                MyMarshalToForm("UpdateScreen", "");
            }
            #endregion Update the Screen

            // 100 ticks of 10 ms reach the 1000 threshold, so the bus load label refreshes about
            // once a second.
            this.gu32BusLoadTimeout += (uint)CANDiagTimer.Interval;
            if (gu32BusLoadTimeout >= PARAMETER_LIST_SIZE)
            {
                gu32BusLoadTimeout = 0;
                MyMarshalToForm("UpdateBusLoad","");
            }
        }
        /// <summary>
        /// Loads the message and parameter tables from a file named in the code, found in the
        /// working directory, or else from a file the user picks. Cancelling or an empty name
        /// leaves both tables empty and skips loading the filter. A parse error propagates out of
        /// this method. Each line is a list of fields, every one ending in a comma, including the
        /// last.
        /// </summary>
        private void fnOpenTranslationFile()
        {

            String strFileName = "ZennerixCANDiag.txt";
            if (File.Exists(strFileName) == false)
            {
                // Get the File Name
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.DefaultExt = ".txt";
                ofd.Filter = "(*.txt)|*.txt";
                ofd.FileName = "ZennerixCANDiag.txt";
                if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }

                strFileName = ofd.FileName;

                if ((strFileName == "") || (strFileName == null))
                {
                    MessageBox.Show("Invalid File Name", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // Open the File
            StreamReader hFileRd = new StreamReader(strFileName);
            char[] arrtext = new char[1000];
            char[] arrname = new char[1000];

            hFileRd.BaseStream.Seek(0, SeekOrigin.Begin);
            // The reader is closed also when a line fails to parse, so the file is not
            // held open for the life of the program.
            try
            {
                while (hFileRd.EndOfStream == false)
                {
                    // Get a line from the file
                    arrtext = hFileRd.ReadLine().ToCharArray();
                    int u32DataCount = 0;
                    int u32NameCount = 0;

                    // The first field is copied up to its comma, but only arrname[0] is tested, so
                    // the row type is its first character.
                    while (arrtext[u32DataCount] != ',') { arrname[u32NameCount++] = arrtext[u32DataCount++]; }

                    // A message row is "0,PGN,[value,]name,", with the PGN in hex. For example,
                    // "0,FEF1,Speed Msg," stores PGN 0xFEF1 named "Speed Msg". The extra decimal
                    // value field is read only when the PGN is EF00.
                    if (arrname[0] == '0')
                    {//Receives a message
                        u32NameCount = 0;
                        // The pre-increment steps past the comma that ended the previous field
                        // before copying the next one.
                        while (arrtext[++u32DataCount] != ',') { arrname[u32NameCount++] = arrtext[u32DataCount]; }
                        String tempArrName = (new string(arrname)).Substring(0, u32NameCount);
                        // The text is parsed as base 16, so "EF00" and "ef00" both give 0xEF00.
                        // Text that is not hex makes Convert throw a FormatException.
                        stTranslation.stMessage[stTranslation.u32MsgCount].u32PGN = System.Convert.ToUInt32(tempArrName, 16);
                        if (stTranslation.stMessage[stTranslation.u32MsgCount].u32PGN == 0xEF00)
                        {
                            u32NameCount = 0;
                            while (arrtext[++u32DataCount] != ',') { arrname[u32NameCount++] = arrtext[u32DataCount]; }
                            tempArrName = (new string(arrname)).Substring(0, u32NameCount);
                            stTranslation.stMessage[stTranslation.u32MsgCount].u32Value = System.Convert.ToUInt32(tempArrName);
                        }
                        u32NameCount = 0;
                        while (arrtext[++u32DataCount] != ',') { arrname[u32NameCount++] = arrtext[u32DataCount]; }
                        stTranslation.stMessage[stTranslation.u32MsgCount].sName = (new string(arrname)).Substring(0, u32NameCount);


                        stTranslation.u32MsgCount++;
                    }
                    else
                    {//Receives a parameter
                        // A parameter row is
                        // "type,PGN,name,startByte,startBit,bitLength,resolution,offset,units,",
                        // followed by value,name pairs for type '2'. For example,
                        // "1,FEF1,Speed,1,0,16,0.5,0,km/h," reads 16 bits from byte 1, scaled by
                        // 0.5.
                        u32NameCount = 0;
                        while (arrtext[++u32DataCount] != ',') { arrname[u32NameCount++] = arrtext[u32DataCount]; }
                        String tempArrName = (new string(arrname)).Substring(0, u32NameCount);
                        stTranslation.stParameter[stTranslation.u32ParameterCount].u32PGN = Convert.ToUInt32(tempArrName, 16);
                        u32NameCount = 0;
                        while (arrtext[++u32DataCount] != ',') { arrname[u32NameCount++] = arrtext[u32DataCount]; }
                        stTranslation.stParameter[stTranslation.u32ParameterCount].sName = (new string(arrname)).Substring(0, u32NameCount);
                        u32NameCount = 0;
                        while (arrtext[++u32DataCount] != ',') { arrname[u32NameCount++] = arrtext[u32DataCount]; }
                        tempArrName = (new string(arrname)).Substring(0, u32NameCount);
                        stTranslation.stParameter[stTranslation.u32ParameterCount].u32StartByte = Convert.ToUInt32(tempArrName);
                        u32NameCount = 0;
                        while (arrtext[++u32DataCount] != ',') { arrname[u32NameCount++] = arrtext[u32DataCount]; }
                        tempArrName = (new string(arrname)).Substring(0, u32NameCount);
                        stTranslation.stParameter[stTranslation.u32ParameterCount].u32StartBit = Convert.ToUInt32(tempArrName);
                        u32NameCount = 0;
                        while (arrtext[++u32DataCount] != ',') { arrname[u32NameCount++] = arrtext[u32DataCount]; }
                        tempArrName = (new string(arrname)).Substring(0, u32NameCount);
                        stTranslation.stParameter[stTranslation.u32ParameterCount].u32BitLength = Convert.ToUInt32(tempArrName);
                        u32NameCount = 0;
                        while (arrtext[++u32DataCount] != ',') { arrname[u32NameCount++] = arrtext[u32DataCount]; }
                        tempArrName = (new string(arrname)).Substring(0, u32NameCount);
                        stTranslation.stParameter[stTranslation.u32ParameterCount].dResolution = Convert.ToDouble(tempArrName);
                        u32NameCount = 0;
                        while (arrtext[++u32DataCount] != ',') { arrname[u32NameCount++] = arrtext[u32DataCount]; }
                        tempArrName = (new string(arrname)).Substring(0, u32NameCount);
                        stTranslation.stParameter[stTranslation.u32ParameterCount].dOffset = Convert.ToDouble(tempArrName);
                        u32NameCount = 0;

                        while (arrtext[++u32DataCount] != ',') { arrname[u32NameCount++] = arrtext[u32DataCount]; }
                        // An empty units field leaves sUnits null, which fnUpdateDisplay tests
                        // before appending units.
                        if (u32NameCount != 0)
                        {
                            stTranslation.stParameter[stTranslation.u32ParameterCount].sUnits = (new string(arrname)).Substring(0, u32NameCount);
                        }

                        if (arrtext[0] == '2')
                        {//Parameter is a state

                            // Pairs are read until the comma index reaches the last character. For
                            // example, a tail of ",0,Off,1,On," reads two pairs and stops at the
                            // final comma.
                            while (u32DataCount < arrtext.Length - 1)
                            {
                                u32NameCount = 0;
                                while (arrtext[++u32DataCount] != ',') { arrname[u32NameCount++] = arrtext[u32DataCount]; }
                                tempArrName = (new string(arrname)).Substring(0, u32NameCount);
                                stTranslation.stParameter[stTranslation.u32ParameterCount].au32Value[stTranslation.stParameter[stTranslation.u32ParameterCount].u32ValueCount] = Convert.ToUInt32(tempArrName);
                                u32NameCount = 0;
                                while (arrtext[++u32DataCount] != ',') { arrname[u32NameCount++] = arrtext[u32DataCount]; }
                                tempArrName = (new string(arrname)).Substring(0, u32NameCount);
                                // The post-increment stores the name at the same index as its
                                // value and then counts the pair.
                                stTranslation.stParameter[stTranslation.u32ParameterCount].asValueName[stTranslation.stParameter[stTranslation.u32ParameterCount].u32ValueCount++] = tempArrName;
                            }
                        }
                        stTranslation.u32ParameterCount++;
                    }
                }
            }
            finally
            {
                hFileRd.Close();
            }
            // The names are copied in row order, so filter index k lines up with message row k in
            // fnUpdateDisplay.
            for (int i = 0; i < stTranslation.u32MsgCount; i++)
            {
                FilterChild.gstItems.asFilter[i] = stTranslation.stMessage[i].sName;
            }
            FilterChild.fnLoadFilter();
        }

        /// <summary>
        /// Switches to decimal display and redraws. Only slots with new data are redrawn, so other
        /// rows change format when their next frame arrives.
        /// </summary>
        private void DecimalToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            HexidecimalToolStripMenuItem.Checked = false;
            DecimalToolStripMenuItem.Checked = true;
            fnUpdateDisplay();
        }

        /// <summary>
        /// Switches to hexadecimal display and redraws. Only slots flagged with new data change
        /// format right away.
        /// </summary>
        private void HexidecimalToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            HexidecimalToolStripMenuItem.Checked = true;
            DecimalToolStripMenuItem.Checked = false;
            fnUpdateDisplay();
        }
        /// <summary>
        /// FilterChild is created once with the form. Show followed by Activate also brings it to
        /// the front when it is already open.
        /// </summary>
        private void PortFiltersToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            FilterChild.Show();
            FilterChild.Activate();
        }
        private void softwareVersionToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            MessageBox.Show("Software Version 1.22.03", "Zennerix CAN Commander", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Tab index 1 (the ISO tab) clears pool 0 and bus 0. Any other tab, including the upload
        /// tab, clears pool 1 and bus 1. The tree is reset to its header, each pooled parent loses
        /// its children, and child names are cleared so fnUpdateDisplay reattaches them. Per-slot
        /// counts and the received-message count are zeroed so the slots fill again from the start.
        /// </summary>
        private void ResetButton_Click(System.Object sender, System.EventArgs e)
        {
            String ColumnHead = "Time Stamp  Count  ID          SA    DA    DLC  Data Bytes                               Name";
            if (this.MainTabControl.SelectedIndex == 1)
            {
                this.ISOTreeView.Nodes.Clear();
                this.ISOTreeView.Nodes.Add(ColumnHead);
                stNodes[0].u32NumberOfParantNodes = 0;
                for (int i = 0; i < PARAMETER_LIST_SIZE; i++)
                {
                    stNodes[0].ParantNodes[i].Nodes.Clear();
                    for (int j = 0; j < 64; j++)
                    {
                        stNodes[0].ChildNodes[i, j].Name = "";
                    }
                }
                for (int i = 0; i < CANRxTx.RX_SLOTS; i++)
                {
                    gcCAN.gastRxRepeatData[0].astData[i].u32Count = 0;
                }
                gcCAN.gastRxRepeatData[0].u8MessagesReceived = 0;
            }
            else
            {
                this.CANDiagTreeView.Nodes.Clear();
                this.CANDiagTreeView.Nodes.Add(ColumnHead);
                stNodes[1].u32NumberOfParantNodes = 0;
                for (int i = 0; i < PARAMETER_LIST_SIZE; i++)
                {
                    stNodes[1].ParantNodes[i].Nodes.Clear();
                    for (int j = 0; j < 64; j++)
                    {
                        stNodes[1].ChildNodes[i, j].Name = "";
                    }
                }

                gcCAN.gastRxRepeatData[1].u8MessagesReceived = 0;
                for (int i = 0; i < CANRxTx.RX_SLOTS; i++)
                {
                    gcCAN.gastRxRepeatData[1].astData[i].u32Count = 0;
                }
            }
        }
        /// <summary>
        /// Uses the same tab-to-tree mapping as ResetButton_Click: index 1 collapses the ISO tree,
        /// and any other tab collapses CANDiagTreeView.
        /// </summary>
        private void ContractButton_Click(System.Object sender, System.EventArgs e)
        {
            if (this.MainTabControl.SelectedIndex == 1)
            {
                this.ISOTreeView.CollapseAll();
            }
            else
            {
                this.CANDiagTreeView.CollapseAll();
            }
        }
        /// <summary>
        /// Does nothing in force-boot mode. Otherwise it clears every known device's versions,
        /// serial number and source address and sets the device count to 0. It then sets engine
        /// state 1 with gflMessageSent false, so the next timer tick's engine step sends its
        /// request and address claims rebuild the list.
        /// </summary>
        private void LocateNetworkDevicesButton_Click(System.Object sender, System.EventArgs e)
        {
            if (gcUpload.gflForceBoot == true)
            {
                return;
            }
            for (uint i = 0; i < gcUpload.gstDevice.u8Count; i++)
            {
                gcUpload.gstDevice.astInfo[i].flVersionReceived = false;
                gcUpload.gstDevice.astInfo[i].sApplicationVersion = ("");
                gcUpload.gstDevice.astInfo[i].sBootVersion = ("");
                gcUpload.gstDevice.astInfo[i].sHardwareVersion = ("");
                gcUpload.gstDevice.astInfo[i].u32SerialNumber.u32 = 0;
                gcUpload.gstDevice.astInfo[i].u8SourceAddress = 0;
            }
            gcUpload.gstDevice.u8Count = 0;
            ConnectedDevicesListBox.Items.Clear();
            gcUpload.gflMessageSent = false;
            gcUpload.gu8EngineState = 1;
        }
        /// <summary>
        /// Both blocks can run in one click. The first is the force-boot start, which checks no
        /// devices. The second needs the locate button enabled and at least one selected device.
        /// </summary>
        private void BeginUploadButton_Click(System.Object sender, System.EventArgs e)
        {
            if (gcUpload.gflForceBoot == true)
            {
                BeginUploadButton.Enabled = false;
                ConnectedDevicesListBox.Enabled = false;
                gcUpload.gu8EngineState = 10;
                gcUpload.gflMessageSent = false;
                gcUpload.UploadProgressBarValue = 0;
            }

            if ((LocateNetworkDevicesButton.Enabled == true) && (ConnectedDevicesListBox.SelectedIndex > -1))
            {
                //Check if the selected item matches the hex file type
                Byte DeviceType = 0;
                // The device text comes from the second line of the upload file. The name-to-code
                // match is exact and case-sensitive, and an unmatched name leaves DeviceType 0.
                String selectedDevice = this.DeviceTextBox.Text;
                if (selectedDevice == "Capview")
                {
                    DeviceType = 128;
                }
                else if (selectedDevice == "Gateway")
                {
                    DeviceType = 129;
                }
                else if (selectedDevice == "VCM")
                {
                    DeviceType = 135;
                }
                else if (selectedDevice == "SSQ_VT")
                {
                    DeviceType = 1;
                }
                else if ((selectedDevice == "ssq_vt") || (selectedDevice == "SSt_VT"))
                {
                    DeviceType = 128;
                }
                else if (selectedDevice == "SSQ_IO 12")
                {
                    DeviceType = 2;
                }
                else if (selectedDevice == "SSQ_IO 18")
                {
                    DeviceType = 4;
                }
                else if ((selectedDevice == "ssq_io 18") || (selectedDevice == "SSt_IO 18"))
                {
                    DeviceType = 129;
                }
                else if (selectedDevice == "VCM Tester")
                {
                    DeviceType = 3;
                }
                else if ((selectedDevice == "Cab Box NJECT") || (selectedDevice == "Cab Box SS") || (selectedDevice == "Cab Box TS"))
                {
                    DeviceType = 5;
                }
                else if (selectedDevice == "EVO Spray")
                {
                    DeviceType = 6;
                }
                else if (selectedDevice == "PP3 Hub")
                {
                    DeviceType = 129;
                }

                // Every selected device's NAME byte 5 must equal DeviceType. The first mismatch
                // posts a status line and aborts without changing any state. The selection array
                // is filled by ConnectedDevicesListBox_SelectedIndexChanged.
                for (uint i = 0; i < gcUpload.gstDevice.s32NumberSelected; i++)
                {
                    if (gcUpload.gstDevice.astInfo[gcUpload.gstDevice.as32DevicesSelected[i]].au8NAME[5] != DeviceType)
                    {
                        gcUpload.gasStatus.Add("Not all selected devices match the upload file.");
                        MyMarshalToForm("StatusListBox", "");
                        return;
                    }
                }

                gcUpload.gu8Device = DeviceType;
                BeginUploadButton.Enabled = false;
                LocateNetworkDevicesButton.Enabled = false;
                ConnectedDevicesListBox.Enabled = false;
                // The Force Boot box picks which engine state the upload starts in. gflMessageSent
                // is cleared and progress reset so the engine begins from a fresh step.
                if (ForceBootCheckBox.Checked == true)
                {
                    gcUpload.gu8EngineState = 10;
                }
                else
                {
                    gcUpload.gu8EngineState = 3;
                }
                gcUpload.gflMessageSent = false;
                gcUpload.UploadProgressBarValue = 0;
            }
        }
        /// <summary>
        /// The upload button is enabled only when a device is selected and an upload file has been
        /// chosen. The list allows several selections, so the selected indices are copied into
        /// as32DevicesSelected, with the count in s32NumberSelected.
        /// </summary>
        private void ConnectedDevicesListBox_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            if ((this.ConnectedDevicesListBox.SelectedIndex > -1 && gcUpload.gsUploadFile != ""))
            {
                BeginUploadButton.Enabled = true;
            }
            else
            {
                BeginUploadButton.Enabled = false;
            }
            gcUpload.gstDevice.s32NumberSelected = 0;
            foreach (Int32 Focused in this.ConnectedDevicesListBox.SelectedIndices)
            {
                gcUpload.gstDevice.as32DevicesSelected[gcUpload.gstDevice.s32NumberSelected++] = Focused;
            }
        }
        /// <summary>
        /// Accepts a file only if it exists and its first and third lines match the expected header
        /// values. The first five lines are read in this order: vendor, device, type, version,
        /// date. The reader is closed before the checks, so a rejected file is not left open.
        /// </summary>
        private void BrowseButton_Click(System.Object sender, System.EventArgs e)
        {
            this.OpenHexFileDialog.Title = "Upload Hex File...";
            this.OpenHexFileDialog.DefaultExt = ".txt";
            OpenHexFileDialog.Filter = "(*.txt)|*.txt";
            if (this.OpenHexFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            String NewUploadPath = this.OpenHexFileDialog.FileName;
            if (NewUploadPath == "" || NewUploadPath == null || System.IO.File.Exists(NewUploadPath) == false)
            {
                MessageBox.Show("Invalid File Name", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.BeginUploadButton.Enabled = false;
                return;
            }

            // Now make sure the file is a valid zennerix upload file.
            StreamReader hDataFile = new StreamReader(NewUploadPath);
            String NewUploadCompany;
            String NewUploadDevice;
            String NewUploadType;
            String NewUploadDate;
            String NewUploadVersion;

            NewUploadCompany = hDataFile.ReadLine();
            NewUploadDevice = hDataFile.ReadLine();
            NewUploadType = hDataFile.ReadLine();
            NewUploadVersion = hDataFile.ReadLine();
            NewUploadDate = hDataFile.ReadLine();
            hDataFile.Close();
            if ((NewUploadCompany != "Zennerix Ag Systems") || (NewUploadType != ("Application")))
            {
                MessageBox.Show("Error reading upload file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The display fields and gsUploadFile change only for a new path, so picking the same
            // file again changes nothing. The upload button is enabled only if devices are already
            // selected.
            if (gcUpload.gsUploadFile != NewUploadPath)
            {
                this.FileVersionTextBox.Text = NewUploadVersion;
                this.DateTextBox.Text = NewUploadDate;
                this.DeviceTextBox.Text = NewUploadDevice;
                gcUpload.gsUploadFile = NewUploadPath;
                this.UploadFileTextBox.Text = gcUpload.gsUploadFile;
                if (ConnectedDevicesListBox.SelectedIndices.Count > 0)
                {
                    this.BeginUploadButton.Enabled = true;
                }
            }
        }
        private void EraseAllSectorsCheckBox_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            gcUpload.gflEraseAllSectors = this.EraseAllSectorsCheckBox.Checked;
        }
        /// <summary>
        /// Force-boot mode forgets all found devices, empties and disables the device list, and
        /// enables the button under a new caption. Leaving the mode disables the button until a
        /// list selection enables it again.
        /// </summary>
        private void ForceBootCheckBox_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            gcUpload.gflForceBoot = this.ForceBootCheckBox.Checked;
            if (gcUpload.gflForceBoot == true)
            {
                gcUpload.gstDevice.u8Count = 0;
                ConnectedDevicesListBox.Items.Clear();
                BeginUploadButton.Enabled = true;
                BeginUploadButton.Text = "Begin Force";
                ConnectedDevicesListBox.Enabled = false;
            }
            else
            {
                BeginUploadButton.Enabled = false;
                BeginUploadButton.Text = "Begin Update";
                ConnectedDevicesListBox.Enabled = true;
            }
        }

        /// <summary>
        /// Setting Checked in the constructor raises this event before ZennerixCANDiag_Load creates
        /// gcUpload, hence the null test.
        /// </summary>
        private void PinpointRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (gcUpload != null)
            {
                gcUpload.gflPinpointCANPort = this.PinpointRadioButton.Checked;
            }
        }

        /// <summary>
        /// Disposes the designer-created components, such as the timer, before the base form cleans
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. The timer is enabled here with a 10 ms interval, and its handler
        /// uses objects the Load handler creates. Both trees use a fixed-width font so the padded
        /// columns line up. ConnectedDevicesListBox allows several selections, and
        /// BeginUploadButton starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PelvoLio));
            this.MenuStripMain = new System.Windows.Forms.MenuStrip();
            this.FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LogDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UnitsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DecimalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HexidecimalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PortFiltersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.VersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.softwareVersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MainTabControl = new System.Windows.Forms.TabControl();
            this.ZennerixTabPage = new System.Windows.Forms.TabPage();
            this.CANDiagTreeView = new System.Windows.Forms.TreeView();
            this.ISOTabPage = new System.Windows.Forms.TabPage();
            this.ISOTreeView = new System.Windows.Forms.TreeView();
            this.SoftwareUploadTabPage = new System.Windows.Forms.TabPage();
            this.UploadSoftwareGroupBox = new System.Windows.Forms.GroupBox();
            this.ForceBootCheckBox = new System.Windows.Forms.CheckBox();
            this.StatusListBox = new System.Windows.Forms.ListBox();
            this.DateLabel = new System.Windows.Forms.Label();
            this.DateTextBox = new System.Windows.Forms.TextBox();
            this.DeviceLabel = new System.Windows.Forms.Label();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.FileVersionTextBox = new System.Windows.Forms.TextBox();
            this.DeviceTextBox = new System.Windows.Forms.TextBox();
            this.EraseAllSectorsCheckBox = new System.Windows.Forms.CheckBox();
            this.UploadProgressBar = new System.Windows.Forms.ProgressBar();
            this.UploadFileTextBox = new System.Windows.Forms.TextBox();
            this.BrowseButton = new System.Windows.Forms.Button();
            this.BeginUploadButton = new System.Windows.Forms.Button();
            this.FindNetworkDevicesGroupBox = new System.Windows.Forms.GroupBox();
            this.SSQRadioButton = new System.Windows.Forms.RadioButton();
            this.PinpointRadioButton = new System.Windows.Forms.RadioButton();
            this.ConnectedDevicesListBox = new System.Windows.Forms.ListBox();
            this.LocateNetworkDevicesButton = new System.Windows.Forms.Button();
            this.CANDiagTimer = new System.Windows.Forms.Timer(this.components);
            this.ResetButton = new System.Windows.Forms.Button();
            this.ContractButton = new System.Windows.Forms.Button();
            this.PercentBusLoadLabel = new System.Windows.Forms.Label();
            this.ActualBusLoad = new System.Windows.Forms.Label();
            this.OpenHexFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.MenuStripMain.SuspendLayout();
            this.MainTabControl.SuspendLayout();
            this.ZennerixTabPage.SuspendLayout();
            this.ISOTabPage.SuspendLayout();
            this.SoftwareUploadTabPage.SuspendLayout();
            this.UploadSoftwareGroupBox.SuspendLayout();
            this.FindNetworkDevicesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // MenuStripMain
            // 
            this.MenuStripMain.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.MenuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileToolStripMenuItem,
            this.UnitsToolStripMenuItem,
            this.ToolsToolStripMenuItem,
            this.VersionToolStripMenuItem});
            this.MenuStripMain.Location = new System.Drawing.Point(0, 0);
            this.MenuStripMain.Name = "MenuStripMain";
            this.MenuStripMain.Size = new System.Drawing.Size(926, 24);
            this.MenuStripMain.TabIndex = 0;
            this.MenuStripMain.Text = "menuStrip1";
            // 
            // FileToolStripMenuItem
            // 
            this.FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LogDataToolStripMenuItem});
            this.FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            this.FileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.FileToolStripMenuItem.Text = "&File";
            // 
            // LogDataToolStripMenuItem
            // 
            this.LogDataToolStripMenuItem.Name = "LogDataToolStripMenuItem";
            this.LogDataToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.LogDataToolStripMenuItem.Text = "&Log Data";
            this.LogDataToolStripMenuItem.Click += new System.EventHandler(this.LogDataToolStripMenuItem_Click);
            // 
            // UnitsToolStripMenuItem
            // 
            this.UnitsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DecimalToolStripMenuItem,
            this.HexidecimalToolStripMenuItem});
            this.UnitsToolStripMenuItem.Name = "UnitsToolStripMenuItem";
            this.UnitsToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.UnitsToolStripMenuItem.Text = "&Units";
            // 
            // DecimalToolStripMenuItem
            // 
            this.DecimalToolStripMenuItem.Name = "DecimalToolStripMenuItem";
            this.DecimalToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.DecimalToolStripMenuItem.Text = "&Decimal";
            this.DecimalToolStripMenuItem.Click += new System.EventHandler(this.DecimalToolStripMenuItem_Click);
            // 
            // HexidecimalToolStripMenuItem
            // 
            this.HexidecimalToolStripMenuItem.Name = "HexidecimalToolStripMenuItem";
            this.HexidecimalToolStripMenuItem.Size = new System.Drawing.Size(140, 22);
            this.HexidecimalToolStripMenuItem.Text = "&Hexidecimal";
            this.HexidecimalToolStripMenuItem.Click += new System.EventHandler(this.HexidecimalToolStripMenuItem_Click);
            // 
            // ToolsToolStripMenuItem
            // 
            this.ToolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PortFiltersToolStripMenuItem});
            this.ToolsToolStripMenuItem.Name = "ToolsToolStripMenuItem";
            this.ToolsToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.ToolsToolStripMenuItem.Text = "&Tools";
            // 
            // PortFiltersToolStripMenuItem
            // 
            this.PortFiltersToolStripMenuItem.Name = "PortFiltersToolStripMenuItem";
            this.PortFiltersToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.PortFiltersToolStripMenuItem.Text = "&Port Filters";
            this.PortFiltersToolStripMenuItem.Click += new System.EventHandler(this.PortFiltersToolStripMenuItem_Click);
            // 
            // VersionToolStripMenuItem
            // 
            this.VersionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.softwareVersionToolStripMenuItem});
            this.VersionToolStripMenuItem.Name = "VersionToolStripMenuItem";
            this.VersionToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.VersionToolStripMenuItem.Text = "&Version";
            // 
            // softwareVersionToolStripMenuItem
            // 
            this.softwareVersionToolStripMenuItem.Name = "softwareVersionToolStripMenuItem";
            this.softwareVersionToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.softwareVersionToolStripMenuItem.Text = "&Software Version";
            this.softwareVersionToolStripMenuItem.Click += new System.EventHandler(this.softwareVersionToolStripMenuItem_Click);
            // 
            // MainTabControl
            // 
            this.MainTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MainTabControl.Controls.Add(this.ZennerixTabPage);
            this.MainTabControl.Controls.Add(this.ISOTabPage);
            this.MainTabControl.Controls.Add(this.SoftwareUploadTabPage);
            this.MainTabControl.Location = new System.Drawing.Point(12, 61);
            this.MainTabControl.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.MainTabControl.Name = "MainTabControl";
            this.MainTabControl.SelectedIndex = 0;
            this.MainTabControl.Size = new System.Drawing.Size(905, 433);
            this.MainTabControl.TabIndex = 1;
            // 
            // ZennerixTabPage
            // 
            this.ZennerixTabPage.Controls.Add(this.CANDiagTreeView);
            this.ZennerixTabPage.Location = new System.Drawing.Point(4, 22);
            this.ZennerixTabPage.Margin = new System.Windows.Forms.Padding(0);
            this.ZennerixTabPage.Name = "ZennerixTabPage";
            this.ZennerixTabPage.Size = new System.Drawing.Size(897, 407);
            this.ZennerixTabPage.TabIndex = 0;
            this.ZennerixTabPage.Text = "Zennerix Bus";
            this.ZennerixTabPage.UseVisualStyleBackColor = true;
            // 
            // CANDiagTreeView
            // 
            this.CANDiagTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CANDiagTreeView.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CANDiagTreeView.Location = new System.Drawing.Point(0, 0);
            this.CANDiagTreeView.Name = "CANDiagTreeView";
            this.CANDiagTreeView.Size = new System.Drawing.Size(897, 407);
            this.CANDiagTreeView.TabIndex = 0;
            // 
            // ISOTabPage
            // 
            this.ISOTabPage.Controls.Add(this.ISOTreeView);
            this.ISOTabPage.Location = new System.Drawing.Point(4, 22);
            this.ISOTabPage.Name = "ISOTabPage";
            this.ISOTabPage.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.ISOTabPage.Size = new System.Drawing.Size(897, 407);
            this.ISOTabPage.TabIndex = 1;
            this.ISOTabPage.Text = "ISO Bus";
            this.ISOTabPage.UseVisualStyleBackColor = true;
            // 
            // ISOTreeView
            // 
            this.ISOTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ISOTreeView.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ISOTreeView.Location = new System.Drawing.Point(0, 0);
            this.ISOTreeView.Name = "ISOTreeView";
            this.ISOTreeView.Size = new System.Drawing.Size(898, 407);
            this.ISOTreeView.TabIndex = 6;
            // 
            // SoftwareUploadTabPage
            // 
            this.SoftwareUploadTabPage.Controls.Add(this.UploadSoftwareGroupBox);
            this.SoftwareUploadTabPage.Controls.Add(this.FindNetworkDevicesGroupBox);
            this.SoftwareUploadTabPage.Location = new System.Drawing.Point(4, 22);
            this.SoftwareUploadTabPage.Name = "SoftwareUploadTabPage";
            this.SoftwareUploadTabPage.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.SoftwareUploadTabPage.Size = new System.Drawing.Size(897, 407);
            this.SoftwareUploadTabPage.TabIndex = 2;
            this.SoftwareUploadTabPage.Text = "Software Upload";
            this.SoftwareUploadTabPage.UseVisualStyleBackColor = true;
            // 
            // UploadSoftwareGroupBox
            // 
            this.UploadSoftwareGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.UploadSoftwareGroupBox.Controls.Add(this.ForceBootCheckBox);
            this.UploadSoftwareGroupBox.Controls.Add(this.StatusListBox);
            this.UploadSoftwareGroupBox.Controls.Add(this.DateLabel);
            this.UploadSoftwareGroupBox.Controls.Add(this.DateTextBox);
            this.UploadSoftwareGroupBox.Controls.Add(this.DeviceLabel);
            this.UploadSoftwareGroupBox.Controls.Add(this.VersionLabel);
            this.UploadSoftwareGroupBox.Controls.Add(this.FileVersionTextBox);
            this.UploadSoftwareGroupBox.Controls.Add(this.DeviceTextBox);
            this.UploadSoftwareGroupBox.Controls.Add(this.EraseAllSectorsCheckBox);
            this.UploadSoftwareGroupBox.Controls.Add(this.UploadProgressBar);
            this.UploadSoftwareGroupBox.Controls.Add(this.UploadFileTextBox);
            this.UploadSoftwareGroupBox.Controls.Add(this.BrowseButton);
            this.UploadSoftwareGroupBox.Controls.Add(this.BeginUploadButton);
            this.UploadSoftwareGroupBox.Location = new System.Drawing.Point(6, 193);
            this.UploadSoftwareGroupBox.Name = "UploadSoftwareGroupBox";
            this.UploadSoftwareGroupBox.Size = new System.Drawing.Size(874, 203);
            this.UploadSoftwareGroupBox.TabIndex = 6;
            this.UploadSoftwareGroupBox.TabStop = false;
            this.UploadSoftwareGroupBox.Text = "Upload Software";
            // 
            // ForceBootCheckBox
            // 
            this.ForceBootCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ForceBootCheckBox.AutoSize = true;
            this.ForceBootCheckBox.Location = new System.Drawing.Point(346, 21);
            this.ForceBootCheckBox.Name = "ForceBootCheckBox";
            this.ForceBootCheckBox.Size = new System.Drawing.Size(78, 17);
            this.ForceBootCheckBox.TabIndex = 38;
            this.ForceBootCheckBox.Text = "Force Boot";
            this.ForceBootCheckBox.UseVisualStyleBackColor = true;
            this.ForceBootCheckBox.CheckedChanged += new System.EventHandler(this.ForceBootCheckBox_CheckedChanged);
            // 
            // StatusListBox
            // 
            this.StatusListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.StatusListBox.FormattingEnabled = true;
            this.StatusListBox.Location = new System.Drawing.Point(7, 80);
            this.StatusListBox.Name = "StatusListBox";
            this.StatusListBox.Size = new System.Drawing.Size(861, 82);
            this.StatusListBox.TabIndex = 37;
            // 
            // DateLabel
            // 
            this.DateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DateLabel.AutoSize = true;
            this.DateLabel.Location = new System.Drawing.Point(761, 24);
            this.DateLabel.Name = "DateLabel";
            this.DateLabel.Size = new System.Drawing.Size(33, 13);
            this.DateLabel.TabIndex = 36;
            this.DateLabel.Text = "Date:";
            // 
            // DateTextBox
            // 
            this.DateTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DateTextBox.Location = new System.Drawing.Point(796, 20);
            this.DateTextBox.Name = "DateTextBox";
            this.DateTextBox.ReadOnly = true;
            this.DateTextBox.Size = new System.Drawing.Size(70, 20);
            this.DateTextBox.TabIndex = 35;
            this.DateTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // DeviceLabel
            // 
            this.DeviceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DeviceLabel.AutoSize = true;
            this.DeviceLabel.Location = new System.Drawing.Point(442, 24);
            this.DeviceLabel.Name = "DeviceLabel";
            this.DeviceLabel.Size = new System.Drawing.Size(44, 13);
            this.DeviceLabel.TabIndex = 34;
            this.DeviceLabel.Text = "Device:";
            // 
            // VersionLabel
            // 
            this.VersionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.VersionLabel.AutoSize = true;
            this.VersionLabel.Location = new System.Drawing.Point(625, 24);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(45, 13);
            this.VersionLabel.TabIndex = 33;
            this.VersionLabel.Text = "Version:";
            // 
            // FileVersionTextBox
            // 
            this.FileVersionTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.FileVersionTextBox.Location = new System.Drawing.Point(672, 20);
            this.FileVersionTextBox.Name = "FileVersionTextBox";
            this.FileVersionTextBox.ReadOnly = true;
            this.FileVersionTextBox.Size = new System.Drawing.Size(70, 20);
            this.FileVersionTextBox.TabIndex = 32;
            this.FileVersionTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // DeviceTextBox
            // 
            this.DeviceTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DeviceTextBox.Location = new System.Drawing.Point(491, 20);
            this.DeviceTextBox.Name = "DeviceTextBox";
            this.DeviceTextBox.ReadOnly = true;
            this.DeviceTextBox.Size = new System.Drawing.Size(120, 20);
            this.DeviceTextBox.TabIndex = 31;
            this.DeviceTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // EraseAllSectorsCheckBox
            // 
            this.EraseAllSectorsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.EraseAllSectorsCheckBox.AutoSize = true;
            this.EraseAllSectorsCheckBox.Location = new System.Drawing.Point(161, 23);
            this.EraseAllSectorsCheckBox.Name = "EraseAllSectorsCheckBox";
            this.EraseAllSectorsCheckBox.Size = new System.Drawing.Size(106, 17);
            this.EraseAllSectorsCheckBox.TabIndex = 8;
            this.EraseAllSectorsCheckBox.Text = "Erase All Sectors";
            this.EraseAllSectorsCheckBox.UseVisualStyleBackColor = true;
            this.EraseAllSectorsCheckBox.CheckedChanged += new System.EventHandler(this.EraseAllSectorsCheckBox_CheckedChanged);
            // 
            // UploadProgressBar
            // 
            this.UploadProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.UploadProgressBar.Location = new System.Drawing.Point(7, 168);
            this.UploadProgressBar.Name = "UploadProgressBar";
            this.UploadProgressBar.Size = new System.Drawing.Size(861, 23);
            this.UploadProgressBar.TabIndex = 6;
            // 
            // UploadFileTextBox
            // 
            this.UploadFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.UploadFileTextBox.Location = new System.Drawing.Point(89, 50);
            this.UploadFileTextBox.Name = "UploadFileTextBox";
            this.UploadFileTextBox.Size = new System.Drawing.Size(779, 20);
            this.UploadFileTextBox.TabIndex = 5;
            // 
            // BrowseButton
            // 
            this.BrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BrowseButton.Location = new System.Drawing.Point(7, 50);
            this.BrowseButton.Name = "BrowseButton";
            this.BrowseButton.Size = new System.Drawing.Size(75, 23);
            this.BrowseButton.TabIndex = 3;
            this.BrowseButton.Text = "Browse";
            this.BrowseButton.UseVisualStyleBackColor = true;
            this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
            // 
            // BeginUploadButton
            // 
            this.BeginUploadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BeginUploadButton.Enabled = false;
            this.BeginUploadButton.Location = new System.Drawing.Point(6, 20);
            this.BeginUploadButton.Name = "BeginUploadButton";
            this.BeginUploadButton.Size = new System.Drawing.Size(138, 23);
            this.BeginUploadButton.TabIndex = 0;
            this.BeginUploadButton.Text = "Begin Upload";
            this.BeginUploadButton.UseVisualStyleBackColor = true;
            this.BeginUploadButton.Click += new System.EventHandler(this.BeginUploadButton_Click);
            // 
            // FindNetworkDevicesGroupBox
            // 
            this.FindNetworkDevicesGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FindNetworkDevicesGroupBox.Controls.Add(this.SSQRadioButton);
            this.FindNetworkDevicesGroupBox.Controls.Add(this.PinpointRadioButton);
            this.FindNetworkDevicesGroupBox.Controls.Add(this.ConnectedDevicesListBox);
            this.FindNetworkDevicesGroupBox.Controls.Add(this.LocateNetworkDevicesButton);
            this.FindNetworkDevicesGroupBox.Location = new System.Drawing.Point(6, 6);
            this.FindNetworkDevicesGroupBox.Name = "FindNetworkDevicesGroupBox";
            this.FindNetworkDevicesGroupBox.Size = new System.Drawing.Size(874, 180);
            this.FindNetworkDevicesGroupBox.TabIndex = 1;
            this.FindNetworkDevicesGroupBox.TabStop = false;
            this.FindNetworkDevicesGroupBox.Text = "Find Network Devices";
            // 
            // SSQRadioButton
            // 
            this.SSQRadioButton.AutoSize = true;
            this.SSQRadioButton.Location = new System.Drawing.Point(319, 23);
            this.SSQRadioButton.Name = "SSQRadioButton";
            this.SSQRadioButton.Size = new System.Drawing.Size(201, 17);
            this.SSQRadioButton.TabIndex = 4;
            this.SSQRadioButton.TabStop = true;
            this.SSQRadioButton.Text = "SSt/Cab Box/EVO/PP3 (CAN Port 1)";
            this.SSQRadioButton.UseVisualStyleBackColor = true;
            // 
            // PinpointRadioButton
            // 
            this.PinpointRadioButton.AutoSize = true;
            this.PinpointRadioButton.Location = new System.Drawing.Point(161, 23);
            this.PinpointRadioButton.Name = "PinpointRadioButton";
            this.PinpointRadioButton.Size = new System.Drawing.Size(142, 17);
            this.PinpointRadioButton.TabIndex = 3;
            this.PinpointRadioButton.TabStop = true;
            this.PinpointRadioButton.Text = "Pinpoint I/II (CAN Port 2)";
            this.PinpointRadioButton.UseVisualStyleBackColor = true;
            this.PinpointRadioButton.CheckedChanged += new System.EventHandler(this.PinpointRadioButton_CheckedChanged);
            // 
            // ConnectedDevicesListBox
            // 
            this.ConnectedDevicesListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ConnectedDevicesListBox.FormattingEnabled = true;
            this.ConnectedDevicesListBox.HorizontalScrollbar = true;
            this.ConnectedDevicesListBox.Location = new System.Drawing.Point(5, 45);
            this.ConnectedDevicesListBox.Name = "ConnectedDevicesListBox";
            this.ConnectedDevicesListBox.ScrollAlwaysVisible = true;
            this.ConnectedDevicesListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.ConnectedDevicesListBox.Size = new System.Drawing.Size(862, 108);
            this.ConnectedDevicesListBox.TabIndex = 2;
            this.ConnectedDevicesListBox.SelectedIndexChanged += new System.EventHandler(this.ConnectedDevicesListBox_SelectedIndexChanged);
            // 
            // LocateNetworkDevicesButton
            // 
            this.LocateNetworkDevicesButton.Location = new System.Drawing.Point(6, 20);
            this.LocateNetworkDevicesButton.Name = "LocateNetworkDevicesButton";
            this.LocateNetworkDevicesButton.Size = new System.Drawing.Size(138, 23);
            this.LocateNetworkDevicesButton.TabIndex = 0;
            this.LocateNetworkDevicesButton.Text = "Locate Network Devices";
            this.LocateNetworkDevicesButton.UseVisualStyleBackColor = true;
            this.LocateNetworkDevicesButton.Click += new System.EventHandler(this.LocateNetworkDevicesButton_Click);
            // 
            // CANDiagTimer
            // 
            this.CANDiagTimer.Enabled = true;
            this.CANDiagTimer.Interval = 10;
            this.CANDiagTimer.Tick += new System.EventHandler(this.CANDiagTimer_Tick);
            // 
            // ResetButton
            // 
            this.ResetButton.Location = new System.Drawing.Point(12, 32);
            this.ResetButton.Name = "ResetButton";
            this.ResetButton.Size = new System.Drawing.Size(75, 23);
            this.ResetButton.TabIndex = 2;
            this.ResetButton.Text = "Reset";
            this.ResetButton.UseVisualStyleBackColor = true;
            this.ResetButton.Click += new System.EventHandler(this.ResetButton_Click);
            // 
            // ContractButton
            // 
            this.ContractButton.Location = new System.Drawing.Point(119, 32);
            this.ContractButton.Name = "ContractButton";
            this.ContractButton.Size = new System.Drawing.Size(75, 23);
            this.ContractButton.TabIndex = 3;
            this.ContractButton.Text = "Compress All";
            this.ContractButton.UseVisualStyleBackColor = true;
            this.ContractButton.Click += new System.EventHandler(this.ContractButton_Click);
            // 
            // PercentBusLoadLabel
            // 
            this.PercentBusLoadLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PercentBusLoadLabel.AutoSize = true;
            this.PercentBusLoadLabel.Location = new System.Drawing.Point(797, 61);
            this.PercentBusLoadLabel.Name = "PercentBusLoadLabel";
            this.PercentBusLoadLabel.Size = new System.Drawing.Size(95, 13);
            this.PercentBusLoadLabel.TabIndex = 4;
            this.PercentBusLoadLabel.Text = "Percent Bus Load:";
            // 
            // ActualBusLoad
            // 
            this.ActualBusLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ActualBusLoad.AutoSize = true;
            this.ActualBusLoad.Location = new System.Drawing.Point(888, 61);
            this.ActualBusLoad.Name = "ActualBusLoad";
            this.ActualBusLoad.Size = new System.Drawing.Size(21, 13);
            this.ActualBusLoad.TabIndex = 5;
            this.ActualBusLoad.Text = "0%";
            // 
            // PelvoLio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(926, 503);
            this.Controls.Add(this.ActualBusLoad);
            this.Controls.Add(this.PercentBusLoadLabel);
            this.Controls.Add(this.ContractButton);
            this.Controls.Add(this.ResetButton);
            this.Controls.Add(this.MainTabControl);
            this.Controls.Add(this.MenuStripMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.MenuStripMain;
            this.Name = "PelvoLio";
            this.Text = "Zennerix CAN Commander";
            this.Closed += new System.EventHandler(this.ZennerixCANDiag_Closed);
            this.Load += new System.EventHandler(this.ZennerixCANDiag_Load);
            this.MenuStripMain.ResumeLayout(false);
            this.MenuStripMain.PerformLayout();
            this.MainTabControl.ResumeLayout(false);
            this.ZennerixTabPage.ResumeLayout(false);
            this.ISOTabPage.ResumeLayout(false);
            this.SoftwareUploadTabPage.ResumeLayout(false);
            this.UploadSoftwareGroupBox.ResumeLayout(false);
            this.UploadSoftwareGroupBox.PerformLayout();
            this.FindNetworkDevicesGroupBox.ResumeLayout(false);
            this.FindNetworkDevicesGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
