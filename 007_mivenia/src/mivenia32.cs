/*
 * Finds the native library picdb.dll and loads it when the class is first used, then offers
 * wrappers that add terms of three kinds (Wort, Kategorie, Ort) and link them as hierarchy or as
 * synonyms. The static constructor calls GetMiveniaPath, which tries, in order, the assembly's
 * directory, the config key pixafepath, the parent directory and a registry value, and throws if
 * none of these holds the file. The load uses LOAD_WITH_ALTERED_SEARCH_PATH, so dependencies of
 * picdb.dll are searched in its own directory. Every extern declaration names the library only by
 * file name.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace mivenia
{

	public class mivenia32
	{

		/// <summary>
		/// The extern declarations bind by this bare name, while the static constructor loads the
		/// file from the full path that GetMiveniaPath finds.
		/// </summary>
		private const string MIVENIA_DLL="picdb.dll";
	    private const string PROGRAMM_NAME="Thesaurus.exe";
   


		[DllImport("kernel32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		private static extern IntPtr LoadLibraryEx (string fileName, IntPtr dummy, Int32 flags);
	

        /// <summary>
		/// gibt den Pfad zur picdb.dll zurück. Das Win32-LoadLibrary erkennt den Pfad nicht, wenn man ihm nicht den kompletten Dateinamen übergibt (also auch die Endung).
		/// </summary>
		public static string GetMiveniaPath()
		{
			// dllpath stays empty unless a candidate exists, so the final File.Exists check fails
			// and throws.
			string dllpath="";
			string path="";
			string thisAssemblyPath="";


			//suche picdb.dll mit relativem Pfad zur aktuell verwendeten Assembly
			try{
				thisAssemblyPath=System.Reflection.Assembly.GetExecutingAssembly().Location;
				path=System.IO.Directory.GetParent(thisAssemblyPath).ToString();
				// First candidate is picdb.dll next to the executing assembly.
				if (File.Exists(path+"\\"+MIVENIA_DLL))						{
                   		path=path+"\\"+MIVENIA_DLL;
				}

				else	{
					// suche im angegebenen Verzeichnis <pixafepath> in den Applicationkeys des .config-Files
					path=System.Configuration.ConfigurationSettings.AppSettings["pixafepath"];
					// A missing or empty pixafepath setting leaves path unusable, so the
					// File.Exists check below moves on to the parent directory.
					if (!String.IsNullOrEmpty(path))						{
							// Makes sure exactly one separator comes before the file name.
							if (path[path.Length-1]!='/' && path[path.Length-1]!='\\'){
								path=path+'/';
							}
							path = path.Replace("/",@"\\");   // convert Linux-like path to windows-like path
							path=path+MIVENIA_DLL;
					}
					// Third candidate is the parent of the assembly directory. For example, an
					// assembly in C:\app\bin gives C:\app\picdb.dll.
					if (!File.Exists(path)){
						// in diesem Fall ist vielleicht selection-web mit VS.net aufgerufen worden
						// gib vorlaeufig den Pfad ein Verzeichnis höher
						path = System.IO.Directory.GetParent(thisAssemblyPath).ToString();
						path = System.IO.Directory.GetParent(path).ToString();
						path=path+"\\"+MIVENIA_DLL;
					}
				}
			}
			catch (Exception){
			}
			// Any exception raised while trying the first three candidates is swallowed, and only
			// a path that exists is taken.
			if (File.Exists(path))
				dllpath=path;
			else
			{
				//suche REGISTRY-Key
				Microsoft.Win32.RegistryKey RegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\mivenia",false);
				
				// A missing key leaves dllpath empty, which leads to the exception below.
				if (RegKey != null)
				{
					dllpath=(string)RegKey.GetValue("Programmverzeichnis");
					dllpath=dllpath+"\\"+MIVENIA_DLL;
					RegKey.Close();
				}
			}
			// Because the static constructor calls this method, the throw makes the first use of
			// the class fail with a TypeInitializationException that wraps this message.
			if (!File.Exists(dllpath))
			{
				throw new Exception(
					"Die erforderliche Programmdatei picdb.dll konnte nicht geladen werden. "+
					Environment.NewLine+Environment.NewLine+
					"Diese Datei muss entweder selben Verzeichnis wie "+PROGRAMM_NAME+" liegen "+Environment.NewLine+
					"a) oder es muss den Eintrag 'pixafepath' in der Konfigurationsdatei "+PROGRAMM_NAME+".config geben, der den Pfad der Datei enthält"+Environment.NewLine+
					"b) oder es muss die Datei ein Verzeichnis höber liegen, "+Environment.NewLine+
					"c) oder es muss der Eintrag in der Registry HK_LOCAL_MACHINE 'SOFTWARE\\mivenia Programmverzeichnis definiert sein!"						
					);
			}
			return dllpath;

		}
		
		/// <summary>
		/// Runs once, before any member of the class is first used, and loads the library from the
		/// located full path.
		/// </summary>
		static mivenia32(){
			string pdbPath=GetMiveniaPath();
			LoadLibraryEx(pdbPath,IntPtr.Zero,0x8);  // LOAD_WITH_ALTERED_SEARCH_PATH
		}

		[DllImport(MIVENIA_DLL ,SetLastError=true)]
		public  static extern int WebSetTmpFile(string fileName);
		[DllImport(MIVENIA_DLL ,SetLastError=true)]
		public  static extern int WebDeleteTmpFile();
		[DllImport(MIVENIA_DLL ,SetLastError=true)]
		public  static extern int WebConnectToDB(string user,string password);


		[DllImport(MIVENIA_DLL ,SetLastError=true)]
		static extern int  changeWort(string Unterbrgriff, string Oberbegriff);
		[DllImport(MIVENIA_DLL ,SetLastError=true)]
		static extern int  changeOrt(string Unterbrgriff, string Oberbegriff);
		[DllImport(MIVENIA_DLL ,SetLastError=true)]
		static extern int  changeKategorie(string Unterbrgriff, string Oberbegriff);
		[DllImport(MIVENIA_DLL ,SetLastError=true)]
		static extern int ConnectSchlagwortSchlagwort(string Basis,string Synonym);
		[DllImport(MIVENIA_DLL ,SetLastError=true)]
		static extern int ConnectKategorieKategorie(string Basis,string Synonym);
		[DllImport(MIVENIA_DLL ,SetLastError=true)]
		static extern int ConnectOrtOrt(string Basis,string Synonym);

		[DllImport(MIVENIA_DLL ,SetLastError=true)]
		static extern int insertWort(string Schlagwort);
		[DllImport(MIVENIA_DLL ,SetLastError=true)]
		static extern int insertOrt(string Ort);
		[DllImport(MIVENIA_DLL ,SetLastError=true)]
		static extern int insertKategorie(string Kategore);






        /// <summary>
        /// Trims both names and inserts each as a Wort, ignoring the insert results. It then places
        /// Unterbrgriff under Oberbegriff and returns true only when changeWort returns 0.
        /// </summary>
        public static bool WortBaum(string Unterbrgriff, string Oberbegriff)
		{
			string ub=Unterbrgriff.Trim();
			string og=Oberbegriff.Trim();
			insertWort(ub);
			insertWort(og);
			int i=changeWort(ub,og);
			return (0 == i);
		}

		/// <summary>
		/// Besides linking the two words, it files the synonym under a "Synonyme" node. Only the
		/// result of ConnectSchlagwortSchlagwort decides the return value.
		/// </summary>
		public static bool WortConnect(string Basis, string Synonym)
		{
			string b=Basis.Trim();
			string s=Synonym.Trim();
			insertWort(b);
			insertWort(s);
			insertWort("Synonyme");
			changeWort(s,"Synonyme");
			int i=ConnectSchlagwortSchlagwort(b,s);
			return (0 == i);
		}


		/// <summary>
		/// Follows the same steps as WortBaum, using the category functions.
		/// </summary>
		public static bool KategorieBaum(string Unterbrgriff, string Oberbegriff)
		{
			string ub=Unterbrgriff.Trim();
			string og=Oberbegriff.Trim();
			insertKategorie(ub);
			insertKategorie(og);
			int i=changeKategorie(ub,og);
			return (0 == i);
		}
		/// <summary>
		/// Follows the same steps as WortConnect, with the "Synonyme" node held as a category.
		/// </summary>
		public static bool KategorieConnect(string Basis, string Synonym)
		{
			string b=Basis.Trim();
			string s=Synonym.Trim();
			insertKategorie(b);
			insertKategorie(s);
			insertKategorie("Synonyme");
			changeKategorie(s,"Synonyme");

			int i=ConnectKategorieKategorie(b,s);
			return (0 == i);
		}

		/// <summary>
		/// Follows the same steps as WortBaum, using the place functions.
		/// </summary>
		public static bool OrtBaum(string Unterbrgriff, string Oberbegriff)
		{
			string ub=Unterbrgriff.Trim();
			string og=Oberbegriff.Trim();
			insertOrt(ub);
			insertOrt(og);
			int i=changeOrt(ub,og);
			return (0 == i);
		}
		/// <summary>
		/// Follows the same steps as WortConnect, with the "Synonyme" node held as a place.
		/// </summary>
		public static bool OrtConnect(string Basis, string Synonym)
		{
			string b=Basis.Trim();
			string s=Synonym.Trim();
			insertOrt(b);
			insertOrt(s);
			insertOrt("Synonyme");
			changeOrt(s,"Synonyme");

			int i=ConnectOrtOrt(b,s);
			return (0 == i);
		}

		/// <summary>
		/// The native return code is discarded.
		/// </summary>
		public static void SetTmpFileName(string name){
			WebSetTmpFile(name);
		}
		
		public static void DeleteTmpFile(){
			WebDeleteTmpFile();
		}
		
		/// <summary>
		/// Passes the native result code through unchanged.
		/// </summary>
		public static int ConnectToDB(string user,string pass){
			return WebConnectToDB(user,pass);
		}

	}
}
