namespace QUAREFEN.Core
{
    using System;

    /// <summary>
    /// Where the <see cref="Logger"/> writes an entry.
    /// </summary>
    [Flags]
    public enum LogTarget
    {
        File = 1,
        Console = 2,
        All = File | Console
    }
}
