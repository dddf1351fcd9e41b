using System;
using System.Collections.Generic;
using System.IO.Ports;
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

		public frmMain() {
			InitializeComponent();
		}

		/// <summary>
		/// Modbus RTU CRC of the first len bytes, the one frmMCU computes, as an unsigned value.
		/// </summary>
		public static int CRC16_2(byte[] buf, int len) {
			return frmMCU.CRC16_2(buf, len) & 0xFFFF;
		}

		/// <summary>
		/// CRC-16/CCITT (polynomial 0x1021, initial value 0) over buf[start..end] inclusive.
		/// </summary>
		public static int CRC16_1(byte[] buf, int start, int end) {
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
			using (frmArchive f = new frmArchive()) f.ShowDialog(this);
		}

		private void mnuArchiveData_Click(object sender, EventArgs e) {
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
		}
	}
}
