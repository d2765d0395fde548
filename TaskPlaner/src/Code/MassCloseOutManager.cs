/*
 * Checks whether an observation still has open tasks and, if so, asks the user whether to close
 * them all at once. The return value tells the caller whether it may proceed.
 * ManageAndCloseOpenTasks builds a TaskController from the given data access and cache, and shows
 * the Yes/No dialog only when the controller reports open tasks. A Yes answer hands the
 * observation to the controller's mass close-out.
 */
using System;
using Lorrerex.Library;
using Lorrerex.Library.Interfaces;
using TaskPlaner.PopUps;
using TaskPlanerLib.Controller;

namespace TaskPlaner.Code
{
    public class MassCloseOutManager
    {
        #region CTOR && static common

        public static Boolean ManageAndCloseOpenTasks(long observationId, ISqlAccess sqlaccess, ISpeedCache cache)
        {
            var taskcontroller = new TaskController(sqlaccess, cache);
            var taskpresent = taskcontroller.ObservationHasOpenTasks(observationId);
            // Only a definite true leads to the dialog; a null or false answer counts as no open
            // tasks and returns true.
            if (!(taskpresent == null || taskpresent == false))
                return DoUserInteraction(taskcontroller, observationId);
            return true;
        }

        #endregion

        #region userinteraction

        private static Boolean DoUserInteraction(TaskController taskcontroller, long observationId)
        {
            var result =
                System.Windows.Forms.MessageBox.Show(
                    "There are still open tasks.\r\n Do you want to close all tasks for this observation?",
                    "open tasks detected", System.Windows.Forms.MessageBoxButtons.YesNo,
                    System.Windows.Forms.MessageBoxIcon.Exclamation);
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                DoMassCloseOut(taskcontroller, observationId);
                return true;
            }
            // Answering No leaves the tasks untouched and reports false to the caller.
            return false;
        }

        private static void DisplayAllTasks(TaskController taskController, long observationId)
        {
            var popup = new TaskPopup(observationId, taskController);
            popup.ShowDialog();
        }

        #endregion

        #region functionality

        private static void DoMassCloseOut(TaskController taskController, long observationId)
        {
            taskController.MassCloseOutTasks(observationId);
        }

        #endregion
    }
}
