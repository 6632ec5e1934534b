using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ServerZeroCore;
using ServerZeroCore.BusinessLayer;
using ServerZeroCore.EntityObjects;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZero.Forms.Tasks
{
    /// <summary>
    /// Editor of a task list: the checked tasks are its members, run in the order shown. The
    /// stored members come first, in their order, then the other tasks; the list itself is not
    /// offered.
    /// </summary>
    public class ExecuteTaskListForm : BaseForms.xDefaultTaskForm
    {
        private CheckedListBox TaskscheckedListBox;

        /// <summary>
        /// The key of each task shown, by its place in TaskscheckedListBox.
        /// </summary>
        private readonly List<string> TaskKeys = new List<string>();

        protected override eTipoTarea TaskType => eTipoTarea.LISTA_DE_TAREAS;

        public ExecuteTaskListForm(CLS_Configuration_BAL ConfigurationBal) : base(ConfigurationBal)
        {
            try
            {
                InitializeComponent();
                ShowTasks();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("ExecuteTaskListForm: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected override void ShowTask()
        {
            ShowTasks();
        }

        protected override string ReadTask()
        {
            if (TaskscheckedListBox.CheckedIndices.Count == 0)
            {
                return "No ha seleccionado ninguna tarea.";
            }

            TaskInfo.TasksList = TaskscheckedListBox.CheckedIndices.Cast<int>().Select(i => new CLS_Task_Info.CLS_TaskList_Info { TaskKey = TaskKeys[i] }).ToList();
            return null;
        }

        /// <summary>
        /// Fills the list from the Task table: the members of TaskInfo checked and first, then the
        /// other tasks but TaskInfo itself.
        /// </summary>
        private void ShowTasks()
        {
            List<string> Members = TaskInfo?.TasksList?.Select(m => m.TaskKey).ToList() ?? new List<string>();
            List<DS_Configuration.TaskRow> Rows = ConfigurationBal.Configuration.Task.Cast<DS_Configuration.TaskRow>().Where(r => r.Key != TaskInfo?.Key).ToList();
            TaskscheckedListBox.Items.Clear();
            TaskKeys.Clear();
            foreach (DS_Configuration.TaskRow Row in Rows.Where(r => Members.Contains(r.Key)).OrderBy(r => Members.IndexOf(r.Key)).Concat(Rows.Where(r => !Members.Contains(r.Key))))
            {
                TaskKeys.Add(Row.Key);
                TaskscheckedListBox.Items.Add(Row.IsTaskDescriptionNull() ? Row.Key : Row.TaskDescription, Members.Contains(Row.Key));
            }
        }

        private void InitializeComponent()
        {
            TaskscheckedListBox = new CheckedListBox();
            SuspendLayout();
            // 
            // TaskscheckedListBox
            // 
            TaskscheckedListBox.CheckOnClick = true;
            TaskscheckedListBox.Height = 200;
            TaskscheckedListBox.IntegralHeight = false;
            TaskscheckedListBox.Name = "TaskscheckedListBox";
            AddField("Tareas:", TaskscheckedListBox);
            // 
            // ExecuteTaskListForm
            // 
            ClientSize = new System.Drawing.Size(520, 300);
            Name = "ExecuteTaskListForm";
            Text = "Ejecutar lista de tareas";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
