/*
 * Declares an internal class whose only member is a private int field.
 */
using UnityEngine;

namespace AssetBundles
{
	internal class DummyClass11
	{
		private int dummyValue;
	}
}
