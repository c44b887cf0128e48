/*
 * Declares the CNG key-storage functions in ncrypt.dll and wraps provider and key handles in
 * SafeHandles that free themselves with NCryptFreeObject. The calls chain in order: open a storage
 * provider, import a key blob into it, then encrypt with the returned key handle. Each call
 * returns a status code, which ThrowIfFailed turns into an exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

internal static class NCryptInterop
{
	/// <summary>
	/// SetLastError is false because these functions report failure only through the returned
	/// status. The Unicode setting marshals the provider name as UTF-16, which NCrypt expects.
	/// </summary>
	[DllImport("ncrypt.dll", EntryPoint = "NCryptOpenStorageProvider", SetLastError = false, CharSet = CharSet.Unicode)]
	public static extern uint OpenStorageProvider(out NCryptProviderHandle phProvider, string pszProviderName, uint dwFlags);

	[DllImport("ncrypt.dll", EntryPoint = "NCryptImportKey", SetLastError = false, CharSet = CharSet.Unicode)]
	public static extern uint ImportKey(NCryptProviderHandle hProvider, IntPtr hImportKey, string pszBlobType, IntPtr pParameterList, out NCryptKeyHandle phKey, [MarshalAs(UnmanagedType.LPArray)]byte[] pbData, int cbData, uint dwFlags);

	/// <summary>
	/// When pbOutput is null, NCryptEncrypt writes only the required output size to pcbResult, so a
	/// caller can size the buffer and then call again.
	/// </summary>
	[DllImport("ncrypt.dll", EntryPoint = "NCryptEncrypt", SetLastError = false)]
	public static extern uint Encrypt(NCryptKeyHandle hKey, [MarshalAs(UnmanagedType.LPArray)]byte[] pbInput, int cbInput, IntPtr pPaddingInfo, [MarshalAs(UnmanagedType.LPArray)]byte[] pbOutput, int cbOutput, out int pcbResult, int dwFlags);

	[DllImport("ncrypt.dll", EntryPoint = "NCryptFreeObject", SetLastError = false)]
	public static extern uint FreeObject(IntPtr hObject);

	/// <summary>
	/// Zero means success. Any other status throws, and the message is the code written as an
	/// unsigned decimal number, not hex.
	/// </summary>
	public static void ThrowIfFailed(uint err)
	{
		if (err != 0)
		{
            throw new InvalidOperationException(err.ToString()); 
		}
	}
	
	[SecurityCritical]
	public sealed class NCryptKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		/// <summary>
		/// Passing true makes the handle own the native object, so ReleaseHandle runs when it is
		/// disposed or finalized.
		/// </summary>
		public NCryptKeyHandle() : base(true)
		{
		}

		/// <summary>
		/// Only zero counts as invalid, so a value of -1 would still be passed to FreeObject.
		/// </summary>
		public override bool IsInvalid => handle == IntPtr.Zero;

		protected override bool ReleaseHandle()
		{
			// Reports success to the SafeHandle only when NCryptFreeObject returns zero.
			return FreeObject(handle) == 0;
		}
	}

	[SecurityCritical]
	public sealed class NCryptProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		public NCryptProviderHandle() : base(true)
		{
		}

		public override bool IsInvalid => handle == IntPtr.Zero;

		protected override bool ReleaseHandle()
		{
			return FreeObject(handle) == 0;
		}
	}

	public struct NCryptKeyBlob
	{
		public uint Flags;
		public int Length;
		public int Type;
		public int Offset;
		public int Count;
		public int Reserved;
	}
}
