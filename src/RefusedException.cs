using System;

namespace DRADELOR {
    /// <summary>Any other reply status: the request was refused.</summary>
    public class RefusedException : Exception {
        public readonly int ResStatus;

        public RefusedException(int resStatus) : base("request refused: res_status " + resStatus) {
            ResStatus = resStatus;
        }
    }
}
