/*
 * A borderless settings window edits a nine-slot int array of mouse options and hands it back to
 * FrmMain.MainForm when it closes. A caller fills the array through the list constructor or
 * ConventData. Load copies slots into track bars and radio buttons, and each Scroll or
 * CheckedChanged handler writes its slot or a bit of slot 7 back. Pointer speed and vertical wheel
 * go to SystemParametersInfo, and double-click speed goes to FrmMain.MainForm.SetDoubleClick, as
 * soon as their bars move and again from the close button. Slots: 0 trackBarX, 1 trackBarY, 2
 * trackBarSense, 3 trackBarWinPt, 4 trackBarAcce, 5 trackBarWheel, 6 trackBarDClick, 7 radio
 * flags, 8 trackBarHori.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

namespace GenericHid
{
    public partial class SetupForm : Form
    {
        /// <summary>
        /// 委托
        /// </summary>
        /// <param name="myPoint"></param>
        public delegate void InitUI(Point myPoint);
        /// <summary>
        /// 事件
        /// </summary>
        public event InitUI Init_event;
        //测试图片资源，双击切换
        int testbmp = 0;
        //鼠标按下标志
        bool isMouseDown = false;
        /// <summary>
        /// 最终参数数组. 
        /// </summary>
        public int[] SetupData
        {
            // Get returns the _setupData array itself, so edits made through it change what Load
            // shows and what closing hands back.
            get { return _setupData; }
            // Set replaces the array without the 1..10 check that ConventData applies, and it does
            // not refresh MouseSpeed, Wheel or DoubleClickValue.
            set { _setupData = value; }
        }
        //鼠标偏移坐标
        private Point mouseOffset;

        /// <summary>
        /// 参数数组. 
        /// </summary>
        public int[] _setupData = new int[]{ 10, 10, 10, 5, 5, 3, 7, 2, 3 };//初始
        /// <summary>
        /// 鼠标速度. 
        /// </summary>
        public int MouseSpeed = 0;
        /// <summary>
        /// 滚轮数值. 
        /// </summary>
        public int Wheel = 3;
        /// <summary>
        /// 双击速度值. 
        /// </summary>
        public int DoubleClickValue = 0;
        /// <summary>
        /// 构造函数
        /// </summary>
        public SetupForm()
        {
            // Controls with no Font of their own, such as lbeX, lbaNumber and the radio buttons in
            // panel5, take this font from the form.
            this.Font = SystemFonts.IconTitleFont;
            InitializeComponent();
        }
        /// <summary>
        /// 有参数构造函数
        /// </summary>
        /// <param name="inputdata"></param>
        public SetupForm(List<int> inputdata)
            : this()
        {
            // Runs after this() has built the controls. It only fills _setupData and the three
            // speed fields, which Load later copies into the bars.
            ConventData(inputdata);
        }

        /// <summary>
        /// 数据转换,接受外面传入的配置数据list<int>
        /// </summary>
        /// <param name="inputdata"></param>
        public void ConventData(List<int> inputdata)
        {
            // Worked example: if inputdata[17] is 0, it is out of range and not slot 6, so it
            // becomes 5. Slot 7 then has bit 0 set and bit 1 clear, which selects radioBtnMaster
            // and RbtWheelOff on load.
            for (int i = 0; i < _setupData.Length; i++)
            {
                // Only inputdata[10..18] are read, so the list needs at least 19 items.
                // Out-of-range values are overwritten in the caller's list. Slot 6 keeps a 0
                // because the double-click bar has no Minimum of 1, so 0 is a valid position
                // there.
                if (inputdata[10 + i] < 1 || inputdata[10 + i] > 10)
                {
                    if (i != 6 || inputdata[10 + i] != 0)
                    {
                        inputdata[10 + i] = 5;
                    }
                }
            }
            for (int i = 0; i < _setupData.Length; i++)
            {
                _setupData[i] = inputdata[10 + i];

            }
            // These fields start from the checked slots and hold the values the close button later
            // applies.
            MouseSpeed = _setupData[3];
            Wheel = _setupData[5];
            DoubleClickValue = _setupData[6];
        }
        /// <summary>
        /// 多语言
        /// </summary>
        void LanguageName()
        {
            // Each label takes its text from the language object held by FrmMain.MainForm,
            // replacing the designer's default text.
            labDoubleClick.Text = FrmMain.MainForm.currentlan.LanTestSpeed;
            labWheel.Text = FrmMain.MainForm.currentlan.LanLevelWheelNum;
            labFast.Text = FrmMain.MainForm.currentlan.LanFast;
            labSlow.Text = FrmMain.MainForm.currentlan.LanSlow;
            labWinPt.Text = FrmMain.MainForm.currentlan.LanPointSpeed;
            labVerWheel.Text = FrmMain.MainForm.currentlan.LanVerticalWhe;
            labSenseSet.Text = FrmMain.MainForm.currentlan.LanSenseSetting;
            LabpointWheel.Text = FrmMain.MainForm.currentlan.LanPointWheel;
            RbtWheelON.Text = FrmMain.MainForm.currentlan.LanPointWheelOn;
            RbtWheelOff.Text = FrmMain.MainForm.currentlan.LanPointWheelOff;
        }
        /// <summary>
        /// 窗体加载时，设置预数据。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetupForm_Load(object sender, EventArgs e)
        {
            load();
            
        }

        /// <summary>
        /// 加载界面数据
        /// </summary>
        public void load()
        {
            // Setting a TrackBar.Value outside its Minimum..Maximum throws. These bars take 1..10,
            // except trackBarDClick, which takes 0..10, matching what ConventData lets through.
            // Any exception skips the remaining steps without notice.
            try
            {
                LanguageName();
                toopshow(FrmMain.MainForm.currentlan.LanPointWheelHelp);
                trackBarWinPt.Value = _setupData[3];
                trackBarWheel.Value = _setupData[5];
                trackBarDClick.Value = _setupData[6];
                trackBarHori.Value = _setupData[8];
                // Bit 0 of slot 7 chooses between the two adjustment radios. Setting Checked here
                // raises CheckedChanged on the pair, and the handlers write back the same bit, so
                // slot 7 keeps its value.
                if ((_setupData[7] & 1) == 1)
                {
                    radioBtnMaster.Checked = true;
                }
                else
                {
                    radioBtnXY.Checked = true;
                }
                // Bit 1 (value 2) chooses pointer wheel ON or OFF. With the default slot 7 of 2,
                // ON stays checked and radioBtnXY is selected above.
                if ((_setupData[7] & 2) == 2)
                {
                    RbtWheelON.Checked = true;
                }
                else
                {
                    RbtWheelOff.Checked = true;
                }
                // panel1, which holds the pointer wheel controls, is shown only when
                // FrmMain.MainForm.flag_wheelpointer is set.
                if (!FrmMain.MainForm.flag_wheelpointer)
                {
                    panel1.Visible = false;
                }
                // Resetting the counter means the first double-click on the picture moves from
                // 0.bmp to 1.bmp. The file is read from the bmp folder beside the executable, and
                // only if it exists.
                testbmp = 0;
                string pbmp = Application.StartupPath + @"\bmp\" + testbmp + ".bmp";
                FileInfo F_bmp = new FileInfo(pbmp);//读取文件
                if (F_bmp.Exists)
                {
                    pictureBoxTest.Image = Image.FromFile(pbmp);
                }
                // The label echoes the horizontal bar's position, and trackBarHori_Scroll keeps it
                // in step.
                lbaNumber.Text = trackBarHori.Value.ToString();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 窗体事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //鼠标速度和滚轮 在Setup调节的时候就已经设置好了。数组中无需写入。
          
            FrmMain.MainForm.ReveData(_setupData);

        }

        /// <summary>
        /// Stores trackBarX's position in slot 0. Unlike pointer speed, nothing is applied until
        /// closing hands the array back.
        /// </summary>
        private void trackBarX_Scroll(object sender, EventArgs e)
        {
            try
            {
                _setupData[0] = trackBarX.Value;
            }
            catch (Exception)
            {
            }
        }

        private void trackBarY_Scroll(object sender, EventArgs e)
        {
            try
            {
                _setupData[1] = trackBarY.Value;
            }
            catch (Exception)
            {
            }
        }

        private void trackBarSense_Scroll(object sender, EventArgs e)
        {
            try
            {
                _setupData[2] = trackBarSense.Value;
            }
            catch (Exception)
            {
            }
        }

        private void trackBarWinPt_Scroll(object sender, EventArgs e)
        {
            try
            {
                // Pointer speed goes into MouseSpeed, not slot 3, and is applied at once. Slot 3
                // keeps the value read in.
                MouseSpeed = trackBarWinPt.Value;

                SetMouseSpeed(MouseSpeed);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 实时设置鼠标速度，SPI_SET
        /// </summary>
        /// <param name="i"></param>
        public static void SetMouseSpeed(int i)
        {
            // Example: position 5 passes 10, so the bar's range of 1..10 maps to 2..20.
            int speed = i * 2;
            FileIO.SystemParametersInfo(113, speed, speed, 3);


        }

        private void trackBarAcce_Scroll(object sender, EventArgs e)
        {
            try
            {
                _setupData[4] = trackBarAcce.Value;
            }
            catch (Exception)
            {
            }
        }

        private void trackBarWheel_Scroll(object sender, EventArgs e)
        {
            try
            {
                // As with pointer speed, the wheel value goes into Wheel, not slot 5, and is
                // applied immediately.
                Wheel = trackBarWheel.Value;

                SetWheel(Wheel);
            }
            catch (Exception)
            {
            }
            
        }

        /// <summary>
        /// 设置鼠标滚轮
        /// </summary>
        /// <param name="Wheell"></param>
        public static void SetWheel(int Wheell)
        {
            // The value is copied to a local so it can be passed by reference as well as by value.
            int W1 = Wheell;
            FileIO.SystemParametersInfo(105, W1, ref W1, 3);
        }

        private void trackBarDClick_Scroll(object sender, EventArgs e)
        {
            try
            {
                // Slot 6 is not updated. DoubleClickValue, which runs 0..10 from this bar, is what
                // SetDoubleClick and the close button use.
                DoubleClickValue = trackBarDClick.Value;

                FrmMain.MainForm.SetDoubleClick(DoubleClickValue);
            }
            catch (Exception)
            {
            }
        }

        private void pictureBoxTest_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Each double-click advances the counter and shows the next of 0.bmp, 1.bmp and
                // 2.bmp. For example, a counter of 3 gives 3 % 3 = 0, so 0.bmp. A missing file
                // leaves the current picture in place.
                testbmp++;
                string pbmp = Application.StartupPath + @"\bmp\" + testbmp % 3 + ".bmp";
                FileInfo F_bmp = new FileInfo(pbmp);//读取文件
                if (F_bmp.Exists)
                {
                    // The replaced picture is disposed, which also lets go of its file.
                    Image oldImage = pictureBoxTest.Image;
                    pictureBoxTest.Image = Image.FromFile(pbmp);
                    if (oldImage != null)
                    {
                        oldImage.Dispose();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 选择调节参数。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioBtnXY_CheckedChanged(object sender, EventArgs e)
        {
            // The handler is attached only to radioBtnXY. Both radios share panel5, so each switch
            // unchecks one and checks the other, and this one event covers both directions.
            // Example: slot 7 of 2 with master checked becomes 3.
            if (radioBtnMaster.Checked)
            {
                _setupData[7] = _setupData[7] | 1;
            }
            else
            {
                _setupData[7] = _setupData[7] & ~1;
            }
        }

        /// <summary>
        /// 调整窗体位置.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetupForm_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void SetupForm_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // While isMouseDown is true, the form follows the cursor shifted by mouseOffset.
                // Init_event then receives the screen point of the form's top-right corner, which
                // is Location plus Width.
                if (isMouseDown)
                {
                    Point mousePos = Control.MousePosition;
                    mousePos.Offset(mouseOffset.X, mouseOffset.Y);
                    this.Location = mousePos;
                    Point p = this.Location;
                    p.X += this.Width;
                    ////committed to event,主窗体输出数据多一个参数。左右按钮位置随ui移动
                    Init_event(p);
                }
            }
            catch (Exception)
            {
            }


        }

        private void SetupForm_MouseUp(object sender, MouseEventArgs e)
        {
            try {


                // Only a left-button release clears the drag state.
                if (e.Button == MouseButtons.Left)
                {
                    isMouseDown = false;
                }
            }
            catch (Exception)
            {
            }
        }

        private void trackBarHori_Scroll(object sender, EventArgs e)
        {
            // The horizontal wheel value is only stored in slot 8 and shown in lbaNumber; nothing
            // is applied to the system here.
            _setupData[8] = trackBarHori.Value;
            lbaNumber.Text = trackBarHori.Value.ToString();
        }

        /// <summary>
        /// 关闭窗口.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnclose_Click(object sender, EventArgs e)
        {
            // The scroll handlers update MouseSpeed, Wheel and DoubleClickValue, not slots 3, 5
            // and 6. So this applies those fields, the values the closing hands back. It runs on a
            // separate thread while Close continues.
            Thread mythread = new Thread(delegate()
            {
                SetMouseSpeed(MouseSpeed);
                SetWheel(Wheel);
                FrmMain.MainForm.SetDoubleClick(DoubleClickValue);
            });

            mythread.Start();
            
            // Close raises FormClosing, which passes _setupData to FrmMain.MainForm.ReveData. The
            // button's DialogResult of OK also applies when the form is shown as a dialog.
            this.Close();
        }

        private void RbtWheelON_CheckedChanged(object sender, EventArgs e)
        {
            // Same pairing as radioBtnXY: panel1 holds ON and OFF, so watching ON alone tracks bit
            // 1. Example: slot 7 of 3 with OFF chosen becomes 1.
            if (RbtWheelON.Checked)
            {
                _setupData[7] = _setupData[7] | 2;
            }
            else
            {
                _setupData[7] = _setupData[7] & ~2;
            }
        }
        private void toopshow(string tt)
        {
            string hlp = "";
            // Each "&" in the help text becomes a line break, so "a&b" shows as the two lines "a"
            // and "b". The result becomes the tooltip for the ON button, the OFF button and the
            // pointer wheel label.
            for (int i = 0; i < tt.Length; i++)
            {
                if (tt.Substring(i, 1) == "&") hlp += "\n"; else hlp += tt.Substring(i, 1);
            }
            toolTip1.SetToolTip(RbtWheelON, hlp);
            toolTip1.SetToolTip(RbtWheelOff, hlp);
            toolTip1.SetToolTip(LabpointWheel, hlp);
        }
    }
}
