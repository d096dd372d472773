using System.Collections;
using System.ComponentModel;
using System.Reflection;
using Xunit;

public class InstallerHelperTests
{
	[Fact]
	public void InstallCompletesInTheHostThatPicksIt()
	{
		Assert.True(typeof(InstallerHelper).GetCustomAttribute<RunInstallerAttribute>().RunInstaller);
		new InstallerHelper().Install(new Hashtable());
	}
}
