/*
 * Checks the first start with a saved mouse.dat and no mouse: English captions, the fourteen list
 * items, each list selecting its saved value, no reader, a hidden battery and the not-connected
 * tray icon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace GenericHid.Tests
{
    public class StartTests : ProgramTest
    {
        [Test]
        public void StartShowsCaptionsListsSavedFunctionsAndNoMouse()
        {
            // Slots 1 to 6 get 8 to 13 (i = 1 gives 8, i = 6 gives 13). mouse.dat holds a list
            // whose first entry pairs the slot list with a macro list.
            List<int> saved = Enumerable.Range(0, 70).Select(i => i >= 1 && i <= 6 ? 7 + i : 0).ToList();
            FileToData.SaveFile(new ArrayList { new ArrayList { saved, new ArrayList() } }, "mouse.dat");

            Environment.SetEnvironmentVariable("HIDSTUB_PID", "none");
            form = new FrmMain();
            NotifyIcon tray = Get<NotifyIcon>(form, "MyNotifyIcon");
            // The icon is taken before Show, so a different icon afterwards shows that the start
            // path replaced it.
            Icon connected = tray.Icon;
            form.Show();

            Assert.That(Get<Button>(form, "btnApply").Text, Is.EqualTo("Apply"));
            Assert.That(Get<Button>(form, "btnSetupForm").Text, Is.EqualTo("Setting"));
            for (int n = 1; n <= 6; n++)
            {
                ComboBox list = Get<ComboBox>(form, "comb" + n);
                Assert.That(list.Items.Cast<string>(), Is.EqualTo(new[] { "Left Click", "Right Click", "Middle Click", "Double Click", "Forward", "Backward", "Scroll Left", "Scroll Right", "Advanced", "Alt", "Ctrl", "Shift", "Win", "Off" }));
                Assert.That(list.SelectedIndex, Is.EqualTo(7 + n));
            }

            Assert.That(ReaderRunning, Is.False);
            Assert.That(Get<Label>(form, "labBattery").Visible, Is.False);
            Assert.That(tray.Icon, Is.Not.SameAs(connected), "Notfind puts the not-connected icon on the tray");
        }
    }
}
