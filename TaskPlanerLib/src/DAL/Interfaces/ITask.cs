using System;

namespace TaskPlanerLib.DAL.Interfaces
{
    /// <summary>
    /// A follow-up task of an observation, and what its save needs.
    /// </summary>
    public interface ITask
    {
        /// <summary>
        /// Null until the task has been inserted.
        /// </summary>
        long? TaskID { get; set; }
        long ObjectReferenceID { get; set; }
        string Description { get; set; }
        string Responsible { get; set; }
        DateTime TargetDate { get; set; }
        bool IsDone { get; set; }
        /// <summary>
        /// True when the next save inserts the task, false when it updates it.
        /// </summary>
        bool IsNew { get; set; }
    }
}
