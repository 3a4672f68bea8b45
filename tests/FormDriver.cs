using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelvoLio.Tests
{
    /// <summary>
    /// Runs the main window as the program does, against the translator stand-in on a
    /// pseudo-terminal (socat) or against a plain file that takes what the program sends.
    /// </summary>
    public class FormDriver : IDisposable
    {
        public static readonly String sDirectory = AppDomain.CurrentDomain.BaseDirectory;
        public PelvoLio Form;
        public String sDevicePath;
        /// <summary>What the stand-in wrote to standard error, a line each.</summary>
        public List<String> asStandInLog = new List<String>();
        Process StandIn;

        /// <summary>
        /// sBusFile: the stand-in's bus file; null opens the program on a plain empty file
        /// instead, and "" on no translator at all.
        /// </summary>
        public FormDriver(String sBusFile = "bus.txt")
        {
            Environment.CurrentDirectory = sDirectory;
            sDevicePath = Path.Combine(Path.GetTempPath(), "pelvolio-" + Guid.NewGuid().ToString("N"));
            if (sBusFile == null)
            {
                File.WriteAllBytes(sDevicePath, new byte[0]);
            }
            else if (sBusFile != "")
            {
                ProcessStartInfo Info = new ProcessStartInfo("socat", "PTY,link=" + sDevicePath + ",rawer EXEC:\"mono " + Path.Combine(sDirectory, "TranslatorStandIn.exe") + " " + Path.Combine(sDirectory, sBusFile) + "\"");
                Info.UseShellExecute = false;
                Info.RedirectStandardError = true;
                StandIn = Process.Start(Info);
                StandIn.ErrorDataReceived += (s, e) => { lock (asStandInLog) { if (e.Data != null) asStandInLog.Add(e.Data); } };
                StandIn.BeginErrorReadLine();
                Assert.True(SpinWait.SpinUntil(() => File.Exists(sDevicePath), 10000), "the stand-in's pseudo-terminal did not appear");
            }
            Environment.SetEnvironmentVariable("TRANSLATOR_DEVICE", sDevicePath);
            Form = new PelvoLio();
            Form.Show();
        }

        public void Dispose()
        {
            Form.Close();
            Form.FilterChild.Dispose();
            Form.Dispose();
            if (StandIn != null)
            {
                StandIn.Kill();
                StandIn.WaitForExit();
            }
            File.Delete(sDevicePath);
        }

        public T Get<T>(String sName)
        {
            return (T)typeof(PelvoLio).GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public T Find<T>(String sName) where T : Control
        {
            return (T)Form.Controls.Find(sName, true).Single();
        }

        public SoftwareUpload Upload { get { return Get<SoftwareUpload>("gcUpload"); } }

        /// <summary>
        /// Runs the window's message loop until the condition holds or the time is up.
        /// </summary>
        public bool WaitFor(Func<bool> flCondition, int s32Milliseconds = 10000)
        {
            Stopwatch Watch = Stopwatch.StartNew();
            while (Watch.ElapsedMilliseconds < s32Milliseconds)
            {
                Application.DoEvents();
                if (flCondition())
                {
                    return true;
                }
                Thread.Sleep(5);
            }
            return flCondition();
        }

        public void Run(int s32Milliseconds)
        {
            WaitFor(() => false, s32Milliseconds);
        }

        public bool StandInSaid(String sText)
        {
            lock (asStandInLog)
            {
                return asStandInLog.Any(s => s.Contains(sText));
            }
        }

        /// <summary>
        /// The tree's row whose text holds sText, or null.
        /// </summary>
        public static TreeNode Row(TreeView Tree, String sText)
        {
            return Tree.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text.Contains(sText));
        }

        public static String[] Children(TreeNode Row)
        {
            return Row.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        /// <summary>
        /// Plays one Gateway at address 0x80 on port 2 against the plain file: reads what the
        /// program sent and hands the answers to CANRxTx as the read thread does. fnAnswer takes
        /// a Zennerix request's data and gives the answer's, or null for none. Runs until
        /// flUntil holds, and returns the Zennerix requests sent to the device.
        /// </summary>
        public List<byte[]> ServeDevice(Func<byte[], byte[]> fnAnswer, Func<bool> flUntil)
        {
            List<byte[]> aau8Requests = new List<byte[]>();
            CANRxTx cCAN = Get<CANRxTx>("gcCAN");
            using (FileStream Sent = new FileStream(sDevicePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                Assert.True(WaitFor(() =>
                {
                    byte[] au8Report = new byte[16];
                    while ((Sent.Length - Sent.Position >= 16) && (Sent.Read(au8Report, 0, 16) == 16))
                    {
                        uint u32Id = BitConverter.ToUInt32(au8Report, 2);
                        byte[] au8Data = au8Report.Skip(7).Take(8).ToArray();
                        stCAN_FRAME stAnswer = new stCAN_FRAME { u8Port = 2, u16DLC = 8 };
                        if ((au8Report[0] == 1) && (u32Id == 0x18EAFFF9))
                        {
                            stAnswer.u32Id = 0x18EEFF80;
                            stAnswer.au8Data = new byte[] { 0x39, 0x30, 0, 0, 0, 0x81, 0xC8, 0 };
                        }
                        else if ((au8Report[0] == 1) && (u32Id == 0x18EF80F9))
                        {
                            aau8Requests.Add(au8Data);
                            stAnswer.u32Id = 0x18EFF980;
                            stAnswer.au8Data = fnAnswer(au8Data);
                        }
                        if (stAnswer.au8Data != null)
                        {
                            cCAN.fnRxMessage(stAnswer);
                        }
                    }
                    return flUntil();
                }, 20000));
            }
            return aau8Requests;
        }

        /// <summary>
        /// Answers the modal dialogs that come until the returned function is called, as a user
        /// would: a file dialog with sFileName typed in and Open or Save pressed, a message box
        /// with OK. The function gives the last dialog's caption.
        /// </summary>
        public static Func<String> AnswerDialog(String sFileName)
        {
            String sCaption = null;
            System.Windows.Forms.Timer Timer = new System.Windows.Forms.Timer();
            Timer.Interval = 50;
            Timer.Tick += (s, e) =>
            {
                Form Dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (Dialog != null)
                {
                    sCaption = Dialog.Text;
                    ComboBox FileName = Dialog.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (FileName != null)
                    {
                        FileName.Text = sFileName;
                    }
                    Dialog.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save" || b.Text == "OK").PerformClick();
                }
            };
            Timer.Start();
            return () =>
            {
                Timer.Dispose();
                return sCaption;
            };
        }
    }
}
