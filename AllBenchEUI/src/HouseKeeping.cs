using System;
using System.Collections.Generic;
using Torvomex.Library;

namespace AllBenchEUI
{
    // Manage periodic events for the duration of program activity
    public class HouseKeeping
    {

        private TimedTaskList TL;


        // Constructor
        public HouseKeeping()
        {
            // Any failure while building the list is swallowed, leaving TL possibly null and the
            // enable and disable methods unusable.
            try
            {
                // Create task list
                TL = new TimedTaskList();

                // Add tasks to the task list
                TL.Add(new TimedTask(new TaskAction(COMs.MaintainComms), 1.0)); // Every 1.0 seconds
                TL.Add(new TimedTask(new TaskAction(COMs.ACBImageFeedback), 0.5)); // Every 0.5 seconds
                // The period comes from machine settings rather than a fixed interval like the
                // other two tasks.
                TL.Add(new TimedTask(new TaskAction(AppDat.ThermalOverloadTimer), Machineinfo.IntegralPeriod)); // Delay for Integral of Injector Current based on Peak amplitude
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Disable processing tasks being undertaken
        /// </summary>
        public void DisableTasks()
        {
            // Tasks stay in the list; only their Enabled flag changes, so EnableTasks can resume
            // the same set.
            List<TimedTaskList.TaskEntry> L = TL.GetTaskList();

            foreach (TimedTaskList.TaskEntry E in L)
            {
                E._Task.Enabled = false;
            }
        }

        /// <summary>
        /// Enable processing tasks being undertaken
        /// </summary>
        public void EnableTasks()
        {
            List<TimedTaskList.TaskEntry> L = TL.GetTaskList();

            foreach(TimedTaskList.TaskEntry E in L)
            {
                E._Task.Enabled = true;
            }
        }

    }
}
