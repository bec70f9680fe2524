/*
 * Creates a ResourceManager whose base name is the executing assembly's name, a dot, then the
 * package name.
 */
using System.Resources;
using System.Reflection;

namespace com.mivenia.resource
{
	public class ResourceProvider
	{


		public System.Resources.ResourceManager GetResourceManagerForPackage(string packageName)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			return new System.Resources.ResourceManager(assembly.GetName().Name + "." + packageName, assembly);
		}


	}
}
