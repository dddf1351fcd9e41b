/*
 * Copies the values shown in the lstMCU list view into settings on DevMCU and sends them to a
 * write on a worker thread, and starts a read on a worker thread whenever a different page is
 * chosen. Each page of cmbListPage lays out its rows differently, so btnWrite_Click picks a row
 * map by SelectedIndex. It takes values from SubItems[1] and uses the label text in SubItems[0],
 * or the value text, to choose numeric codes. Once DevMCU holds the page's values, both buttons
 * are disabled and WriteToMCU starts on a new thread. Changing the page stores the index in the
 * static frmMCU.Index and runs ReadFromMCU on a new thread; closing the form stops tmrMCU.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace vd3
{
	public partial class frmMCU : Form
	{
		/// <summary>
		/// Fills DevMCU from the rows of the selected page, then starts WriteToMCU. A failed
		/// int.Parse or float.Parse, or a row index the list does not have, throws out of the
		/// handler before the buttons are disabled. In that case no write thread starts, but DevMCU
		/// fields assigned before the failing row keep their new values.
		/// </summary>
		private void btnWrite_Click(object sender, EventArgs e)
		{
			Thread thread;
			// Cases 1 to 7 are specific pages. Index 0 and every other value, including -1 when
			// nothing is selected, fall to default, which reads the meter type, number and date
			// rows.
			switch (this.cmbListPage.SelectedIndex)
			{
			// Interface page: rows 3 to 6 describe the devices on channels T, F, MD and P, and
			// rows 0 to 2 hold the port settings. A channel keeps its Id and address only when its
			// flag is set and its row label matches a known device text exactly. Otherwise both
			// are zeroed, so a disabled channel is always stored as Id 0, address 0.
			case 1:
				if (this.DevMCU.ChanelT)
				{
					// The comparison is exact, so any difference in the label text, even
					// whitespace, sends this channel to the zero branch.
					if (this.lstMCU.Items[3].SubItems[0].Text == "К каналу Т подключен ТПУ0304/М3-МВ с адресом")
					{
						this.DevMCU.IdT = 1;
						// The cast keeps the low 8 bits of the parsed int in the default unchecked
						// context, so 300 would be stored as 44.
						this.DevMCU.AdderT = (byte)int.Parse(this.lstMCU.Items[3].SubItems[1].Text);
					}
					else
					{
						this.DevMCU.IdT = 0;
						this.DevMCU.AdderT = 0;
					}
				}
				else
				{
					this.DevMCU.IdT = 0;
					this.DevMCU.AdderT = 0;
				}
				if (this.DevMCU.ChanelF)
				{
					// Channel F recognises a single device text, which gives Id 1.
					if (this.lstMCU.Items[4].SubItems[0].Text == "К каналу F подключен JALNENOR-1223M с адресом")
					{
						this.DevMCU.IdF = 1;
						this.DevMCU.AdderF = (byte)int.Parse(this.lstMCU.Items[4].SubItems[1].Text);
					}
					else
					{
						this.DevMCU.IdF = 0;
						this.DevMCU.AdderF = 0;
					}
				}
				else
				{
					this.DevMCU.IdF = 0;
					this.DevMCU.AdderF = 0;
				}
				// MD recognises three labels, numbered 1 to 3 in the order they are tested. The
				// address is parsed only after a match, so an unknown label never reads row 5's
				// value.
				if (this.DevMCU.ChanelMD)
				{
					if (this.lstMCU.Items[5].SubItems[0].Text == "К каналу МД подключен JALNENOR-1261 с адресом")
					{
						this.DevMCU.IdMD = 1;
					}
					else if (this.lstMCU.Items[5].SubItems[0].Text == "К каналу МД подключен JALNENOR-1223M с адресом")
					{
						this.DevMCU.IdMD = 2;
					}
					else if (this.lstMCU.Items[5].SubItems[0].Text == "К каналу МД подключен плотномер с адресом")
					{
						this.DevMCU.IdMD = 3;
					}
					else
					{
						this.DevMCU.IdMD = 0;
					}
					if (this.DevMCU.IdMD != 0)
					{
						this.DevMCU.AdderMD = (byte)int.Parse(this.lstMCU.Items[5].SubItems[1].Text);
					}
					else
					{
						this.DevMCU.AdderMD = 0;
					}
				}
				else
				{
					this.DevMCU.IdMD = 0;
					this.DevMCU.AdderMD = 0;
				}
				// Channel P follows the same pattern as MD, with its own three device labels
				// mapped to Id 1 to 3.
				if (this.DevMCU.ChanelP)
				{
					if (this.lstMCU.Items[6].SubItems[0].Text == "К каналу P подключен АИР-20/М2-МВ с адресом")
					{
						this.DevMCU.IdP = 1;
					}
					else if (this.lstMCU.Items[6].SubItems[0].Text == "К каналу P подключен НПК ВИП с адресом")
					{
						this.DevMCU.IdP = 2;
					}
					else if (this.lstMCU.Items[6].SubItems[0].Text == "К каналу P подключен ЭМИС-БАРМ с адресом")
					{
						this.DevMCU.IdP = 3;
					}
					else
					{
						this.DevMCU.IdP = 0;
					}
					if (this.DevMCU.IdP != 0)
					{
						this.DevMCU.AdderP = (byte)int.Parse(this.lstMCU.Items[6].SubItems[1].Text);
					}
					else
					{
						this.DevMCU.AdderP = 0;
					}
				}
				else
				{
					this.DevMCU.IdP = 0;
					this.DevMCU.AdderP = 0;
				}
				// The baud text becomes a code from 0 to 5, in the order 1200, 2400, 4800, 9600,
				// 19200, 38400; for example, "19200" gives 4. Any other number maps to 3, the same
				// code as 9600, and non-numeric text throws.
				switch (int.Parse(this.lstMCU.Items[0].SubItems[1].Text))
				{
				case 1200:
					this.DevMCU.CodeSpeed = 0;
					break;
				case 2400:
					this.DevMCU.CodeSpeed = 1;
					break;
				case 4800:
					this.DevMCU.CodeSpeed = 2;
					break;
				case 9600:
					this.DevMCU.CodeSpeed = 3;
					break;
				case 19200:
					this.DevMCU.CodeSpeed = 4;
					break;
				case 38400:
					this.DevMCU.CodeSpeed = 5;
					break;
				default:
					this.DevMCU.CodeSpeed = 3;
					break;
				}
				// Parity code: "чётность" gives 1, "не чётность" gives 2, and any other text gives
				// 0.
				if (this.lstMCU.Items[1].SubItems[1].Text == "чётность")
				{
					this.DevMCU.CodeParity = 1;
				}
				else if (this.lstMCU.Items[1].SubItems[1].Text == "не чётность")
				{
					this.DevMCU.CodeParity = 2;
				}
				else
				{
					this.DevMCU.CodeParity = 0;
				}
				this.DevMCU.CodeStop = (byte)int.Parse(this.lstMCU.Items[2].SubItems[1].Text);
				break;
			// Medium page: row 0 names the medium and its calculation method, and the rows from 1
			// on hold that method's inputs. The row order differs per method, so each case has its
			// own row-to-field map. Text that matches no case leaves Code and every composition
			// field unchanged.
			case 2:
				switch (this.lstMCU.Items[0].SubItems[1].Text)
				{
				// Every gas case sets Code 2 and a TypeGaz from 0 to 12. Only the CompGaz fields
				// of the chosen method are assigned; each other CompGaz field keeps the value it
				// already had.
				case "нефтяной газ (МР113)":
					this.DevMCU.Code = 2;
					this.DevMCU.TypeGaz = 0;
					this.DevMCU.CompGaz.CH4 = float.Parse(this.lstMCU.Items[1].SubItems[1].Text);
					this.DevMCU.CompGaz.C2H6 = float.Parse(this.lstMCU.Items[2].SubItems[1].Text);
					this.DevMCU.CompGaz.C3H8 = float.Parse(this.lstMCU.Items[3].SubItems[1].Text);
					this.DevMCU.CompGaz.iC4H10 = float.Parse(this.lstMCU.Items[4].SubItems[1].Text);
					this.DevMCU.CompGaz.nC4H10 = float.Parse(this.lstMCU.Items[5].SubItems[1].Text);
					this.DevMCU.CompGaz.iC5H12 = float.Parse(this.lstMCU.Items[6].SubItems[1].Text);
					this.DevMCU.CompGaz.nC5H12 = float.Parse(this.lstMCU.Items[7].SubItems[1].Text);
					this.DevMCU.CompGaz.nC6H14 = float.Parse(this.lstMCU.Items[8].SubItems[1].Text);
					this.DevMCU.CompGaz.nC7H16 = float.Parse(this.lstMCU.Items[9].SubItems[1].Text);
					this.DevMCU.CompGaz.N2 = float.Parse(this.lstMCU.Items[10].SubItems[1].Text);
					this.DevMCU.CompGaz.CO2 = float.Parse(this.lstMCU.Items[11].SubItems[1].Text);
					this.DevMCU.CompGaz.H2S = float.Parse(this.lstMCU.Items[12].SubItems[1].Text);
					this.DevMCU.CompGaz.O2 = float.Parse(this.lstMCU.Items[13].SubItems[1].Text);
					this.DevMCU.CompGaz.H2O = float.Parse(this.lstMCU.Items[14].SubItems[1].Text);
					this.DevMCU.CompGaz.Pbar = float.Parse(this.lstMCU.Items[15].SubItems[1].Text);
					this.DevMCU.CompGaz.Trh = float.Parse(this.lstMCU.Items[16].SubItems[1].Text);
					this.DevMCU.CompGaz.Prh = float.Parse(this.lstMCU.Items[17].SubItems[1].Text);
					break;
				// This map differs from МР113 in two ways: a C8H18 row at 10 shifts N2 and every
				// later row down by one, and O2 is read before H2S.
				case "нефтяной газ (МР273)":
					this.DevMCU.Code = 2;
					this.DevMCU.TypeGaz = 1;
					this.DevMCU.CompGaz.CH4 = float.Parse(this.lstMCU.Items[1].SubItems[1].Text);
					this.DevMCU.CompGaz.C2H6 = float.Parse(this.lstMCU.Items[2].SubItems[1].Text);
					this.DevMCU.CompGaz.C3H8 = float.Parse(this.lstMCU.Items[3].SubItems[1].Text);
					this.DevMCU.CompGaz.iC4H10 = float.Parse(this.lstMCU.Items[4].SubItems[1].Text);
					this.DevMCU.CompGaz.nC4H10 = float.Parse(this.lstMCU.Items[5].SubItems[1].Text);
					this.DevMCU.CompGaz.iC5H12 = float.Parse(this.lstMCU.Items[6].SubItems[1].Text);
					this.DevMCU.CompGaz.nC5H12 = float.Parse(this.lstMCU.Items[7].SubItems[1].Text);
					this.DevMCU.CompGaz.nC6H14 = float.Parse(this.lstMCU.Items[8].SubItems[1].Text);
					this.DevMCU.CompGaz.nC7H16 = float.Parse(this.lstMCU.Items[9].SubItems[1].Text);
					this.DevMCU.CompGaz.C8H18 = float.Parse(this.lstMCU.Items[10].SubItems[1].Text);
					this.DevMCU.CompGaz.N2 = float.Parse(this.lstMCU.Items[11].SubItems[1].Text);
					this.DevMCU.CompGaz.CO2 = float.Parse(this.lstMCU.Items[12].SubItems[1].Text);
					this.DevMCU.CompGaz.O2 = float.Parse(this.lstMCU.Items[13].SubItems[1].Text);
					this.DevMCU.CompGaz.H2S = float.Parse(this.lstMCU.Items[14].SubItems[1].Text);
					this.DevMCU.CompGaz.H2O = float.Parse(this.lstMCU.Items[15].SubItems[1].Text);
					this.DevMCU.CompGaz.Pbar = float.Parse(this.lstMCU.Items[16].SubItems[1].Text);
					this.DevMCU.CompGaz.Trh = float.Parse(this.lstMCU.Items[17].SubItems[1].Text);
					this.DevMCU.CompGaz.Prh = float.Parse(this.lstMCU.Items[18].SubItems[1].Text);
					break;
				// This method takes only three inputs, rRo, rN2 and rCO2, from rows 1 to 3.
				case "природный газ (ГОСТ 30319.2-2015)":
					this.DevMCU.Code = 2;
					this.DevMCU.TypeGaz = 2;
					this.DevMCU.CompGaz.rRo = float.Parse(this.lstMCU.Items[1].SubItems[1].Text);
					this.DevMCU.CompGaz.rN2 = float.Parse(this.lstMCU.Items[2].SubItems[1].Text);
					this.DevMCU.CompGaz.rCO2 = float.Parse(this.lstMCU.Items[3].SubItems[1].Text);
					break;
				case "природный газ (ГОСТ 30319.3-2015)":
					this.DevMCU.Code = 2;
					this.DevMCU.TypeGaz = 3;
					this.DevMCU.CompGaz.CH4 = float.Parse(this.lstMCU.Items[1].SubItems[1].Text);
					this.DevMCU.CompGaz.C2H6 = float.Parse(this.lstMCU.Items[2].SubItems[1].Text);
					this.DevMCU.CompGaz.C3H8 = float.Parse(this.lstMCU.Items[3].SubItems[1].Text);
					this.DevMCU.CompGaz.iC4H10 = float.Parse(this.lstMCU.Items[4].SubItems[1].Text);
					this.DevMCU.CompGaz.nC4H10 = float.Parse(this.lstMCU.Items[5].SubItems[1].Text);
					this.DevMCU.CompGaz.iC5H12 = float.Parse(this.lstMCU.Items[6].SubItems[1].Text);
					this.DevMCU.CompGaz.nC5H12 = float.Parse(this.lstMCU.Items[7].SubItems[1].Text);
					this.DevMCU.CompGaz.nC6H14 = float.Parse(this.lstMCU.Items[8].SubItems[1].Text);
					this.DevMCU.CompGaz.N2 = float.Parse(this.lstMCU.Items[9].SubItems[1].Text);
					this.DevMCU.CompGaz.CO2 = float.Parse(this.lstMCU.Items[10].SubItems[1].Text);
					this.DevMCU.CompGaz.He = float.Parse(this.lstMCU.Items[11].SubItems[1].Text);
					this.DevMCU.CompGaz.H2 = float.Parse(this.lstMCU.Items[12].SubItems[1].Text);
					break;
				// Unlike the other component lists, this one starts with N2 and CO2 before the
				// hydrocarbons, and it reads 21 rows.
				case "природный газ (ГОСТ Р8.662-2009)":
					this.DevMCU.Code = 2;
					this.DevMCU.TypeGaz = 4;
					this.DevMCU.CompGaz.N2 = float.Parse(this.lstMCU.Items[1].SubItems[1].Text);
					this.DevMCU.CompGaz.CO2 = float.Parse(this.lstMCU.Items[2].SubItems[1].Text);
					this.DevMCU.CompGaz.CH4 = float.Parse(this.lstMCU.Items[3].SubItems[1].Text);
					this.DevMCU.CompGaz.C2H6 = float.Parse(this.lstMCU.Items[4].SubItems[1].Text);
					this.DevMCU.CompGaz.C3H8 = float.Parse(this.lstMCU.Items[5].SubItems[1].Text);
					this.DevMCU.CompGaz.iC4H10 = float.Parse(this.lstMCU.Items[6].SubItems[1].Text);
					this.DevMCU.CompGaz.nC4H10 = float.Parse(this.lstMCU.Items[7].SubItems[1].Text);
					this.DevMCU.CompGaz.iC5H12 = float.Parse(this.lstMCU.Items[8].SubItems[1].Text);
					this.DevMCU.CompGaz.nC5H12 = float.Parse(this.lstMCU.Items[9].SubItems[1].Text);
					this.DevMCU.CompGaz.nC6H14 = float.Parse(this.lstMCU.Items[10].SubItems[1].Text);
					this.DevMCU.CompGaz.nC7H16 = float.Parse(this.lstMCU.Items[11].SubItems[1].Text);
					this.DevMCU.CompGaz.C8H18 = float.Parse(this.lstMCU.Items[12].SubItems[1].Text);
					this.DevMCU.CompGaz.C9H20 = float.Parse(this.lstMCU.Items[13].SubItems[1].Text);
					this.DevMCU.CompGaz.C10H22 = float.Parse(this.lstMCU.Items[14].SubItems[1].Text);
					this.DevMCU.CompGaz.H2 = float.Parse(this.lstMCU.Items[15].SubItems[1].Text);
					this.DevMCU.CompGaz.O2 = float.Parse(this.lstMCU.Items[16].SubItems[1].Text);
					this.DevMCU.CompGaz.CO = float.Parse(this.lstMCU.Items[17].SubItems[1].Text);
					this.DevMCU.CompGaz.H2O = float.Parse(this.lstMCU.Items[18].SubItems[1].Text);
					this.DevMCU.CompGaz.H2S = float.Parse(this.lstMCU.Items[19].SubItems[1].Text);
					this.DevMCU.CompGaz.He = float.Parse(this.lstMCU.Items[20].SubItems[1].Text);
					this.DevMCU.CompGaz.Ar = float.Parse(this.lstMCU.Items[21].SubItems[1].Text);
					break;
				// МР118 and МР135 share the map for rows 1 to 14. After that, МР118 reads CO, He
				// and H2S from rows 15 to 17, while МР135 reads only H2S from row 15.
				case "технический газ (МР118)":
					this.DevMCU.Code = 2;
					this.DevMCU.TypeGaz = 5;
					this.DevMCU.CompGaz.CH4 = float.Parse(this.lstMCU.Items[1].SubItems[1].Text);
					this.DevMCU.CompGaz.C2H6 = float.Parse(this.lstMCU.Items[2].SubItems[1].Text);
					this.DevMCU.CompGaz.C3H8 = float.Parse(this.lstMCU.Items[3].SubItems[1].Text);
					this.DevMCU.CompGaz.iC4H10 = float.Parse(this.lstMCU.Items[4].SubItems[1].Text);
					this.DevMCU.CompGaz.nC4H10 = float.Parse(this.lstMCU.Items[5].SubItems[1].Text);
					this.DevMCU.CompGaz.iC5H12 = float.Parse(this.lstMCU.Items[6].SubItems[1].Text);
					this.DevMCU.CompGaz.nC5H12 = float.Parse(this.lstMCU.Items[7].SubItems[1].Text);
					this.DevMCU.CompGaz.nC6H14 = float.Parse(this.lstMCU.Items[8].SubItems[1].Text);
					this.DevMCU.CompGaz.C2H4 = float.Parse(this.lstMCU.Items[9].SubItems[1].Text);
					this.DevMCU.CompGaz.N2 = float.Parse(this.lstMCU.Items[10].SubItems[1].Text);
					this.DevMCU.CompGaz.CO2 = float.Parse(this.lstMCU.Items[11].SubItems[1].Text);
					this.DevMCU.CompGaz.H2 = float.Parse(this.lstMCU.Items[12].SubItems[1].Text);
					this.DevMCU.CompGaz.O2 = float.Parse(this.lstMCU.Items[13].SubItems[1].Text);
					this.DevMCU.CompGaz.Ar = float.Parse(this.lstMCU.Items[14].SubItems[1].Text);
					this.DevMCU.CompGaz.CO = float.Parse(this.lstMCU.Items[15].SubItems[1].Text);
					this.DevMCU.CompGaz.He = float.Parse(this.lstMCU.Items[16].SubItems[1].Text);
					this.DevMCU.CompGaz.H2S = float.Parse(this.lstMCU.Items[17].SubItems[1].Text);
					break;
				case "технический газ (МР135)":
					this.DevMCU.Code = 2;
					this.DevMCU.TypeGaz = 6;
					this.DevMCU.CompGaz.CH4 = float.Parse(this.lstMCU.Items[1].SubItems[1].Text);
					this.DevMCU.CompGaz.C2H6 = float.Parse(this.lstMCU.Items[2].SubItems[1].Text);
					this.DevMCU.CompGaz.C3H8 = float.Parse(this.lstMCU.Items[3].SubItems[1].Text);
					this.DevMCU.CompGaz.iC4H10 = float.Parse(this.lstMCU.Items[4].SubItems[1].Text);
					this.DevMCU.CompGaz.nC4H10 = float.Parse(this.lstMCU.Items[5].SubItems[1].Text);
					this.DevMCU.CompGaz.iC5H12 = float.Parse(this.lstMCU.Items[6].SubItems[1].Text);
					this.DevMCU.CompGaz.nC5H12 = float.Parse(this.lstMCU.Items[7].SubItems[1].Text);
					this.DevMCU.CompGaz.nC6H14 = float.Parse(this.lstMCU.Items[8].SubItems[1].Text);
					this.DevMCU.CompGaz.C2H4 = float.Parse(this.lstMCU.Items[9].SubItems[1].Text);
					this.DevMCU.CompGaz.N2 = float.Parse(this.lstMCU.Items[10].SubItems[1].Text);
					this.DevMCU.CompGaz.CO2 = float.Parse(this.lstMCU.Items[11].SubItems[1].Text);
					this.DevMCU.CompGaz.H2 = float.Parse(this.lstMCU.Items[12].SubItems[1].Text);
					this.DevMCU.CompGaz.O2 = float.Parse(this.lstMCU.Items[13].SubItems[1].Text);
					this.DevMCU.CompGaz.Ar = float.Parse(this.lstMCU.Items[14].SubItems[1].Text);
					this.DevMCU.CompGaz.H2S = float.Parse(this.lstMCU.Items[15].SubItems[1].Text);
					break;
				// Single-component gases with TypeGaz 7 to 12 take no inputs; only Code and
				// TypeGaz are set.
				case "воздух (МР242)":
					this.DevMCU.Code = 2;
					this.DevMCU.TypeGaz = 7;
					break;
				case "кислород (МР134)":
					this.DevMCU.Code = 2;
					this.DevMCU.TypeGaz = 8;
					break;
				case "азот (МР134)":
					this.DevMCU.Code = 2;
					this.DevMCU.TypeGaz = 9;
					break;
				case "аргон (МР134)":
					this.DevMCU.Code = 2;
					this.DevMCU.TypeGaz = 10;
					break;
				case "ацетилен (МР134)":
					this.DevMCU.Code = 2;
					this.DevMCU.TypeGaz = 11;
					break;
				case "углекислый газ (МР134)":
					this.DevMCU.Code = 2;
					this.DevMCU.TypeGaz = 12;
					break;
				// Both steam cases set Code 3 with TypePar 0 or 1 and read the same three rows
				// into CompPar.
				case "насыщенный пар":
					this.DevMCU.Code = 3;
					this.DevMCU.TypePar = 0;
					this.DevMCU.CompPar.Coefficient = float.Parse(this.lstMCU.Items[1].SubItems[1].Text);
					this.DevMCU.CompPar.Tcw = float.Parse(this.lstMCU.Items[2].SubItems[1].Text);
					this.DevMCU.CompPar.Pcw = float.Parse(this.lstMCU.Items[3].SubItems[1].Text);
					break;
				case "сухой пар":
					this.DevMCU.Code = 3;
					this.DevMCU.TypePar = 1;
					this.DevMCU.CompPar.Coefficient = float.Parse(this.lstMCU.Items[1].SubItems[1].Text);
					this.DevMCU.CompPar.Tcw = float.Parse(this.lstMCU.Items[2].SubItems[1].Text);
					this.DevMCU.CompPar.Pcw = float.Parse(this.lstMCU.Items[3].SubItems[1].Text);
					break;
				// Water sets Code 1, and for each of the four channels the row label decides where
				// density comes from. The exact densimeter label sets RoChannelN true and forces
				// the constant to 0. Any other label makes the row's value the constant density,
				// which is then parsed.
				case "вода":
					this.DevMCU.Code = 1;
					if (this.lstMCU.Items[1].SubItems[0].Text == "Плотность канал 1 рассчитывается по плотномеру")
					{
						this.DevMCU.CompWater.RoChannel0 = true;
						this.DevMCU.CompWater.ConstRoChannel0 = 0f;
					}
					else
					{
						this.DevMCU.CompWater.RoChannel0 = false;
						this.DevMCU.CompWater.ConstRoChannel0 = float.Parse(this.lstMCU.Items[1].SubItems[1].Text);
					}
					if (this.lstMCU.Items[2].SubItems[0].Text == "Плотность канал 2 рассчитывается по плотномеру")
					{
						this.DevMCU.CompWater.RoChannel1 = true;
						this.DevMCU.CompWater.ConstRoChannel1 = 0f;
					}
					else
					{
						this.DevMCU.CompWater.RoChannel1 = false;
						this.DevMCU.CompWater.ConstRoChannel1 = float.Parse(this.lstMCU.Items[2].SubItems[1].Text);
					}
					if (this.lstMCU.Items[3].SubItems[0].Text == "Плотность канал 3 рассчитывается по плотномеру")
					{
						this.DevMCU.CompWater.RoChannel2 = true;
						this.DevMCU.CompWater.ConstRoChannel2 = 0f;
					}
					else
					{
						this.DevMCU.CompWater.RoChannel2 = false;
						this.DevMCU.CompWater.ConstRoChannel2 = float.Parse(this.lstMCU.Items[3].SubItems[1].Text);
					}
					if (this.lstMCU.Items[4].SubItems[0].Text == "Плотность канал 4 рассчитывается по плотномеру")
					{
						this.DevMCU.CompWater.RoChannel3 = true;
						this.DevMCU.CompWater.ConstRoChannel3 = 0f;
					}
					else
					{
						this.DevMCU.CompWater.RoChannel3 = false;
						this.DevMCU.CompWater.ConstRoChannel3 = float.Parse(this.lstMCU.Items[4].SubItems[1].Text);
					}
					break;
				}
				break;
			// Limits page: rows 0 to 3 fill Qmin1 to Qmin4 and rows 4 to 7 fill Qmax1 to Qmax4.
			// Rows 8 to 11 fill Tmin, Tmax, Pmin and Pmax. No check here that a minimum is below
			// its maximum.
			case 3:
				this.DevMCU.Qmin1 = float.Parse(this.lstMCU.Items[0].SubItems[1].Text);
				this.DevMCU.Qmin2 = float.Parse(this.lstMCU.Items[1].SubItems[1].Text);
				this.DevMCU.Qmin3 = float.Parse(this.lstMCU.Items[2].SubItems[1].Text);
				this.DevMCU.Qmin4 = float.Parse(this.lstMCU.Items[3].SubItems[1].Text);
				this.DevMCU.Qmax1 = float.Parse(this.lstMCU.Items[4].SubItems[1].Text);
				this.DevMCU.Qmax2 = float.Parse(this.lstMCU.Items[5].SubItems[1].Text);
				this.DevMCU.Qmax3 = float.Parse(this.lstMCU.Items[6].SubItems[1].Text);
				this.DevMCU.Qmax4 = float.Parse(this.lstMCU.Items[7].SubItems[1].Text);
				this.DevMCU.Tmin = float.Parse(this.lstMCU.Items[8].SubItems[1].Text);
				this.DevMCU.Tmax = float.Parse(this.lstMCU.Items[9].SubItems[1].Text);
				this.DevMCU.Pmin = float.Parse(this.lstMCU.Items[10].SubItems[1].Text);
				this.DevMCU.Pmax = float.Parse(this.lstMCU.Items[11].SubItems[1].Text);
				break;
			// C0 to C3 come from rows 0 to 3. The labels on rows 4 and 9 set the source of
			// channels 0 and 1: the AIN label gives type 1, the RS-485 label type 2, and any other
			// label type 0.
			case 4:
				this.DevMCU.C0 = float.Parse(this.lstMCU.Items[0].SubItems[1].Text);
				this.DevMCU.C1 = float.Parse(this.lstMCU.Items[1].SubItems[1].Text);
				this.DevMCU.C2 = float.Parse(this.lstMCU.Items[2].SubItems[1].Text);
				this.DevMCU.C3 = float.Parse(this.lstMCU.Items[3].SubItems[1].Text);
				if (this.lstMCU.Items[4].SubItems[0].Text == "Плотность (температура) канала 1 измеряется по входу AIN0")
				{
					this.DevMCU.TypeChannel0 = 1;
				}
				else if (this.lstMCU.Items[4].SubItems[0].Text == "Плотность (температура) канала 1 измеряется по RS-485")
				{
					this.DevMCU.TypeChannel0 = 2;
				}
				else
				{
					this.DevMCU.TypeChannel0 = 0;
				}
				// Only type 0 uses the row value as Channel0; when the value is measured, the
				// stored value is 0.
				if (this.DevMCU.TypeChannel0 == 0)
				{
					this.DevMCU.Channel0 = float.Parse(this.lstMCU.Items[4].SubItems[1].Text);
				}
				else
				{
					this.DevMCU.Channel0 = 0f;
				}
				if (this.lstMCU.Items[9].SubItems[0].Text == "Давление канала 2 измеряется по входу AIN1")
				{
					this.DevMCU.TypeChannel1 = 1;
				}
				else if (this.lstMCU.Items[9].SubItems[0].Text == "Давление канала 2 измеряется по RS-485")
				{
					this.DevMCU.TypeChannel1 = 2;
				}
				else
				{
					this.DevMCU.TypeChannel1 = 0;
				}
				if (this.DevMCU.TypeChannel1 == 0)
				{
					this.DevMCU.Channel1 = float.Parse(this.lstMCU.Items[9].SubItems[1].Text);
				}
				else
				{
					this.DevMCU.Channel1 = 0f;
				}
				// Channels 2 and 3 have no rows on this page and are always stored as type 0,
				// value 0.
				this.DevMCU.TypeChannel2 = 0;
				this.DevMCU.Channel2 = 0f;
				this.DevMCU.TypeChannel3 = 0;
				this.DevMCU.Channel3 = 0f;
				// Rows 5 to 8 are the AIN0 4 mA and 20 mA correction and value pairs, and rows 10
				// to 13 are the same for AIN1. That layout is why channel 1's source sits on row 9
				// and not row 5.
				this.DevMCU.Popravka4mA_AIN0 = float.Parse(this.lstMCU.Items[5].SubItems[1].Text);
				this.DevMCU.Val4mA_AIN0 = float.Parse(this.lstMCU.Items[6].SubItems[1].Text);
				this.DevMCU.Popravka20mA_AIN0 = float.Parse(this.lstMCU.Items[7].SubItems[1].Text);
				this.DevMCU.Val20mA_AIN0 = float.Parse(this.lstMCU.Items[8].SubItems[1].Text);
				this.DevMCU.Popravka4mA_AIN1 = float.Parse(this.lstMCU.Items[10].SubItems[1].Text);
				this.DevMCU.Val4mA_AIN1 = float.Parse(this.lstMCU.Items[11].SubItems[1].Text);
				this.DevMCU.Popravka20mA_AIN1 = float.Parse(this.lstMCU.Items[12].SubItems[1].Text);
				this.DevMCU.Val20mA_AIN1 = float.Parse(this.lstMCU.Items[13].SubItems[1].Text);
				break;
			// Flags on rows 0 to 3 are true only for the exact text "включён"; any other text
			// clears them. Rows 4 to 8 are parsed into the Dog values.
			case 5:
				if (this.lstMCU.Items[0].SubItems[1].Text == "включён")
				{
					this.DevMCU.bCalibr = true;
				}
				else
				{
					this.DevMCU.bCalibr = false;
				}
				if (this.lstMCU.Items[1].SubItems[1].Text == "включён")
				{
					this.DevMCU.bQ = true;
				}
				else
				{
					this.DevMCU.bQ = false;
				}
				if (this.lstMCU.Items[2].SubItems[1].Text == "включён")
				{
					this.DevMCU.bT = true;
				}
				else
				{
					this.DevMCU.bT = false;
				}
				if (this.lstMCU.Items[3].SubItems[1].Text == "включён")
				{
					this.DevMCU.bP = true;
				}
				else
				{
					this.DevMCU.bP = false;
				}
				this.DevMCU.DogQmin = float.Parse(this.lstMCU.Items[4].SubItems[1].Text);
				this.DevMCU.DogQmax = float.Parse(this.lstMCU.Items[5].SubItems[1].Text);
				this.DevMCU.DogT = float.Parse(this.lstMCU.Items[6].SubItems[1].Text);
				this.DevMCU.DogP = float.Parse(this.lstMCU.Items[7].SubItems[1].Text);
				this.DevMCU.DogQ = float.Parse(this.lstMCU.Items[8].SubItems[1].Text);
				break;
			case 6:
				// Protocol is 1 only for the exact text "Modbus RTU"; every other text gives 0.
				if (this.lstMCU.Items[0].SubItems[1].Text == "Modbus RTU")
				{
					this.DevMCU.Protocol = 1;
				}
				else
				{
					this.DevMCU.Protocol = 0;
				}
				// With protocol 0 the page shows row 0 only; the other settings keep DevMCU's values.
				if (this.lstMCU.Items.Count < 5) break;
				// Rows 1 to 4 hold address, baud, parity and stop bits, one row lower than on the
				// interface page. They use the same baud and parity codes, so "38400" gives Speed
				// 5 and an unlisted number gives 3.
				this.DevMCU.Addres = int.Parse(this.lstMCU.Items[1].SubItems[1].Text);
				switch (int.Parse(this.lstMCU.Items[2].SubItems[1].Text))
				{
				case 1200:
					this.DevMCU.Speed = 0;
					break;
				case 2400:
					this.DevMCU.Speed = 1;
					break;
				case 4800:
					this.DevMCU.Speed = 2;
					break;
				case 9600:
					this.DevMCU.Speed = 3;
					break;
				case 19200:
					this.DevMCU.Speed = 4;
					break;
				case 38400:
					this.DevMCU.Speed = 5;
					break;
				default:
					this.DevMCU.Speed = 3;
					break;
				}
				if (this.lstMCU.Items[3].SubItems[1].Text == "чётность")
				{
					this.DevMCU.Parity = 1;
				}
				else if (this.lstMCU.Items[3].SubItems[1].Text == "не чётность")
				{
					this.DevMCU.Parity = 2;
				}
				else
				{
					this.DevMCU.Parity = 0;
				}
				this.DevMCU.StopBits = (byte)int.Parse(this.lstMCU.Items[4].SubItems[1].Text);
				break;
			// Clock page. Mode is 1 only for "включён", as the row's editor offers it.
			case 7:
			{
				if (this.lstMCU.Items[0].SubItems[1].Text == "включён")
				{
					this.DevMCU.Mode = 1;
				}
				else
				{
					this.DevMCU.Mode = 0;
				}
				// Report date and hour are cast to byte with no range check here.
				this.DevMCU.DateReport = (byte)int.Parse(this.lstMCU.Items[1].SubItems[1].Text);
				this.DevMCU.HourReport = (byte)int.Parse(this.lstMCU.Items[2].SubItems[1].Text);
				// The clock row is read as "hh:mm:ss dd.mm.yy": the part before the space is split
				// on ':' and the part after it on '.'. A value with no space makes clock[1] throw
				// IndexOutOfRange.
				string[] clock = this.lstMCU.Items[3].SubItems[1].Text.Split(new char[]
				{
					' '
				});
				string[] time = clock[0].Split(new char[]
				{
					':'
				});
				string[] date = clock[1].Split(new char[]
				{
					'.'
				});
				// The time parts are stored in reverse: CurrentDate[0] to [2] are seconds, minutes
				// and hours, so "14:05:30" gives 30, 5, 14. CurrentDate[3] to [5] take the three
				// date parts in the order they appear in the row.
				this.DevMCU.CurrentDate[0] = (short)int.Parse(time[2]);
				this.DevMCU.CurrentDate[1] = (short)int.Parse(time[1]);
				this.DevMCU.CurrentDate[2] = (short)int.Parse(time[0]);
				this.DevMCU.CurrentDate[3] = (short)int.Parse(date[0]);
				this.DevMCU.CurrentDate[4] = (short)int.Parse(date[1]);
				this.DevMCU.CurrentDate[5] = (short)int.Parse(date[2]);
				// ControlReset[0] is rebuilt from zero as a bit mask. Rows 5, 6, 7 and 8 add 1, 2,
				// 4 and 8 when their value is exactly "1", so rows 5 and 7 set give 5. Row 4 is
				// not read.
				this.DevMCU.ControlReset[0] = 0;
				if (this.lstMCU.Items[5].SubItems[1].Text == "1")
				{
					this.DevMCU.ControlReset[0] += 1;
				}
				if (this.lstMCU.Items[6].SubItems[1].Text == "1")
				{
					this.DevMCU.ControlReset[0] += 2;
				}
				if (this.lstMCU.Items[7].SubItems[1].Text == "1")
				{
					this.DevMCU.ControlReset[0] += 4;
				}
				if (this.lstMCU.Items[8].SubItems[1].Text == "1")
				{
					this.DevMCU.ControlReset[0] += 8;
				}
				break;
			}
			default:
			{
				// Meter type: "счётчик воды" gives Code 1, "счётчик газа" 2, "счётчик пара" 3, and
				// any other text 0.
				if (this.lstMCU.Items[0].SubItems[1].Text == "счётчик воды")
				{
					this.DevMCU.Code = 1;
				}
				else if (this.lstMCU.Items[0].SubItems[1].Text == "счётчик газа")
				{
					this.DevMCU.Code = 2;
				}
				else if (this.lstMCU.Items[0].SubItems[1].Text == "счётчик пара")
				{
					this.DevMCU.Code = 3;
				}
				else
				{
					this.DevMCU.Code = 0;
				}
				// The number is left-padded with '0' to 8 characters, and the padded text is
				// written back into the list view, so the shown value changes too. For example,
				// "4521" becomes "00004521".
				while (this.lstMCU.Items[1].SubItems[1].Text.Length < 8)
				{
					this.lstMCU.Items[1].SubItems[1].Text = "0" + this.lstMCU.Items[1].SubItems[1].Text;
				}
				// Each byte is a character code, not a digit value, so '0' is stored as 48. Text
				// longer than 8 characters contributes only its first 8.
				for (int i = 0; i < 8; i++)
				{
					this.DevMCU.Number[i] = (byte)this.lstMCU.Items[1].SubItems[1].Text[i];
				}
				// Only DateInit[3] to [5] are set, from the dot-separated parts of row 3 in order.
				// Text without two dots makes date[2] throw.
				string[] date = this.lstMCU.Items[3].SubItems[1].Text.Split(new char[]
				{
					'.'
				});
				this.DevMCU.DateInit[3] = (byte)int.Parse(date[0]);
				this.DevMCU.DateInit[4] = (byte)int.Parse(date[1]);
				// The third part is cut from the left down to its last two characters, so a
				// four-digit year keeps only its last two digits.
				while (date[2].Length > 2)
				{
					date[2] = date[2].Substring(1, date[2].Length - 1);
				}
				this.DevMCU.DateInit[5] = (byte)int.Parse(date[2]);
				break;
			}
			}
			// This point is reached after every case, including the protocol page's early break.
			// The buttons are disabled before the thread starts, and this method does not enable
			// them again.
			this.btnRead.Enabled = false;
			this.btnWrite.Enabled = false;
			// WriteToMCU runs on a new foreground thread; Normal is already the default priority.
			// Every DevMCU assignment above finishes before Start, so the thread begins with this
			// page's values.
			thread = new Thread(new ThreadStart(this.WriteToMCU));
			thread.Priority = ThreadPriority.Normal;
			thread.Start();
		}
		private void cmbListPage_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The chosen page is stored in the static frmMCU.Index before ReadFromMCU starts. Each
			// selection change starts another thread, and unlike the write path, this handler does
			// not disable the buttons.
			frmMCU.Index = this.cmbListPage.SelectedIndex;
			Thread thread = new Thread(new ThreadStart(this.ReadFromMCU));
			thread.Priority = ThreadPriority.Normal;
			thread.Start();
		}
		private void frmMCU_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Disabling tmrMCU stops its Tick events while the form closes; the close itself is
			// not cancelled.
			this.tmrMCU.Enabled = false;
		}
	}
}
