using System;
using System.Timers;

namespace ITS_Studio
{
    /// <summary>
    /// Class that inherits System.Timers.Timer and adds a timer name
    /// </summary>
    public class NamedTimer : System.Timers.Timer
    {
        /// <summary>
        /// Null when the string constructor was not used; only the name constructor sets it.
        /// </summary>
        public readonly string Name;
        /// <summary>
        /// Stays 0 when built by name, so 0 alone cannot tell an index from a named timer.
        /// </summary>
        public readonly int Index;

        public NamedTimer(string name)
        {
            Name = name;
        }

        public NamedTimer(int num)
        {
            Index = num;
        }
    }
}
