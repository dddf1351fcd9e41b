/*
 * Reacts to a new pick in the cmbValue combo by updating the lstMCU list view and, on one page,
 * the channel flags held in DevMCU. The branch is chosen by cmbListPage. On page index 1 the
 * selected row (3 to 6) switches a measuring channel between not connected and a connected device.
 * On page index 2 the list is rebuilt below its first row with the gas composition fields of the
 * chosen set and their total. On page index 4 rows 4 and 9 are relabelled as a constant or as a
 * chosen source. DevMCU is state shared with the rest of the form: page 1 writes its
 * ChanelT/F/MD/P flags and reads its AdderT/F/MD/P values, while page 2 only reads its CompGaz
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace vd3
{
    public partial class frmMCU : Form
    {
        /// <summary>
        /// Handles cmbValue changes. Pages 1 and 4 read lstMCU.SelectedIndices[0], so a list row
        /// must be selected when the combo changes there. Page indices other than 1, 2 and 4 match
        /// no branch and leave both the list and DevMCU as they were.
        /// </summary>
        private void cmbValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Page index 1: rows 3, 4, 5 and 6 stand for channels T, F, MD and P. Any other
            // selected row matches none of the four checks, and nothing changes.
            if (cmbListPage.SelectedIndex == 1)
            {
                // Row 3, channel T. The literal "не подключен" is the combo entry for no device;
                // any other combo text is taken as a device name and put into the row caption.
                if (lstMCU.SelectedIndices[0] == 3)
                {
                    if (cmbValue.Text == "не подключен")
                    {
                        // Clearing the flag and showing "-" in the value column go together, so
                        // the address column is blank whenever the channel is marked off.
                        DevMCU.ChanelT = false;
                        lstMCU.Items[lstMCU.SelectedIndices[0]].Text = "Канал Т не подключен";
                        lstMCU.Items[lstMCU.SelectedIndices[0]].SubItems[1].Text = "-";
                    }
                    else
                    {
                        // Only the connected flag is written here. The address is not changed: the
                        // value column just shows DevMCU.AdderT converted with ToString.
                        DevMCU.ChanelT = true;
                        lstMCU.Items[lstMCU.SelectedIndices[0]].Text = "К каналу Т подключен " + cmbValue.Text + " с адресом";
                        lstMCU.Items[lstMCU.SelectedIndices[0]].SubItems[1].Text = DevMCU.AdderT.ToString();
                    }
                }

                // Row 4, channel F, follows the same pattern as row 3, using ChanelF and AdderF.
                if (lstMCU.SelectedIndices[0] == 4)
                {
                    if (cmbValue.Text == "не подключен")
                    {
                        DevMCU.ChanelF = false;
                        lstMCU.Items[lstMCU.SelectedIndices[0]].Text = "Канал F не подключен";
                        lstMCU.Items[lstMCU.SelectedIndices[0]].SubItems[1].Text = "-";
                    }
                    else
                    {
                        // Like T, connecting F sets only its own flag and leaves ChanelMD as it
                        // is, so through this path F can be on at the same time as MD.
                        DevMCU.ChanelF = true;
                        lstMCU.Items[lstMCU.SelectedIndices[0]].Text = "К каналу F подключен " + cmbValue.Text + " с адресом";
                        lstMCU.Items[lstMCU.SelectedIndices[0]].SubItems[1].Text = DevMCU.AdderF.ToString();
                    }
                }

                // Row 5, channel MD. Unlike the other rows, connecting a device here is exclusive:
                // it turns off T, F and P both in the list and in DevMCU.
                if (lstMCU.SelectedIndices[0] == 5)
                {
                    if (cmbValue.Text == "не подключен")
                    {
                        // Disconnecting MD clears only MD. Rows T, F and P that an earlier MD
                        // connect switched off stay off until each is set again on its own row.
                        DevMCU.ChanelMD = false;
                        lstMCU.Items[lstMCU.SelectedIndices[0]].Text = "Канал MD не подключен";
                        lstMCU.Items[lstMCU.SelectedIndices[0]].SubItems[1].Text = "-";
                    }
                    else
                    {
                        // Row 5 is addressed by a fixed index here; it is the selected row,
                        // because this branch runs only when row 5 is selected.
                        lstMCU.Items[5].Text = "К каналу МД подключен " + cmbValue.Text + " с адресом";
                        lstMCU.Items[lstMCU.SelectedIndices[0]].SubItems[1].Text = DevMCU.AdderMD.ToString();

                        // Rows 3, 4 and 6 are reset to their not-connected captions with "-" in
                        // the value column, so the list matches the flags written just below.
                        lstMCU.Items[3].Text = "Канал T не подключен";
                        lstMCU.Items[3].SubItems[1].Text = "-";

                        lstMCU.Items[4].Text = "Канал F не подключен";
                        lstMCU.Items[4].SubItems[1].Text = "-";

                        lstMCU.Items[6].Text = "Канал P не подключен";
                        lstMCU.Items[6].SubItems[1].Text = "-";

                        // The flags are written after the captions. For example, with T and P
                        // connected, picking a device on row 5 leaves ChanelMD true and ChanelT,
                        // ChanelF and ChanelP all false.
                        DevMCU.ChanelMD = true;
                        DevMCU.ChanelT = false;
                        DevMCU.ChanelF = false;
                        DevMCU.ChanelP = false;
                    }
                }

                // Row 6, channel P, follows the same pattern as rows 3 and 4, using ChanelP and
                // AdderP; connecting P does not clear MD.
                if (lstMCU.SelectedIndices[0] == 6)
                {
                    if (cmbValue.Text == "не подключен")
                    {
                        DevMCU.ChanelP = false;
                        lstMCU.Items[lstMCU.SelectedIndices[0]].Text = "Канал P не подключен";
                        lstMCU.Items[lstMCU.SelectedIndices[0]].SubItems[1].Text = "-";
                    }
                    else
                    {
                        DevMCU.ChanelP = true;
                        // Items[6] is the selected row here, since this branch runs only when row
                        // 6 is selected.
                        lstMCU.Items[6].Text = "К каналу P подключен " + cmbValue.Text + " с адресом";
                        lstMCU.Items[lstMCU.SelectedIndices[0]].SubItems[1].Text = DevMCU.AdderP.ToString();
                    }
                }
            }
            else if (cmbListPage.SelectedIndex == 2)
            {
                while (lstMCU.Items.Count > 1) lstMCU.Items[lstMCU.Items.Count - 1].Remove();
                // Page index 2: by this point the loop above has removed rows from the end until
                // only row 0 is left. Each case therefore appends to a one-row list, and repeated
                // picks do not pile up rows. S holds the total of the fields a case adds up.
                float S;
                // The composition set is chosen by combo position, not by text, so the case
                // numbers must follow the order of the cmbValue entries on this page. An index
                // outside 0 to 15, such as -1 when nothing is chosen, matches no case and leaves
                // just row 0.
                switch (cmbValue.SelectedIndex)
                {
                    // Case 0 adds 13 components, then water, barometric pressure, wet-gas
                    // temperature and wet-gas pressure: 17 value rows in all before the total.
                    case 0:
                        // Every value is written with "{0:F6}", which gives six digits after the
                        // separator of the current culture. For example, a value of 0.5 becomes
                        // 0.500000, or 0,500000 where the separator is a comma.
                        lstMCU.Items.Add("метан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CH4));
                        lstMCU.Items.Add("этан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C2H6));
                        lstMCU.Items.Add("пропан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C3H8));
                        lstMCU.Items.Add("и-бутан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC4H10));
                        lstMCU.Items.Add("н-бутан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC4H10));
                        lstMCU.Items.Add("и-пентан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC5H12));
                        lstMCU.Items.Add("н-пентан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC5H12));
                        lstMCU.Items.Add("гексан, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC6H14));
                        lstMCU.Items.Add("гептан, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC7H16));
                        lstMCU.Items.Add("азот, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.N2));
						lstMCU.Items.Add("диоксид углерода, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CO2));
						lstMCU.Items.Add("сероводород, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2S));
                        lstMCU.Items.Add("кислород, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.O2));
                        // Water is shown here but, like the pressure and temperature rows that
                        // follow, is left out of S below.
                        lstMCU.Items.Add("вода");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2O));
                        // These three rows are conditions rather than fractions, carry no
                        // mole-percent unit and are not summed.
                        lstMCU.Items.Add("барометрическое давление Pbar, кПа");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Pbar));
                        lstMCU.Items.Add("температура влажного газа, °С");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Trh));
                        lstMCU.Items.Add("давление влажного газа, кПа");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Prh));
    
                        // S adds exactly the 13 component fields listed above. Example: CH4 95,
                        // C2H6 3, N2 2 and the rest 0 give S = 100, shown as 100.000000.
                        S = DevMCU.CompGaz.CH4 +
                            DevMCU.CompGaz.C2H6 +
                            DevMCU.CompGaz.C3H8 +
                            DevMCU.CompGaz.iC4H10 +
                            DevMCU.CompGaz.nC4H10 +
                            DevMCU.CompGaz.iC5H12 +
                            DevMCU.CompGaz.nC5H12 +
                            DevMCU.CompGaz.nC6H14 +
                            DevMCU.CompGaz.nC7H16 +
                            DevMCU.CompGaz.N2 +
                            DevMCU.CompGaz.CO2 +
                            DevMCU.CompGaz.H2S +
                            DevMCU.CompGaz.O2;

						// The total row is added last, so in every case that has a total it is the
						// bottom row of the list.
						lstMCU.Items.Add("Итоговая сумма, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", S));
                        break;
                    // Case 1 is case 0 with octane added after heptane and with oxygen listed
                    // before hydrogen sulphide. That makes 14 components, followed by the same
                    // four extra rows.
                    case 1:
						lstMCU.Items.Add("метан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CH4));
                        lstMCU.Items.Add("этан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C2H6));
                        lstMCU.Items.Add("пропан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C3H8));
                        lstMCU.Items.Add("и-бутан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC4H10));
                        lstMCU.Items.Add("н-бутан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC4H10));
                        lstMCU.Items.Add("и-пентан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC5H12));
                        lstMCU.Items.Add("н-пентан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC5H12));
                        lstMCU.Items.Add("гексан, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC6H14));
                        lstMCU.Items.Add("гептан, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC7H16));
                        lstMCU.Items.Add("октан, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C8H18));
						lstMCU.Items.Add("азот, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.N2));
						lstMCU.Items.Add("диоксид углерода, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CO2));
						lstMCU.Items.Add("кислород, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.O2));
						lstMCU.Items.Add("сероводород, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2S));
						lstMCU.Items.Add("вода");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2O));
                        lstMCU.Items.Add("барометрическое давление Pbar, кПа");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Pbar));
                        lstMCU.Items.Add("температура влажного газа, °С");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Trh));
                        lstMCU.Items.Add("давление влажного газа, кПа");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Prh));

                        // Compared with case 0, the sum gains C8H18; it still leaves out water and
                        // the three condition rows.
                        S = DevMCU.CompGaz.CH4 +
                            DevMCU.CompGaz.C2H6 +
                            DevMCU.CompGaz.C3H8 +
                            DevMCU.CompGaz.iC4H10 +
                            DevMCU.CompGaz.nC4H10 +
                            DevMCU.CompGaz.iC5H12 +
                            DevMCU.CompGaz.nC5H12 +
                            DevMCU.CompGaz.nC6H14 +
                            DevMCU.CompGaz.nC7H16 +
                            DevMCU.CompGaz.C8H18 +
                            DevMCU.CompGaz.N2 +
                            DevMCU.CompGaz.CO2 +
                            DevMCU.CompGaz.H2S +
                            DevMCU.CompGaz.O2;

						lstMCU.Items.Add("Итоговая сумма, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", S));
                        break;
                    // Case 2 lists density at standard conditions and the nitrogen and carbon
                    // dioxide fractions, read from the rRo, rN2 and rCO2 fields. This case adds no
                    // total row.
                    case 2:
                        lstMCU.Items.Add("плотность при стандартных условиях, кг/м3");    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.rRo));
                        lstMCU.Items.Add("молярная доля азота");    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.rN2));
                        lstMCU.Items.Add("молярная доля диоксида углерода");    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.rCO2));
                        break;
                    // Case 3 lists 12 components, ending with helium and hydrogen, and has no
                    // water or condition rows.
                    case 3:
						lstMCU.Items.Add("метан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CH4));
                        lstMCU.Items.Add("этан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C2H6));
                        lstMCU.Items.Add("пропан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C3H8));
                        lstMCU.Items.Add("и-бутан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC4H10));
                        lstMCU.Items.Add("н-бутан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC4H10));
                        lstMCU.Items.Add("и-пентан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC5H12));
                        lstMCU.Items.Add("н-пентан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC5H12));
                        lstMCU.Items.Add("гексан, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC6H14));
                        lstMCU.Items.Add("азот, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.N2));
						lstMCU.Items.Add("диоксид углерода, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CO2));
						lstMCU.Items.Add("гелий, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.He));
						lstMCU.Items.Add("водород, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2));

                        // All 12 listed components are summed, so here the total covers every row
                        // above it except row 0.
                        S = DevMCU.CompGaz.CH4 +
                            DevMCU.CompGaz.C2H6 +
                            DevMCU.CompGaz.C3H8 +
                            DevMCU.CompGaz.iC4H10 +
                            DevMCU.CompGaz.nC4H10 +
                            DevMCU.CompGaz.iC5H12 +
                            DevMCU.CompGaz.nC5H12 +
                            DevMCU.CompGaz.nC6H14 +
                            DevMCU.CompGaz.N2 +
                            DevMCU.CompGaz.CO2 +
                            DevMCU.CompGaz.He +
                            DevMCU.CompGaz.H2;

						lstMCU.Items.Add("Итоговая сумма, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", S));
						break;
                    // Case 4 is the longest set: 21 components, starting with nitrogen and carbon
                    // dioxide, running through decane and ending with argon.
                    case 4:
						lstMCU.Items.Add("азот, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.N2));
						lstMCU.Items.Add("диоксид углерода, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CO2));
						lstMCU.Items.Add("метан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CH4));
						lstMCU.Items.Add("этан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C2H6));
						lstMCU.Items.Add("пропан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C3H8));
						lstMCU.Items.Add("и-бутан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC4H10));
						lstMCU.Items.Add("н-бутан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC4H10));
						lstMCU.Items.Add("и-пентан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC5H12));
						lstMCU.Items.Add("н-пентан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC5H12));
						lstMCU.Items.Add("гексан, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC6H14));
						lstMCU.Items.Add("гептан, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC7H16));
						lstMCU.Items.Add("октан, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C8H18));
						lstMCU.Items.Add("нонан, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C9H20));
						lstMCU.Items.Add("декан, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C10H22));
						lstMCU.Items.Add("водород, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2));
						lstMCU.Items.Add("кислород, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.O2));
						lstMCU.Items.Add("монооксид углерода, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CO));
						// In this set water vapour is a component, so unlike in cases 0 and 1 it
						// is counted in the total.
						lstMCU.Items.Add("водяной пар, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2O));
						lstMCU.Items.Add("сероводород, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2S));
						lstMCU.Items.Add("гелий, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.He));
						lstMCU.Items.Add("аргон, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Ar));

                        // S adds all 21 fields, including H2O. The terms are in a different order
                        // from the rows but cover the same set.
                        S = DevMCU.CompGaz.N2 +
                            DevMCU.CompGaz.CO2 +
                            DevMCU.CompGaz.CH4 +
                            DevMCU.CompGaz.C2H6 +
                            DevMCU.CompGaz.C3H8 +
                            DevMCU.CompGaz.iC4H10 +
                            DevMCU.CompGaz.nC4H10 +
                            DevMCU.CompGaz.iC5H12 +
                            DevMCU.CompGaz.nC5H12 +
                            DevMCU.CompGaz.nC6H14 +
                            DevMCU.CompGaz.nC7H16 +
                            DevMCU.CompGaz.C8H18 +
                            DevMCU.CompGaz.C9H20 +
                            DevMCU.CompGaz.C10H22 +
                            DevMCU.CompGaz.H2 +
                            DevMCU.CompGaz.O2 +
                            DevMCU.CompGaz.H2O +
                            DevMCU.CompGaz.H2S +
                            DevMCU.CompGaz.CO +
                            DevMCU.CompGaz.He +
                            DevMCU.CompGaz.Ar;

						lstMCU.Items.Add("Итоговая сумма, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", S));
						break;
                    // Case 5 adds ethylene after hexane and carries 17 components, including
                    // argon, carbon monoxide and helium.
                    case 5:
						lstMCU.Items.Add("метан, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CH4));
						lstMCU.Items.Add("этан, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C2H6));
						lstMCU.Items.Add("пропан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C3H8));
						lstMCU.Items.Add("и-бутан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC4H10));
						lstMCU.Items.Add("н-бутан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC4H10));
						lstMCU.Items.Add("и-пентан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC5H12));
						lstMCU.Items.Add("н-пентан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC5H12));
						lstMCU.Items.Add("гексан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC6H14));
						lstMCU.Items.Add("этилен, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C2H4));
						lstMCU.Items.Add("азот, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.N2));
						lstMCU.Items.Add("диоксид углерода, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CO2));
						lstMCU.Items.Add("водород, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2));
						lstMCU.Items.Add("кислород, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.O2));
						lstMCU.Items.Add("аргон, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Ar));
						lstMCU.Items.Add("монооксид углерода, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CO));
						lstMCU.Items.Add("гелий, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.He));
						lstMCU.Items.Add("сероводород, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2S));

                        // The 17 summed fields match the 17 rows above, one for one.
                        S = DevMCU.CompGaz.CH4 +
                            DevMCU.CompGaz.C2H6 +
                            DevMCU.CompGaz.C3H8 +
                            DevMCU.CompGaz.iC4H10 +
                            DevMCU.CompGaz.nC4H10 +
                            DevMCU.CompGaz.iC5H12 +
                            DevMCU.CompGaz.nC5H12 +
                            DevMCU.CompGaz.nC6H14 +
                            DevMCU.CompGaz.C2H4 +
                            DevMCU.CompGaz.N2 +
                            DevMCU.CompGaz.CO2 +
                            DevMCU.CompGaz.H2 +
                            DevMCU.CompGaz.O2 +
                            DevMCU.CompGaz.Ar +
                            DevMCU.CompGaz.CO +
                            DevMCU.CompGaz.He +
                            DevMCU.CompGaz.H2S;

						lstMCU.Items.Add("Итоговая сумма, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", S));
						break;
                    // Case 6 is case 5 without carbon monoxide and helium: 15 components, all of
                    // them summed.
                    case 6:
						lstMCU.Items.Add("метан, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CH4));
						lstMCU.Items.Add("этан, мол. %");	    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C2H6));
						lstMCU.Items.Add("пропан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C3H8));
						lstMCU.Items.Add("и-бутан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC4H10));
						lstMCU.Items.Add("н-бутан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC4H10));
						lstMCU.Items.Add("и-пентан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC5H12));
						lstMCU.Items.Add("н-пентан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC5H12));
						lstMCU.Items.Add("гексан, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC6H14));
						lstMCU.Items.Add("этилен, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C2H4));
						lstMCU.Items.Add("азот, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.N2));
						lstMCU.Items.Add("диоксид углерода, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CO2));
						lstMCU.Items.Add("водород, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2));
						lstMCU.Items.Add("кислород, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.O2));
						lstMCU.Items.Add("аргон, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Ar));
						lstMCU.Items.Add("сероводород, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2S));

						// Sum of the same 15 fields. Example: CH4 98.5, N2 1.0, CO2 0.5 and the
						// rest 0 give S = 100.
						S = DevMCU.CompGaz.CH4 +
							DevMCU.CompGaz.C2H6 +
							DevMCU.CompGaz.C3H8 +
							DevMCU.CompGaz.iC4H10 +
							DevMCU.CompGaz.nC4H10 +
							DevMCU.CompGaz.iC5H12 +
							DevMCU.CompGaz.nC5H12 +
							DevMCU.CompGaz.nC6H14 +
							DevMCU.CompGaz.C2H4 +
							DevMCU.CompGaz.N2 +
							DevMCU.CompGaz.CO2 +
							DevMCU.CompGaz.H2 +
							DevMCU.CompGaz.O2 +
							DevMCU.CompGaz.Ar +
							DevMCU.CompGaz.H2S;

						lstMCU.Items.Add("Итоговая сумма, мол. %");	lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", S));
						break;
					// Steam and water get their rows as the read page shows them.
					case 13:
					// Indices 13 and 14 both go to AddParRows, and 15 goes to AddWaterRows.
					// Whatever rows these add follow row 0, because the list was cut back to one
					// row above.
					case 14: AddParRows(); break;
					case 15: AddWaterRows(); break;
					// Indices 7 to 12 add nothing, so for these choices the list shows only its
					// first row.
					case 7: break;
                    case 8: break;
                    case 9: break;
                    case 10: break;
                    case 11: break;
                    case 12: break;
                }
            }
            else if (cmbListPage.SelectedIndex == 4)
            {
                // Page index 4 only relabels rows 4 and 9 of the list; it writes nothing to
                // DevMCU. Row 4 is the source of the channel 1 density (temperature).
                if (lstMCU.SelectedIndices[0] == 4)
                {
                    // The literal "константа" selects constant mode; the value column then gets
                    // the literal "0,0", written with a comma.
                    if (cmbValue.Text == "константа")
                    {
                        lstMCU.Items[lstMCU.SelectedIndices[0]].Text = "Плотность (температура) канала 1 задаётся константой";
                        lstMCU.Items[lstMCU.SelectedIndices[0]].SubItems[1].Text = "0,0";
                    }
                    else
                    {
                        // For combo index 1, the caption ends with the row index minus 4, which is
                        // always 0 on this row, so the text is the combo entry followed by "0".
                        // Any other non-constant entry goes into the caption as it stands.
                        if (cmbValue.SelectedIndex == 1) lstMCU.Items[lstMCU.SelectedIndices[0]].Text = "Плотность (температура) канала 1 " + cmbValue.Text + (lstMCU.SelectedIndices[0] - 4).ToString();
                        else lstMCU.Items[lstMCU.SelectedIndices[0]].Text = "Плотность (температура) канала 1 " + cmbValue.Text;
                        // Any non-constant source shows "-" in the value column.
                        lstMCU.Items[lstMCU.SelectedIndices[0]].SubItems[1].Text = "-";
                    }
                }
                // Row 9 is the source of the channel 2 pressure and follows the same rules as row
                // 4, with a different offset.
                if (lstMCU.SelectedIndices[0] == 9)
                {
                    if (cmbValue.Text == "константа")
                    {
                        lstMCU.Items[lstMCU.SelectedIndices[0]].Text = "Давление канала 2 задаётся константой";
                        // Constant mode puts the same literal "0,0" into the value column as it
                        // does on row 4.
                        lstMCU.Items[lstMCU.SelectedIndices[0]].SubItems[1].Text = "0,0";
                    }
                    else
                    {
                        // Combo index 1 appends the selected row index minus 8 here, so row 9
                        // names input AIN1.
                        if (cmbValue.SelectedIndex == 1) lstMCU.Items[lstMCU.SelectedIndices[0]].Text = "Давление канала 2 " + cmbValue.Text + (lstMCU.SelectedIndices[0] - 8).ToString();
                        else lstMCU.Items[lstMCU.SelectedIndices[0]].Text = "Давление канала 2 " + cmbValue.Text;
                        // The value column shows "-" for any non-constant source, whichever combo
                        // entry was picked.
                        lstMCU.Items[lstMCU.SelectedIndices[0]].SubItems[1].Text = "-";
                    }
                }
            }
        }
    }
}
