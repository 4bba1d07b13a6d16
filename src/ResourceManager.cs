using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 받아 둔 번들 (언어별 튜토리얼 이미지 등). 종류마다 하나, 어떤 언어(suffix)의 것인지와 함께 둔다.
/// </summary>
public class ResourceManager
{
    class BundleInfo
    {
        public AssetBundle bundle;
        public string suffix;
    }

    static Dictionary<BundleType, BundleInfo> mBundles = new Dictionary<BundleType, BundleInfo>();

    /// <summary>
    /// 이 종류, 이 언어의 번들이 이미 있는가
    /// </summary>
    public static bool HasSameBundle(BundleType _type, string _suffix)
    {
        BundleInfo info;
        if (mBundles.TryGetValue(_type, out info))
        {
            return info.bundle != null && info.suffix == _suffix;
        }
        return false;
    }

    public static void UnLoadBundle(BundleType _type)
    {
        BundleInfo info;
        if (mBundles.TryGetValue(_type, out info))
        {
            if (info.bundle != null) info.bundle.Unload(true);
            mBundles.Remove(_type);
        }
    }

    public static void SetStatic_Bundle(BundleType _type, AssetBundle _bundle, string _suffix)
    {
        UnLoadBundle(_type);

        var info = new BundleInfo();
        info.bundle = _bundle;
        info.suffix = _suffix;
        mBundles.Add(_type, info);
    }

    /// <summary>
    /// 번들의 스프라이트. 번들이나 스프라이트가 없으면 null
    /// </summary>
    public static Sprite GetStatic_Sprite(BundleType _type, string _name)
    {
        BundleInfo info;
        if (mBundles.TryGetValue(_type, out info) && info.bundle != null)
        {
            return info.bundle.LoadAsset<Sprite>(_name);
        }
        return null;
    }
}
