// Stand-in for the maker's Sde.NET assembly, which can't be had here: only the types that Sdc.NET
// uses, and what a caller needs to hand a cloud in and read one back. Clouds live in the native
// SDE stand-in, stubs/native/sde_api.c.
using System;
using System.Runtime.InteropServices;

namespace Brimeto.Sde
{
    /// <summary>
    /// A native handle, passed to the native libraries as a plain pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SdeOpaquePtr
    {
        /// <summary>
        /// The native pointer; zero once the object is deleted.
        /// </summary>
        public IntPtr Handle;
    }

    /// <summary>
    /// Result codes of the native libraries; zero is success.
    /// </summary>
    public enum SdeResult : long
    {
        /// <summary>
        /// The call succeeded.
        /// </summary>
        Success = 0,
        /// <summary>
        /// A handle was null.
        /// </summary>
        NullHandle = 1,
        /// <summary>
        /// An argument is outside what the call takes.
        /// </summary>
        InvalidArgument = 2,
        /// <summary>
        /// Native memory ran out.
        /// </summary>
        OutOfMemory = 3
    }

    /// <summary>
    /// A nonzero result of a native call.
    /// </summary>
    public class SdeException : Exception
    {
        private SdeException(SdeResult result)
            : base("Native call failed: " + result + " (" + (long)result + ")")
        {
            Result = result;
        }

        /// <summary>
        /// The native result code.
        /// </summary>
        public SdeResult Result { get; }

        /// <summary>
        /// Returns the exception for a native result code.
        /// </summary>
        public static SdeException Get(SdeResult result)
        {
            return new SdeException(result);
        }
    }

    /// <summary>
    /// Native progress callback, <c>void (*)(double, void*)</c>; progress goes from 0 to 1.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void ProgressionDelegate(double progress, IntPtr userData);

    /// <summary>
    /// Base of the objects that own a native handle.
    /// </summary>
    public abstract class HandleObject : IDisposable
    {
        private bool registered;

        /// <summary>
        /// The native handle.
        /// </summary>
        public SdeOpaquePtr opaque;

        /// <summary>
        /// Marks the handle as owned, once the native create has succeeded.
        /// </summary>
        protected void Register()
        {
            registered = true;
        }

        /// <summary>
        /// Frees the native object.
        /// </summary>
        protected abstract void Delete();

        /// <summary>
        /// Deletes the native object once, if it was registered.
        /// </summary>
        public void Dispose()
        {
            if (!registered)
                return;
            registered = false;
            Delete();
        }
    }

    /// <summary>
    /// A native handle handed back by a native call, not yet owned by a wrapper.
    /// </summary>
    public class SdeObject
    {
        /// <summary>
        /// Holds the given handle.
        /// </summary>
        public SdeObject(SdeOpaquePtr opaque)
        {
            this.opaque = opaque;
        }

        /// <summary>
        /// The native handle.
        /// </summary>
        public SdeOpaquePtr opaque;
    }

    /// <summary>
    /// A point cloud in native memory.
    /// </summary>
    public class Cloud : HandleObject
    {
        private const string SDE_API_DLL = "SDE_API_x64.dll";

        [DllImport(SDE_API_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "sde_cloud_Create")]
        private static extern long sde_cloud_Create(out SdeOpaquePtr cloud, double[] x, double[] y, double[] z, long count);

        [DllImport(SDE_API_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "sde_cloud_GetPointCount")]
        private static extern long sde_cloud_GetPointCount(SdeOpaquePtr cloud, out long count);

        [DllImport(SDE_API_DLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "sde_cloud_Delete")]
        private static extern long sde_cloud_Delete(ref SdeOpaquePtr cloud);

        /// <summary>
        /// Takes over the handle of a cloud that native code made.
        /// </summary>
        public Cloud(SdeObject obj)
        {
            opaque = obj.opaque;
            Register();
        }

        /// <summary>
        /// Makes a cloud of the points whose coordinates the three arrays hold, in the same order.
        /// </summary>
        public Cloud(double[] x, double[] y, double[] z)
        {
            if (x.Length != y.Length || x.Length != z.Length)
                throw new ArgumentException("x, y and z must hold the same number of points.");
            SdeResult result = (SdeResult)sde_cloud_Create(out opaque, x, y, z, x.Length);
            if (result != 0)
                throw SdeException.Get(result);
            Register();
        }

        /// <summary>
        /// The number of points.
        /// </summary>
        public long PointCount
        {
            get
            {
                SdeResult result = (SdeResult)sde_cloud_GetPointCount(opaque, out long count);
                if (result != 0)
                    throw SdeException.Get(result);
                return count;
            }
        }

        /// <summary>
        /// Frees the native cloud.
        /// </summary>
        protected override void Delete()
        {
            sde_cloud_Delete(ref opaque);
        }
    }
}
