using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace DashRunner
{
	static class Program
	{
		/// <summary>
		/// Form1 sets killApp once it has started AppAutoUpdater, which then needs this process
		/// gone before it copies the update in; Kill skips the finalizers, which under Mono can
		/// hang the exit.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Form1 form = new Form1();
			Application.Run(form);
			if (form.killApp)
				Process.GetCurrentProcess().Kill();
		}
	}
}
