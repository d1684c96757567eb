/*
 * Common shader texture properties, with Other for any slot not listed.
 */
using UnityEngine;

namespace DCM {
    [System.Serializable]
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
