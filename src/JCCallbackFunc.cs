/// <summary>
/// Callback of a request, run when its answer arrives with the answer's error code (0 is
/// success).
/// </summary>
public delegate void JCCallbackFunc(short sError);
