/*
 * Copies a SecureString into an ordinary managed string. A null input gives an empty string.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace GALMEZA.Utilities
{
    public static class SecurePasswordDecoder
    {
        public static string ToUnsecureString(SecureString securePassword)
        {
            if (securePassword == null)
            {
                return string.Empty;
            }
            IntPtr unmanagedString = IntPtr.Zero;
            try
            {
                unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(securePassword);
                return Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                // The unmanaged copy is zeroed and freed even when the read throws, so no
                // plaintext remains in that buffer; the returned managed string still holds it.
                Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }
        }
    }
}
