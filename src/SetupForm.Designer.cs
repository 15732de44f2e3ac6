namespace GenericHid
{
    partial class SetupForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupForm));
            this.trackBarY = new System.Windows.Forms.TrackBar();
            this.trackBarX = new System.Windows.Forms.TrackBar();
            this.lbeY = new System.Windows.Forms.Label();
            this.lbeX = new System.Windows.Forms.Label();
            this.trackBarSense = new System.Windows.Forms.TrackBar();
            this.labSenseSet = new System.Windows.Forms.Label();
            this.trackBarAcce = new System.Windows.Forms.TrackBar();
            this.trackBarWinPt = new System.Windows.Forms.TrackBar();
            this.lbeAcce = new System.Windows.Forms.Label();
            this.labWinPt = new System.Windows.Forms.Label();
            this.labWheel = new System.Windows.Forms.Label();
            this.trackBarDClick = new System.Windows.Forms.TrackBar();
            this.labDoubleClick = new System.Windows.Forms.Label();
            this.trackBarWheel = new System.Windows.Forms.TrackBar();
            this.lbaNumber = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.radioBtnMaster = new System.Windows.Forms.RadioButton();
            this.radioBtnXY = new System.Windows.Forms.RadioButton();
            this.pictureBoxTest = new System.Windows.Forms.PictureBox();
            this.trackBarHori = new System.Windows.Forms.TrackBar();
            this.btnclose = new System.Windows.Forms.Button();
            this.labFast = new System.Windows.Forms.Label();
            this.labSlow = new System.Windows.Forms.Label();
            this.labVerWheel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.RbtWheelOff = new System.Windows.Forms.RadioButton();
            this.RbtWheelON = new System.Windows.Forms.RadioButton();
            this.LabpointWheel = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSense)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarAcce)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarWinPt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarDClick)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarWheel)).BeginInit();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarHori)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // trackBarY
            // 
            this.trackBarY.AutoSize = false;
            this.trackBarY.BackColor = System.Drawing.Color.LightGray;
            this.trackBarY.LargeChange = 1;
            this.trackBarY.Location = new System.Drawing.Point(185, 66);
            this.trackBarY.Minimum = 1;
            this.trackBarY.Name = "trackBarY";
            this.trackBarY.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarY.Size = new System.Drawing.Size(45, 120);
            this.trackBarY.TabIndex = 8;
            this.trackBarY.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarY.Value = 5;
            this.trackBarY.Visible = false;
            this.trackBarY.Scroll += new System.EventHandler(this.trackBarY_Scroll);
            // 
            // trackBarX
            // 
            this.trackBarX.AutoSize = false;
            this.trackBarX.BackColor = System.Drawing.Color.LightGray;
            this.trackBarX.LargeChange = 1;
            this.trackBarX.Location = new System.Drawing.Point(116, 66);
            this.trackBarX.Minimum = 1;
            this.trackBarX.Name = "trackBarX";
            this.trackBarX.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarX.Size = new System.Drawing.Size(45, 121);
            this.trackBarX.TabIndex = 8;
            this.trackBarX.Value = 5;
            this.trackBarX.Visible = false;
            this.trackBarX.Scroll += new System.EventHandler(this.trackBarX_Scroll);
            // 
            // lbeY
            // 
            this.lbeY.Location = new System.Drawing.Point(185, 36);
            this.lbeY.Name = "lbeY";
            this.lbeY.Size = new System.Drawing.Size(23, 12);
            this.lbeY.TabIndex = 2;
            this.lbeY.Text = "Y轴";
            this.lbeY.Visible = false;
            // 
            // lbeX
            // 
            this.lbeX.Location = new System.Drawing.Point(20, 10);
            this.lbeX.Name = "lbeX";
            this.lbeX.Size = new System.Drawing.Size(23, 12);
            this.lbeX.TabIndex = 2;
            this.lbeX.Text = "X轴";
            this.lbeX.Visible = false;
            // 
            // trackBarSense
            // 
            this.trackBarSense.AutoSize = false;
            this.trackBarSense.BackColor = System.Drawing.Color.LightGray;
            this.trackBarSense.LargeChange = 1;
            this.trackBarSense.Location = new System.Drawing.Point(236, 63);
            this.trackBarSense.Minimum = 1;
            this.trackBarSense.Name = "trackBarSense";
            this.trackBarSense.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarSense.Size = new System.Drawing.Size(45, 123);
            this.trackBarSense.TabIndex = 8;
            this.trackBarSense.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarSense.Value = 5;
            this.trackBarSense.Visible = false;
            this.trackBarSense.Scroll += new System.EventHandler(this.trackBarSense_Scroll);
            // 
            // labSenseSet
            // 
            this.labSenseSet.BackColor = System.Drawing.Color.FromArgb(12, 12, 12);
            this.labSenseSet.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labSenseSet.ForeColor = System.Drawing.Color.White;
            this.labSenseSet.Image = global::GenericHid.Properties.Resources.setupTitle;
            this.labSenseSet.Location = new System.Drawing.Point(15, 31);
            this.labSenseSet.Name = "labSenseSet";
            this.labSenseSet.Size = new System.Drawing.Size(150, 20);
            this.labSenseSet.TabIndex = 2;
            this.labSenseSet.Text = "灵敏度设置";
            this.labSenseSet.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // trackBarAcce
            // 
            this.trackBarAcce.AutoSize = false;
            this.trackBarAcce.BackColor = System.Drawing.Color.LightGray;
            this.trackBarAcce.LargeChange = 1;
            this.trackBarAcce.Location = new System.Drawing.Point(221, 241);
            this.trackBarAcce.Minimum = 1;
            this.trackBarAcce.Name = "trackBarAcce";
            this.trackBarAcce.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarAcce.Size = new System.Drawing.Size(45, 120);
            this.trackBarAcce.TabIndex = 8;
            this.trackBarAcce.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarAcce.Value = 5;
            this.trackBarAcce.Visible = false;
            this.trackBarAcce.Scroll += new System.EventHandler(this.trackBarAcce_Scroll);
            // 
            // trackBarWinPt
            // 
            this.trackBarWinPt.AutoSize = false;
            this.trackBarWinPt.BackColor = System.Drawing.Color.FromArgb(9, 9, 9);
            this.trackBarWinPt.LargeChange = 1;
            this.trackBarWinPt.Location = new System.Drawing.Point(51, 99);
            this.trackBarWinPt.Minimum = 1;
            this.trackBarWinPt.Name = "trackBarWinPt";
            this.trackBarWinPt.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarWinPt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.trackBarWinPt.Size = new System.Drawing.Size(35, 120);
            this.trackBarWinPt.TabIndex = 8;
            this.trackBarWinPt.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarWinPt.Value = 5;
            this.trackBarWinPt.Scroll += new System.EventHandler(this.trackBarWinPt_Scroll);
            // 
            // lbeAcce
            // 
            this.lbeAcce.Location = new System.Drawing.Point(228, 357);
            this.lbeAcce.Name = "lbeAcce";
            this.lbeAcce.Size = new System.Drawing.Size(48, 26);
            this.lbeAcce.TabIndex = 2;
            this.lbeAcce.Text = "Acceler-ation";
            this.lbeAcce.Visible = false;
            // 
            // labWinPt
            // 
            this.labWinPt.BackColor = System.Drawing.Color.FromArgb(12, 12, 12);
            this.labWinPt.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labWinPt.ForeColor = System.Drawing.Color.White;
            this.labWinPt.Image = global::GenericHid.Properties.Resources.setupTL;
            this.labWinPt.Location = new System.Drawing.Point(15, 63);
            this.labWinPt.Name = "labWinPt";
            this.labWinPt.Size = new System.Drawing.Size(75, 32);
            this.labWinPt.TabIndex = 2;
            this.labWinPt.Text = "指针速度";
            this.labWinPt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labWheel
            // 
            this.labWheel.BackColor = System.Drawing.Color.FromArgb(9, 9, 9);
            this.labWheel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labWheel.ForeColor = System.Drawing.Color.White;
            this.labWheel.Location = new System.Drawing.Point(20, 418);
            this.labWheel.Name = "labWheel";
            this.labWheel.Size = new System.Drawing.Size(128, 15);
            this.labWheel.TabIndex = 6;
            this.labWheel.Text = "水平滚轮";
            this.labWheel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // trackBarDClick
            // 
            this.trackBarDClick.AutoSize = false;
            this.trackBarDClick.BackColor = System.Drawing.Color.FromArgb(9, 9, 9);
            this.trackBarDClick.LargeChange = 1;
            this.trackBarDClick.Location = new System.Drawing.Point(44, 296);
            this.trackBarDClick.Name = "trackBarDClick";
            this.trackBarDClick.Size = new System.Drawing.Size(98, 30);
            this.trackBarDClick.TabIndex = 8;
            this.trackBarDClick.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarDClick.Value = 5;
            this.trackBarDClick.Scroll += new System.EventHandler(this.trackBarDClick_Scroll);
            // 
            // labDoubleClick
            // 
            this.labDoubleClick.BackColor = System.Drawing.Color.FromArgb(9, 9, 9);
            this.labDoubleClick.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDoubleClick.ForeColor = System.Drawing.Color.White;
            this.labDoubleClick.Location = new System.Drawing.Point(23, 323);
            this.labDoubleClick.Name = "labDoubleClick";
            this.labDoubleClick.Size = new System.Drawing.Size(132, 39);
            this.labDoubleClick.TabIndex = 6;
            this.labDoubleClick.Text = "测试双击速度";
            this.labDoubleClick.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // trackBarWheel
            // 
            this.trackBarWheel.AutoSize = false;
            this.trackBarWheel.BackColor = System.Drawing.Color.FromArgb(9, 9, 9);
            this.trackBarWheel.LargeChange = 1;
            this.trackBarWheel.Location = new System.Drawing.Point(106, 99);
            this.trackBarWheel.Minimum = 1;
            this.trackBarWheel.Name = "trackBarWheel";
            this.trackBarWheel.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.trackBarWheel.Size = new System.Drawing.Size(35, 120);
            this.trackBarWheel.TabIndex = 8;
            this.trackBarWheel.Value = 5;
            this.trackBarWheel.Scroll += new System.EventHandler(this.trackBarWheel_Scroll);
            // 
            // lbaNumber
            // 
            this.lbaNumber.AutoSize = true;
            this.lbaNumber.BackColor = System.Drawing.Color.Transparent;
            this.lbaNumber.ForeColor = System.Drawing.Color.White;
            this.lbaNumber.Location = new System.Drawing.Point(153, 419);
            this.lbaNumber.Name = "lbaNumber";
            this.lbaNumber.Size = new System.Drawing.Size(11, 12);
            this.lbaNumber.TabIndex = 6;
            this.lbaNumber.Text = "1";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.LightGray;
            this.panel5.Controls.Add(this.radioBtnMaster);
            this.panel5.Controls.Add(this.radioBtnXY);
            this.panel5.Location = new System.Drawing.Point(82, 189);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(218, 25);
            this.panel5.TabIndex = 8;
            this.panel5.Visible = false;
            // 
            // radioBtnMaster
            // 
            this.radioBtnMaster.Checked = true;
            this.radioBtnMaster.Location = new System.Drawing.Point(139, 7);
            this.radioBtnMaster.Name = "radioBtnMaster";
            this.radioBtnMaster.Size = new System.Drawing.Size(79, 20);
            this.radioBtnMaster.TabIndex = 0;
            this.radioBtnMaster.TabStop = true;
            this.radioBtnMaster.Text = "总调节";
            this.radioBtnMaster.UseVisualStyleBackColor = true;
            // 
            // radioBtnXY
            // 
            this.radioBtnXY.Location = new System.Drawing.Point(0, 6);
            this.radioBtnXY.Name = "radioBtnXY";
            this.radioBtnXY.Size = new System.Drawing.Size(111, 19);
            this.radioBtnXY.TabIndex = 0;
            this.radioBtnXY.Text = "X/Y轴调节";
            this.radioBtnXY.UseVisualStyleBackColor = true;
            this.radioBtnXY.CheckedChanged += new System.EventHandler(this.radioBtnXY_CheckedChanged);
            // 
            // pictureBoxTest
            // 
            this.pictureBoxTest.Location = new System.Drawing.Point(46, 365);
            this.pictureBoxTest.Name = "pictureBoxTest";
            this.pictureBoxTest.Size = new System.Drawing.Size(92, 28);
            this.pictureBoxTest.TabIndex = 9;
            this.pictureBoxTest.TabStop = false;
            this.pictureBoxTest.DoubleClick += new System.EventHandler(this.pictureBoxTest_DoubleClick);
            // 
            // trackBarHori
            // 
            this.trackBarHori.AutoSize = false;
            this.trackBarHori.BackColor = System.Drawing.Color.FromArgb(9, 9, 9);
            this.trackBarHori.LargeChange = 1;
            this.trackBarHori.Location = new System.Drawing.Point(46, 433);
            this.trackBarHori.Minimum = 1;
            this.trackBarHori.Name = "trackBarHori";
            this.trackBarHori.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.trackBarHori.Size = new System.Drawing.Size(98, 30);
            this.trackBarHori.TabIndex = 8;
            this.trackBarHori.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarHori.Value = 5;
            this.trackBarHori.Scroll += new System.EventHandler(this.trackBarHori_Scroll);
            // 
            // btnclose
            // 
            this.btnclose.BackColor = System.Drawing.Color.Transparent;
            this.btnclose.BackgroundImage = global::GenericHid.Properties.Resources.WarringB;
            this.btnclose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnclose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnclose.FlatAppearance.BorderSize = 0;
            this.btnclose.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnclose.ForeColor = System.Drawing.Color.White;
            this.btnclose.Location = new System.Drawing.Point(137, 0);
            this.btnclose.Name = "btnclose";
            this.btnclose.Size = new System.Drawing.Size(45, 18);
            this.btnclose.TabIndex = 10;
            this.btnclose.UseVisualStyleBackColor = false;
            this.btnclose.Click += new System.EventHandler(this.btnclose_Click);
            // 
            // labFast
            // 
            this.labFast.BackColor = System.Drawing.Color.FromArgb(9, 9, 9);
            this.labFast.Font = new System.Drawing.Font("Arial", 7F);
            this.labFast.ForeColor = System.Drawing.Color.White;
            this.labFast.Location = new System.Drawing.Point(20, 283);
            this.labFast.Name = "labFast";
            this.labFast.Size = new System.Drawing.Size(53, 18);
            this.labFast.TabIndex = 6;
            this.labFast.Text = "快";
            this.labFast.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labSlow
            // 
            this.labSlow.BackColor = System.Drawing.Color.FromArgb(9, 9, 9);
            this.labSlow.Font = new System.Drawing.Font("Arial", 7F);
            this.labSlow.ForeColor = System.Drawing.Color.White;
            this.labSlow.Location = new System.Drawing.Point(106, 283);
            this.labSlow.Name = "labSlow";
            this.labSlow.Size = new System.Drawing.Size(55, 18);
            this.labSlow.TabIndex = 6;
            this.labSlow.Text = "慢";
            this.labSlow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labVerWheel
            // 
            this.labVerWheel.BackColor = System.Drawing.Color.FromArgb(12, 12, 12);
            this.labVerWheel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labVerWheel.ForeColor = System.Drawing.Color.White;
            this.labVerWheel.Image = ((System.Drawing.Image)(resources.GetObject("labVerWheel.Image")));
            this.labVerWheel.Location = new System.Drawing.Point(92, 63);
            this.labVerWheel.Name = "labVerWheel";
            this.labVerWheel.Size = new System.Drawing.Size(75, 32);
            this.labVerWheel.TabIndex = 6;
            this.labVerWheel.Text = "垂直滚轮";
            this.labVerWheel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(9, 9, 9);
            this.panel1.Controls.Add(this.RbtWheelOff);
            this.panel1.Controls.Add(this.RbtWheelON);
            this.panel1.Controls.Add(this.LabpointWheel);
            this.panel1.Location = new System.Drawing.Point(10, 226);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(164, 50);
            this.panel1.TabIndex = 12;
            // 
            // RbtWheelOff
            // 
            this.RbtWheelOff.AutoSize = true;
            this.RbtWheelOff.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RbtWheelOff.ForeColor = System.Drawing.Color.White;
            this.RbtWheelOff.Location = new System.Drawing.Point(80, 26);
            this.RbtWheelOff.Name = "RbtWheelOff";
            this.RbtWheelOff.Size = new System.Drawing.Size(42, 16);
            this.RbtWheelOff.TabIndex = 1;
            this.RbtWheelOff.Text = "OFF";
            this.RbtWheelOff.UseVisualStyleBackColor = true;
            // 
            // RbtWheelON
            // 
            this.RbtWheelON.AutoSize = true;
            this.RbtWheelON.Checked = true;
            this.RbtWheelON.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RbtWheelON.ForeColor = System.Drawing.Color.White;
            this.RbtWheelON.Location = new System.Drawing.Point(80, 4);
            this.RbtWheelON.Name = "RbtWheelON";
            this.RbtWheelON.Size = new System.Drawing.Size(37, 16);
            this.RbtWheelON.TabIndex = 1;
            this.RbtWheelON.TabStop = true;
            this.RbtWheelON.Text = "ON";
            this.RbtWheelON.UseVisualStyleBackColor = true;
            this.RbtWheelON.CheckedChanged += new System.EventHandler(this.RbtWheelON_CheckedChanged);
            // 
            // LabpointWheel
            // 
            this.LabpointWheel.Font = new System.Drawing.Font("Arial", 8.25F);
            this.LabpointWheel.ForeColor = System.Drawing.Color.White;
            this.LabpointWheel.Location = new System.Drawing.Point(-2, 4);
            this.LabpointWheel.Name = "LabpointWheel";
            this.LabpointWheel.Size = new System.Drawing.Size(84, 40);
            this.LabpointWheel.TabIndex = 0;
            this.LabpointWheel.Text = "Pointer Wheel";
            this.LabpointWheel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // SetupForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackgroundImage = global::GenericHid.Properties.Resources.setupbmp;
            this.ClientSize = new System.Drawing.Size(183, 411);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.trackBarHori);
            this.Controls.Add(this.btnclose);
            this.Controls.Add(this.pictureBoxTest);
            this.Controls.Add(this.trackBarAcce);
            this.Controls.Add(this.lbeX);
            this.Controls.Add(this.labDoubleClick);
            this.Controls.Add(this.trackBarWheel);
            this.Controls.Add(this.trackBarWinPt);
            this.Controls.Add(this.lbaNumber);
            this.Controls.Add(this.lbeAcce);
            this.Controls.Add(this.labVerWheel);
            this.Controls.Add(this.labWheel);
            this.Controls.Add(this.trackBarX);
            this.Controls.Add(this.labWinPt);
            this.Controls.Add(this.trackBarY);
            this.Controls.Add(this.lbeY);
            this.Controls.Add(this.labSenseSet);
            this.Controls.Add(this.trackBarSense);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.trackBarDClick);
            this.Controls.Add(this.labFast);
            this.Controls.Add(this.labSlow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SetupForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SetupForm_FormClosing);
            this.Load += new System.EventHandler(this.SetupForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetupForm_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SetupForm_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SetupForm_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarSense)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarAcce)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarWinPt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarDClick)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarWheel)).EndInit();
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarHori)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label lbeY;
        private System.Windows.Forms.Label lbeX;
        private System.Windows.Forms.Label labSenseSet;
        private System.Windows.Forms.Label lbeAcce;
        private System.Windows.Forms.Label labWinPt;
        private System.Windows.Forms.Label labWheel;
        private System.Windows.Forms.Label lbaNumber;
        private System.Windows.Forms.TrackBar trackBarX;
        private System.Windows.Forms.TrackBar trackBarY;
        private System.Windows.Forms.TrackBar trackBarSense;
        private System.Windows.Forms.TrackBar trackBarAcce;
        private System.Windows.Forms.TrackBar trackBarWinPt;
        private System.Windows.Forms.TrackBar trackBarWheel;
        private System.Windows.Forms.TrackBar trackBarDClick;
        private System.Windows.Forms.Label labDoubleClick;
        private System.Windows.Forms.PictureBox pictureBoxTest;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton radioBtnXY;
        private System.Windows.Forms.RadioButton radioBtnMaster;
        private System.Windows.Forms.TrackBar trackBarHori;
        private System.Windows.Forms.Button btnclose;
        private System.Windows.Forms.Label labFast;
        private System.Windows.Forms.Label labSlow;
        private System.Windows.Forms.Label labVerWheel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton RbtWheelOff;
        private System.Windows.Forms.RadioButton RbtWheelON;
        private System.Windows.Forms.Label LabpointWheel;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
