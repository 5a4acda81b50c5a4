/*
 * Enumerates common shader texture property names, with Other for anything unlisted.
 */
using System;

namespace GARRITIX
{
    [Serializable]
    public enum CommonShaderProperties
    {
        _MainTex,
        _BumpMap,
        _Cube,
        _DecalTex,
        _Detail,
        _ParallaxMap,
        Other
    }
}
