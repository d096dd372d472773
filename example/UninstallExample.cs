// Stands in for "InstallUtil /u": Mono's InstallUtil calls Install there, not Uninstall.
public static class UninstallExample
{
	/// <summary>
	/// Calls Uninstall directly, without going through an install host.
	/// </summary>
	public static void Main()
	{
		// A host with no saved state passes null
		new InstallerHelper().Uninstall(null);
	}
}
