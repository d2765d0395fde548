/*
 * A plain data holder that implements ITask with auto-properties and no logic, so every value read
 * back is exactly what a caller last set.
 */
using System;
using TaskPlanerLib.DAL.Interfaces;

namespace TaskPlanerLib.Model
{
    public class Task : ITask
    {
        #region ITask Members

        public long? TaskID { get; set; }
        public long ObjectReferenceID { get; set; }
        public string Description { get; set; }
        public string Responsible { get; set; }
        public DateTime TargetDate { get; set; }
        public bool IsDone { get; set; }
        public bool IsNew { get; set; }

        #endregion
    }
}
