using System;
using System.Reflection;

namespace DWLPRSrv
{
	#region Plugins

	public enum CameraType
	{
		LocalDevice = 0,
		NetworkIpCamera,
		VideoFile,
		MilestoneCamera,
	}

	public class Plugin
	{
		#region sensor plugin interface

		//plugin sensor
		public static ISensor GetSensorPlugin(string path)
		{
			// Any failure to load, list types or create an instance is swallowed, and the method
			// returns null; callers must check for null.
			try
			{
				//load assembly
				Assembly assembly = Assembly.LoadFile(path); 
				//get main module
				Module[] modules = assembly.GetModules();
				// Only the first module of the assembly is searched, and the first type assignable
				// to ISensor that is no interface or abstract class is created, so it needs a public
				// parameterless constructor.
				Module main = modules[0];
				Type[] types = main.GetTypes();				
				//check type
				foreach (Type type in types)
				{
					//verify if it is a sensor

					if (typeof(ISensor).IsAssignableFrom(type) == true && !type.IsAbstract) 
					{
						//get sensor instance
						ISensor sensor = (ISensor) Activator.CreateInstance(type); 
						//return sensor
						return sensor; 
					}
				}
			}
			catch (Exception) { }
			return null;
		}

		#endregion
	}

	#endregion
}
