/*
 * Tests the field-set dialog, which saves and loads the field list to a .cfg file named after the
 * device type and applies it to frmMain.fDevices. For example, "334" uses 334.cfg and "5133.2"
 * uses 5133_2.cfg. Each test instance snapshots every field's visibility and type, and Dispose
 * restores them and deletes the file. This matters because the dialog changes shared static state.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace vd3.Tests
{
	public class FieldsTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so the snapshot is taken fresh every time.
		/// </summary>
		readonly (bool, string)[] saved = frmMain.fDevices.Select(d => (d.FieldVisible, d.FieldType)).ToArray();

		public void Dispose()
		{
			for (int i = 0; i < saved.Length; i++) { frmMain.fDevices[i].SetFieldVisible(saved[i].Item1); frmMain.fDevices[i].SetFieldType(saved[i].Item2); }
			File.Delete("334.cfg");
		}

		static void Unit(frmFields f, int row, string unit)
		{
			Ui.Get<ListView>(f, "lstFields").Items[row].Selected = true;
			Ui.Get<ComboBox>(f, "cmbFieldType").Text = unit;
		}

		/// <summary>
		/// Each row becomes its text plus '+' or '-' for its check box, so comparing arrays covers
		/// both name and checked state.
		/// </summary>
		static string[] Texts(ListView list) => list.Items.Cast<ListViewItem>().Select(i => i.Text + (i.Checked ? "+" : "-")).ToArray();

		[Fact]
		public void SavedFieldSetLoadsBackAndApplies()
		{
			frmMain.TypeDevice = "334";
			using (var f = new frmFields())
			{
				f.Show();
				var list = Ui.Get<ListView>(f, "lstFields");
				list.Items[2].Checked = false;     // T1
				Unit(f, 7, "ГДж");                  // W1
				Ui.Raise(f, "btnSave_Click");
				string[] savedList = Texts(list);

				// Changing the rows after saving lets the load prove that it restores the saved
				// state rather than leaving the list untouched.
				list.Items[2].Checked = true;
				list.Items[3].Checked = false;
				Unit(f, 7, "Гкал");
				Ui.Raise(f, "btnLoad_Click");
				Assert.Equal(savedList, Texts(list));
				list.Items[1].Selected = true;     // the status row
				// Replacing applies the list to fDevices, which the asserts below check after the
				// dialog is disposed.
				Ui.Raise(f, "btnReplace_Click");
			}
			Assert.False(frmMain.fDevices[2].FieldVisible);
			Assert.True(frmMain.fDevices[3].FieldVisible);
			Assert.Equal("ГДж", frmMain.fDevices[7].FieldType);
			Assert.Equal(1, frmMain.ChangeList);
		}

		[Fact]
		public void LoadingWithoutAFileLeavesTheList()
		{
			frmMain.TypeDevice = "5133.2";
			// Deleting the file first makes the load fail regardless of what earlier runs left
			// behind.
			File.Delete("5133_2.cfg");
			using (var f = new frmFields())
			{
				f.Show();
				var list = Ui.Get<ListView>(f, "lstFields");
				string[] before = Texts(list);
				Assert.NotNull(Ui.Modal(f, () => Ui.Raise(f, "btnLoad_Click")));   // the message box
				Assert.Equal(before, Texts(list));
			}
		}
	}
}
