using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Configuration;
using Microsoft.Win32;
using System.IO;


namespace mivenia
{
	public class mivenia32
	{
		/// <summary>
		/// Der Name der dlls zur DB- Kommunikation
		/// </summary>
		const string MIVENIA_DLL = @"picdb.dll";
		const string PROGRAMM_NAME = @"miveniaBackup.exe";
		private static bool _bMiveniaDLLLoaded = false;

		#region Imports
		[DllImport("kernel32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		private static extern IntPtr LoadLibraryEx(string fileName, IntPtr dummy, int flags);

		[DllImport("kernel32.dll", SetLastError=true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool FreeLibrary(IntPtr hModule);

		#region DLL_Exports
		/// <summary>
		/// These imports use the bare file name, so they bind to the picdb.dll that Init has
		/// already loaded, not to one found by the default search order.
		/// </summary>
		[DllImport(MIVENIA_DLL, SetLastError=true)]
		private static extern int WebSetTmpFile(string fileName);

		[DllImport(MIVENIA_DLL, SetLastError=true)]
		private static extern int WebDeleteTmpFile();

		[DllImport(MIVENIA_DLL, SetLastError=true)]
		private static extern int WebConnectToDB(String user, String password);

		[DllImport(MIVENIA_DLL, SetLastError=true)]
		private static extern int export();
		#endregion

		#endregion


		/// <summary>
		/// Searches a valid Programmpath.
		/// 1. The Path is given in a Registryvalue Hive HK_LOCAL_MACHINE/SOFTWARE/mivenia/Programmverzeichnis
		/// 2. Filename picdb.dll/picdb.lib is in the same directory like the executed file
		/// </summary>
		/// <returns>Path to the picdb.dll</returns>
		public static string GetMiveniaPath()
		{
			string sPath = "";
			string strDLLCheck = "";
			string strPath = "";
			try
			{
				strPath = Assembly.GetExecutingAssembly().Location;
				// Variante 1: die dll muss im selben Verzeichnis liegen wie die ausführbare Datei
				strDLLCheck  = Directory.GetParent(strPath).ToString();
				if( File.Exists(strDLLCheck + "\\picdb.dll") )
				{
					strDLLCheck += "\\picdb.dll";
				}
				else
				{
					// Variante 2: der Pfad zur Bibliothek muss im Eintrag 'pixafepath' der Konfigurationsdatei miveniaBackup.exe.config stehen
					strDLLCheck = ConfigurationSettings.AppSettings["pixafepath"];
					if(!String.IsNullOrEmpty(strDLLCheck))
					{
						if(!((strDLLCheck[strDLLCheck.Length-1] == '/') || (strDLLCheck[strDLLCheck.Length-1] == '\\')))
						{
							strDLLCheck += '/';
						}
						// Each slash becomes two backslashes. For example, "C:/app/" becomes
						// "C:\\app\\", so the result is "C:\\app\\picdb.dll". Windows accepts the
						// doubled separators.
						strDLLCheck = strDLLCheck.Replace(@"/",@"\\");
						strDLLCheck += MIVENIA_DLL;
					}
					// The parent folder is tried whenever the config entry is missing, empty or
					// names a folder without the DLL.
					if(!File.Exists(strDLLCheck))
					{
						// Variante 3: die dll muss ein Verzeichnis höher im Dateisystem liegen als die ausführbare Datei liegt.
						strDLLCheck  = Directory.GetParent(strPath).ToString();
						strDLLCheck  = Directory.GetParent(strDLLCheck).ToString();
						strDLLCheck += "\\picdb.dll";
					}
				}
			}
			catch(System.Exception )
			{
			}
			if(File.Exists(strDLLCheck))
			{
				sPath = strDLLCheck;
			}
			else
			{// Variante Registry
				RegistryKey rk = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\mivenia", false);
				if(rk != null)
				{
					// If the value is missing, null plus the suffix leaves only "\picdb.dll",
					// which then fails the existence check below.
					sPath = (String) rk.GetValue("Programmverzeichnis");
					sPath += "\\picdb.dll";
					rk.Close();
				} // Variante Registry
			}

			// This covers every source failing, so callers never get a path that doesn't exist.
			if(!File.Exists(sPath))
			{
				string err = "Die erforderliche Programmdatei picdb.dll konnte nicht geladen werden. "
					+Environment.NewLine+Environment.NewLine
					+"Diese Datei muss entweder selben Verzeichnis wie miveniaBackup.exe liegen "
					+Environment.NewLine
					+"a) oder es muss den Eintrag 'pixafepath' in der Konfigurationsdatei miveniaBackup.exe.config geben, der den Pfad der Datei enthält"
					+Environment.NewLine
					+"b) oder es muss die Datei ein Verzeichnis höber liegen, "
					+Environment.NewLine
					+"c) oder es muss der Eintrag in der Registry HK_LOCAL_MACHINE 'SOFTWARE\\mivenia Programmverzeichnisdefiniert sein!";
				throw new Exception(err);
			}
			return sPath;
		}

		/// <summary>
		/// Init must run before any other member here: it sets the flag the others check, and it
		/// loads picdb.dll from the located path. Flag 0x8 (LOAD_WITH_ALTERED_SEARCH_PATH) makes
		/// Windows search the DLL's own folder for its dependencies. If GetMiveniaPath throws or
		/// LoadLibraryEx returns no handle, the flag stays false.
		/// </summary>
		public static void Init()
		{
			string strDLLPath = string.Empty;

			// Pfad zur picdb.dll herausfinden
			strDLLPath = GetMiveniaPath();

			// Metadataset-DLL LoadLibraryFlags
			// LOAD_LIBRARY_SEARCH_APPLICATION_DIR 0x00000200
			// LOAD_LIBRARY_SEARCH_DLL_LOAD_DIR 0x00000100
			// LOAD_WITH_ALTERED_SEARCH_PATH 0x00000008
			// LOAD_LIBRARY_SEARCH_DEFAULT_DIRS 0x00001000
			// LOAD_LIBRARY_SEARCH_SYSTEM32 0x00000800
			// LOAD_LIBRARY_SEARCH_USER_DIRS 0x00000400
		
			if(LoadLibraryEx(strDLLPath, IntPtr.Zero, 0x000000008) != IntPtr.Zero)
				// Merken, daß die DLL schon geladen wurde
				_bMiveniaDLLLoaded = true;
		}

		/// <summary>
		/// Namen der verwendeten Datei zur übertragung der Befehle
		/// </summary>
		/// <remarks>die Datei wird im exe- Verzeichnis gespeichert.Falls sie schon besteht wird sie von der DLL überschrieben</remarks>
		/// <param name="name"></param>
		public void SetTmpFileName(string name)	
		{
			// Before Init this call does nothing. ConnectToDB returns 0 and DBExport returns false
			// in the same case.
			if(!_bMiveniaDLLLoaded)	
				return;

			WebSetTmpFile(name);	
		}

		/// <summary>
		/// löschen der Tmp-Datei
		/// </summary>
		public static void DeleteTmpFile()
		{
			if(!_bMiveniaDLLLoaded)	
				return;

			WebDeleteTmpFile();
		}

		/// <summary>
		/// Exportieren der Datenbank
		/// </summary>
		/// <returns></returns>
		public static bool DBExport()
		{
			if(!_bMiveniaDLLLoaded) 
				return false;
			// The native export signals success with 0.
			return export() == 0;
		
		}

		/// <summary>
		/// Datenbank öffnen
		/// </summary>
		/// <param name="user"></param>
		/// <param name="pass"></param>
		public static int ConnectToDB(String user,String pass)
		{
			if(!_bMiveniaDLLLoaded) 
				return 0;
			return WebConnectToDB(user,pass);
		
		}
	}
}
