/*
 * Wraps a native object pointer in a CDObjectMgd; a null pointer gives null.
 */
namespace Quatania.CDFoundationMix
{
	public partial class CDFoundationFactory
	{
		public static unsafe ICDObjectMgd getICDObjectWrapper(ICDObject* cdObj)
		{
			return cdObj == null ? null : new CDObjectMgd(cdObj);
		}
	}
}
