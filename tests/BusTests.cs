using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PelvoLio.Tests
{
    /// <summary>
    /// Watching both buses: the trees, bus load, units, reset, log and port filters.
    /// </summary>
    public class BusTests
    {
        /// <summary>
        /// Every tree's first row. Its column widths fix the offsets the tests cut rows at: the
        /// time stamp takes characters 0-11 and the count 12-18, so the identifier starts at 19.
        /// </summary>
        const String HEADER = "Time Stamp  Count  ID          SA    DA    DLC  Data Bytes                               Name";

        [Fact]
        public void StartsWithoutTranslatorShowingEmptyTrees()
        {
            using (FormDriver Driver = new FormDriver(""))
            {
                // Pumps the message loop for half a second, so any rows would have had time to
                // appear before the trees are checked.
                Driver.Run(500);
                Assert.Equal("Zennerix CAN Commander", Driver.Form.Text);
                Assert.Equal(new[] { "Zennerix Bus", "ISO Bus", "Software Upload" }, Driver.Find<TabControl>("MainTabControl").TabPages.Cast<TabPage>().Select(p => p.Text));
                foreach (String sTree in new[] { "ISOTreeView", "CANDiagTreeView" })
                {
                    Assert.Equal(new[] { HEADER }, Driver.Find<TreeView>(sTree).Nodes.Cast<TreeNode>().Select(n => n.Text));
                }
            }
        }

        [Fact]
        public void IsoTabNamesAndDecodesEachIdentifier()
        {
            using (FormDriver Driver = new FormDriver())
            {
                TreeView Tree = Driver.Find<TreeView>("ISOTreeView");
                Assert.True(Driver.WaitFor(() => Tree.Nodes.Count == 7), "one row for each of the six port-1 identifiers");
                TreeNode Speed = FormDriver.Row(Tree, "0x18FEF100");
                Assert.EndsWith("Cruise Control/Vehicle Speed", Speed.Text);
                // The source is 0x00, and the destination reads NA because 0xFE is a PDU2 format
                // of 0xF0 or above, which carries no destination. Wheel speed comes from bytes
                // 1-2, low byte first: 0x1900 = 6400, times 1/256 km/h, gives 25.
                Assert.Contains("0x00  NA    8    0x04 0x00 0x19 0xFF", Speed.Text);
                // Parking Brake Switch: bits 2-3 of byte 0.
                Assert.Equal(new[] { "Wheel-Based Vehicle Speed = 25 km/h", "Parking Brake Switch = 1 = Set" }, FormDriver.Children(Speed));
                // Offset -40 added to raw 100, and -273 to raw 11616 * 0.03125.
                Assert.Equal(new[] { "Engine Coolant Temperature = 60 deg C", "Engine Oil Temperature 1 = 90 deg C" }, FormDriver.Children(FormDriver.Row(Tree, "0x18FEEE00")));
                // The acknowledged PGN is data bytes 5-7, low byte first: 0xF1, 0xFE, 0x00 (241,
                // 254, 0 in the decimal test) make 0xFEF1 = 65265.
                Assert.Equal(new[] { "Control Byte = 0 = Positive Acknowledgment", "Acknowledged PGN = 65265" }, FormDriver.Children(FormDriver.Row(Tree, "0x18E82A1C")));
                // PDU1: the destination 0x2A is not part of the PGN, so 0xEF00 names it.
                TreeNode Zennerix = FormDriver.Row(Tree, "0x18EF2A1C");
                // The SA column holds the identifier's low byte, 0x1C. The DA column holds the
                // PDU-specific byte, 0x2A.
                Assert.Contains("0x1C  0x2A", Zennerix.Text);
                Assert.EndsWith("Zennerix Versions", Zennerix.Text);
                Assert.Equal(new[] { "Command = 1 = Versions" }, FormDriver.Children(Zennerix));
                // The test expects this identifier to get no decoded name.
                Assert.EndsWith("None Available", FormDriver.Row(Tree, "0x18FECA00").Text);

                // Speed stays the same TreeNode across updates. So the test expects the row's text
                // to change in place, not a new node to replace it.
                String sBefore = Speed.Text;
                Assert.True(Driver.WaitFor(() => Speed.Text.Substring(0, 19) != sBefore.Substring(0, 19)), "time stamp and count grow");
                // Characters 12-18 are the count column and 0-11 the time stamp. Both must have
                // grown since sBefore.
                Assert.True(uint.Parse(Speed.Text.Substring(12, 7)) > uint.Parse(sBefore.Substring(12, 7)));
                Assert.True(ulong.Parse(Speed.Text.Substring(0, 12)) > ulong.Parse(sBefore.Substring(0, 12)));
            }
        }

        [Fact]
        public void ZennerixTabShowsAllPort2TrafficAndBusLoad()
        {
            using (FormDriver Driver = new FormDriver())
            {
                TreeView Tree = Driver.Find<TreeView>("CANDiagTreeView");
                Label Load = Driver.Find<Label>("ActualBusLoad");
                // 14 identifiers, of which the three 0xEF00 ones share the "Zennerix Versions" row.
                Assert.True(Driver.WaitFor(() => Tree.Nodes.Count == 13), "rows: " + Tree.Nodes.Count);
                // Four of the port-2 identifiers are expected to have no decoding.
                Assert.Equal(4, Tree.Nodes.Cast<TreeNode>().Count(n => n.Text.EndsWith("None Available")));
                TreeNode Sections = FormDriver.Row(Tree, "0x18FF1080");
                Assert.Equal(16, Sections.Nodes.Count);
                // Nodes is zero-based, so index 8 is Section 9 and index 15 is Section 16.
                Assert.Equal("Section 9 = 1 = On", Sections.Nodes[8].Text);
                Assert.Equal("Section 16 = 0 = Off", Sections.Nodes[15].Text);
                // This identifier comes only on port 2, so the ISO tab must not show it.
                Assert.Null(FormDriver.Row(Driver.Find<TreeView>("ISOTreeView"), "0x18FF1080"));

                // 20 frames every 100 ms over the form's second of 100 timer ticks, against 1952.
                // The count starts again each second, so a later reading is no larger.
                Assert.True(Driver.WaitFor(() => Load.Text != "0%"));
                // 200 frames a second against 1952 gives about 10%. The range 8-25 leaves room for
                // timer jitter.
                Assert.InRange(int.Parse(Load.Text.TrimEnd('%')), 8, 25);
                Driver.Run(2500);
                // Still in range after 2.5 s shows that the load is not summed across seconds.
                Assert.InRange(int.Parse(Load.Text.TrimEnd('%')), 8, 25);
            }
        }

        [Fact]
        public void UnitsSwitchIdAddressesAndData()
        {
            using (FormDriver Driver = new FormDriver())
            {
                TreeView Tree = Driver.Find<TreeView>("ISOTreeView");
                Assert.True(Driver.WaitFor(() => FormDriver.Row(Tree, "0x18E82A1C") != null));
                Driver.Get<ToolStripMenuItem>("DecimalToolStripMenuItem").PerformClick();
                // 0x18E82A1C in decimal is 24·16777216 + 232·65536 + 0x2A1C (10780) = 417868316.
                Assert.True(Driver.WaitFor(() => FormDriver.Row(Tree, "417868316") != null));
                // The source 28 and destination 42 are 0x1C and 0x2A, and each data byte is shown
                // in decimal.
                Assert.EndsWith("417868316   28    42    8    0    255  255  255  255  241  254  0     Acknowledgment", FormDriver.Row(Tree, "417868316").Text);
                Driver.Get<ToolStripMenuItem>("HexidecimalToolStripMenuItem").PerformClick();
                // Switching back must bring the hex form of the same row.
                Assert.True(Driver.WaitFor(() => FormDriver.Row(Tree, "0x18E82A1C  0x1C  0x2A  8    0x00 0xFF") != null));
            }
        }

        [Fact]
        public void ResetClearsTheSelectedTabAndCompressCollapses()
        {
            using (FormDriver Driver = new FormDriver())
            {
                TabControl Tabs = Driver.Find<TabControl>("MainTabControl");
                TreeView Iso = Driver.Find<TreeView>("ISOTreeView");
                TreeView Zennerix = Driver.Find<TreeView>("CANDiagTreeView");
                Assert.True(Driver.WaitFor(() => Iso.Nodes.Count == 7 && Zennerix.Nodes.Count == 13));
                // Lets counts build up for a second, so that the count after Reset can be shown to
                // be lower.
                Driver.Run(1000);
                // Index 1 is the ISO Bus tab, by the tab order that the first test checks.
                Tabs.SelectedIndex = 1;
                FormDriver.Row(Iso, "0x18FEF100").Expand();
                Driver.Find<Button>("ContractButton").PerformClick();
                Assert.DoesNotContain(Iso.Nodes.Cast<TreeNode>(), n => n.IsExpanded);

                uint u32Count = uint.Parse(FormDriver.Row(Iso, "0x18FEF100").Text.Substring(12, 7));
                Driver.Find<Button>("ResetButton").PerformClick();
                Assert.Equal(new[] { HEADER }, Iso.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Reset cleared only the selected ISO tab, so the Zennerix tree keeps its 13 rows.
                Assert.Equal(13, Zennerix.Nodes.Count);
                Assert.True(Driver.WaitFor(() => Iso.Nodes.Count == 7));
                // The count starts again from zero after Reset, so it is below the count read
                // before.
                Assert.True(uint.Parse(FormDriver.Row(Iso, "0x18FEF100").Text.Substring(12, 7)) < u32Count);
                Assert.Equal(2, FormDriver.Row(Iso, "0x18FEF100").Nodes.Count);

                // The Zennerix tab: every parameter row comes back, not only the first 15.
                Tabs.SelectedIndex = 0;
                Driver.Find<Button>("ResetButton").PerformClick();
                // Only the header row is left right after Reset.
                Assert.Single(Zennerix.Nodes);
                Assert.True(Driver.WaitFor(() => Zennerix.Nodes.Count == 13));
                Assert.Equal(16, FormDriver.Row(Zennerix, "0x18FF1080").Nodes.Count);
            }
        }

        [Fact]
        public void ResetAfterMoreThanAHundredRowsLeavesNoStaleParameters()
        {
            using (FormDriver Driver = new FormDriver(null))
            {
                // Get reads the window's private field gcCAN by reflection.
                CANRxTx cCAN = Driver.Get<CANRxTx>("gcCAN");
                TreeView Iso = Driver.Find<TreeView>("ISOTreeView");
                Driver.Find<TabControl>("MainTabControl").SelectedIndex = 1;
                // Rows 1-100 unknown, row 101 the vehicle speed with its two parameters; after
                // Reset a 101st unknown identifier takes that row.
                for (uint u32Id = 0x18FF0000; u32Id <= 0x18FF0064; u32Id++)
                {
                    cCAN.fnRxMessage(new stCAN_FRAME { u8Port = 1, u32Id = (u32Id == 0x18FF0064) ? 0x18FEF100 : u32Id, u16DLC = 8, au8Data = new byte[8] });
                }
                Driver.Get<USBCommunication>("gcUSB").gflUpdate = true;
                // 102 is the header plus 101 rows.
                Assert.True(Driver.WaitFor(() => Iso.Nodes.Count == 102));
                Assert.Equal(2, FormDriver.Row(Iso, "0x18FEF100").Nodes.Count);

                Driver.Find<Button>("ResetButton").PerformClick();
                for (uint u32Id = 0x18FF0000; u32Id <= 0x18FF0064; u32Id++)
                {
                    // This time 0x18FF0064 is sent as itself, so an unknown identifier takes row
                    // 101.
                    cCAN.fnRxMessage(new stCAN_FRAME { u8Port = 1, u32Id = u32Id, u16DLC = 8, au8Data = new byte[8] });
                }
                Driver.Get<USBCommunication>("gcUSB").gflUpdate = true;
                Assert.True(Driver.WaitFor(() => Iso.Nodes.Count == 102));
                // No row has children, so the two speed parameters did not stay on row 101.
                Assert.All(Iso.Nodes.Cast<TreeNode>(), n => Assert.Empty(n.Nodes));
            }
        }

        [Fact]
        public void LogDataWritesOneLinePerFrameUntilClickedAgain()
        {
            // The "N" format gives 32 hex digits without hyphens, so each run writes its own log
            // file.
            String sLog = Path.Combine(Path.GetTempPath(), "pelvolio-log-" + Guid.NewGuid().ToString("N") + ".txt");
            using (FormDriver Driver = new FormDriver())
            {
                ToolStripMenuItem LogData = Driver.Get<ToolStripMenuItem>("LogDataToolStripMenuItem");
                Assert.True(Driver.WaitFor(() => Driver.Find<TreeView>("ISOTreeView").Nodes.Count == 7));
                // The answering timer must start before the click, because PerformClick opens a
                // modal Save As dialog and returns only after the timer's tick closes it.
                Func<String> Caption = FormDriver.AnswerDialog(sLog);
                LogData.PerformClick();
                // Calling Caption also disposes the timer, so later dialogs are no longer
                // answered.
                Assert.Equal("Save As", Caption());
                Assert.True(LogData.Checked);
                Driver.Run(1000);
                LogData.PerformClick();
                Assert.False(LogData.Checked);
                String[] asLines = File.ReadAllLines(sLog);
                Driver.Run(300);
                // The line count stays the same 300 ms after the second click, which shows logging
                // stopped.
                Assert.Equal(asLines.Length, File.ReadAllLines(sLog).Length);
                // Six port-1 and 14 port-2 frames every 100 ms make about 200 lines a second. The
                // range allows for timing.
                Assert.InRange(asLines.Length, 100, 400);
                Assert.Contains(asLines, l => l.EndsWith(", 1, 0x18FEF100, 8, 04 00 19 FF FF FF FF FF"));
                // With a DLC of 3, only three data bytes are written.
                Assert.Contains(asLines, l => l.EndsWith(", 2, 0x0CFF3082, 3, AA BB CC"));
            }
            // The file is deleted only after Dispose, once the window can no longer write to it.
            File.Delete(sLog);
        }

        [Fact]
        public void PortFiltersChooseWhatTheZennerixTabShows()
        {
            using (FormDriver Driver = new FormDriver())
            {
                TreeView Tree = Driver.Find<TreeView>("CANDiagTreeView");
                ToolStripMenuItem Menu = Driver.Get<ToolStripMenuItem>("PortFiltersToolStripMenuItem");
                Menu.PerformClick();
                Assert.True(Driver.Form.FilterChild.Visible);
                Assert.Equal("Port Filters", Driver.Form.FilterChild.Text);
                CheckedListBox List = (CheckedListBox)Driver.Form.FilterChild.Controls.Find("FilterCheckedListBox", true).Single();
                Assert.Equal(new[] { "Zennerix Section Status", "Unknown Messages", "All Messages" }, List.Items.Cast<String>().Where(s => s.Contains("Section") || s.EndsWith("Messages")));
                // At first, All Messages is the only checked item.
                Assert.Equal(new[] { "All Messages" }, List.CheckedItems.Cast<String>());

                List.SetItemChecked(List.Items.Count - 1, false);
                List.SetItemChecked(List.Items.IndexOf("Zennerix Section Status"), true);
                // No tab was selected, so Reset clears the Zennerix tab at index 0, and only
                // frames that pass the new choice come back.
                Driver.Find<Button>("ResetButton").PerformClick();
                Driver.Run(1500);
                // Characters 19-28 are the identifier column. The identifiers are sorted because
                // the row order is not fixed.
                Assert.Equal(new[] { "0x18FF1080", "0x18FF1081", "0x18FF1082" }, Tree.Nodes.Cast<TreeNode>().Skip(1).Select(n => n.Text.Substring(19, 10)).OrderBy(s => s));
                Assert.All(Tree.Nodes.Cast<TreeNode>().Skip(1), n => Assert.EndsWith("Zennerix Section Status", n.Text));

                List.SetItemChecked(List.Items.IndexOf("Unknown Messages"), true);
                // 8 rows: the header, three section rows and four unknown rows.
                Assert.True(Driver.WaitFor(() => Tree.Nodes.Count == 8));
                Assert.Equal(4, Tree.Nodes.Cast<TreeNode>().Count(n => n.Text.EndsWith("None Available")));

                Driver.Form.FilterChild.Close();
                // The test expects Close to hide the window rather than dispose it, so the same
                // FilterChild shows again from the menu. FormDriver.Dispose disposes it
                // separately.
                Assert.False(Driver.Form.FilterChild.Visible);
                Menu.PerformClick();
                Assert.True(Driver.Form.FilterChild.Visible);
            }
        }
    }
}
