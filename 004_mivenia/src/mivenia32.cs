/*
 * Locates the native picdb.dll, loads it into the process and gives managed code access to its
 * image database functions. The static constructor calls GetMiveniaPath and loads the module
 * before the first use of the class, so every DllImport below, which names the DLL only by file
 * name, binds to that module. Some entry points are public directly, while the thin wrappers at
 * the end forward calls, in places dropping the native return code or adapting the parameter list.
 * The search order is the program directory, then a configured path, then the parent directory,
 * then a registry entry, and it fails with an exception.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace mivenia
{
	public class mivenia32
	{
		/// <summary>
		/// Bare file name shared by every DllImport, so which file gets bound depends on the module
		/// loaded by the static constructor.
		/// </summary>
		private const string MIVENIA_DLL = @"picdb.dll";
		/// <summary>
		/// Used only to build the error message in GetMiveniaPath.
		/// </summary>
		private const string PROGRAMM_NAME = @"DBCheck.exe";

		[DllImport("kernel32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		private static extern IntPtr LoadLibraryEx(string fileName, IntPtr dummy, int flags);
		
		/// <summary>
		/// The managed name DeleteImage differs from the native entry point name; callers use the
		/// managed name.
		/// </summary>
		[DllImport(MIVENIA_DLL, EntryPoint="picdbrnr", SetLastError=true)]
		public static extern Int32 DeleteImage(UInt32 ID);
		
		/// <summary>
		/// Private; callers go through GetZusatzdateien, which turns the Int64 count into an int
		/// and a bool. The ref strings are marshalled as ANSI strings both in and out.
		/// </summary>
		[DllImport(MIVENIA_DLL, EntryPoint="getZusatzdateien", SetLastError=true)]
		private static extern Int32 Zusatzdateien(string path, ref Int64 countZusatzdateien, 
			[MarshalAs(UnmanagedType.LPStr)]ref string pathZusatzdatei1, 
			[MarshalAs(UnmanagedType.LPStr)]ref string pathZusatzdatei2);
		
		[DllImport(MIVENIA_DLL, EntryPoint="WebSetTmpFile", SetLastError=true)]
		public static extern Int32 WebSetTmpFile(string fileName);
		[DllImport(MIVENIA_DLL, EntryPoint="WebDeleteTmpFile", SetLastError=true)]
		public static extern Int32 WebDeleteTmpFile();
		[DllImport(MIVENIA_DLL, EntryPoint="WebConnectToDB", SetLastError=true)]
		public static extern Int32 WebConnectToDB(string user, string password);
		/// <summary>
		/// The managed name differs from the entry point. Like the select calls below, it exchanges
		/// the end, rows and path values through ref parameters, whose meaning the native library
		/// defines.
		/// </summary>
		[DllImport(MIVENIA_DLL, EntryPoint="WebSelectToDynamicSelect", SetLastError=true)]
		public static extern Int32 DynamicSelectToKeyWord(int call, string szCmd, ref Int32 end, ref Int32 rows, [MarshalAs(UnmanagedType.LPStr)]ref string path, int idWebUser, int idGuest);
		[DllImport(MIVENIA_DLL, EntryPoint="WebSelectMarked", SetLastError=true)]
		public static extern Int32 SelectMarked(int call, ref Int32 end, ref Int32 rows, [MarshalAs(UnmanagedType.LPStr)]ref string path, int idWebUser, int idGuest);
		[DllImport(MIVENIA_DLL, EntryPoint="AdminSelectAllImages", SetLastError=true)]
		public static extern Int32 SelectAllImages(int call, ref Int32 end, ref Int32 rows, [MarshalAs(UnmanagedType.LPStr)]ref string path);
		[DllImport(MIVENIA_DLL, EntryPoint="AdminSelectAllRawImages", SetLastError=true)]
		public static extern Int32 SelectAllRawImages(int call, ref Int32 end, ref Int32 rows, [MarshalAs(UnmanagedType.LPStr)]ref string path);
		[DllImport(MIVENIA_DLL, EntryPoint="AdminSelectAllSpcImages", SetLastError=true)]
		public static extern Int32 SelectAllSpcImages(int call, ref Int32 end, ref Int32 rows, [MarshalAs(UnmanagedType.LPStr)]ref string path);
		/// <summary>
		/// Arguments are matched by position, so the order and types of the parameters must match
		/// the native function exactly. Any change here must also be made in the call inside
		/// getImgAttr.
		/// </summary>
		[DllImport(MIVENIA_DLL, EntryPoint="getPicAttr", SetLastError=true)]
		public static extern Int32 getPicAttr(String path, 
			[MarshalAs(UnmanagedType.LPStr)]ref string schlagworte,
			[MarshalAs(UnmanagedType.LPStr)]ref string kategorien, 
			[MarshalAs(UnmanagedType.LPStr)]ref string orte, 
			[MarshalAs(UnmanagedType.LPStr)]ref string personen, 
			[MarshalAs(UnmanagedType.LPStr)]ref string datmade, 
			[MarshalAs(UnmanagedType.LPStr)]ref string text, 
			[MarshalAs(UnmanagedType.LPStr)]ref string autor, 
			[MarshalAs(UnmanagedType.LPStr)]ref string kuenstler, 
			[MarshalAs(UnmanagedType.LPStr)]ref string kunstTitel, 
			[MarshalAs(UnmanagedType.LPStr)]ref string kunstDatum, 
			[MarshalAs(UnmanagedType.LPStr)]ref string einfuegeDatum, 
			ref Int32 blitz, 
			ref Int32 farbe, 
			[MarshalAs(UnmanagedType.LPStr)]ref string marke, 
			[MarshalAs(UnmanagedType.LPStr)]ref string modell, 
			[MarshalAs(UnmanagedType.LPStr)]ref string zeit,
			[MarshalAs(UnmanagedType.LPStr)]ref string blende,
			[MarshalAs(UnmanagedType.LPStr)]ref string fokus,
			[MarshalAs(UnmanagedType.LPStr)]ref string belichtung,
			[MarshalAs(UnmanagedType.LPStr)]ref string brennweite,
			[MarshalAs(UnmanagedType.LPStr)]ref string extension,
			[MarshalAs(UnmanagedType.LPStr)]ref string resolution,
			[MarshalAs(UnmanagedType.LPStr)]ref string iptc_autor, 
			[MarshalAs(UnmanagedType.LPStr)]ref string iptc_caption, 
			[MarshalAs(UnmanagedType.LPStr)]ref string iptc_infos, 
			[MarshalAs(UnmanagedType.LPStr)]ref string iptc_autorname, 
			[MarshalAs(UnmanagedType.LPStr)]ref string iptc_titel, 
			[MarshalAs(UnmanagedType.LPStr)]ref string iptc_rights, 
			[MarshalAs(UnmanagedType.LPStr)]ref string iptc_source, 
			[MarshalAs(UnmanagedType.LPStr)]ref string iptc_objectname, 
			[MarshalAs(UnmanagedType.LPStr)]ref string iptc_city, 
			[MarshalAs(UnmanagedType.LPStr)]ref string iptc_state, 
			[MarshalAs(UnmanagedType.LPStr)]ref string iptc_county, 
			[MarshalAs(UnmanagedType.LPStr)]ref string iptc_code, 
			[MarshalAs(UnmanagedType.LPStr)]ref string iptc_copyright, 
			[MarshalAs(UnmanagedType.LPStr)]ref string origfilename, 
			[MarshalAs(UnmanagedType.LPStr)]ref string iso, 
			ref Int32 iptc_URGENCY, 
			ref Int32 Bytes, 
			ref Int64 ID, 
			ref Int32 Src, 
			ref Int32 MagAlb,
			ref Int32 DiaBild,
			ref Int32 Mark,
			ref Int32 Order,
			ref Int32 CountDoubletten,
			ref Int64 nIDWebuser,
			ref Int16 nIsRaw,
			ref Int64 nIDGruppe,
			ref Int64 nIsSpecial);

		/// <summary>
		/// Returns the full path of picdb.dll from the first place that holds it, or throws if none
		/// does.
		/// </summary>
		public static string GetMiveniaPath()
		{
			string strPath = "";
			string strFile = "";
			string myPath = "";

			// Zuerst wird der aktuelle Pfad der exe-Datei besorgt und es
			// wird versucht, die DLL in diesem Verzeichnis zu laden
			try
			{
				// Location of the running assembly, whose parent directory is the first place
				// searched.
				myPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
				strPath = System.IO.Directory.GetParent(myPath).ToString();
				if(File.Exists(strPath + "\\" + MIVENIA_DLL))
				{
					strPath += "\\" + MIVENIA_DLL;
				}
				else
				{
					// Nun wird ueberprueft, ob ueber eine Konfigurationsdatei ein
					// Pfad vorgegeben ist.
					strPath = System.Configuration.ConfigurationSettings.AppSettings["pixafepath"];
					// AppSettings returns null for a missing key, and the check skips that case as
					// well as an empty value.
					if(!String.IsNullOrEmpty(strPath))
					{
						// A trailing separator is added only when none is there, so "C:/pic"
						// becomes "C:/pic/" while "C:\pic\" stays as it is.
						if(strPath[strPath.Length-1] != '/' && strPath[strPath.Length-1] != '\\')
							strPath += '/';
						// Each forward slash becomes two backslash characters, so "C:/pic/" turns
						// into "C:\\pic\\" before the DLL name is appended.
						strPath = strPath.Replace("/","\\\\");
						strPath += MIVENIA_DLL;
					}
					// Also reached when the key is missing, because File.Exists returns false for
					// a null path.
					if(!File.Exists(strPath))
					{
						// Nun wird ueberprueft, ob die DLL eine Ebene hoeher, als das Programmverzeichnis,
						// zu finden ist
						strPath = System.IO.Directory.GetParent(myPath).ToString();
						// Two GetParent calls move from the assembly file to its directory and
						// then to that directory's parent.
						strPath = System.IO.Directory.GetParent(strPath).ToString();
						strPath += "\\picdb.dll";
					}
				}
			}
			catch (Exception)
			{
			}

			// Any exception above is swallowed, so strPath holds whatever value it had reached
			// when the exception occurred.
			if(File.Exists(strPath))
			{
				strFile = strPath;
			}
			else
			{
				// Jetzt wird versucht, den Pfad der picdb.dll ueber den Eintrag des
				// Programmverzeichnisses in der Registry zu besorgen.
				RegistryKey rk = Registry.LocalMachine.OpenSubKey("SOFTWARE\\mivenia", false);
				// OpenSubKey returns null when the key is missing, and strFile then keeps its
				// initial value.
				if(rk != null)
				{
					// A missing value gives null, and the next line still appends the file name,
					// so the check below fails and throws.
					strFile = (string)rk.GetValue("Programmverzeichnis");
					strFile += "\\picdb.dll";
					rk.Close();
				}
			}

			// Shared check for every branch: the method throws whenever no candidate path points
			// to an existing file.
			if(!File.Exists(strFile))
			{
				throw(new Exception("Die erforderliche Programmdatei picdb.dll konnte nicht geladen werden. " +
					Environment.NewLine + Environment.NewLine +
					"Diese Datei muss entweder " +
					"selben Verzeichnis wie " + PROGRAMM_NAME + " liegen " + Environment.NewLine + 
					"a) oder es muss den Eintrag '" + "pixafepath" + 
					"' in der Konfigurationsdatei " + PROGRAMM_NAME + ".config" + " geben, der den Pfad der Datei enthält" + Environment.NewLine +
					"b) oder es muss die Datei ein Verzeichnis höber liegen, " + Environment.NewLine +
					"c) oder es muss der Eintrag in der Registry " +
					"HK_LOCAL_MACHINE 'SOFTWARE\\mivenia Programmverzeichnis" +
					"definiert sein!"));
			}
			return strFile;   
		}
		/// <summary>
		/// Runs before the first call into this class; if no DLL is found, the exception from
		/// GetMiveniaPath surfaces as a TypeInitializationException and the class stays unusable
		/// for the process.
		/// </summary>
		static mivenia32()
		{
			string strPath = GetMiveniaPath();
			// The returned handle is discarded and a failed load is not checked, so such a failure
			// shows up only at the first P/Invoke call.
			LoadLibraryEx(strPath, System.IntPtr.Zero, 0x8);
		}

		public static bool GetZusatzdateien(string path, ref int count, ref string pathZusatzdatei1, ref string pathZusatzdatei2)
		{
			Int64 countInZusatz=0;
			// The native return code is discarded; only the count decides the result, and
			// pathZusatzdatei1 and pathZusatzdatei2 are left as the library set them.
			Zusatzdateien(path, ref countInZusatz, ref pathZusatzdatei1, ref pathZusatzdatei2);
			// The native count is 64-bit and is cast down to int for callers.
			count = (int)countInZusatz;
			if(countInZusatz>0)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// The native return code is discarded.
		/// </summary>
		public static void SetTmpFileName(string name)
		{
			WebSetTmpFile(name);
		}
		/// <summary>
		/// The native return code is discarded.
		/// </summary>
		public static void DeleteTmpFile()
		{
			WebDeleteTmpFile();
		}
		/// <summary>
		/// Passes the native return code through unchanged.
		/// </summary>
		public static int ConnectToDB(string user, string pass)
		{
			return WebConnectToDB(user, pass);
		}
		/// <summary>
		/// Wraps getPicAttr with the same outputs except CountDoubletten and the raw flag, which
		/// are passed to the library as locals and then dropped.
		/// </summary>
		public static int getImgAttr(String path,
			ref string schlagworte,
			ref string kategorien, 
			ref string orte, 
			ref string personen, 
			ref string datmade, 
			ref string text, 
			ref string autor, 
			ref string kuenstler, 
			ref string kunstTitel, 
			ref string kunstDatum, 
			ref string einfuegeDatum,
			ref Int32 blitz,
			ref Int32 farbe, 
			ref string marke,
			ref string modell, 
			ref string zeit,
			ref string blende,
			ref string fokus,
			ref string belichtung,
			ref string brennweite,
			ref string extension,
			ref string resolution,
			ref string iptc_autor, 
			ref string iptc_caption, 
			ref string iptc_infos, 
			ref string iptc_autorname, 
			ref string iptc_titel, 
			ref string iptc_rights, 
			ref string iptc_source, 
			ref string iptc_objectname, 
			ref string iptc_city, 
			ref string iptc_state, 
			ref string iptc_county, 
			ref string iptc_code, 
			ref string iptc_copyright, 
			ref string origfilename, 
			ref string iso, 
			ref Int32 iptc_URGENCY, 
			ref Int32 Bytes, 
			ref Int64 ID, 
			ref Int32 Src, 
			ref Int32 MagAlb,
			ref Int32 DiaBild,
			ref Int32 Mark,
			ref Int32 Order,
			ref Int64 idWebuser,
			ref Int64 idGruppe,
			ref Int64 isSpecial)
		{
			// Both locals need a value before they can be passed by ref, and nothing reads them
			// after the call.
			Int32 CountDoubletten=0;
			Int16 isRaw=0;
			// Arguments follow the native parameter order, with the two locals placed where the
			// declaration expects CountDoubletten and nIsRaw.
			return getPicAttr(path, 
				ref schlagworte,
				ref kategorien, 
				ref orte, 
				ref personen, 
				ref datmade, 
				ref text, 
				ref autor, 
				ref kuenstler, 
				ref kunstTitel, 
				ref kunstDatum, 
				ref einfuegeDatum,
				ref blitz,
				ref farbe, 
				ref marke,
				ref modell, 
				ref zeit,
				ref blende,
				ref fokus,
				ref belichtung,
				ref brennweite,
				ref extension,
				ref resolution,
				ref iptc_autor, 
				ref iptc_caption, 
				ref iptc_infos, 
				ref iptc_autorname, 
				ref iptc_titel, 
				ref iptc_rights, 
				ref iptc_source, 
				ref iptc_objectname, 
				ref iptc_city, 
				ref iptc_state, 
				ref iptc_county, 
				ref iptc_code, 
				ref iptc_copyright, 
				ref origfilename, 
				ref iso, 
				ref iptc_URGENCY, 
				ref Bytes, 
				ref ID, 
				ref Src, 
				ref MagAlb,
				ref DiaBild,
				ref Mark,
				ref Order,
				ref CountDoubletten,
				ref idWebuser,
				ref isRaw,
				ref idGruppe,
				ref isSpecial
			);
		}
	}
}
