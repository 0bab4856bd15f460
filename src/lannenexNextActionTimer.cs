using System.ComponentModel;
using System.Threading;
using System.Collections.Generic;

namespace FenmeTor
{
    class lannenexNextActionTimer
    {
        public lannenexNextActionTimer()
        {

        }

        /// <summary>
        /// The arguments are the action name, "True" or "False" for progress reporting, and the
        /// wait in milliseconds. Only the action name is returned, with no error code.
        /// </summary>
        public List<string> PerformWait(BackgroundWorker worker, DoWorkEventArgs e)
        {
            // Create return list and preload action
            List<string> returnList = new List<string>();
            List<string> paramList = e.Argument as List<string>;
            returnList.Add(paramList[0]);

            // Process further params
            bool doProgressBar = bool.Parse(paramList[1]);
            int sleepTime = int.Parse(paramList[2]);

            // Configure progress bar timer if necessary
            if (doProgressBar)
            {
                // Create progress bar timer
                int timePerCount = sleepTime / 100;
                int percent = 0;
                // Reports 0 first so the bar resets before the first tick.
                worker.ReportProgress(percent);
                // Sleeps what 100 steps of timePerCount leave out, so the whole wait is sleepTime.
                Thread.Sleep(sleepTime % 100);

                // Count up to 100
                while (percent < 100)
                {
                    Thread.Sleep(timePerCount);
                    percent += 1;
                    worker.ReportProgress(percent);
                }

                // Return list
                return returnList;
            }
            else
            {
                // Sleep for a while
                Thread.Sleep(sleepTime);

                // Return list
                return returnList;
            }
        }
    }
}
