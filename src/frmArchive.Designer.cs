namespace vd3 {
    partial class frmArchive {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmArchive));
            this.dtpDate1 = new System.Windows.Forms.DateTimePicker();
            this.dtpDate2 = new System.Windows.Forms.DateTimePicker();
            this.lblInterval = new System.Windows.Forms.Label();
            this.lblDate1 = new System.Windows.Forms.Label();
            this.btnRequest = new System.Windows.Forms.Button();
            this.cmbTypeRequest = new System.Windows.Forms.ComboBox();
            this.lblDate2 = new System.Windows.Forms.Label();
            this.nmrHour1 = new System.Windows.Forms.NumericUpDown();
            this.nmrHour2 = new System.Windows.Forms.NumericUpDown();
            this.lblHour1 = new System.Windows.Forms.Label();
            this.lblHour2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nmrHour1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nmrHour2)).BeginInit();
            this.SuspendLayout();
            // 
            // dtpDate1
            // 
            this.dtpDate1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dtpDate1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDate1.Location = new System.Drawing.Point(150, 70);
            this.dtpDate1.Name = "dtpDate1";
            this.dtpDate1.Size = new System.Drawing.Size(100, 23);
            this.dtpDate1.TabIndex = 0;
            // 
            // dtpDate2
            // 
            this.dtpDate2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dtpDate2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDate2.Location = new System.Drawing.Point(150, 99);
            this.dtpDate2.Name = "dtpDate2";
            this.dtpDate2.Size = new System.Drawing.Size(100, 23);
            this.dtpDate2.TabIndex = 1;
            // 
            // lblInterval
            // 
            this.lblInterval.AutoSize = true;
            this.lblInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblInterval.Location = new System.Drawing.Point(77, 27);
            this.lblInterval.Name = "lblInterval";
            this.lblInterval.Size = new System.Drawing.Size(141, 20);
            this.lblInterval.TabIndex = 2;
            this.lblInterval.Text = "Интервал опроса";
            // 
            // lblDate1
            // 
            this.lblDate1.AutoSize = true;
            this.lblDate1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblDate1.Location = new System.Drawing.Point(12, 72);
            this.lblDate1.Name = "lblDate1";
            this.lblDate1.Size = new System.Drawing.Size(136, 20);
            this.lblDate1.TabIndex = 3;
            this.lblDate1.Text = "Начальная дата";
            // 
            // btnRequest
            // 
            this.btnRequest.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnRequest.Location = new System.Drawing.Point(118, 214);
            this.btnRequest.Name = "btnRequest";
            this.btnRequest.Size = new System.Drawing.Size(148, 36);
            this.btnRequest.TabIndex = 4;
            this.btnRequest.Text = "Запросить архив";
            this.btnRequest.UseVisualStyleBackColor = true;
            this.btnRequest.Click += new System.EventHandler(this.btnRequest_Click);
            // 
            // cmbTypeRequest
            // 
            this.cmbTypeRequest.DisplayMember = "1";
            this.cmbTypeRequest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTypeRequest.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cmbTypeRequest.FormattingEnabled = true;
            this.cmbTypeRequest.Items.AddRange(new object[] {
            "Месяц",
            "День",
            "Час"});
            this.cmbTypeRequest.Location = new System.Drawing.Point(224, 27);
            this.cmbTypeRequest.Name = "cmbTypeRequest";
            this.cmbTypeRequest.Size = new System.Drawing.Size(85, 24);
            this.cmbTypeRequest.TabIndex = 5;
            this.cmbTypeRequest.SelectedIndexChanged += new System.EventHandler(this.cmbTypeRequest_SelectedIndexChanged);
            // 
            // lblDate2
            // 
            this.lblDate2.AutoSize = true;
            this.lblDate2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblDate2.Location = new System.Drawing.Point(12, 102);
            this.lblDate2.Name = "lblDate2";
            this.lblDate2.Size = new System.Drawing.Size(124, 20);
            this.lblDate2.TabIndex = 6;
            this.lblDate2.Text = "Конечная дата";
            // 
            // nmrHour1
            // 
            this.nmrHour1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.nmrHour1.Location = new System.Drawing.Point(297, 69);
            this.nmrHour1.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.nmrHour1.Name = "nmrHour1";
            this.nmrHour1.Size = new System.Drawing.Size(43, 23);
            this.nmrHour1.TabIndex = 7;
            this.nmrHour1.ValueChanged += new System.EventHandler(this.nmrHour1_ValueChanged);
            // 
            // nmrHour2
            // 
            this.nmrHour2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.nmrHour2.Location = new System.Drawing.Point(297, 102);
            this.nmrHour2.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.nmrHour2.Name = "nmrHour2";
            this.nmrHour2.Size = new System.Drawing.Size(43, 23);
            this.nmrHour2.TabIndex = 8;
            this.nmrHour2.Value = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.nmrHour2.ValueChanged += new System.EventHandler(this.nmrHour2_ValueChanged);
            // 
            // lblHour1
            // 
            this.lblHour1.AutoSize = true;
            this.lblHour1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblHour1.Location = new System.Drawing.Point(264, 72);
            this.lblHour1.Name = "lblHour1";
            this.lblHour1.Size = new System.Drawing.Size(17, 20);
            this.lblHour1.TabIndex = 9;
            this.lblHour1.Text = "с";
            // 
            // lblHour2
            // 
            this.lblHour2.AutoSize = true;
            this.lblHour2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblHour2.Location = new System.Drawing.Point(264, 105);
            this.lblHour2.Name = "lblHour2";
            this.lblHour2.Size = new System.Drawing.Size(27, 20);
            this.lblHour2.TabIndex = 10;
            this.lblHour2.Text = "по";
            // 
            // frmArchive
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 262);
            this.Controls.Add(this.lblHour2);
            this.Controls.Add(this.lblHour1);
            this.Controls.Add(this.nmrHour2);
            this.Controls.Add(this.nmrHour1);
            this.Controls.Add(this.lblDate2);
            this.Controls.Add(this.cmbTypeRequest);
            this.Controls.Add(this.btnRequest);
            this.Controls.Add(this.lblDate1);
            this.Controls.Add(this.lblInterval);
            this.Controls.Add(this.dtpDate2);
            this.Controls.Add(this.dtpDate1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmArchive";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Считывание архива";
            this.Load += new System.EventHandler(this.frmArchive_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nmrHour1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nmrHour2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DateTimePicker dtpDate1;
        private System.Windows.Forms.DateTimePicker dtpDate2;
        private System.Windows.Forms.Label lblInterval;
        private System.Windows.Forms.Label lblDate1;
        private System.Windows.Forms.Button btnRequest;
        private System.Windows.Forms.ComboBox cmbTypeRequest;
        private System.Windows.Forms.Label lblDate2;
        private System.Windows.Forms.NumericUpDown nmrHour1;
        private System.Windows.Forms.NumericUpDown nmrHour2;
        private System.Windows.Forms.Label lblHour1;
        private System.Windows.Forms.Label lblHour2;
    }
}
