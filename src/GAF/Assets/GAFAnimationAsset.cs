/*
 * Exposes the internal GAF animation asset type as a serializable public class.
 */
using GAFInternal.Assets;

namespace GAF.Assets
{
	[System.Serializable]
	public class GAFAnimationAsset : GAFAnimationAssetInternal
	{
	}
}
