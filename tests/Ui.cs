using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace vd3.Tests
{
	/// <summary>Reaches a form's controls and handlers as the designer wired them.</summary>
	static class Ui
	{
		const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		public static T Get<T>(object form, string name) => (T)form.GetType().GetField(name, All).GetValue(form);

		/// <summary>Runs an event handler such as btnWrite_Click(sender, EventArgs).</summary>
		public static void Raise(object form, string handler) => Call(form, handler, null, EventArgs.Empty);

		public static void Call(object form, string method, params object[] args) =>
			form.GetType().GetMethod(method, All).Invoke(form, args);

		/// <summary>Pumps messages until cond holds or ms pass; returns cond.</summary>
		public static bool WaitFor(Func<bool> cond, int ms = 5000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(ms);
			while (!cond() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(20); }
			return cond();
		}

		/// <summary>
		/// Runs open, which shows a modal dialog; onShown runs once the dialog is up, then every
		/// form but main is closed. Returns the dialog that was open.
		/// </summary>
		public static Form Modal(Form main, Action open, Action<Form> onShown = null, int afterMs = 300)
		{
			Form seen = null;
			DateTime shown = DateTime.MaxValue;
			var timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += (s, e) => {
				var others = Application.OpenForms.Cast<Form>().Where(f => f != main).ToList();
				if (seen == null && others.Count > 0) { seen = others[0]; shown = DateTime.Now; onShown?.Invoke(seen); }
				if (seen != null && DateTime.Now > shown.AddMilliseconds(afterMs))
					foreach (Form f in others) f.Close();
			};
			timer.Start();
			open();
			timer.Stop();
			return seen;
		}
	}
}
