using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace vd3
{
    public partial class frmMCU : Form
    {
        public static int Index = 0;

        #region Designer
        /// <summary>
        /// Disposes the designer container, which owns tmrMCU, before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMCU));
            lstMCU = new ListView();
            clmHeadName = new ColumnHeader();
            clmHeadValue = new ColumnHeader();
            btnRead = new Button();
            btnWrite = new Button();
            cmbListPage = new ComboBox();
            tmrMCU = new System.Windows.Forms.Timer(components);
            txbValue = new TextBox();
            cmbValue = new ComboBox();
            nudValue = new NumericUpDown();
            nudValueFloat = new NumericUpDown();
            dtpValue = new DateTimePicker();
            ((System.ComponentModel.ISupportInitialize)nudValue).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudValueFloat).BeginInit();
            SuspendLayout();
            //
            // lstMCU
            //
            lstMCU.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstMCU.Columns.AddRange(new ColumnHeader[] { clmHeadName, clmHeadValue });
            lstMCU.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 204);
            lstMCU.FullRowSelect = true;
            lstMCU.GridLines = true;
            lstMCU.Location = new Point(12, 12);
            lstMCU.Name = "lstMCU";
            lstMCU.Size = new Size(810, 704);
            lstMCU.TabIndex = 0;
            lstMCU.UseCompatibleStateImageBehavior = false;
            lstMCU.View = View.Details;
            lstMCU.ColumnWidthChanging += new ColumnWidthChangingEventHandler(lstMCU_ColumnWidthChanging);
            lstMCU.MouseDoubleClick += new MouseEventHandler(lstMCU_MouseDoubleClick);
            //
            // clmHeadName
            //
            clmHeadName.Text = "Наименование параметра";
            clmHeadName.Width = 500;
            //
            // clmHeadValue
            //
            clmHeadValue.Text = "Значение";
            clmHeadValue.Width = 305;
            //
            // btnRead
            //
            btnRead.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnRead.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 204);
            btnRead.Location = new Point(12, 722);
            btnRead.Name = "btnRead";
            btnRead.Size = new Size(75, 28);
            btnRead.TabIndex = 1;
            btnRead.Text = "Чтение";
            btnRead.UseVisualStyleBackColor = true;
            btnRead.Click += new EventHandler(btnRead_Click);
            //
            // btnWrite
            //
            btnWrite.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnWrite.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 204);
            btnWrite.Location = new Point(93, 722);
            btnWrite.Name = "btnWrite";
            btnWrite.Size = new Size(75, 28);
            btnWrite.TabIndex = 2;
            btnWrite.Text = "Запись";
            btnWrite.UseVisualStyleBackColor = true;
            btnWrite.Click += new EventHandler(btnWrite_Click);
            //
            // cmbListPage
            //
            cmbListPage.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmbListPage.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbListPage.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 204);
            cmbListPage.FormattingEnabled = true;
            cmbListPage.Items.AddRange(new object[] {
                "Информация о приборе",
                "Конфигурация цифрового интерфейса",
                "Выбор газа и состав газа",
                "Пределы измеряемых параметров",
                "Конфигурация аналоговых и частотных входов",
                "Договорные уставки",
                "Конфигурация интерфейса верхнего уровня",
                "Общие уставки"});
            cmbListPage.Location = new Point(424, 722);
            cmbListPage.Name = "cmbListPage";
            cmbListPage.Size = new Size(398, 28);
            cmbListPage.TabIndex = 3;
            cmbListPage.SelectedIndexChanged += new EventHandler(cmbListPage_SelectedIndexChanged);
            //
            // tmrMCU
            //
            tmrMCU.Tick += new EventHandler(tmrMCU_Tick);
            //
            // txbValue
            //
            txbValue.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 204);
            txbValue.Location = new Point(514, 37);
            txbValue.Name = "txbValue";
            txbValue.Size = new Size(142, 26);
            txbValue.TabIndex = 4;
            txbValue.KeyPress += new KeyPressEventHandler(txbValue_KeyPress);
            txbValue.Leave += new EventHandler(txbValue_Leave);
            //
            // cmbValue
            //
            cmbValue.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbValue.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 204);
            cmbValue.FormattingEnabled = true;
            cmbValue.Location = new Point(514, 69);
            cmbValue.Name = "cmbValue";
            cmbValue.Size = new Size(142, 28);
            cmbValue.TabIndex = 5;
            cmbValue.SelectedIndexChanged += new EventHandler(cmbValue_SelectedIndexChanged);
            cmbValue.KeyPress += new KeyPressEventHandler(cmbValue_KeyPress);
            cmbValue.Leave += new EventHandler(cmbValue_Leave);
            //
            // nudValue
            //
            nudValue.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 204);
            nudValue.Location = new Point(514, 103);
            nudValue.Name = "nudValue";
            nudValue.Size = new Size(142, 26);
            nudValue.TabIndex = 6;
            nudValue.KeyPress += new KeyPressEventHandler(nudValue_KeyPress);
            nudValue.Leave += new EventHandler(nudValue_Leave);
            //
            // nudValueFloat
            //
            nudValueFloat.DecimalPlaces = 6;
            nudValueFloat.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 204);
            nudValueFloat.Location = new Point(514, 135);
            nudValueFloat.Name = "nudValueFloat";
            nudValueFloat.Size = new Size(142, 26);
            nudValueFloat.TabIndex = 7;
            nudValueFloat.KeyPress += new KeyPressEventHandler(nudValueFloat_KeyPress);
            nudValueFloat.Leave += new EventHandler(nudValueFloat_Leave);
            //
            // dtpValue
            //
            dtpValue.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 204);
            dtpValue.Format = DateTimePickerFormat.Custom;
            dtpValue.Location = new Point(514, 167);
            dtpValue.Name = "dtpValue";
            dtpValue.Size = new Size(142, 26);
            dtpValue.TabIndex = 8;
            dtpValue.Value = new DateTime(2020, 7, 3, 9, 34, 0, 0);
            dtpValue.KeyPress += new KeyPressEventHandler(dtpValue_KeyPress);
            dtpValue.Leave += new EventHandler(dtpValue_Leave);
            //
            // frmMCU
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(834, 762);
            Controls.Add(dtpValue);
            Controls.Add(nudValueFloat);
            Controls.Add(nudValue);
            Controls.Add(cmbValue);
            Controls.Add(txbValue);
            Controls.Add(cmbListPage);
            Controls.Add(btnWrite);
            Controls.Add(btnRead);
            Controls.Add(lstMCU);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(600, 300);
            Name = "frmMCU";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Параметры МВУ";
            FormClosing += new FormClosingEventHandler(frmMCU_FormClosing);
            Load += new EventHandler(frmMCU_Load);
            ((System.ComponentModel.ISupportInitialize)nudValue).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudValueFloat).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        #region ComponentsGas
        /// <summary>
        /// Component fractions and base conditions for the selected gas; one float per field.
        /// </summary>
        public class ComponentsGas
        {
            public float CO2;
            public float O2;
            public float N2;
            public float H2S;
            public float CH4;
            public float C2H6;
            public float C3H8;
            public float iC4H10;
            public float nC4H10;
            public float iC5H12;
            public float nC5H12;
            public float nC6H14;
            public float nC7H16;
            public float H2O;
            public float H2;
            public float Ar;
            public float CO;
            public float C2H4;
            public float He;
            public float C8H18;
            public float C9H20;
            public float C10H22;
            public float rN2;
            public float rCO2;
            public float rRo;
            public float Pbar;
            public float Trh;
            public float Prh;
        }
        #endregion ComponentsGas
        #region ComponentsPar
        public class ComponentsPar
        {
            public float Coefficient;
            public float Tcw;
            public float Pcw;
        }
        #endregion ComponentsPar
        #region ComponentsWater
        public class ComponentsWater
        {
            public bool RoChannel0;
            public bool RoChannel1;
            public bool RoChannel2;
            public bool RoChannel3;

            public float ConstRoChannel0;
            public float ConstRoChannel1;
            public float ConstRoChannel2;
            public float ConstRoChannel3;
        }
        #endregion ComponentsWater
        #region MCU
        /// <summary>
        /// Parameter set of one device as read from it or to be written to it, split across the
        /// table pages.
        /// </summary>
        public class MCU
        {
            #region Variable
            public byte Code;
            public string CodeMCU;
            public byte[] Number;
            public byte[] Version;
            public byte[] DateInit;
            public byte[] Status;

            public bool ChanelT, ChanelF, ChanelMD, ChanelP;

            public byte IdT, IdF, IdMD, IdP;
            public byte AdderT, AdderF, AdderMD, AdderP;
            public byte CodeSpeed, CodeParity, CodeStop;

            public byte TypeGaz;
            public ComponentsGas CompGaz;

            public byte TypePar;
            public ComponentsPar CompPar;

            public ComponentsWater CompWater;

            public float Qmin1, Qmin2, Qmin3, Qmin4;
            public float Qmax1, Qmax2, Qmax3, Qmax4;
            public float Tmin, Tmax;
            public float Pmin, Pmax;

            public int TypeChannel0, TypeChannel1, TypeChannel2, TypeChannel3;

            public float Channel0, Channel1, Channel2, Channel3;
            public float Popravka4mA_AIN0;
            public float Popravka20mA_AIN0;
            public float Popravka4mA_AIN1;
            public float Popravka20mA_AIN1;
            public float Popravka4mA_AIN2;
            public float Popravka20mA_AIN2;
            public float Popravka4mA_AIN3;
            public float Popravka20mA_AIN3;
            public float C0, C1, C2, C3;
            public float Val4mA_AIN0;
            public float Val20mA_AIN0;
            public float Val4mA_AIN1;
            public float Val20mA_AIN1;
            public float Val4mA_AIN2;
            public float Val20mA_AIN2;
            public float Val4mA_AIN3;
            public float Val20mA_AIN3;

            public bool bQ, bCalibr, bP, bT;
            public float DogQmin, DogQmax, DogT, DogP, DogQ;

            public int Protocol;
            public int Addres;
            public int Speed;
            public byte Parity;
            public byte StopBits;

            public byte Mode;
            public byte DateReport;
            public byte HourReport;

            public short[] CurrentDate;
            public byte[] ControlReset;
            #endregion Variable
            #region DefaultVar()
            /// <summary>
            /// Resets the identification arrays to zeroed buffers of fixed length (8, 6, 6 and 2
            /// bytes), clears the channel flags and IDs and sets CodeSpeed to 3. All other fields
            /// keep their values.
            /// </summary>
            public void DefaultVar()
            {
                Code = 0x00;

                Number = new byte[8];
                for (int i = 0; i < 8; i++)
                    Number[i] = 0x00;

                Version = new byte[6];
                for (int i = 0; i < 6; i++)
                    Version[i] = 0x00;

                DateInit = new byte[6];
                for (int i = 0; i < 6; i++)
                    DateInit[i] = 0x00;

                Status = new byte[2];
                for (int i = 0; i < 2; i++)
                    Status[i] = 0x00;

                ChanelT = false;
                ChanelF = false;
                ChanelMD = false;
                ChanelP = false;

                IdT = 0x00;
                IdF = 0x00;
                IdMD = 0x00;
                IdP = 0x00;

                // CodeSpeed is the only serial setting given a nonzero default here.
                CodeSpeed = 0x03;

                // CurrentDate holds six values, matching the length of DateInit.
                CurrentDate = new short[6];
                for (int i = 0; i < 6; i++)
                    CurrentDate[i] = 0x00;

                ControlReset = new byte[2];
                for (int i = 0; i < 2; i++)
                    ControlReset[i] = 0x00;
            }
            #endregion DefaultVar()
        }
        #endregion MCU
        #region Column widths
        private void lstMCU_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Column widths are fixed: every resize is cancelled and the current width is kept.
            e.Cancel = true;
            e.NewWidth = lstMCU.Columns[e.ColumnIndex].Width;
        }
        #endregion
        #region Обработка редактирования параметра
        private void nudValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case (char)13://Enter
                    // Enter only hides the editor; the value is committed by the Leave handler
                    // that follows.
                    CancelEdit = false;
                    // Handled stops the control from processing the key itself, for example with a
                    // beep.
                    e.Handled = true;
                    nudValue.Hide();
                    break;
                case (char)27://Esc
                    // Esc sets CancelEdit before hiding so that the Leave handler that follows
                    // discards the value.
                    CancelEdit = true;
                    e.Handled = true;
                    nudValue.Hide();
                    break;
            }
        }

        /// <summary>
        /// Leave fires after Enter or Esc has hidden the editor. CancelEdit decides whether the
        /// value is copied into CurrentSubItem, and a cancel is reset here so that the next edit
        /// commits by default.
        /// </summary>
        private void nudValue_Leave(object sender, EventArgs e)
        {
            nudValue.Hide();
            if (!CancelEdit)
                CurrentSubItem.Text = nudValue.Text;
            else
                CancelEdit = false;
            nudValue.Focus();
        }

        private void nudValueFloat_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case (char)13://Enter
                    CancelEdit = false;
                    e.Handled = true;
                    nudValueFloat.Hide();
                    break;
                case (char)27://Esc
                    CancelEdit = true;
                    e.Handled = true;
                    nudValueFloat.Hide();
                    break;
            }
        }

        private void nudValueFloat_Leave(object sender, EventArgs e)
        {
            nudValueFloat.Hide();
            if (!CancelEdit)
                CurrentSubItem.Text = nudValueFloat.Text;
            else
                CancelEdit = false;
            nudValueFloat.Focus();
            // Runs only on the gas composition page (index 2 of cmbListPage) and only when the
            // table has more than 10 rows, so other pages never have their last row overwritten
            // with a sum.
            if (cmbListPage.SelectedIndex == 2 && lstMCU.Items.Count > 10)
            {
                float total = 0;
                // The last row holds the total, so it is excluded from the sum; the loop also
                // starts at 1 because row 0 is the gas type.
                int end = lstMCU.Items.Count - 1;
                // For the two oil gas types the three rows before the total are also left out of
                // the sum.
                if (lstMCU.Items[0].SubItems[1].Text == "нефтяной газ (МР113)" || lstMCU.Items[0].SubItems[1].Text == "нефтяной газ (МР273)")
                    end -= 3;
                // Rows whose name is "вода" are skipped, so that fraction never counts toward the
                // total.
                for (int i = 1; i < end; i++)
                    if (lstMCU.Items[i].Text != "вода")
                        total += float.Parse(lstMCU.Items[i].SubItems[1].Text);
                // The total is written with six decimals, matching nudValueFloat.DecimalPlaces;
                // for example, fractions 90.5, 5.25 and 4.25 give "100.000000".
                lstMCU.Items[lstMCU.Items.Count - 1].SubItems[1].Text = String.Format("{0:F6}", total);
            }
        }

        private void dtpValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case (char)13://Enter
                    CancelEdit = false;
                    e.Handled = true;
                    dtpValue.Hide();
                    break;
                case (char)27://Esc
                    CancelEdit = true;
                    e.Handled = true;
                    dtpValue.Hide();
                    break;
            }
        }

        private void dtpValue_Leave(object sender, EventArgs e)
        {
            dtpValue.Hide();
            if (!CancelEdit)
                CurrentSubItem.Text = dtpValue.Text;
            else
                CancelEdit = false;
            dtpValue.Focus();
        }
        #endregion
    }
}
