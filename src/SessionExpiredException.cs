using System;

namespace DRADELOR {
    /// <summary>Reply status 204: the session could not be found.</summary>
    public class SessionExpiredException : Exception {
        public SessionExpiredException() : base("session expired") { }
    }
}
