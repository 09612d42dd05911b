using System;

namespace DRADELOR {
    /// <summary>The LINE login check (User_Verify.result) failed.</summary>
    public class LineVerifyException : Exception {
        public LineVerifyException() : base("LINE verification failed") { }
    }
}
