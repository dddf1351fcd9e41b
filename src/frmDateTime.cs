/*
 * Reads and sets a device clock over a serial port opened per exchange, using frmMain's port
 * settings, address and log. What is sent depends on frmMain.devProtocol. Protocol 1 uses an
 * 8-byte read request, on load and on the read button, and a 17-byte write frame, both checked
 * with CRC16Modbus. Protocol 0 has only a 19-byte write frame checked with CRC16Ccitt, and its
 * load just shows local time. Frames are logged in hex when fLog is on, and any other protocol
 * value only shows local time on load.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO.Ports;

namespace vd3 {
	public partial class frmDateTime : Form {
		public frmDateTime() {
			InitializeComponent();
		}

		/// <summary>
		/// Protocol 1 asks the device for its clock and fills both pickers from the reply; other
		/// values just show local time.
		/// </summary>
		private void frmDateTime_Load(object sender, EventArgs e) {
            byte[] cb = new byte[100];

			if(frmMain.devProtocol == 0) {
                dtpD.Value = DateTime.Now;
				dtpT.Value = DateTime.Now;
            }
            else if (frmMain.devProtocol == 1) {  //ASCII
                // Six request bytes plus two checksum bytes, low byte first, make the 8-byte frame
                // written below.
                cb[0] = (byte)frmMain.Addr;
				cb[1] = 3;         //Код функции
				cb[2] = 0;         //Настоящее(0) или архивное (1) время
				cb[3] = 0;         //Адрес для архивного
				cb[4] = 0;         //Количество для архивного времени. Если настоящее время то 0
				cb[5] = 3;         //Код для чтения настоящего времени
				int calc_sum = frmMain.CRC16Modbus(cb, 6);
				byte lb = (byte)calc_sum; calc_sum >>= 8;
				byte hb = (byte)calc_sum;
				cb[6] = lb;
				cb[7] = hb;

				if (frmMain.fLog) {
					string s = "";
					for(int i = 0; i < 8; i++) {
						string sh = cb[i].ToString("X");
						if(sh.Length == 1) sh = "0" + sh;
						s += sh;
					}
					frmMain.LogString.Add(DateTime.Now.ToString() + "    (Чтение даты и времени)   " + s + ".");
				}
				SerialPort DeviceConnector = new SerialPort(frmMain.devName, frmMain.devBaud, Parity.None, frmMain.devData, StopBits.One);
				DeviceConnector.Open();
				try {
					DeviceConnector.Write(cb,0,8);
					// After 300 ms the code takes whatever has arrived; an empty reply, or one of
					// 100 bytes or more, leaves local time in the pickers.
					System.Threading.Thread.Sleep(300);

					int c_buf = DeviceConnector.BytesToRead;
					if(c_buf > 0 && c_buf < 100) {
						DeviceConnector.Read(cb,0,c_buf);
						// Only a reply with 3 in cb[1] and 6 in cb[2] is parsed; anything else
						// falls back to local time.
						if(cb[1] == 3 && cb[2] == 6) {
							// Builds "20", two-digit cb[4], then cb[3] and cb[6] joined by dots,
							// e.g. 24, 3, 25 gives "2024.3.25", and leaves the reading to
							// DateTime.Parse; a parse exception is not caught here, though the
							// finally still closes the port.
							string DataString = "20" + String.Format("{0:00}",cb[4]) + "." + cb[3].ToString() + "." + cb[6].ToString();
							DateTime dt = DateTime.Parse(DataString);
							dtpD.Value = dt;

							// Hours, minutes and seconds come from cb[5], cb[8], cb[7] in that
							// order, e.g. 14, 5, 9 gives "14:5:9".
							DataString = cb[5].ToString() + ":" + cb[8].ToString() + ":" + cb[7].ToString();
							dt = DateTime.Parse(DataString);
							dtpT.Value = dt;
						}
						else {
							dtpD.Value = DateTime.Now;
							dtpT.Value = DateTime.Now;
						}
					}
					else {
						dtpD.Value = DateTime.Now;
						dtpT.Value = DateTime.Now;
					}
				}
				finally {
					DeviceConnector.Close();
				}
			}
			else {
				dtpD.Value = DateTime.Now;
				dtpT.Value = DateTime.Now;
			}
		}

		/// <summary>
		/// Repeats the load-time request on demand; only protocol 1 does anything here.
		/// </summary>
		private void btnReadDT_Click(object sender, EventArgs e) {
            byte[] cb = new byte[100];
			if(frmMain.devProtocol == 0) {


            }
			else if(frmMain.devProtocol == 1) {  //ASCII
				cb[0] = (byte)frmMain.Addr;
				cb[1] = 3;         //Код функции
				cb[2] = 0;         //Настоящее(0) или архивное (1) время
				cb[3] = 0;         //Адрес для архивного
				cb[4] = 0;         //Количество для архивного времени. Если настоящее время то 0
				cb[5] = 3;         //Код для чтения настоящего времени
				int calc_sum = frmMain.CRC16Modbus(cb, 6);
				byte lb = (byte)calc_sum; calc_sum >>= 8;
				byte hb = (byte)calc_sum;
				cb[6] = lb;
				cb[7] = hb;

				if (frmMain.fLog) {
					string s = "";
					for(int i = 0; i < 8; i++) {
						string sh = cb[i].ToString("X");
						if(sh.Length == 1) sh = "0" + sh;
						s += sh;
					}
					frmMain.LogString.Add(DateTime.Now.ToString() + "    (Чтение даты и времени)   " + s + ".");
				}
				SerialPort DeviceConnector = new SerialPort(frmMain.devName, frmMain.devBaud, Parity.None, frmMain.devData, StopBits.One);
				DeviceConnector.Open();
				try {
					DeviceConnector.Write(cb,0,8);
					System.Threading.Thread.Sleep(300);

					int c_buf = DeviceConnector.BytesToRead;
					if(c_buf > 0 && c_buf < 100) {
						DeviceConnector.Read(cb,0,c_buf);
						if(cb[1] == 3 && cb[2] == 6) {
							string DataString = "20" + String.Format("{0:00}", cb[4]) + "." + cb[3].ToString() + "." + cb[6].ToString();
							DateTime dt = DateTime.Parse(DataString);
							dtpD.Value = dt;

							DataString = cb[5].ToString() + ":" + cb[8].ToString() + ":" + cb[7].ToString();
							dt = DateTime.Parse(DataString);
							dtpT.Value = dt;
						}
						else {
							dtpD.Value = DateTime.Now;
							dtpT.Value = DateTime.Now;
						}
					}
					else {
						dtpD.Value = DateTime.Now;
						dtpT.Value = DateTime.Now;
					}
				}
				finally {
					DeviceConnector.Close();
				}
			}
			else {

			}
		}

		/// <summary>
		/// Sends the picker date and time to the device without reading any reply; the frame layout
		/// depends on devProtocol.
		/// </summary>
		private void btnWriteDT_Click(object sender, EventArgs e) {
            byte[] cb = new byte[100];
			int calc_sum;
			byte hb, lb;
			string s, sh;
			if(frmMain.devProtocol == 0) {

				//Для 59/59Т, 47Д, 61Д
				cb[0] = 0x10;     //Код команды записи
				cb[1] = 0x60;     //Код функции (параметр)
				cb[2] = (byte)frmMain.Addr;   //Адрес
				cb[3] = (byte)frmMain.Addr;   //Сетевой адрес (прибора)
				cb[4] = 0x10;     //Признак соответствия переменных полям ответа
				cb[5] = 0x01;     //001 Дата и  время      //002 Список  параметров, вызываемых нажатием кнопки "Ввод"
				//                  //003 Упр. конф.ПРИБ.    //004 Подрежим сиквентного опроса
				//                  //005 Номер архивной записи       //006 Текущее значения счетчиков прибора учета
				cb[6] = 1;        //Количество байт данных
				// "dd.MM.yy" gives two-digit fields, e.g. 25.03.24, so cb[7], cb[8], cb[9] get 24,
				// 3, 25; the dot is escaped because Regex.Split takes a pattern.
				string[] ts = Regex.Split(dtpD.Value.ToString("dd.MM.yy"), "\\.");
				cb[7] = (byte)int.Parse(ts[2]);
				cb[8] = (byte)int.Parse(ts[1]);
				cb[9] = (byte)int.Parse(ts[0]);
				// The invariant culture fixes the ':' separators, so the split yields hours,
				// minutes and seconds in that order.
				ts = Regex.Split(dtpT.Value.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), ":");
				cb[10] = (byte)int.Parse(ts[0]);
				cb[11] = (byte)int.Parse(ts[1]);
				cb[12] = (byte)int.Parse(ts[2]);

				cb[13] = 0x10;    //DLE
				cb[14] = 0x03;    //ETX

				// CRC16Ccitt gets 6 and 14 as its range arguments; its result is stored high byte
				// first, unlike the Modbus frames here, then 0x0D 0x0A close the 19-byte frame.
				calc_sum = frmMain.CRC16Ccitt(cb, 6, 14);
				lb = (byte)calc_sum; calc_sum >>= 8;
				hb = (byte)calc_sum;

				cb[15] = hb;
				cb[16] = lb;
				cb[17] = 0x0D;
				cb[18] = 0x0A;

				if (frmMain.fLog) {
					s = "";
					for(int i = 0; i < 19; i++) {
						sh = cb[i].ToString("X");
						if(sh.Length == 1) sh = "0" + sh;
						s += sh;
					}
					frmMain.LogString.Add(DateTime.Now.ToString() + "    (Запись даты и времени)   " + s + ".");
				}
				SerialPort DeviceConnector = new SerialPort(frmMain.devName, frmMain.devBaud, Parity.None, frmMain.devData, StopBits.One);
				DeviceConnector.Open();
				DeviceConnector.Write(cb, 0, 19);
				DeviceConnector.Close();
			}
			else if(frmMain.devProtocol == 1) {
				cb[0] = (byte)frmMain.Addr;
				cb[1] = 16;        //Код функции
				cb[2] = 0x00;      //Адрес для записи старший
				cb[3] = 0x0A;      //Адрес для записи младший 
				cb[4] = 0x00;      //Количество слов старший
				cb[5] = 0x04;      //Количество слов младший
				cb[6] = 0x08;      //Количество байт данных

				// The character positions assume the current culture prints the date as
				// dd.MM.yyyy, e.g. "25.03.2024" gives year 24, day 25, month 3.
				string[] ts = Regex.Split(dtpD.Value.ToString(), " ");
				string ss = ts[0];
				cb[7] = (byte)int.Parse(ss[8].ToString() + ss[9]); // год
				// The weekday byte is always 1, whatever the date.
				cb[8] = 1;                          // день недели
				cb[9] = (byte)int.Parse(ss[0].ToString() + ss[1]); // день
				cb[10] = (byte)int.Parse(ss[3].ToString() + ss[4]); // месяц
				// Splitting the full value on the space keeps the time, e.g. "25.03.2024 14:05:09"
				// leaves "14:05:09"; minutes are stored before hours, then 0xFF, then seconds.
				ts = Regex.Split(dtpT.Value.ToString(), " ");
				ts = Regex.Split(ts[1], ":");
				cb[11] = (byte)int.Parse(ts[1]); // минуты
				cb[12] = (byte)int.Parse(ts[0]); // часы
				cb[13] = 0xFF;
				cb[14] = (byte)int.Parse(ts[2]); // секунды

				// The checksum is taken over the 15 bytes cb[0] to cb[14] and appended to make the
				// 17-byte frame.
				calc_sum = frmMain.CRC16Modbus(cb, 15);
				lb = (byte)calc_sum; calc_sum >>= 8;
				hb = (byte)calc_sum;
				// The low byte of the CRC goes first, as in every Modbus RTU frame.
				cb[15] = lb;
				cb[16] = hb;

				if (frmMain.fLog) {
					s = "";
					for (int i = 0; i < 17; i++) {
						sh = cb[i].ToString("X");
						if (sh.Length == 1) sh = "0" + sh;
						s += sh;
					}
					frmMain.LogString.Add(DateTime.Now.ToString() + "    (Дата и время)   " + s + ".");
				}
				SerialPort DeviceConnector = new SerialPort(frmMain.devName, frmMain.devBaud, Parity.None, frmMain.devData, StopBits.One);
				DeviceConnector.Open();
				DeviceConnector.Write(cb, 0, 17);
				DeviceConnector.Close();
			}
			else {

			}
		}
	}
}
