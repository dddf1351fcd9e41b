/*
 * Implements in-place editing of the lstMCU list view. A double-click picks an editor control from
 * the page chosen in cmbListPage and the selected row. It lays that editor over the clicked cell
 * and loads it with the cell's text. The clicked item and subitem are kept in the CurrentItem and
 * CurrentSubItem fields so a later Leave handler knows which cell to update. Enter or Escape in
 * the text box or combo box sets the shared CancelEdit flag and hides the editor. The Leave
 * handler that runs next either copies the editor's text into CurrentSubItem or drops it and
 * clears the flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Ports;

namespace vd3
{
    public partial class frmMCU : Form
    {
        /// <summary>
        /// Opens the right editor for a double-clicked cell. Branches are chosen by
        /// cmbListPage.SelectedIndex and by lstMCU.SelectedIndices[0], not by the index of the item
        /// under the mouse. The editor is only shown and focused here; nothing is written to the
        /// cell until a Leave handler runs.
        /// </summary>
        private void lstMCU_MouseDoubleClick(Object sender, MouseEventArgs e)
        {
            // Option lists are rebuilt on every double-click and loaded into cmbValue with
            // AddRange, so each array's order is the order shown in the drop-down.
            string[] valueMeterType = { "счётчик пара", "счётчик газа", "счётчик воды" };
            string[] valueMediumType = { "нефтяной газ (МР113)", "нефтяной газ (МР273)",
                    "природный газ (ГОСТ 30319.2-2015)", "природный газ (ГОСТ 30319.3-2015)", "природный газ (ГОСТ Р8.662-2009)",
                    "технический газ (МР118)", "технический газ (МР135)", "воздух (МР242)", "кислород (МР134)", "азот (МР134)",
                    "аргон (МР134)", "ацетилен (МР134)", "углекислый газ (МР134)",
                    "насыщенный пар", "сухой пар", "вода" };
            // Baud-rate choices, shared by page 1 row 0 and page 6 row 2; valueParityPort is
            // shared by the same two pages (rows 1 and 3).
            string[] valueComPort = { "1200", "2400", "4800", "9600", "19200", "38400" };
            string[] valueParityPort = { "отключена", "чётность", "не чётность" };
            string[] valueExchangeRS485 = { "JALNENOR", "Modbus RTU" };
            string[] valueMuTpu = { "ТПУ0304/М3-МВ", "не подключен" };
            string[] valueMuTm = { "JALNENOR-1223M", "не подключен" };
            string[] valueMuPm = { "JALNENOR-1261", "JALNENOR-1223M", "плотномер", "не подключен" };
            string[] valueMuPd = { "АИР-20/М2-МВ", "НПК ВИП", "ЭМИС-БАРМ", "не подключен" };
            string[] valueP0T0 = { "константа", "измеряется по входу AIN", "измеряется по RS-485" };
            string[] valueOnOff = { "отключён", "включён" };
            string[] valueOffOn = { "выключен", "включён" };

            // Hit-test at the mouse point; a double-click on empty space below the last row finds
            // no item and opens nothing.
            this.CurrentItem = this.lstMCU.GetItemAt(e.X, e.Y);//текущий элемент
            if (CurrentItem == null) return;
            this.CurrentSubItem = this.CurrentItem.GetSubItemAt(e.X, e.Y);//текущий подэлемент
            // GetSubItemAt gives no subitem when the point is outside every column, for example
            // right of the last one, and IndexOf then returns -1, so the method stops.
            int index = this.CurrentItem.SubItems.IndexOf(this.CurrentSubItem);
            if (index < 0) return;
            // The editor is inset 2 pixels from the cell's left edge. Example: a subitem with
            // Bounds.Left 120 and Width 80 gives x 122 and width 78.
            int x = this.CurrentSubItem.Bounds.Left + 2;//координаты и размеры области  
            int width = this.CurrentSubItem.Bounds.Width - 2;

            // Every editor's SetBounds adds lstMCU.Left and lstMCU.Top because subitem bounds are
            // relative to the list view. The editor's bounds are relative to its parent, so the
            // editor must sit in the same container as lstMCU.
            switch (cmbListPage.SelectedIndex)
            {
                case 0:
                    // Clicks inside the first column are ignored on this page, so only the value
                    // columns open an editor.
                    if (e.X < lstMCU.Columns[0].Width) return;
                    // Row 0 picks from valueMeterType, rows 1 and 3 get a free text box, and every
                    // other row on this page opens nothing.
                    if (lstMCU.SelectedIndices[0] == 0)
                    {
                        cmbValue.Items.Clear();
                        cmbValue.Items.AddRange(valueMeterType);
                        cmbValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        cmbValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        cmbValue.Show();
                        cmbValue.Focus();
                    }
                    else if (lstMCU.SelectedIndices[0] == 1 || lstMCU.SelectedIndices[0] == 3)
                    {
                        txbValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        txbValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        txbValue.Show();
                        txbValue.Focus();
                    }
                    break;
                case 1:
                    // Rows 0 to 2 of page 1 are serial settings: baud, parity and a number capped
                    // at 2. Each one opens only when the click is past the first column.
                    if (lstMCU.SelectedIndices[0] == 0)
                    {
                        if (e.X < lstMCU.Columns[0].Width) return;
                        cmbValue.Items.Clear();
                        cmbValue.Items.AddRange(valueComPort);
                        cmbValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        cmbValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        cmbValue.Show();
                        cmbValue.Focus();
                    }
                    else if (lstMCU.SelectedIndices[0] == 1)
                    {
                        if (e.X < lstMCU.Columns[0].Width) return;
                        cmbValue.Items.Clear();
                        cmbValue.Items.AddRange(valueParityPort);
                        cmbValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        cmbValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        cmbValue.Show();
                        cmbValue.Focus();
                    }
                    else if (lstMCU.SelectedIndices[0] == 2)
                    {
                        if (e.X < lstMCU.Columns[0].Width) return;
                        // Maximum is set before Text so the shown cell value is checked against
                        // this row's limit and not against one left from an earlier edit.
                        nudValue.Maximum = 2;
                        nudValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        nudValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        nudValue.Show();
                        nudValue.Focus();
                    }
                    else
                    {
                        // When DevMCU.ChanelMD is true, rows 3, 4 and 6 open nothing in any
                        // column. Row 5 and the rows after 6 stay editable.
                        if (DevMCU.ChanelMD)
                        {
                            if (lstMCU.SelectedIndices[0] == 3) return;
                            if (lstMCU.SelectedIndices[0] == 4) return;
                            if (lstMCU.SelectedIndices[0] == 6) return;
                        }
                        // Unlike the other pages, rows 3 to 6 here are edited by clicking the
                        // first column itself, each row with its own device list.
                        if (e.X < lstMCU.Columns[0].Width && lstMCU.SelectedIndices[0] == 3)
                        {
                            cmbValue.Items.Clear();
                            cmbValue.Items.AddRange(valueMuTpu);
                            cmbValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                            cmbValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                            cmbValue.Show();
                            cmbValue.Focus();
                        }
                        else if (e.X < lstMCU.Columns[0].Width && lstMCU.SelectedIndices[0] == 4)
                        {
                            cmbValue.Items.Clear();
                            cmbValue.Items.AddRange(valueMuTm);
                            cmbValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                            cmbValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                            cmbValue.Show();
                            cmbValue.Focus();
                        }
                        else if (e.X < lstMCU.Columns[0].Width && lstMCU.SelectedIndices[0] == 5)
                        {
                            cmbValue.Items.Clear();
                            cmbValue.Items.AddRange(valueMuPm);
                            cmbValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                            cmbValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                            cmbValue.Show();
                            cmbValue.Focus();
                        }
                        else if (e.X < lstMCU.Columns[0].Width && lstMCU.SelectedIndices[0] == 6)
                        {
                            cmbValue.Items.Clear();
                            cmbValue.Items.AddRange(valueMuPd);
                            cmbValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                            cmbValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                            cmbValue.Show();
                            cmbValue.Focus();
                        }
                        else
                        {
                            // A "-" in the row's second column means the row holds no value, so no
                            // editor is opened for it.
                            if (lstMCU.SelectedItems[0].SubItems[1].Text == "-") return;
                            // The upper limit for this number is the ADDRESS constant, which the
                            // same rule also uses on page 6 row 1.
                            nudValue.Maximum = ADDRESS;
                            nudValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                            nudValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                            nudValue.Show();
                            nudValue.Focus();
                        }
                    }
                    break;
                case 2:
                    if (e.X < lstMCU.Columns[0].Width) return;
                    // When the list has more than 10 rows, the last row is read-only. With 10 rows
                    // or fewer, the last row can still be edited.
                    if (lstMCU.Items[lstMCU.Items.Count - 1].Selected && lstMCU.Items.Count > 10) return;
                    // Row 0 picks from valueMediumType; every other row takes a numeric value in
                    // nudValueFloat.
                    if (lstMCU.SelectedIndices[0] == 0)
                    {
                        cmbValue.Items.Clear();
                        cmbValue.Items.AddRange(valueMediumType);
                        cmbValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        cmbValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        cmbValue.Show();
                        cmbValue.Focus();
                    }
                    else
                    {
                        nudValueFloat.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        nudValueFloat.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        nudValueFloat.Show();
                        nudValueFloat.Focus();
                    }
                    break;
                case 3:
                    // Every row on page 3 opens nudValueFloat, as long as the click is past the
                    // first column.
                    if (e.X < lstMCU.Columns[0].Width) return;
                    nudValueFloat.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                    nudValueFloat.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                    nudValueFloat.Show();
                    nudValueFloat.Focus();
                    break;
                case 4:
                    // Rows 0 to 3 take a number past the first column. Rows 4 and up are split:
                    // the first column picks from valueP0T0, and the value column takes a number.
                    if (lstMCU.SelectedIndices[0] < 4)
                    {
                        if (e.X < lstMCU.Columns[0].Width) return;
                        nudValueFloat.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        nudValueFloat.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        nudValueFloat.Show();
                        nudValueFloat.Focus();
                    }
                    else
                    {
                        if (e.X < lstMCU.Columns[0].Width)
                        {
                            cmbValue.Items.Clear();
                            cmbValue.Items.AddRange(valueP0T0);
                            cmbValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                            cmbValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                            cmbValue.Show();
                            cmbValue.Focus();
                        }
                        else if (e.X > lstMCU.Columns[0].Width)
                        {
                            // A "-" cell has no numeric value to edit, so it stays locked.
                            if (CurrentSubItem.Text == "-") return;
                            nudValueFloat.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                            nudValueFloat.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                            nudValueFloat.Show();
                            nudValueFloat.Focus();
                        }
                    }
                    break;
                case 5:
                    if (e.X < lstMCU.Columns[0].Width) return;
                    // Rows above 3 take a number. Row 0 picks from valueOnOff, and rows 1 to 3
                    // pick from valueOffOn.
                    if (lstMCU.SelectedIndices[0] > 3)
                    {
                        nudValueFloat.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        nudValueFloat.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        nudValueFloat.Show();
                        nudValueFloat.Focus();
                    }
                    else if (lstMCU.SelectedIndices[0] == 0)
                    {
                        cmbValue.Items.Clear();
                        cmbValue.Items.AddRange(valueOnOff);
                        cmbValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        cmbValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        cmbValue.Show();
                        cmbValue.Focus();
                    }
                    else
                    {
                        cmbValue.Items.Clear();
                        cmbValue.Items.AddRange(valueOffOn);
                        cmbValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        cmbValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        cmbValue.Show();
                        cmbValue.Focus();
                    }
                    break;
                case 6:
                    if (e.X < lstMCU.Columns[0].Width) return;
                    // Row 0 picks from valueExchangeRS485, row 2 from valueComPort and row 3 from
                    // valueParityPort. Row 1 and rows 4 and up fall to the numeric editor below.
                    if (lstMCU.SelectedIndices[0] == 0)
                    {
                        cmbValue.Items.Clear();
                        cmbValue.Items.AddRange(valueExchangeRS485);
                        cmbValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        cmbValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        cmbValue.Show();
                        cmbValue.Focus();
                    }
                    else if (lstMCU.SelectedIndices[0] == 2)
                    {
                        cmbValue.Items.Clear();
                        cmbValue.Items.AddRange(valueComPort);
                        cmbValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        cmbValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        cmbValue.Show();
                        cmbValue.Focus();
                    }
                    else if (lstMCU.SelectedIndices[0] == 3)
                    {
                        cmbValue.Items.Clear();
                        cmbValue.Items.AddRange(valueParityPort);
                        cmbValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        cmbValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        cmbValue.Show();
                        cmbValue.Focus();
                    }
                    else
                    {
                        // Row 1 is capped at ADDRESS; rows 4 and up are capped at 2.
                        if (lstMCU.SelectedIndices[0] == 1)
                            nudValue.Maximum = ADDRESS;
                        else
                            nudValue.Maximum = 2;
                        nudValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        nudValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        nudValue.Show();
                        nudValue.Focus();
                    }
                    break;
                case 7:
                    if (e.X < lstMCU.Columns[0].Width) return;
                    // Row 0 picks from valueOffOn and row 3 uses the date picker. The remaining
                    // rows get nudValue or nothing.
                    if (lstMCU.SelectedIndices[0] == 0)
                    {
                        cmbValue.Items.Clear();
                        cmbValue.Items.AddRange(valueOffOn);
                        cmbValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        cmbValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        cmbValue.Show();
                        cmbValue.Focus();
                    }
                    else if (lstMCU.SelectedIndices[0] == 3)
                    {
                        // The cell's text is assigned to dtpValue.Text, so it must be in a form
                        // the date picker can parse.
                        dtpValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        dtpValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        dtpValue.Show();
                        dtpValue.Focus();
                    }
                    else
                    {
                        // Row 3 was handled above, so in practice this only locks row 4.
                        if (lstMCU.SelectedIndices[0] > 2 && lstMCU.SelectedIndices[0] < 5) return;
                        // Limits by row: row 1 → 100, row 2 → 23, rows 5 and up → 1. Row 0 never
                        // reaches here.
                        if (lstMCU.SelectedIndices[0] == 2)
                            nudValue.Maximum = 23;
                        else if (lstMCU.SelectedIndices[0] > 4)
                            nudValue.Maximum = 1;
                        else
                            nudValue.Maximum = 100;
                        nudValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                        nudValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                        nudValue.Show();
                        nudValue.Focus();
                    }
                    break;
                // Any page index without its own case, including -1 when no page is selected,
                // edits the cell as free text.
                default:
                    if (e.X < lstMCU.Columns[0].Width) return;
                    txbValue.SetBounds(x + lstMCU.Left, this.CurrentSubItem.Bounds.Top + lstMCU.Top, width, CurrentSubItem.Bounds.Height);
                    txbValue.Text = this.CurrentSubItem.Text;//это текст из итема текущего
                    txbValue.Show();
                    txbValue.Focus();
                    break;
            }
        }

        /// <summary>
        /// Ends a text-box edit from the keyboard. Both keys only set CancelEdit and hide the box;
        /// the commit or discard itself happens in txbValue_Leave.
        /// </summary>
        private void txbValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                // Enter (13) keeps the edit. Handled suppresses the key so the text box does not
                // process it.
                case (char)13:
                    this.CancelEdit = false;
                    e.Handled = true;
                    // Hiding the focused editor moves focus away, which raises Leave, where the
                    // text is written back.
                    this.txbValue.Hide();
                    break;
                // Escape (27) marks the edit as cancelled, so the following Leave leaves the cell
                // unchanged.
                case (char)27:
                    this.CancelEdit = true;
                    e.Handled = true;
                    this.txbValue.Hide();
                    break;
            }
        }

        /// <summary>
        /// Runs after Enter, after Escape, or when focus simply moves elsewhere. In that last case
        /// CancelEdit is false, so clicking away also commits.
        /// </summary>
        private void txbValue_Leave(object sender, EventArgs e)
        {
            this.txbValue.Hide();

            if (!this.CancelEdit)
            {
                // The text is written to CurrentSubItem as typed, with no parsing or range check.
                this.CurrentSubItem.Text = this.txbValue.Text;
            }
            else
            {
                // The flag is reset after one use, so the next edit commits by default unless
                // Escape is pressed again.
                this.CancelEdit = false;
            }
            this.txbValue.Focus();
        }

        /// <summary>
        /// Same commit-or-discard logic as txbValue_Leave, with one extra rule on which rows may
        /// receive the combo's text.
        /// </summary>
        private void cmbValue_Leave(object sender, EventArgs e)
        {
            this.cmbValue.Hide();

            if (!this.CancelEdit)
            {
                // On pages 1 and 4, only rows 0 and 1 get the combo's text copied to the cell.
                // Example: choosing from the device list on page 1 row 3 hides the combo but
                // leaves the cell's text unchanged here. Every other page copies for any row.
                if (cmbListPage.SelectedIndex != 1 && cmbListPage.SelectedIndex != 4)
                    this.CurrentSubItem.Text = this.cmbValue.Text;
                else if (lstMCU.SelectedIndices[0] < 2)
                    this.CurrentSubItem.Text = this.cmbValue.Text;
            }
            else
            {
                // Clears the cancel request so it does not carry over into the next edit.
                this.CancelEdit = false;
            }
            this.cmbValue.Focus();
        }

        /// <summary>
        /// Keyboard handling for the combo, matching txbValue_KeyPress: Enter keeps and Escape
        /// cancels, and both hide the combo so cmbValue_Leave does the rest.
        /// </summary>
        private void cmbValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case (char)13:
                    this.CancelEdit = false;
                    e.Handled = true;
                    this.cmbValue.Hide();
                    break;
                case (char)27:
                    this.CancelEdit = true;
                    e.Handled = true;
                    this.cmbValue.Hide();
                    break;
            }
        }
    }
}
