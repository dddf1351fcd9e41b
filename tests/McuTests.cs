using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace vd3.Tests
{
	public class McuTests : IClassFixture<Device>
	{
		public McuTests(Device device) { frmMain.devName = device.Port; }

		static ListView List(frmMCU f) => Ui.Get<ListView>(f, "lstMCU");

		/// <summary>Runs start (which starts a read) and waits until the timer has shown it.</summary>
		static int Read(frmMCU f, Action start)
		{
			f.ReadTypeReady = 99;
			start();
			Assert.True(Ui.WaitFor(() => f.ReadTypeReady != 99 && f.ReadTypeReady != 0));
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

		static void Page(frmMCU f, int page) => Assert.Equal(page + 1, Read(f, () => Ui.Get<ComboBox>(f, "cmbListPage").SelectedIndex = page));

		static void Write(frmMCU f)
		{
			Ui.Raise(f, "btnWrite_Click");
			Assert.True(Ui.WaitFor(() => Ui.Get<Button>(f, "btnWrite").Enabled));
		}

		static string[] Rows(frmMCU f) =>
			List(f).Items.Cast<ListViewItem>().Select(i => i.Text + " = " + (i.SubItems.Count > 1 ? i.SubItems[1].Text : "")).ToArray();

		/// <summary>Writes the page as shown and reads it back from the unit.</summary>
		static void WriteAndReadBack(frmMCU f, int page)
		{
			string[] shown = Rows(f);
			Write(f);
			Read(f, () => Ui.Raise(f, "btnRead_Click"));
			Assert.Equal(page + 1, f.ReadTypeReady);
			Assert.Equal(shown, Rows(f));
		}

		[Fact]
		public void LimitsPageWritesAndReadsBack()
		{
			using (var f = Open())
			{
				Page(f, 3);
				var items = List(f).Items;
				for (int i = 0; i < items.Count; i++) items[i].SubItems[1].Text = (i + 0.25).ToString();
				WriteAndReadBack(f, 3);
				Assert.Equal("11,25", items[11].SubItems[1].Text);
			}
		}
	}
}
