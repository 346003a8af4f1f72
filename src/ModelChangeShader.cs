/*
 * Plain field container pairing a ChangeShaderInfo with two float times and an integer type.
 */
using System.Runtime.CompilerServices;

public class ModelChangeShader
{
    public ModelChangeShader()
    {
    }

    public float fDeltaTime;
    public float fTime;
    public ChangeShaderInfo pInfo;
    public int iType;
}
