using System;
using System.Runtime.InteropServices;
using Brimeto.Sde;

namespace Brimeto.Sdc
{
    /// <summary>
    /// Classe base per i classificatori point cloud.
    /// Gestisce l'interfacciamento con le funzioni native del classificatore.
    /// </summary>
    public class Classifier : Sde.HandleObject
    {
        // Delegati interni per callback native, mantenuti come campi
        // per conservarne il riferimento durante la chiamata nativa.
        [ThreadStatic]
        private ProgressionDelegate progressCallback;
        [ThreadStatic]
        private ClassificationInternalDelegate internalClassificationCallback;

        /// <summary>
        /// Every import in this file loads this library by name on its first call, so it must be
        /// findable on the process search path.
        /// </summary>
        private const string SDC_API_DLL = "SDC_API_x64.dll";

        /// <summary>
        /// Only derived classes construct this. Each one fills opaque through its own native create
        /// call, then calls Register.
        /// </summary>
        protected Classifier() { }

        /// <summary>
        /// Esegue la classificazione automatica della nuvola di punti specificata.
        /// </summary>
        /// <param name="cloud">La nuvola di punti da classificare.</param>
        /// <param name="classDelegate">Delegate chiamato per ogni gruppo di punti classificati.</param>
        /// <param name="progressionCallback">Callback per aggiornamenti di progresso (opzionale).</param>
        public void AutoClassify(Sde.Cloud cloud, ClassificationDelegate classDelegate, Sde.ProgressionDelegate progressionCallback = null)
        {
            // Controlli di validità per evitare null pointer o argument exception lato nativo
            if (cloud == null)
                throw new ArgumentNullException(nameof(cloud));
            if (classDelegate == null)
                throw new ArgumentNullException(nameof(classDelegate));

            IntPtr progressCallbackPtr = IntPtr.Zero;
            if (progressionCallback != null)
            {
                // Assegna il delegate per progresso a un campo per mantenere il riferimento durante la chiamata nativa
                progressCallback = progressionCallback;
                // A function pointer does not keep its delegate alive, so the field holds it for
                // as long as native code may call it.
                progressCallbackPtr = Marshal.GetFunctionPointerForDelegate(progressCallback);
            }

            // A new wrapper is built on every call because it captures this call's classDelegate.
            internalClassificationCallback = new ClassificationInternalDelegate(OnClassification);

            IntPtr internalCallbackPtr = Marshal.GetFunctionPointerForDelegate(internalClassificationCallback);

            // Both user data pointers are zero, so state reaches the callback only through the
            // closure.
            Sde.SdeResult result = (Sde.SdeResult)sdc_classifier_AutoClassifyCloud(
                opaque,
                cloud.opaque,
                internalCallbackPtr,
                IntPtr.Zero,
                progressCallbackPtr,
                IntPtr.Zero);

            // Any nonzero native code becomes an exception. Groups already passed to classDelegate
            // are not taken back.
            if (result != 0)
                throw SdeException.Get(result);

            // Native code calls this once per class group. The cloud handle is wrapped before the
            // caller sees it.
            void OnClassification(long type, Sde.SdeOpaquePtr outputCloud, IntPtr userData)
            {
                // Passa il risultato nativo alla classe Sde.Cloud per incapsulamento
                classDelegate(type, new Sde.Cloud(new Sde.SdeObject(outputCloud)));
            }
        }

        #region Native methods

        [DllImport(SDC_API_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "sdc_classifier_Delete")]
        private static extern long sdc_classifier_Delete(ref SdeOpaquePtr classifier);

        [DllImport(SDC_API_DLL, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "sdc_classifier_AutoClassifyCloud")]
        private static extern long sdc_classifier_AutoClassifyCloud(SdeOpaquePtr classifier, SdeOpaquePtr cloud, IntPtr cbOutput, IntPtr userDataOutput, IntPtr cb, IntPtr userData);

        #endregion

        protected override void Delete()
        {
            // The handle is passed by reference, so the native delete can update it.
            sdc_classifier_Delete(ref opaque);
        }
    }

    /// <summary>
    /// This type is separate from Sde.SdeResult, which the code above names in full.
    /// </summary>
    internal enum SdeResult : long
    {
        SdcNewErrorType = -10000
    }
}
