// Stand-in for the native (C++) side of the foundation library, which cannot be had here:
// ICDObject is the unmanaged object and Module1.lp allocates one natively with the given type.
using System.Runtime.InteropServices;

namespace Quatania.CDFoundationMix
{
	[StructLayout(LayoutKind.Sequential)]
	public struct ICDObject
	{
		public int Type;
	}

	public static class Module1
	{
		public static unsafe ICDObject* lp(int type)
		{
			ICDObject* obj = (ICDObject*)Marshal.AllocHGlobal(sizeof(ICDObject)).ToPointer();
			obj->Type = type;
			return obj;
		}
	}
}
