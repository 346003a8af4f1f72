using System.Collections.Generic;

/// <summary>
/// A model to preload for a scene: its display variants and, parallel to them, the animation set
/// each needs.
/// </summary>
public class PrepareLoadingModels
{
	public ModelInfo pModelInfo;
	public List<int> iDisplayIDs = new List<int>();
	public List<int> iAnis = new List<int>();
}
