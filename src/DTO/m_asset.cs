namespace DRADELOR.DTO {
    /// <summary>One file of the CDN asset index: path under Assets/, MD5 hash and size in bytes.</summary>
    public struct m_asset {
        public string path;
        public string hash;
        public int    size;
    }
}
