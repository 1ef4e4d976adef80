/*
 * Adds "new horizontal/vertical tab group" items to the tab context menus raised by the Tabs
 * Studio engine, and runs the matching DTE command on click. The menu items are built once in the
 * constructor. OnConnection must run before any menu opens, because it stores the engine and DTE
 * and fixes which command names are used. On each opening, the items are inserted beside a named
 * separator only if the tab and its group are selected and a command is available.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using AddinsCommon;
using EnvDTE;
using EnvDTE80;
using TabsStudioExt;
namespace NewGroup
{
	public class NewGroup: ITabsStudioAddin
	{
		/// <summary>
		/// The same two items are reused on every menu opening. Icons load from pack URIs in the
		/// NewGroup assembly.
		/// </summary>
		public NewGroup()
		{
			Image horizontalImage = new Image();
			horizontalImage.Source = new BitmapImage(new Uri("pack://application:,,,/NewGroup;component/horizontal.png"));
			Image verticalImage = new Image();
			verticalImage.Source = new BitmapImage(new Uri("pack://application:,,,/NewGroup;component/vertical.png"));
			newHorizontalTabGroupMenuItem = new MenuItem();
			newHorizontalTabGroupMenuItem.Icon = horizontalImage;
			newHorizontalTabGroupMenuItem.Header = "New horizontal tab group";
			newHorizontalTabGroupMenuItem.Click += NewHorizontalTabGroup;
			newVerticalTabGroupMenuItem = new MenuItem();
			newVerticalTabGroupMenuItem.Icon = verticalImage;
			newVerticalTabGroupMenuItem.Header = "New vertical tab group";
			newVerticalTabGroupMenuItem.Click += NewVerticalTabGroup;
		}

		public void OnConnection(ITabsStudioEngine engine_, DTE2 dte_)
		{
			engine = engine_;
			dte = dte_;
			// The host kind is read once here. It decides the command names returned by both
			// Get...Command methods.
			isWpfShell = new VsVersion(dte).IsWpfShell();
			engine.OpeningTabExtensionContextMenu += OpeningTabExtensionContextMenu;
			engine.OpeningTabContextMenu += OpeningTabContextMenu;
		}

		public void OnDisconnection()
		{
			// Removes the two subscriptions made in OnConnection.
			engine.OpeningTabExtensionContextMenu -= OpeningTabExtensionContextMenu;
			engine.OpeningTabContextMenu -= OpeningTabContextMenu;
		}

		private void OpeningTabExtensionContextMenu(object sender, OpeningTabExtensionContextMenuEventArgs e)
		{
			// Extension menus get the items only while the tab extension is active; plain tab
			// menus always reach the shared check.
			if (e.TabExtension.IsExtensionActive)
			{
				OpeningContextMenu(e.ContextMenu, e.Tab, e.Tabs);
			}
		}

		private void OpeningTabContextMenu(object sender, OpeningTabContextMenuEventArgs e)
		{
			OpeningContextMenu(e.ContextMenu, e.Tab, e.Tabs);
		}

		private void OpeningContextMenu(ContextMenu menu, Tab tab, Tabs tabs)
		{
			if (tab.IsTabSelected && tabs.IsGroupSelected)
			{
				// At least one command must be available here; PlaceMenuItems then checks each
				// command again and inserts only the available ones.
				if (IsCommandAvailable(GetNewHorizontalTabGroupCommand()) ||
					IsCommandAvailable(GetNewVerticalTabGroupCommand()))
				{
					PlaceMenuItems(menu);
				}
			}
		}

		/// <summary>
		/// Acts on the first control named as either separator. With TabsStudioSeparator at index
		/// 4, a new Separator goes in at 4, the items at 5 and 6, and the marker ends at 7. With
		/// TabGroupsSeparator, the items go right after the marker.
		/// </summary>
		private void PlaceMenuItems(ContextMenu menu)
		{
			foreach (var item in menu.Items)
			{
				var control = item as Control;
				if (control != null)
				{
					if (control.Name.Equals("TabsStudioSeparator") || control.Name.Equals("TabGroupsSeparator"))
					{
						int index = menu.Items.IndexOf(item);
						if (control.Name.Equals("TabsStudioSeparator"))
						{
							menu.Items.Insert(index, new Separator());
						}
						index++;
						if (IsCommandAvailable(GetNewHorizontalTabGroupCommand()))
						{
							menu.Items.Insert(index++, newHorizontalTabGroupMenuItem);
						}
						if (IsCommandAvailable(GetNewVerticalTabGroupCommand()))
						{
							menu.Items.Insert(index++, newVerticalTabGroupMenuItem);
						}
						// Items were inserted into the collection being enumerated, so the loop
						// must stop here rather than continue.
						break;
					}
				}
			}
		}

		private void NewHorizontalTabGroup(object sender, RoutedEventArgs e)
		{
			ExecuteCommand(GetNewHorizontalTabGroupCommand());
		}

		private void NewVerticalTabGroup(object sender, RoutedEventArgs e)
		{
			ExecuteCommand(GetNewVerticalTabGroupCommand());
		}

		private void ExecuteCommand(string command)
		{
			dte.ExecuteCommand(command, "");
		}

		private bool IsCommandAvailable(string command)
		{
			// If Commands is not a Commands2, every command reports unavailable and no items
			// appear.
			var commands = dte.Commands as Commands2;
			if (commands == null)
			{
				return false;
			}
			// The second argument is the command ID; with a name string the name alone selects the
			// command. Item throws ArgumentException for a missing command; that yields false, not an
			// error.
			Command com;
			try
			{
				com = commands.Item(command, 0);
			}
			catch (ArgumentException)
			{
				return false;
			}
			// A command that is found still counts only while the host reports it available.
			return com != null && com.IsAvailable;
		}
		
		private string GetNewHorizontalTabGroupCommand()
		{
			// WPF-shell hosts have tab group commands; other hosts use the window tiling commands
			// instead.
			if (isWpfShell)
			{
				return "Window.NewHorizontalTabGroup";
			}
			return "Window.TileHorizontally";
		}
		
		private string GetNewVerticalTabGroupCommand()
		{
			if (isWpfShell)
			{
				return "Window.NewVerticalTabGroup";
			}
			return "Window.TileVertically";
		}

		private ITabsStudioEngine engine = null;
		private DTE2 dte = null;
		private MenuItem newHorizontalTabGroupMenuItem;
		private MenuItem newVerticalTabGroupMenuItem;
		private bool isWpfShell;
	}
}
