/*
 * Checks that the factory allocates a native object of a given type behind a managed wrapper, and
 * that unwrapping and rewrapping reach the same pointer. Also checks that null unwraps to null and
 * a foreign wrapper throws.
 */
using System;
using Quatania.CDFoundationMix;
using Xunit;

namespace Quatania.Tests
{
	public class FoundationFactoryTests
	{
		/// <summary>
		/// Implements ICDObjectMgd without being the factory's own wrapper, so unwrapping it
		/// reaches the cast failure.
		/// </summary>
		private class OtherObject : ICDObjectMgd { }

		[Fact]
		public unsafe void AllocatesUnwrapsAndReadsTheType()
		{
			using (var factory = new CDFoundationFactory())
			{
				ICDObjectMgd obj = factory.AllocaICDObject(42);
				ICDObject* ptr = CDFoundationFactory.getICDObjectUnwrapped(obj);
				Assert.Equal(42, ptr->Type);
				Assert.True(CDFoundationFactory.getICDObjectUnwrapped(factory.GetICDObjectWrapper(ptr)) == ptr);
			}
		}

		[Fact]
		public unsafe void UnwrapErrorPaths()
		{
			Assert.True(CDFoundationFactory.getICDObjectUnwrapped(null) == null);
			Assert.Throws<InvalidCastException>(() => { CDFoundationFactory.getICDObjectUnwrapped(new OtherObject()); });
		}
	}
}
