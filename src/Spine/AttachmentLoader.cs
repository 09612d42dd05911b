/*
 * Spine runtime factory for region, mesh, skinned mesh and bounding box attachments of a skin;
 * bounding boxes take no path.
 */
namespace Spine {
	public interface AttachmentLoader {
		RegionAttachment NewRegionAttachment (Skin skin, string name, string path);
		MeshAttachment NewMeshAttachment (Skin skin, string name, string path);
		SkinnedMeshAttachment NewSkinnedMeshAttachment (Skin skin, string name, string path);
		BoundingBoxAttachment NewBoundingBoxAttachment (Skin skin, string name);
	}
}
