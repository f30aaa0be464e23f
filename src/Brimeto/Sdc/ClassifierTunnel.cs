/*
 * Wraps a native tunnel classifier. The constructor creates the native handle into the inherited
 * opaque field and then registers the object. AddClass forwards tunnel class values to that same
 * handle, and the inherited AutoClassify and Delete also use it. Each native call returns a code
 * where zero means success; any other code is turned into an exception by SdeException.Get.
 */
using System.Runtime.InteropServices;
using Brimeto.Sde;

namespace Brimeto.Sdc
{
    /// <summary>
    /// Classificatore tunnel specializzato, derivato da Classifier.
    /// </summary>
    public class ClassifierTunnel : Classifier
    {
        private const string SDC_API_DLL = "SDC_API_x64.dll";

        [DllImport(SDC_API_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "sdc_classifierTunnel_Create")]
        private static extern long sdc_classifierTunnel_Create(out SdeOpaquePtr classifier);

        [DllImport(SDC_API_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "sdc_classifierTunnel_AddClass")]
        private static extern long sdc_classifierTunnel_AddClass(SdeOpaquePtr classifier, long classType);

        /// <summary>
        /// Inizializza un nuovo classificatore tunnel.
        /// </summary>
        public ClassifierTunnel()
        {
            // Register is reached only when creation returns zero, because a failing create throws
            // first.
            Sde.SdeResult result = (Sde.SdeResult)sdc_classifierTunnel_Create(out opaque);
            if (result != 0)
                throw SdeException.Get(result);
            Register();
        }

        /// <summary>
        /// Aggiunge una classe tunnel ai candidati di classificazione.
        /// </summary>
        /// <param name="classToAdd">Classe da aggiungere.</param>
        public void AddClass(sdcClassificationTunnelType classToAdd)
        {
            // The enum is passed as its long value, so TunnelShell sends 1 and Ground sends 2.
            Sde.SdeResult result = (Sde.SdeResult)sdc_classifierTunnel_AddClass(opaque, (long)classToAdd);
            if (result != 0)
                throw SdeException.Get(result);
        }
    }
}
