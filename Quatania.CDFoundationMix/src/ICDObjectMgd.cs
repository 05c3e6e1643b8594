/*
 * An empty marker interface for managed handles to native objects, implemented by CDObjectMgd.
 */
namespace Quatania.CDFoundationMix
{
	public interface ICDObjectMgd
	{
	}
}
