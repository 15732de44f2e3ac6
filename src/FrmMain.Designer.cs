namespace GenericHid
{
    partial class FrmMain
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
            this.labButton1 = new System.Windows.Forms.Label();
            this.comb1 = new System.Windows.Forms.ComboBox();
            this.labButton2 = new System.Windows.Forms.Label();
            this.comb2 = new System.Windows.Forms.ComboBox();
            this.labButton3 = new System.Windows.Forms.Label();
            this.comb3 = new System.Windows.Forms.ComboBox();
            this.labButton4 = new System.Windows.Forms.Label();
            this.comb4 = new System.Windows.Forms.ComboBox();
            this.labButton5 = new System.Windows.Forms.Label();
            this.comb5 = new System.Windows.Forms.ComboBox();
            this.labButton6 = new System.Windows.Forms.Label();
            this.comb6 = new System.Windows.Forms.ComboBox();
            this.labMode = new System.Windows.Forms.Label();
            this.labBatter = new System.Windows.Forms.Label();
            this.BatteryPICBOX = new System.Windows.Forms.PictureBox();
            this.labBattery = new System.Windows.Forms.Label();
            this.labVer = new System.Windows.Forms.Label();
            this.btnSetupForm = new System.Windows.Forms.Button();
            this.btnRestore = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.MyNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.NotifyMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuExitApp = new System.Windows.Forms.ToolStripMenuItem();
            this.MyBatteryIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.timerDriver = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.BatteryPICBOX)).BeginInit();
            this.NotifyMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // labButton1
            // 
            this.labButton1.Location = new System.Drawing.Point(20, 23);
            this.labButton1.Name = "labButton1";
            this.labButton1.Size = new System.Drawing.Size(100, 20);
            this.labButton1.TabIndex = 0;
            this.labButton1.Text = "Middle Button";
            // 
            // comb1
            // 
            this.comb1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comb1.Location = new System.Drawing.Point(130, 20);
            this.comb1.Name = "comb1";
            this.comb1.Size = new System.Drawing.Size(180, 20);
            this.comb1.TabIndex = 1;
            // 
            // labButton2
            // 
            this.labButton2.Location = new System.Drawing.Point(20, 53);
            this.labButton2.Name = "labButton2";
            this.labButton2.Size = new System.Drawing.Size(100, 20);
            this.labButton2.TabIndex = 2;
            this.labButton2.Text = "Right Button";
            // 
            // comb2
            // 
            this.comb2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comb2.Location = new System.Drawing.Point(130, 50);
            this.comb2.Name = "comb2";
            this.comb2.Size = new System.Drawing.Size(180, 20);
            this.comb2.TabIndex = 3;
            // 
            // labButton3
            // 
            this.labButton3.Location = new System.Drawing.Point(20, 83);
            this.labButton3.Name = "labButton3";
            this.labButton3.Size = new System.Drawing.Size(100, 20);
            this.labButton3.TabIndex = 4;
            this.labButton3.Text = "Button 4";
            // 
            // comb3
            // 
            this.comb3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comb3.Location = new System.Drawing.Point(130, 80);
            this.comb3.Name = "comb3";
            this.comb3.Size = new System.Drawing.Size(180, 20);
            this.comb3.TabIndex = 5;
            // 
            // labButton4
            // 
            this.labButton4.Location = new System.Drawing.Point(20, 113);
            this.labButton4.Name = "labButton4";
            this.labButton4.Size = new System.Drawing.Size(100, 20);
            this.labButton4.TabIndex = 6;
            this.labButton4.Text = "Button 5";
            // 
            // comb4
            // 
            this.comb4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comb4.Location = new System.Drawing.Point(130, 110);
            this.comb4.Name = "comb4";
            this.comb4.Size = new System.Drawing.Size(180, 20);
            this.comb4.TabIndex = 7;
            // 
            // labButton5
            // 
            this.labButton5.Location = new System.Drawing.Point(20, 143);
            this.labButton5.Name = "labButton5";
            this.labButton5.Size = new System.Drawing.Size(100, 20);
            this.labButton5.TabIndex = 8;
            this.labButton5.Text = "Tilt Left";
            // 
            // comb5
            // 
            this.comb5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comb5.Location = new System.Drawing.Point(130, 140);
            this.comb5.Name = "comb5";
            this.comb5.Size = new System.Drawing.Size(180, 20);
            this.comb5.TabIndex = 9;
            // 
            // labButton6
            // 
            this.labButton6.Location = new System.Drawing.Point(20, 173);
            this.labButton6.Name = "labButton6";
            this.labButton6.Size = new System.Drawing.Size(100, 20);
            this.labButton6.TabIndex = 10;
            this.labButton6.Text = "Tilt Right";
            // 
            // comb6
            // 
            this.comb6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comb6.Location = new System.Drawing.Point(130, 170);
            this.comb6.Name = "comb6";
            this.comb6.Size = new System.Drawing.Size(180, 20);
            this.comb6.TabIndex = 11;
            // 
            // labMode
            // 
            this.labMode.Location = new System.Drawing.Point(20, 203);
            this.labMode.Name = "labMode";
            this.labMode.Size = new System.Drawing.Size(290, 20);
            this.labMode.TabIndex = 12;
            this.labMode.Text = "模式切换";
            // 
            // labBatter
            // 
            this.labBatter.Location = new System.Drawing.Point(20, 233);
            this.labBatter.Name = "labBatter";
            this.labBatter.Size = new System.Drawing.Size(100, 20);
            this.labBatter.TabIndex = 13;
            this.labBatter.Text = "电量";
            this.labBatter.Visible = false;
            // 
            // BatteryPICBOX
            // 
            this.BatteryPICBOX.BackgroundImage = global::GenericHid.Properties.Resources.battLogo0;
            this.BatteryPICBOX.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BatteryPICBOX.Location = new System.Drawing.Point(130, 230);
            this.BatteryPICBOX.Name = "BatteryPICBOX";
            this.BatteryPICBOX.Size = new System.Drawing.Size(40, 20);
            this.BatteryPICBOX.TabIndex = 14;
            this.BatteryPICBOX.TabStop = false;
            this.BatteryPICBOX.Visible = false;
            // 
            // labBattery
            // 
            this.labBattery.Location = new System.Drawing.Point(180, 233);
            this.labBattery.Name = "labBattery";
            this.labBattery.Size = new System.Drawing.Size(50, 20);
            this.labBattery.TabIndex = 15;
            this.labBattery.Text = "0%";
            this.labBattery.Visible = false;
            // 
            // labVer
            // 
            this.labVer.Location = new System.Drawing.Point(20, 263);
            this.labVer.Name = "labVer";
            this.labVer.Size = new System.Drawing.Size(290, 20);
            this.labVer.TabIndex = 16;
            this.labVer.Text = "版本";
            // 
            // btnSetupForm
            // 
            this.btnSetupForm.AutoSize = true;
            this.btnSetupForm.Location = new System.Drawing.Point(20, 295);
            this.btnSetupForm.Name = "btnSetupForm";
            this.btnSetupForm.Size = new System.Drawing.Size(50, 23);
            this.btnSetupForm.TabIndex = 17;
            this.btnSetupForm.Text = "设置";
            this.btnSetupForm.UseVisualStyleBackColor = true;
            this.btnSetupForm.Click += new System.EventHandler(this.btnSetupForm_Click);
            // 
            // btnRestore
            // 
            this.btnRestore.AutoSize = true;
            this.btnRestore.Location = new System.Drawing.Point(90, 295);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(50, 23);
            this.btnRestore.TabIndex = 18;
            this.btnRestore.Text = "默认";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            // 
            // btnOK
            // 
            this.btnOK.AutoSize = true;
            this.btnOK.Location = new System.Drawing.Point(160, 295);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(50, 23);
            this.btnOK.TabIndex = 19;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnApply
            // 
            this.btnApply.AutoSize = true;
            this.btnApply.Location = new System.Drawing.Point(220, 295);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(50, 23);
            this.btnApply.TabIndex = 20;
            this.btnApply.Text = "应用";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AutoSize = true;
            this.btnCancel.Location = new System.Drawing.Point(280, 295);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(50, 23);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // MyNotifyIcon
            // 
            this.MyNotifyIcon.ContextMenuStrip = this.NotifyMenu;
            this.MyNotifyIcon.Icon = global::GenericHid.Properties.Resources.Icon1;
            this.MyNotifyIcon.Text = "鼠标设置";
            this.MyNotifyIcon.Visible = true;
            this.MyNotifyIcon.DoubleClick += new System.EventHandler(this.MenuOpen_Click);
            // 
            // NotifyMenu
            // 
            this.NotifyMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuOpen,
            this.MenuExitApp});
            this.NotifyMenu.Name = "NotifyMenu";
            this.NotifyMenu.Size = new System.Drawing.Size(101, 48);
            // 
            // MenuOpen
            // 
            this.MenuOpen.Name = "MenuOpen";
            this.MenuOpen.Size = new System.Drawing.Size(100, 22);
            this.MenuOpen.Text = "打开";
            this.MenuOpen.Click += new System.EventHandler(this.MenuOpen_Click);
            // 
            // MenuExitApp
            // 
            this.MenuExitApp.Name = "MenuExitApp";
            this.MenuExitApp.Size = new System.Drawing.Size(100, 22);
            this.MenuExitApp.Text = "退出";
            this.MenuExitApp.Click += new System.EventHandler(this.MenuExitApp_Click);
            // 
            // MyBatteryIcon
            // 
            this.MyBatteryIcon.Icon = global::GenericHid.Properties.Resources.batteryIco0;
            this.MyBatteryIcon.Text = "电量";
            // 
            // timerDriver
            // 
            this.timerDriver.Interval = 1000;
            this.timerDriver.Tick += new System.EventHandler(this.timerDriver_Tick);
            // 
            // FrmMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(350, 335);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnRestore);
            this.Controls.Add(this.btnSetupForm);
            this.Controls.Add(this.labVer);
            this.Controls.Add(this.labBattery);
            this.Controls.Add(this.BatteryPICBOX);
            this.Controls.Add(this.labBatter);
            this.Controls.Add(this.labMode);
            this.Controls.Add(this.comb6);
            this.Controls.Add(this.labButton6);
            this.Controls.Add(this.comb5);
            this.Controls.Add(this.labButton5);
            this.Controls.Add(this.comb4);
            this.Controls.Add(this.labButton4);
            this.Controls.Add(this.comb3);
            this.Controls.Add(this.labButton3);
            this.Controls.Add(this.comb2);
            this.Controls.Add(this.labButton2);
            this.Controls.Add(this.comb1);
            this.Controls.Add(this.labButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = global::GenericHid.Properties.Resources.Icon1;
            this.MaximizeBox = false;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "鼠标设置";
            this.Closed += new System.EventHandler(this.frmMain_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BatteryPICBOX)).EndInit();
            this.NotifyMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label labButton1;
        private System.Windows.Forms.ComboBox comb1;
        private System.Windows.Forms.Label labButton2;
        private System.Windows.Forms.ComboBox comb2;
        private System.Windows.Forms.Label labButton3;
        private System.Windows.Forms.ComboBox comb3;
        private System.Windows.Forms.Label labButton4;
        private System.Windows.Forms.ComboBox comb4;
        private System.Windows.Forms.Label labButton5;
        private System.Windows.Forms.ComboBox comb5;
        private System.Windows.Forms.Label labButton6;
        private System.Windows.Forms.ComboBox comb6;
        private System.Windows.Forms.Label labMode;
        private System.Windows.Forms.Label labBatter;
        private System.Windows.Forms.PictureBox BatteryPICBOX;
        private System.Windows.Forms.Label labBattery;
        private System.Windows.Forms.Label labVer;
        private System.Windows.Forms.Button btnSetupForm;
        private System.Windows.Forms.Button btnRestore;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.NotifyIcon MyNotifyIcon;
        private System.Windows.Forms.ContextMenuStrip NotifyMenu;
        private System.Windows.Forms.ToolStripMenuItem MenuOpen;
        private System.Windows.Forms.ToolStripMenuItem MenuExitApp;
        private System.Windows.Forms.NotifyIcon MyBatteryIcon;
        private System.Windows.Forms.Timer timerDriver;
    }
}
