// Plays the host program's part: starts the add-in, opens both of its context menus, clicks every
// item in them and stops the add-in. It needs WPF, so it runs on Windows only.
using System;
using System.Windows;
using System.Windows.Controls;
using Dte;
using TabsStudioExt;

namespace Example
{
	public class Example: ITabsStudioEngine
	{
		public event EventHandler<OpeningTabContextMenuEventArgs> OpeningTabContextMenu;

		public event EventHandler<OpeningTabExtensionContextMenuEventArgs> OpeningTabExtensionContextMenu;

		[STAThread]
		public static void Main(string[] args)
		{
			// The host has an Application; the add-in's pack URIs need the scheme that it registers.
			new Application();
			var dte = DteStandIn.Create("Microsoft Visual Studio", args.Length > 0 ? args[0] : "14.0",
				"Window.NewHorizontalTabGroup", "Window.NewVerticalTabGroup", "Window.TileHorizontally", "Window.TileVertically");
			var engine = new Example();
			var addin = new NewGroup.NewGroup();
			addin.OnConnection(engine, dte);
			var tab = new Tab { IsTabSelected = true };
			var tabs = new Tabs { IsGroupSelected = true };
			// The host reuses its menu, so the same one is filled anew for each opening.
			var menu = new ContextMenu();
			engine.OpeningTabContextMenu(engine, new OpeningTabContextMenuEventArgs
				{ ContextMenu = Fill(menu, "TabsStudioSeparator"), Tab = tab, Tabs = tabs });
			PrintAndClick(menu);
			engine.OpeningTabExtensionContextMenu(engine, new OpeningTabExtensionContextMenuEventArgs
				{ ContextMenu = Fill(menu, "TabGroupsSeparator"), Tab = tab, Tabs = tabs,
				TabExtension = new TabExtension { IsExtensionActive = true } });
			PrintAndClick(menu);
			addin.OnDisconnection();
		}

		private static ContextMenu Fill(ContextMenu menu, string separatorName)
		{
			menu.Items.Clear();
			menu.Items.Add(new MenuItem { Header = "Close" });
			menu.Items.Add(new Separator { Name = separatorName });
			return menu;
		}

		// Prints an item a line and clicks it; the host's own item has no handler.
		private static void PrintAndClick(ContextMenu menu)
		{
			Console.WriteLine();
			foreach (var item in menu.Items)
			{
				var menuItem = item as MenuItem;
				if (menuItem == null)
				{
					Console.WriteLine("----");
					continue;
				}
				Console.WriteLine(menuItem.Header);
				menuItem.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
			}
		}
	}
}
