/*
 * Checks, through the reader thread, three things: a Media_Center button sends the key of its
 * slot's action, a synthesized click lands on the cursor, and closing the window takes the
 * wireless mouse out of its mode.
 */
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NUnit.Framework;

namespace GenericHid.Tests
{
    /// <summary>
    /// Advanced actions and the wireless mouse's mode report, through the reader thread, and the
    /// click through SendInput.
    /// </summary>
    public class ActionTests : ProgramTest
    {
        /// <summary>
        /// Flags 0x1 is KEYEVENTF_EXTENDEDKEY: the media keys carry it, while the letter keys send
        /// plain down events.
        /// </summary>
        [TestCase(KeyAction.Media_Copy, "vk=67 flags=0x0")]
        [TestCase(KeyAction.Media_Cut, "vk=88 flags=0x0")]
        [TestCase(KeyAction.Media_Find, "vk=70 flags=0x0")]
        [TestCase(KeyAction.Media_Next, "vk=176 flags=0x1")]
        [TestCase(KeyAction.Media_Prior, "vk=177 flags=0x1")]
        [TestCase(KeyAction.Media_Mute, "vk=173 flags=0x1")]
        [TestCase(KeyAction.Media_VolUp, "vk=175 flags=0x1")]
        public void AdvancedActionSendsItsKey(KeyAction action, string key)
        {
            Start();
            // Report bit 0x04 presses button 1, so slot 1 holds its function and slot 21 holds its
            // action.
            Slots[1] = (int)FileIO.KeyEnum.Media_Center;
            Slots[21] = (int)action;

            Report(4);
            WaitFor("keybd_event " + key);
        }

        [Test]
        public void ClickThroughSendInputLandsOnTheCursor()
        {
            Rectangle screen = Screen.PrimaryScreen.Bounds;

            FrmMain.SendMouseClickDown();
            // Type 0 is a mouse input; flags 0x8007 combine absolute, move, left down and left up
            // in one event.
            Match sent = Regex.Match(Logged, "SendInput type=0 dx=(\\d+) dy=(\\d+) flags=0x8007");
            Assert.That(sent.Success, Is.True, Logged);
            // Absolute coordinates run from 0 to 65535 across the screen; the stand-in's cursor is
            // at 400, 300.
            Assert.That(int.Parse(sent.Groups[1].Value) * (screen.Width - 1) / 65535.0, Is.EqualTo(400).Within(0.5));
            // Worked example for dy: on a 1080-pixel-high screen, 300 maps to about 300 × 65535 /
            // 1079 ≈ 18221, and 18221 × 1079 / 65535 gives back about 300.
            Assert.That(int.Parse(sent.Groups[2].Value) * (screen.Height - 1) / 65535.0, Is.EqualTo(300).Within(0.5));
        }

        [Test]
        public void StoppingTheReaderTakesTheWirelessMouseOutOfItsMode()
        {
            Start();

            // Start sent 06 04 01; closing stops the reader, which sends the 06 04 00 that ends
            // the mode.
            form.Close();
            Assert.That(Logged, Does.Contain("HidD_SetFeature 06 04 00 00 00 00 00 00"));
        }
    }
}
