/*
 * Exercises InstallerHelper against real machine state: each uninstall test sets up HKLM Run
 * values (and sometimes a RunClik process and settings folder), calls Uninstall with null saved
 * state, then checks what was removed and what survived.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

public class InstallerHelperTests
{
	static readonly string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\BelveTec Software\\RunClik";

	// Mono shares one handle per key, and Uninstall closes it: open it anew after each call
	static RegistryKey Run()
	{
		return Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
	}

	[Fact]
	public void InstallCompletesInTheHostThatPicksIt()
	{
		// Hosts run only classes marked RunInstaller(true); after checking that, Install with an
		// empty state must finish without throwing.
		Assert.True(typeof(InstallerHelper).GetCustomAttribute<RunInstallerAttribute>().RunInstaller);
		new InstallerHelper().Install(new Hashtable());
	}

	[Fact]
	public void UninstallStopsRunClikAndDeletesItsFolderAndAutorunValues()
	{
		// Copying sleep to a file named RunClik gives a process that lives 60 seconds, so the
		// 5-second wait passes only if Uninstall stops it.
		string exe = Path.Combine(Path.GetTempPath(), "RunClik");
		File.Copy("/bin/sleep", exe, true);
		Process proc = Process.Start(exe, "60");
		Directory.CreateDirectory(folder);
		File.WriteAllText(Path.Combine(folder, "settings"), "");
		RegistryKey run = Run();
		run.SetValue("RunClik Launch", "");
		run.SetValue("Old RunClik Launch 2", "");
		// This unrelated value must survive, showing Uninstall leaves other Run entries alone.
		run.SetValue("InstallerHelperTests", "kept");

		new InstallerHelper().Uninstall(null);

		Assert.True(proc.WaitForExit(5000));
		run = Run();
		Assert.False(Directory.Exists(folder));
		Assert.Null(run.GetValue("RunClik Launch"));
		Assert.Null(run.GetValue("Old RunClik Launch 2"));
		Assert.Equal("kept", run.GetValue("InstallerHelperTests"));
		run.DeleteValue("InstallerHelperTests");
		File.Delete(exe);
	}

	[Fact]
	public void UninstallGoesOnWithNoRunClikRunningAndNoFolder()
	{
		Run().SetValue("RunClik Launch", "");

		new InstallerHelper().Uninstall(null);

		Assert.Null(Run().GetValue("RunClik Launch"));
	}
}
