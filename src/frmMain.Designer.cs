namespace vd3
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.mnuArchive = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuArchiveData = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDateTime = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFields = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMCU = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLog = new System.Windows.Forms.ToolStripMenuItem();
            this.lblPort = new System.Windows.Forms.Label();
            this.cmbPort = new System.Windows.Forms.ComboBox();
            this.lblBaud = new System.Windows.Forms.Label();
            this.cmbBaud = new System.Windows.Forms.ComboBox();
            this.lblAddr = new System.Windows.Forms.Label();
            this.nudAddr = new System.Windows.Forms.NumericUpDown();
            this.lblProtocol = new System.Windows.Forms.Label();
            this.cmbProtocol = new System.Windows.Forms.ComboBox();
            this.lblModel = new System.Windows.Forms.Label();
            this.cmbModel = new System.Windows.Forms.ComboBox();
            this.lstArchive = new System.Windows.Forms.ListView();
            this.lstLog = new System.Windows.Forms.ListBox();
            this.tmrMain = new System.Windows.Forms.Timer(this.components);
            this.mnuMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAddr)).BeginInit();
            this.SuspendLayout();
            // 
            // mnuMain
            // 
            this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuArchive,
            this.mnuArchiveData,
            this.mnuDateTime,
            this.mnuFields,
            this.mnuMCU,
            this.mnuLog});
            this.mnuMain.Location = new System.Drawing.Point(0, 0);
            this.mnuMain.Name = "mnuMain";
            this.mnuMain.Size = new System.Drawing.Size(784, 24);
            this.mnuMain.TabIndex = 0;
            // 
            // mnuArchive
            // 
            this.mnuArchive.Name = "mnuArchive";
            this.mnuArchive.Text = "Архив";
            this.mnuArchive.Click += new System.EventHandler(this.mnuArchive_Click);
            // 
            // mnuArchiveData
            // 
            this.mnuArchiveData.Name = "mnuArchiveData";
            this.mnuArchiveData.Text = "Архив данных";
            this.mnuArchiveData.Click += new System.EventHandler(this.mnuArchiveData_Click);
            // 
            // mnuDateTime
            // 
            this.mnuDateTime.Name = "mnuDateTime";
            this.mnuDateTime.Text = "Дата и время";
            this.mnuDateTime.Click += new System.EventHandler(this.mnuDateTime_Click);
            // 
            // mnuFields
            // 
            this.mnuFields.Name = "mnuFields";
            this.mnuFields.Text = "Поля";
            this.mnuFields.Click += new System.EventHandler(this.mnuFields_Click);
            // 
            // mnuMCU
            // 
            this.mnuMCU.Name = "mnuMCU";
            this.mnuMCU.Text = "Параметры МВУ";
            this.mnuMCU.Click += new System.EventHandler(this.mnuMCU_Click);
            // 
            // mnuLog
            // 
            this.mnuLog.CheckOnClick = true;
            this.mnuLog.Name = "mnuLog";
            this.mnuLog.Text = "Журнал обмена";
            this.mnuLog.Click += new System.EventHandler(this.mnuLog_Click);
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(12, 35);
            this.lblPort.Name = "lblPort";
            this.lblPort.Text = "Порт";
            // 
            // cmbPort
            // 
            this.cmbPort.Location = new System.Drawing.Point(50, 32);
            this.cmbPort.Name = "cmbPort";
            this.cmbPort.Size = new System.Drawing.Size(150, 21);
            this.cmbPort.TabIndex = 1;
            this.cmbPort.TextChanged += new System.EventHandler(this.cmbPort_TextChanged);
            // 
            // lblBaud
            // 
            this.lblBaud.AutoSize = true;
            this.lblBaud.Location = new System.Drawing.Point(210, 35);
            this.lblBaud.Name = "lblBaud";
            this.lblBaud.Text = "Скорость";
            // 
            // cmbBaud
            // 
            this.cmbBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaud.Items.AddRange(new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400"});
            this.cmbBaud.Location = new System.Drawing.Point(270, 32);
            this.cmbBaud.Name = "cmbBaud";
            this.cmbBaud.Size = new System.Drawing.Size(70, 21);
            this.cmbBaud.TabIndex = 2;
            this.cmbBaud.SelectedIndexChanged += new System.EventHandler(this.cmbBaud_SelectedIndexChanged);
            // 
            // lblAddr
            // 
            this.lblAddr.AutoSize = true;
            this.lblAddr.Location = new System.Drawing.Point(350, 35);
            this.lblAddr.Name = "lblAddr";
            this.lblAddr.Text = "Адрес";
            // 
            // nudAddr
            // 
            this.nudAddr.Location = new System.Drawing.Point(395, 32);
            this.nudAddr.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nudAddr.Name = "nudAddr";
            this.nudAddr.Size = new System.Drawing.Size(50, 20);
            this.nudAddr.TabIndex = 3;
            this.nudAddr.ValueChanged += new System.EventHandler(this.nudAddr_ValueChanged);
            // 
            // lblProtocol
            // 
            this.lblProtocol.AutoSize = true;
            this.lblProtocol.Location = new System.Drawing.Point(455, 35);
            this.lblProtocol.Name = "lblProtocol";
            this.lblProtocol.Text = "Протокол";
            // 
            // cmbProtocol
            // 
            this.cmbProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProtocol.Items.AddRange(new object[] {
            "0",
            "1"});
            this.cmbProtocol.Location = new System.Drawing.Point(515, 32);
            this.cmbProtocol.Name = "cmbProtocol";
            this.cmbProtocol.Size = new System.Drawing.Size(40, 21);
            this.cmbProtocol.TabIndex = 4;
            this.cmbProtocol.SelectedIndexChanged += new System.EventHandler(this.cmbProtocol_SelectedIndexChanged);
            // 
            // lblModel
            // 
            this.lblModel.AutoSize = true;
            this.lblModel.Location = new System.Drawing.Point(565, 35);
            this.lblModel.Name = "lblModel";
            this.lblModel.Text = "Прибор";
            // 
            // cmbModel
            // 
            this.cmbModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbModel.Items.AddRange(new object[] {
            "333",
            "334",
            "5102.1",
            "5102.2",
            "5102.3",
            "5123.1",
            "5123.2",
            "5133.1",
            "5133.2"});
            this.cmbModel.Location = new System.Drawing.Point(620, 32);
            this.cmbModel.Name = "cmbModel";
            this.cmbModel.Size = new System.Drawing.Size(80, 21);
            this.cmbModel.TabIndex = 5;
            this.cmbModel.SelectedIndexChanged += new System.EventHandler(this.cmbModel_SelectedIndexChanged);
            // 
            // lstArchive
            // 
            this.lstArchive.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstArchive.FullRowSelect = true;
            this.lstArchive.GridLines = true;
            this.lstArchive.Location = new System.Drawing.Point(12, 60);
            this.lstArchive.Name = "lstArchive";
            this.lstArchive.Size = new System.Drawing.Size(760, 360);
            this.lstArchive.TabIndex = 6;
            this.lstArchive.UseCompatibleStateImageBehavior = false;
            this.lstArchive.View = System.Windows.Forms.View.Details;
            // 
            // lstLog
            // 
            this.lstLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstLog.HorizontalScrollbar = true;
            this.lstLog.Location = new System.Drawing.Point(12, 426);
            this.lstLog.Name = "lstLog";
            this.lstLog.Size = new System.Drawing.Size(760, 121);
            this.lstLog.TabIndex = 7;
            // 
            // tmrMain
            // 
            this.tmrMain.Enabled = true;
            this.tmrMain.Interval = 200;
            this.tmrMain.Tick += new System.EventHandler(this.tmrMain_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.lstLog);
            this.Controls.Add(this.lstArchive);
            this.Controls.Add(this.cmbModel);
            this.Controls.Add(this.lblModel);
            this.Controls.Add(this.cmbProtocol);
            this.Controls.Add(this.lblProtocol);
            this.Controls.Add(this.nudAddr);
            this.Controls.Add(this.lblAddr);
            this.Controls.Add(this.cmbBaud);
            this.Controls.Add(this.lblBaud);
            this.Controls.Add(this.cmbPort);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.mnuMain);
            this.MainMenuStrip = this.mnuMain;
            this.Name = "frmMain";
            this.Text = "Архив прибора учёта";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAddr)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip mnuMain;
        private System.Windows.Forms.ToolStripMenuItem mnuArchive;
        private System.Windows.Forms.ToolStripMenuItem mnuArchiveData;
        private System.Windows.Forms.ToolStripMenuItem mnuDateTime;
        private System.Windows.Forms.ToolStripMenuItem mnuFields;
        private System.Windows.Forms.ToolStripMenuItem mnuMCU;
        private System.Windows.Forms.ToolStripMenuItem mnuLog;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.ComboBox cmbPort;
        private System.Windows.Forms.Label lblBaud;
        private System.Windows.Forms.ComboBox cmbBaud;
        private System.Windows.Forms.Label lblAddr;
        private System.Windows.Forms.NumericUpDown nudAddr;
        private System.Windows.Forms.Label lblProtocol;
        private System.Windows.Forms.ComboBox cmbProtocol;
        private System.Windows.Forms.Label lblModel;
        private System.Windows.Forms.ComboBox cmbModel;
        private System.Windows.Forms.ListView lstArchive;
        private System.Windows.Forms.ListBox lstLog;
        private System.Windows.Forms.Timer tmrMain;
    }
}
