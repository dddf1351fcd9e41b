using System;
using System.Windows.Forms;
using Xunit;

namespace vd3.Tests
{
	public class MainWindowTests
	{
		[Fact]
		public void MenuOpensEachDialogAndLogSwitch()
		{
			frmMain.devProtocol = 0;   // the clock dialog then needs no device
			frmMain.devName = "/nonexistent";
			using (var main = new frmMain())
			{
				main.Show();
				Assert.IsType<frmArchive>(Ui.Modal(main, () => Ui.Get<ToolStripMenuItem>(main, "mnuArchive").PerformClick()));
				Assert.IsType<frmArchive>(Ui.Modal(main, () => Ui.Get<ToolStripMenuItem>(main, "mnuArchiveData").PerformClick()));
				Assert.IsType<frmDateTime>(Ui.Modal(main, () => Ui.Get<ToolStripMenuItem>(main, "mnuDateTime").PerformClick()));
				Assert.IsType<frmFields>(Ui.Modal(main, () => Ui.Get<ToolStripMenuItem>(main, "mnuFields").PerformClick()));
				Assert.IsType<frmMCU>(Ui.Modal(main, () => Ui.Get<ToolStripMenuItem>(main, "mnuMCU").PerformClick()));
				Ui.Get<ToolStripMenuItem>(main, "mnuLog").PerformClick();
				Assert.True(frmMain.fLog);
				Ui.Get<ToolStripMenuItem>(main, "mnuLog").PerformClick();
				Assert.False(frmMain.fLog);
			}
		}

		[Fact]
		public void LogLinesReachTheMainWindow()
		{
			using (var main = new frmMain())
			{
				main.Show();
				lock (frmMain.LogString) frmMain.LogString.Add("строка журнала");
				var log = Ui.Get<ListBox>(main, "lstLog");
				Assert.True(Ui.WaitFor(() => log.Items.Contains("строка журнала")));
			}
		}

		[Fact]
		public void Checksums()
		{
			Assert.Equal(0xCDC5, frmMain.CRC16_2(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A }, 6));
			byte[] ascii = System.Text.Encoding.ASCII.GetBytes("x123456789");
			Assert.Equal(0x31C3, frmMain.CRC16_1(ascii, 1, 9));
		}
	}
}
