/*
 * Tests open the main window, ask for archives through its menus and the archive dialog, and wait
 * for the background read that frmMain starts from its timer. The rows shown are then compared
 * with the values Stub.Program computes from each record's date. xUnit shares one Device fixture
 * across the class. Because frmMain keeps its settings and field table in static fields, the tests
 * set them back themselves.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace vd3.Tests
{
	public class ArchiveTests : IClassFixture<Device>
	{
		readonly Device device;
		/// <summary>
		/// Static settings outlive each test, so every test starts on Modbus RTU at 9600 baud, the
		/// rate the stub opens, with logging off.
		/// </summary>
		public ArchiveTests(Device device) { this.device = device; frmMain.devProtocol = 1; frmMain.devBaud = 9600; frmMain.fLog = false; }

		/// <summary>The main window, started as Program.Main starts it, on the given port.</summary>
		static frmMain Start(string port)
		{
			var main = new frmMain();
			main.Show();
			// This raises TextChanged, which stores the port name in frmMain.devName for the read
			// thread to open.
			Ui.Get<ComboBox>(main, "cmbPort").Text = port;
			return main;
		}

		/// <summary>Asks for an archive from the menu item, then waits for the main window to read it.</summary>
		static ListView Request(frmMain main, string menu, string type, DateTime from, DateTime to, int hour1 = 0, int hour2 = 0)
		{
			Ui.Modal(main, () => Ui.Get<ToolStripMenuItem>(main, menu).PerformClick(), f => {
				Ui.Get<ComboBox>(f, "cmbTypeRequest").Text = type;
				Ui.Get<DateTimePicker>(f, "dtpDate1").Value = from;
				Ui.Get<DateTimePicker>(f, "dtpDate2").Value = to;
				Ui.Get<NumericUpDown>(f, "nmrHour2").Value = hour2;
				Ui.Get<NumericUpDown>(f, "nmrHour1").Value = hour1;
				Ui.Raise(f, "btnRequest_Click");
			});
			// ReadArchive clears ReadFlag only after it has closed the port, whether the read
			// succeeded, failed or threw.
			Assert.True(Ui.WaitFor(() => !frmMain.ReadFlag, 20000));
			// The timer copies new records into the list every 200 ms, so the rows added last may
			// appear a tick after ReadFlag clears.
			Ui.WaitFor(() => false, 300);   // the timer shows the last rows
			return Ui.Get<ListView>(main, "lstArchive");
		}

		/// <summary>
		/// Returns every subitem's text in column order.
		/// </summary>
		static string[] Row(ListView list, int i) => list.Items[i].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();

		/// <summary>The row the stand-in's record at t gives under the default fields.</summary>
		static string[] Expected(DateTime t) =>
			new[] { t.ToString(), "0" }.Concat(Enumerable.Range(0, 6).Select(i => Stub.Program.Value(i, t).ToString())).ToArray();

		[Fact]
		public void HourlyDailyAndMonthlyRequestsGiveOneRowPerRecord()
		{
			using (var main = Start(device.Port))
			{
				// Hours 10 to 12 of one day give three records. For example, the T1 cell at 10:00
				// is Value(0, t) = 100000 + 3·10000 + 15·100 + 10 = 131510.
				var list = Request(main, "mnuArchive", "Час", new DateTime(2024, 3, 15), new DateTime(2024, 3, 15), 10, 12);
				Assert.Equal(new[] { "Дата и время", "Статус", "T1 [°C]", "P1 [атм]", "Q1 [м3/ч]", "V1 [м3]", "M1 [т]", "W1 [Гкал]" },
					list.Columns.Cast<ColumnHeader>().Select(c => c.Text));
				Assert.Equal(3, list.Items.Count);
				for (int h = 0; h < 3; h++) Assert.Equal(Expected(new DateTime(2024, 3, 15, 10 + h, 0, 0)), Row(list, h));

				// 2024 is a leap year, so 28 Feb to 1 Mar steps through 28, 29 and 1 and gives
				// three rows.
				list = Request(main, "mnuArchive", "День", new DateTime(2024, 2, 28), new DateTime(2024, 3, 1));
				Assert.Equal(3, list.Items.Count);
				Assert.Equal(Expected(new DateTime(2024, 2, 29)), Row(list, 1));

				// Monthly reads start on the first of the month, so November through February
				// gives four rows.
				list = Request(main, "mnuArchive", "Месяц", new DateTime(2023, 11, 20), new DateTime(2024, 2, 3));
				Assert.Equal(4, list.Items.Count);
				Assert.Equal(Expected(new DateTime(2024, 1, 1)), Row(list, 2));
			}
		}

		[Fact]
		public void DataArchiveMovesOnceThenReadsOnByItself()
		{
			using (var main = Start(device.Port))
			{
				int moves = device.Count("archive moved");
				var list = Request(main, "mnuArchiveData", "Час", new DateTime(2024, 5, 1), new DateTime(2024, 5, 1), 22, 23);
				Assert.Equal(new[] { Expected(new DateTime(2024, 5, 1, 22, 0, 0)), Expected(new DateTime(2024, 5, 1, 23, 0, 0)) }, new[] { Row(list, 0), Row(list, 1) });
				// Only the first record is preceded by a move frame; after that the device
				// advances its own pointer.
				Assert.Equal(moves + 1, device.Count("archive moved"));
				Assert.False(frmMain.ArchiveStart);
			}
		}

		[Fact]
		public void NoOrFaultyAnswerIsLoggedAndStopsTheRead()
		{
			using (var silent = new Device(false))
			using (var main = Start(silent.Port))
			{
				// With no answer, Exchange returns 0, so the first record ends the read with
				// nothing listed.
				var list = Request(main, "mnuArchive", "Час", new DateTime(2024, 3, 15), new DateTime(2024, 3, 15), 0, 23);
				Assert.Empty(list.Items);
				Assert.Contains(Ui.Get<ListBox>(main, "lstLog").Items.Cast<string>(), l => l.EndsWith("Устройство не отвечает."));
				byte[] moved = Device.Crc(1, 0x10, 0x00, 0x0A, 0x00, 0x03);
				// The reply's function byte is 0x83, not 0x03, which fails the check that reports
				// a checksum error.
				silent.Answer(moved, Device.Crc(1, 0x83, 0x02));        // an exception reply to the record read
				list = Request(main, "mnuArchive", "Час", new DateTime(2024, 3, 15), new DateTime(2024, 3, 15), 0, 0);
				Assert.Empty(list.Items);
				Assert.Contains(Ui.Get<ListBox>(main, "lstLog").Items.Cast<string>(), l => l.EndsWith("Ошибка контрольной суммы."));
				silent.Answer(moved, new byte[] { 1 });                 // one byte: the read throws
				Request(main, "mnuArchive", "Час", new DateTime(2024, 3, 15), new DateTime(2024, 3, 15), 0, 0);
				Assert.False(silent.Held());
			}
		}

		[Fact]
		public void AppliedFieldsChangeColumnsAndUnits()
		{
			using (var main = Start(device.Port))
			try
			{
				var list = Request(main, "mnuArchive", "Час", new DateTime(2024, 3, 15), new DateTime(2024, 3, 15), 10, 10);
				Ui.Modal(main, () => Ui.Get<ToolStripMenuItem>(main, "mnuFields").PerformClick(), f => {
					var fields = Ui.Get<ListView>(f, "lstFields");
					fields.Items[2].Checked = false;                // T1
					fields.Items[7].Selected = true;                // W1
					Ui.Get<ComboBox>(f, "cmbFieldType").Text = "ГДж";
					Ui.Raise(f, "btnReplace_Click");
				});
				// Hiding T1 leaves seven columns. ChangeList makes the timer rebuild the columns
				// and re-add the record that was read.
				Assert.True(Ui.WaitFor(() => list.Columns.Count == 7 && list.Items.Count == 1));
				Assert.DoesNotContain("T1 [°C]", list.Columns.Cast<ColumnHeader>().Select(c => c.Text));
				Assert.Equal("W1 [ГДж]", list.Columns[6].Text);
				var t = new DateTime(2024, 3, 15, 10, 0, 0);
				// W1 is Values[5]. Its column moves to index 6 because T1 is hidden, and the ГДж
				// unit multiplies the value by 4.1868.
				Assert.Equal((Stub.Program.Value(5, t) * 4.1868).ToString(), Row(list, 0)[6]);
			}
			finally
			{
				// fDevices is shared and static, so the defaults are restored for the other tests,
				// and the next tick rebuilds the columns.
				frmMain.fDevices[2].SetFieldVisible(true);
				frmMain.fDevices[7].SetFieldType("Гкал");
				frmMain.ChangeList = 1;
			}
		}
	}
}
