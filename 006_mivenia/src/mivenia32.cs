using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using Microsoft.Win32;           // Needed for Registry
using System.Configuration;


namespace mivenia
{
    public class mivenia32
    {
        private const string MIVENIA_DLL = "picdb.dll";

        private const string PROGRAMM_NAME = "miveniaQuery.exe";



        ///////////////////////////////
        //  Für WEB-Version
        /// ///////////////////////////
        [DllImport(MIVENIA_DLL, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern
        int WebSetTmpFile(String  fileName);

        [DllImport(MIVENIA_DLL, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern
        int WebDeleteTmpFile();


        [DllImport(MIVENIA_DLL, CharSet = CharSet.Ansi, SetLastError = true)]
        public static extern
        int WebConnectToDB(String user, String password);

        ///////////////////////////////
        // lade die DLL
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true, EntryPoint = "LoadLibraryEx")]
        private static extern IntPtr LoadLibraryEx(string fileName,
            IntPtr dummy, int flags);


        // gibt die Zahl der markierten DS zurück
        [DllImport(MIVENIA_DLL, CharSet = CharSet.Ansi, SetLastError = true)]
        [return: MarshalAsAttribute(UnmanagedType.I4)]
        static extern Int32
        getCountMarked(
        ref long nCount);


        // ergibt OK/Error
        // eine aktuelle Suche wird gestartet. Gleichzeitig mit der Suche wird auch die DB-Verbiundung aufgenommen.
        // Eventuelles Vorsortieren übernehemen.
        // Rückgabewert: Error
        [DllImport(MIVENIA_DLL, CharSet = CharSet.Ansi, SetLastError = true)]
        [return: MarshalAsAttribute(UnmanagedType.I4)]
        static extern Int32
        miveniaQuery(
        String szAnfrage,
        ref long nCount);


        // Entfernt sämtliche markierungen in der Datenbank
        [DllImport(MIVENIA_DLL, CharSet = CharSet.Ansi, SetLastError = true)]
        [return: MarshalAsAttribute(UnmanagedType.I4)]
        static extern Int32
        clearMarks();


        // Get the full path of the DLL file.
        // Die DLL muss entweder im selben Verzeichnis wie diese Assembly liegen oder den Eintrag 'pixafepath' in der Konfigurationsdatei miveniaQuery.exe.config enthalten,
        // andernfalls wird inder RegistryDatei nachgesehen.
        public static String GetMiveniaPath()
        {
            String sPath = "";

            // Any failure in these steps is ignored, and the search falls through to the registry
            // lookup.
            try
            {

                String sExecutingAssemblyLocation = Assembly.GetExecutingAssembly().Location;
                String sLocation = System.IO.Directory.GetParent(sExecutingAssemblyLocation).ToString();
                if (File.Exists(sLocation + "\\" + "picdb.dll"))      // lag hier in der DLL neben picdb.dll
                {
                    sPath = sLocation + @"\" + MIVENIA_DLL;
                }
                else
                {
                    // Aus den AppSettings die Daten holen
                    sPath = ConfigurationSettings.AppSettings["pixafepath"];          // z. B.      "e:/mivenia/packages/windows/picdb.dll"
                    if (!String.IsNullOrEmpty(sPath))
                    {
                        if (sPath[sPath.Length - 1] != '/' && sPath[sPath.Length - 1] != '\\')
                        {
                            sPath += '/';
                        }

                        // Each "/" becomes two backslashes, so "e:/x/" becomes "e:\\x\\". Windows
                        // accepts doubled separators in these paths.
                        sPath = sPath.Replace(@"/", @"\\");
                        sPath += MIVENIA_DLL;
                    }
                    // If no folder is configured or it lacks the DLL, the folder above the
                    // assembly's folder is tried instead.
                    if (!File.Exists(sPath))
                    {
                        sLocation = System.IO.Directory.GetParent(sExecutingAssemblyLocation).ToString();
                        sLocation = System.IO.Directory.GetParent(sLocation).ToString();
                        // Nun has der l°angs Pfad, dann die MIVENIA-DLL dazu!
                        sPath = sLocation + @"\" + MIVENIA_DLL;
                    }
                }
            }
            catch (Exception)
            {
            }

            if (File.Exists(sPath))
            {
                return sPath;
            }

            // picdb.dll nicht im Ablauf. Also in die Registry schauen!
            Microsoft.Win32.RegistryKey localMachineKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\mivenia", false);
            // If the key or value is missing, sPath keeps its earlier value, or becomes just
            // "\picdb.dll" when the value is null, and the existence check below then fails.
            if (localMachineKey != null)
            {
                 sPath = (String)localMachineKey.GetValue("Programmverzeichnis");
                sPath += @"\" + MIVENIA_DLL;
                localMachineKey.Close();
            }
            if ( !File.Exists(sPath) )                               // Immer noch nicht!
            {
                        String[] str = {"Die erforderliche Programmdatei picdb.dll konnte nicht geladen werden. ", Environment.NewLine
                                       , Environment.NewLine
                                       , "Diese Datei muss entweder selben Verzeichnis wie miveniaQuery.exe liegen ", Environment.NewLine 
                                       , "a) " +                     "oder es muss den Eintrag 'pixafepath' in der Konfigurationsdatei miveniaQuery.exe.config geben, der den Pfad der Datei enthält", Environment.NewLine
                                        , "b) " +                   "oder es muss die Datei ein Verzeichnis höber liegen, " , Environment.NewLine
                                        , "c) " +                   "oder es muss der Eintrag in der Registry HK_LOCAL_MACHINE 'SOFTWARE\\mivenia Programmverzeichnis definiert sein!"   };
                // The lookup order is: assembly folder, configured folder, one folder up, then
                // registry. The message names every option.
                throw new Exception( String.Concat(str));
            }
            return sPath;
        }

        /// <summary>
        /// A failure in GetMiveniaPath escapes as TypeInitializationException on first use of the
        /// class, and every later use of the class fails the same way.
        /// </summary>
        static mivenia32()
        {
            String sPath = GetMiveniaPath();
            // The static constructor runs before the first call into any import, so the library is
            // already loaded from the found path when the plain name "picdb.dll" is resolved. Flag
            // 8 makes the loader search the folder of that path for the library's own
            // dependencies. The returned handle is not checked; a failed load shows up later as
            // DllNotFoundException.
            LoadLibraryEx(sPath, IntPtr.Zero, 0x00000008 /*LOAD_WITH_ALTERED_SEARCH_PATH*/);
        }


        ///////////////////////////////////
        //  Property
        ////////////////////////////////////
        public static String AnzahlMakierung                // Anzahl markierter DS
        {
            get
            {
                long nCount = 0;
                String sCount = "0";
                try
                {
                    // The native return code is not checked; only the count is reported.
                    getCountMarked(ref nCount);
                    sCount = nCount.ToString();
                }
                catch (Exception)
                {
                    // a failed call (missing DLL or entry point) reports "??"
                    sCount = "??";
                }
                return sCount;
            }
        }
        ///////////////////////////////////
        // Funktionen
        ////////////////////////////////////

        // Starten einer Suche

        public static Boolean Query(String Anfrage, ref long nCountFound)
        {
            Int32 nError = 0;
            Boolean bOK = false;
            try
            {
                // The count is written straight into the caller's variable, so it can be changed
                // even when the search reports an error.
                nError = miveniaQuery(Anfrage, ref nCountFound);
                bOK = (nError == 0);
            }
            catch (Exception)
            {
                // On an exception (for example, a missing entry point) the caller's count is reset
                // to 0 and false is returned.
                nCountFound = 0;
            }

            return bOK;
        }


        // Löschen der Marken von miveniaQuery
        public static Boolean MarkierungenEntfernen()
        {
            Int32 nError = 0;
            Boolean bOK = false;

            try
            {
                nError = clearMarks();
                bOK = (nError == 0);
            }
            catch (Exception)
            {
            }
            return (bOK);
        }


  
        ////////////////////////////////////////////
        // Dies ist die WEB-Variante
        ////////////////////////////////////////////

        // Setze ein temporäres File, das für einen User steht, wenn der Client WEB-Client insgesamt  aber nur einen Connect nimmt
        // und das logging in der Session überwacht
        public static void SetTmpFileName(String name)
        {
            // The native return codes of these web calls are discarded, except in ConnectToDB,
            // which passes its code on unchanged.
            WebSetTmpFile(name);
        }
        public static void DeleteTmpFile()
        {
            WebDeleteTmpFile();
        }

        public static int ConnectToDB(String user, String pass)
        {
           return  WebConnectToDB(user, pass);
        }

    }
}
