using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.VisualBasic.ApplicationServices;

namespace MoteurDPE.My
{
	// Démarrage de l'application, tel que VB le génère (My.MyApplication)
	[GeneratedCode("MyTemplate", "11.0.0.0")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class MyApplication : WindowsFormsApplicationBase
	{
		[STAThread]
		[DebuggerHidden]
		internal static void Main(string[] Args)
		{
			System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
			MyProject.Application.Run(Args);
		}

		[DebuggerStepThrough]
		public MyApplication()
		{
			this.SaveMySettingsOnExit = true;
		}

		[DebuggerStepThrough]
		protected override void OnCreateMainForm()
		{
			this.MainForm = MyProject.Forms.FormMain;
		}
	}

	[GeneratedCode("MyTemplate", "11.0.0.0")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal class MyComputer : Microsoft.VisualBasic.Devices.Computer
	{
	}
}
