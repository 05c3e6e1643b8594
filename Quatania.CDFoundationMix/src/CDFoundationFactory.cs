/*
 * Maps between native ICDObject pointers and managed ICDObjectMgd wrappers: allocation gets a
 * native object by type from Module1.lp, then wraps it.
 */
using System;

namespace Quatania.CDFoundationMix
{
	public partial class CDFoundationFactory : ICDFactory, IDisposable
	{
		public override ICDObjectMgd AllocaICDObject(int type)
		{
			return allocaICDObject(type);
		}

		public unsafe override ICDObjectMgd GetICDObjectWrapper(ICDObject* cdObj)
		{
			return getICDObjectWrapper(cdObj);
		}

		public static unsafe ICDObject* getICDObjectUnwrapped(ICDObjectMgd cdObjMgd)
		{
			if (cdObjMgd == null)
			{
				// A null wrapper becomes a null native pointer instead of throwing.
				return ((ICDObject*)IntPtr.Zero.ToPointer());
			}
			// This cast throws InvalidCastException for any ICDObjectMgd that is not a
			// CDObjectMgd.
			return ((CDObjectMgd)cdObjMgd).getPtr();
		}

		public unsafe static ICDObjectMgd allocaICDObject(int type)
		{
			return getICDObjectWrapper(Module1.lp(type));
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseResources();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Disposal is already done, so the runtime can skip finalizing this instance.
			GC.SuppressFinalize(this);
		}

		private void ReleaseResources()
		{
		}
	}
}
