/*
 * A debug log entry with a timestamp and a human-readable string form.
 */
using System;

namespace DRADELOR.DebugEx.Model {

    public interface ILogItem {
        DateTime Date { get; }
        string ToReadableString();
    }
}
