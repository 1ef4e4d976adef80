/*
 * Checks which shell kind VsVersion reports for several environment names and version strings,
 * building each environment as a DteStandIn made from that name and version with no available
 * commands.
 */
using AddinsCommon;
using Dte;
using Xunit;

namespace Tests
{
	public class VsVersionTests
	{
		[Fact]
		public void DetectsShellFromNameAndVersion()
		{
			// IsWpfShell, IsExtension for each branch of DetectVersion.
			Check("Microsoft Visual Studio", "10.0", true, false);
			Check("Microsoft Visual Studio", "11.0", true, false);
			Check("Microsoft Visual Studio", "14.0", true, true);
			Check("Microsoft Visual Studio", "9.0", false, false);
			// Management Studio cases pass a four-part version string rather than the two-part
			// form used above.
			Check("Microsoft SQL Server Management Studio", "2015.0130.1601.5", true, true);
			Check("Microsoft SQL Server Management Studio", "2011.0110.2100.60", true, false);
			Check("Microsoft SQL Server Management Studio", "2007.0100.1600.22", false, false);
		}

		private static void Check(string name, string version, bool isWpfShell, bool isExtension)
		{
			var vsVersion = new VsVersion(DteStandIn.Create(name, version));
			// A failed Assert throws, so the test stops at the first mismatching case and later
			// cases go unchecked.
			Assert.Equal(isWpfShell, vsVersion.IsWpfShell());
			Assert.Equal(isExtension, vsVersion.IsExtension());
		}
	}
}
