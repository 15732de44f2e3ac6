/*
 * Stand points the HIDSTUB variables at an empty input file and an empty log in a per-process
 * temporary folder, once, before any test starts the program. ProgramTest gives each test a fresh
 * start: it deletes mouse.dat and notes the log length, so Logged shows only this test's lines.
 * Tests write reports as lines to the input file, then poll the log while pumping the test
 * thread's messages. TearDown closes every open form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace GenericHid.Tests
{
    /// <summary>
    /// Names the stand-in's input and log files before the program first calls it.
    /// </summary>
    [SetUpFixture]
    public class Stand
    {
        public static string Input;
        public static string Log;

        [OneTimeSetUp]
        public void NameFiles()
        {
            // The process id keeps concurrent runs from sharing files.
            string dir = Path.Combine(Path.GetTempPath(), "hidstub-tests-" + Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(dir);
            Input = Path.Combine(dir, "input");
            Log = Path.Combine(dir, "log");
            File.WriteAllText(Input, "");
            File.WriteAllText(Log, "");
            Environment.SetEnvironmentVariable("HIDSTUB_INPUT", Input);
            Environment.SetEnvironmentVariable("HIDSTUB_LOG", Log);
        }
    }

    /// <summary>
    /// Starts FrmMain as Program does, on the stand-in, feeds the mouse's reports and reads what
    /// reached the system. Each test starts from a missing mouse.dat.
    /// </summary>
    public abstract class ProgramTest
    {
        protected FrmMain form;
        long mark;

        [SetUp]
        public void Fresh()
        {
            FileToData.InitFileDir();
            File.Delete("mouse.dat");
            // This is the byte offset where this test's part of the log begins; the log is never
            // cleared between tests.
            mark = new FileInfo(Stand.Log).Length;
        }

        [TearDown]
        public void CloseAll()
        {
            // Forms close newest first, so a dialog closes before its owner; ToList takes a copy
            // because closing removes forms from the collection.
            foreach (Form open in Application.OpenForms.Cast<Form>().Reverse().ToList())
            {
                open.Close();
            }

            Application.DoEvents();
        }

        protected FrmMain Start(string model = "103a")
        {
            Environment.SetEnvironmentVariable("HIDSTUB_PID", model);
            form = new FrmMain();
            form.Show();
            // "none" lists no mouse, so no reader thread will start.
            if (model != "none")
            {
                WaitUntil(() => ReaderRunning, "the reader thread");
            }

            return form;
        }

        /// <summary>
        /// This is false when the field is null or the thread has ended.
        /// </summary>
        protected bool ReaderRunning => Get<Thread>(form, "myThread")?.IsAlive == true;

        protected List<int> Slots => Get<List<int>>(form, "_conKeyVar");

        protected static void Send(string line) => File.AppendAllText(Stand.Input, line + "\n");

        /// <summary>A report of the wireless model: type 2, the button bits, the wheel bytes.</summary>
        protected static void Report(int buttons, int wheel = 0) => Send($"02 {buttons:x2} {wheel:x2} 00 00 00 00 00");

        protected string Logged
        {
            get
            {
                byte[] all = File.ReadAllBytes(Stand.Log);
                return Encoding.UTF8.GetString(all, (int)mark, all.Length - (int)mark);
            }
        }

        protected int Count(string text) => Regex.Matches(Logged, Regex.Escape(text)).Count;

        protected void WaitFor(string text, int count = 1) => WaitUntil(() => Count(text) >= count, "'" + text + "' x" + count);

        protected void WaitUntil(Func<bool> done, string what)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                // After 5 s the test fails, with this test's log in the message.
                if (watch.ElapsedMilliseconds > 5000)
                {
                    Assert.Fail("no " + what + " in time; the stand-in logged:\n" + Logged);
                }

                // The form lives on this thread, so its messages and timer ticks run only when
                // they are pumped here.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Lets the reader thread and the window catch up on what was sent.</summary>
        protected static void Settle()
        {
            // Pumps messages for about 300 ms, with no condition to wait on.
            for (int i = 0; i < 30; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Reads a field by name, private ones included; a wrong name gives a null FieldInfo and so
        /// a NullReferenceException.
        /// </summary>
        protected static T Get<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        protected static object Call(object owner, string name, params object[] args) => owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
    }
}
