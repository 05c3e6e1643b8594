/*
 * Contract for factories that allocate objects by type code and wrap native pointers.
 */
namespace Quatania.CDFoundationMix
{
	public abstract class ICDFactory
	{
		public abstract ICDObjectMgd AllocaICDObject(int type);

		public unsafe abstract ICDObjectMgd GetICDObjectWrapper(ICDObject* cdObj);
	}
}
