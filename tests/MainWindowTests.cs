using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace vd3.Tests
{
	public class MainWindowTests : IClassFixture<Device>
	{
		readonly Device device;
		public MainWindowTests(Device device) { this.device = device; }

		[Fact]
		public void SettingsAndMenuOpenEachDialog()
		{
			frmMain.devProtocol = 1;
			frmMain.devName = device.Port;
			using (var main = new frmMain())
			{
				main.Show();
				// Setting Text alone is enough for the statics to follow, as the tuple assert
				// shows.
				Ui.Get<ComboBox>(main, "cmbBaud").Text = "19200";
				Ui.Get<NumericUpDown>(main, "nudAddr").Value = 7;
				Ui.Get<ComboBox>(main, "cmbProtocol").Text = "0";
				Ui.Get<ComboBox>(main, "cmbModel").Text = "5102.2";
				Assert.Equal((19200, 7, 0, "5102.2"), (frmMain.devBaud, frmMain.Addr, frmMain.devProtocol, frmMain.TypeDevice));
				// Back to 9600, the rate the other fixtures use, before any dialog talks to the
				// port.
				Ui.Get<ComboBox>(main, "cmbBaud").Text = "9600";
				// Modal returns the form that appeared while the click ran and then closes it, so
				// each IsType names the dialog that the item opens.
				Assert.IsType<frmArchive>(Ui.Modal(main, () => Ui.Get<ToolStripMenuItem>(main, "mnuArchive").PerformClick()));
				Assert.IsType<frmArchive>(Ui.Modal(main, () => Ui.Get<ToolStripMenuItem>(main, "mnuArchiveData").PerformClick()));
				Assert.IsType<frmDateTime>(Ui.Modal(main, () => Ui.Get<ToolStripMenuItem>(main, "mnuDateTime").PerformClick()));
				Assert.IsType<frmFields>(Ui.Modal(main, () => Ui.Get<ToolStripMenuItem>(main, "mnuFields").PerformClick()));
				Assert.IsType<frmMCU>(Ui.Modal(main, () => Ui.Get<ToolStripMenuItem>(main, "mnuMCU").PerformClick()));
				// The log item toggles: the first click turns fLog on and the second turns it off.
				Ui.Get<ToolStripMenuItem>(main, "mnuLog").PerformClick();
				Assert.True(frmMain.fLog);
				Ui.Get<ToolStripMenuItem>(main, "mnuLog").PerformClick();
				Assert.False(frmMain.fLog);
			}
		}

		[Fact]
		public void DialogFramesReachTheMainWindowLog()
		{
			frmMain.devProtocol = 1;
			frmMain.devName = device.Port;
			using (var main = new frmMain())
			{
				main.Show();
				// Logging is on only while the date dialog opens, and that dialog's read on
				// opening produces the labelled entry.
				Ui.Get<ToolStripMenuItem>(main, "mnuLog").PerformClick();
				Ui.Modal(main, () => Ui.Get<ToolStripMenuItem>(main, "mnuDateTime").PerformClick());
				Ui.Get<ToolStripMenuItem>(main, "mnuLog").PerformClick();
				var log = Ui.Get<ListBox>(main, "lstLog");
				// WaitFor pumps messages, so entries added to the list box are seen.
				Assert.True(Ui.WaitFor(() => log.Items.Cast<string>().Any(l => l.Contains("(Чтение даты и времени)"))));
			}
		}

		[Fact]
		public void Checksums()
		{
			Assert.Equal(0xCDC5, frmMain.CRC16Modbus(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A }, 6));
			// Offset 1 with length 9 skips the leading 'x', so only "123456789" is checked. Its
			// CRC-16/XMODEM check value is 0x31C3.
			byte[] ascii = System.Text.Encoding.ASCII.GetBytes("x123456789");
			Assert.Equal(0x31C3, frmMain.CRC16Ccitt(ascii, 1, 9));
		}
	}
}
