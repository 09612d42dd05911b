using System;

namespace DRADELOR {
    /// <summary>Reply status 300: the account is locked.</summary>
    public class AccountIsNotAvailableException : Exception {
        public AccountIsNotAvailableException() : base("account locked") { }
    }
}
