using System;

namespace DRADELOR {
    /// <summary>Reply status 200: the app must be updated.</summary>
    public class ForceUpdateException : Exception {
        public ForceUpdateException() : base("app update required") { }
    }
}
