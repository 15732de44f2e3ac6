/*
 * Drives FrmMain through the input file and checks what reaches the log. The tests cover finding
 * each model, button press and release, held keys, tilt, advanced actions and macros, the wheel,
 * autorun, battery, unplug and replug, the program's own message and the path match. In a type-2
 * report, bit 0x04 is button 1, 0x02 is button 2, 0x08 is button 3, 0x10 is button 4 and 0x20 is
 * button 5.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using NUnit.Framework;

namespace GenericHid.Tests
{
    /// <summary>
    /// The device jobs, through FrmMain on the stand-in of the mouse.
    /// </summary>
    public class DeviceTests : ProgramTest
    {
        /// <summary>
        /// This is the handle logged for the window under the cursor; wheel and tilt messages must
        /// be posted to it.
        /// </summary>
        const string FakeWindow = "hwnd=0x5157000";

        [TestCase(null)]
        [TestCase("1")]
        public void WirelessMouseIsFoundByItsTwoCollectionsInEitherOrderAndPutInItsMode(string outputFirst)
        {
            // Null and "1" give the two orders in which the collections are listed. The finally
            // clears the variable even if Start fails, so later tests get the default order.
            Environment.SetEnvironmentVariable("HIDSTUB_OUTPUT_FIRST", outputFirst);
            try
            {
                Start("103a");
            }
            finally
            {
                Environment.SetEnvironmentVariable("HIDSTUB_OUTPUT_FIRST", null);
            }

            // The wireless model reads input from collection 02 and writes to collection 05,
            // whichever of the two is listed first.
            Assert.That(Get<string>(form, "myDevicePathName"), Does.Contain("pid_103a&col02"));
            Assert.That(Get<string>(form, "myDevicePathOutput"), Does.Contain("pid_103a&col05"));
            // Feature report 06 04 01 puts the mouse in its mode; ActionTests checks for 06 04 00
            // on close.
            WaitFor("HidD_SetFeature 06 04 01");
        }

        [Test]
        public void WiredMouseIsFoundByItsInterfaceAndShowsNoBattery()
        {
            Start("103b");

            Assert.That(Get<string>(form, "myDevicePathName"), Does.Contain("pid_103b&mi_01"));
            Assert.That(Get<string>(form, "myDevicePathOutput"), Does.Contain("pid_103b&mi_01"));
            // After its leading 09, this report matches Report(4), so button 1's factory middle
            // click must follow.
            Send("09 02 04 00 00 00 00 00 00");
            WaitFor("mouse_event flags=0x20");
            NotifyIcon tray = Get<NotifyIcon>(form, "MyNotifyIcon");
            System.Drawing.Icon before = tray.Icon;
            Send("battery 70");
            // A new tray icon shows that a timer tick read the battery line. Even so, the wired
            // model keeps the battery label hidden and never gets a feature report.
            WaitUntil(() => tray.Icon != before, "a timer tick");
            Assert.That(Get<Label>(form, "labBattery").Visible, Is.False);
            Assert.That(Logged, Does.Not.Contain("HidD_SetFeature"));
        }

        [Test]
        public void ButtonActsOnceWhenPressedAndOnceWhenReleased()
        {
            Start();

            Report(4);
            // The repeated report keeps the button held and must not press it a second time.
            Report(4);
            WaitFor("mouse_event flags=0x20");
            Report(0);
            WaitFor("mouse_event flags=0x40");
            Settle();
            Assert.That(Count("mouse_event flags=0x20"), Is.EqualTo(1));
        }

        [Test]
        public void KeyboardHoldsAltUntilTheButtonIsReleased()
        {
            Start();
            // Report bit 0x02 is button 2. With Keyboard set there, it sends vk 18 (Alt) down and
            // holds it; the up event (flags 0x2) comes only on release.
            Slots[2] = (int)FileIO.KeyEnum.Keyboard;

            Report(2);
            WaitFor("keybd_event vk=18 flags=0x0");
            Settle();
            Assert.That(Logged, Does.Not.Contain("keybd_event vk=18 flags=0x2"));
            Report(0);
            WaitFor("keybd_event vk=18 flags=0x2");
        }

        [Test]
        public void TiltScrollsOnEveryReportWhileHeld()
        {
            Start();

            // Bit 0x20 is button 5, whose factory function is Scroll Left. Message 0x114 is
            // WM_HSCROLL and wParam 0 is a line left; unlike a click, the scroll repeats on every
            // report.
            Report(0x20);
            Report(0x20);
            // Three characters a report (the system's horizontal wheel setting), left each time.
            WaitFor("PostMessage " + FakeWindow + " msg=0x114 wParam=0x0", 6);
        }

        [Test]
        public void AdvancedButtonRunsTheActionOfItsSlot()
        {
            Start();
            Slots[3] = (int)FileIO.KeyEnum.Media_Center;
            // Paste is sent as Ctrl (17) down, then V (86) down and up, then Ctrl up, in exactly
            // that order.
            Slots[23] = (int)KeyAction.Media_Paste;

            Report(8);
            WaitFor("keybd_event vk=86 flags=0x0");
            Assert.That(Logged, Does.Contain("keybd_event vk=17 flags=0x0\nkeybd_event vk=86 flags=0x0\nkeybd_event vk=86 flags=0x2\nkeybd_event vk=17 flags=0x2"));
        }

        [Test]
        public void MacroButtonReplaysItsKeyRecords()
        {
            Start();
            Slots[4] = (int)FileIO.KeyEnum.Media_Center;
            Slots[24] = (int)KeyAction.User_Macro;
            // krAllInOne holds one ArrayList of KeyRecord per button, and entry 4 is button 4's
            // macro. Records replay in order: downUp true gives a down event (flags 0) and false
            // gives an up event (flags 0x2).
            ArrayList macro = (ArrayList)Get<ArrayList>(form, "krAllInOne")[4];
            macro.Add(new KeyRecord { vCode = 65, downUp = true });
            macro.Add(new KeyRecord { vCode = 66, downUp = false });

            Report(16);
            WaitFor("keybd_event vk=66 flags=0x2");
            Assert.That(Logged, Does.Contain("keybd_event vk=65 flags=0x0\nkeybd_event vk=66 flags=0x2"));
        }

        [Test]
        public void WheelStepsGoToTheWindowUnderTheCursor()
        {
            Start();

            // A type-1 report carries the wheel in its third byte. A value of 02 posts
            // WM_MOUSEWHEEL (0x20a) with +120 (0x78) in wParam's high word, and 01 posts -120
            // (0xff88).
            Send("01 00 02 00 00 00 00 00");
            WaitFor("PostMessage " + FakeWindow + " msg=0x20a wParam=0x780000");
            Send("01 00 01 00 00 00 00 00");
            WaitFor("PostMessage " + FakeWindow + " msg=0x20a wParam=0xff880000");
            // 0x465 is WM_USER + 101, the program's own message; the one with wParam 2 must come
            // only once for the two wheel reports.
            Assert.That(Count("msg=0x465 wParam=0x2 lParam=0x0"), Is.EqualTo(1));
        }

        [Test]
        public void LaunchKeyStartsTheAutorunProgram()
        {
            // The AUTORUN value names a shell script that creates the marker file, made executable
            // with chmod, so the launch shows up as the marker appearing.
            string marker = Path.Combine(Path.GetTempPath(), "autorun-" + Guid.NewGuid());
            string script = marker + ".sh";
            File.WriteAllText(script, "#!/bin/sh\ntouch " + marker + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + script).WaitForExit();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FrmMain.SettingsKey))
            {
                key.SetValue("AUTORUN", script);
            }

            try
            {
                Start();
                // This is the same as Report(0, 0x80): the 0x80 in the wheel byte is the launch
                // key, and the Report(4) after it must still be acted on.
                Send("02 00 80 00 00 00 00 00");
                Report(4);
                // The window pumps no messages meanwhile, as while it joins the reader on a device
                // change: the reader goes on without waiting for it.
                Thread.Sleep(500);
                bool wentOn = Logged.Contains("mouse_event flags=0x20");
                WaitUntil(() => File.Exists(marker), "the autorun program's file");
                Assert.That(wentOn, Is.True, "the reader waited for the window");
            }
            finally
            {
                Registry.CurrentUser.CreateSubKey(FrmMain.SettingsKey).DeleteValue("AUTORUN");
            }
        }

        [Test]
        public void BatteryLevelIsShownEachTick()
        {
            Start();

            Send("battery 70");
            WaitUntil(() => Get<Label>(form, "labBattery").Text == "70%", "70% on the label");
            Assert.That(Get<NotifyIcon>(form, "MyBatteryIcon").Text, Does.EndWith(":70%"));
            Assert.That(Get<PictureBox>(form, "BatteryPICBOX").Visible, Is.True);
        }

        [Test]
        public void UnplugStopsEverythingAndPlugStartsAgain()
        {
            Start();
            Get<Button>(form, "btnSetupForm").PerformClick();
            Form dialog = Get<Form>(form, "mySetupForm");
            Send("battery 40");
            WaitUntil(() => Get<Label>(form, "labBattery").Visible, "the battery shown");

            Send("unplug");
            WaitUntil(() => !ReaderRunning, "the reader stopped");
            Assert.That(dialog.IsDisposed, Is.True);
            Assert.That(File.Exists("mouse.dat"), Is.True);
            Assert.That(Get<Label>(form, "labBattery").Visible, Is.False);

            Send("plug");
            WaitUntil(() => ReaderRunning, "the reader again");
            WaitFor("HidD_SetFeature 06 04 01", 2);
        }

        [Test]
        public void RemovalCountsOnlyForTheMouseIgnoringCase()
        {
            Start();

            Remove("\\\\?\\hid#vid_046d&pid_c077#7&2a0c5a8f&0&0000#{4d1e55b2-f16f-11cf-88cb-001111000030}");
            Settle();
            Assert.That(ReaderRunning, Is.True);
            // An upper-cased copy of the mouse's own path stops the reader, so the path comparison
            // ignores case.
            Remove(Get<string>(form, "myDevicePathName").ToUpperInvariant());
            WaitUntil(() => !ReaderRunning, "the reader stopped");
            Send("plug");
            WaitUntil(() => ReaderRunning, "the mouse found again");
        }

        /// <summary>WM_DEVICECHANGE for a removed interface, as the stand-in (8-bit strings) sends it.</summary>
        void Remove(string path)
        {
            // DEV_BROADCAST_DEVICEINTERFACE puts the device type at offset 4 (5 is a device
            // interface), the class GUID at 12 and the name at 28. One byte per ASCII character
            // plus the terminator fits the allocation.
            IntPtr broadcast = Marshal.AllocHGlobal(28 + path.Length + 1);
            Marshal.WriteInt32(broadcast, 4, 5);
            byte[] name = System.Text.Encoding.ASCII.GetBytes(path + "\0");
            Marshal.Copy(name, 0, broadcast + 28, name.Length);
            // 0x219 is WM_DEVICECHANGE and 0x8004 is DBT_DEVICEREMOVECOMPLETE. The handler runs
            // synchronously here, so the buffer is freed only after it returns.
            form.OnDeviceChange(Message.Create(form.Handle, 0x219, new IntPtr(0x8004), broadcast));
            Marshal.FreeHGlobal(broadcast);
        }

        [Test]
        public void OwnMessageShowsTheWindowOrClosesTheProgram()
        {
            Start();
            form.Hide();

            // 0x400 + 101 is WM_USER + 101; lParam 101 shows the window and 100 closes the
            // program.
            FileIO.PostMessage(form.Handle, 0x400 + 101, 0, 101);
            WaitUntil(() => form.Visible, "the window shown");
            FileIO.PostMessage(form.Handle, 0x400 + 101, 0, 100);
            WaitUntil(() => form.IsDisposed, "the program closed");
            Assert.That(ReaderRunning, Is.False);
            Assert.That(File.Exists("mouse.dat"), Is.True);
            Assert.That(Get<SafeFileHandle>(form, "readHandle").IsClosed, Is.True);
        }

        [Test]
        public void VendorProductAndPathDecideTheMatch()
        {
            Start("none");
            Func<int, string, bool> match = (pid, path) => (bool)Call(form, "GetVendorAndProductIDCompare", 0x1D57, pid, path);

            // For 0x103A only collection 02 matches, and for 0x103B only interface 01 does. An
            // unknown product is refused even with interface 01.
            Assert.That(match(0x103A, @"\\?\hid#vid_1d57&pid_103a&col02#x"), Is.True);
            Assert.That(match(0x103A, @"\\?\hid#vid_1d57&pid_103a&col05#x"), Is.False);
            Assert.That(match(0x103B, @"\\?\hid#vid_1d57&pid_103b&mi_01#x"), Is.True);
            Assert.That(match(0x103B, @"\\?\hid#vid_1d57&pid_103b&mi_00#x"), Is.False);
            Assert.That(match(0x2205, @"\\?\hid#vid_1d57&pid_2205&mi_01#x"), Is.False);
        }
    }
}
