using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.ComponentModel.Design;
using System.Security;



using Microsoft.Win32;
using Syvetix.GSUtils;



namespace Syvetix.SyvetixCenter
{
	/// <summary>
	/// Entry point only; the Form base is never shown. Exits silently in every case, with no exit
	/// code set.
	/// </summary>
	public class CenterControl : Form
	{

		[STAThread]
		private static void Main(string[] args)
		{

			try
			{
				// No argument is treated as SHOW.
				if(args.Length==0)
				{
					args=new string[]{"SHOW"};
				}

				try
				{
					// bail when this has been setup to be a multi-server environment
					using(RegistryKey rk=Registry.LocalMachine.OpenSubKey(@"SOFTWARE\SYVETIX"))
					if(rk!=null)
					{
						// Only the exact string "True" counts; a missing value, other casing, or a
						// non-string value yields false.
						if("True" == (string)rk.GetValue("MultiServer"))
						{
							Logger.WriteToLog("They have the multi-server setting turned on.  I'm not going to do my center control logic.");
							return;
						}
					}
				}
				catch(Exception e)
				{
					// A failed registry read is logged but does not stop the run.
					Logger.WriteToLog("Error while loading settings about being on a multi-server environment.", e);
				}

				try
				{
					// we don't want them to run on Term Server;  
					Process[] allTermServDotExes = Process.GetProcessesByName("termserv");
					Process[] allTermSrvDotExes = Process.GetProcessesByName("termsrv");
					if(allTermServDotExes.Length > 0 || allTermSrvDotExes.Length > 0)
					{
                        Logger.WriteToLog("Terminal Service found; i'm not going to do my center control logic. termexes: " + allTermServDotExes.Length + "; terms2: " + allTermSrvDotExes.Length);
						return;
					}
				}
				catch(Exception)
				{}

				ArrayList greeshadesCenters=new ArrayList();
				greeshadesCenters.AddRange(Process.GetProcessesByName("SyvetixCenter"));
				greeshadesCenters.AddRange(Process.GetProcessesByName("PTOClient"));
				if(greeshadesCenters.Count==0)
				{
					return;
				}

				foreach(Process syvetixCenter in greeshadesCenters)
				{
					try
					{
						// Matching is case-sensitive; an unknown argument does nothing to each
						// process.
						switch(args[0])
						{
							case "CLOSE":
								// Kill ends the process without letting it save or prompt.
								syvetixCenter.Kill();
								break;
							case "SHOW":
								// A process with no main window gives a zero handle here.
								VisualUtils.ManipulateWindow(syvetixCenter.MainWindowHandle,VisualUtils.WindowStates.sw_shownormal);
								break;
							case "MINIMIZE":
								VisualUtils.ManipulateWindow(syvetixCenter.MainWindowHandle,VisualUtils.WindowStates.sw_showminimized);
								break;
							case "RESTORE":
								VisualUtils.ManipulateWindow(syvetixCenter.MainWindowHandle,VisualUtils.WindowStates.sw_restore);
								break;
						}
					}
					catch(Exception e)
					{
						Logger.WriteToLog("Error while doing "+args[0]+" on a center.", e);
					}
				}
			}
			catch{}
			
			

		}
	
	}
}
