/*
 * Declares a rebuild hook for objects that use sprite collections, and tile flip and rotation
 * flags that occupy bits 24 to 26.
 */
using System;
using UnityEngine;

namespace tk2dRuntime {
	public interface ISpriteCollectionForceBuild
	{
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		void ForceBuild();
	}
}
[Flags]
public enum tk2dTileFlags
{
	None = 0,
	FlipX = 0x1000000,
	FlipY = 0x2000000,
	Rot90 = 0x4000000
}
