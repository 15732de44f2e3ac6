/*
 * Checks the main window's Apply, OK, Cancel and Default buttons, the settings dialog, the tray
 * menu, the language choice, and how mouse.dat is saved and read back. Saved slots are read
 * through SavedSlots and system settings through the log. Slots 10 to 18 hold the dialog's nine
 * values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;

namespace GenericHid.Tests
{
    /// <summary>
    /// The main window's buttons, the tray menu, the settings dialog, the language and mouse.dat.
    /// </summary>
    public class WindowTests : ProgramTest
    {
        ComboBox List(int n) => Get<ComboBox>(form, "comb" + n);

        void Click(string button) => Get<Button>(form, button).PerformClick();

        /// <summary>
        /// The slot list is the first entry of the pair stored as the file list's first entry.
        /// </summary>
        static List<int> SavedSlots() => (List<int>)((ArrayList)((ArrayList)FileToData.LoadFile("mouse.dat"))[0])[0];

        [Test]
        public void ApplyStoresTheListsSetsTheSystemAndSaves()
        {
            Start("none");
            List(2).SelectedIndex = (int)FileIO.KeyEnum.Keyboard;
            // Worked example: slot 13 = 3 sets pointer speed 6 (0x71), slot 15 = 4 sets 4 wheel
            // lines (0x69), slot 16 = 1 sets 270 ms (200 plus 70 per step), and slot 18 = 9 sets 9
            // wheel characters (0x6d).
            Slots[13] = 3;
            Slots[15] = 4;
            Slots[16] = 1;
            Slots[18] = 9;

            Click("btnApply");
            // Apply sets the four values in this order and then saves.
            Assert.That(Logged, Does.Contain("SystemParametersInfo action=0x71 value=6\nSystemParametersInfo action=0x69 value=4\nSetDoubleClickTime 270\nSystemParametersInfo action=0x6d value=9"));
            Assert.That(SavedSlots()[2], Is.EqualTo((int)FileIO.KeyEnum.Keyboard));
            Assert.That(SavedSlots()[18], Is.EqualTo(9));
        }

        [Test]
        public void OkAppliesAndHides()
        {
            Start("none");
            List(1).SelectedIndex = (int)FileIO.KeyEnum.CPI;

            Click("btnOK");
            Assert.That(SavedSlots()[1], Is.EqualTo((int)FileIO.KeyEnum.CPI));
            Assert.That(form.Visible, Is.False);
        }

        [Test]
        public void CancelPutsTheSavedSettingsBackAndHides()
        {
            Start("none");
            List(3).SelectedIndex = (int)FileIO.KeyEnum.Keyboard;
            Click("btnApply");
            // Default changes the lists without saving, so Cancel must bring back the saved
            // Keyboard in both the list and the slots.
            List(3).SelectedIndex = (int)FileIO.KeyEnum.CPI;
            Click("btnRestore");

            Click("btnCancel");
            Assert.That(List(3).SelectedIndex, Is.EqualTo((int)FileIO.KeyEnum.Keyboard));
            Assert.That(Slots[3], Is.EqualTo((int)FileIO.KeyEnum.Keyboard));
            Assert.That(form.Visible, Is.False);
        }

        [Test]
        public void DefaultGivesTheFactoryValuesKeptOnApply()
        {
            // Every slot on file is 9, so each factory value that Default restores shows up as a
            // change.
            List<int> saved = Enumerable.Repeat(9, 70).ToList();
            FileToData.SaveFile(new ArrayList { new ArrayList { saved, new ArrayList() } }, "mouse.dat");
            Start("none");

            Click("btnRestore");
            Assert.That(Enumerable.Range(1, 6).Select(n => List(n).SelectedIndex), Is.EqualTo(new[] { 2, 1, 5, 4, 6, 7 }));
            Click("btnApply");
            // After Apply, the first 19 saved slots are the factory values, and slots 1 to 6 match
            // the list selections above.
            Assert.That(SavedSlots().Take(19), Is.EqualTo(new[] { 0, 2, 1, 5, 4, 6, 7, 13, 0, 0, 10, 10, 10, 5, 5, 3, 7, 2, 3 }));
        }

        [Test]
        public void SettingOpensTheDialogBesideAndItsValuesComeBackOnClose()
        {
            Start("none");
            Slots[18] = 7;

            Click("btnSetupForm");
            SetupForm dialog = Get<SetupForm>(form, "mySetupForm");
            Assert.That(dialog.Visible, Is.True);
            // The dialog opens at the main window's right edge and shows slot 18 on its horizontal
            // bar and its label.
            Assert.That(dialog.Left, Is.EqualTo(form.Right));
            Assert.That(Get<TrackBar>(dialog, "trackBarHori").Value, Is.EqualTo(7));
            Assert.That(Get<Label>(dialog, "lbaNumber").Text, Is.EqualTo("7"));
            Move(dialog, "trackBarWinPt", 7);
            Move(dialog, "trackBarWheel", 8);
            Move(dialog, "trackBarDClick", 2);
            Move(dialog, "trackBarHori", 6);
            // Each move applies at once: pointer bar 7 gives speed 14, wheel bar 8 gives 8 lines,
            // and double-click bar 2 gives 340 ms.
            Assert.That(Logged, Does.Contain("SystemParametersInfo action=0x71 value=14\nSystemParametersInfo action=0x69 value=8\nSetDoubleClickTime 340"));

            Get<Button>(dialog, "btnclose").PerformClick();
            Assert.That(dialog.IsDisposed, Is.True);
            // On close the bar values are copied back: slot 13 = 7, 15 = 8, 16 = 2 and 18 = 6,
            // while slots 14 and 17 keep 5 and 2.
            Assert.That(Slots.Skip(10).Take(9), Is.EqualTo(new[] { 10, 10, 10, 7, 5, 8, 2, 2, 6 }));
            WaitFor("SetDoubleClickTime", 2);
            // Closing applies the three settings again, and nothing follows them in the log.
            Assert.That(Logged, Does.EndWith("SystemParametersInfo action=0x71 value=14\nSystemParametersInfo action=0x69 value=8\nSetDoubleClickTime 340\n"));
        }

        static void Move(SetupForm dialog, string bar, int value)
        {
            // Setting Value does not raise Scroll, so the handler is called by reflection, as a
            // user's drag would call it.
            Get<TrackBar>(dialog, bar).Value = value;
            Call(dialog, bar + "_Scroll", dialog, EventArgs.Empty);
        }

        [Test]
        public void TrayOpenShowsTheWindowAndExitClosesDialogAndProgram()
        {
            Start("none");
            form.Hide();
            Get<ToolStripMenuItem>(form, "MenuOpen").PerformClick();
            Assert.That(form.Visible, Is.True);
            Click("btnSetupForm");
            Form dialog = Get<Form>(form, "mySetupForm");

            // Exit disposes the open dialog as well as the main window.
            Get<ToolStripMenuItem>(form, "MenuExitApp").PerformClick();
            Assert.That(dialog.IsDisposed, Is.True);
            Assert.That(form.IsDisposed, Is.True);
        }

        [Test]
        public void Language2052GivesChineseCaptionsInBothWindows()
        {
            // The LANGUAGE value under SettingsKey chooses the caption set; the finally deletes it
            // so later tests start in English.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(FrmMain.SettingsKey))
            {
                key.SetValue("LANGUAGE", "2052");
            }

            try
            {
                Start("none");
                Click("btnSetupForm");
                SetupForm dialog = Get<SetupForm>(form, "mySetupForm");

                Assert.That(Get<Button>(form, "btnOK").Text, Is.EqualTo("确定"));
                Assert.That(List(1).Items[0], Is.EqualTo("左键"));
                Assert.That(Get<Label>(dialog, "labWinPt").Text, Is.EqualTo("指针速度"));
                Assert.That(Get<ToolTip>(dialog, "toolTip1").GetToolTip(Get<RadioButton>(dialog, "RbtWheelON")), Is.EqualTo("开：滚轮移动指针。\n关：滚轮滚动页面。"));
            }
            finally
            {
                Registry.CurrentUser.CreateSubKey(FrmMain.SettingsKey).DeleteValue("LANGUAGE");
            }
        }

        [Test]
        public void SettingsAreReadBackAtTheNextStartAndAnUnreadableFileGivesTheFactoryValues()
        {
            Start("none");
            List(4).SelectedIndex = (int)FileIO.KeyEnum.Mouse_DoubleClick;
            Click("btnApply");
            form.Close();
            // The file is written under GenericHid in the user's application-data folder.
            Assert.That(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GenericHid", "mouse.dat")), Is.True);

            Start("none");
            Assert.That(List(4).SelectedIndex, Is.EqualTo((int)FileIO.KeyEnum.Mouse_DoubleClick));
            form.Close();

            // Unreadable content gives the factory values, so button 4 returns to Forward.
            File.WriteAllText("mouse.dat", "not settings");
            Start("none");
            Assert.That(List(4).SelectedIndex, Is.EqualTo((int)FileIO.KeyEnum.Mouse_PageForward));
        }

        [Test]
        public void DialogPutsOutOfRangeValuesTo5ButKeepsDoubleClick0()
        {
            List<int> slots = Enumerable.Repeat(0, 70).ToList();
            slots[11] = 11;
            slots[12] = 10;

            SetupForm dialog = new SetupForm(slots);
            // Worked example: 0 in slot 10 and 11 in slot 11 become 5, 10 in slot 12 stays, and 0
            // in slot 16 stays. The range is therefore 1 to 10, with 0 also allowed for
            // double-click. The constructor writes into the given list, and SetupData holds the
            // same nine values.
            Assert.That(slots.Skip(10).Take(9), Is.EqualTo(new[] { 5, 5, 10, 5, 5, 5, 0, 5, 5 }));
            Assert.That(dialog.SetupData, Is.EqualTo(new[] { 5, 5, 10, 5, 5, 5, 0, 5, 5 }));
            dialog.Dispose();
        }
    }
}
