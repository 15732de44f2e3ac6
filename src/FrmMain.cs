/*
 * Runs a tray-resident settings window for a HID mouse. It loads button and system settings from
 * mouse.dat, finds the mouse's HID interfaces through SetupAPI, and starts a background thread
 * that reads input reports, turns button bits into the configured key functions and turns wheel
 * bytes into posted messages. Startup must run its language, display, settings and search steps in
 * a fixed order. FindTheHid may only run once the reader thread has stopped, which
 * ExitfindMyDevice ensures before each search that a device-change message triggers. The reader
 * thread and the UI thread share _conKeyVar, boolKeyPress, the file handles and the endthread
 * flag. The thread posts WM_MYCOSTOM back to the window, and OnMyCOSTOM sends each wheel step on
 * to the window under the cursor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

namespace GenericHid
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// The open main window, for the settings dialog and the device code.
        /// </summary>
        public static FrmMain MainForm;
        /// <summary>
        /// Holds the caption strings for every control; GetLanguage picks the set from the registry
        /// before LanguageName copies them onto the form.
        /// </summary>
        internal Language currentlan = new Language();
        /// <summary>
        /// Receives DeviceAttributes and Capabilities during FindTheHid and flushes the read queue
        /// before the reader thread starts.
        /// </summary>
        private HidDevice MyHid = new HidDevice();
        /// <summary>
        /// Registers this window for notifications on the found device and tells OnDeviceChange
        /// whether a message concerns that device's path.
        /// </summary>
        private DeviceManagement MyDeviceManagement = new DeviceManagement();
        /// <summary>
        /// The one reader thread; ExitfindMyDevice joins it before a new search replaces the
        /// handles it uses.
        /// </summary>
        private Thread myThread;
        /// <summary>
        /// Stop flag for the reader loop. The loop tests it once per pass, and each pass waits at
        /// most 200 ms, so a stop takes effect within about that long.
        /// </summary>
        private bool endthread;
        /// <summary>
        /// Makes the first message with wParam 7 that arrives while a device is connected force one
        /// fresh search; after that search the flag stays false.
        /// </summary>
        private bool firstPnP = true;
        /// <summary>
        /// Set only by FindTheHid when a second, companion interface path matches; the timer,
        /// OnDeviceChange and the search loop all test it.
        /// </summary>
        private bool myDeviceDetected;
        /// <summary>
        /// The first interface whose attributes matched; it is opened for reading and used for
        /// device notifications and for the removal path match.
        /// </summary>
        private string myDevicePathName;
        /// <summary>
        /// The companion interface chosen by the "mi_01" or "col05" match; it is opened read/write
        /// and carries the feature reports.
        /// </summary>
        private string myDevicePathOutput;
        /// <summary>
        /// Every interface path seen so far in the current search; it is cleared at the start of
        /// each FindTheHid and rescanned whole after the first match.
        /// </summary>
        private List<string> devicePathNameList = new List<string>();
        /// <summary>
        /// Opened read-only on each enumerated path to read its attributes; after a match it stays
        /// open and gives the device capabilities.
        /// </summary>
        private SafeFileHandle hidHandle;
        private SafeFileHandle readHandle;
        private SafeFileHandle writeHandle;
        /// <summary>
        /// The vendor and product IDs of the matched interface; myProductID picks the 0x103A or
        /// 0x103B branch in the search, the thread start and the type choice.
        /// </summary>
        private int myVendorID;
        private int myProductID;
        private string hidUsage;
        /// <summary>
        /// Filled by RegisterForDeviceNotifications.
        /// </summary>
        private IntPtr deviceNotificationHandle;
        /// <summary>
        /// Set from the product ID after the read handle opens; it decides the report length (8 or
        /// 65 bytes) and whether battery feature reports are sent.
        /// </summary>
        private Mouse myCurrentMouseType;
        /// <summary>
        /// The window the reader thread posts to. Startup sets it before FindTheHid, so it is valid
        /// when the first thread starts.
        /// </summary>
        private IntPtr MainHandle;
        /// <summary>
        /// The reader thread sets it on entry: true only when myProductID is 0x2205.
        /// </summary>
        internal bool flag_wheelpointer;
        /// <summary>
        /// The last battery byte read by the timer; it is reset to 0 when the device is removed.
        /// </summary>
        private int CurrentPower;
        private int TempBatte;
        private int TempCount;
        /// <summary>
        /// The level last shown by BatteryShow.
        /// </summary>
        private int BatterySave;
        /// <summary>
        /// Read from the slot at index KeyEnum.Mouse_WheelDown_64 when mouse.dat loads.
        /// </summary>
        private int modeKey;
        // mouse.dat holds AllSave = { { _conKeyVar, krAllInOne } }: the 70 settings slots, and a
        // list of KeyRecord macros for each of the 8 buttons.
        private ArrayList AllSave = new ArrayList();
        /// <summary>
        /// The 70 settings slots. They are the same list object that sits inside AllSave, so
        /// writing a slot changes what AllSave holds.
        /// </summary>
        private List<int> _conKeyVar;
        /// <summary>
        /// One list of macros per button; it is likewise the same object that is stored inside
        /// AllSave.
        /// </summary>
        private ArrayList krAllInOne;
        /// <summary>
        /// Pressed state of each of the 8 buttons, used so that a press or release function runs on
        /// a change of state. Its length also sets how many macro lists DefaultSettings creates.
        /// </summary>
        private bool[] boolKeyPress = new bool[8];
        /// <summary>
        /// The two vendor/product pairs. Their product IDs, 0x103A and 0x103B, are the only ones
        /// the search and type switches handle.
        /// </summary>
        private intvp[] IntVidPid = { new intvp(0x1D57, 0x103A), new intvp(0x1D57, 0x103B) };
        private bool IsWindows8Later;
        private int EdgeThreadID;
        /// <summary>
        /// The single settings dialog; btnSetupForm_Click reuses it until it has been closed and
        /// disposed.
        /// </summary>
        private SetupForm mySetupForm;

        /// <summary>
        /// Routed to OnDeviceChange by WndProc.
        /// </summary>
        private const int WM_DEVICECHANGE = 0x0219;
        // The program's own message; the reader thread posts it for each wheel step.
        private const int WM_MYCOSTOM = 0x400 + 101;
        // Equal to DBT_DEVICEARRIVAL, which OnDeviceChange compares it with.
        private const int MouseEvent_Absolute = 0x8000;
        // Report bits of the tilt wheel (left, right) and of the launch key.
        private const int MouseEvent_MiddleDown = 0x20;
        /// <summary>
        /// Bit 0x40 of report byte 1 drives button slot 6.
        /// </summary>
        private const int MouseEvent_MiddleUp = 0x40;
        /// <summary>
        /// Bit 0x80 of report byte 1 drives button slot 7; the same bit in byte 2 starts the launch
        /// program.
        /// </summary>
        private const int MousseEvent_XDown = 0x80;
        // WM_KEYDOWN: sent before WM_KEYUP to scroll a browser pane with the arrow keys.
        private const int MousseEvent_XUp = 0x100;

        // Window styles (the low 32 bits of GWL_STYLE) that the wheel and tilt code looks for.
        // WS_CHILD | WS_VISIBLE | WS_CLIPSIBLINGS | WS_CLIPCHILDREN: a browser's page pane.
        private const uint IExplorer = 0x56000000;
        // WS_OVERLAPPEDWINDOW | WS_VISIBLE | WS_CLIPSIBLINGS | WS_CLIPCHILDREN: its frame window.
        private const uint ProExplorerWindowStyle = 0x16CF0000;
        // WS_CHILD | WS_VISIBLE with SBS_HORZ: a horizontal scroll bar control.
        private const uint HSCROLLBAR = 0x50000000;
        // WS_CHILD | WS_VISIBLE | WS_CLIPSIBLINGS | WS_HSCROLL | WS_VSCROLL: a spreadsheet grid.
        private const uint EXCEL07 = 0x54300000;
        // WS_CHILD | WS_VISIBLE | WS_CLIPSIBLINGS | WS_CLIPCHILDREN | WS_HSCROLL | WS_VSCROLL: an
        // MDI client area.
        private const uint MDCLIENT = 0x56300000;
        // The settings key under HKEY_CURRENT_USER: LANGUAGE and AUTORUN are read from it.
        internal const string SettingsKey = "Software\\M960\\Pelvitia Mouse M960\\Settings";

        [DllImport("user32.dll")]
        private static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern int GetWindowThreadProcessId(IntPtr hWnd, out int lpdwProcessId);

        /// <summary>
        /// Only builds the controls; Startup does the loading and the device search.
        /// </summary>
        public FrmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both private messages are handled first and then passed to the base class, so default
        /// processing still runs for them.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_DEVICECHANGE)
            {
                OnDeviceChange(m);
            }
            else if (m.Msg == WM_MYCOSTOM)
            {
                OnMyCOSTOM(m);
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// The order is required. LanguageName fills the combo items before ShowSettings sets their
        /// SelectedIndex, settings load before they are shown, and MainHandle is set before
        /// FindTheHid can start the thread that posts to it.
        /// </summary>
        private void Startup()
        {
            InitializeDisplay();
            GetLanguage();
            LanguageName();
            LoadSettings();
            ShowSettings();
            MainHandle = this.Handle;
            if (!FindTheHid())
            {
                Notfind();
            }
        }

        /// <summary>
        /// Reads mouse.dat from the current directory; a missing or unreadable file gives the
        /// factory values.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                // LoadFile may return a missing, wrongly shaped or wrongly typed object. Any such
                // case throws here or in a later cast or index, and all three fields are then
                // rebuilt from the factory values.
                AllSave = (ArrayList)FileToData.LoadFile("mouse.dat");
                _conKeyVar = (List<int>)((ArrayList)AllSave[0])[0];
                krAllInOne = (ArrayList)((ArrayList)AllSave[0])[1];
                modeKey = _conKeyVar[(int)FileIO.KeyEnum.Mouse_WheelDown_64];
            }
            catch (Exception)
            {
                DefaultSettings();
            }
        }

        /// <summary>
        /// Slots 0..7 the button functions, 10..18 the settings dialog's values, the rest 0, and
        /// no macros.
        /// </summary>
        private void DefaultSettings()
        {
            // Nineteen values: slots 0..7 are button functions, slots 8 and 9 are 0, and slots
            // 10..18 are the dialog values. For example, slot 16 = 7 gives a double-click time of
            // 200 + 70 × 7 = 690 ms, and slot 17 = 2 sets bit 2, so the reader thread's start
            // report carries 1 in byte 3.
            int[] factory = { (int)FileIO.KeyEnum.Mouse_LeftClick, (int)FileIO.KeyEnum.Mouse_MiddleClick, (int)FileIO.KeyEnum.Mouse_RightClick, (int)FileIO.KeyEnum.Mouse_PageBackward, (int)FileIO.KeyEnum.Mouse_PageForward, (int)FileIO.KeyEnum.Mouse_Scroll, (int)FileIO.KeyEnum.Mouse_ScrollUD, (int)FileIO.KeyEnum.Hot_Key, 0, 0, 10, 10, 10, 5, 5, 3, 7, 2, 3 };
            _conKeyVar = new List<int>(factory);
            // Pads with 70 − 19 = 51 zeros, so every slot index up to 69 exists.
            _conKeyVar.AddRange(new int[70 - factory.Length]);

            krAllInOne = new ArrayList();
            // Adds eight empty macro lists, one for each entry of boolKeyPress.
            for (int i = 0; i < boolKeyPress.Length; i++)
            {
                krAllInOne.Add(new ArrayList());
            }

            // Builds the same nesting that LoadSettings unpacks, so the values can be read back in
            // the same shape.
            AllSave = new ArrayList { new ArrayList { _conKeyVar, krAllInOne } };
        }

        /// <summary>
        /// comb1..comb6 show slots 1..6; slots 0 and 7 keep their functions.
        /// </summary>
        private void ShowSettings()
        {
            // Slot values are used directly as combo indexes. LanguageName adds 14 items, so each
            // slot must lie between -1 and 13, or setting SelectedIndex throws.
            comb1.SelectedIndex = _conKeyVar[1];
            comb2.SelectedIndex = _conKeyVar[2];
            comb3.SelectedIndex = _conKeyVar[3];
            comb4.SelectedIndex = _conKeyVar[4];
            comb5.SelectedIndex = _conKeyVar[5];
            comb6.SelectedIndex = _conKeyVar[6];
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            // Each combo's index goes back into its slot; a combo with nothing selected stores -1.
            _conKeyVar[1] = comb1.SelectedIndex;
            _conKeyVar[2] = comb2.SelectedIndex;
            _conKeyVar[3] = comb3.SelectedIndex;
            _conKeyVar[4] = comb4.SelectedIndex;
            _conKeyVar[5] = comb5.SelectedIndex;
            _conKeyVar[6] = comb6.SelectedIndex;
            // Applies the system-wide effects of slots 13, 15, 16 and 18 before saving; slots
            // 10..12, 14 and 17 only take effect elsewhere.
            SetupForm.SetMouseSpeed(_conKeyVar[13]);
            SetupForm.SetWheel(_conKeyVar[15]);
            SetDoubleClick(_conKeyVar[16]);
            FileIO.SystemParametersInfo(FileIO.SPI_SETWHEELSCROLLCHARS, _conKeyVar[18], 0, 3);
            SaveFile();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Apply runs first, so the settings are saved before the window hides to the tray.
            btnApply_Click(sender, e);
            this.Hide();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Reloading from mouse.dat discards unsaved combo and dialog changes. If the file
            // cannot be read, this gives the factory values instead.
            LoadSettings();
            ShowSettings();
            this.Hide();
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            // Resets memory and the combos only; nothing is applied to the system or saved until
            // Apply or OK.
            DefaultSettings();
            ShowSettings();
        }

        /// <summary>
        /// Opens the settings dialog on the settings, modeless, beside this window.
        /// </summary>
        private void btnSetupForm_Click(object sender, EventArgs e)
        {
            // A modeless form is disposed when it closes, so a closed dialog is replaced by a new
            // one built on the current slot list.
            if (mySetupForm == null || mySetupForm.IsDisposed)
            {
                mySetupForm = new SetupForm(_conKeyVar);
                // Placed at the main window's right edge, top-aligned, only when it is created; a
                // reused dialog keeps its own position.
                mySetupForm.Location = new Point(this.Right, this.Top);
            }

            mySetupForm.Show();
        }

        /// <summary>
        /// Takes the settings dialog's values into slots 10..18 as it closes. Its scroll handlers
        /// change only MouseSpeed, Wheel and DoubleClickValue, so those give slots 13, 15 and 16.
        /// </summary>
        public void ReveData(int[] data)
        {
            // data[i] goes into slot 10 + i, so nine values fill slots 10..18. More than 60 values
            // would run past slot 69 and throw.
            for (int i = 0; i < data.Length; i++)
            {
                _conKeyVar[10 + i] = data[i];
            }

            // Runs after the loop, so these three dialog properties override whatever data held
            // for slots 13, 15 and 16. mySetupForm must exist, which is the case when the dialog
            // itself calls this.
            _conKeyVar[13] = mySetupForm.MouseSpeed;
            _conKeyVar[15] = mySetupForm.Wheel;
            _conKeyVar[16] = mySetupForm.DoubleClickValue;
        }

        /// <summary>
        /// Closes only a dialog that is still open; a null or disposed one is left alone.
        /// </summary>
        private void CloseAdvSepForm()
        {
            if (mySetupForm != null && !mySetupForm.IsDisposed)
            {
                mySetupForm.Close();
            }
        }

        private void CloseAdvSepFormMin()
        {
            CloseAdvSepForm();
        }

        /// <summary>
        /// Bar value 0 is the fastest double click and 10 the slowest: 200 to 900 ms.
        /// </summary>
        public void SetDoubleClick(int doubleClickValue)
        {
            // For example, 0 gives 200 ms, 5 gives 550 ms and 10 gives 900 ms.
            FileIO.SetDoubleClickTime(200 + 70 * doubleClickValue);
        }

        /// <summary>
        /// Reached from the tray menu and from the custom message with lParam 101; it restores a
        /// minimized window and brings it to the front.
        /// </summary>
        private void ShowMainForm()
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
            this.Activate();
        }

        private void MenuOpen_Click(object sender, EventArgs e)
        {
            ShowMainForm();
        }

        private void MenuExitApp_Click(object sender, EventArgs e)
        {
            // The dialog is closed before the main window so that it does not outlive it.
            CloseAdvSepForm();
            Close();
        }

        private void ExitForm()
        {
            // Ends every message loop of the application, not only this form.
            Application.Exit();
        }

        /// <summary>
        /// Shows on the tray icon that no mouse is connected.
        /// </summary>
        private void Notfind()
        {
            // Changes only the tray icon; the battery controls are hidden separately, by
            // DisPlayBattery.
            MyNotifyIcon.Icon = global::GenericHid.Properties.Resources.NotfindIco;
        }

        /// <summary>
        /// Each second: the wireless mouse's battery level from feature report 6 (byte 1, 0..100);
        /// for the wired mouse the application icon on the tray.
        /// </summary>
        private void timerDriver_Tick(object sender, EventArgs e)
        {
            if (!myDeviceDetected)
            {
                return;
            }

            if (myCurrentMouseType == Mouse.MA960U_无线)
            {
                // Feature report 6 is read into a 65-byte buffer whose first byte holds the report
                // ID. The read goes through writeHandle, the companion interface.
                byte[] featureReport = new byte[65];
                featureReport[0] = 6;
                // A failed read leaves the last battery level and images as they were.
                if (HidDevice.HidD_GetFeature(writeHandle, featureReport, featureReport.Length))
                {
                    CurrentPower = featureReport[1];
                    DisPlayBattery(true);
                    BatteryShow(CurrentPower);
                }
            }
            else
            {
                // For the other type, each tick puts the application icon back on the tray.
                MyNotifyIcon.Icon = global::GenericHid.Properties.Resources.Icon1;
            }
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Reads the language name from the settings key and passes " " to selectlan when it is
        /// absent.
        /// </summary>
        private void GetLanguage()
        {
            try
            {
                FileToData.InitFileDir();
                RegistryKey key = null;
                string lanc = null;
                // OpenSubKey returns null when the key does not exist, so GetValue then throws;
                // the catch maps that, and a refused write-access open, to the " " language.
                key = Registry.CurrentUser.OpenSubKey(SettingsKey, true);
                if (key.GetValue("LANGUAGE") != null)
                {
                    lanc = key.GetValue("LANGUAGE").ToString();
                    currentlan.selectlan(lanc);
                }
                else
                    currentlan.selectlan(" ");
                key.Close();
            }
            catch (Exception)
            {
                currentlan.selectlan(" ");
            }
        }

        /// <summary>
        /// Must run only once, after GetLanguage: Items.AddRange appends, so a second call would
        /// double every combo list.
        /// </summary>
        private void LanguageName()
        {
            btnOK.Text = currentlan.LanOK;
            btnApply.Text = currentlan.LanApply;
            btnCancel.Text = currentlan.LanCancel;
            btnSetupForm.Text = currentlan.LanSetting;
            btnRestore.Text = currentlan.LanDefault;
            MyNotifyIcon.Text = currentlan.LanAppName;
            MenuOpen.Text = currentlan.LanOpen;
            MenuExitApp.Text = currentlan.LanExit;

            labMode.Text = currentlan.LanModeSwitch;
            labBatter.Text = currentlan.LanBattery;
            labVer.Text = currentlan.LanVer;
            this.Text = MyNotifyIcon.Text;

            // Translated text changes the auto-sized widths. Buttons narrower than 60 (or 50)
            // pixels are fixed at that width, and wide ones are shifted left by 8 or 6 pixels to
            // keep them inside the layout.
            if (btnSetupForm.Size.Width < 60)
            {
                btnSetupForm.AutoSize = false;
                btnSetupForm.Size = new System.Drawing.Size(60, btnSetupForm.Size.Height);
            }
            else if (btnSetupForm.Size.Width > 75)
            {
                btnSetupForm.Location = new Point(btnSetupForm.Location.X - 8, btnSetupForm.Location.Y);
            }

            if (btnRestore.Size.Width < 60)
            {
                btnRestore.AutoSize = false;
                btnRestore.Size = new System.Drawing.Size(60, btnRestore.Size.Height);
            }

            if (btnOK.Size.Width < 50)
            {
                btnOK.AutoSize = false;
                btnOK.Size = new System.Drawing.Size(50, btnOK.Size.Height);
            }

            if (btnCancel.Size.Width < 50)
            {
                btnCancel.AutoSize = false;
                btnCancel.Size = new System.Drawing.Size(50, btnCancel.Size.Height);
            }
            else if (btnCancel.Size.Width > 62)
            {
                btnCancel.Location = new Point(btnCancel.Location.X - 6, btnCancel.Location.Y);
            }

            if (btnApply.Size.Width < 50)
            {
                btnApply.AutoSize = false;
                btnApply.Size = new System.Drawing.Size(50, btnApply.Size.Height);
            }

            // The 14 entries appear in the same order in all six combos; an entry's position is
            // the value stored in the matching slot.
            comb1.Items.AddRange(new object[] { currentlan.LanMLeft, currentlan.LanMRight, currentlan.LanMMiddle, currentlan.LanMDClick, currentlan.Lan4Key, currentlan.Lan5Key, currentlan.LanTLeft, currentlan.LanTRight, currentlan.LanADFeature, currentlan.LanALT, currentlan.LanCTRL, currentlan.LanSHIFT, currentlan.LanWIN, currentlan.LanButtOff });
            comb2.Items.AddRange(new object[] { currentlan.LanMLeft, currentlan.LanMRight, currentlan.LanMMiddle, currentlan.LanMDClick, currentlan.Lan4Key, currentlan.Lan5Key, currentlan.LanTLeft, currentlan.LanTRight, currentlan.LanADFeature, currentlan.LanALT, currentlan.LanCTRL, currentlan.LanSHIFT, currentlan.LanWIN, currentlan.LanButtOff });
            comb3.Items.AddRange(new object[] { currentlan.LanMLeft, currentlan.LanMRight, currentlan.LanMMiddle, currentlan.LanMDClick, currentlan.Lan4Key, currentlan.Lan5Key, currentlan.LanTLeft, currentlan.LanTRight, currentlan.LanADFeature, currentlan.LanALT, currentlan.LanCTRL, currentlan.LanSHIFT, currentlan.LanWIN, currentlan.LanButtOff });
            comb4.Items.AddRange(new object[] { currentlan.LanMLeft, currentlan.LanMRight, currentlan.LanMMiddle, currentlan.LanMDClick, currentlan.Lan4Key, currentlan.Lan5Key, currentlan.LanTLeft, currentlan.LanTRight, currentlan.LanADFeature, currentlan.LanALT, currentlan.LanCTRL, currentlan.LanSHIFT, currentlan.LanWIN, currentlan.LanButtOff });
            comb5.Items.AddRange(new object[] { currentlan.LanMLeft, currentlan.LanMRight, currentlan.LanMMiddle, currentlan.LanMDClick, currentlan.Lan4Key, currentlan.Lan5Key, currentlan.LanTLeft, currentlan.LanTRight, currentlan.LanADFeature, currentlan.LanALT, currentlan.LanCTRL, currentlan.LanSHIFT, currentlan.LanWIN, currentlan.LanButtOff });
            comb6.Items.AddRange(new object[] { currentlan.LanMLeft, currentlan.LanMRight, currentlan.LanMMiddle, currentlan.LanMDClick, currentlan.Lan4Key, currentlan.Lan5Key, currentlan.LanTLeft, currentlan.LanTRight, currentlan.LanADFeature, currentlan.LanALT, currentlan.LanCTRL, currentlan.LanSHIFT, currentlan.LanWIN, currentlan.LanButtOff });
        }

        private void ExitfindMyDevice()
        {
            try
            {
                // The flag is set before Join, so the reader loop exits after its current wait of
                // at most 200 ms and then sends its closing feature report. Join runs on the UI
                // thread, and the reader thread only posts or BeginInvokes to this thread, so the
                // Join can complete.
                endthread = true;
                if (myThread != null)
                {
                    myThread.Join();
                }

                // Runs only after the old thread has ended, which lets FindTheHid close and
                // replace the handles safely.
                FindTheHid();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Chooses by wParam. 0x0012 (18) always searches again. 7 searches again once while a
        /// device is connected, and at any time while none is. 0x8000 searches only while no device
        /// is connected. 0x8004 for the matched path marks the device as gone.
        /// </summary>
        internal void OnDeviceChange(Message m)
        {
            try
            {
                // Convert.ToInt32 with base 16 accepts the "0x" prefix, so this compares with 18.
                if (m.WParam.ToInt32() == Convert.ToInt32("0x0012", 16))
                {
                    ExitfindMyDevice();
                }

                if (m.WParam.ToInt32() == 7)
                {
                    // Trace: if firstPnP is true and a device is connected, one search runs. If it
                    // finds the device, myDeviceDetected is true and the next test is skipped; if
                    // it does not, the next test runs a second search.
                    if (firstPnP)
                    {
                        if (myDeviceDetected)
                        {
                            ExitfindMyDevice();
                            firstPnP = false;
                        }
                    }

                    if (!myDeviceDetected)
                    {
                        ExitfindMyDevice();
                    }
                }

                if (m.WParam.ToInt32() == MouseEvent_Absolute)
                {
                    if (!myDeviceDetected)
                    {
                        ExitfindMyDevice();
                    }
                }
                else if (m.WParam.ToInt32() == Convert.ToInt32("0x8004", 16))
                {
                    // Only a message naming the matched interface path counts; removal of other
                    // HID devices is ignored.
                    if (MyDeviceManagement.DeviceNameMatch(m, myDevicePathName))
                    {
                        if (myDeviceDetected)
                        {
                            CloseAdvSepFormMin();
                            // The thread is stopped by its flag without Join; its handles stay
                            // open until the next FindTheHid closes them.
                            endthread = true;
                            myDeviceDetected = false;
                            // The settings are written out at unplug time, and the battery display
                            // and counters are cleared so that a later device starts from zero.
                            SaveFile();
                            DisPlayBattery(myDeviceDetected);
                            CurrentPower = 0;
                            TempBatte = 0;
                            TempCount = 0;
                            Notfind();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Looks for the mouse in two phases. First it finds the first interface whose attributes
        /// match; then, after each further interface and once more at the end of the list, it scans
        /// every path seen for the companion interface. It then opens both interfaces and starts
        /// the reader thread.
        /// </summary>
        private bool FindTheHid()
        {
            // The reader thread has stopped, so the handles of an earlier search are closed before
            // this one replaces them.
            if (hidHandle != null)
            {
                hidHandle.Close();
            }

            if (readHandle != null)
            {
                readHandle.Close();
            }

            if (writeHandle != null)
            {
                writeHandle.Close();
            }

            // The list is rebuilt from scratch in each search, so paths from an earlier device are
            // never matched.
            devicePathNameList.Clear();
            string devicePathName;

            Guid hidGuid = Guid.Empty;
            int memberIndex = 0;
            bool result = false;
            bool firstDevs = true;
            Int32 deviceInfoSetSize = 0;
            IntPtr deviceInterfaceDetailData = IntPtr.Zero;
            IntPtr deviceInfoSet = new IntPtr();
            DeviceManagement.SP_DEVICE_INTERFACE_DATA deviceInterfaceData = new DeviceManagement.SP_DEVICE_INTERFACE_DATA();
            bool success = false;
            string device;
            try
            {
                myDeviceDetected = false;
                HidDevice.HidD_GetHidGuid(ref hidGuid);
                // Only present devices that expose the HID interface class are listed.
                deviceInfoSet = DeviceManagement.SetupDiGetClassDevs(ref hidGuid, IntPtr.Zero, IntPtr.Zero, DeviceManagement.DIGCF_PRESENT | DeviceManagement.DIGCF_INTERFACEDEVICE);
                memberIndex = 0;
                // cbSize must hold the size of this structure, or the enumeration call rejects it.
                deviceInterfaceData.cbSize = Marshal.SizeOf(deviceInterfaceData);
                do
                {
                    success = DeviceManagement.SetupDiEnumDeviceInterfaces(deviceInfoSet, IntPtr.Zero, ref hidGuid, memberIndex, ref deviceInterfaceData);

                    if (!success)
                    {
                        // Enumeration ends here when the index passes the last interface; the loop
                        // condition then stops the loop after this final scan.
                        success = false;
                        // The final scan runs only when a first match exists, and unlike the scans
                        // inside the loop it also requires the vendor ID in hex, for example
                        // "1d57" for 0x1D57.
                        if (!firstDevs)
                        {
                            try
                            {
                                for (int Dindex = 0; Dindex < devicePathNameList.Count; Dindex++)
                                {
                                    device = devicePathNameList[Dindex];
                                    if (device.IndexOf(Convert.ToString(myVendorID, 16)) > -1)
                                    {
                                        switch (myProductID)
                                        {
                                            case 0x103B:
                                                // Convert.ToString gives lowercase hex, for example
                                                // "103b", and IndexOf here is case-sensitive, so the
                                                // path must contain the lowercase form. Every
                                                // matching path overwrites myDevicePathOutput, so
                                                // the last match in the list wins.
                                                if (device.IndexOf("mi_01") > -1 & device.IndexOf(Convert.ToString(myProductID, 16)) > -1)
                                                {
                                                    myDeviceDetected = true;
                                                    myDevicePathOutput = device;
                                                }

                                                break;
                                            case 0x103A:
                                                if (device.IndexOf("col05") > -1 & device.IndexOf(Convert.ToString(myProductID, 16)) > -1)
                                                {
                                                    myDeviceDetected = true;
                                                    myDevicePathOutput = device;
                                                }

                                                break;
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    else
                    {
                        // The first call, with no buffer, only returns the size the detail data
                        // needs in deviceInfoSetSize.
                        success = DeviceManagement.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref deviceInterfaceData, IntPtr.Zero, 0, ref deviceInfoSetSize, IntPtr.Zero);
                        if (deviceInterfaceDetailData != IntPtr.Zero)
                        {
                            Marshal.FreeHGlobal(deviceInterfaceDetailData);
                        }

                        deviceInterfaceDetailData = Marshal.AllocHGlobal(deviceInfoSetSize);
                        // cbSize of the detail structure is the size the API expects for this
                        // process width: 4 plus the size of one character in a 32-bit process (6
                        // with Unicode), and 8 in a 64-bit one. It is not the size of the buffer.
                        Marshal.WriteInt32(deviceInterfaceDetailData, (IntPtr.Size == 4) ? (4 + Marshal.SystemDefaultCharSize) : 8);

                        // success now reflects this detail call, so a failed detail read also ends
                        // the loop at its condition.
                        success = DeviceManagement.SetupDiGetDeviceInterfaceDetail(deviceInfoSet, ref deviceInterfaceData, deviceInterfaceDetailData, deviceInfoSetSize, ref deviceInfoSetSize, IntPtr.Zero);

                        // The device path follows the 4-byte cbSize field inside the detail
                        // structure.
                        IntPtr pDevicePathName = new IntPtr(deviceInterfaceDetailData.ToInt64() + 4);
                        devicePathName = Marshal.PtrToStringAuto(pDevicePathName);
                        devicePathNameList.Add(devicePathName);

                        if (firstDevs)
                        {
                            // Opened only to read attributes; it is left open only for the first
                            // matching interface.
                            hidHandle = FileIO.CreateFile(devicePathName, FileIO.GENERIC_READ, (FileIO.FILE_SHARE_READ | FileIO.FILE_SHARE_WRITE), IntPtr.Zero, FileIO.OPEN_EXISTING, FileIO.FILE_FLAG_OVERLAPPED, 0);
                            if (!hidHandle.IsInvalid)
                            {
                                MyHid.DeviceAttributes.Size = Marshal.SizeOf(MyHid.DeviceAttributes);

                                result = HidDevice.HidD_GetAttributes(hidHandle, ref MyHid.DeviceAttributes);

                                if (result)
                                {
                                    // The first interface that passes the comparison fixes the IDs
                                    // and the read path. From then on firstDevs is false, and
                                    // later interfaces are only collected and scanned.
                                    if (GetVendorAndProductIDCompare(MyHid.DeviceAttributes.VendorID, MyHid.DeviceAttributes.ProductID, devicePathName))
                                    {
                                        myVendorID = MyHid.DeviceAttributes.VendorID;
                                        myProductID = MyHid.DeviceAttributes.ProductID;
                                        myDevicePathName = devicePathName;
                                        firstDevs = false;
                                    }
                                    else
                                    {
                                        myDeviceDetected = false;
                                        // A non-matching interface's handle is closed, so only the
                                        // matched one stays in hidHandle.
                                        hidHandle.Close();
                                    }
                                }
                                else
                                {
                                    myDeviceDetected = false;
                                    hidHandle.Close();
                                }
                            }
                        }
                        else
                        {
                            try
                            {
                                // Rescans the whole list each time, including paths collected
                                // before the first match, because the companion interface may have
                                // been enumerated earlier.
                                for (int Dindex = 0; Dindex < devicePathNameList.Count; Dindex++)
                                {
                                    device = devicePathNameList[Dindex];
                                    switch (myProductID)
                                    {
                                        case 0x103B:
                                            if ((device.IndexOf("mi_01") > -1) && (device.IndexOf(Convert.ToString(myProductID, 16)) > -1))
                                            {
                                                myDeviceDetected = true;
                                                myDevicePathOutput = device;
                                            }

                                            break;
                                        case 0x103A:
                                            if ((device.IndexOf("col05") > -1) && (device.IndexOf(Convert.ToString(myProductID, 16)) > -1))
                                            {
                                                myDeviceDetected = true;
                                                myDevicePathOutput = device;
                                            }

                                            break;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    // The loop runs while no companion path is found and the last call succeeded.
                    memberIndex = memberIndex + 1;
                } while (!((myDeviceDetected | (success == false))));
            }
            catch (Exception)
            {
            }
            finally
            {
                // The detail buffer and the device list are released on every path out of the
                // search, including exceptions.
                if (deviceInterfaceDetailData != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(deviceInterfaceDetailData);
                }

                if (deviceInfoSet != IntPtr.Zero)
                {
                    DeviceManagement.SetupDiDestroyDeviceInfoList(deviceInfoSet);
                }
            }

            try
            {
                if (myDeviceDetected)
                {
                    try
                    {
                        // Needs FrmMain.MainForm to be set. If this throws, result keeps the last
                        // attributes result; if it returns false, nothing is opened and no thread
                        // starts, but true is still returned.
                        result = MyDeviceManagement.RegisterForDeviceNotifications(myDevicePathName, (FrmMain.MainForm.Handle), hidGuid, ref deviceNotificationHandle);
                    }
                    catch (Exception)
                    {
                    }

                    MyHid.Capabilities = MyHid.GetDeviceCapabilities(hidHandle);
                    if (result)
                    {
                        hidUsage = MyHid.GetHidUsage(MyHid.Capabilities);
                        GetInputReportBufferSize();
                        // Holds the stop flag while the handles open; it is cleared just before
                        // the new thread starts.
                        endthread = true;
                        readHandle = FileIO.CreateFile(myDevicePathName, FileIO.GENERIC_READ, FileIO.FILE_SHARE_READ | FileIO.FILE_SHARE_WRITE, IntPtr.Zero, FileIO.OPEN_EXISTING, FileIO.FILE_FLAG_OVERLAPPED, 0);
                        // The companion interface is opened without the overlapped flag, so
                        // feature-report calls on it complete before returning.
                        writeHandle = FileIO.CreateFile(myDevicePathOutput, FileIO.GENERIC_WRITE | FileIO.GENERIC_READ, FileIO.FILE_SHARE_READ | FileIO.FILE_SHARE_WRITE, IntPtr.Zero, FileIO.OPEN_EXISTING, 0, 0);
                        // The type, the battery controls and the reader thread depend only on the
                        // read handle. An invalid read handle leaves the device detected but
                        // unread.
                        if (!readHandle.IsInvalid)
                        {
                            switch (myProductID)
                            {
                                case 0x103B:
                                    myCurrentMouseType = Mouse.MA960U_有线;
                                    // The 0x103B type has no battery, so its battery controls are
                                    // hidden here; the timer never shows them for it.
                                    labBatter.Visible = false;
                                    BatteryPICBOX.Visible = false;
                                    labBattery.Visible = false;
                                    MyBatteryIcon.Visible = false;
                                    break;
                                case 0x103A:
                                    myCurrentMouseType = Mouse.MA960U_无线;
                                    break;
                            }

                            // Discards reports queued before this thread, so old button states are
                            // not replayed.
                            MyHid.FlushQueue(readHandle);
                            endthread = false;

                            ParameterizedThreadStart pts = new ParameterizedThreadStart(MyThreadMethod);
                            myThread = new Thread(pts);
                            // The window handle is passed as the start argument, but the loop
                            // posts to MainHandle.
                            object q = this.Handle;
                            myThread.Start(q);
                        }
                    }
                }

                return myDeviceDetected;
            }
            catch (Exception)
            {
                return myDeviceDetected;
            }
        }

        private void DisPlayBattery(bool disaplay)
        {
            // Tests MyBatteryIcon.Visible as the state of all four controls, so they are redrawn
            // only on a change.
            if (MyBatteryIcon.Visible != disaplay)
            {
                labBatter.Visible = disaplay;
                BatteryPICBOX.Visible = disaplay;
                labBattery.Visible = disaplay;
                MyBatteryIcon.Visible = disaplay;
                labBatter.Invalidate();
            }
        }

        /// <summary>
        /// Reads one report at a time with overlapped I/O and a 200 ms wait until endthread is set.
        /// Each completed report is turned into wheel messages, a launch call and per-button press
        /// and release calls. Before the loop and after it, the 103A-type device receives feature
        /// report 6.
        /// </summary>
        public void MyThreadMethod(object FormHandle)
        {
            IntPtr hEvent = (IntPtr)FormHandle;
            IntPtr myOverlapEvent = IntPtr.Zero;
            NativeOverlapped HIDOverlapped = new NativeOverlapped();
            IntPtr nonManagedBuffer = IntPtr.Zero;
            IntPtr pnOverlap = IntPtr.Zero;
            Int32 numberOfBytesRead = 0;
            Int32 wait_result = 0;
            byte[] outputBuffer = new byte[8];
            byte[] inputReportBuffer = new byte[65];
            int outReceiveCount = 0;
            bool reportValid;
            DateTime scrolledTime = DateTime.Now;
            byte mButton = 0;
            byte[] SZBUFFER = new byte[65];

            try
            {
                if (myProductID == 0x2205)
                {
                    flag_wheelpointer = true;
                }
                else
                {
                    flag_wheelpointer = false;
                }

                inputReportBuffer = new byte[65];
                outputBuffer = new byte[65];
                HidDevice.HidD_GetNumInputBuffers(readHandle, ref outReceiveCount);
                if (writeHandle != null && !writeHandle.IsInvalid && !readHandle.IsClosed)
                {
                    // Bit 2 of slot 17 decides byte 3 of the start report; with the factory value
                    // 2 the byte is 1.
                    if ((_conKeyVar[17] & 2) == 2)
                    {
                        outputBuffer[3] = 1;
                    }
                    else
                    {
                        outputBuffer[3] = 0;
                    }

                    // Start report: ID 6, then 4 and 1. The closing report after the loop has the
                    // same ID and 4, with bytes 2 and 3 set to 0.
                    outputBuffer[0] = 6;
                    outputBuffer[1] = 4;
                    outputBuffer[2] = 1;
                    outputBuffer[4] = 0;
                    outputBuffer[5] = 0;
                    outputBuffer[6] = 0;
                    outputBuffer[7] = 0;
                    if (myCurrentMouseType == Mouse.MA960U_无线)
                    {
                        Boolean n = HidDevice.HidD_SetFeature(writeHandle, outputBuffer, outputBuffer.Length);
                    }
                }

                // An auto-reset event that starts unsignaled; each completed read signals it once,
                // and the wait resets it.
                myOverlapEvent = FileIO.CreateEvent(IntPtr.Zero, false, false, "");

                HIDOverlapped.OffsetLow = 0;
                HIDOverlapped.OffsetHigh = 0;
                HIDOverlapped.EventHandle = myOverlapEvent;
                switch (myCurrentMouseType)
                {
                    case Mouse.MA960U_无线:
                        // The two report lengths differ, and both are read into one unmanaged
                        // buffer of matching size.
                        inputReportBuffer = new byte[8];
                        nonManagedBuffer = Marshal.AllocHGlobal(inputReportBuffer.Length);
                        break;
                    case Mouse.MA960U_有线:
                        inputReportBuffer = new byte[65];
                        nonManagedBuffer = Marshal.AllocHGlobal(inputReportBuffer.Length);
                        break;
                }

                // The overlapped structure is copied once into unmanaged memory, so its address
                // stays fixed while a read is pending, and the same copy is reused for every read.
                pnOverlap = Marshal.AllocHGlobal(Marshal.SizeOf(HIDOverlapped));
                Marshal.StructureToPtr(HIDOverlapped, pnOverlap, false);
                while (!endthread)
                {
                    if ((readHandle != null) || !readHandle.IsInvalid)
                    {
                        switch (myCurrentMouseType)
                        {
                            case Mouse.MA960U_无线:
                                {
                                    reportValid = FileIO.ReadFile(readHandle, nonManagedBuffer, 8, ref numberOfBytesRead, pnOverlap);
                                    break;
                                }

                            case Mouse.MA960U_有线:
                                {
                                    reportValid = FileIO.ReadFile(readHandle, nonManagedBuffer, 65, ref numberOfBytesRead, pnOverlap);

                                    break;
                                }
                        }

                        // The wait is limited to 200 ms so that the loop checks endthread
                        // regularly even when the mouse sends nothing.
                        wait_result = FileIO.WaitForSingleObject(myOverlapEvent, 200);
                        switch (wait_result)
                        {
                            case FileIO.WAIT_OBJECT_0://事件正常触发
                                // The read has already completed, so the byte count is taken
                                // without waiting.
                                FileIO.GetOverlappedResult(readHandle, pnOverlap, ref numberOfBytesRead, false);

                                switch (myCurrentMouseType)
                                {
                                    case Mouse.MA960U_无线:
                                        {
                                            Marshal.Copy(nonManagedBuffer, inputReportBuffer, 0, numberOfBytesRead);
                                            break;
                                        }

                                    case Mouse.MA960U_有线:
                                        {
                                            // The 65-byte report is cut down to bytes 1..8 of what
                                            // was read, so both types share the same 8-byte layout
                                            // from here on.
                                            inputReportBuffer = new byte[8];
                                            Marshal.Copy(nonManagedBuffer, SZBUFFER, 0, numberOfBytesRead);
                                            Array.Copy(SZBUFFER, 1, inputReportBuffer, 0, 8);

                                            break;
                                        }
                                }
                                // The button handling runs under a lock on this form; the catch
                                // block releases it if something inside throws.
                                Monitor.Enter(this);
                                if (writeHandle != null && !writeHandle.IsInvalid && !readHandle.IsClosed)
                                {
                                    // Byte 2 with value 1 or 2 and a zero byte 3 is posted as
                                    // wParam with lParam 0. OnMyCOSTOM turns 2 into a wheel step
                                    // of +120 and 1 into one of -120.
                                    if (inputReportBuffer[3] == 0)
                                    {
                                        switch (inputReportBuffer[2])
                                        {
                                            case 1:
                                            case 2:
                                                FileIO.PostMessage(MainHandle, 0x400 + 101, (Int32)(inputReportBuffer[2]), 0);
                                                break;
                                        }
                                    }
                                }

                                // Only a report of type 2 with no buttons held and the XDown bit
                                // set in byte 2 starts the configured program. The call is
                                // posted to the UI thread and not waited for, as the UI thread may
                                // be joining this thread.
                                if (inputReportBuffer[2] != 0 && inputReportBuffer[1] == 0 && inputReportBuffer[0] == 2)
                                {
                                    if ((inputReportBuffer[2] & MousseEvent_XDown) == MousseEvent_XDown)
                                    {
                                        this.BeginInvoke(new EventHandler(delegate (object o, EventArgs e)
                                        {
                                            AutoRunCmd.autorunEXE();
                                        }));
                                    }
                                }

                                // Byte 1 holds one bit per button. Each block calls press on the
                                // change to set and release on the change to cleared, using
                                // boolKeyPress so that a held button is not pressed again.
                                if ((inputReportBuffer[1] & 1) == 1)
                                {
                                    if (!boolKeyPress[0])
                                    {
                                        KeyFunctionPress(_conKeyVar[0], 0);
                                        boolKeyPress[0] = true;
                                    }
                                }
                                else
                                {
                                    if (boolKeyPress[0])
                                    {
                                        KeyFunctionRelease(_conKeyVar[0], 0);
                                        boolKeyPress[0] = false;
                                    }
                                }

                                // Slot 1 follows bit 4 and slot 2 follows bit 2, so slot order is
                                // not bit order.
                                if ((inputReportBuffer[1] & 4) == 4)
                                {
                                    if (!boolKeyPress[1])
                                    {
                                        boolKeyPress[1] = true;
                                        KeyFunctionPress(_conKeyVar[1], 1);
                                    }
                                }
                                else
                                {
                                    if (boolKeyPress[1])
                                    {
                                        KeyFunctionRelease(_conKeyVar[1], 1);
                                        boolKeyPress[1] = false;
                                    }
                                }

                                if ((inputReportBuffer[1] & 2) == 2)
                                {
                                    if (!boolKeyPress[2])
                                    {
                                        boolKeyPress[2] = true;
                                        KeyFunctionPress(_conKeyVar[2], 2);
                                    }
                                }
                                else
                                {
                                    if (boolKeyPress[2])
                                    {
                                        KeyFunctionRelease(_conKeyVar[2], 2);
                                        boolKeyPress[2] = false;
                                    }
                                }

                                if ((inputReportBuffer[1] & 8) == 8)
                                {
                                    if (!boolKeyPress[3])
                                    {
                                        boolKeyPress[3] = true;
                                        KeyFunctionPress(_conKeyVar[3], 3);
                                    }
                                }
                                else
                                {
                                    if (boolKeyPress[3])
                                    {
                                        KeyFunctionRelease(_conKeyVar[3], 3);
                                        boolKeyPress[3] = false;
                                    }
                                }

                                if ((inputReportBuffer[1] & 16) == 16)
                                {
                                    if (!boolKeyPress[4])
                                    {
                                        boolKeyPress[4] = true;
                                        KeyFunctionPress(_conKeyVar[4], 4);
                                    }
                                }
                                else
                                {
                                    if (boolKeyPress[4])
                                    {
                                        KeyFunctionRelease(_conKeyVar[4], 4);
                                        boolKeyPress[4] = false;
                                    }
                                }

                                // For bits 0x20 and 0x40 the press call is made on every report in
                                // which the bit is set; release is still made once, when the bit
                                // clears.
                                if ((inputReportBuffer[1] & MouseEvent_MiddleDown) == MouseEvent_MiddleDown)
                                {
                                    boolKeyPress[5] = true;
                                    KeyFunctionPress(_conKeyVar[5], 5);
                                }
                                else
                                {
                                    if (boolKeyPress[5])
                                    {
                                        KeyFunctionRelease(_conKeyVar[5], 5);
                                        boolKeyPress[5] = false;
                                    }
                                }

                                if ((inputReportBuffer[1] & MouseEvent_MiddleUp) == MouseEvent_MiddleUp)
                                {
                                    boolKeyPress[6] = true;
                                    KeyFunctionPress(_conKeyVar[6], 6);
                                }
                                else
                                {
                                    if (boolKeyPress[6])
                                    {
                                        KeyFunctionRelease(_conKeyVar[6], 6);
                                        boolKeyPress[6] = false;
                                    }
                                }

                                if ((inputReportBuffer[1] & MousseEvent_XDown) == MousseEvent_XDown)
                                {
                                    if (!boolKeyPress[7])
                                    {
                                        boolKeyPress[7] = true;
                                        KeyFunctionPress(_conKeyVar[7], 7);
                                    }
                                }
                                else
                                {
                                    if (boolKeyPress[7])
                                    {
                                        KeyFunctionRelease(_conKeyVar[7], 7);
                                        boolKeyPress[7] = false;
                                    }
                                }

                                mButton = inputReportBuffer[1];
                                Monitor.Exit(this);


                                break;
                            // On a timeout or any other wait result the pending read is cancelled,
                            // so the next pass starts a new read with the same overlapped block.
                            case FileIO.WAIT_TIMEOUT:
                                if (!readHandle.IsClosed)
                                {
                                    FileIO.CancelIo(readHandle);
                                }

                                break;
                            default:
                                if (!readHandle.IsClosed)
                                {
                                    FileIO.CancelIo(readHandle);
                                }

                                break;
                        }
                    }
                    else
                    {
                        endthread = true;
                    }
                }

                // Runs only when the loop ends normally through endthread; an exception skips this
                // closing report.
                if (writeHandle != null && !writeHandle.IsInvalid && !readHandle.IsClosed)
                {
                    outputBuffer[0] = 6;
                    outputBuffer[1] = 4;
                    outputBuffer[2] = 0;
                    outputBuffer[3] = 0;
                    outputBuffer[4] = 0;
                    outputBuffer[5] = 0;
                    outputBuffer[6] = 0;
                    outputBuffer[7] = 0;
                    if (myCurrentMouseType == Mouse.MA960U_无线)
                    {
                        HidDevice.HidD_SetFeature(writeHandle, outputBuffer, outputBuffer.Length);
                    }
                }
            }
            catch (Exception)
            {
                // A throw between Monitor.Enter and Monitor.Exit ends the thread here; the lock is
                // let go so that a later reader thread can take it.
                if (Monitor.IsEntered(this))
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Acts on the program's message by its lParam. With 1, it maps wParam into 0..100. With
        /// 100, it closes the windows. With 101, it shows the main window. With 0, it sends a wheel
        /// step to the window under the cursor: wParam 2 sends +120 and wParam 1 sends -120.
        /// </summary>
        internal void OnMyCOSTOM(Message m)
        {
            IntPtr zChild, parent, a;
            Point mp = new Point();
            bool flag = true;
            try
            {
                int wParam = m.WParam.ToInt32();
                int lParam = m.LParam.ToInt32();
                int ScrollProgreeValue;
                if (lParam == 1)
                {
                    // For example, wParam 460 gives (460 − 360) / 2.5 = 40, wParam 660 gives 120,
                    // which is clamped to 100, and anything under 360 gives 0.
                    ScrollProgreeValue = Convert.ToInt32((wParam - 360) / 2.5);
                    if (ScrollProgreeValue > 100)
                    {
                        ScrollProgreeValue = 100;
                    }

                    if (ScrollProgreeValue < 0)
                    {
                        ScrollProgreeValue = 0;
                    }
                }
                else if (lParam == 100)
                {
                    // The dialog is closed first, then the main window.
                    CloseAdvSepForm();
                    Close();
                }
                else if (lParam == 101)
                {
                    ShowMainForm();
                }
                else if (lParam == 0 && wParam == 2)
                {


                    FileIO.GetCursorPos(ref mp);
                    zChild = FileIO.WindowFromPoint(mp);
                    a = zChild;
                    ulong ptr;
                    // Index -16 reads the window style. The result is masked to its low 32 bits so
                    // that it can be compared with the uint style constants.
                    ptr = FileIO.GetWindowLong(zChild, -16);
                    ptr = ptr & 0xffffffff;

                    // When the window under the cursor has the page-pane style, its parents are
                    // walked up to the top. If one has the frame style, a global wheel event of
                    // +120 is made with mouse_event, and nothing is posted.
                    if (ptr == IExplorer)
                    {
                        do
                        {
                            parent = FileIO.GetParent(zChild);
                            if (!(parent == IntPtr.Zero))
                            {
                                zChild = parent;

                                ptr = FileIO.GetWindowLong(zChild, -16);
                                ptr = ptr & 0xffffffff;

                                if (ptr == ProExplorerWindowStyle)
                                {
                                    FileIO.mouse_event(0x0800, 0, 0, 120, 0);
                                    flag = false;

                                    a = new IntPtr(0);
                                    break;
                                }
                            }
                        }

                        while (!(parent == IntPtr.Zero));
                    }

                    // Otherwise message 0x020a goes to the window under the cursor. Its wParam has
                    // 120 in the high word (0x780000 = 120 × 65536), and its lParam holds the
                    // cursor coordinates packed by MAKELONG.
                    if (flag) FileIO.PostMessage(a, 0x0020a, new IntPtr(0x780000), MAKELONG(mp.Y, mp.X));
                }
                else if (lParam == 0 && wParam == 1)
                {
                    FileIO.GetCursorPos(ref mp);
                    zChild = FileIO.WindowFromPoint(mp);
                    a = zChild;

                    ulong ptr;
                    ptr = FileIO.GetWindowLong(zChild, -16);
                    ptr = ptr & 0xffffffff;

                    // The same parent walk as above; a match makes a global event of -120 instead
                    // of posting.
                    if (ptr == IExplorer)
                    {
                        do
                        {
                            parent = FileIO.GetParent(zChild);
                            if (!(parent == IntPtr.Zero))
                            {
                                zChild = parent;

                                ptr = FileIO.GetWindowLong(zChild, -16);
                                ptr = ptr & 0xffffffff;

                                if (ptr == ProExplorerWindowStyle)
                                {
                                    FileIO.mouse_event(0x0800, 0, 0, -120, 0);
                                    flag = false;

                                    a = new IntPtr(0);
                                    break;
                                }
                            }
                        }

                        while (!(parent == IntPtr.Zero));
                    }

                    // -7864320 is -120 × 65536, the same step as above with the opposite sign in
                    // the high word.
                    if (flag) FileIO.PostMessage(a, 0x0020a, new IntPtr(-7864320), MAKELONG(mp.Y, mp.X));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Only the exact values 100, 90, …, 10 have their own images. 5 and every other value,
        /// such as 95 or 73, get the empty-battery images. The text still shows the raw number, for
        /// example "73%", and the tray icon is set back to the application icon.
        /// </summary>
        private void BatteryShow(int temp)
        {
            switch (temp)
            {
                case 100:
                    MyBatteryIcon.Icon = global::GenericHid.Properties.Resources.batteryIco100;
                    BatteryPICBOX.BackgroundImage = (global::GenericHid.Properties.Resources.battLogo100);
                    break;

                case 90:
                    MyBatteryIcon.Icon = global::GenericHid.Properties.Resources.batteryIco90;
                    BatteryPICBOX.BackgroundImage = (global::GenericHid.Properties.Resources.battLogo90);
                    break;

                case 80:
                    MyBatteryIcon.Icon = global::GenericHid.Properties.Resources.batteryIco80;
                    BatteryPICBOX.BackgroundImage = (global::GenericHid.Properties.Resources.battLogo80);
                    break;

                case 70:
                    MyBatteryIcon.Icon = global::GenericHid.Properties.Resources.batteryIco70;
                    BatteryPICBOX.BackgroundImage = (global::GenericHid.Properties.Resources.battLogo70);
                    break;

                case 60:
                    MyBatteryIcon.Icon = global::GenericHid.Properties.Resources.batteryIco60;
                    BatteryPICBOX.BackgroundImage = (global::GenericHid.Properties.Resources.battLogo60);
                    break;

                case 50:
                    MyBatteryIcon.Icon = global::GenericHid.Properties.Resources.batteryIco50;
                    BatteryPICBOX.BackgroundImage = (global::GenericHid.Properties.Resources.battLogo50);

                    break;

                case 40:
                    MyBatteryIcon.Icon = global::GenericHid.Properties.Resources.batteryIco40;
                    BatteryPICBOX.BackgroundImage = (global::GenericHid.Properties.Resources.battLogo40);
                    break;

                case 30:
                    MyBatteryIcon.Icon = global::GenericHid.Properties.Resources.batteryIco30;
                    BatteryPICBOX.BackgroundImage = (global::GenericHid.Properties.Resources.battLogo30);
                    break;

                case 20:
                    MyBatteryIcon.Icon = global::GenericHid.Properties.Resources.batteryIco20;
                    BatteryPICBOX.BackgroundImage = (global::GenericHid.Properties.Resources.battLogo20);
                    break;

                case 10:
                    MyBatteryIcon.Icon = global::GenericHid.Properties.Resources.batteryIco10;
                    BatteryPICBOX.BackgroundImage = (global::GenericHid.Properties.Resources.battLogo10);
                    break;

                case 5:
                    MyBatteryIcon.Icon = global::GenericHid.Properties.Resources.batteryIco0;
                    BatteryPICBOX.BackgroundImage = (global::GenericHid.Properties.Resources.battLogo0);
                    break;

                default:
                    MyBatteryIcon.Icon = global::GenericHid.Properties.Resources.batteryIco0;
                    BatteryPICBOX.BackgroundImage = (global::GenericHid.Properties.Resources.battLogo0);
                    break;
            }

            BatteryPICBOX.Invalidate();

            MyBatteryIcon.Text = currentlan.LanAppName + ":" + temp.ToString() + "%";
            labBattery.Text = temp.ToString() + "%";
            // Records the level that was last displayed.
            BatterySave = temp;
            MyNotifyIcon.Icon = global::GenericHid.Properties.Resources.Icon1;
        }
    }
}
