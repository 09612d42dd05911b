using System;

namespace DRADELOR {
    /// <summary>Any other reply status: the request was refused.</summary>
    public class RefusedException : Exception {
        public RefusedException(int resStatus) : base("request refused: res_status " + resStatus) {
        }
    }
}
