// Device stand-in, not the real device: a plain metering device with a measuring unit, answering
// the program's frames on one end of a pseudo-serial pair (see stubs/start.sh). It keeps a clock,
// holding registers for the unit's 8 pages and an hourly/daily/monthly archive whose values are
// computed from each record's date. Checksums and float layout come from the program itself.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace vd3.Stub
{
	public static class Program
	{
		static readonly ushort[] Registers = new ushort[65536];
		static TimeSpan ClockOffset = TimeSpan.Zero;   // device clock = PC clock + offset
		static DateTime Pointer = new DateTime(2000, 1, 1);
		static int Step = 0;                           // 0 hour, 1 day, 2 month

		static void Main(string[] args)
		{
			SerialPort port = new SerialPort(args[0], 9600, Parity.None, 8, StopBits.One);
			port.Open();
			DateTime now = Clock();   // the unit's clock starts at the stand-in's: seconds … year in 4702…4707
			int[] clock = { now.Second, now.Minute, now.Hour, now.Day, now.Month, now.Year };
			for (int i = 0; i < 6; i++) Registers[4702 + i] = (ushort)clock[i];
			Console.WriteLine("stand-in listening on " + args[0]);
			List<byte> frame = new List<byte>();
			DateTime last = DateTime.Now;
			while (true)
			{
				int n = port.BytesToRead;
				if (n > 0)
				{
					byte[] b = new byte[n];
					port.Read(b, 0, n);
					frame.AddRange(b);
					last = DateTime.Now;
					// Frames may follow each other closely: take each one as soon as it is whole.
					for (int len = Length(frame); len > 0 && frame.Count >= len; len = Length(frame))
					{
						byte[] answer = Handle(frame.GetRange(0, len).ToArray());
						if (answer != null) port.Write(answer, 0, answer.Length);
						frame.RemoveRange(0, len);
					}
				}
				else if (frame.Count > 0 && (DateTime.Now - last).TotalMilliseconds > 20)
					frame.Clear();   // a silence ends a frame that never completed
				else Thread.Sleep(5);
			}
		}

		/// <summary>Length of the frame that starts the buffer, 0 while unknown.</summary>
		static int Length(List<byte> f)
		{
			if (f.Count < 2) return 0;
			if (f[0] == 0x10 && f[1] == 0x60) return 19;
			if (f[1] == 16) return f.Count < 7 ? 0 : 9 + f[6];
			return 8;
		}

		/// <summary>Computed archive value of field i for a record of time t.</summary>
		public static float Value(int i, DateTime t) => (i + 1) * 100000 + t.Month * 10000 + t.Day * 100 + t.Hour;

		static byte[] Handle(byte[] f)
		{
			string hex = BitConverter.ToString(f).Replace("-", "");
			if (f.Length >= 19 && f[0] == 0x10 && f[1] == 0x60)
			{
				int crc = frmMain.CRC16Ccitt(f, 6, 14);
				if (f[15] != (byte)(crc >> 8) || f[16] != (byte)crc) return Log(hex, "protocol 0: bad CRC, ignored");
				SetClock(new DateTime(2000 + f[7], f[8], f[9], f[10], f[11], f[12]));
				return Log(hex, "protocol 0: clock set to " + Clock());
			}
			int sum = frmMain.CRC16Modbus(f, f.Length - 2);
			if (f[f.Length - 2] != (byte)sum || f[f.Length - 1] != (byte)(sum >> 8)) return Log(hex, "bad CRC, ignored");
			int reg = f[2] << 8 | f[3], count = f[4] << 8 | f[5];
			List<byte> a = new List<byte> { f[0], f[1] };
			string did;
			if (f[1] == 3)
			{
				a.Add((byte)(count * 2));
				if (reg == 0 && count == 3)
				{
					DateTime c = Clock();
					a.AddRange(new byte[] { (byte)c.Month, (byte)(c.Year - 2000), (byte)c.Hour, (byte)c.Day, (byte)c.Second, (byte)c.Minute });
					did = "clock read: " + c;
				}
				else if (reg == 0x0100)
				{
					a.Add(0); a.Add(0);
					for (int i = 0; i < (count - 1) / 2; i++)
					{
						Union u = new Union { fValue = Value(i, Pointer) };
						a.AddRange(new byte[] { u.byte2, u.byte1, u.byte4, u.byte3 });
					}
					did = "archive record " + Pointer;
					Pointer = Step == 0 ? Pointer.AddHours(1) : Step == 1 ? Pointer.AddDays(1) : Pointer.AddMonths(1);
				}
				else
				{
					for (int i = 0; i < count; i++) { a.Add((byte)(Registers[reg + i] >> 8)); a.Add((byte)Registers[reg + i]); }
					did = "read " + count + " registers at " + reg;
				}
			}
			else if (f[1] == 16)
			{
				if (reg == 0x000A && count == 4)
				{
					// The program closes its port right after this write and reads no answer; a
					// closed serial port drops it, while a pty would keep it for the next read.
					SetClock(new DateTime(2000 + f[7], f[10], f[9], f[12], f[11], f[14]));
					return Log(hex, "clock set to " + Clock() + ", no answer");
				}
				else if (reg == 0x000A && count == 3)
				{
					Step = f[9] == 0xFF ? 2 : f[12] == 0xFF ? 1 : 0;
					Pointer = new DateTime(2000 + f[7], f[10], Step == 2 ? 1 : f[9], Step == 0 ? f[12] : 0, 0, 0);
					did = "archive moved to " + Pointer;
				}
				else
				{
					for (int i = 0; i < count; i++) Registers[reg + i] = (ushort)(f[7 + 2 * i] << 8 | f[8 + 2 * i]);
					did = "wrote " + count + " registers at " + reg;
				}
				a.AddRange(new byte[] { f[2], f[3], f[4], f[5] });
			}
			else return Log(hex, "function " + f[1] + " unknown, ignored");
			int crcA = frmMain.CRC16Modbus(a.ToArray(), a.Count);
			a.Add((byte)crcA); a.Add((byte)(crcA >> 8));
			Log(hex, did);
			return a.ToArray();
		}

		static DateTime Clock() => DateTime.Now + ClockOffset;

		static void SetClock(DateTime t) => ClockOffset = t - DateTime.Now;

		static byte[] Log(string frame, string what)
		{
			Console.WriteLine(frame + " -> " + what);
			return null;
		}
	}
}
