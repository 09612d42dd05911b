// Stand-in for the Spine runtime: the attachment and skin types src's AttachmentLoader names, and SkeletonAnimation's timeScale.
using UnityEngine;

namespace Spine
{
    public class Skin { }
    public class RegionAttachment { }
    public class MeshAttachment { }
    public class SkinnedMeshAttachment { }
    public class BoundingBoxAttachment { }
}

/// <summary>Plays a skeleton animation; the headless stand-in draws nothing and keeps only the speed src sets.</summary>
public class SkeletonAnimation : MonoBehaviour
{
    public float timeScale = 1f;
}
