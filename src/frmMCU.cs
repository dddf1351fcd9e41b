/*
 * Reads configuration pages from a device over a serial line using Modbus RTU function 3 and
 * unpacks them into the DevMCU object. ReadFromMCU opens a new port on frmMain.devName and picks a
 * register block by Index. It sends one request framed with CRC16Modbus, waits a fixed time, then
 * reads whatever has arrived. A reply is accepted only when its CRC, function code and byte count
 * match, and its bytes are then copied into DevMCU fields. The outcome goes to ReadTypeReady and
 * ReadDataReady is raised last; page 2 depends on DevMCU.Code, which page 0 fills in.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;

namespace vd3
{
	public partial class frmMCU : System.Windows.Forms.Form
	{
		/// <summary>
		/// Serial settings used with Parity.None and StopBits.One: each byte takes 10 bit times,
		/// about 1.04 ms on the wire at 9600 baud.
		/// </summary>
		const int BAUDRATE = 9600;
		const int BITSDATA = 8;
		/// <summary>
		/// Slave address placed in the first byte of every request built below.
		/// </summary>
		const int ADDRESS = 0xff;
		const int READ_HOLDING_REGISTERS = 3;
		const int WRITE_MULTIPLE_REGISTERS = 16;
		/// <summary>
		/// Result codes stored in ReadTypeReady: negatives are failures, PORT_BUSY marks a read in
		/// progress, and a successful page sets 1 to 8, its Index plus one.
		/// </summary>
		const int OPEN_PORT_ERROR = -4;
		const int DATA_NOT_DEFINE = -3;
		const int CRC_ERROR = -2;
		const int DEVICE_NOT_ANSWE = -1;
		const int PORT_BUSY = 0;

		/// <summary>
		/// ReadFromMCU holds this at PORT_BUSY during the exchange and then sets a page result or
		/// error code, so it is only meaningful once ReadDataReady is true.
		/// </summary>
		public int ReadTypeReady = 0;
		public int WriteTypeReady = 0;
		/// <summary>
		/// ReadFromMCU sets this true at the end but never back to false, so anything waiting on it
		/// has to clear it before starting another read.
		/// </summary>
		public bool ReadDataReady = false;
		public bool WriteDataReady = false;
		private MCU DevMCU;
		private System.Windows.Forms.ListViewItem CurrentItem = null;
		private System.Windows.Forms.ListViewItem.ListViewSubItem CurrentSubItem = null;
		private bool CancelEdit = false;

		private System.Windows.Forms.ListView lstMCU;
		private System.Windows.Forms.Button btnRead;
		private System.Windows.Forms.Button btnWrite;
		private System.Windows.Forms.ComboBox cmbListPage;
		private System.Windows.Forms.Timer tmrMCU;
		private System.Windows.Forms.ColumnHeader clmHeadName;
		private System.Windows.Forms.ColumnHeader clmHeadValue;
		private System.Windows.Forms.TextBox txbValue;
		private System.Windows.Forms.ComboBox cmbValue;
		private System.Windows.Forms.NumericUpDown nudValue;
		private System.Windows.Forms.NumericUpDown nudValueFloat;
		private System.Windows.Forms.DateTimePicker dtpValue;
		private IContainer components = null;
		public frmMCU()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Computes the Modbus CRC-16 over the first L bytes of Buf: start at 0xFFFF, XOR in each
		/// byte, then shift right eight times, XORing 0xA001 whenever the bit shifted out was 1.
		/// The cast to Int16 makes values above 0x7FFF negative, but callers only take (byte)crc
		/// and (byte)(crc &gt;&gt; 8), which still give the low and high byte. Example: for 01 03
		/// 00 00 00 01 the CRC is 0x0A84, sent as 84 0A. With L = 0 the result is 0xFFFF, which is
		/// -1.
		/// </summary>
		public static Int16 CRC16Modbus(Byte[] Buf, int L)
		{
			var crc = 0xFFFF;
			for (var pos = 0; pos < L; pos++)
			{
				crc ^= Buf[pos];
				for (var i = 8; i != 0; i--)
					if ((crc & 0x0001) != 0)
					{
						crc >>= 1;
						crc ^= 0xA001;
					}
					else
						crc >>= 1;
			}
			return (Int16)crc;
		}
		/// <summary>
		/// Performs one request and response exchange for the page chosen by Index and records the
		/// outcome in ReadTypeReady and DevMCU. Every case repeats the same steps: build a six-byte
		/// request, append the CRC low byte first, write it, sleep, take whatever BytesToRead
		/// reports in one Read, verify, then unpack. Register k of a reply occupies Buf[3 + 2k]
		/// (high byte) and Buf[4 + 2k] (low byte), after the address, function and byte-count
		/// bytes.
		/// </summary>
		private void ReadFromMCU()
		{
			// Holds the request first and is then overwritten by the reply. The longest reply
			// expected (57 registers) is 3 + 114 + 2 = 119 bytes.
			Byte[] Buf = new Byte[250]; int Len = 0;
			int Adr, Num;
			Int16 CRC;
			// Scratch value that turns four reply bytes into one float through its byte fields and
			// fValue; reused for every float in every case.
			Union un;
			un = new Union();
			SerialPort DevPort = null;

			try
			{
				// Set before anything can fail; any exception below turns it into OPEN_PORT_ERROR,
				// whichever step threw.
				ReadTypeReady = PORT_BUSY;
				// A new port is opened and closed on each call, so nothing carries over between
				// pages. An Index outside 0 to 7 matches no case and leaves ReadTypeReady at
				// PORT_BUSY.
				DevPort = new SerialPort(frmMain.devName, BAUDRATE, Parity.None, BITSDATA, StopBits.One);
				DevPort.Open();
				switch (Index)
				{
					case 0:
						// Page 0: 12 registers from 4000 (0x0FA0), so the request is FF 03 0F A0
						// 00 0C plus two CRC bytes, with Len ending at 8.
						Adr = 4000; Num = 12;
						Buf[Len++] = ADDRESS;
						Buf[Len++] = READ_HOLDING_REGISTERS;
						Buf[Len++] = (byte)(Adr >> 8);
						Buf[Len++] = (byte)(Adr);
						Buf[Len++] = (byte)(Num >> 8);
						Buf[Len++] = (byte)(Num);
						CRC = CRC16Modbus(Buf, Len);
						Buf[Len++] = (byte)(CRC);
						Buf[Len++] = (byte)(CRC >> 8);
						DevPort.Write(Buf, 0, Len);
						// Fixed wait rather than reading until a full frame arrives; the 29-byte
						// reply takes about 30 ms. Bytes arriving after the wait are not read, and
						// a partial reply fails the checks below as CRC_ERROR.
						Thread.Sleep(200);
						// Len is reused: from here on it counts received bytes, not request bytes.
						Len = DevPort.BytesToRead;
						if (Len > 0)
						{
							DevPort.Read(Buf, 0, Len);
							// The last two received bytes hold the CRC. The check only runs when
							// Len is above zero. A one-byte reply would make the index Len - 2
							// negative and throw, which ends up in the catch block. A reply that is
							// not the registers asked for, such as an exception reply (function
							// 0x83), is reported as CRC_ERROR too.
							CRC = CRC16Modbus(Buf, Len - 2);
							if ((byte)(CRC) == Buf[Len - 2] && (byte)(CRC >> 8) == Buf[Len - 1] && Buf[1] == READ_HOLDING_REGISTERS && Buf[2] == Num * 2)
							{
								// Code is the low byte of register 0 and later decides how page 2
								// is read. The multi-byte fields take registers 1 to 11 low byte
								// first: Number[0] = Buf[6] and Number[1] = Buf[5], both from
								// register 1.
								DevMCU.Code = Buf[4];
								for (int i = 0; i < 4; i++)
								{
									DevMCU.Number[2 * i] = Buf[6 + 2 * i];
									DevMCU.Number[2 * i + 1] = Buf[5 + 2 * i];
								}
								for (int i = 0; i < 3; i++)
								{
									DevMCU.Version[2 * i] = Buf[14 + 2 * i];
									DevMCU.Version[2 * i + 1] = Buf[13 + 2 * i];
								}
								for (int i = 0; i < 3; i++)
								{
									DevMCU.DateInit[2 * i] = Buf[20 + 2 * i];
									DevMCU.DateInit[2 * i + 1] = Buf[19 + 2 * i];
								}
								// Register 11 (Buf[25], Buf[26]) is the last data register; the
								// reply CRC sits at Buf[27] and Buf[28].
								DevMCU.Status[0] = Buf[26];
								DevMCU.Status[1] = Buf[25];
								ReadTypeReady = 1;
							}
							else
							{
								ReadTypeReady = CRC_ERROR;
							}
						}
						else
						{
							ReadTypeReady = DEVICE_NOT_ANSWE;
						}
						break;
					case 1:
						// Page 1: 8 registers from 4100, a 21-byte reply. Here each data byte is
						// its own field rather than each register, and Buf[15] is not used.
						Adr = 4100; Num = 8;
						Buf[Len++] = ADDRESS;
						Buf[Len++] = READ_HOLDING_REGISTERS;
						Buf[Len++] = (byte)(Adr >> 8);
						Buf[Len++] = (byte)(Adr);
						Buf[Len++] = (byte)(Num >> 8);
						Buf[Len++] = (byte)(Num);
						CRC = CRC16Modbus(Buf, Len);
						Buf[Len++] = (byte)(CRC);
						Buf[Len++] = (byte)(CRC >> 8);
						DevPort.Write(Buf, 0, Len);
						Thread.Sleep(200);
						Len = DevPort.BytesToRead;
						if (Len > 0)
						{
							DevPort.Read(Buf, 0, Len);
							CRC = CRC16Modbus(Buf, Len - 2);
							if ((byte)(CRC) == Buf[Len - 2] && (byte)(CRC >> 8) == Buf[Len - 1] && Buf[1] == READ_HOLDING_REGISTERS && Buf[2] == Num * 2)
							{
								// A flag is true only for the exact value 1; any other byte reads
								// as false.
								if (Buf[3] == 1) DevMCU.ChanelT = true; else DevMCU.ChanelT = false;
								if (Buf[4] == 1) DevMCU.ChanelF = true; else DevMCU.ChanelF = false;
								if (Buf[5] == 1) DevMCU.ChanelMD = true; else DevMCU.ChanelMD = false;
								if (Buf[6] == 1) DevMCU.ChanelP = true; else DevMCU.ChanelP = false;
								// Ids are updated only for enabled channels, so a disabled channel
								// keeps whatever Id DevMCU already held.
								if (DevMCU.ChanelT) DevMCU.IdT = Buf[7];
								if (DevMCU.ChanelF) DevMCU.IdF = Buf[8];
								if (DevMCU.ChanelMD) DevMCU.IdMD = Buf[9];
								if (DevMCU.ChanelP) DevMCU.IdP = Buf[10];

								DevMCU.AdderT = Buf[11];
								DevMCU.AdderF = Buf[12];
								DevMCU.AdderMD = Buf[13];
								DevMCU.AdderP = Buf[14];

								DevMCU.CodeSpeed = Buf[16];
								DevMCU.CodeParity = Buf[18];
								// The stop code is the received byte plus one, so a device value
								// of 0 is stored as 1.
								DevMCU.CodeStop = (byte)(Buf[17] + 1);
								ReadTypeReady = 2;
							}
							else
							{
								ReadTypeReady = CRC_ERROR;
							}
						}
						else
						{
							ReadTypeReady = DEVICE_NOT_ANSWE;
						}
						break;
					case 2:
						// The register count depends on DevMCU.Code from page 0: 1 gives 10
						// registers, 2 gives 57, 3 gives 7. Any other Code sends nothing and
						// reports DATA_NOT_DEFINE, so page 0 must be read first for this page to
						// follow the device's current Code.
						Adr = 4200;
						if (DevMCU.Code == 1) Num = 10;
						else if (DevMCU.Code == 2) Num = 57;
						else if (DevMCU.Code == 3) Num = 7;
						else Num = 0;
						
						if (Num > 0)
						{
							Buf[Len++] = ADDRESS;
							Buf[Len++] = READ_HOLDING_REGISTERS;
							Buf[Len++] = (byte)(Adr >> 8);
							Buf[Len++] = (byte)(Adr);
							Buf[Len++] = (byte)(Num >> 8);
							Buf[Len++] = (byte)(Num);
							CRC = CRC16Modbus(Buf, Len);
							Buf[Len++] = (byte)(CRC);
							Buf[Len++] = (byte)(CRC >> 8);
							DevPort.Write(Buf, 0, Len);
							// Longer wait for the longest reply: with Code 2 the frame is 119
							// bytes, about 124 ms at 10 bit times per byte.
							Thread.Sleep(300);
							Len = DevPort.BytesToRead;
							if (Len > 0)
							{
								DevPort.Read(Buf, 0, Len);
								CRC = CRC16Modbus(Buf, Len - 2);
								if ((byte)(CRC) == Buf[Len - 2] && (byte)(CRC >> 8) == Buf[Len - 1] && Buf[1] == READ_HOLDING_REGISTERS && Buf[2] == Num * 2)
								{
									if (DevMCU.Code == 2)
									{
										// A new object replaces any earlier DevMCU.CompGaz before
										// the 28 floats are filled in.
										DevMCU.CompGaz = new ComponentsGas();
										DevMCU.TypeGaz = Buf[4];
										// Float i spans Buf[5 + 4i] to Buf[8 + 4i], after the type
										// byte at Buf[4]. The last one ends at Buf[116], the final
										// byte of the 114-byte payload.
										for (int i = 0; i < 28; i++)
										{
											un.byte2 = Buf[5 + (i * 4)];
											un.byte1 = Buf[6 + (i * 4)];
											un.byte4 = Buf[7 + (i * 4)];
											un.byte3 = Buf[8 + (i * 4)];
											switch (i)
											{
												case 0:	DevMCU.CompGaz.CO2 = un.fValue; break;
												case 1: DevMCU.CompGaz.O2 = un.fValue; break;
												case 2: DevMCU.CompGaz.N2 = un.fValue; break;
												case 3: DevMCU.CompGaz.H2S = un.fValue; break;
												case 4: DevMCU.CompGaz.CH4 = un.fValue; break;
												case 5: DevMCU.CompGaz.C2H6 = un.fValue; break;
												case 6: DevMCU.CompGaz.C3H8 = un.fValue; break;
												case 7: DevMCU.CompGaz.iC4H10 = un.fValue; break;
												case 8: DevMCU.CompGaz.nC4H10 = un.fValue; break;
												case 9: DevMCU.CompGaz.iC5H12 = un.fValue; break;
												case 10: DevMCU.CompGaz.nC5H12 = un.fValue; break;
												case 11: DevMCU.CompGaz.nC6H14 = un.fValue; break;
												case 12: DevMCU.CompGaz.nC7H16 = un.fValue; break;
												case 13: DevMCU.CompGaz.H2O = un.fValue; break;
												case 14: DevMCU.CompGaz.H2 = un.fValue; break;
												case 15: DevMCU.CompGaz.Ar = un.fValue; break;
												case 16: DevMCU.CompGaz.CO = un.fValue; break;
												case 17: DevMCU.CompGaz.C2H4 = un.fValue; break;
												case 18: DevMCU.CompGaz.He = un.fValue; break;
												case 19: DevMCU.CompGaz.C8H18 = un.fValue; break;
												case 20: DevMCU.CompGaz.C9H20 = un.fValue; break;
												case 21: DevMCU.CompGaz.C10H22 = un.fValue; break;
												case 22: DevMCU.CompGaz.rRo = un.fValue; break;
												case 23: DevMCU.CompGaz.rN2 = un.fValue; break;
												case 24: DevMCU.CompGaz.rCO2 = un.fValue; break;
												case 25: DevMCU.CompGaz.Pbar = un.fValue; break;
												case 26: DevMCU.CompGaz.Trh = un.fValue; break;
												case 27: DevMCU.CompGaz.Prh = un.fValue; break;
											}
										}
									}
									else if(DevMCU.Code==3)
									{
										DevMCU.CompPar = new ComponentsPar();
										// The Code 3 payload is 14 bytes: the type byte at Buf[4],
										// then three floats in Buf[5] to Buf[16].
										DevMCU.TypePar = Buf[4];
										for (int i = 0; i < 3; i++)
										{
											un.byte2 = Buf[5 + (i * 4)];
											un.byte1 = Buf[6 + (i * 4)];
											un.byte4 = Buf[7 + (i * 4)];
											un.byte3 = Buf[8 + (i * 4)];
											switch(i)
											{
												case 0:	DevMCU.CompPar.Coefficient = un.fValue; break;
												case 1: DevMCU.CompPar.Tcw = un.fValue; break;
												case 2: DevMCU.CompPar.Pcw = un.fValue; break;
											}
										}
									}
									else
									{
										// Reached only for Code 1, since the request is skipped
										// when Num is 0. Flags sit in Buf[3] to Buf[6] for
										// channels 1, 0, 3, 2 in that order, then four floats in
										// Buf[7] to Buf[22] for channels 0 to 3.
										DevMCU.CompWater = new ComponentsWater();
										if (Buf[3] == 1) DevMCU.CompWater.RoChannel1 = true; else DevMCU.CompWater.RoChannel1 = false;
										if (Buf[4] == 1) DevMCU.CompWater.RoChannel0 = true; else DevMCU.CompWater.RoChannel0 = false;
										if (Buf[5] == 1) DevMCU.CompWater.RoChannel3 = true; else DevMCU.CompWater.RoChannel3 = false;
										if (Buf[6] == 1) DevMCU.CompWater.RoChannel2 = true; else DevMCU.CompWater.RoChannel2 = false;
										for (int i = 0; i < 4; i++)
										{
											un.byte2 = Buf[7 + (i * 4)];
											un.byte1 = Buf[8 + (i * 4)];
											un.byte4 = Buf[9 + (i * 4)];
											un.byte3 = Buf[10 + (i * 4)];
											switch (i)
											{
												case 0: DevMCU.CompWater.ConstRoChannel0 = un.fValue; break;
												case 1: DevMCU.CompWater.ConstRoChannel1 = un.fValue; break;
												case 2: DevMCU.CompWater.ConstRoChannel2 = un.fValue; break;
												case 3: DevMCU.CompWater.ConstRoChannel3 = un.fValue; break;
											}
										}										
									}
									ReadTypeReady = 3;
								}
								else
								{
									ReadTypeReady = CRC_ERROR;
								}
							}
							else
							{
								ReadTypeReady = DEVICE_NOT_ANSWE;
							}
						}
						else ReadTypeReady = DATA_NOT_DEFINE;
						break;
					case 3:
							// Page 3: 24 registers hold 12 floats back to back, starting right at
							// Buf[3] with no leading byte fields.
							Adr = 4300; Num = 24;
							Buf[Len++] = ADDRESS;
							Buf[Len++] = READ_HOLDING_REGISTERS;
							Buf[Len++] = (byte)(Adr >> 8);
							Buf[Len++] = (byte)(Adr);
							Buf[Len++] = (byte)(Num >> 8);
							Buf[Len++] = (byte)(Num);
							CRC = CRC16Modbus(Buf, Len);
							Buf[Len++] = (byte)(CRC);
							Buf[Len++] = (byte)(CRC >> 8);
							DevPort.Write(Buf, 0, Len);
							Thread.Sleep(200);
							Len = DevPort.BytesToRead;
							if (Len > 0)
							{
								DevPort.Read(Buf, 0, Len);
								CRC = CRC16Modbus(Buf, Len - 2);
								if ((byte)(CRC) == Buf[Len - 2] && (byte)(CRC >> 8) == Buf[Len - 1] && Buf[1] == READ_HOLDING_REGISTERS && Buf[2] == Num * 2)
								{
									for (int i = 0; i < 12; i++)
									{
										un.byte2 = Buf[3 + (i * 4)];
										un.byte1 = Buf[4 + (i * 4)];
										un.byte4 = Buf[5 + (i * 4)];
										un.byte3 = Buf[6 + (i * 4)];
										switch (i)
										{
											case 0: DevMCU.Qmin1 = un.fValue; break;
											case 1: DevMCU.Qmin2 = un.fValue; break;
											case 2: DevMCU.Qmin3 = un.fValue; break;
											case 3: DevMCU.Qmin4 = un.fValue; break;
											case 4: DevMCU.Qmax1 = un.fValue; break;
											case 5: DevMCU.Qmax2 = un.fValue; break;
											case 6: DevMCU.Qmax3 = un.fValue; break;
											case 7: DevMCU.Qmax4 = un.fValue; break;
											case 8: DevMCU.Tmin = un.fValue; break;
											case 9: DevMCU.Tmax = un.fValue; break;
											case 10: DevMCU.Pmin = un.fValue; break;
											case 11: DevMCU.Pmax = un.fValue; break;
										}
									}
									ReadTypeReady = 4;
								}
								else
								{
									ReadTypeReady = CRC_ERROR;
								}
							}
							else
							{
								ReadTypeReady = DEVICE_NOT_ANSWE;
							}
						break;
					case 4:
							// Page 4: 50 registers, a 105-byte reply. Four channel type bytes for
							// channels 1, 0, 3, 2 come first, then 24 floats in Buf[7] to
							// Buf[102].
							Adr = 4400; Num = 50;
							Buf[Len++] = ADDRESS;
							Buf[Len++] = READ_HOLDING_REGISTERS;
							Buf[Len++] = (byte)(Adr >> 8);
							Buf[Len++] = (byte)(Adr);
							Buf[Len++] = (byte)(Num >> 8);
							Buf[Len++] = (byte)(Num);
							CRC = CRC16Modbus(Buf, Len);
							Buf[Len++] = (byte)(CRC);
							Buf[Len++] = (byte)(CRC >> 8);
							DevPort.Write(Buf, 0, Len);
							Thread.Sleep(200);
							Len = DevPort.BytesToRead;
							if (Len > 0)
							{
								DevPort.Read(Buf, 0, Len);
								CRC = CRC16Modbus(Buf, Len - 2);
								if ((byte)(CRC) == Buf[Len - 2] && (byte)(CRC >> 8) == Buf[Len - 1] && Buf[1] == READ_HOLDING_REGISTERS && Buf[2] == Num * 2)
								{
									DevMCU.TypeChannel1 = Buf[3];
									DevMCU.TypeChannel0 = Buf[4];
									DevMCU.TypeChannel3 = Buf[5];
									DevMCU.TypeChannel2 = Buf[6];
									for (int i = 0; i < 24; i++)
									{
										un.byte2 = Buf[7 + (i * 4)];
										un.byte1 = Buf[8 + (i * 4)];
										un.byte4 = Buf[9 + (i * 4)];
										un.byte3 = Buf[10 + (i * 4)];
										switch (i)
										{
											case 0: DevMCU.Channel0 = un.fValue; break;
											case 1: DevMCU.Channel1 = un.fValue; break;
											case 2: DevMCU.Channel2 = un.fValue; break;
											case 3: DevMCU.Channel3 = un.fValue; break;
											case 4: DevMCU.Popravka4mA_AIN0 = un.fValue; break;
											case 5: DevMCU.Popravka20mA_AIN0 = un.fValue; break;
											case 6: DevMCU.Popravka4mA_AIN1 = un.fValue; break;
											case 7: DevMCU.Popravka20mA_AIN1 = un.fValue; break;
											case 8: DevMCU.Popravka4mA_AIN2 = un.fValue; break;
											case 9: DevMCU.Popravka20mA_AIN2 = un.fValue; break;
											case 10: DevMCU.Popravka4mA_AIN3 = un.fValue; break;
											case 11: DevMCU.Popravka20mA_AIN3 = un.fValue; break;
											case 12: DevMCU.C0 = un.fValue; break;
											case 13: DevMCU.C1 = un.fValue; break;
											case 14: DevMCU.C2 = un.fValue; break;
											case 15: DevMCU.C3 = un.fValue; break;
											case 16: DevMCU.Val4mA_AIN0 = un.fValue; break;
											case 17: DevMCU.Val20mA_AIN0 = un.fValue; break;
											case 18: DevMCU.Val4mA_AIN1 = un.fValue; break;
											case 19: DevMCU.Val20mA_AIN1 = un.fValue; break;
											case 20: DevMCU.Val4mA_AIN2 = un.fValue; break;
											case 21: DevMCU.Val20mA_AIN2 = un.fValue; break;
											case 22: DevMCU.Val4mA_AIN3 = un.fValue; break;
											case 23: DevMCU.Val20mA_AIN3 = un.fValue; break;
											
										}
									}
									ReadTypeReady = 5;
								}
								else
								{
									ReadTypeReady = CRC_ERROR;
								}
							}
							else
							{
								ReadTypeReady = DEVICE_NOT_ANSWE;
							}
						break;
					case 5:
						// Page 5: four flag bytes, then five floats in Buf[7] to Buf[26], which
						// fills the 24-byte payload exactly.
						Adr = 4500; Num = 12;
						Buf[Len++] = ADDRESS;
						Buf[Len++] = READ_HOLDING_REGISTERS;
						Buf[Len++] = (byte)(Adr >> 8);
						Buf[Len++] = (byte)(Adr);
						Buf[Len++] = (byte)(Num >> 8);
						Buf[Len++] = (byte)(Num);
						CRC = CRC16Modbus(Buf, Len);
						Buf[Len++] = (byte)(CRC);
						Buf[Len++] = (byte)(CRC >> 8);
						DevPort.Write(Buf, 0, Len);
						Thread.Sleep(200);
						Len = DevPort.BytesToRead;
						if (Len > 0)
						{
							DevPort.Read(Buf, 0, Len);
							CRC = CRC16Modbus(Buf, Len - 2);
							if ((byte)(CRC) == Buf[Len - 2] && (byte)(CRC >> 8) == Buf[Len - 1] && Buf[1] == READ_HOLDING_REGISTERS && Buf[2] == Num * 2)
							{
								if (Buf[3] == 1) DevMCU.bQ = true; else DevMCU.bQ = false;
								if (Buf[4] == 1) DevMCU.bCalibr = true; else DevMCU.bCalibr = false;
								if (Buf[5] == 1) DevMCU.bP = true; else DevMCU.bP = false;
								if (Buf[6] == 1) DevMCU.bT = true; else DevMCU.bT = false;
								for (int i = 0; i < 5; i++)
								{
									un.byte2 = Buf[7 + (i * 4)];
									un.byte1 = Buf[8 + (i * 4)];
									un.byte4 = Buf[9 + (i * 4)];
									un.byte3 = Buf[10 + (i * 4)];
									switch (i)
									{
										case 0: DevMCU.DogQmin = un.fValue; break;
										case 1: DevMCU.DogQmax = un.fValue; break;
										case 2: DevMCU.DogT = un.fValue; break;
										case 3: DevMCU.DogP = un.fValue; break;
										case 4: DevMCU.DogQ = un.fValue; break;
									}
								}
								ReadTypeReady = 6;
							}
							else
							{
								ReadTypeReady = CRC_ERROR;
							}
						}
						else
						{
							ReadTypeReady = DEVICE_NOT_ANSWE;
						}
						break;
					case 6:
						// Page 6: 4 registers. Protocol, Addres, Speed and Parity are the low
						// bytes of registers 0 to 3. StopBits comes from the high byte of register
						// 3 plus one.
						Adr = 4600; Num = 4;
						Buf[Len++] = ADDRESS;
						Buf[Len++] = READ_HOLDING_REGISTERS;
						Buf[Len++] = (byte)(Adr >> 8);
						Buf[Len++] = (byte)(Adr);
						Buf[Len++] = (byte)(Num >> 8);
						Buf[Len++] = (byte)(Num);
						CRC = CRC16Modbus(Buf, Len);
						Buf[Len++] = (byte)(CRC);
						Buf[Len++] = (byte)(CRC >> 8);
						DevPort.Write(Buf, 0, Len);
						Thread.Sleep(200);
						Len = DevPort.BytesToRead;
						if (Len > 0)
						{
							DevPort.Read(Buf, 0, Len);
							CRC = CRC16Modbus(Buf, Len - 2);
							if ((byte)(CRC) == Buf[Len - 2] && (byte)(CRC >> 8) == Buf[Len - 1] && Buf[1] == READ_HOLDING_REGISTERS && Buf[2] == Num * 2)
							{
								DevMCU.Protocol = Buf[4];
								DevMCU.Addres = Buf[6];
								DevMCU.Speed = Buf[8];
								DevMCU.Parity = Buf[10];
								DevMCU.StopBits = (byte)(Buf[9] + 1);

								ReadTypeReady = 7;
							}
							else
							{
								ReadTypeReady = CRC_ERROR;
							}
						}
						else
						{
							ReadTypeReady = DEVICE_NOT_ANSWE;
						}
						break;
					case 7:
						// Page 7: 9 registers. The low byte of register 0 is Mode, and register 1
						// holds HourReport in its high byte and DateReport in its low byte.
						Adr = 4700; Num = 9;
						Buf[Len++] = ADDRESS;
						Buf[Len++] = READ_HOLDING_REGISTERS;
						Buf[Len++] = (byte)(Adr >> 8);
						Buf[Len++] = (byte)(Adr);
						Buf[Len++] = (byte)(Num >> 8);
						Buf[Len++] = (byte)(Num);
						CRC = CRC16Modbus(Buf, Len);
						Buf[Len++] = (byte)(CRC);
						Buf[Len++] = (byte)(CRC >> 8);
						DevPort.Write(Buf, 0, Len);
						Thread.Sleep(200);
						Len = DevPort.BytesToRead;
						if (Len > 0)
						{
							DevPort.Read(Buf, 0, Len);
							CRC = CRC16Modbus(Buf, Len - 2);
							if ((byte)(CRC) == Buf[Len - 2] && (byte)(CRC >> 8) == Buf[Len - 1] && Buf[1] == READ_HOLDING_REGISTERS && Buf[2] == Num * 2)
							{
								DevMCU.Mode = Buf[4];
								DevMCU.DateReport = Buf[6];
								DevMCU.HourReport = Buf[5];
								for (int i = 0; i < 6; i++)
								{
									// Registers 2 to 7 are assembled big-endian in the Int16 CRC
									// variable, reused as scratch. Bytes 0x01 and 0x2C give 0x012C
									// = 300, and a high byte above 0x7F gives a negative value.
									CRC = Buf[7 + (i * 2)];
									CRC <<= 8;
									CRC += Buf[8 + (i * 2)];
									DevMCU.CurrentDate[i] = CRC;
								}
								// Register 8 is stored low byte first, like the multi-byte fields
								// of page 0.
								DevMCU.ControlReset[0] = Buf[20];
								DevMCU.ControlReset[1] = Buf[19];
								ReadTypeReady = 8;
							}
							else
							{
								ReadTypeReady = CRC_ERROR;
							}
						}
						else
						{
							ReadTypeReady = DEVICE_NOT_ANSWE;
						}
						break;
				}
				// If a Read or parse step throws, the catch block below releases the port.
				DevPort.Close();
				DevPort.Dispose();
			}
			catch (Exception ex)
			{
				// Every failure lands here, whether it comes from opening the port, a read that
				// throws or an index past the received bytes. All are reported as OPEN_PORT_ERROR,
				// and the exception text is added to frmMain.LogString.
				ReadTypeReady = OPEN_PORT_ERROR;
				// DevPort is still null only when the SerialPort constructor itself threw.
				if (DevPort != null) DevPort.Dispose();
				frmMain.LogString.Add(ex.ToString());
			}
			// Set after ReadTypeReady holds its final value, both after a normal finish and after
			// a caught exception.
			ReadDataReady = true;
		}
	}
}
