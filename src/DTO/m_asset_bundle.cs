namespace DRADELOR.DTO {
    /// <summary>Asset bundle entry of the CDN index, one per OS type.</summary>
    public struct m_asset_bundle {
        public int os_type;
        public int size;
    }
}
