namespace vd3 {
    partial class frmDateTime {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDateTime));
            this.dtpD = new System.Windows.Forms.DateTimePicker();
            this.btnWriteDT = new System.Windows.Forms.Button();
            this.dtpT = new System.Windows.Forms.DateTimePicker();
            this.lblD = new System.Windows.Forms.Label();
            this.lblT = new System.Windows.Forms.Label();
            this.btnReadDT = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // dtpD
            // 
            this.dtpD.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dtpD.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpD.Location = new System.Drawing.Point(133, 30);
            this.dtpD.Name = "dtpD";
            this.dtpD.Size = new System.Drawing.Size(200, 26);
            this.dtpD.TabIndex = 0;
            // 
            // btnWriteDT
            // 
            this.btnWriteDT.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnWriteDT.Location = new System.Drawing.Point(262, 222);
            this.btnWriteDT.Name = "btnWriteDT";
            this.btnWriteDT.Size = new System.Drawing.Size(110, 28);
            this.btnWriteDT.TabIndex = 1;
            this.btnWriteDT.Text = "Записать";
            this.btnWriteDT.UseVisualStyleBackColor = true;
            this.btnWriteDT.Click += new System.EventHandler(this.btnWriteDT_Click);
            // 
            // dtpT
            // 
            this.dtpT.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dtpT.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpT.Location = new System.Drawing.Point(133, 62);
            this.dtpT.Name = "dtpT";
            this.dtpT.Size = new System.Drawing.Size(200, 26);
            this.dtpT.TabIndex = 2;
            // 
            // lblD
            // 
            this.lblD.AutoSize = true;
            this.lblD.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblD.Location = new System.Drawing.Point(12, 35);
            this.lblD.Name = "lblD";
            this.lblD.Size = new System.Drawing.Size(48, 20);
            this.lblD.TabIndex = 3;
            this.lblD.Text = "Дата";
            // 
            // lblT
            // 
            this.lblT.AutoSize = true;
            this.lblT.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblT.Location = new System.Drawing.Point(12, 67);
            this.lblT.Name = "lblT";
            this.lblT.Size = new System.Drawing.Size(58, 20);
            this.lblT.TabIndex = 4;
            this.lblT.Text = "Время";
            // 
            // btnReadDT
            // 
            this.btnReadDT.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnReadDT.Location = new System.Drawing.Point(146, 222);
            this.btnReadDT.Name = "btnReadDT";
            this.btnReadDT.Size = new System.Drawing.Size(110, 28);
            this.btnReadDT.TabIndex = 5;
            this.btnReadDT.Text = "Считать";
            this.btnReadDT.UseVisualStyleBackColor = true;
            this.btnReadDT.Click += new System.EventHandler(this.btnReadDT_Click);
            // 
            // frmDateTime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 262);
            this.Controls.Add(this.btnReadDT);
            this.Controls.Add(this.lblT);
            this.Controls.Add(this.lblD);
            this.Controls.Add(this.dtpT);
            this.Controls.Add(this.btnWriteDT);
            this.Controls.Add(this.dtpD);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDateTime";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Настройка даты и времени";
            this.Load += new System.EventHandler(this.frmDateTime_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DateTimePicker dtpD;
        private System.Windows.Forms.Button btnWriteDT;
        private System.Windows.Forms.DateTimePicker dtpT;
        private System.Windows.Forms.Label lblD;
        private System.Windows.Forms.Label lblT;
        private System.Windows.Forms.Button btnReadDT;
    }
}
