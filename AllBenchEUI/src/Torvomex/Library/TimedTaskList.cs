using System.Collections.Generic;
using System.Windows.Forms;

namespace Torvomex.Library
{
    /// <summary>
    /// The master clock loop: a timer on the window's thread that runs each enabled task once its
    /// interval in seconds has passed.
    /// </summary>
    public class TimedTaskList
    {
        const int m_TickMs = 100;

        public class TaskEntry
        {
            public TimedTask _Task;
            /// <summary>
            /// Seconds since the task last ran.
            /// </summary>
            public double Elapsed;
        }

        readonly List<TaskEntry> m_Tasks = new List<TaskEntry>();
        readonly Timer m_Clock = new Timer();

        public TimedTaskList()
        {
            m_Clock.Interval = m_TickMs;
            m_Clock.Tick += delegate { Tick(m_TickMs / 1000.0); };
            m_Clock.Start();
        }

        public void Add(TimedTask task)
        {
            m_Tasks.Add(new TaskEntry { _Task = task });
        }

        public List<TaskEntry> GetTaskList()
        {
            return m_Tasks;
        }

        /// <summary>
        /// Moves the clock on by the given seconds and runs the enabled tasks that are due.
        /// </summary>
        void Tick(double seconds)
        {
            foreach (TaskEntry entry in m_Tasks.ToArray())
            {
                if (!entry._Task.Enabled)
                {
                    continue;
                }
                entry.Elapsed += seconds;
                if (entry.Elapsed >= entry._Task.Interval - 1e-9)
                {
                    entry.Elapsed = 0;
                    entry._Task.Action();
                }
            }
        }
    }
}
