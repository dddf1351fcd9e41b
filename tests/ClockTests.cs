using System;
using System.Windows.Forms;
using Xunit;

namespace vd3.Tests
{
	public class ClockTests : IClassFixture<Device>
	{
		readonly Device device;
		/// <summary>
		/// The constructor runs before each test, so every test starts on the fixture's port at
		/// 9600 baud. The faulty-reply test then replaces devName itself.
		/// </summary>
		public ClockTests(Device device) { this.device = device; frmMain.devName = device.Port; frmMain.devBaud = 9600; }

		/// <summary>
		/// The full value goes into both pickers. Shown takes the date from one picker and the time
		/// of day from the other.
		/// </summary>
		static void Set(frmDateTime f, DateTime t)
		{
			Ui.Get<DateTimePicker>(f, "dtpD").Value = t;
			Ui.Get<DateTimePicker>(f, "dtpT").Value = t;
		}

		static DateTime Shown(frmDateTime f) =>
			Ui.Get<DateTimePicker>(f, "dtpD").Value.Date + Ui.Get<DateTimePicker>(f, "dtpT").Value.TimeOfDay;

		/// <summary>
		/// Accepts a shown time from 0 up to, but not including, 3 seconds after expected, since
		/// the device clock keeps running. For example, 14:05:09 passes for 14:05:07, while
		/// 14:05:06 fails.
		/// </summary>
		void AssertNear(DateTime expected, DateTime shown) =>
			Assert.True((shown - expected).TotalSeconds >= 0 && (shown - expected).TotalSeconds < 3, shown + " " + device + string.Join("\n", frmMain.LogString));

		[Fact]
		public void Protocol1WritesAndReadsTheDeviceClock()
		{
			frmMain.devProtocol = 1;
			var written = new DateTime(2024, 3, 15, 14, 5, 7);
			using (var f = new frmDateTime())
			{
				f.Show();
				Set(f, written);
				Ui.Raise(f, "btnWriteDT_Click");
				// Overwriting the pickers with a distant date proves that the read, not the
				// leftover values, fills them.
				Set(f, new DateTime(2020, 1, 1));
				Ui.Raise(f, "btnReadDT_Click");
				AssertNear(written, Shown(f));
			}
			// A fresh dialog checks that the value also comes back through the read made when the
			// dialog opens.
			using (var f = new frmDateTime())
			{
				f.Show();   // reads on opening
				AssertNear(written, Shown(f));
			}
		}

		[Fact]
		public void FaultyClockRepliesReleaseThePort()
		{
			frmMain.devProtocol = 1;
			// The reply is framed with its Modbus CRC, so its checksum is valid.
			byte[] month13 = Device.Crc(1, 3, 6, 13, 24, 10, 15, 0, 0);
			using (var silent = new Device(false))
			using (var f = new frmDateTime())
			{
				frmMain.devName = silent.Port;
				// Each Answer call serves its frames and then closes the far end, so it is
				// repeated before every request.
				silent.Answer(month13);
				Assert.ThrowsAny<Exception>(() => Ui.Raise(f, "frmDateTime_Load"));   // reads on opening
				// Held looks in /proc to confirm that the failed read closed the program's port.
				Assert.False(silent.Held());
				silent.Answer(month13);
				Assert.ThrowsAny<Exception>(() => Ui.Raise(f, "btnReadDT_Click"));
				Assert.False(silent.Held());
				silent.Answer(Device.Crc(1, 0x83, 0x06));               // "busy": the PC clock is shown
				// asked is taken before the read, so the PC time shown afterwards lies at or just
				// after it.
				DateTime asked = DateTime.Now;
				Ui.Raise(f, "btnReadDT_Click");
				AssertNear(asked, Shown(f));
			}
		}

		[Fact]
		public void Protocol0WriteIsReadBackWithProtocol1()
		{
			var written = new DateTime(2025, 11, 30, 23, 58, 1);
			using (var f = new frmDateTime())
			{
				frmMain.devProtocol = 0;
				f.Show();
				Set(f, written);
				Ui.Raise(f, "btnWriteDT_Click");
				// The write goes out under protocol 0 and the read under protocol 1, so the value
				// must survive both.
				frmMain.devProtocol = 1;
				Set(f, new DateTime(2020, 1, 1));
				Ui.Raise(f, "btnReadDT_Click");
				AssertNear(written, Shown(f));
			}
		}
	}
}
