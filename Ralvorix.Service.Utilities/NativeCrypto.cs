/*
 * Wraps the CNG key storage calls in ncrypt.dll. A provider is opened with
 * NCryptOpenStorageProvider, a key blob is imported into that provider with NCryptImportKey, and
 * NCryptEncrypt then runs with the key it returns. Both handle classes free their object through
 * NCryptFreeObject when they are disposed or finalized. Each call returns a status that
 * ThrowOnError turns into an exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

internal static class NativeCrypto
{

    [DllImport("ncrypt.dll")]
    public static extern uint NCryptFreeObject(IntPtr hObject);

    [SecurityCritical]
    public sealed class KeyHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public KeyHandle() : base(true) { }
        /// <summary>
        /// Only zero counts as invalid here, which replaces the base class rule that also rejects
        /// minus one, so a handle value of -1 would still be released.
        /// </summary>
        public override bool IsInvalid => (handle == IntPtr.Zero);
        protected override bool ReleaseHandle() => NCryptFreeObject(handle) == 0u;
    }

    [SecurityCritical]
    public sealed class StorageProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        public StorageProviderHandle() : base(true) { }
        public override bool IsInvalid => (handle == IntPtr.Zero);
        protected override bool ReleaseHandle() => NCryptFreeObject(handle) == 0u;
    }


    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptOpenStorageProvider(out StorageProviderHandle phProvider, string pszProviderName, uint dwFlags);

    [DllImport("ncrypt.dll", CharSet = CharSet.Unicode)]
    public static extern uint NCryptImportKey(StorageProviderHandle hProvider, IntPtr hImportKey, string pszBlobType, IntPtr pParameterList, out KeyHandle phKey, [MarshalAs(UnmanagedType.LPArray)] byte[] pbData, int cbData, uint dwFlags);

    [DllImport("ncrypt.dll")]
    public static extern uint NCryptEncrypt(KeyHandle hKey, [MarshalAs(UnmanagedType.LPArray)] byte[] pbInput, int cbInput, IntPtr pPaddingInfo, [MarshalAs(UnmanagedType.LPArray)] byte[] pbOutput, int cbOutput, out int pcbResult, int dwFlags);


    [StructLayout(LayoutKind.Sequential)]
    public struct BlobHeader
    {
        public uint Size;
        public int Version;
        public int BitLength;
        public int Reserved1;
        public int Reserved2;
        public int Reserved3;
    }


    /// <summary>
    /// Status 0 returns without effect; any other status throws, with the status's decimal value as
    /// the message.
    /// </summary>
    public static void ThrowOnError(uint status)
    {
        if (status != 0u)
        {
            throw new InvalidOperationException(status.ToString());
        }
    }
}
