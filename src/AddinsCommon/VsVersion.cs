/*
 * Works out the kind of host IDE once, when constructed, from the DTE name and version string. The
 * IsWpfShell and IsExtension queries then answer from that stored result.
 */
using System;
using EnvDTE80;

namespace AddinsCommon
{
	internal class VsVersion
	{
		private enum Version
		{
			VS2008,
			
			VS2010,
			
			VS11,
			
			VS14,
			
			SSMS,
			
			SSMS2012,
			
			SSMS2016
		}
		
		public VsVersion(DTE2 dte_)
		{
			dte = dte_;
			version = DetectVersion();
		}
		
		public bool IsWpfShell()
		{
			return version == Version.VS2010 || version == Version.VS11 || version == Version.VS14 ||
				version == Version.SSMS2012 || version == Version.SSMS2016;
		}

		public bool IsExtension()
		{
			return version == Version.VS14 || version == Version.SSMS2016;
		}

		/// <summary>
		/// Only the exact SSMS name takes the first branch. Any other host is matched on exact
		/// version strings, and an unmatched one such as "9.0" falls through to VS2008.
		/// </summary>
		private Version DetectVersion()
		{
			if (dte.Name.Equals("Microsoft SQL Server Management Studio"))
			{
				// The two characters from index 6 decide the SSMS generation; any value other than
				// 11, 12 or 13 gives plain SSMS.
				string major = dte.Version.Substring(6, 2);
				if (major.Equals("13"))
				{
					return Version.SSMS2016;
				}
				if (major.Equals("11") || major.Equals("12"))
				{
					return Version.SSMS2012;
				}
				return Version.SSMS;
			}
			if (dte.Version.Equals("10.0"))
			{
				return Version.VS2010;
			}
			if (dte.Version.Equals("11.0") || dte.Version.Equals("12.0"))
			{
				return Version.VS11;
			}
			if (dte.Version.Equals("14.0") || dte.Version.Equals("15.0"))
			{
				return Version.VS14;
			}
			return Version.VS2008;
		}

		private DTE2 dte;
		private Version version;
	}
}
