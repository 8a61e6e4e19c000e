using System;

namespace Torvomex.Library
{
    /// <summary>
    /// Base class for Tasks that are run from the master clock loop
    /// </summary>
    public abstract class ITask
    {
        /// <summary>
        /// Set by the derived constructor. The base class gives no way to change it later.
        /// </summary>
        protected TaskAction m_Task;
        protected bool m_Enabled;

        /// <summary>
        /// Delegate to run on the clock refresh event
        /// </summary>
        public TaskAction Action
        {
            get { return m_Task; }
        }

        /// <summary>
        /// Whether the Task is enabled
        /// </summary>
        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }

    /// <summary>
    /// A Task that is run at a set interval from the master clock loop
    /// </summary>
    public class TimedTask : ITask
    {
        /// <summary>
        /// Seconds between runs of the task from the master clock loop.
        /// </summary>
        private double m_Interval;

        /// <summary>
        /// Creates an ITask to run at a set interval
        /// in seconds
        /// </summary>
        /// <param name="task">Task to run</param>
        /// <param name="Interval">Interval in seconds</param>
        public TimedTask(TaskAction task, double Interval)
        {
            m_Task = task;
            m_Interval = Interval;
            // A new task stays off until Enabled is set to true.
            m_Enabled = false;
        }

        /// <summary>
        /// How often this task is run in seconds
        /// </summary>
        public double Interval
        {
            set { m_Interval = value; }
            get { return m_Interval; }
        }
    }
}
