/*
 * Holds one task's scheduling data as plain settable properties, with no logic, defaults or
 * validation of its own.
 */
using System;

namespace ValraNia.MagicBox.Runner
{
    class TaskTimeEntity
    {
        public int TaskId { get; set; }
        /// <summary>
        /// Nothing here ties IsRange to StartTime and EndTime or checks that StartTime precedes
        /// EndTime.
        /// </summary>
        public bool IsRange { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string AppId { get; set; }
        public string AppName { get; set; }


        public DateTime LastTime { get; set; }
        public DateTime NextTime { get; set; }

        public int Minute { get; set; }
        public int Hour { get; set; }
        public String Week { get; set; }
        public string Month { get; set; }
        public string taskName { get; set; }
        public string inputs { get; set; }
    }
}
