using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;

namespace vd3.Tests
{
	/// <summary>
	/// A fresh pseudo-serial pair (socat) with the device stand-in from stubs/ on its far end;
	/// the program's port is Port.
	/// </summary>
	public sealed class Device : IDisposable
	{
		public readonly string Port, FarEnd;
		readonly List<string> Lines = new List<string>();
		readonly Process socat, stub;

		public Device() : this(true) { }

		/// <summary>With answering false, nothing listens on the far end.</summary>
		internal Device(bool answering)
		{
			string dir = Path.Combine(Path.GetTempPath(), "vd3-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Port = Path.Combine(dir, "A");
			FarEnd = Path.Combine(dir, "B");
			socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={Port} pty,raw,echo=0,link={FarEnd}") { UseShellExecute = false });
			for (int i = 0; i < 100 && !File.Exists(FarEnd); i++) Thread.Sleep(50);
			if (!answering) return;
			stub = Process.Start(new ProcessStartInfo("mono", $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceStub.exe")}\" {FarEnd}") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			stub.ErrorDataReceived += (s, e) => { lock (Lines) Lines.Add("ERR " + e.Data); };
			stub.BeginErrorReadLine();
			stub.OutputDataReceived += (s, e) => { lock (Lines) Lines.Add(e.Data); };
			stub.BeginOutputReadLine();
			for (int i = 0; i < 200 && !Started; i++) Thread.Sleep(50);
			if (!Started) throw new Exception("the device stand-in did not start");
		}

		bool Started => Count("stand-in listening") > 0;

		/// <summary>How many of the stand-in's lines contain what; its output arrives on another thread.</summary>
		public int Count(string what) { lock (Lines) return Lines.Count(l => l != null && l.Contains(what)); }

		/// <summary>Whether this process still holds Port open.</summary>
		public bool Held()
		{
			var find = Process.Start(new ProcessStartInfo("find", $"-L /proc/{Process.GetCurrentProcess().Id}/fd -maxdepth 1 -samefile {Port}") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			string found = find.StandardOutput.ReadToEnd();
			find.WaitForExit();
			return found.Trim() != "";
		}

		/// <summary>frame followed by its Modbus CRC, low byte first.</summary>
		public static byte[] Crc(params byte[] frame)
		{
			int crc = frmMain.CRC16Modbus(frame, frame.Length);
			return frame.Concat(new[] { (byte)crc, (byte)(crc >> 8) }).ToArray();
		}

		/// <summary>With nothing answering, answers the program's next frames in turn, as a faulty device would.</summary>
		public void Answer(params byte[][] answers)
		{
			var line = new SerialPort(FarEnd);
			line.Open();   // before the program writes, so that its frame is not taken for a stale one
			line.DiscardInBuffer();   // frames that went unanswered before
			new Thread(() => {
				try
				{
					using (line)
					{
						foreach (byte[] a in answers)
						{
							while (line.BytesToRead == 0) Thread.Sleep(5);
							Thread.Sleep(50);
							line.DiscardInBuffer();
							line.Write(a, 0, a.Length);
						}
						Thread.Sleep(500);
					}
				}
				catch { }   // the pair is gone
			}) { IsBackground = true }.Start();
		}

		public override string ToString() { lock (Lines) return string.Join("\n", Lines); }

		public void Dispose()
		{
			foreach (Process p in new[] { stub, socat }) { if (p != null) try { p.Kill(); p.WaitForExit(2000); } catch { } }
		}
	}
}
