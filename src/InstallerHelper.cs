using System;
using System.Collections;
using System.Diagnostics;
using System.Configuration.Install;
using Microsoft.Win32;
using System.IO;

// This attribute tells the installer to call this class during its operation
[System.ComponentModel.RunInstallerAttribute(true)]
public class InstallerHelper : Installer
{
	// This override is called when the application is installed
	public override void Install(IDictionary stateSaver)
	{
		// First, call the base class version of this method
		base.Install (stateSaver);
	}		// End of Install()
	
	// This override is called when the applciation is uninstalled
	public override void Uninstall(IDictionary savedState)
	{
		// First, kill any running processes that we might have created
		try {
			// Running instances are stopped before the base uninstall so their files are not held
			// open while they are removed; any failure is ignored so the uninstall still goes
			// ahead.
			KillRunningApplication();
		}
		catch { }

		// Then, call the base class version of this method
		base.Uninstall (savedState);

		// Following processes with try/ignore to protect installer from failing
		try {
			// Each cleanup step has its own try so that one failing, such as a missing folder,
			// does not skip the next or fail the uninstall.
			RemoveApplicationDataEntry();
		}
		catch
		{ }
		
		try {
			RemoveApplicationRegisterAutoRunEntries();
		}
		catch 
		{ }

	}		// End of Uninstall()

	// This routine removes any Autorun entries from the registry
	private void RemoveApplicationRegisterAutoRunEntries()
	{
		// We will find any registry values that contain RunClik Launch
		// and delete them.
		const string keyName = @"Software\Microsoft\Windows\CurrentVersion\Run";

		// Get the Key specified from the Local Machine branch of the registry and open it for
		// write (true = open for write)
		RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName, true);

		// Enumerate the values in this key (only if we got a valid key)
		if (key != null) {
			
			// The names are taken into an array first, so deleting values inside the loop does not
			// disturb the enumeration.
			string[] vals = key.GetValueNames();

			foreach (string valName in vals)
			{
				// This is a case-sensitive substring match, so any value whose name contains this
				// text is removed.
				if (valName.IndexOf("RunClik Launch") > -1)
				{
					// This is a value we added so delete it
					key.DeleteValue(valName, false);
				}
			}

			// Close this key
			key.Close();
		}
	}

	// This routine removes the application data folder when the software is uninstalled.
	private void RemoveApplicationDataEntry()
	{
		// Get the app data folder and append the installer directory
		string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		// The folder is under the application data of the account running the uninstall.
		path += "\\BelveTec Software\\RunClik";

		// Now, delete it ... we assume that everything has been closed (we killed it)
		// so we will never have an access violation hopefully.
		Directory.Delete(path, true);
	}

	// This routine will kill any processes currently running.
	private void KillRunningApplication()
	{
		// Let's see if we have a RunClik process running and kill it
		Process [] procs = Process.GetProcessesByName("RunClik");
		foreach (Process proc in procs)
		{
			// Close the Main Window (if there is one)
			if (proc.CloseMainWindow() == false)
			{
				// Kill only when no close message could be posted, for example when the process
				// has no main window.
				proc.Kill();
			}
		}
	}

	// List all the paramateres that were passed.
	private void EnumerateParameters()
	{
		string sList="";

		// Enumerate the parameters that were sent
		if (Context.Parameters != null && Context.Parameters.Count > 0)
			foreach (string skey in Context.Parameters.Keys)
			{
				// Add a line of text to the output for this parameter
				sList += skey +" ->"+ Context.Parameters[skey] + " | ";

			}
	}		// End of EnumerateParameters()
}	// End of class InstallerHelper
