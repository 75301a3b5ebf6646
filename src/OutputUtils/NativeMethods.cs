/*
 * Declares the Windows interop the output utilities rely on: the WinINet option setter and the COM
 * IServiceProvider interface.
 */
using System;
using System.Runtime.InteropServices;

namespace OutputUtils
{
    internal static class NativeMethods
    {
        /// <summary>
        /// SetLastError lets a caller read the failure code through Marshal.GetLastWin32Error after
        /// a false return.
        /// </summary>
        [DllImport("wininet.dll", SetLastError = true)]
        public static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int dwBufferLength);

        /// <summary>
        /// COM IServiceProvider, through which a browser document hands out its browser object.
        /// </summary>
        [ComImport, Guid("6D5140C1-7436-11CE-8034-00AA006009FA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IOleServiceProvider
        {
            /// <summary>
            /// PreserveSig hands back the HRESULT as the int instead of throwing, so a failing
            /// query leaves the check to the caller.
            /// </summary>
            [PreserveSig]
            int QueryService(ref Guid guidService, ref Guid riid, [MarshalAs(UnmanagedType.IDispatch)] out object ppvObject);
        }
    }
}
