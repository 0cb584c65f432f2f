/*
 * Binds two cdecl functions from APK.dll for LZSS decompression and compression between byte
 * buffers supplied by the caller, each passed with its own length.
 */
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;

namespace PesLib
{
	public static class lzss
	{
		[DllImport("APK.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int unlzss(byte[] src, int scrlen, byte[] dest, int destlen);

		[DllImport("APK.dll", CallingConvention = CallingConvention.Cdecl)]
		public static extern int lzss_compress(byte[] src, int scrlen, byte[] dest, int destlen);
	}
}
