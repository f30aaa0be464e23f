/*
 * Wraps a native outdoor classifier. The constructor creates the native handle into the inherited
 * opaque field and then registers the object. AddClass forwards outdoor class values to that same
 * handle, and the inherited AutoClassify and Delete also use it. Each native call returns a code
 * where zero means success; any other code is turned into an exception by SdeException.Get.
 */
using System.Runtime.InteropServices;
using Brimeto.Sde;

namespace Brimeto.Sdc
{
    /// <summary>
    /// Classificatore outdoor specializzato, derivato da Classifier.
    /// </summary>
    public class ClassifierOutdoor : Classifier
    {
        private const string SDC_API_DLL = "SDC_API_x64.dll";

        [DllImport(SDC_API_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "sdc_classifierOutdoor_Create")]
        private static extern long sdc_classifierOutdoor_Create(out SdeOpaquePtr classifier);

        [DllImport(SDC_API_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "sdc_classifierOutdoor_AddClass")]
        private static extern long sdc_classifierOutdoor_AddClass(SdeOpaquePtr classifier, long classType);

        /// <summary>
        /// Inizializza un nuovo classificatore outdoor.
        /// </summary>
        public ClassifierOutdoor()
        {
            // Register is reached only when creation returns zero, because a failing create throws
            // first.
            Sde.SdeResult result = (Sde.SdeResult)sdc_classifierOutdoor_Create(out opaque);
            if (result != 0)
                throw SdeException.Get(result);
            Register();
        }

        /// <summary>
        /// Aggiunge una classe outdoor ai candidati di classificazione.
        /// </summary>
        /// <param name="classToAdd">Classe da aggiungere.</param>
        public void AddClass(sdcClassificationOutdoorType classToAdd)
        {
            // The enum is passed as its long value, so PowerLines sends 5 and Ground sends 1.
            Sde.SdeResult result = (Sde.SdeResult)sdc_classifierOutdoor_AddClass(opaque, (long)classToAdd);
            if (result != 0)
                throw SdeException.Get(result);
        }
    }
}
