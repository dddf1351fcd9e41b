/*
 * Dialog that collects an archive interval and hands it to frmMain through static fields. The
 * combo picks hour, day or month records and shows the hour spinners only for hours; two
 * ValueChanged handlers keep those spinners in order. The request button branches on
 * frmMain.TypeArchiveDataRead. In mode 0 it only fills the fields; in mode 1 it also sends a
 * 15-byte dated frame over a serial port opened for that exchange and logs the reply. It then
 * raises frmMain's read flags and closes, relying on frmMain's port and address settings already
 * being set.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;

namespace vd3 {
	public partial class frmArchive : Form {

		public frmArchive() {
			InitializeComponent();
		}

		private void frmArchive_Load(object sender, EventArgs e) {
			// Setting Text on the drop-down list selects the "Час" item, which raises
			// SelectedIndexChanged and so shows the hour controls before the form appears.
			cmbTypeRequest.Text = "Час";
            dtpDate1.Value = DateTime.Today;
			dtpDate2.Value = DateTime.Today;
        }

		/// <summary>
		/// Whatever the mode, the click ends by setting ReadFlag, setting ArchiveStart when
		/// devArchiveData is on, and closing, so frmMain picks up the request after the dialog is
		/// gone.
		/// </summary>
		private void btnRequest_Click(object sender, EventArgs e) {
			
			if (frmMain.TypeArchiveDataRead == 0) {  //Чтение архивов
                frmMain.ArchiveDT1zone = dtpDate1.Value;    // сохранение даты, включая час! (Чтобы можно было докачаться до данных)
                frmMain.ArchiveDT2zone = dtpDate2.Value;    // сохранение даты, включая час! (Чтобы можно было докачаться до данных)
                frmMain.ArchiveDT1 = dtpDate1.Value;
                frmMain.ArchiveDT2 = dtpDate2.Value;
				// "Час" gives TypeArchive 0 with the hour range, "День" gives 1, and any other
				// text (only "Месяц" remains) gives 2; fields that do not apply to the kind are
				// filled with 0xFF.
				if (cmbTypeRequest.Text == "Час") {
					// The year goes out as one byte offset from 2000, e.g. 2024 becomes 24.
					frmMain.YY = (byte)(dtpDate1.Value.Year - 2000);
					frmMain.MM = (byte)(dtpDate1.Value.Month);
					frmMain.DD = (byte)(dtpDate1.Value.Day);
					frmMain.HH = (byte)nmrHour1.Value;
					frmMain.Hour0 = (byte)nmrHour1.Value;
					frmMain.Hour1 = (byte)nmrHour2.Value;
					frmMain.TypeArchive = 0;
				}
				else if (cmbTypeRequest.Text == "День") {
					frmMain.YY = (byte)(dtpDate1.Value.Year - 2000);
					frmMain.MM = (byte)(dtpDate1.Value.Month);
					frmMain.DD = (byte)(dtpDate1.Value.Day);
					frmMain.HH = 0xFF;
					frmMain.Hour0 = 0xFF;
					frmMain.Hour1 = 0xFF;
					frmMain.TypeArchive = 1;
				}
				else {
					frmMain.YY = (byte)(dtpDate1.Value.Year - 2000);
					frmMain.MM = (byte)(dtpDate1.Value.Month);
					frmMain.DD = 0xFF;
					frmMain.HH = 0xFF;
					frmMain.Hour0 = 0xFF;
					frmMain.Hour1 = 0xFF;
					frmMain.TypeArchive = 2;
				}
			}
			else if (frmMain.TypeArchiveDataRead == 1) {  //Чтение архива данных
                // Takes the date part as the current culture prints it, appends the chosen hour
                // and parses it back with the same culture, e.g. "25.03.2024 14:37:00" with hour 7
                // becomes "25.03.2024 7:00:00".
                string[] ts = dtpDate1.Value.ToString().Split(' ');
                string DataString = ts[0] + " " + nmrHour1.Value.ToString() + ":00:00";
                frmMain.ArchiveDT1zone = DateTime.Parse(DataString);    // сохранение даты, включая час! (Чтобы можно было докачаться до данных)

                ts = dtpDate2.Value.ToString().Split(' ');
                DataString = ts[0] + " " + nmrHour2.Value.ToString() + ":00:00";
                frmMain.ArchiveDT2zone = DateTime.Parse(DataString);    // сохранение даты, включая час! (Чтобы можно было докачаться до данных)


				frmMain.ArchiveDT1 = dtpDate1.Value;
				frmMain.ArchiveDT2 = dtpDate2.Value;
				//YY, MM, DD, HH  - дата для старта
				byte[] cb = new byte[20];

                // The port uses frmMain's name, baud rate and data bits and lives only for this
                // exchange.
                SerialPort DeviceConnector = new SerialPort(frmMain.devName, frmMain.devBaud, Parity.None, frmMain.devData, StopBits.One);
                DeviceConnector.Open();
                try {
                    cb[0] = (byte)frmMain.Addr;
                    cb[1] = 0x10;
                    cb[2] = 0x00;
                    cb[3] = 0x0A;
                    if (cmbTypeRequest.Text == "Час") {
                        frmMain.YY = (byte)(dtpDate1.Value.Year - 2000);
                        frmMain.MM = (byte)(dtpDate1.Value.Month);
                        frmMain.DD = (byte)(dtpDate1.Value.Day);
                        frmMain.HH = (byte)nmrHour1.Value;
                        frmMain.Hour0 = (byte)nmrHour1.Value;
                        frmMain.Hour1 = (byte)nmrHour2.Value;
                        frmMain.TypeArchive = 0;
                    }
                    else if (cmbTypeRequest.Text == "День") {
                        frmMain.YY = (byte)(dtpDate1.Value.Year - 2000);
                        frmMain.MM = (byte)(dtpDate1.Value.Month);
                        frmMain.DD = (byte)(dtpDate1.Value.Day);
                        frmMain.HH = 0xFF;
                        frmMain.Hour0 = 0xFF;
                        frmMain.Hour1 = 0xFF;
                        frmMain.TypeArchive = 1;
                    }
                    else {
                        frmMain.YY = (byte)(dtpDate1.Value.Year - 2000);
                        frmMain.MM = (byte)(dtpDate1.Value.Month);
                        frmMain.DD = 0xFF;
                        frmMain.HH = 0xFF;
                        frmMain.Hour0 = 0xFF;
                        frmMain.Hour1 = 0xFF;
                        frmMain.TypeArchive = 2;
                    }

                    //Установка начальных значений даты и времени
                    cb[4] = 0x00;
                    // Only YY, DD, MM and HH vary; note the day is placed before the month.
                    cb[5] = 0x03;
                    cb[6] = 0x06;
                    cb[7] = frmMain.YY;
                    cb[8] = 0x0A;
                    cb[9] = frmMain.DD;
                    cb[10] = frmMain.MM;
                    cb[11] = 0xFF;
                    cb[12] = frmMain.HH;

                    // контрольная сумма
                    int calc_sum = frmMain.CRC16Modbus(cb, 13);
                    byte lb = (byte)calc_sum;
                    calc_sum >>= 8;
                    byte hb = (byte)calc_sum;
                    cb[13] = lb;
                    cb[14] = hb;

                    if (frmMain.fLog) {
                        string s = "";
                        for (int i = 0; i < 15; i++) {
                            string sh = cb[i].ToString("X");
                            if (sh.Length == 1) sh = "0" + sh;
                            s += sh;
                        }
                        frmMain.LogString.Add(DateTime.Now.ToString() + "    (Переход на дату запроса)   " + s + ".");
                    }

                    DeviceConnector.Write(cb, 0, 15);
                    // The fixed 200 ms wait is all the time the device gets; bytes arriving later
                    // stay unread when the port closes.
                    System.Threading.Thread.Sleep(200);

                    int c_buf = DeviceConnector.BytesToRead;
                    // A reply is read only when 1 to 19 bytes wait, fitting the 20-byte buffer; it
                    // overwrites the request in cb and is only logged.
                    if (c_buf > 0 && c_buf < 20) {
                        DeviceConnector.Read(cb, 0, c_buf);

                        if (frmMain.fLog) {
                            string s = "";
                            for (int i = 0; i < c_buf; i++) {
                                string sh = cb[i].ToString("X");
                                if (sh.Length == 1) sh = "0" + sh;
                                s += sh;
                            }
                            frmMain.LogString.Add(DateTime.Now.ToString() + "    (Ответ)   " + s + ".");
                        }
                    }
                }
                finally {
                    DeviceConnector.Close();
                }
			}
            else {
            }

            frmMain.ReadFlag = true;
            if (frmMain.devArchiveData) frmMain.ArchiveStart = true;
			Close();
		}

		/// <summary>
		/// Keeps start no later than end: with the end at 10, picking 15 snaps back to 10; the
		/// reassignment raises this event again, but the check then fails, so it stops.
		/// </summary>
		private void nmrHour1_ValueChanged(object sender, EventArgs e) {
			if (nmrHour1.Value > nmrHour2.Value) nmrHour1.Value = nmrHour2.Value;
		}

		/// <summary>
		/// Same rule from the other side: the end hour is raised to the start.
		/// </summary>
		private void nmrHour2_ValueChanged(object sender, EventArgs e) {
			if (nmrHour1.Value > nmrHour2.Value) nmrHour2.Value = nmrHour1.Value;
		}

		/// <summary>
		/// Only "Час" uses Hour0 and Hour1, so only then are the spinners shown.
		/// </summary>
		private void cmbTypeRequest_SelectedIndexChanged(object sender, EventArgs e) {
			if(cmbTypeRequest.Text == "Час") {
				lblHour1.Visible = true;
				lblHour2.Visible = true;
				nmrHour1.Visible = true;
				nmrHour2.Visible = true;
			}
			else {
				lblHour1.Visible = false;
				lblHour2.Visible = false;
				nmrHour1.Visible = false;
				nmrHour2.Visible = false;
			}
		}
	}
}
