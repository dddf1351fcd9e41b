/*
 * Exercises the unit configuration dialog the way a user would. Choosing a page starts a read,
 * cells are changed through the in-place editors that a double-click opens, and every write is
 * followed by a read-back that must show the same rows. Reads finish asynchronously: ReadTypeReady
 * ends up as page+1 or a negative error, and ReadDataReady is clear once the timer has shown the
 * result. Each of pages 0 to 7 has a test, along with Escape handling and read errors.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace vd3.Tests
{
	public class McuTests : IClassFixture<Device>
	{
		readonly Device device;
		/// <summary>
		/// Every test starts on the fixture's port. The error test later switches to a silent
		/// Device and to a missing port.
		/// </summary>
		public McuTests(Device device) { this.device = device; frmMain.devName = device.Port; }

		static ListView List(frmMCU f) => Ui.Get<ListView>(f, "lstMCU");

		/// <summary>Runs start (which starts a read) and waits until the timer has shown it.</summary>
		static int Read(frmMCU f, Action start)
		{
			// 99 is a sentinel that no read produces, so the wait cannot pass on a value left by
			// the previous read. 0 is not accepted as a result either.
			f.ReadTypeReady = 99;
			start();
			Assert.True(Ui.WaitFor(() => f.ReadTypeReady != 99 && f.ReadTypeReady != 0));
			// After the result arrives, the method waits again until ReadDataReady is clear,
			// meaning the timer has put the rows on screen.
			Thread.Sleep(50);
			Assert.True(Ui.WaitFor(() => !f.ReadDataReady));
			return f.ReadTypeReady;
		}

		static frmMCU Open()
		{
			var f = new frmMCU();
			Read(f, f.Show);
			return f;
		}

		/// <summary>Chooses the page in the page list; choosing the shown page again is "Чтение".</summary>
		static void Page(frmMCU f, int page)
		{
			var pages = Ui.Get<ComboBox>(f, "cmbListPage");
			// The result must be page+1, so page 2 gives 3. Assigning the current SelectedIndex
			// raises no change event, so the read button is pressed instead.
			Assert.Equal(page + 1, Read(f, () => { if (pages.SelectedIndex == page) Ui.Raise(f, "btnRead_Click"); else pages.SelectedIndex = page; }));
		}

		/// <summary>
		/// Double-clicks a cell (column 0 or 1) as the user does, lets set change the editor that
		/// opened, then presses key (Enter keeps, Esc drops) and leaves the editor.
		/// </summary>
		static void Edit(frmMCU f, int row, int col, Action<Control> set, char key = '\r')
		{
			var list = List(f);
			list.SelectedItems.Clear();
			list.Items[row].Selected = true;
			Rectangle r = list.Items[row].Bounds;
			// The click's x picks the column: 10 lands in column 0, and Columns[0].Width + 10
			// lands in column 1. The y value is the row's vertical middle.
			Ui.Call(f, "lstMCU_MouseDoubleClick", list, new MouseEventArgs(MouseButtons.Left, 2, col == 0 ? 10 : list.Columns[0].Width + 10, r.Top + r.Height / 2, 0));
			// Exactly one editor must be visible after the double-click, otherwise Single fails.
			Control editor = new[] { "txbValue", "cmbValue", "nudValue", "nudValueFloat", "dtpValue" }.Select(n => Ui.Get<Control>(f, n)).Single(c => c.Visible);
			set(editor);
			Ui.Call(f, editor.Name + "_KeyPress", editor, new KeyPressEventArgs(key));
			// Enter is always followed by Leave. After any other key, Leave runs only when the
			// form has set CancelEdit.
			if (key == '\r' || Ui.Get<bool>(f, "CancelEdit")) Ui.Call(f, editor.Name + "_Leave", editor, EventArgs.Empty);
		}

		static void Choose(frmMCU f, int row, int col, string item) => Edit(f, row, col, e => ((ComboBox)e).Text = item);
		static void Number(frmMCU f, int row, decimal value) => Edit(f, row, 1, e => ((NumericUpDown)e).Value = value);

		static void Write(frmMCU f)
		{
			Ui.Raise(f, "btnWrite_Click");
			// The write is finished once btnWrite is enabled again.
			Assert.True(Ui.WaitFor(() => Ui.Get<Button>(f, "btnWrite").Enabled));
		}

		/// <summary>The rows as "name = value"; numbers compare by value, as the unit keeps floats.</summary>
		static string[] Rows(frmMCU f, bool valuesOnly = false) =>
			List(f).Items.Cast<ListViewItem>().Select(i => {
				string v = i.SubItems.Count > 1 ? i.SubItems[1].Text : "";
				// Parsing as float normalises the text, so "1,500000" and "1,5" both become "1,5".
				// This way the written and read-back texts need not share a precision.
				if (float.TryParse(v, out float x)) v = x.ToString();
				return valuesOnly ? v : i.Text + " = " + v;
			}).ToArray();

		/// <summary>Writes the page as shown and reads it back from the unit.</summary>
		static void WriteAndReadBack(frmMCU f, int page, bool valuesOnly = false)
		{
			string[] shown = Rows(f, valuesOnly);
			Write(f);
			Assert.Equal(page + 1, Read(f, () => Ui.Raise(f, "btnRead_Click")));
			Assert.Equal(shown, Rows(f, valuesOnly));
		}

		static string Value(frmMCU f, int row) => List(f).Items[row].SubItems[1].Text;

		/// <summary>Page 0 with the given medium written to the unit.</summary>
		static void Medium(frmMCU f, string counter)
		{
			Page(f, 0);
			// The medium chosen on page 0 governs how page 2 is read, so it is written before that
			// page is opened.
			Choose(f, 0, 1, counter);
			Write(f);
		}

		[Fact]
		public void IdentityPage()
		{
			using (var f = Open())
			{
				Choose(f, 0, 1, "счётчик пара");
				Edit(f, 1, 1, e => e.Text = "4711");
				Edit(f, 3, 1, e => e.Text = "15.6.2021");
				WriteAndReadBack(f, 0);
				// 4711 reads back zero-padded to eight digits.
				Assert.Equal(new[] { "счётчик пара", "00004711", "15.6.2021" }, new[] { Value(f, 0), Value(f, 1), Value(f, 3) });
			}
		}

		[Fact]
		public void DigitalInterfacePageWithChannelFAndMdDevices()
		{
			using (var f = Open())
			{
				Page(f, 1);
				Choose(f, 0, 1, "19200");
				Choose(f, 1, 1, "чётность");
				Number(f, 2, 2);
				// Choosing in column 0 picks the device on that row, and Number then sets its
				// address in column 1.
				Choose(f, 3, 0, "ТПУ0304/М3-МВ");
				Number(f, 3, 11);
				Choose(f, 4, 0, "JALNENOR-1223M");
				Number(f, 4, 12);
				Choose(f, 6, 0, "ЭМИС-БАРМ");
				Number(f, 6, 14);
				WriteAndReadBack(f, 1);
				Assert.Equal("К каналу F подключен JALNENOR-1223M с адресом", List(f).Items[4].Text);
				Assert.Equal("12", Value(f, 4));

				Choose(f, 5, 0, "JALNENOR-1261");
				Number(f, 5, 13);
				WriteAndReadBack(f, 1);
				Assert.Equal("К каналу МД подключен JALNENOR-1261 с адресом", List(f).Items[5].Text);
				Assert.Equal("13", Value(f, 5));
				// Once a device is chosen for the МД channel, the channel F row reads back as "-".
				Assert.Equal("-", Value(f, 4));
			}
		}

		[Fact]
		public void MediumPageForGasMethodsSteamAndWater()
		{
			using (var f = Open())
			{
				Medium(f, "счётчик газа");
				Page(f, 2);
				Choose(f, 0, 1, "природный газ (ГОСТ 30319.3-2015)");
				// Natural gas shows 14 rows: the gas choice, 12 components and their total.
				Assert.Equal(14, List(f).Items.Count);
				// Edit runs the lambda before the next iteration, so each row gets its own row ×
				// 1.5.
				for (int row = 1; row <= 12; row++) Edit(f, row, 1, e => ((NumericUpDown)e).Value = row * 1.5m);
				// The sum of 1 to 12 is 78, and 78 × 1.5 = 117, shown with six decimals.
				Assert.Equal((Enumerable.Range(1, 12).Sum() * 1.5f).ToString("F6"), Value(f, 13));   // the total
				WriteAndReadBack(f, 2);

				Choose(f, 0, 1, "нефтяной газ (МР273)");
				// Oil gas adds rows after the components, starting with oxygen at row 13.
				Assert.Equal("кислород, мол. %", List(f).Items[13].Text);
				Edit(f, 13, 1, e => ((NumericUpDown)e).Value = 0.25m);   // O2
				Edit(f, 14, 1, e => ((NumericUpDown)e).Value = 0.75m);   // H2S
				Edit(f, 15, 1, e => ((NumericUpDown)e).Value = 9m);      // water stays out of the total
				WriteAndReadBack(f, 2);
				Assert.Equal(new[] { "0,25", "0,75", "9" }, new[] { 13, 14, 15 }.Select(r => float.Parse(Value(f, r)).ToString()));

				Choose(f, 0, 1, "насыщенный пар");
				// Saturated steam shows 4 rows, and water below shows 5.
				Assert.Equal(4, List(f).Items.Count);
				Edit(f, 1, 1, e => ((NumericUpDown)e).Value = 0.95m);
				Edit(f, 3, 1, e => ((NumericUpDown)e).Value = 101.3m);
				WriteAndReadBack(f, 2, valuesOnly: true);   // the coefficient's label carries its value
				Assert.Equal("0,950000", Value(f, 1));

				Choose(f, 0, 1, "вода");
				Assert.Equal(5, List(f).Items.Count);
				Edit(f, 2, 1, e => ((NumericUpDown)e).Value = 998.2m);
				WriteAndReadBack(f, 2);
				Assert.Equal("998,200000", Value(f, 2));
			}
		}

		[Fact]
		public void LimitsPage()
		{
			using (var f = Open())
			{
				Page(f, 3);
				// Rows 0 to 11 get 0.25, 1.25 and so on up to 11.25, so row 11 reads back as
				// 11,250000.
				for (int row = 0; row < 12; row++) Edit(f, row, 1, e => ((NumericUpDown)e).Value = row + 0.25m);
				WriteAndReadBack(f, 3);
				Assert.Equal("11,250000", Value(f, 11));
			}
		}

		[Fact]
		public void AnalogInputsPageWithRow9OnAin1()
		{
			using (var f = Open())
			{
				Page(f, 4);
				Number(f, 0, 2.5m);
				// Choosing "константа" on row 4 makes its value a number to enter. For row 9, the
				// AIN choice reads back with its label completed as AIN1.
				Choose(f, 4, 0, "константа");
				Edit(f, 4, 1, e => ((NumericUpDown)e).Value = 7.5m);
				Choose(f, 9, 0, "измеряется по входу AIN");
				Edit(f, 13, 1, e => ((NumericUpDown)e).Value = 16m);
				WriteAndReadBack(f, 4);
				Assert.Equal("Давление канала 2 измеряется по входу AIN1", List(f).Items[9].Text);
				Assert.Equal("7,500000", Value(f, 4));
			}
		}

		[Fact]
		public void AlarmsPage()
		{
			using (var f = Open())
			{
				Page(f, 5);
				Choose(f, 0, 1, "включён");
				Choose(f, 2, 1, "включён");
				Edit(f, 6, 1, e => ((NumericUpDown)e).Value = 20.5m);
				WriteAndReadBack(f, 5);
				Assert.Equal(new[] { "включён", "выключен", "включён", "20,500000" }, new[] { 0, 1, 2, 6 }.Select(r => Value(f, r)));
			}
		}

		[Fact]
		public void UpperLevelInterfacePageWithBothProtocols()
		{
			using (var f = Open())
			{
				Page(f, 6);
				Choose(f, 0, 1, "JALNENOR");
				WriteAndReadBack(f, 6);   // protocol 0 shows row 0 only
				Assert.Single(List(f).Items);

				// After switching to Modbus RTU, the page is written and read again so that this
				// protocol's rows appear before they are edited.
				Choose(f, 0, 1, "Modbus RTU");
				Write(f);
				Page(f, 6);
				Number(f, 1, 17);
				Choose(f, 2, 1, "19200");
				Choose(f, 3, 1, "не чётность");
				Number(f, 4, 2);
				WriteAndReadBack(f, 6);
				Assert.Equal(new[] { "Modbus RTU", "17", "19200", "не чётность", "2" }, Enumerable.Range(0, 5).Select(r => Value(f, r)));
			}
		}

		[Fact]
		public void GeneralSettingsPage()
		{
			using (var f = Open())
			{
				Page(f, 7);
				Choose(f, 0, 1, "включён");
				Number(f, 1, 25);
				Number(f, 2, 14);
				Edit(f, 3, 1, e => ((DateTimePicker)e).Value = new DateTime(2024, 3, 21, 14, 5, 30));
				Number(f, 6, 1);
				WriteAndReadBack(f, 7);
				// The date-time cell shows time first, then date.
				Assert.Equal(new[] { "включён", "25", "14", "14:05:30 21.03.2024" }, Enumerable.Range(0, 4).Select(r => Value(f, r)));
				Assert.Equal("1", Value(f, 6));
			}
		}

		[Fact]
		public void EscapeDropsTheEdit()
		{
			using (var f = Open())
			{
				Page(f, 3);
				string before = Value(f, 0);
				// 27 is the Escape character, which must leave the value unchanged.
				Edit(f, 0, 1, e => ((NumericUpDown)e).Value = 42m, (char)27);
				Assert.Equal(before, Value(f, 0));
				Edit(f, 0, 1, e => ((NumericUpDown)e).Value = 42m);
				Assert.Equal("42,000000", Value(f, 0));
			}
		}

		/// <summary>Reads with start and answers the message box that the timer shows.</summary>
		static void ReadFails(frmMCU f, int error, Action start)
		{
			// Uses the same sentinel as Read, but waits for the given negative code. Modal closes
			// the message box that the timer raises while the wait pumps messages, and then both
			// buttons must be usable again.
			f.ReadTypeReady = 99;
			start();
			Assert.True(Ui.WaitFor(() => f.ReadTypeReady == error));
			Assert.NotNull(Ui.Modal(f, () => Ui.WaitFor(() => !f.ReadDataReady && Ui.Get<Button>(f, "btnRead").Enabled)));
			Assert.True(Ui.Get<Button>(f, "btnWrite").Enabled);
		}

		[Fact]
		public void ReadErrorsShowTheirMessageAndReleaseTheButtons()
		{
			using (var f = Open())
			{
				Medium(f, "неопознанный тип МВУ");
				ReadFails(f, -3, () => Ui.Get<ComboBox>(f, "cmbListPage").SelectedIndex = 2);   // undefined medium
			}
			// With nothing listening, the first read gets no reply at all, and later reads get
			// only the replies that Answer provides.
			using (var silent = new Device(false))
			using (var f = new frmMCU())
			{
				frmMain.devName = silent.Port;
				ReadFails(f, -1, f.Show);                               // no answer
				silent.Answer(new byte[] { 0xFF, 0x03, 0x02, 0x00, 0x00 });   // noise on the line
				ReadFails(f, -2, () => Ui.Raise(f, "btnRead_Click"));
				silent.Answer(Device.Crc(0xFF, 0x83, 0x02));            // an exception reply
				ReadFails(f, -2, () => Ui.Raise(f, "btnRead_Click"));
				frmMain.devName = "/nonexistent";
				ReadFails(f, -4, () => Ui.Raise(f, "btnRead_Click"));  // no port
			}
		}
	}
}
