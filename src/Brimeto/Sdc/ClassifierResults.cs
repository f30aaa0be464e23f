using System;
using System.Runtime.InteropServices;
using Brimeto.Sde;

namespace Brimeto.Sdc
{
    /// <summary>
    /// The type is a raw long. Read it with the enum of the classifier that produced it.
    /// </summary>
    public delegate void ClassificationDelegate(long type, Cloud cloud);
    // Delegate nativo interno per la callback di classificazione
    [UnmanagedFunctionPointer(CallingConvention.StdCall, SetLastError = true)]
    internal delegate void ClassificationInternalDelegate(long type, SdeOpaquePtr cloud, IntPtr userData);
}
