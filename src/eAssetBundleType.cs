/*
 * Kinds of asset bundle, numbered from none (0) to max (8).
 */
using UnityEngine;

public enum eAssetBundleType
{
    none = 0,

    music,

    bga,

    avatar,

    notice,

    title,

    featured,

    movie,

    max
}
