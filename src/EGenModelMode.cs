/// <summary>
/// Clip sets for ModelInfo.GenerateBasicModel (see ASSET_REFTYPE); an image model takes the
/// non-basic animations.
/// </summary>
public static class EGenModelMode
{
	public const int EGenModel_Image = (int)ASSET_REFTYPE.BASICANIMODEL;
}
