// Stand-in for the interface of the host program that loads the add-ins: the members that they
// call, with no logic. The host itself is not rebuilt.
using System;
using System.Windows.Controls;
using EnvDTE80;

namespace TabsStudioExt
{
	public interface ITabsStudioAddin
	{
		void OnConnection(ITabsStudioEngine engine, DTE2 dte);

		void OnDisconnection();
	}

	public interface ITabsStudioEngine
	{
		event EventHandler<OpeningTabContextMenuEventArgs> OpeningTabContextMenu;

		event EventHandler<OpeningTabExtensionContextMenuEventArgs> OpeningTabExtensionContextMenu;
	}

	public class OpeningTabContextMenuEventArgs: EventArgs
	{
		public ContextMenu ContextMenu { get; set; }
		public Tab Tab { get; set; }
		public Tabs Tabs { get; set; }
	}

	public class OpeningTabExtensionContextMenuEventArgs: OpeningTabContextMenuEventArgs
	{
		public TabExtension TabExtension { get; set; }
	}

	public class Tab
	{
		public bool IsTabSelected { get; set; }
	}

	public class Tabs
	{
		public bool IsGroupSelected { get; set; }
	}

	public class TabExtension
	{
		public bool IsExtensionActive { get; set; }
	}
}
