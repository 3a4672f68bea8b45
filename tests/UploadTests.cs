/*
 * Drives the upload tab of the main form through a FormDriver and checks the status list, device
 * list, progress bar and what StandInSaid reports from the device side. The helpers follow the
 * order a test needs: Locate fills the device list, Browse loads a file by answering the dialog,
 * Begin selects devices by index and starts the upload, and Ended tells when the controls are
 * enabled again. Each test opens its own FormDriver in a using block. Files written to the temp
 * folder are deleted after that block.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PelvoLio.Tests
{
    /// <summary>
    /// The Software Upload tab: locate, browse, upload, erase all sectors, force boot, and the
    /// ways an upload ends early.
    /// </summary>
    public class UploadTests
    {
        /// <summary>
        /// The tests expect this file to load as device "Gateway", version "1.05", with an image of
        /// 252 bytes.
        /// </summary>
        static readonly String sGatewayFile = Path.Combine(FormDriver.sDirectory, "Gateway_1_05.txt");

        static ListBox Devices(FormDriver Driver)
        {
            return Driver.Find<ListBox>("ConnectedDevicesListBox");
        }

        static String[] Status(FormDriver Driver)
        {
            // Takes a snapshot of the status lines. Cast throws InvalidCastException if any item
            // is not a String.
            return Driver.Find<ListBox>("StatusListBox").Items.Cast<String>().ToArray();
        }

        /// <summary>
        /// Opens the Software Upload tab and locates the devices: s32Count, each with its versions.
        /// </summary>
        static void Locate(FormDriver Driver, int s32Count)
        {
            // Index 2 is the Software Upload tab.
            Driver.Find<TabControl>("MainTabControl").SelectedIndex = 2;
            Driver.Find<Button>("LocateNetworkDevicesButton").PerformClick();
            // Waits until the list holds exactly s32Count entries and each one looks finished: an
            // unknown device, or a line ending in App or Boot. The test fails if WaitFor returns
            // false.
            Assert.True(Driver.WaitFor(() => Devices(Driver).Items.Count == s32Count && Devices(Driver).Items.Cast<String>().All(s => s.StartsWith("Device Unknown") || s.EndsWith("App") || s.EndsWith("Boot"))));
        }

        static String Browse(FormDriver Driver, String sFile)
        {
            // The answer is arranged before the click, and Caption is read only after the click
            // returns. This way it reports the dialog the click opened.
            Func<String> Caption = FormDriver.AnswerDialog(sFile);
            Driver.Find<Button>("BrowseButton").PerformClick();
            return Caption();
        }

        static void Begin(FormDriver Driver, params int[] as32Devices)
        {
            // Indices follow list order. For example, Begin(Driver, 0, 1) selects the first two
            // located devices.
            foreach (int s32Device in as32Devices)
            {
                Devices(Driver).SetSelected(s32Device, true);
            }
            Driver.Find<Button>("BeginUploadButton").PerformClick();
        }

        static String WriteUploadFile(String sHeaderCompany, params String[] asRecords)
        {
            // The Guid gives each call its own file name, so tests cannot overwrite each other's
            // files.
            String sFile = Path.Combine(Path.GetTempPath(), "pelvolio-upload-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(sFile, new[] { sHeaderCompany, "Gateway", "Application", "2.00", "2026-12-01" }.Concat(asRecords));
            return sFile;
        }

        static bool Ended(FormDriver Driver)
        {
            // Both controls are enabled again whether the upload completed or stopped early. Tests
            // use this as the end signal in either case.
            return Driver.Find<Button>("LocateNetworkDevicesButton").Enabled && Devices(Driver).Enabled;
        }

        [Fact]
        public void LocateListsTheDevicesOfTheChosenPort()
        {
            using (FormDriver Driver = new FormDriver())
            {
                // The default port gives five devices. The fourth has application version 0.00 and
                // ends in Boot.
                Locate(Driver, 5);
                Assert.Equal(new[]
                {
                    "Gateway;     Source Address: 128;  Hardware Serial Number: 12345;  Hardware Version: 3; Application Version: 1.04; Boot Version: 1.01; App",
                    "Gateway;     Source Address: 129;  Hardware Serial Number: 12346;  Hardware Version: 3; Application Version: 1.04; Boot Version: 1.01; App",
                    "CapView;     Source Address: 130;  Hardware Serial Number: 10000;  Hardware Version: 2; Application Version: 2.01; Boot Version: 1.00; App",
                    "Gateway;     Source Address: 131;  Hardware Serial Number: 12347;  Hardware Version: 3; Application Version: 0.00; Boot Version: 1.01; Boot",
                    "Device Unknown - Source Address: 144;  Hardware Serial Number: 1;  ",
                }, Devices(Driver).Items.Cast<String>());

                // Choosing the SSQ port lists a different set of two devices.
                Driver.Find<RadioButton>("SSQRadioButton").Checked = true;
                Locate(Driver, 2);
                Assert.StartsWith("SSt_VT;      Source Address: 038;  Hardware Serial Number: 20000;", Devices(Driver).Items[0].ToString());
                Assert.StartsWith("Cab Box;     Source Address: 039;  Hardware Serial Number: 20001;", Devices(Driver).Items[1].ToString());
            }
        }

        [Fact]
        public void BrowseTakesOnlyAZennerixApplicationFile()
        {
            String sOther = WriteUploadFile("Another Company", ":00000001FF");
            using (FormDriver Driver = new FormDriver(""))
            {
                Driver.Find<TabControl>("MainTabControl").SelectedIndex = 2;
                // A file whose first line names another company gives an "Error" caption. It
                // leaves the device box and gsUploadFile empty.
                Assert.Equal("Error", Browse(Driver, sOther));
                Assert.Equal("", Driver.Find<TextBox>("DeviceTextBox").Text);
                Assert.Equal("", Driver.Upload.gsUploadFile);

                Assert.Equal("Upload Hex File...", Browse(Driver, sGatewayFile));
                Assert.Equal("Gateway", Driver.Find<TextBox>("DeviceTextBox").Text);
                Assert.Equal("1.05", Driver.Find<TextBox>("FileVersionTextBox").Text);
                Assert.Equal("2026-11-30", Driver.Find<TextBox>("DateTextBox").Text);
                Assert.Equal(sGatewayFile, Driver.Find<TextBox>("UploadFileTextBox").Text);
            }
            File.Delete(sOther);
        }

        [Fact]
        public void UploadWritesTheImageIntoEachSelectedDevice()
        {
            using (FormDriver Driver = new FormDriver())
            {
                Locate(Driver, 5);
                Browse(Driver, sGatewayFile);
                // Indices 0 and 1 are the Gateway devices at addresses 128 and 129, both running
                // App, so both match the file.
                Begin(Driver, 0, 1);
                Assert.True(Driver.WaitFor(() => Status(Driver).Contains("Upload complete")));
                Assert.Equal(1000, Driver.Find<ProgressBar>("UploadProgressBar").Value);
                // Substring(23) strips the 23-character prefix "Device at address 129: ", leaving
                // the steps in the order they were reported.
                Assert.Equal(new[] { "entering its boot loader.", "erasing the application sectors.", "writing 252 bytes.", "checking the image.", "image checked, running the new application." },
                    Status(Driver).Where(s => s.StartsWith("Device at address 129: ")).Select(s => s.Substring(23)));
                // Addresses 128 and 129 appear in hex as 0x80 and 0x81.
                foreach (String sDevice in new[] { "0x80", "0x81" })
                {
                    Assert.True(Driver.StandInSaid("device " + sDevice + " on port 2: image of 252 bytes received; sum 0x00007E25, the tool's 0x00007E25: sums match."));
                }
                Assert.True(Driver.StandInSaid("device 0x80 on port 2: erased the application sectors."));
                Assert.True(Ended(Driver));
            }
        }

        [Fact]
        public void UploadRefusesDevicesThatDoNotMatchTheFile()
        {
            using (FormDriver Driver = new FormDriver())
            {
                Locate(Driver, 5);
                Browse(Driver, sGatewayFile);
                // Index 2 is the CapView device, which does not match the Gateway file, so the
                // whole upload is refused.
                Begin(Driver, 0, 2);
                Assert.Equal("Not all selected devices match the upload file.", Status(Driver).Last());
                // Lets the form run on, so that any late request would show up as a "boot loader."
                // message.
                Driver.Run(300);
                Assert.False(Driver.StandInSaid("boot loader."));
            }
        }

        [Fact]
        public void EraseAllSectorsAsksForAllSectors()
        {
            using (FormDriver Driver = new FormDriver())
            {
                Locate(Driver, 5);
                Browse(Driver, sGatewayFile);
                // With this box checked, the erase step reports all sectors instead of the
                // application sectors.
                Driver.Find<CheckBox>("EraseAllSectorsCheckBox").Checked = true;
                Begin(Driver, 1);
                Assert.True(Driver.WaitFor(() => Status(Driver).Contains("Upload complete")));
                Assert.Contains("Device at address 129: erasing all sectors.", Status(Driver));
                Assert.True(Driver.StandInSaid("device 0x81 on port 2: erased all sectors."));
            }
        }

        [Fact]
        public void ForceBootUploadsToTheDeviceInItsBootLoader()
        {
            using (FormDriver Driver = new FormDriver())
            {
                // Force boot needs no Locate: the form waits for a device in its boot loader.
                Driver.Find<TabControl>("MainTabControl").SelectedIndex = 2;
                Browse(Driver, sGatewayFile);
                Driver.Find<CheckBox>("ForceBootCheckBox").Checked = true;
                Assert.Equal("Begin Force", Driver.Find<Button>("BeginUploadButton").Text);
                Begin(Driver);
                Assert.True(Driver.WaitFor(() => Status(Driver).Contains("Upload complete")));
                Assert.StartsWith("Force boot: waiting for a device in its boot loader", Status(Driver)[0]);
                // Address 131 (0x83) is the device that was listed in Boot.
                Assert.Contains("Device at address 131: image checked, running the new application.", Status(Driver));
                Assert.True(Driver.StandInSaid("device 0x83 on port 2: running the new application."));

                Driver.Find<CheckBox>("ForceBootCheckBox").Checked = false;
                // Locating again shows that device, at index 3, now reports App.
                Locate(Driver, 5);
                Assert.EndsWith("Boot Version: 1.01; App", Devices(Driver).Items[3].ToString());
            }
        }

        [Fact]
        public void BrokenRecordEndsTheUpload()
        {
            String sBroken = WriteUploadFile("Zennerix Ag Systems", ":020000040001F9", ":10000000A54DCA182530BB1D6D132CDED6237B2EC4", ":00000001FF");
            using (FormDriver Driver = new FormDriver())
            {
                Locate(Driver, 5);
                Browse(Driver, sBroken);
                Begin(Driver, 0);
                Assert.True(Driver.WaitFor(() => Ended(Driver)));
                Assert.Equal("Device at address 128: reading the upload file failed at line 7.", Status(Driver).Last());
                // The read failure ends the upload before the device is asked to enter its boot
                // loader.
                Assert.False(Driver.StandInSaid("boot loader."));
            }
            File.Delete(sBroken);
        }

        [Theory]
        [InlineData(2, false, "Device at address 128: no answer while entering its boot loader.", 3)]
        [InlineData(4, true, "Device at address 128: refused while erasing the application sectors.", 1)]
        [InlineData(5, true, "Device at address 128: refused while writing 252 bytes.", 1)]
        [InlineData(6, true, "Device at address 128: the image sum does not match.", 1)]
        public void UploadEndsWhenTheDeviceFails(byte u8Command, bool flRefuse, String sStatus, int s32Requests)
        {
            using (FormDriver Driver = new FormDriver(null))
            {
                Driver.Find<TabControl>("MainTabControl").SelectedIndex = 2;
                Browse(Driver, sGatewayFile);
                Driver.Find<Button>("LocateNetworkDevicesButton").PerformClick();
                Func<byte[], byte[]> fnAnswer = au8Request =>
                {
                    // Byte 7 of every answer echoes the command byte of the request.
                    byte[] au8Answer = new byte[8];
                    au8Answer[7] = au8Request[7];
                    if (au8Request[7] == CommandVersions)
                    {
                        // A fixed versions answer, so the single device lists as App.
                        return new byte[] { 3, 1, 4, 1, 1, 1, 0, CommandVersions };
                    }
                    if (au8Request[7] == 5)
                    {
                        // Command 5 answers echo the first three request bytes.
                        Array.Copy(au8Request, au8Answer, 3);
                    }
                    if (au8Request[7] == u8Command)
                    {
                        if (!flRefuse)
                        {
                            // A null answer means no reply, which leads to "no answer" after
                            // repeated tries.
                            return null;
                        }
                        // Refusal sets byte 3 for command 5 and byte 0 otherwise. For example,
                        // command 6 with byte 0 set to 1 gives "the image sum does not match".
                        au8Answer[au8Request[7] == 5 ? 3 : 0] = 1;
                    }
                    return au8Answer;
                };
                // The first serving round answers only the Locate traffic, until one device is
                // listed as App.
                Driver.ServeDevice(fnAnswer, () => Driver.Find<Button>("LocateNetworkDevicesButton").Enabled && Devices(Driver).Items.Count == 1 && Devices(Driver).Items[0].ToString().EndsWith("App"));
                Begin(Driver, 0);
                // The start time is taken after Begin, so it measures only the upload.
                ulong u64Start = Driver.Upload.gu64SystemTime;
                // The second round serves until the controls are enabled again and returns every
                // request it saw.
                var aau8Requests = Driver.ServeDevice(fnAnswer, () => Ended(Driver));
                Assert.Equal(sStatus, Status(Driver).Last());
                Assert.DoesNotContain("Upload complete", Status(Driver));
                // A silent device gets the command three times, while a refusal ends the upload
                // after one request.
                Assert.Equal(s32Requests, aau8Requests.Count(r => r[7] == u8Command));
                if (!flRefuse)
                {
                    // Three unanswered tries took between 3000 and 3200 on gu64SystemTime, about
                    // 1000 for each try.
                    Assert.InRange(Driver.Upload.gu64SystemTime - u64Start, 3000UL, 3200UL);
                }
            }
        }

        /// <summary>
        /// Marks the versions request, which the answer builder treats separately from the command
        /// under test.
        /// </summary>
        const byte CommandVersions = 1;
    }
}
