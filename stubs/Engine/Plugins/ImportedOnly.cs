// Stand-ins for plug-in namespaces the game's scripts import but do not use: I2 Localization (I2.Loc),
// AssetBundleMagic (Jacovone.AssetBundleMagic) and Low Poly Water (LowPolyWater). Each holds one internal
// placeholder so that the using directives compile.
namespace I2.Loc
{
    internal static class Placeholder { }
}

namespace Jacovone.AssetBundleMagic
{
    internal static class Placeholder { }
}

namespace LowPolyWater
{
    internal static class Placeholder { }
}
