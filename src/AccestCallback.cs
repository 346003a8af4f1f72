/// <summary>
/// Called by AssetManager when an asset has loaded: the asset, the request's id and file name, and
/// the value passed with the request.
/// </summary>
public delegate void AccestCallback(UnityEngine.Object pObj, string pID, string pFilename, int iValue);
