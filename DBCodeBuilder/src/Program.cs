/*
 * Entry point: applies WinForms visual styles and text rendering, then runs Main_Designer until
 * that window closes.
 */
using System;
using System.Windows.Forms;

namespace DBCodeBuilder
{
	static class Program
	{
		/// <summary>
		/// Starts the designer window.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			// Must run before the first window is created, so it comes before Application.Run.
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Main_Designer());
		}
	}
}
