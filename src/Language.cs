/*
 * Holds every caption shown in the main window, its button lists and the settings dialog, and
 * fills them all at once from one of two fixed sets. selectlan must run before any caption is
 * read, since each field stays null until then. Each call overwrites every field, so calling it
 * again switches the language completely. The tests choose the set through the LANGUAGE registry
 * value and check the captions in both windows.
 */
namespace GenericHid
{
    /// <summary>
    /// The captions of both windows in the chosen language.
    /// </summary>
    public class Language
    {
        public string LanAppName;
        public string LanOK;
        public string LanApply;
        public string LanCancel;
        public string LanSetting;
        public string LanDefault;
        public string LanOpen;
        public string LanExit;
        public string LanModeSwitch;
        public string LanBattery;
        public string LanVer;
        /// <summary>
        /// LanMLeft through LanButtOff are the fourteen items of each button's list, in the order
        /// StartTests checks. A list's selected index is stored as that button's KeyEnum value, so
        /// index 0 is this caption.
        /// </summary>
        public string LanMLeft;
        public string LanMRight;
        public string LanMMiddle;
        public string LanMDClick;
        public string Lan4Key;
        public string Lan5Key;
        public string LanTLeft;
        public string LanTRight;
        public string LanADFeature;
        public string LanALT;
        public string LanCTRL;
        public string LanSHIFT;
        public string LanWIN;
        public string LanButtOff;
        public string LanSenseSetting;
        public string LanPointSpeed;
        public string LanVerticalWhe;
        public string LanLevelWheelNum;
        public string LanTestSpeed;
        public string LanFast;
        public string LanSlow;
        public string LanPointWheel;
        public string LanPointWheelOn;
        public string LanPointWheelOff;
        public string LanPointWheelHelp;

        /// <summary>
        /// "2052" (Simplified Chinese) gives the Chinese captions; any other code gives English.
        /// </summary>
        public void selectlan(string lan)
        {
            // This is an ordinal string comparison: only the exact text "2052" picks this branch,
            // and a null code or "2052 " falls through to English.
            if (lan == "2052")
            {
                LanAppName = "鼠标设置";
                LanOK = "确定";
                LanApply = "应用";
                LanCancel = "取消";
                LanSetting = "设置";
                LanDefault = "默认";
                LanOpen = "打开";
                LanExit = "退出";
                LanModeSwitch = "模式切换";
                LanBattery = "电量";
                // The version shown is fixed text, with one copy in each language.
                LanVer = "版本 1.0";
                LanMLeft = "左键";
                LanMRight = "右键";
                LanMMiddle = "中键";
                LanMDClick = "双击";
                Lan4Key = "前进";
                Lan5Key = "后退";
                LanTLeft = "向左滚动";
                LanTRight = "向右滚动";
                LanADFeature = "高级功能";
                // The modifier key names are the same in both sets.
                LanALT = "Alt";
                LanCTRL = "Ctrl";
                LanSHIFT = "Shift";
                LanWIN = "Win";
                LanButtOff = "关闭";
                LanSenseSetting = "灵敏度设置";
                LanPointSpeed = "指针速度";
                LanVerticalWhe = "垂直滚轮";
                LanLevelWheelNum = "水平滚轮";
                LanTestSpeed = "测试双击速度";
                LanFast = "快";
                LanSlow = "慢";
                LanPointWheel = "指针滚轮";
                LanPointWheelOn = "开";
                LanPointWheelOff = "关";
                // The & separates the two help lines; the settings dialog's tooltip shows it as a
                // line break, as WindowTests checks.
                LanPointWheelHelp = "开：滚轮移动指针。&关：滚轮滚动页面。";
            }
            else
            {
                // Every field gets a value in both branches, so no caption from an earlier call is
                // left behind.
                LanAppName = "Mouse Setting";
                LanOK = "OK";
                LanApply = "Apply";
                LanCancel = "Cancel";
                LanSetting = "Setting";
                LanDefault = "Default";
                LanOpen = "Open";
                LanExit = "Exit";
                LanModeSwitch = "Mode Switch";
                LanBattery = "Battery";
                LanVer = "Ver 1.0";
                LanMLeft = "Left Click";
                LanMRight = "Right Click";
                LanMMiddle = "Middle Click";
                LanMDClick = "Double Click";
                Lan4Key = "Forward";
                Lan5Key = "Backward";
                LanTLeft = "Scroll Left";
                LanTRight = "Scroll Right";
                LanADFeature = "Advanced";
                LanALT = "Alt";
                LanCTRL = "Ctrl";
                LanSHIFT = "Shift";
                LanWIN = "Win";
                LanButtOff = "Off";
                LanSenseSetting = "Sensitivity";
                LanPointSpeed = "Pointer Speed";
                LanVerticalWhe = "Vertical Wheel";
                LanLevelWheelNum = "Horizontal Wheel";
                LanTestSpeed = "Double-Click Speed Test";
                LanFast = "Fast";
                LanSlow = "Slow";
                LanPointWheel = "Pointer Wheel";
                LanPointWheelOn = "ON";
                LanPointWheelOff = "OFF";
                LanPointWheelHelp = "ON: the wheel moves the pointer.&OFF: the wheel scrolls.";
            }
        }
    }
}
