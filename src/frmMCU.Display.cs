/*
 * Shows the result of each device read or write that finishes, and builds the lstMCU list view
 * from the fields of DevMCU. tmrMCU_Tick polls two flags, ReadDataReady and WriteDataReady, which
 * are set outside these methods. For a finished read it clears the flag, enables the buttons and
 * switches on ReadTypeReady. An error code shows a modal message box. A page number from 1 to 8
 * clears the list and refills it with label and value rows read from DevMCU, and page 3 calls
 * AddParRows or AddWaterRows for the steam and water media. Nothing here locks DevMCU, so its
 * fields must already be complete by the time ReadDataReady becomes true.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace vd3
{
    public partial class frmMCU : Form
    {
        /// <summary>
        /// Runs on every tick of tmrMCU and polls instead of being called by the exchange. It
        /// handles a read result first and then a write confirmation, so one tick can process both
        /// if both flags were set since the last tick. It takes no input from its parameters;
        /// everything comes from the two flags, ReadTypeReady and DevMCU.
        /// </summary>
        private void tmrMCU_Tick(object sender, EventArgs e)
        {
            // Nothing in this method sets ReadDataReady. The block runs only after outside code
            // sets it, whether that read succeeded or failed.
            if (ReadDataReady) // Если данные готовы
            {
                // The flag is cleared before any message box or list work, so each finished read
                // is shown once. If it stayed true, every later tick would rebuild the same page
                // or show the same error again.
                ReadDataReady = false;
                // Both buttons are enabled for every outcome, success or error, before the page or
                // message is produced. After this line the user can start a new exchange no matter
                // which branch below runs.
                btnRead.Enabled = true;
                btnWrite.Enabled = true;
                // ReadTypeReady holds either an error code or the number of the page that was
                // read, 1 to 8. C# rejects duplicate case labels, so the error constants differ
                // from each other and from 1 to 8. Any other value falls to the default branch.
                switch (ReadTypeReady)
                {
                    // Each error branch only shows a modal box. The list view is left as the
                    // previous successful read built it, so those rows stay visible behind the
                    // message.
                    case OPEN_PORT_ERROR: // Порт занят или отсутствует
                        MessageBox.Show("Порт связи занят или отсутствует.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        break;
                    case DATA_NOT_DEFINE: // Неверный тип
                        MessageBox.Show("Данные для указанного типа прибора не определены.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        break;
                    case CRC_ERROR: // Ошибка контрольной суммы
                        MessageBox.Show("Ошибка контрольной суммы.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        break;
                    case DEVICE_NOT_ANSWE: // Устройство не отвечает
                        MessageBox.Show("Устройство не отвечает.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        break;
                    // Its text overlaps the OPEN_PORT_ERROR message. The user can tell the two
                    // apart only by which code the exchange stored in ReadTypeReady.
                    case PORT_BUSY: // Порт занят
                        MessageBox.Show("Порт занят.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        break;
                    //--------------------------------------------------------------------------------
                    case 1: // Тип устройства, версия ПО, дата производства  
                            //--------------------------------------------------------------------------------
                        switch (DevMCU.Code)
                        {
                            // DevMCU.Code selects the meter kind: 1 water, 2 gas, 3 steam. Any
                            // other code gives the unidentified text. The text is stored back into
                            // DevMCU.CodeMCU rather than a local, so it stays on the device object
                            // after this page is drawn. Page 3 switches on the same Code to pick
                            // the medium.
                            case 0x01: DevMCU.CodeMCU = "счётчик воды"; break;
                            case 0x02: DevMCU.CodeMCU = "счётчик газа"; break;
                            case 0x03: DevMCU.CodeMCU = "счётчик пара"; break;
                            default: DevMCU.CodeMCU = "неопознанный тип МВУ"; break;
                        }

                        // Every page branch, 1 to 8, starts by clearing the list, so rows from a
                        // previous page never mix with the new one. Rows are then appended top to
                        // bottom in display order.
                        lstMCU.Items.Clear();
                        // The row pattern used throughout: Items.Add creates a row whose first
                        // column is the label text. Items[Count - 1] is that row, and its
                        // SubItems.Add fills the second, value column.
                        lstMCU.Items.Add("Подключен");
                        // A value must be added right after its label, before any other Items.Add.
                        // Otherwise it lands on whichever row is last at that moment.
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(DevMCU.CodeMCU);
                        lstMCU.Items.Add("№ вычислителя");
                        // Number and Version are byte arrays decoded as ASCII exactly as received.
                        // Bytes above 127 come out as '?', and any zero bytes remain in the string
                        // as NUL characters rather than ending it.
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(System.Text.Encoding.ASCII.GetString(DevMCU.Number));
                        lstMCU.Items.Add("Версия ПО");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(System.Text.Encoding.ASCII.GetString(DevMCU.Version));
                        lstMCU.Items.Add("Дата производства");
                        // Day and month come from DateInit[3] and DateInit[4], and the year is
                        // DateInit[5] written after a fixed "20". Indexes 0 to 2 are not used on
                        // this page. No zero padding is applied, so a single-digit day or month
                        // prints as one character.
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(DevMCU.DateInit[3] + "." + DevMCU.DateInit[4] + ".20" + DevMCU.DateInit[5]);

                        // This header row is the anchor for the status bits. Its value column is
                        // filled only in the all-clear case below.
                        lstMCU.Items.Add("Статус:");
                        // "Ok!" appears only when the whole status byte is zero. Otherwise the
                        // header's value column stays blank, and each set fault bit adds its own
                        // label-only row beneath it.
                        if (DevMCU.Status[0] == 0x00) lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("Ok!");
                        //------------------------------------------------
                        if ((DevMCU.Status[0] & 0x01) == 0x01) lstMCU.Items.Add("сбой установок");
                        // Bits are tested one by one, so several faults give several rows. For
                        // example, Status[0] = 0x05 has bits 0x01 and 0x04 set and adds the
                        // settings-fault row and the no-link row. Bits 0x40 and 0x80 have no row,
                        // so a byte of 0x40 shows neither "Ok!" nor any fault text.
                        if ((DevMCU.Status[0] & 0x02) == 0x02) lstMCU.Items.Add("сбой даты");
                        //------------------------------------------------
                        if ((DevMCU.Status[0] & 0x04) == 0x04) lstMCU.Items.Add("нет связи с УСО");
                        if ((DevMCU.Status[0] & 0x08) == 0x08) lstMCU.Items.Add("сбой УСО");
                        //------------------------------------------------
                        if ((DevMCU.Status[0] & 0x10) == 0x10) lstMCU.Items.Add("сбой установок процессора");
                        if ((DevMCU.Status[0] & 0x20) == 0x20) lstMCU.Items.Add("сбой архива");
                        // Only Status[0] is read here. Fault rows have no value column, unlike
                        // every other row on this page.
                        break;
                    //--------------------------------------------------------------------------------
                    case 2: // Настройки RS-485
                            //--------------------------------------------------------------------------------
                        lstMCU.Items.Clear();
                        //-----------------------------------
                        lstMCU.Items.Add("Скорость обмена с переферией (бод)");
                        // CodeSpeed is an index into a fixed table, 0 = 1200 up to 5 = 38400 baud.
                        // Each step doubles the previous rate, and any other code shows "не
                        // определена".
                        switch (DevMCU.CodeSpeed)
                        {
                            case 0x00: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("1200"); break;
                            case 0x01: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("2400"); break;
                            case 0x02: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("4800"); break;
                            case 0x03: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("9600"); break;
                            case 0x04: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("19200"); break;
                            case 0x05: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("38400"); break;
                            default: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("не определена"); break;
                        }
                        //------------------------------------------------
                        lstMCU.Items.Add("Чётность");
                        // Parity codes are 0 off, 1 even, 2 odd. Any value other than 1 or 2
                        // displays the same text as 0.
                        switch (DevMCU.CodeParity)
                        {
                            case 0x00: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("отключена"); break;
                            case 0x01: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("чётность"); break;
                            case 0x02: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("не чётность"); break;
                            default: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("отключена"); break;
                        }
                        //------------------------------------------------
                        lstMCU.Items.Add("Количество стоповых битов");
                        // CodeStop is printed as its raw number through ToString with no lookup,
                        // unlike speed and parity.
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(DevMCU.CodeStop.ToString());
                        //------------------------------------------------
                        if ((DevMCU.ChanelT) && (!DevMCU.ChanelMD))
                        {
                            // This branch is reached only when ChanelT is set and ChanelMD is
                            // clear. The F and P blocks below use the same rule, so a set ChanelMD
                            // makes T, F and P all show as not connected whatever their own flags
                            // say. IdT 1 gives a named device, and any other value gives the
                            // unknown-device text.
                            if (DevMCU.IdT == 1)
                                lstMCU.Items.Add("К каналу Т подключен ТПУ0304/М3-МВ с адресом");
                            else
                                lstMCU.Items.Add("К каналу T подключено неизвестное устройство c адресом");
                            // Both branches of the IdT test add a row just before this line, so
                            // AdderT always lands on the channel row, printed as a plain number.
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(DevMCU.AdderT.ToString());
                        }
                        else
                        {
                            // A channel that is not listed as connected still gets a "-" in the
                            // value column, so every channel row has two columns.
                            lstMCU.Items.Add("Канал T не подключен");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("-");
                        }
                        //------------------------------------------------
                        if ((DevMCU.ChanelF)&&(!DevMCU.ChanelMD))
                        {
                            // Channel F follows the same rule as T: it counts as connected only
                            // with ChanelF set and ChanelMD clear. IdF 1 names a device, and
                            // anything else is unknown.
                            if (DevMCU.IdF == 1)
                                lstMCU.Items.Add("К каналу F подключен JALNENOR-1223M с адресом");
                            else
                                lstMCU.Items.Add("К каналу F подключено неизвестное устройство c адресом");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(DevMCU.AdderF.ToString());
                        }
                        else
                        {
                            lstMCU.Items.Add("Канал F не подключен");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("-");
                        }
                        //------------------------------------------------
                        if (DevMCU.ChanelMD)
                        {
                            // MD is decided by its own flag alone. IdMD 1 and 2 select named
                            // devices, 3 a density meter, and any other value the unknown-device
                            // text. AdderMD is appended in every case.
                            if (DevMCU.IdMD == 1)
                                lstMCU.Items.Add("К каналу МД подключен JALNENOR-1261 с адресом");
                            else if (DevMCU.IdMD == 2)
                                lstMCU.Items.Add("К каналу МД подключен JALNENOR-1223M с адресом");
                            else if (DevMCU.IdMD == 3)
                                lstMCU.Items.Add("К каналу МД подключен плотномер с адресом");
                            else
                                lstMCU.Items.Add("К каналу МД подключено неизвестное устройство c адресом");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(DevMCU.AdderMD.ToString());
                        }
                        else
                        {
                            // When ChanelMD is clear, MD shows as not connected, and the T, F and
                            // P blocks then depend only on their own flags.
                            lstMCU.Items.Add("Канал МД не подключен");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("-");
                        }
                        //------------------------------------------------
                        if ((DevMCU.ChanelP)&&(!DevMCU.ChanelMD))
                        {
                            // Channel P requires ChanelP set and ChanelMD clear. IdP 1, 2 and 3
                            // select named pressure devices, and any other value the
                            // unknown-device text.
                            if (DevMCU.IdP == 1)
                                lstMCU.Items.Add("К каналу P подключен АИР-20/М2-МВ с адресом");
                            else if (DevMCU.IdP == 2)
                                lstMCU.Items.Add("К каналу P подключен НПК ВИП с адресом");
                            else if (DevMCU.IdP == 3)
                                lstMCU.Items.Add("К каналу P подключен ЭМИС-БАРМ с адресом");
                            else
                                lstMCU.Items.Add("К каналу P подключено неизвестное устройство c адресом");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(DevMCU.AdderP.ToString());
                        }
                        else
                        {
                            lstMCU.Items.Add("Канал P не подключен");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("-");
                        }
                        // The four channel blocks always add exactly four rows, one each for T, F,
                        // MD and P, whether connected or not.
                        break;
                    //--------------------------------------------------------------------------------
                    case 3: // Компонентный состав
                            //--------------------------------------------------------------------------------
                        lstMCU.Items.Clear();
                        //-----------------------------------
                        lstMCU.Items.Add("Рабочая среда");
                        // The same DevMCU.Code that page 1 maps decides the medium here. A Code
                        // outside 1 to 3 matches no section, which leaves the "Рабочая среда" row
                        // with an empty value and nothing below it.
                        switch (DevMCU.Code)
                        {
                            // TypeGaz selects the gas calculation method. Sections 0 to 6 list the
                            // fields that method uses, 0, 1 and 3 to 6 also end with a total, 7 to
                            // 12 show only the method name, and any other value shows "газ
                            // неопознан".
                            case 0x02: // Компонентный состав газа
                                       //------------------------------------------------
                                switch (DevMCU.TypeGaz)
                                {
                                    // Each gas section first writes its method name into the value
                                    // column of the "Рабочая среда" row added before the switch.
                                    // That write must precede any other Items.Add, or the name
                                    // would land on a component row.
                                    case 0: // нефтяной (МР113)
                                            //------------------------------------------------
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("нефтяной газ (МР113)");
                                        lstMCU.Items.Add("метан, мол. %");
                                        // Values are formatted with {0:F6}: six decimals with
                                        // rounding, in the current culture. For example, 0.5
                                        // becomes "0.500000", or "0,500000" under a culture with a
                                        // decimal comma. Every numeric value in this method uses
                                        // the same format.
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CH4));
                                        lstMCU.Items.Add("этан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C2H6));
                                        lstMCU.Items.Add("пропан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C3H8));
                                        lstMCU.Items.Add("и-бутан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC4H10));
                                        lstMCU.Items.Add("н-бутан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC4H10));
                                        lstMCU.Items.Add("и-пентан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC5H12));
                                        lstMCU.Items.Add("н-пентан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC5H12));
                                        lstMCU.Items.Add("гексан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC6H14));
                                        lstMCU.Items.Add("гептан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC7H16));
                                        lstMCU.Items.Add("азот, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.N2));
                                        lstMCU.Items.Add("диоксид углерода, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CO2));
                                        lstMCU.Items.Add("сероводород, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2S));
                                        lstMCU.Items.Add("кислород, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.O2));
                                        lstMCU.Items.Add("вода");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2O));
                                        lstMCU.Items.Add("барометрическое давление Pbar, кПа");
                                        // Pbar, Trh and Prh are a pressure in kPa, a temperature
                                        // in °C and a pressure in kPa, going by their labels. They
                                        // are listed after the components and are not part of the
                                        // total below.
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Pbar));
                                        lstMCU.Items.Add("температура влажного газа, °С");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Trh));
                                        lstMCU.Items.Add("давление влажного газа, кПа");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Prh));

                                        // The total adds the thirteen mole-percent components
                                        // only. Water, Pbar, Trh and Prh are shown above but
                                        // excluded. For example, CH4 = 90 and N2 = 10 with the
                                        // rest zero gives 100.000000. Because the sum is a float
                                        // and F6 prints more digits than float keeps near 100,
                                        // inputs that add to exactly 100 can still show small
                                        // differences in the last decimals.
                                        float Summa = DevMCU.CompGaz.CH4 + DevMCU.CompGaz.C2H6 + DevMCU.CompGaz.C3H8 + DevMCU.CompGaz.iC4H10 + DevMCU.CompGaz.nC4H10 + DevMCU.CompGaz.iC5H12 + DevMCU.CompGaz.nC5H12 + DevMCU.CompGaz.nC6H14 + DevMCU.CompGaz.nC7H16 + DevMCU.CompGaz.N2 + DevMCU.CompGaz.CO2 + DevMCU.CompGaz.H2S + DevMCU.CompGaz.O2;
                                        lstMCU.Items.Add("Итоговая сумма, мол. %");
                                        // The total is shown as its own labelled row at the end of
                                        // the section, in the same F6 format as the components.
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", Summa));
                                        break;
                                    // Method 1 lists the same rows as method 0 plus octane, with
                                    // oxygen placed before hydrogen sulfide. Water and the three
                                    // conditions are again shown but not summed.
                                    case 1: // нефтяной (МР273)
                                            //------------------------------------------------
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("нефтяной газ (МР273)");
                                        lstMCU.Items.Add("метан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CH4));
                                        lstMCU.Items.Add("этан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C2H6));
                                        lstMCU.Items.Add("пропан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C3H8));
                                        lstMCU.Items.Add("и-бутан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC4H10));
                                        lstMCU.Items.Add("н-бутан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC4H10));
                                        lstMCU.Items.Add("и-пентан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC5H12));
                                        lstMCU.Items.Add("н-пентан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC5H12));
                                        lstMCU.Items.Add("гексан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC6H14));
                                        lstMCU.Items.Add("гептан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC7H16));
                                        lstMCU.Items.Add("октан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C8H18));
                                        lstMCU.Items.Add("азот, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.N2));
                                        lstMCU.Items.Add("диоксид углерода, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CO2));
                                        lstMCU.Items.Add("кислород, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.O2));
                                        lstMCU.Items.Add("сероводород, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2S));
                                        lstMCU.Items.Add("вода");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2O));
                                        lstMCU.Items.Add("барометрическое давление Pbar, кПа");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Pbar));
                                        lstMCU.Items.Add("температура влажного газа, °С");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Trh));
                                        lstMCU.Items.Add("давление влажного газа, кПа");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Prh));

                                        // Summa was declared in the first section. A local
                                        // declared in one switch section is in scope for the whole
                                        // switch block, so later sections can assign it without a
                                        // new declaration. Each section assigns it before reading,
                                        // which satisfies definite assignment. Here it sums
                                        // fourteen components, the thirteen of method 0 plus
                                        // octane.
                                        Summa = DevMCU.CompGaz.CH4 + DevMCU.CompGaz.C2H6 + DevMCU.CompGaz.C3H8 + DevMCU.CompGaz.iC4H10 + DevMCU.CompGaz.nC4H10 + DevMCU.CompGaz.iC5H12 + DevMCU.CompGaz.nC5H12 + DevMCU.CompGaz.nC6H14 + DevMCU.CompGaz.nC7H16 + DevMCU.CompGaz.C8H18 + DevMCU.CompGaz.N2 + DevMCU.CompGaz.CO2 + DevMCU.CompGaz.H2S + DevMCU.CompGaz.O2;
                                        lstMCU.Items.Add("Итоговая сумма, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", Summa));
                                        break;
                                    // Method 2 is described by three values: standard density and
                                    // the nitrogen and carbon dioxide fractions. They are read
                                    // from the r-prefixed fields rather than the component fields,
                                    // and no total row is added because a density cannot be summed
                                    // with fractions.
                                    case 2: // природный (ГОСТ 30319.2-2015)
                                            //------------------------------------------------
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("природный газ (ГОСТ 30319.2-2015)");
                                        lstMCU.Items.Add("плотность при стандартных условиях, кг/м3");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.rRo));
                                        lstMCU.Items.Add("молярная доля азота");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.rN2));
                                        lstMCU.Items.Add("молярная доля диоксида углерода");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.rCO2));
                                        break;
                                    // Method 3 lists twelve components. It has no heptane, oxygen
                                    // or hydrogen sulfide, but adds helium and hydrogen. The total
                                    // below covers exactly the twelve rows listed.
                                    case 3: // природный (ГОСТ 30319.3-2015)
                                            //------------------------------------------------
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("природный газ (ГОСТ 30319.3-2015)");
                                        lstMCU.Items.Add("метан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CH4));
                                        lstMCU.Items.Add("этан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C2H6));
                                        lstMCU.Items.Add("пропан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C3H8));
                                        lstMCU.Items.Add("и-бутан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC4H10));
                                        lstMCU.Items.Add("н-бутан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC4H10));
                                        lstMCU.Items.Add("и-пентан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC5H12));
                                        lstMCU.Items.Add("н-пентан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC5H12));
                                        lstMCU.Items.Add("гексан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC6H14));
                                        lstMCU.Items.Add("азот, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.N2));
                                        lstMCU.Items.Add("диоксид углерода, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CO2));
                                        lstMCU.Items.Add("гелий, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.He));
                                        lstMCU.Items.Add("водород, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2));

                                        // The sum mirrors the twelve displayed rows one for one. A
                                        // component added to the display must also be added here,
                                        // or the total row will not match the rows shown above it.
                                        Summa = DevMCU.CompGaz.CH4 + DevMCU.CompGaz.C2H6 + DevMCU.CompGaz.C3H8 + DevMCU.CompGaz.iC4H10 + DevMCU.CompGaz.nC4H10 + DevMCU.CompGaz.iC5H12 + DevMCU.CompGaz.nC5H12 + DevMCU.CompGaz.nC6H14 + DevMCU.CompGaz.N2 + DevMCU.CompGaz.CO2 + DevMCU.CompGaz.He + DevMCU.CompGaz.H2;
                                        lstMCU.Items.Add("Итоговая сумма, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", Summa));
                                        break;
                                    // Method 4 is the longest list, twenty-one components starting
                                    // with nitrogen and carbon dioxide. Unlike methods 0 and 1,
                                    // its water vapour row is included in the total.
                                    case 4: // природный (ГОСТ Р8.662-2009)
                                            //------------------------------------------------
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("природный газ (ГОСТ Р8.662-2009)");
                                        lstMCU.Items.Add("азот, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.N2));
                                        lstMCU.Items.Add("диоксид углерода, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CO2));
                                        lstMCU.Items.Add("метан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CH4));
                                        lstMCU.Items.Add("этан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C2H6));
                                        lstMCU.Items.Add("пропан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C3H8));
                                        lstMCU.Items.Add("и-бутан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC4H10));
                                        lstMCU.Items.Add("н-бутан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC4H10));
                                        lstMCU.Items.Add("и-пентан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC5H12));
                                        lstMCU.Items.Add("н-пентан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC5H12));
                                        lstMCU.Items.Add("гексан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC6H14));
                                        lstMCU.Items.Add("гептан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC7H16));
                                        lstMCU.Items.Add("октан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C8H18));
                                        lstMCU.Items.Add("нонан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C9H20));
                                        lstMCU.Items.Add("декан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C10H22));
                                        lstMCU.Items.Add("водород, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2));
                                        lstMCU.Items.Add("кислород, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.O2));
                                        lstMCU.Items.Add("монооксид углерода, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CO));
                                        lstMCU.Items.Add("водяной пар, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2O));
                                        lstMCU.Items.Add("сероводород, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2S));
                                        lstMCU.Items.Add("гелий, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.He));
                                        lstMCU.Items.Add("аргон, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Ar));

                                        // The twenty-one terms match the twenty-one rows displayed
                                        // above, in the same order, including water vapour.
                                        Summa = DevMCU.CompGaz.N2 + DevMCU.CompGaz.CO2 + DevMCU.CompGaz.CH4 + DevMCU.CompGaz.C2H6 + DevMCU.CompGaz.C3H8 + DevMCU.CompGaz.iC4H10 + DevMCU.CompGaz.nC4H10 + DevMCU.CompGaz.iC5H12 + DevMCU.CompGaz.nC5H12 + DevMCU.CompGaz.nC6H14 + DevMCU.CompGaz.nC7H16 + DevMCU.CompGaz.C8H18 + DevMCU.CompGaz.C9H20 + DevMCU.CompGaz.C10H22 + DevMCU.CompGaz.H2 + DevMCU.CompGaz.O2 + DevMCU.CompGaz.H2O + DevMCU.CompGaz.H2S + DevMCU.CompGaz.CO + DevMCU.CompGaz.He + DevMCU.CompGaz.Ar;
                                        lstMCU.Items.Add("Итоговая сумма, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", Summa));
                                        break;
                                    // Method 5 lists seventeen components: the eight lightest
                                    // hydrocarbons, then ethylene and the inorganic gases
                                    // including argon, carbon monoxide and helium. The total
                                    // covers all seventeen rows.
                                    case 5: // технический (МР118)
                                            //------------------------------------------------
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("технический газ (МР118)");
                                        lstMCU.Items.Add("метан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CH4));
                                        lstMCU.Items.Add("этан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C2H6));
                                        lstMCU.Items.Add("пропан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C3H8));
                                        lstMCU.Items.Add("и-бутан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC4H10));
                                        lstMCU.Items.Add("н-бутан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC4H10));
                                        lstMCU.Items.Add("и-пентан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC5H12));
                                        lstMCU.Items.Add("н-пентан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC5H12));
                                        lstMCU.Items.Add("гексан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC6H14));
                                        lstMCU.Items.Add("этилен, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C2H4));
                                        lstMCU.Items.Add("азот, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.N2));
                                        lstMCU.Items.Add("диоксид углерода, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CO2));
                                        lstMCU.Items.Add("водород, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2));
                                        lstMCU.Items.Add("кислород, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.O2));
                                        lstMCU.Items.Add("аргон, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Ar));
                                        lstMCU.Items.Add("монооксид углерода, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CO));
                                        lstMCU.Items.Add("гелий, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.He));
                                        lstMCU.Items.Add("сероводород, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2S));

                                        Summa = DevMCU.CompGaz.CH4 + DevMCU.CompGaz.C2H6 + DevMCU.CompGaz.C3H8 + DevMCU.CompGaz.iC4H10 + DevMCU.CompGaz.nC4H10 + DevMCU.CompGaz.iC5H12 + DevMCU.CompGaz.nC5H12 + DevMCU.CompGaz.nC6H14 + DevMCU.CompGaz.C2H4 + DevMCU.CompGaz.N2 + DevMCU.CompGaz.CO2 + DevMCU.CompGaz.H2 + DevMCU.CompGaz.O2 + DevMCU.CompGaz.Ar + DevMCU.CompGaz.CO + DevMCU.CompGaz.He + DevMCU.CompGaz.H2S;
                                        lstMCU.Items.Add("Итоговая сумма, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", Summa));
                                        break;
                                    // Method 6 matches method 5 minus carbon monoxide and helium,
                                    // fifteen components in all. Its total covers exactly those
                                    // fifteen rows.
                                    case 6: // технический (МР135)
                                            //------------------------------------------------
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("технический газ (МР135)");
                                        lstMCU.Items.Add("метан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CH4));
                                        lstMCU.Items.Add("этан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C2H6));
                                        lstMCU.Items.Add("пропан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C3H8));
                                        lstMCU.Items.Add("и-бутан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC4H10));
                                        lstMCU.Items.Add("н-бутан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC4H10));
                                        lstMCU.Items.Add("и-пентан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.iC5H12));
                                        lstMCU.Items.Add("н-пентан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC5H12));
                                        lstMCU.Items.Add("гексан, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.nC6H14));
                                        lstMCU.Items.Add("этилен, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.C2H4));
                                        lstMCU.Items.Add("азот, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.N2));
                                        lstMCU.Items.Add("диоксид углерода, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.CO2));
                                        lstMCU.Items.Add("водород, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2));
                                        lstMCU.Items.Add("кислород, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.O2));
                                        lstMCU.Items.Add("аргон, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.Ar));
                                        lstMCU.Items.Add("сероводород, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompGaz.H2S));

                                        Summa = DevMCU.CompGaz.CH4 + DevMCU.CompGaz.C2H6 + DevMCU.CompGaz.C3H8 + DevMCU.CompGaz.iC4H10 + DevMCU.CompGaz.nC4H10 + DevMCU.CompGaz.iC5H12 + DevMCU.CompGaz.nC5H12 + DevMCU.CompGaz.nC6H14 + DevMCU.CompGaz.C2H4 + DevMCU.CompGaz.N2 + DevMCU.CompGaz.CO2 + DevMCU.CompGaz.H2 + DevMCU.CompGaz.O2 + DevMCU.CompGaz.Ar + DevMCU.CompGaz.H2S;
                                        lstMCU.Items.Add("Итоговая сумма, мол. %");
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", Summa));
                                        break;
                                    // Methods 7 to 12 carry no composition data on this page. Only
                                    // the medium name is written, so the list holds a single row
                                    // for them.
                                    case 7: // воздух (МР242)
                                            //------------------------------------------------
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("воздух (МР242)");
                                        break;
                                    case 8: // кислород (МР134)
                                            //------------------------------------------------
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("кислород (МР134)");
                                        break;
                                    case 9: // азота (МР134)
                                            //------------------------------------------------
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("азота (МР134)");
                                        break;
                                    case 10: // аргон (МР134)
                                             //------------------------------------------------
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("аргон (МР134)");
                                        break;
                                    case 11: // ацетилен (МР134)
                                             //------------------------------------------------
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("ацетилен (МР134)");
                                        break;
                                    case 12: // углекислый газ (МР134)
                                             //------------------------------------------------
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("углекислый газ (МР134)");
                                        break;
                                    // An unknown TypeGaz writes "газ неопознан" as the medium name
                                    // and adds no further rows.
                                    default:// не определён!
                                            //------------------------------------------------
                                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("газ неопознан");
                                        break;
                                }
                                // This break leaves the inner Code switch. The break at the end of
                                // page 3 then leaves the ReadTypeReady switch.
                                break;
                            //--------------------------------------------------------------------------------
                            case 0x03: // Компонентный состав пара
                                       //------------------------------------------------
                                if (DevMCU.TypePar == 0)
                                    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("насыщенный пар");
                                else if (DevMCU.TypePar == 1)
                                    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("сухой пар");
                                else
                                    lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("пар неопознан");
                                //------------------------------------------------
                                if (DevMCU.TypePar < 2) AddParRows();
                                // By this point TypePar 0 or 1 has written the steam kind and
                                // appended the AddParRows rows. Any other TypePar stops after the
                                // "пар неопознан" text with no further rows.
                                break;
                            //--------------------------------------------------------------------------------
                            case 0x01: // Компонентный состав для воды
                                       //--------------------------------------------------------------------------------
                                lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("вода");
                                // Water has no method choice. After the name, AddWaterRows appends
                                // one density-source row for each of the four channels.
                                AddWaterRows();
                                break;
                        }
                        break;
                    //--------------------------------------------------------------------------------
                    case 4: // Рабочий диапазон
                            //--------------------------------------------------------------------------------
                        lstMCU.Items.Clear();

                        // Flow limits come per channel, four Qmin rows and then four Qmax rows. A
                        // single Tmin/Tmax and Pmin/Pmax pair follows. Values are shown as stored,
                        // with no check that a minimum is below its maximum.
                        lstMCU.Items.Add("Qmin 1 канал, м3/ч");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Qmin1));
                        lstMCU.Items.Add("Qmin 2 канал, м3/ч");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Qmin2));
                        lstMCU.Items.Add("Qmin 3 канал, м3/ч");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Qmin3));
                        lstMCU.Items.Add("Qmin 4 канал, м3/ч");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Qmin4));
                        //------------------------
                        lstMCU.Items.Add("Qmax 1 канал, м3/ч");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Qmax1));
                        lstMCU.Items.Add("Qmax 2 канал, м3/ч");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Qmax2));
                        lstMCU.Items.Add("Qmax 3 канал, м3/ч");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Qmax3));
                        lstMCU.Items.Add("Qmax 4 канал, м3/ч");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Qmax4));
                        //----------
                        lstMCU.Items.Add("Tmin, °С");
                        // Temperature and pressure limits are single values, not per channel,
                        // unlike the flow limits above them.
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Tmin));
                        lstMCU.Items.Add("Tmax, °С");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Tmax));
                        lstMCU.Items.Add("Pmin, кПа");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Pmin));
                        lstMCU.Items.Add("Pmax, кПА");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Pmax));
                        break;
                    //--------------------------------------------------------------------------------
                    case 5: // Настройки каналов измерений
                            //--------------------------------------------------------------------------------
                        lstMCU.Items.Clear();
                        //---------------------------------------------
                        lstMCU.Items.Add("Вес импульса для канала 1 - коэффициент C0");
                        // C0 to C3 are the four channels' pulse weights in order. The labels count
                        // channels from 1 while the fields count from 0, so channel 1 shows C0.
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.C0));
                        lstMCU.Items.Add("Вес импульса для канала 2 - коэффициент C1");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.C1));
                        lstMCU.Items.Add("Вес импульса для канала 3 - коэффициент C2");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.C2));
                        lstMCU.Items.Add("Вес импульса для канала 4 - коэффициент C3");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.C3));
                        //---------------------------------------------
                        if (DevMCU.TypeChannel0 == 0)
                        {
                            // TypeChannel0 decides where channel 1 gets its density or
                            // temperature: 0 a constant, 1 the analog input AIN0, 2 the RS-485
                            // link, and anything else is shown as undefined. Only the constant
                            // case has a number in the value column, Channel0; the others show
                            // "-".
                            lstMCU.Items.Add("Плотность (температура) канала 1 задаётся константой");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Channel0));
                        }
                        else if (DevMCU.TypeChannel0 == 1)
                        {
                            lstMCU.Items.Add("Плотность (температура) канала 1 измеряется по входу AIN0");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("-");
                        }
                        else if (DevMCU.TypeChannel0 == 2)
                        {
                            lstMCU.Items.Add("Плотность (температура) канала 1 измеряется по RS-485");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("-");
                        }
                        else
                        {
                            lstMCU.Items.Add("Плотномер (термометр) на канале 1 не определён");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("-");
                        }

                        // The four AIN0 calibration rows are listed whatever TypeChannel0 says,
                        // even when the channel uses a constant or RS-485. Val4mA and Val20mA are
                        // the values assigned to the two ends of the 4 to 20 mA range, and the
                        // Popravka fields are the current corrections at those ends, shown
                        // unconverted.
                        lstMCU.Items.Add("Поправка тока 4 мА по AIN0");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Popravka4mA_AIN0));
                        lstMCU.Items.Add("Значение плотности (температуры) для 4 мА по AIN0");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Val4mA_AIN0));
                        lstMCU.Items.Add("Поправка тока 20 мА по AIN0");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Popravka20mA_AIN0));
                        lstMCU.Items.Add("Значение плотности (температуры) для 20 мА по AIN0");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Val20mA_AIN0));
                        //---------------------------------------------
                        if (DevMCU.TypeChannel1 == 0)
                        {
                            // Channel 2 pressure follows the same scheme with TypeChannel1: 0
                            // shows the constant Channel1, 1 the AIN1 input, 2 RS-485, and any
                            // other value is undefined.
                            lstMCU.Items.Add("Давление канала 2 задаётся константой");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Channel1));
                        }
                        else if (DevMCU.TypeChannel1 == 1)
                        {
                            lstMCU.Items.Add("Давление канала 2 измеряется по входу AIN1");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("-");
                        }
                        else if (DevMCU.TypeChannel1 == 2)
                        {
                            lstMCU.Items.Add("Давление канала 2 измеряется по RS-485");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("-");
                        }
                        else
                        {
                            lstMCU.Items.Add("Манометр на канале 2 не определён");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("-");
                        }

                        // As with AIN0, the AIN1 calibration rows are listed regardless of the
                        // channel's source setting.
                        lstMCU.Items.Add("Поправка тока 4 мА по AIN1");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Popravka4mA_AIN1));
                        lstMCU.Items.Add("Значение давления для 4 мА по AIN1");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Val4mA_AIN1));
                        lstMCU.Items.Add("Поправка тока 20 мА по AIN1");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Popravka20mA_AIN1));
                        lstMCU.Items.Add("Значение давления для 20 мА по AIN1");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.Val20mA_AIN1));
                        break;
                    //--------------------------------------------------------------------------------
                    case 6: // Режим поверки
                            //--------------------------------------------------------------------------------
                        lstMCU.Items.Clear();
                        //----------------------
                        lstMCU.Items.Add("Режми поверки");
                        // bCalibr, bQ, bT and bP are booleans shown as on/off text. bCalibr's off
                        // text is "отключён", while the other three use "выключен".
                        if (DevMCU.bCalibr)
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("включён");
                        else
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("отключён");
                        //---------------------
                        lstMCU.Items.Add("Qпов");
                        // The Qпов, Tдог and Pдог switches only change their on/off text. The
                        // contract and verification values further down are listed whatever these
                        // flags hold.
                        if (DevMCU.bQ)
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("включён");
                        else
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("выключен");
                        lstMCU.Items.Add("Tдог");
                        if (DevMCU.bT)
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("включён");
                        else
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("выключен");
                        lstMCU.Items.Add("Pдог");
                        if (DevMCU.bP)
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("включён");
                        else
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("выключен");
                        //---------------------
                        lstMCU.Items.Add("Договорной Qmin, м3/ч");
                        // DogQmin, DogQmax, DogT and DogP are shown as stored, in m3/h, °C and kPa
                        // going by their labels.
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.DogQmin));
                        lstMCU.Items.Add("Договорной Qmax, м3/ч");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.DogQmax));
                        lstMCU.Items.Add("Договорная температура Tдог, °С");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.DogT));
                        lstMCU.Items.Add("Договорное давление Pдог, кПа");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.DogP));
                        //---------------------
                        lstMCU.Items.Add("Поверочный расход Qпов, м3/ч");
                        // DogQ, the verification flow, is listed last and apart from the contract
                        // flow limits.
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.DogQ));
                        break;
                    //--------------------------------------------------------------------------------
                    case 7: // Настройки канала управления
                            //--------------------------------------------------------------------------------
                        lstMCU.Items.Clear();
                        //--------------------------------
                        lstMCU.Items.Add("Используется протокол");
                        // Port settings are listed only for Modbus RTU (1). JALNENOR (0) shows
                        // just the protocol name.
                        if (DevMCU.Protocol == 0)
                        {
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("JALNENOR");
                        }
                        else if(DevMCU.Protocol==1)
                        {
                            // Modbus RTU adds four rows describing its own link. Speed and parity
                            // use the same code tables as page 2, but an unknown speed here reads
                            // "не распознана" rather than "не определена".
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("Modbus RTU");
                            //--------------------------------------------
                            lstMCU.Items.Add("Адрес устройства");
                            // Addres is printed as its plain number, with no range check.
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(DevMCU.Addres.ToString());
                            //------------------------------------------------
                            lstMCU.Items.Add("Скорость устройства (бод)");
                            switch (DevMCU.Speed)
                            {
                                case 0x00: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("1200"); break;
                                case 0x01: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("2400"); break;
                                case 0x02: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("4800"); break;
                                case 0x03: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("9600"); break;
                                case 0x04: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("19200"); break;
                                case 0x05: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("38400"); break;
                                default: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("не распознана"); break;
                            }
                            //------------------------------------------------
                            lstMCU.Items.Add("Чётность");
                            switch (DevMCU.Parity)
                            {
                                case 0x00: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("отключена"); break;
                                case 0x01: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("чётность"); break;
                                case 0x02: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("не чётность"); break;
                                default: lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("отключена"); break;
                            }
                            //------------------------------------------------
                            lstMCU.Items.Add("Количество стоповых битов");
                            // StopBits is printed raw through ToString, as CodeStop is on page 2.
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(DevMCU.StopBits.ToString());
                        }
                        else 
                            lstMCU.Items.Add("Протокол не определён");
                        // For an unknown Protocol, the else above adds "Протокол не определён" as
                        // a new row. The "Используется протокол" row then keeps an empty value
                        // column.
                        break;
                    //--------------------------------------------------------------------------------
                    case 8: // Конфигурирование
                        //-------------------------------------- 
                        lstMCU.Items.Clear();
                        //--------------------------------------
                        if (DevMCU.Mode == 0)
                        {
                            // Mode 0 and 1 share the label "Режим поверки" with off and on values.
                            // Any other Mode changes the label itself to "Режим" with the value
                            // "не определён".
                            lstMCU.Items.Add("Режим поверки");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("выключен");
                        }
                        else if (DevMCU.Mode == 1)
                        {
                            lstMCU.Items.Add("Режим поверки");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("включён");
                        }
                        else
                        {
                            lstMCU.Items.Add("Режим");
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("не определён");
                        }
                        // DateReport and HourReport are printed through ToString as plain numbers,
                        // with no formatting or range check.
                        lstMCU.Items.Add("Дата отчётного периода");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(DevMCU.DateReport.ToString());
                        lstMCU.Items.Add("Расчётный час");
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(DevMCU.HourReport.ToString());
                        //--------------------------------------------
                        lstMCU.Items.Add("Текущая дата (час, мин, сек, день, месяц, год)");
                        // CurrentDate holds seconds, minutes, hours, day, month and year at
                        // indexes 0 to 5, and the text reorders them as hh:mm:ss dd.mm.yyyy.
                        // ToString("00") pads to two digits, so elements {5, 7, 9, ...} start the
                        // text as "09:07:05". "0000" pads the year to four digits, so a stored
                        // value of 7 would print as "0007".
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(DevMCU.CurrentDate[2].ToString("00") + ":" + DevMCU.CurrentDate[1].ToString("00") + ":" + DevMCU.CurrentDate[0].ToString("00") + " " + DevMCU.CurrentDate[3].ToString("00") + "." + DevMCU.CurrentDate[4].ToString("00") + "." + DevMCU.CurrentDate[5].ToString("0000"));
                        //------------------------------------
                        lstMCU.Items.Add("Управление сбросом:");
                        // A header row with an empty value column. The four reset rows below are
                        // read as its entries.
                        lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("");
                        //-----------
                        lstMCU.Items.Add("Сброс питания");
                        // Each of the four rows tests one bit of ControlReset[0] and shows 1 or 0.
                        // For ControlReset[0] = 0x0A, bits 0x02 and 0x08 are set, so the
                        // archive-clear and accumulator-clear rows show 1 and the other two show
                        // 0. Bits above 0x08 are not shown.
                        if ((DevMCU.ControlReset[0] & 0x01) == 0x01)
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("1");
                        else
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("0");
                        //-----------
                        lstMCU.Items.Add("Сброс с очисткой архивов");
                        if ((DevMCU.ControlReset[0] & 0x02) == 0x02)
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("1");
                        else
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("0");
                        //-----------
                        lstMCU.Items.Add("Сброс с записью заводских уставок");
                        if ((DevMCU.ControlReset[0] & 0x04) == 0x04)
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("1");
                        else
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("0");
                        //-----------
                        lstMCU.Items.Add("Сброс с очисткой накопителей");
                        if ((DevMCU.ControlReset[0] & 0x08) == 0x08)
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("1");
                        else
                            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("0");
                        // Only ControlReset[0] is examined; no other element of the array is read
                        // on this page.
                        break;
                    //--------------------------------------------------------------------------------
                    default: // по умолчанию
                             //--------------------------------------------------------------------------------
                        MessageBox.Show("Ошибка не определена.", "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        break;
                }
            }
            //--------------------------------------------------------------------------------
            // Обработка успешной записи
            //--------------------------------------------------------------------------------
            if (WriteDataReady) // Если данные успешно записаны
            {
                // A finished write only clears its flag and re-enables the buttons. Nothing is
                // shown, and the list is not refreshed, so the page keeps the values of the last
                // read until the next one.
                WriteDataReady = false;
                btnRead.Enabled = true;
                btnWrite.Enabled = true;
            }
        }

        /// <summary>
        /// Steam rows of the medium page, from DevMCU.CompPar.
        /// </summary>
        private void AddParRows()
        {
            // Called only from page 3, for steam with TypePar 0 or 1, after the medium name is
            // written. It appends three rows from DevMCU.CompPar: the dryness coefficient, then
            // cold-water temperature and pressure.
            lstMCU.Items.Add("коэффициент сухости" + String.Format("{0:F6}", DevMCU.CompPar.Coefficient));
            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompPar.Coefficient));
            lstMCU.Items.Add("температура (Tcw) холодной воды, °С");
            // Tcw and Pcw come from CompPar along with the coefficient and use the same
            // six-decimal format.
            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompPar.Tcw));
            lstMCU.Items.Add("давление (Pcw) холодной воды, кПа");
            lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompPar.Pcw));
        }

        /// <summary>
        /// Water rows of the medium page: each channel's density source, from DevMCU.CompWater.
        /// </summary>
        private void AddWaterRows()
        {
            // Each of the four channels gets one row. When its RoChannel flag is set, the density
            // comes from the density meter and the value column shows "-". Otherwise it is a
            // constant, and the ConstRoChannel field of the same index is shown. Labels count
            // channels from 1, fields from 0.
            if (DevMCU.CompWater.RoChannel0)
            {
                lstMCU.Items.Add("Плотность канал 1 рассчитывается по плотномеру");
                lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("-");
            }
            else
            {
                lstMCU.Items.Add("Плотность канала 1 рассчитывается по константе");
                lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompWater.ConstRoChannel0));
            }
            //------------------------------------------
            if (DevMCU.CompWater.RoChannel1)
            {
                // Channels 2 to 4 repeat the channel 1 rule with RoChannel1 to RoChannel3 and the
                // matching ConstRoChannel fields, so the list always ends with exactly four rows
                // here.
                lstMCU.Items.Add("Плотность канал 2 рассчитывается по плотномеру");
                lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("-");
            }
            else
            {
                lstMCU.Items.Add("Плотность канала 2 рассчитывается по константе");
                lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompWater.ConstRoChannel1));
            }
            //------------------------------------------
            if (DevMCU.CompWater.RoChannel2)
            {
                lstMCU.Items.Add("Плотность канал 3 рассчитывается по плотномеру");
                lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("-");
            }
            else
            {
                lstMCU.Items.Add("Плотность канала 3 рассчитывается по константе");
                lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompWater.ConstRoChannel2));
            }
            //------------------------------------------
            if (DevMCU.CompWater.RoChannel3)
            {
                lstMCU.Items.Add("Плотность канал 4 рассчитывается по плотномеру");
                lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add("-");
            }
            else
            {
                lstMCU.Items.Add("Плотность канала 4 рассчитывается по константе");
                lstMCU.Items[lstMCU.Items.Count - 1].SubItems.Add(String.Format("{0:F6}", DevMCU.CompWater.ConstRoChannel3));
            }
        }
    }
}
