namespace QUAREFEN.Core
{
    using System;

    /// <summary>
    /// Event arguments carrying a single value.
    /// </summary>
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            this.Value = value;
        }

        public T Value { get; }
    }
}
