using System;

namespace DRADELOR {
    /// <summary>A downloaded file does not match the MD5 hash of the asset index.</summary>
    public class IllegalHashException : Exception {
        public IllegalHashException(string path) : base("hash mismatch: " + path) { }
    }
}
