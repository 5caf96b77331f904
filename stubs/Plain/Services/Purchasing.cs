// Service stand-in (not the real SDK): the parts of Unity IAP the game names directly: ProductType, and the
// receipt-data Obfuscator, which decodes nothing here (no decoder is written).
using System;

namespace UnityEngine.Purchasing {
	public enum ProductType {
		Consumable = 0,
		NonConsumable = 1
	}
}

namespace UnityEngine.Purchasing.Security {
	public static class Obfuscator {
		// Decodes nothing: always an empty array.
		public static byte[] DeObfuscate(byte[] data, int[] order, int key) {
			return new byte[0];
		}
	}
}
