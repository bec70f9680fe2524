/*
 * Looks up label strings from embedded resources for the chosen language. At construction and each
 * time the language is set, a fresh table is built holding one .NET ResourceManager under the
 * "Labels" key, whose base name is the language code plus "_Labels"; GetLabel reads through that
 * manager.
 */
using System;
using System.Collections;
using System.Resources;


namespace com.mivenia.resource
{
	public class ResourceManager : IResourceManager
	{
		private const string RESOURCE_NOT_FOUND = "*** ? ***";
		private const string LABEL_PACKAGE_KEY = "Labels";


		private const string RESOURCE_LANGUAGE_ENGLISCH ="en";
		private const string RESOURCE_LANGUAGE_DEUTSCH ="de";
		private const string RESOURCE_LANGUAGE_FRANZOESISCH ="fr";
		private const string RESOURCE_LANGUAGE_ITALIENISCH ="it";
		private const string RESOURCE_LANGUAGE_SPANISCH ="es";

		private Hashtable m_resourceManagers;
		/// <summary>
		/// German is the initial language, so a new instance loads the "de_Labels" resources.
		/// </summary>
		private ISOCode m_Language = ISOCode.de;
		
		public ResourceManager()
		{
			InitResources();
		}

		public ISOCode Language
		{
			get{return m_Language;}

			set{
				m_Language = value;
				// Rebuilding here is what makes later GetLabel calls read the new language's
				// resources.
				InitResources();
			}
		}

		public string GetLabel(string resourceKey)
		{
			return GetResource(resourceKey,LABEL_PACKAGE_KEY);
		}
		
		private void InitResources()
		{
			ResourceProvider resourceProvider = new ResourceProvider();
			// A new table each time keeps Hashtable.Add from throwing on the already present
			// "Labels" key.
			m_resourceManagers = new Hashtable();
			CreateResourceManagersForType(
				LABEL_PACKAGE_KEY
				,internalLanguage+"_Labels"
				,resourceProvider
                );

		}

		private string GetResource(string resKey, string packageKey)
		{
			string resource = FindStringResource(resKey,packageKey);

			// GetString yields null for a key missing from the resource set, which becomes an
			// exception here.
			if(resource == null)
			{
				resource = RESOURCE_NOT_FOUND;
				throw new Exception("Resource not found: '" + resKey  +"'");				

			}
			return resource;
		}

		private void CreateResourceManagersForType(string packageKey, string resourcePackageInfo,ResourceProvider resourceProvider)
		{
			System.Resources.ResourceManager resourceManager = resourceProvider.GetResourceManagerForPackage(resourcePackageInfo);
			m_resourceManagers.Add(packageKey,resourceManager);
		}

		private string FindStringResource(string resourceKey, string packageKey)
		{
			string resource = null;
			System.Resources.ResourceManager resourceManager = (System.Resources.ResourceManager)m_resourceManagers[packageKey];
			try
			{
				resource = resourceManager.GetString(resourceKey);
			}
			catch(MissingManifestResourceException)
			{
				// When no resource file exists for the base name, the marker text is returned
				// instead of throwing.
				resource = RESOURCE_NOT_FOUND;
			} 
			return resource;
		}

		private string internalLanguage
		{
			get
			{
				string languageID = "";
				switch (m_Language)
				{
				    case ISOCode.en:
					    languageID = RESOURCE_LANGUAGE_ENGLISCH;
						break;
					case ISOCode.de:
						languageID = RESOURCE_LANGUAGE_DEUTSCH;
						break;
					case ISOCode.fr:
						languageID = RESOURCE_LANGUAGE_FRANZOESISCH;
						break;
					case ISOCode.es:
						languageID = RESOURCE_LANGUAGE_SPANISCH;
						break;
					case ISOCode.it:
						languageID = RESOURCE_LANGUAGE_ITALIENISCH;
						break;
					// Out-of-range enum values fall back to German.
					default:
						languageID = RESOURCE_LANGUAGE_DEUTSCH;
						break;
				}
				return languageID;
			}

		}
	}
}
