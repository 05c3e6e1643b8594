// Example of part 001: allocate a foundation object by type, unwrap it, read its type back.
using System;
using Quatania.CDFoundationMix;

namespace FoundationExample
{
	public static class Program
	{
		public static unsafe void Main(string[] args)
		{
			// With no argument the type is 7; an argument that is not an integer makes int.Parse
			// throw.
			int type = args.Length > 0 ? int.Parse(args[0]) : 7;
			using (CDFoundationFactory factory = new CDFoundationFactory())
			{
				ICDObjectMgd obj = factory.AllocaICDObject(type);
				ICDObject* ptr = CDFoundationFactory.getICDObjectUnwrapped(obj);
				// Prints the allocated type next to the type read through the unwrapped native
				// pointer.
				Console.WriteLine("tipo allocato: " + type + ", tipo letto dal puntatore nativo: " + ptr->Type);
				Console.WriteLine("null -> puntatore nullo: " + (CDFoundationFactory.getICDObjectUnwrapped(null) == null));
				// Checks the round trip: the pointer wrapped by GetICDObjectWrapper and unwrapped
				// again is compared with the first pointer.
				Console.WriteLine("stesso oggetto dopo GetICDObjectWrapper: " + (CDFoundationFactory.getICDObjectUnwrapped(factory.GetICDObjectWrapper(ptr)) == ptr));
			}
		}
	}
}
