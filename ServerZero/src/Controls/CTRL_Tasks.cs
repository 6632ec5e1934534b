/*
 * Lets the user pick a task from a read-only grid that drops down from a popup edit. A grid click
 * writes the row's Key into EditValue, and the edit's change handler then sets SelectedTaskKey.
 * The row's description is cached and shown as the edit's text through CustomDisplayText.
 * SetDataSource must run first: without a TaskDataTable, SetSelectedTaskKey and the popup handler
 * find no rows. The control's own EditValueChanged event is raised after the key and display text
 * are updated.
 */
using ServerZeroCore;
using ServerZeroCore.EntityObjects;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ServerZero.Controls
{
    public partial class CTRL_Tasks : UserControl
    {
        public CTRL_Tasks()
        {
            InitializeComponent();
        }

        #region - Delegates & Events: -
        /// <summary>
        /// Esta función mantiene la referencia al evento de cambio de tarea
        /// seleccionada en el control.
        /// </summary>
        /// <param name="sender">Objeto que provoca el evento.</param>
        /// <param name="e">Parámetros adicionales para el evento.</param>
        public delegate void EditValueChangedHandler(object sender, EventArgs e);

        /// <summary>
        /// Este evento es generado cuando cambia el valor actual del control.
        /// </summary>
        public event EditValueChangedHandler EditValueChanged;
        #endregion

        #region - Variables: -
        /// <summary>
        /// Description de la tarea actual seleccionada en el control.
        /// </summary>
        private string SelectedTaskDescription;
        #endregion

        #region - Methods: -
        /// <summary>
        /// The task-type column is given the image combo box of task types when the control loads.
        /// </summary>
        private void CTRL_Tasks_Load(object sender, EventArgs e)
        {
            this.TaskTypegridColumn.ColumnEdit = Global.Funciones.GetTaskTypesrepositoryItemImageComboBox();
        }

        /// <summary>
        /// The row is taken from the mouse position at click time, not from the focused row, so
        /// clicks outside the grid's rows give an invalid handle and leave the key cleared.
        /// </summary>
        private void TareasgridView_Click(object sender, EventArgs e)
        {
            try
            {
                this.SelectedTaskKey = null;
                int rowHandle = Global.Funciones.GetRowHandle(this.TareasgridView);
                if (this.TareasgridView.IsValidRowHandle(rowHandle))
                {
                    // The description must be cached before EditValue changes, because the change
                    // handler copies it into DisplayText.
                    this.SelectedTaskDescription = (string)this.TareasgridView.GetRowCellValue(rowHandle, "TaskDescription");
                    this.TaskpopupContainerEdit.EditValue = (string)this.TareasgridView.GetRowCellValue(rowHandle, "Key");
                    // The row of the task already chosen leaves EditValue as it was, and raises no
                    // EditValueChanged to set the key cleared above.
                    this.SelectedTaskKey = (string)this.TaskpopupContainerEdit.EditValue;
                    this.TaskpopupContainerEdit.ClosePopup();
                }
            }
            catch (Exception ex)
            {
                // Errors are shown as a warning box and not passed on to the caller.
                MessageBox.Show(string.Format("TareasgridView_Click: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void TaskpopupContainerEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (this.TaskpopupContainerEdit.EditValue != null)
            {
                this.SelectedTaskKey = this.TaskpopupContainerEdit.EditValue.ToString();
            }
            else
            {
                this.SelectedTaskKey = null;
            }

            // DisplayText changes only here or in SetSelectedTaskKey, and CustomDisplayText shows
            // it whatever EditValue holds.
            this.DisplayText = this.SelectedTaskDescription;
            // The inner edit is passed on as the sender.
            EditValueChanged?.Invoke(sender, e);
        }        

        public string DisplayText
        { get; set; }

        public string SelectedTaskKey
        { get; set; }

        /// <summary>
        /// The lookups in this control cast DataSource back to TaskDataTable and skip their work
        /// when the cast fails.
        /// </summary>
        public void SetDataSource(DS_Configuration.TaskDataTable Tasks)
        {
            this.TareasgridControl.DataSource = Tasks;
        }

        private void TaskpopupContainerEdit_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            e.DisplayText = this.DisplayText;           
        }

        /// <summary>
        /// Esta función establece el ID de la tarea seleccionada en el control.
        /// </summary>
        /// <param name="TaskKey">ID de la tarea a seleccionar en el control.</param>
        public void SetSelectedTaskKey(string TaskKey)
        {
            DS_Configuration.TaskDataTable dtTasks = this.TareasgridControl.DataSource as DS_Configuration.TaskDataTable;
            if (dtTasks != null && dtTasks.Rows.Count > 0)
            {
                // Single quotes are doubled for the filter, so key A'B becomes the filter value
                // 'A''B'; a null key searches for an empty key.
                DataRow[] foundRows = dtTasks.Select(string.Format("{0}='{1}'", CLS_Task_Info.FieldName.Key, (TaskKey ?? string.Empty).Replace("'", "''")));
                if (foundRows != null && foundRows.Length > 0)
                {
                    // Only the first matching row is used; if nothing matches, the earlier
                    // description stays.
                    this.SelectedTaskDescription = foundRows[0]["TaskDescription"].ToString();
                    this.DisplayText = this.SelectedTaskDescription;
                }
            }

            // This is set after the description so that the change handler, when it fires, shows
            // the new text.
            this.TaskpopupContainerEdit.EditValue = TaskKey;
        }

        private void TaskpopupContainerEdit_Popup(object sender, EventArgs e)
        {
            //SE SELECCIONA DE FORMA AUTOMATICA EL ROW DE LA TAREA
            try
            {
                // A null or blank key leaves the grid focus as it is.
                if (this.TaskpopupContainerEdit.EditValue != null && !string.IsNullOrWhiteSpace(this.TaskpopupContainerEdit.EditValue.ToString()))
                {
                    DS_Configuration.TaskDataTable dtTasks = this.TareasgridControl.DataSource as DS_Configuration.TaskDataTable;
                    if (dtTasks != null && dtTasks.Rows.Count > 0)
                    {
                        DataRow[] foundRows = dtTasks.Select(string.Format("{0}='{1}'", CLS_Task_Info.FieldName.Key, this.TaskpopupContainerEdit.EditValue.ToString().Replace("'", "''")));
                        if (foundRows != null && foundRows.Length > 0)
                        {
                            // The table index is turned into a grid row handle, because sorting or
                            // filtering in the view can make the two differ.
                            int RowIndex = dtTasks.Rows.IndexOf(foundRows[0]);
                            int rowHandle = this.TareasgridView.GetRowHandle(RowIndex);

                            this.TareasgridView.ClearSelection();
                            if (this.TareasgridView.IsValidRowHandle(rowHandle))
                            {
                                this.TareasgridView.FocusedRowHandle = rowHandle;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any error is ignored so that the popup still opens.
                return;
            }
        }

        private void TareasgridView_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView m_view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                // Selected or focused rows get a light blue back color; HighPriority lets this
                // override the view's own focus styling.
                if (m_view.IsRowSelected(e.RowHandle) || m_view.FocusedRowHandle == e.RowHandle)
                {
                    e.Appearance.BackColor = Color.FromArgb(220, 220, 255);
                    e.Appearance.ForeColor = Color.Black;
                    e.HighPriority = true;
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Esta función crea y muestra de forma interactiva el control popup.
        /// </summary>
        public void ShowPopup()
        {
            // Opening the popup raises the Popup handler, which focuses the row of the current
            // key.
            this.TaskpopupContainerEdit.ShowPopup();
        }
        #endregion
    }
}
