/*
 * Finds picdb.dll and loads it once, when the class is first used, so that the P/Invoke import
 * from that DLL binds to the copy found. GetMiveniaPath tries, in order, the program folder, the
 * "pixafepath" app setting, the parent of the program folder and then an HKLM registry value. It
 * throws if none of them points to an existing file. The static constructor calls it and loads the
 * result; ConnectToDB then forwards to the native WebConnectToDB.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Configuration;
using Microsoft.Win32;

namespace mivenia {
	public class mivenia32 {

	//---------------------------------------------------------------
	// Gruppe: API-Aufrufe der MIVENIA-API
	//---------------------------------------------------------------
		// MIVENIA_DLL wird dynamisch geladen
		private const string MIVENIA_DLL = "picdb.dll";
		private const string PROGRAMM_NAME = "PPT2DB.exe";
		[DllImport("kernel32.dll", EntryPoint = "LoadLibraryEx", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern IntPtr LoadLibraryEx(string fileName, IntPtr dummy, int flags);
		//================================================================

		[DllImport(MIVENIA_DLL, SetLastError = true)]
		public static extern int WebConnectToDB(string user, string password);

		//--------------------------------------------------------------
		// konstruktor und Medthoden 
		// aud pfx zuzreifen 
		//--------------------------------------------------------------
		public static string GetMiveniaPath(){
			string miveniaPath = "";
			string tmpPath ="";
			string assemblyLocation;
			RegistryKey key;

			// 1. zuerst im Programmverzechnis suchen
			try{    
				// Any exception in this block is swallowed, leaving tmpPath as last set and
				// passing on to the registry lookup.
				assemblyLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
				tmpPath = System.IO.Directory.GetParent(assemblyLocation).ToString();
				// The first hit wins; later sources are tried only when the DLL is missing here.
				if(File.Exists(tmpPath + "\\" + MIVENIA_DLL)){
					tmpPath += "\\" + MIVENIA_DLL;
				}
				else{
					// --------------------
					// zunächst aus App.config aufsammeln
					// wenn Verzeichnis angegeben ist, weiter forschen
					tmpPath = ConfigurationSettings.AppSettings["pixafepath"];
					if ( !String.IsNullOrEmpty(tmpPath)){
						// Ensures a trailing separator: "C:/pic" becomes "C:/pic/", then
						// "C:\\pic\\picdb.dll" after the replace below, and Windows accepts the
						// doubled separators.
						if((tmpPath[tmpPath.Length-1] != '/') && (tmpPath[tmpPath.Length-1] != '\\')){
							tmpPath = tmpPath + '/';
						}
						tmpPath = tmpPath.Replace("/","\\\\");
						tmpPath += MIVENIA_DLL;
					}
					// Also covers a missing setting, since File.Exists returns false for null.
					if(File.Exists(tmpPath) == false){
						// Falls back to the parent of the program folder when the config path
						// lacks the DLL or no "pixafepath" entry is given.
						tmpPath = System.IO.Directory.GetParent(assemblyLocation).ToString();
						tmpPath = System.IO.Directory.GetParent(tmpPath).ToString();
						tmpPath += "\\" + MIVENIA_DLL;
					}
				}
			}
			catch(Exception e){}
			// Hat der Direktzugriffspfad funktioniert ?
			if(File.Exists(tmpPath)){
				miveniaPath = tmpPath;
			}
			else{
				// jetzt erst die LOCALMACHINE-Registry abfragen
				key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\mivenia", false);
				if(key != null){
					// A missing value yields null, which concatenates as empty, so the existence
					// check below throws.
					miveniaPath = (string) key.GetValue("Programmverzeichnis");
					miveniaPath = miveniaPath +  "\\" + MIVENIA_DLL;
					key.Close();
				}
			}

			if(File.Exists(miveniaPath) == false){
		        	throw new Exception("Die erforderliche Programmdatei " + MIVENIA_DLL + " konnte nicht geladen werden. " + Environment.NewLine + Environment.NewLine +
					"Diese Datei muss entweder selben Verzeichnis wie " + PROGRAMM_NAME + " liegen " + Environment.NewLine +
					"a) oder es muss den Eintrag '" + "pixafepath" + "' in der Konfigurationsdatei " + PROGRAMM_NAME + ".config geben, der den Pfad der Datei enthält" + Environment.NewLine +
					"b) oder es muss die Datei ein Verzeichnis höber liegen, " + Environment.NewLine +
					"c) oder es muss der Eintrag in der Registry " + "HK_LOCAL_MACHINE" + " '" + "SOFTWARE\\mivenia" + " Programmverzeichnis" + "definiert sein!");
			}

			return miveniaPath;
		}

		/// <summary>
		/// Runs before the first static member access; if the DLL is not found, the exception
		/// surfaces as TypeInitializationException and the class stays unusable for the process.
		/// </summary>
		static mivenia32()
		{
			string miveniaPath = GetMiveniaPath();
			// Flag 8 is LOAD_WITH_ALTERED_SEARCH_PATH, so the DLL's own dependencies are searched
			// in its folder.
			LoadLibraryEx(miveniaPath, IntPtr.Zero, 8);
		}

		public static int ConnectToDB(string user, string pass)
		{
			return WebConnectToDB(user, pass);
		}

}
}
