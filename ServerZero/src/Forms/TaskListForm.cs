/*
 * Lists the tasks in the configuration object passed in and lets the user add, edit, delete and
 * schedule them from the ribbon. The grid is bound at load to ConfigurationBal.Configuration.Task.
 * Handlers read the selected row through GetSelectedRow and turn it into a CLS_Task_Info with
 * GetEntityTask. TaskSelector then picks an editor by task type and hands it to PerformTaskForm,
 * which shows it modally and disposes it. Adding a task first asks for a type in
 * TaskTypeSelectorForm and passes no task info.
 */
using ServerZero.Forms.BaseForms;
using ServerZero.Global;
using ServerZeroCore.BusinessLayer;
using static ServerZeroCore.DS_Configuration;
using ServerZeroCore.EntityObjects;
using ServerZeroCore.Global;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Funciones = ServerZero.Global.Funciones;

namespace ServerZero.Forms
{
    public partial class TaskListForm : xDefaulForm
    {
        #region ATRIBUTOS
        /// <summary>
        /// Every editor and schedule form opened from here gets this same object, and the grid's
        /// data, edits and deletes all go through it.
        /// </summary>
        CLS_Configuration_BAL ConfigurationBal;
        #endregion

        #region CONSTRUCTORES
        public TaskListForm(CLS_Configuration_BAL ConfigurationBal)
        {
            try
            {
                InitializeComponent();

                FormNamebarStaticItem.Caption = this.Name;

                this.ConfigurationBal = ConfigurationBal;
            }
            catch (Exception ex)
            {
                // If initialization fails, the error is shown and Close is called, but the
                // constructor still returns normally to the caller.
                MessageBox.Show(string.Format("TaskListForm: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                Close();
            }
        }
        #endregion

        #region EVENTOS
        private void TaskListForm_Load(object sender, EventArgs e)
        {
            try
            {
                // GetSelectedRow reads rows back as DataRowView and TaskRow, so this source must
                // stay a table of TaskRow rows or every selection comes back null.
                TareasgridControl.DataSource = ConfigurationBal.Configuration.Task;

                // The TaskType column holds the value that Editar casts to eTipoTarea; this editor
                // from Funciones controls how that value is displayed.
                TaskTypegridColumn.ColumnEdit = Funciones.GetTaskTypesrepositoryItemImageComboBox();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("TaskListForm_Load: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void AgregarbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Each ribbon handler runs only while bEnableEvents is true. It clears the flag for
            // its duration and restores it in finally, even on error, so a repeated or nested
            // click does nothing meanwhile.
            if (bEnableEvents)
            {
                bEnableEvents = false;

                try
                {
                    using(TaskTypeSelectorForm frm = new TaskTypeSelectorForm())
                    {
                        // Cancel leaves the list unchanged. The selector dialog is passed as
                        // parent, so the editor is centered on it; the dialog is not yet disposed
                        // here inside the using block.
                        if (frm.ShowDialog() == DialogResult.OK)
                        {
                            TaskSelector(frm.TaskTypeSelected, null, frm);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("AgregarbarButtonItem_ItemClick: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        private void EditarbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;

                try
                {
                    TaskRow taskRow = GetSelectedRow();

                    // With nothing selected, or a selection that is not a TaskRow, only a warning
                    // is shown.
                    if(taskRow == null)
                    {
                        MessageBox.Show("Na ha seleccionado una tarea.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        CLS_Task_Info EntityTask = ConfigurationBal.GetEntityTask(taskRow);

                        // The stored TaskType is cast to eTipoTarea to choose the editor, which is
                        // centered on this form; a value with no matching case opens nothing.
                        TaskSelector((Enumeradores.eTipoTarea)taskRow.TaskType, EntityTask, this);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("EditarbarButtonItem_ItemClick: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        private void EliminarbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;

                try
                {
                    TaskRow taskRow = GetSelectedRow();

                    if(taskRow == null)
                    {
                        MessageBox.Show("Na ha seleccionado una tarea.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // The task is deleted by its Key through ConfigurationBal only after a Yes
                        // on the confirmation that names its description.
                        if (MessageBox.Show(string.Format("¿Desea eliminar la tarea <{0}>?", taskRow.TaskDescription), "Información", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                            ConfigurationBal.DeleteTask(taskRow.Key);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("EliminarbarButtonItem_ItemClick: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        private void ScheduleTaskbarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;

                try
                {
                    // The schedule form is built before the selection check, so with no selection
                    // the using block disposes it without it ever being shown.
                    using (ScheduleTaskForm frm = new ScheduleTaskForm(ConfigurationBal))
                    {
                        TaskRow taskRow = GetSelectedRow();

                        if (taskRow == null)
                        {
                            MessageBox.Show("Na ha seleccionado una tarea.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            CLS_Task_Info EntityTask = ConfigurationBal.GetEntityTask(taskRow);

                            // TaskInfo is assigned before ShowDialog so the form opens on the
                            // selected task.
                            frm.TaskInfo = EntityTask;

                            frm.ShowDialog();
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("ScheduleTaskbarButtonItem_ItemClick: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        private void TareasgridView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Double-clicks that are not on a row are ignored. On a row, the click goes to the
                // Editar button, which runs the same handler and bEnableEvents guard as a ribbon
                // click.
                if (Funciones.IsRow(TareasgridView))
                {
                    EditarbarButtonItem.PerformClick();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("TareasgridView_DoubleClick: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        #region METODOS
        /// <summary>
        /// Returns the TaskRow of the first selected row that is not a group row, or null. Example:
        /// if the selection lists a group row and then row 3, the loop skips the group row, stores
        /// 3 and breaks, so row 3's TaskRow is returned.
        /// </summary>
        private TaskRow GetSelectedRow()
        {
            TareasgridView.GetSelectedRows();

            List<int> indexes = new List<int>();

            foreach (int i in TareasgridView.GetSelectedRows())
            {
                if (!TareasgridView.IsGroupRow(i))
                {
                    indexes.Add(i);

                    break;
                }
            }

            // The list is empty when nothing is selected or only group rows are.
            if (indexes.Count <= 0)
            {
                return null;
            }

            var drv = TareasgridView.GetRow(indexes[0]) as DataRowView;

            // The method also returns null when the view's row is not a DataRowView or its Row is
            // not a TaskRow.
            if (drv != null)
            {
                return drv.Row as TaskRow;
            }

            return null;
        }

        /// <summary>
        /// Opens the editor form for the task type. NINGUNO and any value not listed open
        /// nothing.
        /// </summary>
        private void TaskSelector(Enumeradores.eTipoTarea TaskType, CLS_Task_Info TaskInfo, Form Parent)
        {
            // Each case builds a new editor on the same ConfigurationBal; from then on
            // PerformTaskForm owns it and disposes it.
            switch (TaskType)
            {
                case Enumeradores.eTipoTarea.EJECUTAR_APLICACION:
                    PerformTaskForm(new Tasks.ExecuteApplicationForm(ConfigurationBal), TaskInfo, Parent);

                    break;
                case Enumeradores.eTipoTarea.LISTA_DE_TAREAS:
                    PerformTaskForm(new Tasks.ExecuteTaskListForm(ConfigurationBal), TaskInfo, Parent);

                    break;
                case Enumeradores.eTipoTarea.ENVIAR_CORREO:
                    PerformTaskForm(new Tasks.SendMailTaskForm(ConfigurationBal), TaskInfo, Parent);

                    break;
                case Enumeradores.eTipoTarea.ENVIAR_NOTIFICACION_PUSH:
                    PerformTaskForm(new Tasks.SendPushNotificationTaskForm(ConfigurationBal), TaskInfo, Parent);

                    break;
                case Enumeradores.eTipoTarea.MONITOREAR_APLICACION:
                    PerformTaskForm(new Tasks.MonitorApplicationTaskForm(ConfigurationBal), TaskInfo, Parent);

                    break;
                case Enumeradores.eTipoTarea.MONITOREAR_BASE_DE_DATOS:
                    PerformTaskForm(new Tasks.MonitorDataBaseTaskForm(ConfigurationBal), TaskInfo, Parent);

                    break;
                case Enumeradores.eTipoTarea.MONITOREAR_EQUIPO_EN_RED:
                    PerformTaskForm(new Tasks.MonitorHostTaskForm(ConfigurationBal), TaskInfo, Parent);

                    break;
                case Enumeradores.eTipoTarea.NINGUNO:
                    break;
                case Enumeradores.eTipoTarea.EJECUTAR_PROCESO:
                    PerformTaskForm(new Tasks.ExecuteProcessTaskForm(ConfigurationBal), TaskInfo, Parent);

                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Shows frm modally, centered on Parent, then disposes it. An exception from setup or
        /// ShowDialog reaches the caller's catch after disposal.
        /// </summary>
        private void PerformTaskForm(BaseForms.xDefaultTaskForm frm, CLS_Task_Info TaskInfo, Form Parent)
        {
            try
            {
                // The start position must be Manual for the Location set below to be used.
                frm.StartPosition = FormStartPosition.Manual;

                frm.Location = Funciones.CalculateCenter(Parent.Location, frm.Size, Parent.Size);

                // TaskInfo is null for a new task, so the editor keeps its own initial state;
                // editing passes the entity built by GetEntityTask.
                if(TaskInfo != null)
                    frm.TaskInfo = TaskInfo;

                frm.ShowDialog();
            }
            finally
            {
                // This runs on success and on failure, so each editor created in TaskSelector is
                // disposed here.
                if (frm != null && !frm.IsDisposed)
                    frm.Dispose();
            }
        }
        #endregion
    }
}
