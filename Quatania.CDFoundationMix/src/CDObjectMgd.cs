/*
 * Keeps a native pointer exactly as given and returns it from getPtr; nothing here frees it.
 */
namespace Quatania.CDFoundationMix
{
	public class CDObjectMgd : ICDObjectMgd
	{
		private unsafe readonly ICDObject* ptr;

		public unsafe CDObjectMgd(ICDObject* cdObj)
		{
			ptr = cdObj;
		}

		public unsafe ICDObject* getPtr()
		{
			return ptr;
		}
	}
}
