using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace vd3 {
	public partial class frmMain : Form {
		// Настройки связи; диалоги читают их при каждом обмене.
		public static string devName = "COM1";
		public static int devBaud = 9600;
		public static int devData = 8;
		public static int Addr = 1;
		public static int devProtocol = 1;    // 0 - кадры DLE/ETX, 1 - Modbus RTU
		public static string TypeDevice = "333";

		// Журнал обмена: диалоги добавляют строки из своих потоков, таймер переносит их в lstLog.
		public static bool fLog = false;
		public static List<string> LogString = new List<string>();

		// Запрос архива, который заполняет frmArchive.
		public static int TypeArchiveDataRead = 0;
		public static DateTime ArchiveDT1, ArchiveDT2, ArchiveDT1zone, ArchiveDT2zone;
		public static byte YY, MM, DD, HH, Hour0, Hour1;
		public static int TypeArchive = 0;
		public static bool ReadFlag = false;
		public static bool ArchiveStart = false;
		public static bool devArchiveData = false;
		public static int ChangeList = 0;

		/// <summary>
		/// Поля таблицы архива: дата и время, статус, затем измеряемые величины в порядке их
		/// следования в записи прибора. Пустое имя завершает таблицу.
		/// </summary>
		public static Field[] fDevices = {
			new Field("Дата и время", ""),
			new Field("Статус", ""),
			new Field("T1", "°C"),
			new Field("P1", "атм"),
			new Field("Q1", "м3/ч"),
			new Field("V1", "м3"),
			new Field("M1", "т"),
			new Field("W1", "Гкал"),
			new Field("", "")
		};

		public class Field {
			public string FieldName;
			public string FieldType;
			public bool FieldVisible = true;
			public Field(string name, string type) { FieldName = name; FieldType = type; }
			public void SetFieldVisible(bool visible) { FieldVisible = visible; }
			public void SetFieldType(string type) { FieldType = type; }
		}

		/// <summary>
		/// Одна запись архива: дата и время, статус и значения полей 2… из fDevices.
		/// </summary>
		private class Record {
			public DateTime Date;
			public int Status;
			public float[] Values;
		}

		// Записи, прочитанные потоком чтения архива; таймер показывает их в lstArchive.
		private List<Record> Records = new List<Record>();
		private int ShownRecords = 0;
		private Thread ArchiveThread;

		public frmMain() {
			InitializeComponent();
		}

		/// <summary>
		/// Modbus RTU CRC of the first len bytes, the one frmMCU computes, as an unsigned value.
		/// </summary>
		public static int CRC16Modbus(byte[] buf, int len) {
			return frmMCU.CRC16Modbus(buf, len) & 0xFFFF;
		}

		/// <summary>
		/// CRC-16/CCITT (polynomial 0x1021, initial value 0) over buf[start..end] inclusive.
		/// </summary>
		public static int CRC16Ccitt(byte[] buf, int start, int end) {
			int crc = 0;
			for (int pos = start; pos <= end; pos++) {
				crc ^= buf[pos] << 8;
				for (int i = 0; i < 8; i++)
					crc = (crc & 0x8000) != 0 ? ((crc << 1) ^ 0x1021) & 0xFFFF : (crc << 1) & 0xFFFF;
			}
			return crc;
		}

		private void frmMain_Load(object sender, EventArgs e) {
			cmbPort.Items.AddRange(SerialPort.GetPortNames());
			cmbPort.Text = devName;
			cmbBaud.Text = devBaud.ToString();
			nudAddr.Value = Addr;
			cmbProtocol.SelectedIndex = devProtocol;
			cmbModel.Text = TypeDevice;
			mnuLog.Checked = fLog;
			ShowColumns();
		}

		private void cmbPort_TextChanged(object sender, EventArgs e) {
			devName = cmbPort.Text;
		}

		private void cmbBaud_SelectedIndexChanged(object sender, EventArgs e) {
			devBaud = int.Parse(cmbBaud.Text);
		}

		private void nudAddr_ValueChanged(object sender, EventArgs e) {
			Addr = (int)nudAddr.Value;
		}

		private void cmbProtocol_SelectedIndexChanged(object sender, EventArgs e) {
			devProtocol = cmbProtocol.SelectedIndex;
		}

		private void cmbModel_SelectedIndexChanged(object sender, EventArgs e) {
			TypeDevice = cmbModel.Text;
		}

		private void mnuArchive_Click(object sender, EventArgs e) {
			TypeArchiveDataRead = 0;
			devArchiveData = false;
			using (frmArchive f = new frmArchive()) f.ShowDialog(this);
		}

		private void mnuArchiveData_Click(object sender, EventArgs e) {
			TypeArchiveDataRead = 1;
			devArchiveData = true;
			using (frmArchive f = new frmArchive()) f.ShowDialog(this);
		}

		private void mnuDateTime_Click(object sender, EventArgs e) {
			using (frmDateTime f = new frmDateTime()) f.ShowDialog(this);
		}

		private void mnuFields_Click(object sender, EventArgs e) {
			using (frmFields f = new frmFields()) f.ShowDialog(this);
		}

		private void mnuMCU_Click(object sender, EventArgs e) {
			using (frmMCU f = new frmMCU()) f.ShowDialog(this);
		}

		private void mnuLog_Click(object sender, EventArgs e) {
			fLog = mnuLog.Checked;
		}

		private void tmrMain_Tick(object sender, EventArgs e) {
			string[] lines;
			lock (LogString) {
				lines = LogString.ToArray();
				LogString.RemoveRange(0, lines.Length);
			}
			lstLog.Items.AddRange(lines);

			if (ChangeList == 1) {
				ChangeList = 0;
				ShowColumns();
			}
			if (ReadFlag && (ArchiveThread == null || !ArchiveThread.IsAlive)) {
				lstArchive.Items.Clear();
				lock (Records) Records.Clear();
				ShownRecords = 0;
				ArchiveThread = new Thread(ReadArchive);
				ArchiveThread.Start();
			}
			lock (Records)
				while (ShownRecords < Records.Count) AddRow(Records[ShownRecords++]);
		}

		/// <summary>
		/// One column per visible field, "Name [unit]"; the shown rows are built again under them.
		/// </summary>
		private void ShowColumns() {
			lstArchive.Items.Clear();
			lstArchive.Columns.Clear();
			for (int i = 0; fDevices[i].FieldName != ""; i++)
				if (fDevices[i].FieldVisible)
					lstArchive.Columns.Add(i < 2 ? fDevices[i].FieldName : fDevices[i].FieldName + " [" + fDevices[i].FieldType + "]", i == 0 ? 130 : 90);
			ShownRecords = 0;
		}

		private void AddRow(Record r) {
			List<string> cells = new List<string>();
			for (int i = 0; fDevices[i].FieldName != ""; i++) {
				if (!fDevices[i].FieldVisible) continue;
				if (i == 0) cells.Add(r.Date.ToString());
				else if (i == 1) cells.Add(r.Status.ToString());
				// The device keeps heat in Gcal.
				else if (fDevices[i].FieldType == "ГДж") cells.Add((r.Values[i - 2] * 4.1868).ToString());
				else cells.Add(r.Values[i - 2].ToString());
			}
			lstArchive.Items.Add(new ListViewItem(cells.ToArray()));
		}

		/// <summary>
		/// Reads the records that frmArchive asked for, one step (hour, day or month) each, from
		/// the start in YY/MM/DD/HH up to ArchiveDT2. Unless ArchiveStart is set (frmArchive has
		/// moved the device, which steps on by itself), the device is moved to each record's date
		/// first. Runs on its own thread; stops at the first record that fails.
		/// </summary>
		private void ReadArchive() {
			byte[] cb = new byte[256];
			int n = 0;
			while (fDevices[n + 2].FieldName != "") n++;
			DateTime dt = new DateTime(2000 + YY, MM, DD == 0xFF ? 1 : DD, HH == 0xFF ? 0 : HH, 0, 0);
			DateTime end = TypeArchive == 0 ? ArchiveDT2.Date.AddHours(Hour1) : TypeArchive == 1 ? ArchiveDT2.Date : new DateTime(ArchiveDT2.Year, ArchiveDT2.Month, 1);
			SerialPort DeviceConnector = null;
			try {
				DeviceConnector = new SerialPort(devName, devBaud, Parity.None, devData, StopBits.One);
				DeviceConnector.Open();
				for (; dt <= end; dt = TypeArchive == 0 ? dt.AddHours(1) : TypeArchive == 1 ? dt.AddDays(1) : dt.AddMonths(1)) {
					if (!ArchiveStart) {
						// Function 0x10, register 0x000A, 3 words: year, 0x0A, day, month, 0xFF, hour.
						byte[] move = { (byte)Addr, 0x10, 0x00, 0x0A, 0x00, 0x03, 0x06, (byte)(dt.Year - 2000), 0x0A,
							(byte)(TypeArchive == 2 ? 0xFF : dt.Day), (byte)dt.Month, 0xFF, (byte)(TypeArchive == 0 ? dt.Hour : 0xFF) };
						Array.Copy(move, cb, move.Length);
						Exchange(DeviceConnector, cb, move.Length, "(Переход на дату записи)");
					}
					// Function 3, register 0x0100: a status word and N floats.
					byte[] read = { (byte)Addr, 0x03, 0x01, 0x00, 0x00, (byte)(1 + 2 * n) };
					Array.Copy(read, cb, read.Length);
					int c_buf = Exchange(DeviceConnector, cb, read.Length, "(Чтение записи архива)");
					if (c_buf == 0) {
						lock (LogString) LogString.Add(DateTime.Now.ToString() + "    Устройство не отвечает.");
						break;
					}
					int crc = CRC16Modbus(cb, c_buf - 2);
					if ((byte)crc != cb[c_buf - 2] || (byte)(crc >> 8) != cb[c_buf - 1] || cb[1] != 0x03 || cb[2] != 2 + 4 * n) {
						lock (LogString) LogString.Add(DateTime.Now.ToString() + "    Ошибка контрольной суммы.");
						break;
					}
					Record r = new Record { Date = dt, Status = cb[3] << 8 | cb[4], Values = new float[n] };
					Union un = new Union();
					for (int i = 0; i < n; i++) {
						un.byte2 = cb[5 + i * 4];
						un.byte1 = cb[6 + i * 4];
						un.byte4 = cb[7 + i * 4];
						un.byte3 = cb[8 + i * 4];
						r.Values[i] = un.fValue;
					}
					lock (Records) Records.Add(r);
				}
			}
			catch (Exception ex) {
				lock (LogString) LogString.Add(ex.ToString());
			}
			finally {
				if (DeviceConnector != null) DeviceConnector.Close();
			}
			ArchiveStart = false;
			ReadFlag = false;
		}

		/// <summary>
		/// Sends the first len bytes of cb with their CRC (low byte first), waits, and reads the
		/// answer over cb. Returns the number of bytes read.
		/// </summary>
		private static int Exchange(SerialPort port, byte[] cb, int len, string what) {
			int calc_sum = CRC16Modbus(cb, len);
			cb[len++] = (byte)calc_sum;
			cb[len++] = (byte)(calc_sum >> 8);
			if (fLog) lock (LogString) LogString.Add(DateTime.Now.ToString() + "    " + what + "   " + BitConverter.ToString(cb, 0, len).Replace("-", "") + ".");
			port.Write(cb, 0, len);
			Thread.Sleep(200);
			int c_buf = port.BytesToRead;
			if (c_buf > 0) {
				port.Read(cb, 0, c_buf);
				if (fLog) lock (LogString) LogString.Add(DateTime.Now.ToString() + "    (Ответ)   " + BitConverter.ToString(cb, 0, c_buf).Replace("-", "") + ".");
			}
			return c_buf;
		}
	}
}
