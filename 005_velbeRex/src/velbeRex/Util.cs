using System;
using System.Xml.XPath;
using System.Web;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.resource;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.ImageProcessing.Channels;
using Atalasoft.Imaging.WinControls;

namespace velbeRex
{
  //********************************************************************************
  //***** Utilities for Google Earth *****
  //********************************************************************************

  class Util
  {
    // convert text to number 
    // the thousands-separator is ignored in ANY case
    // floating point numbers can contain a comma ',' or a period as the decimal-separator
    // ',' has higher priority than '.'

    public static double String2Double(string val)
    {
      // A fresh NumberFormatInfo is used so the user's regional settings never change how the text
      // is parsed.
      System.Globalization.NumberFormatInfo info = new System.Globalization.NumberFormatInfo();
      // A comma is taken as the decimal mark only when no period appears, so "3,5" reads as 3.5
      // but "1,234.5" is parsed with a period decimal mark.
      if (val.Contains(",") && !val.Contains("."))
        info.NumberDecimalSeparator = ",";
      else
        info.NumberDecimalSeparator = ".";
      // Empty, non-numeric or out-of-range text falls through to this 0.0.
      double retVal = 0.0;
      try
      {
        // Parsed in double precision, so a coordinate's text reads back as the same coordinate.
        retVal = Convert.ToDouble(val, info);
      }
      catch
      {
       
      }
      return retVal;
    } // end Util.String2Double

    // Open online help for given topic/page

    public static void ShowOnlineHelp(string topic)
    {
      // Get language ID
      string lang = "_" + Einstellungen.Instanz.ResourceManager.Language.ToString().ToUpper();

      // Compile help file name from language ID
      string htmlFile = "velbeRex" + lang + ".chm";

      // Check if page exists
      string assemblyPath = Path.GetDirectoryName(System.Reflection.
Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
      // The localized file is looked for beside the executing assembly; if it is absent, the
      // German file is used.
      if (!File.Exists(assemblyPath + "\\" + htmlFile))
      {
        htmlFile = "velbeRex_DE.chm";
      }

      Help.ShowHelp(null, htmlFile, HelpNavigator.Topic, topic);
    }  // end Util.ShowOnlineHelp

    // Open online help

    public static void ShowOnlineHelpContext()
    {
      // Get language ID
      string lang = "_" + Einstellungen.Instanz.ResourceManager.Language.ToString().ToUpper();

      // Compile help file name from language ID
      string htmlFile = "velbeRex" + lang + ".chm";

      // Check if page exists
      string assemblyPath = Path.GetDirectoryName(System.Reflection.
Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
      if (!File.Exists(assemblyPath + "\\" + htmlFile))
      {
        htmlFile = "velbeRex_DE.chm";
      }

      Help.ShowHelp(null, htmlFile, HelpNavigator.TableOfContents);
    }  // end Util.ShowOnlineHelpContext

    // Open online help

    public static void ShowOnlineHelp()
    {
      // An empty topic opens the help file without a specific page.
      ShowOnlineHelp("");
    }  // end Util.ShowOnlineHelp
  } // end class Util
}
