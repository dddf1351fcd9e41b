/*
 * Lets the user choose which device fields are shown and which unit each field uses, working on
 * the shared frmMain.fDevices array and frmMain.TypeDevice. On load, each fDevices entry up to the
 * first one with an empty FieldName becomes a checkbox row. The row text is the field name and a
 * space, followed by the unit in square brackets on every row except row 0 and the "Статус" row.
 * The other handlers parse that text back by splitting at the space and stripping the brackets.
 * Selecting a row fills the unit combo box and stores the row index in Ind. Picking a unit writes
 * it straight into fDevices and the row text. Save and Load copy the rows to and from a per-device
 * .cfg file, and Apply pushes visibility and units into fDevices and sets frmMain.ChangeList.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;

namespace vd3
{
    public partial class frmFields : Form
    {
        /// <summary>
        /// Index of the row last selected in lstFields, set by lstFields_SelectedIndexChanged and
        /// used by cmbFieldType_SelectedIndexChanged to know which fDevices entry and which row to
        /// rewrite; it stays 0 until a row is selected.
        /// </summary>
        public int Ind = 0;

        public frmFields()
        {
            // Creates the controls and attaches the Load, Click and SelectedIndexChanged handlers,
            // so it must run before the form is shown.
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the list from frmMain.fDevices each time the form loads, so row i always
        /// corresponds to fDevices[i]. btnReplace and the selection handlers rely on that alignment
        /// when they index fDevices with a row number.
        /// </summary>
        private void frmFields_Load(object sender, EventArgs e)
        {
            // Starts at 1 because row 0 is added separately before the loop, without a unit part.
            int i = 1;

            lstFields.Items.Clear();
            // Row 0 gets only the name and a trailing space, so btnReplace applies only its
            // visibility and never tries to parse a unit from it.
            lstFields.Items.Add(frmMain.fDevices[0].FieldName + " ");
            lstFields.Items[0].Checked = frmMain.fDevices[0].FieldVisible;

            // The loop stops at the first entry whose FieldName is the empty string, so fDevices
            // must contain such an entry after the last real field, or indexing runs past the end
            // of the array.
            while (frmMain.fDevices[i].FieldName != "")
            {
                if (frmMain.fDevices[i].FieldName != "Статус")
                {
                    // Builds the "name [unit]" form that the other handlers split at the space.
                    // For example, a name "T1" with type "°C" gives "T1 [°C]". A name that itself
                    // contains a space would shift the unit out of element 1 of that split.
                    lstFields.Items.Add(frmMain.fDevices[i].FieldName + " [" + frmMain.fDevices[i].FieldType + "]");
                    // Items[i] is the row just added, because row count and i grow together from
                    // the single row added before the loop.
                    lstFields.Items[i].Checked = frmMain.fDevices[i].FieldVisible;
                    i++;

                }
                else      // по просьбе заказчика убираем показ размерностей статуса
                {
                    // The trailing space makes the text exactly "Статус ", the value that
                    // btnReplace and lstFields_SelectedIndexChanged compare against to skip unit
                    // parsing for this row.
                    lstFields.Items.Add(frmMain.fDevices[i].FieldName + " ");
                    lstFields.Items[i].Checked = frmMain.fDevices[i].FieldVisible;
                    i++;

                }

            }
        }

        /// <summary>
        /// Writes the current rows, with their check states, to a configuration file chosen by
        /// frmMain.TypeDevice. Only the list contents are saved, not fDevices, so unapplied
        /// checkbox changes are saved too.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            int i = 0;
            String sLine;

            // Each known device type maps to a file in the current working directory, named after
            // the type with the dot replaced by an underscore. For example, "5102.1" gives
            // "5102_1.cfg".
            switch (frmMain.TypeDevice)
            {
                case "333":
                    {
                        // FileMode.Create creates the file or truncates an existing one, so each
                        // save replaces the whole previous configuration.
                        FileStream fs = new FileStream("333.cfg", FileMode.Create);
                        StreamWriter sw = new StreamWriter(fs);

                        for (i = 0; i < lstFields.Items.Count; i++)
                        {
                            // Each line is the full row text, "::" and a 1 or 0 for the check
                            // state. For example, a checked row "T1 [°C]" is written as "T1
                            // [°C]::1". The unit therefore travels with the line and is restored
                            // by btnLoad_Click.
                            sLine = lstFields.Items[i].Text + "::";
                            if (lstFields.Items[i].Checked)
                                sLine += "1";
                            else
                                sLine += "0";

                            sw.WriteLine(sLine);
                        }
                        // Closing the writer flushes the buffered lines and also closes the
                        // underlying FileStream.
                        sw.Close();
                        break;
                    }

                // Same line layout as the "333" branch; only the file name differs, and
                // btnLoad_Click must use the same name to find it.
                case "334":
                    {

                        FileStream fs = new FileStream("334.cfg", FileMode.Create);
                        StreamWriter sw = new StreamWriter(fs);

                        for (i = 0; i < lstFields.Items.Count; i++)
                        {
                            sLine = lstFields.Items[i].Text + "::";
                            if (lstFields.Items[i].Checked)
                                sLine += "1";
                            else
                                sLine += "0";

                            sw.WriteLine(sLine);
                        }
                        sw.Close();
                        break;
                    }
                // The dot in the device type becomes an underscore in the file name; btnLoad_Click
                // uses the matching name for this type.
                case "5102.1":
                    {
                        FileStream fs = new FileStream("5102_1.cfg", FileMode.Create);
                        StreamWriter sw = new StreamWriter(fs);

                        for (i = 0; i < lstFields.Items.Count; i++)
                        {
                            sLine = lstFields.Items[i].Text + "::";
                            if (lstFields.Items[i].Checked)
                                sLine += "1";
                            else
                                sLine += "0";

                            sw.WriteLine(sLine);
                        }
                        sw.Close();
                        break;
                    }
                case "5102.2":
                    {
                        FileStream fs = new FileStream("5102_2.cfg", FileMode.Create);
                        StreamWriter sw = new StreamWriter(fs);

                        for (i = 0; i < lstFields.Items.Count; i++)
                        {
                            sLine = lstFields.Items[i].Text + "::";
                            if (lstFields.Items[i].Checked)
                                sLine += "1";
                            else
                                sLine += "0";

                            sw.WriteLine(sLine);
                        }
                        sw.Close();
                        break;
                    }
                // Same loop and line format as the other branches, writing to the file for this
                // type.
                case "5102.3":
                    {
                        FileStream fs = new FileStream("5102_3.cfg", FileMode.Create);
                        StreamWriter sw = new StreamWriter(fs);

                        for (i = 0; i < lstFields.Items.Count; i++)
                        {
                            sLine = lstFields.Items[i].Text + "::";
                            if (lstFields.Items[i].Checked)
                                sLine += "1";
                            else
                                sLine += "0";

                            sw.WriteLine(sLine);
                        }
                        sw.Close();
                        break;
                    }
                case "5123.1":
                    {
                        FileStream fs = new FileStream("5123_1.cfg", FileMode.Create);
                        StreamWriter sw = new StreamWriter(fs);

                        for (i = 0; i < lstFields.Items.Count; i++)
                        {
                            sLine = lstFields.Items[i].Text + "::";
                            if (lstFields.Items[i].Checked)
                                sLine += "1";
                            else
                                sLine += "0";

                            sw.WriteLine(sLine);
                        }
                        sw.Close();
                        break;
                    }
                case "5123.2":
                    {
                        FileStream fs = new FileStream("5123_2.cfg", FileMode.Create);
                        StreamWriter sw = new StreamWriter(fs);

                        for (i = 0; i < lstFields.Items.Count; i++)
                        {
                            sLine = lstFields.Items[i].Text + "::";
                            if (lstFields.Items[i].Checked)
                                sLine += "1";
                            else
                                sLine += "0";

                            sw.WriteLine(sLine);
                        }
                        sw.Close();
                        break;
                    }
                // Same loop and line format as the other branches, writing to the file for this
                // type.
                case "5133.1":
                    {
                        FileStream fs = new FileStream("5133_1.cfg", FileMode.Create);
                        StreamWriter sw = new StreamWriter(fs);

                        for (i = 0; i < lstFields.Items.Count; i++)
                        {
                            sLine = lstFields.Items[i].Text + "::";
                            if (lstFields.Items[i].Checked)
                                sLine += "1";
                            else
                                sLine += "0";

                            sw.WriteLine(sLine);
                        }
                        sw.Close();
                        break;
                    }
                case "5133.2":
                    {
                        FileStream fs = new FileStream("5133_2.cfg", FileMode.Create);
                        StreamWriter sw = new StreamWriter(fs);

                        for (i = 0; i < lstFields.Items.Count; i++)
                        {
                            sLine = lstFields.Items[i].Text + "::";
                            if (lstFields.Items[i].Checked)
                                sLine += "1";
                            else
                                sLine += "0";

                            sw.WriteLine(sLine);
                        }
                        sw.Close();
                        break;
                    }
                // An unknown device type writes no file and only shows an error message.
                default:
                    MessageBox.Show("Тип устройства не опознан программой", "Ошибка", MessageBoxButtons.OK);
                    break;


            }

        }

        /// <summary>
        /// Replaces the list rows with the lines of the configuration file for frmMain.TypeDevice.
        /// It does not touch fDevices, so the loaded rows take effect only after btnReplace_Click.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            string sLine;
            string[] sLines;
            int n = 0;

            // Each case reads the same file name that btnSave_Click writes for that device type.
            switch (frmMain.TypeDevice)
            {
                case "333":
                    {
                        // When the file is missing, only a message is shown and the current rows
                        // are left unchanged.
                        if (File.Exists("333.cfg") != true)
                        {
                            MessageBox.Show("Файл конфигурации для этой модели не найден", "Ошибка", MessageBoxButtons.OK);
                            break;
                        }
                        else
                        {
                            // Clearing first makes the loaded lines replace the rows instead of
                            // being appended after them, which keeps row n and index n in step.
                            lstFields.Items.Clear();

                            // FileMode.Open requires the file to exist, which the File.Exists
                            // check above has just confirmed.
                            FileStream fs = new FileStream("333.cfg", FileMode.Open);
                            StreamReader sr = new StreamReader(fs);
                            // ReadLine returns null at the end of the file, which ends the loop.
                            // An empty file leaves the list empty.
                            sLine = sr.ReadLine();
                            while (sLine != null)
                            {
                                // Element 0 is the saved item text and element 1 is the saved
                                // visibility flag, which sets the checkbox.
                                sLines = Regex.Split(sLine, "::");
                                lstFields.Items.Add(sLines[0]);
                                // Row n is applied to fDevices[n], so the file must have no more
                                // lines than fDevices has entries.
                                lstFields.Items[n].Checked = sLines[1] == "1";
                                sLine = sr.ReadLine();
                                n++;
                            }
                            sr.Close();
                        }
                        break;
                    }
                // Same reading loop as the "333" branch, using the file that the "334" save branch
                // writes.
                case "334":
                    {
                        if (File.Exists("334.cfg") != true)
                        {
                            MessageBox.Show("Файл конфигурации для этой модели не найден", "Ошибка", MessageBoxButtons.OK);
                            break;
                        }
                        else
                        {
                            lstFields.Items.Clear();

                            FileStream fs = new FileStream("334.cfg", FileMode.Open);
                            StreamReader sr = new StreamReader(fs);
                            sLine = sr.ReadLine();
                            while (sLine != null)
                            {
                                // The pattern "::" contains no regex metacharacters, so it splits
                                // on the literal separator. A line without "::" yields a single
                                // element, and reading sLines[1] then throws.
                                sLines = Regex.Split(sLine, "::");
                                lstFields.Items.Add(sLines[0]);
                                // n is the index of the row added just above, because the list was
                                // cleared and n grows by one per line. For example, the third line
                                // sets Items[2].Checked.
                                lstFields.Items[n].Checked = sLines[1] == "1";
                                sLine = sr.ReadLine();
                                n++;
                            }
                            // Closing the reader also closes the FileStream, so the file can be
                            // overwritten by a later save.
                            sr.Close();
                        }
                        break;
                    }
                case "5102.1":
                    {
                        if (File.Exists("5102_1.cfg") != true)
                        {
                            MessageBox.Show("Файл конфигурации для этой модели не найден", "Ошибка", MessageBoxButtons.OK);
                            break;
                        }
                        else
                        {
                            lstFields.Items.Clear();

                            FileStream fs = new FileStream("5102_1.cfg", FileMode.Open);
                            StreamReader sr = new StreamReader(fs);
                            sLine = sr.ReadLine();
                            while (sLine != null)
                            {
                                sLines = Regex.Split(sLine, "::");
                                lstFields.Items.Add(sLines[0]);
                                lstFields.Items[n].Checked = sLines[1] == "1";
                                sLine = sr.ReadLine();
                                n++;
                            }
                            sr.Close();
                        }
                        break;
                    }
                case "5102.2":
                    {
                        if (File.Exists("5102_2.cfg") != true)
                        {
                            MessageBox.Show("Файл конфигурации для этой модели не найден", "Ошибка", MessageBoxButtons.OK);
                            break;
                        }
                        else
                        {
                            lstFields.Items.Clear();

                            FileStream fs = new FileStream("5102_2.cfg", FileMode.Open);
                            StreamReader sr = new StreamReader(fs);
                            sLine = sr.ReadLine();
                            while (sLine != null)
                            {
                                sLines = Regex.Split(sLine, "::");
                                lstFields.Items.Add(sLines[0]);
                                lstFields.Items[n].Checked = sLines[1] == "1";
                                sLine = sr.ReadLine();
                                n++;
                            }
                            sr.Close();
                        }
                        break;
                    }
                // Reads the file written by the "5102.3" save branch, with the same "text::flag"
                // line format.
                case "5102.3":
                    {
                        if (File.Exists("5102_3.cfg") != true)
                        {
                            MessageBox.Show("Файл конфигурации для этой модели не найден", "Ошибка", MessageBoxButtons.OK);
                            break;
                        }
                        else
                        {
                            lstFields.Items.Clear();

                            FileStream fs = new FileStream("5102_3.cfg", FileMode.Open);
                            StreamReader sr = new StreamReader(fs);
                            sLine = sr.ReadLine();
                            while (sLine != null)
                            {
                                sLines = Regex.Split(sLine, "::");
                                lstFields.Items.Add(sLines[0]);
                                lstFields.Items[n].Checked = sLines[1] == "1";
                                sLine = sr.ReadLine();
                                n++;
                            }
                            sr.Close();
                        }
                        break;
                    }
                case "5123.1":
                    {
                        if (File.Exists("5123_1.cfg") != true)
                        {
                            MessageBox.Show("Файл конфигурации для этой модели не найден", "Ошибка", MessageBoxButtons.OK);
                            break;
                        }
                        else
                        {
                            lstFields.Items.Clear();

                            FileStream fs = new FileStream("5123_1.cfg", FileMode.Open);
                            StreamReader sr = new StreamReader(fs);
                            sLine = sr.ReadLine();
                            while (sLine != null)
                            {
                                sLines = Regex.Split(sLine, "::");
                                lstFields.Items.Add(sLines[0]);
                                lstFields.Items[n].Checked = sLines[1] == "1";
                                sLine = sr.ReadLine();
                                n++;
                            }
                            sr.Close();
                        }
                        break;
                    }
                case "5123.2":
                    {
                        if (File.Exists("5123_2.cfg") != true)
                        {
                            MessageBox.Show("Файл конфигурации для этой модели не найден", "Ошибка", MessageBoxButtons.OK);
                            break;
                        }
                        else
                        {
                            lstFields.Items.Clear();

                            FileStream fs = new FileStream("5123_2.cfg", FileMode.Open);
                            StreamReader sr = new StreamReader(fs);
                            sLine = sr.ReadLine();
                            // Lines are read until ReadLine returns null, each becoming one row in
                            // file order.
                            while (sLine != null)
                            {
                                sLines = Regex.Split(sLine, "::");
                                lstFields.Items.Add(sLines[0]);
                                lstFields.Items[n].Checked = sLines[1] == "1";
                                sLine = sr.ReadLine();
                                n++;
                            }
                            sr.Close();
                        }
                        break;
                    }
                case "5133.1":
                    {
                        if (File.Exists("5133_1.cfg") != true)
                        {
                            MessageBox.Show("Файл конфигурации для этой модели не найден", "Ошибка", MessageBoxButtons.OK);
                            break;
                        }
                        else
                        {
                            lstFields.Items.Clear();

                            FileStream fs = new FileStream("5133_1.cfg", FileMode.Open);
                            StreamReader sr = new StreamReader(fs);
                            sLine = sr.ReadLine();
                            while (sLine != null)
                            {
                                sLines = Regex.Split(sLine, "::");
                                lstFields.Items.Add(sLines[0]);
                                lstFields.Items[n].Checked = sLines[1] == "1";
                                sLine = sr.ReadLine();
                                n++;
                            }
                            sr.Close();
                        }
                        break;
                    }
                case "5133.2":
                    {
                        if (File.Exists("5133_2.cfg") != true)
                        {
                            MessageBox.Show("Файл конфигурации для этой модели не найден", "Ошибка", MessageBoxButtons.OK);
                            break;
                        }
                        else
                        {
                            lstFields.Items.Clear();

                            FileStream fs = new FileStream("5133_2.cfg", FileMode.Open);
                            StreamReader sr = new StreamReader(fs);
                            sLine = sr.ReadLine();
                            while (sLine != null)
                            {
                                sLines = Regex.Split(sLine, "::");
                                lstFields.Items.Add(sLines[0]);
                                lstFields.Items[n].Checked = sLines[1] == "1";
                                sLine = sr.ReadLine();
                                n++;
                            }
                            sr.Close();
                        }
                        break;
                    }
                // An unknown device type leaves the list untouched and only shows an error
                // message.
                default:
                    MessageBox.Show("Тип устройства не опознан программой", "Ошибка", MessageBoxButtons.OK);
                    break;


            }

        }

        /// <summary>
        /// Copies the row states into fDevices, using row index i as the fDevices index, so the
        /// rows must still align with fDevices. This holds after frmFields_Load; after
        /// btnLoad_Click it needs a file with rows in the same order.
        /// </summary>
        private void btnReplace_Click(object sender, EventArgs e)
        {
            String[] sLine;
            // Row 0 carries no bracketed unit, so only its visibility is applied.
            frmMain.fDevices[0].SetFieldVisible(lstFields.Items[0].Checked);
            for (int i = 1; i < lstFields.Items.Count; i++)
            {
                // Every row except "Статус " is expected to end in a bracketed unit.
                if (lstFields.Items[i].Text != "Статус ")
                {
                    // For example, "T1 [°C]" splits into "T1" and "[°C]". Removing the first
                    // character gives "°C]", and removing the last gives "°C". An empty unit "[]"
                    // gives an empty string.
                    sLine = lstFields.Items[i].Text.Split(' ');
                    sLine[1] = sLine[1].Remove(0, 1);
                    sLine[1] = sLine[1].Remove(sLine[1].Length - 1, 1);
                    frmMain.fDevices[i].SetFieldType(sLine[1]);
                }

                // Visibility is applied to every row, including the "Статус " row whose unit is
                // skipped.
                frmMain.fDevices[i].SetFieldVisible(lstFields.Items[i].Checked);
            }
            // Sets the shared ChangeList flag to 1 after fDevices has been updated.
            frmMain.ChangeList = 1;
        }


        /// <summary>
        /// Runs when a unit is picked for the row at Ind. It updates fDevices[Ind].FieldType at
        /// once, without waiting for btnReplace_Click, and rewrites the row text so a later save or
        /// apply sees the new unit.
        /// </summary>
        private void cmbFieldType_SelectedIndexChanged(object sender, EventArgs e)
        {
            frmMain.fDevices[Ind].FieldType = cmbFieldType.Text;
            string[] Line = lstFields.Items[Ind].Text.Split(' ');
            Line[1] = Line[1].Remove(0, 1);
            Line[1] = Line[1].Remove(Line[1].Length - 1, 1);
            // Keeps the name part and replaces the bracketed unit. For example, "W1 [ГДж]" becomes
            // "W1 [Гкал]" when "Гкал" is picked.
            lstFields.Items[Ind].Text = Line[0] + " [" + cmbFieldType.Text + "]";
        }
        /// <summary>
        /// Выбор из списка полей какой либо измерительной единицы
        /// например при выборе темературы будет предложен список размерностей
        /// - градус Цельсия
        /// </summary>
        private void lstFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ListView raises this event also when the selection is removed, and then no item is
            // selected. In that case the else branch empties the unit combo box.
            if (lstFields.SelectedItems.Count > 0)
            {
                String lp;
                lp = lstFields.SelectedItems[0].Text;
                // Stores the row index for cmbFieldType_SelectedIndexChanged, which runs later and
                // has no other way to know which row the chosen unit belongs to.
                Ind = lstFields.Items.IndexOf(lstFields.SelectedItems[0]);
                // These two rows have no bracketed unit to parse, so they are excluded from unit
                // selection.
                if ((lp != "Дата и время ") && (lp != "Статус "))
                {
                    cmbFieldType.Items.Clear();
                    // Same split as in btnReplace_Click, leaving the current unit in Line[1]. For
                    // example, "Q1 [м3/ч]" gives "м3/ч".
                    string[] Line = lp.Split(' ');
                    Line[1] = Line[1].Remove(0, 1);
                    Line[1] = Line[1].Remove(Line[1].Length - 1, 1);
                    // The unit choices depend on the first character of the row text, compared
                    // case-sensitively, so 'T' and 't' select different lists. A character with no
                    // case leaves the combo box empty.
                    switch (lp[0])
                    {
                        // Two units are offered here, so the user can switch between them; the
                        // single-unit cases only confirm the current value.
                        case 'H':           // Энтальпия
                            cmbFieldType.Items.Add("ГДж");
                            cmbFieldType.Items.Add("Гкал");
                            // Setting Text on a DropDownList combo box selects the item with that
                            // text when one exists. That can raise SelectedIndexChanged, and the
                            // handler then writes the same unit back.
                            cmbFieldType.Text = Line[1];
                            break;
                        case 'M':           // Масса
                            cmbFieldType.Items.Add("т");
                            cmbFieldType.Text = Line[1];
                            break;
                        case 'P':           // Канал давления
                            cmbFieldType.Items.Add("атм");
                            cmbFieldType.Text = Line[1];
                            break;
                        case 'Q':           // Расход
                            cmbFieldType.Items.Add("м3/ч");
                            cmbFieldType.Text = Line[1];
                            break;
                        case 'T':           // Температура
                            cmbFieldType.Items.Add("°C");
                            cmbFieldType.Text = Line[1];
                            break;
                        case 'V':           // Объем
                            cmbFieldType.Items.Add("м3");
                            cmbFieldType.Text = Line[1];
                            break;
                        case 'W':           // Тепло
                            cmbFieldType.Items.Add("ГДж");
                            cmbFieldType.Items.Add("Гкал");
                            cmbFieldType.Text = Line[1];
                            break;
                        case 't':           // Наработка прибора
                            cmbFieldType.Items.Add("чч:мм:сс");
                            cmbFieldType.Text = Line[1];
                            break;
                        // These field kinds get no unit choices: the combo box stays empty after
                        // the Clear above, so no unit can be picked for them.
                        case 'O':           // Данные о времени простоя
                            break;
                        case 'S':           // Не определен
                            break;
                        case 'R':           // Данные о котловых часах
                            break;
                        case 'N':           // Данные о работе
                            break;
                        case 'U':           // Плотность
                            break;
                    }
                }
            }
            else
                cmbFieldType.Items.Clear();

        }
    }
}
