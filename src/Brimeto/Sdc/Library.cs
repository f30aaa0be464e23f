using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Brimeto.Sdc
{
    /// <summary>
    /// Classe che fornisce informazioni sulla libreria nativa SDC.
    /// </summary>
    public class Library
    {
        private const string SDC_API_DLL = "SDC_API_x64.dll";

        [DllImport(SDC_API_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "sdc_GetAPIVersion")]
        private static extern long sdc_GetAPIVersion();

        [DllImport(SDC_API_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "sdc_GetLibraryVersion")]
        private static extern long sdc_GetLibraryVersion();

        /// <summary>
        /// Restituisce la versione API della libreria come System.Version.
        /// </summary>
        public static Version GetAPIVersion()
        {
            // The value packs major times 100 plus minor, so 205 gives 2.5.0.0. Minor is always
            // below 100.
            int ver = (int)sdc_GetAPIVersion();
            return new Version(ver / 100, ver % 100, 0, 0);
        }

        [DllImport(SDC_API_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "sdc_GetAdvancedLibraryVersion")]
        private static extern long sdc_GetAdvancedLibraryVersion(out IntPtr version);

        /// <summary>
        /// Restituisce la versione completa della libreria come System.Version.
        /// </summary>
        public static Version GetLibraryVersion()
        {
            IntPtr versionPtr;
            sdc_GetAdvancedLibraryVersion(out versionPtr);

            // Raccoglie tutti i valori numerici della versione con una regex
            MatchCollection numbers = Regex.Matches(Marshal.PtrToStringAnsi(versionPtr), @"[0-9][0-9]*");
            return new Version(
                int.Parse(numbers[0].Value), // Major
                int.Parse(numbers[1].Value), // Minor
                int.Parse(numbers[2].Value), // Build
                int.Parse(numbers[3].Value)  // Revision
            );
        }
    }
}
