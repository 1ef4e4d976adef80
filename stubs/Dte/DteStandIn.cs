// Stand-in for the development environment's automation object (DTE2), made from a name, a
// version and the names of the available commands; the environment itself is not rebuilt.
// It answers only the members that the add-ins call; any other throws NotImplementedException.
using System;
using System.Reflection;
using EnvDTE;
using EnvDTE80;

namespace Dte
{
	public class DteStandIn: DispatchProxy
	{
		public static DTE2 Create(string name, string version, params string[] availableCommands)
		{
			return new DteStandIn { version = version, availableCommands = availableCommands }.Share<DTE2>(name);
		}

		protected override object Invoke(MethodInfo targetMethod, object[] args)
		{
			switch (targetMethod.Name)
			{
				case "get_Name":
					return name;
				case "get_Version":
					return version;
				case "get_Commands":
					return Share<Commands2>(name);
				case "Item":
					return Share<Command>((string)args[0]);
				case "get_IsAvailable":
					return Array.IndexOf(availableCommands, name) >= 0;
				case "ExecuteCommand":
					Console.WriteLine("Executed " + args[0]);
					return null;
			}
			throw new NotImplementedException(targetMethod.Name);
		}

		// Makes a proxy of the given interface that shares this one's commands.
		private T Share<T>(string name_)
		{
			T proxy = Create<T, DteStandIn>();
			var standIn = (DteStandIn)(object)proxy;
			standIn.name = name_;
			standIn.version = version;
			standIn.availableCommands = availableCommands;
			return proxy;
		}

		private string name;
		private string version;
		private string[] availableCommands;
	}
}
