using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RaltaLia.Instruments.LVSynchroscope.Tests
{
    /// <summary>
    /// One UI thread for all tests, with a message loop.
    /// </summary>
    public static class Ui
    {
        private static Control invoker;

        static Ui()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Control created = null;
            Thread thread = new Thread(() =>
            {
                created = new Control();
                created.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            invoker = created;
        }

        public static T Run<T>(Func<T> function) { return (T)invoker.Invoke(function); }

        public static void Run(Action action) { invoker.Invoke(action); }

        /// <summary>A click of the user on a control (call it on the UI thread).</summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>Runs without waiting: for an action that opens a modal box.</summary>
        public static void Post(Action action) { invoker.BeginInvoke(action); }

        public static bool Until(Func<bool> condition, int milliseconds = 8000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                if (condition())
                    return true;
                Thread.Sleep(50);
            }
            return condition();
        }

        /// <summary>The open message box, or null: its text and its buttons.</summary>
        public static Form MessageBoxForm()
        {
            return Run(() =>
            {
                foreach (Form form in Application.OpenForms)
                    if (form.GetType().Name == "MessageBoxForm" && form.Visible)
                        return form;
                return (Form)null;
            });
        }

        public static string MessageBoxText(Form box)
        {
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
        }

        /// <summary>Clicks the button of a message box whose text starts with this (such as "&amp;Yes").</summary>
        public static void Answer(Form box, string button)
        {
            Button[] buttons = (Button[])box.GetType().GetField("buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
            box.Invoke((Action)(() =>
            {
                foreach (Button candidate in buttons)
                    if (candidate != null && candidate.Text.Replace("&", "") == button)
                        candidate.PerformClick();
            }));
        }
    }

    /// <summary>
    /// The acquisition stand-in started as a process on a free port, and the Synchroscope joined to
    /// it as its Main joins it, its window shown. Collects what the stand-in and the host link print.
    /// </summary>
    public sealed class Session : IDisposable
    {
        private static StringWriter host = new StringWriter();
        private static TextWriter hostSync;
        private Process acq;
        private List<string> acqLines = new List<string>();
        private int hostStart;

        public LVSynchroscope App;
        public LVSynchroscopeModuleForm Form;

        public Session(params string[] acqArguments)
        {
            if (hostSync == null)
            {
                // The program loads its images from the entry assembly's folder; under the test
                // host that folder is the host's, so it is pointed at the program's.
                typeof(LVSynchroscope).Assembly.GetType("RaltaLia.Instruments.LVSynchroscope.Resources.Translation.Images")
                    .GetField("entryAssemblyName", BindingFlags.Static | BindingFlags.NonPublic)
                    .SetValue(null, Path.GetDirectoryName(typeof(LVSynchroscope).Assembly.Location) + "\\");
                hostSync = TextWriter.Synchronized(host);
                Console.SetOut(hostSync);
            }
            int port = FreePort();
            string bin = Path.GetDirectoryName(typeof(Session).Assembly.Location);
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(bin, "LVDacEmsAcq.exe") + "\" " + port + " " + string.Join(" ", acqArguments));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardInput = true;
            this.acq = Process.Start(start);
            this.acq.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (this.acqLines) this.acqLines.Add(e.Data); };
            this.acq.BeginOutputReadLine();
            Assert.True(Ui.Until(() => this.AcqPrinted("serving")), "the acquisition stand-in did not start");

            this.hostStart = host.ToString().Length;
            ManualResetEvent shown = new ManualResetEvent(false);
            Ui.Run(() =>
            {
                this.App = new LVSynchroscope(port, 0);
                this.Form = (LVSynchroscopeModuleForm)this.App.MainForm;
                this.Form.Shown += (sender, e) => shown.Set();
                this.Form.Show();
            });
            Assert.True(shown.WaitOne(10000), "the window was not shown");
        }

        public LVSynchroscopeSettings Settings { get { return this.Form.SettingsSynchroscope; } }

        public LVSynchroscopeGraphicPanel Panel { get { return this.Form.SynchroscopeGraphicPanel; } }

        /// <summary>Whether the DAI stand-in printed a line holding this text, as often as asked.</summary>
        public bool AcqPrinted(string text, int times = 1)
        {
            lock (this.acqLines)
                return this.acqLines.FindAll(line => line.Contains(text)).Count >= times;
        }

        /// <summary>What the host link printed since the session started.</summary>
        public string HostPrinted()
        {
            return host.ToString().Substring(this.hostStart);
        }

        /// <summary>New raw readings for the DAI stand-in.</summary>
        public void Readings(string readings)
        {
            this.acq.StandardInput.WriteLine(readings);
            Assert.True(Ui.Until(() => this.AcqPrinted("readings " + readings)));
        }

        public void Dispose()
        {
            // The range timer of the settings runs until the process ends; here the next session
            // must not see this one's.
            ((System.Timers.Timer)typeof(LVSynchroscopeSettings).GetField("rangeTimer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this.Settings)).Dispose();
            Form box;
            while ((box = Ui.MessageBoxForm()) != null)
                box.Invoke((Action)box.Close);
            Ui.Run(() => this.Form.Close());
            this.acq.Kill();
            this.acq.WaitForExit();
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
