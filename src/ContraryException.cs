using System;

namespace DRADELOR {
    /// <summary>Reply status 1: the server refused the request with a message for the player.</summary>
    public class ContraryException : Exception {
        public ContraryException(string message) : base(message) { }
    }
}
