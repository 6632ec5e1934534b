/*
 * Lets the user pick a task, choose how often it runs, set its timing and retry values, and attach
 * conditional tasks, then saves the schedule through the configuration business layer. The
 * constructor stores that business layer object. Load prepares ScheduledTaskInfo, binds the
 * editors to its properties, maps the radio items to ePeriodicidad values and fills the
 * dtConditionalTasks grid table from ScheduledTaskInfo.ConditionalTasks. Choosing a task refreshes
 * TaskInfo, the monitoring option and the Conditions dictionary that supplies condition
 * descriptions. Accept validates the form, copies the grid rows back into the entity and saves it;
 * the button and grid handlers use bEnableEvents to block re-entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;

using ServerZeroCore.BusinessLayer;
using ServerZeroCore.EntityObjects;
using ServerZeroCore.Global;

using ServerZero.Global;

namespace ServerZero.Forms
{
  public partial class ScheduleTaskForm : ServerZero.Forms.BaseForms.xDefaulForm
  {
    /// <summary>
    /// If InitializeComponent throws, the error is shown and the form closes itself rather than
    /// passing the exception to the caller.
    /// </summary>
    public ScheduleTaskForm(ServerZeroCore.BusinessLayer.CLS_Configuration_BAL ConfigurationBal)
    {
      try
      {
        InitializeComponent();
        FormNamebarStaticItem.Caption = this.Name;
        this.ConfigurationBal = ConfigurationBal;
      }
      catch (Exception ex)
      {
        MessageBox.Show(string.Format("ScheduleTaskForm: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        this.Close();
      }
    }

    /// <summary>
    /// Callers set TaskInfo and/or ScheduledTaskInfo before showing the form. A null
    /// ScheduledTaskInfo means a new schedule. A non-null one means an edit, so the task selector
    /// is disabled and the main task cannot be swapped.
    /// </summary>
    private void ScheduleTaskForm_Load(object sender, EventArgs e)
    {
      try
      {
        if (ScheduledTaskInfo == null)
        {
          ScheduledTaskInfo = new CLS_ScheduledTask_Info();
          if (TaskInfo != null)
          {
            // For a new schedule with a known task, monitoring tasks default to the monitoring
            // periodicity; other tasks have radio item 4 (monitoring) disabled.
            ScheduledTaskInfo.TaskKey = TaskInfo.Key;

            if(ServerZeroCore.Global.Funciones.IsMonitoringTask(ConfigurationBal, TaskInfo))
            {
              ScheduledTaskInfo.Periodicity = ServerZeroCore.Global.Enumeradores.ePeriodicidad.MONITOREO;
            }
            else
            {
              radioGroup1.Properties.Items[4].Enabled = false;
            }
          }
        }
        else
        {
          TareasctrL_Tasks.Enabled = false;
        }

        // These handlers are attached before the data source and the initial selection are set, so
        // any change events those calls raise reach them.
        TareasctrL_Tasks.TaskpopupContainerEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(TaskpopupContainerEdit_EditValueChanging);
        TareasctrL_Tasks.EditValueChanged += new Controls.CTRL_Tasks.EditValueChangedHandler(TareasctrL_Tasks_EditValueChanged);
        TareasctrL_Tasks.SetDataSource(ConfigurationBal.Configuration.Task);

        if (TaskInfo == null)
        {
          // When editing, the task entity is looked up from the key stored on the schedule.
          TaskInfo = ConfigurationBal.GetEntityTask(ScheduledTaskInfo.TaskKey);
        }

        if(TaskInfo !=null)
        {
          TareasctrL_Tasks.SetSelectedTaskKey(TaskInfo.Key);
        }


        // These bindings write editor values straight into ScheduledTaskInfo, so Accept only has
        // to set Periodicity and ConditionalTasks by hand.
        TareasctrL_Tasks.DataBindings.Add("SelectedTaskKey", ScheduledTaskInfo, "TaskKey");
        DatedateEdit.DataBindings.Add("DateTime", ScheduledTaskInfo, "Date");
        TimetimeEdit.DataBindings.Add("Time", ScheduledTaskInfo, "Time");
        FrequencyspinEdit.DataBindings.Add("Value", ScheduledTaskInfo, "Frequency");
        OcurrencesspinEdit.DataBindings.Add("Value", ScheduledTaskInfo, "Ocurrences");
        MonitorTimespinEdit.DataBindings.Add("Value", ScheduledTaskInfo, "MonitorTime");
        RetriesspinEdit.DataBindings.Add("Value", ScheduledTaskInfo, "Retries");
        RetryTimespinEdit.DataBindings.Add("Value", ScheduledTaskInfo, "RetryTime");

        //Periodicidad
        radioGroup1.Properties.Items[0].Value = ServerZeroCore.Global.Enumeradores.ePeriodicidad.FECHA_ESPECIFICA;
        // Item order (0 specific date, 1 daily, 2 weekly, 3 monthly, 4 monitoring) must match the
        // switch below and the literal index 4 used elsewhere for monitoring. Item 0 gets its
        // value on the line above.
        radioGroup1.Properties.Items[1].Value = ServerZeroCore.Global.Enumeradores.ePeriodicidad.DIARIO;
        radioGroup1.Properties.Items[2].Value = ServerZeroCore.Global.Enumeradores.ePeriodicidad.SEMANAL;
        radioGroup1.Properties.Items[3].Value = ServerZeroCore.Global.Enumeradores.ePeriodicidad.MENSUAL;
        radioGroup1.Properties.Items[4].Value = ServerZeroCore.Global.Enumeradores.ePeriodicidad.MONITOREO;

        // Selects the radio item for the stored periodicity. Weekly and monthly are disabled in
        // the designer, but an entity already holding those values still selects them.
        switch(ScheduledTaskInfo.Periodicity)
        {
          case  ServerZeroCore.Global.Enumeradores.ePeriodicidad.FECHA_ESPECIFICA:
            radioGroup1.SelectedIndex = 0;
            break;
          case ServerZeroCore.Global.Enumeradores.ePeriodicidad.DIARIO:
            radioGroup1.SelectedIndex = 1;
            break;
          case ServerZeroCore.Global.Enumeradores.ePeriodicidad.SEMANAL:
            radioGroup1.SelectedIndex = 2;
            break;
          case ServerZeroCore.Global.Enumeradores.ePeriodicidad.MENSUAL:
            radioGroup1.SelectedIndex = 3;
            break;
          case ServerZeroCore.Global.Enumeradores.ePeriodicidad.MONITOREO:
            radioGroup1.SelectedIndex = 4;
            break;
        }

        // Called directly so the field visibility is applied even if assigning SelectedIndex
        // raised no change event.
        radioGroup1_SelectedIndexChanged(radioGroup1, null);

        //conditionalTasks
        dtConditionalTasks = new DataTable();
        // Column names must match the grid columns' FieldName values and the keys read and written
        // by the two row-conversion methods. TaskType and Condition are int; the rest default to
        // string.
        dtConditionalTasks.Columns.Add("TaskType", typeof(int));
        dtConditionalTasks.Columns.Add("Key");
        dtConditionalTasks.Columns.Add("ScheduledTaskKey");
        dtConditionalTasks.Columns.Add("ConditionalTaskKey");
        dtConditionalTasks.Columns.Add("Condition", typeof(int));
        dtConditionalTasks.Columns.Add("TaskDescription");
        dtConditionalTasks.Columns.Add("ConditionDescription");
        ConditionalTasksgridControl.DataSource = dtConditionalTasks;
        // Shows the integer TaskType through an image combo repository item instead of a bare
        // number.
        TaskTypegridColumn.ColumnEdit = ServerZero.Global.Funciones.GetTaskTypesrepositoryItemImageComboBox();
        // Existing conditional tasks are described using the Conditions dictionary, so their
        // ConditionDescription depends on it being filled for the current task's type.
        SetConditionalTasks();
      }
      catch (Exception ex)
      {
        MessageBox.Show(string.Format("ScheduleTaskForm_Load: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }

    private void AceptarsimpleButton_Click(object sender, EventArgs e)
    {
      // bEnableEvents is cleared while the handler runs, so a second click or another guarded
      // handler is ignored until the finally block restores it.
      if (bEnableEvents)
      {
        bEnableEvents = false;
        try
        {
          // Moving focus to the button validates the editor being edited, which pushes its pending
          // value through its binding before the entity is read.
          AceptarsimpleButton.Focus();

          if (FormIsValid())
          {
            // Periodicity has no binding, so it is read here from the Value of the selected radio
            // item.
            ScheduledTaskInfo.Periodicity = (ServerZeroCore.Global.Enumeradores.ePeriodicidad)radioGroup1.Properties.Items[radioGroup1.SelectedIndex].Value;
            // The returned key is stored so that a new schedule carries its assigned key.
            ScheduledTaskInfo.Key = ConfigurationBal.SaveScheduledTask(ScheduledTaskInfo);
            // This runs on every successful save, edits included, so changing an existing schedule
            // also resets its last-execution data.
            CLS_Monitor_BAL.SaveLastScheduledTaskExecution(ScheduledTaskInfo.Key, new CLS_Execution_Info { LastExecution = DateTime.MinValue, CurrentAttempt = 0 }); //Inicializa datos de última ejecución          
            // Setting DialogResult closes the modal form. It is reached only after validation
            // passes, so invalid input leaves the form open.
            DialogResult = DialogResult.OK;
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show(string.Format("AceptarsimpleButton_Click: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        finally
        {
          bEnableEvents = true;
        }
      }
    }

    private void CancelarsimpleButton_Click(object sender, EventArgs e)
    {
      // Nothing is saved here, but values already validated in bound editors have been written
      // into the caller's ScheduledTaskInfo.
      DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// Hides every optional field, then shows the ones the selected periodicity needs. Daily, for
    /// example, shows time, frequency and occurrences. Weekly and monthly keep only retries and
    /// retry time. BeginUpdate/EndUpdate apply the changes as one layout pass.
    /// </summary>
    private void radioGroup1_SelectedIndexChanged(object sender, EventArgs e)
    {
      layoutControl1.BeginUpdate();
      DatelayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      TimelayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      FrequencylayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

      OcurrencelayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

      MonitorTimelayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

      RetryTimelayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

      // Designer items have null values until Load assigns the enum values, so a selection change
      // before then skips the switch.
      if (radioGroup1.Properties.Items[radioGroup1.SelectedIndex].Value != null)
      {
        switch ((ServerZeroCore.Global.Enumeradores.ePeriodicidad)radioGroup1.Properties.Items[radioGroup1.SelectedIndex].Value)
        {
          case ServerZeroCore.Global.Enumeradores.ePeriodicidad.FECHA_ESPECIFICA:
            DatelayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            TimelayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            FrequencylayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            break;

          case ServerZeroCore.Global.Enumeradores.ePeriodicidad.DIARIO:
            TimelayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            FrequencylayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

            OcurrencelayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            break;

          // Monitoring shows the run interval and hides the retry interval; the retry count item
          // stays visible.
          case ServerZeroCore.Global.Enumeradores.ePeriodicidad.MONITOREO:
            MonitorTimelayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

            RetryTimelayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            break;
        }
      }

      layoutControl1.EndUpdate();
    }

    /// <summary>
    /// Runs when the selected main task changes. It reloads TaskInfo, enables the monitoring option
    /// only for monitoring tasks and rebuilds Conditions for the new task type. A type not listed
    /// in the switch leaves Conditions empty, or null if it was never built.
    /// </summary>
    private void TareasctrL_Tasks_EditValueChanged(object sender, EventArgs e)
    {
      if (Conditions != null)
      {
        Conditions.Clear();
      }
      
      if (!string.IsNullOrWhiteSpace(TareasctrL_Tasks.SelectedTaskKey))
      {
        TaskInfo = ConfigurationBal.GetEntityTask(TareasctrL_Tasks.SelectedTaskKey);

        if (TaskInfo != null)
        {
          bool IsMonitorTask = ServerZeroCore.Global.Funciones.IsMonitoringTask(ConfigurationBal, TaskInfo);
          radioGroup1.Properties.Items[4].Enabled = IsMonitorTask;

          // Only schedules without a key get a default periodicity (monitoring or daily); an
          // edited schedule keeps its stored choice.
          if (ScheduledTaskInfo == null || string.IsNullOrWhiteSpace(ScheduledTaskInfo.Key))
          {
            radioGroup1.SelectedIndex = IsMonitorTask ? 4 : 1;
          }




          // Conditions is built by EnumToDictionary from the status enum of the task's type. The
          // integer Condition of each conditional task is looked up in it to get its description.
          switch (TaskInfo.TaskType)
          {
            case ServerZeroCore.Global.Enumeradores.eTipoTarea.EJECUTAR_APLICACION:
              Conditions = ServerZeroCore.Global.Funciones.EnumToDictionary(typeof(ServerZeroCore.Global.Enumeradores.eEstatusEjecutarAplicacion));
              break;
            case ServerZeroCore.Global.Enumeradores.eTipoTarea.LISTA_DE_TAREAS:
              Conditions = ServerZeroCore.Global.Funciones.EnumToDictionary(typeof(ServerZeroCore.Global.Enumeradores.eEstatusEjecutarListaDeTareas));
              break;
            case ServerZeroCore.Global.Enumeradores.eTipoTarea.EJECUTAR_PROCESO:
              Conditions = ServerZeroCore.Global.Funciones.EnumToDictionary(typeof(ServerZeroCore.Global.Enumeradores.eEstatusEjecutarProceso));
              break;
            case ServerZeroCore.Global.Enumeradores.eTipoTarea.ENVIAR_CORREO:
              Conditions = ServerZeroCore.Global.Funciones.EnumToDictionary(typeof(ServerZeroCore.Global.Enumeradores.eEstatusEnviarCorreo));
              break;
            case ServerZeroCore.Global.Enumeradores.eTipoTarea.ENVIAR_NOTIFICACION_PUSH:
              Conditions = ServerZeroCore.Global.Funciones.EnumToDictionary(typeof(ServerZeroCore.Global.Enumeradores.eEstatusEnviarNotificacionPush));
              break;
            case ServerZeroCore.Global.Enumeradores.eTipoTarea.MONITOREAR_APLICACION:
              Conditions = ServerZeroCore.Global.Funciones.EnumToDictionary(typeof(ServerZeroCore.Global.Enumeradores.eEstatusMonitorearAplicación));
              break;
            case ServerZeroCore.Global.Enumeradores.eTipoTarea.MONITOREAR_BASE_DE_DATOS:
              Conditions = ServerZeroCore.Global.Funciones.EnumToDictionary(typeof(ServerZeroCore.Global.Enumeradores.eEstatusMonitorearBaseDeDatos));
              break;
            case ServerZeroCore.Global.Enumeradores.eTipoTarea.MONITOREAR_EQUIPO_EN_RED:
              Conditions = ServerZeroCore.Global.Funciones.EnumToDictionary(typeof(ServerZeroCore.Global.Enumeradores.eEstatusMonitorearEquipoEnRed));
              break;
          }
        }
      }
    }

    /// <summary>
    /// Opens ConditionalTaskForm with the shared schedule, the task table and the current
    /// Conditions. On OK it appends a new grid row; rows stay only in dtConditionalTasks until
    /// Accept copies them into the entity.
    /// </summary>
    private void AgregarTareaCondsimpleButton_Click(object sender, EventArgs e)
    {
      if (bEnableEvents)
      {
        bEnableEvents = false;
        try
        {
          if (string.IsNullOrWhiteSpace(TareasctrL_Tasks.SelectedTaskKey))
          {
            MessageBox.Show("Primero seleccione una tarea.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Opens the task popup so the user can pick one at once. The return still runs the
            // finally block, which restores bEnableEvents.
            TareasctrL_Tasks.Focus();
            TareasctrL_Tasks.ShowPopup();
            return;
          }

          using (ConditionalTaskForm Form = new ConditionalTaskForm())
          {
            Form.ScheduledTaskInfo = ScheduledTaskInfo;
            Form.dtTasks = ConfigurationBal.Configuration.Task;
            Form.Conditions = Conditions;

            if (Form.ShowDialog() == DialogResult.OK)
            {
              dtConditionalTasks.Rows.Add(ConditionalTaskInfoToDataRow(Form.ConditionalTaskinfo));
            }
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show(string.Format("AgregarTareaCondsimpleButton_Click: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        finally
        {
          bEnableEvents = true;
        }
      }
    }

    private void QuitarTareaCondsimpleButton_Click(object sender, EventArgs e)
    {
      if (bEnableEvents)
      {
        bEnableEvents = false;
        try
        {
          if (MessageBox.Show("¿Quitar tarea condicional seleccionada?", "Información", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
          {
            // Deleting from the grid view removes the rows from the bound DataTable. Nothing is
            // persisted until Accept.
            ConditionalTasksgridView.DeleteSelectedRows();
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show(string.Format("QuitarTareaCondsimpleButton_Click: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        finally
        {
          bEnableEvents = true;
        }
      }
    }

    /// <summary>
    /// Edits the double-clicked conditional task in place. The row is converted to an entity for
    /// ConditionalTaskForm, and on OK the same DataRow is overwritten through the two-argument
    /// overload.
    /// </summary>
    private void ConditionalTasksgridView_DoubleClick(object sender, EventArgs e)
    {
      if (bEnableEvents)
      {
        bEnableEvents = false;
        try
        {
          int[] indexes = ServerZero.Global.Funciones.GetSelectedRows(ConditionalTasksgridView);
          DataRow Row = null;

          if (indexes != null && indexes.Length > 0)
          {
            // Group rows are skipped; if several data rows are selected, the last one in the array
            // is the one edited.
            foreach (int index in indexes)
            {
              if (!ConditionalTasksgridView.IsGroupRow(index))
              {
                Row = (ConditionalTasksgridView.GetRow(index) as DataRowView).Row;
              }
            }
          }

          if (Row != null)
          {
            using (ConditionalTaskForm Form = new ConditionalTaskForm())
            {
              Form.ScheduledTaskInfo = ScheduledTaskInfo;
              Form.ConditionalTaskinfo = DataRowToConditionalTaskInfo(Row);
              Form.dtTasks = ConfigurationBal.Configuration.Task;
              Form.Conditions = Conditions;

              if (Form.ShowDialog() == DialogResult.OK)
              {
                ConditionalTaskInfoToDataRow(Form.ConditionalTaskinfo, Row);
              }
            }
          }
        }
        catch (Exception ex)
        {
          MessageBox.Show(string.Format("ConditionalTasksgridView_DoubleClick: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        finally
        {
          bEnableEvents = true;
        }
      }
    }

    /// <summary>
    /// Fires before the main task changes. If the old and new tasks have different types and
    /// conditional rows exist, the user is asked. No cancels the change; Yes clears the rows,
    /// because their condition values belong to the old type's status enum. The first selection (no
    /// old value) skips the check.
    /// </summary>
    private void TaskpopupContainerEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
    {
      try
      {
        if (e.OldValue != null && !string.IsNullOrWhiteSpace(e.OldValue.ToString()))
        {
          CLS_Task_Info TaskInfoOld = ConfigurationBal.GetEntityTask(e.OldValue.ToString());
          CLS_Task_Info TaskInfoNew = ConfigurationBal.GetEntityTask(e.NewValue.ToString());

          if (TaskInfoOld.TaskType != TaskInfoNew.TaskType && dtConditionalTasks.Rows.Count > 0)
          {
            if (MessageBox.Show("El tipo de tarea que ha seleccionado no coincide con las tareas condicionales configuradas, si cambia la tarea principal las tareas condicionales serán eliminadas. ¿Desea continuar? ", "Información", MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes)
            {
              e.Cancel = true;
            }
            else
            {
              dtConditionalTasks.Rows.Clear();
            }
          }
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(string.Format("TasklookUpEdit_EditValueChanging: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }

    /// <summary>
    /// Paints selected or focused rows light blue with black text. HighPriority lets this override
    /// other appearance settings. The designer turns off the built-in focused appearance, so this
    /// is the only highlight. Exceptions are swallowed so painting never shows message boxes.
    /// </summary>
    private void ConditionalTasksgridView_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
    {
      try
      {
        DevExpress.XtraGrid.Views.Grid.GridView View = sender as DevExpress.XtraGrid.Views.Grid.GridView;
        if (View.IsRowSelected(e.RowHandle) || (View.FocusedRowHandle == e.RowHandle))
        {
          e.Appearance.BackColor = Color.FromArgb(220, 220, 255);
          e.Appearance.ForeColor = Color.Black;
          e.HighPriority = true;
        }
      }
      catch
      {
      }
    }

    /// <summary>
    /// Validation errors are raised as exceptions, caught below, shown as information, and turned
    /// into false. Only the specific-date periodicity (index 0) is checked against the clock;
    /// today's date with a time an hour ago is rejected. Numeric fields are then clamped, not
    /// rejected.
    /// </summary>
    private bool FormIsValid()
    {
      try
      {
        if (string.IsNullOrWhiteSpace(TareasctrL_Tasks.SelectedTaskKey))
        {
          TareasctrL_Tasks.Focus();
          throw new Exception("No ha seleccionado una tarea.");
        }

        if (radioGroup1.SelectedIndex == 0)
        {
          // Joins the calendar date from DatedateEdit with the hour, minute and second from
          // TimetimeEdit; milliseconds are dropped.
          DateTime Date = new DateTime(DatedateEdit.DateTime.Date.Year, DatedateEdit.DateTime.Date.Month, DatedateEdit.DateTime.Date.Day, TimetimeEdit.Time.Hour, TimetimeEdit.Time.Minute, TimetimeEdit.Time.Second);

          if (Date < DateTime.Now)
          {
            DatedateEdit.Focus();
            throw new Exception("La fecha y hora no puede ser menor al día de hoy.");
          }
        }

        // Frequency, monitor time and retry time have a minimum of 1, occurrences and retries a
        // minimum of 0. For example, a frequency of 0 becomes 1 and a retry count of -2 becomes 0.
        if (FrequencyspinEdit.Value <= 0)
        {
          FrequencyspinEdit.Value = 1;
        }

        if (OcurrencesspinEdit.Value < 0)
        {
          OcurrencesspinEdit.Value = 0;
        }

        if (MonitorTimespinEdit.Value <= 0)
        {
          MonitorTimespinEdit.Value = 1;
        }

        if (RetriesspinEdit.Value < 0)
        {
          RetriesspinEdit.Value = 0;
        }

        if (RetryTimespinEdit.Value <= 0)
        {
          RetryTimespinEdit.Value = 1;
        }

        // Runs last, so an error while copying conditional rows also makes validation return
        // false.
        GetConditionalTasks();
        return true;
      }
      catch(Exception ex)
      {
        MessageBox.Show(ex.Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return false;
      }
    }

    /// <summary>
    /// Replaces the entity's conditional task list with one entity per grid row, in row order, and
    /// creates the list first if it is null. Errors are rethrown with a method prefix.
    /// </summary>
    private void GetConditionalTasks()
    {
      try
      {
        if (ScheduledTaskInfo.ConditionalTasks == null)
        {
          ScheduledTaskInfo.ConditionalTasks = new List<CLS_ConditionalTask_Info>();
        }

        ScheduledTaskInfo.ConditionalTasks.Clear();
        foreach (DataRow Row in dtConditionalTasks.Rows)
        {
          ScheduledTaskInfo.ConditionalTasks.Add(DataRowToConditionalTaskInfo(Row));
        }
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format("GetConditionalTasks: {0}", ex.Message));
      }
    }

    /// <summary>
    /// Appends one grid row per conditional task on the entity. The table must be empty beforehand
    /// or rows are duplicated; Load creates a fresh table just before calling it.
    /// </summary>
    private void SetConditionalTasks()
    {
      try
      {
        if (ScheduledTaskInfo.ConditionalTasks == null)
        {
          ScheduledTaskInfo.ConditionalTasks = new List<CLS_ConditionalTask_Info>();
        }

        foreach (CLS_ConditionalTask_Info ConditionalTaskinfo in ScheduledTaskInfo.ConditionalTasks)
        {
          dtConditionalTasks.Rows.Add(ConditionalTaskInfoToDataRow(ConditionalTaskinfo));
        }
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format("GetConditionalTasks: {0}", ex.Message));
      }
    }

    /// <summary>
    /// NewRow only creates a detached row with the table's schema; callers must still add it with
    /// Rows.Add.
    /// </summary>
    private DataRow ConditionalTaskInfoToDataRow(CLS_ConditionalTask_Info iConditionalTaskInfo)
    {
      try
      {
        return ConditionalTaskInfoToDataRow(iConditionalTaskInfo, dtConditionalTasks.NewRow());
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format("ConditionalTaskInfoToDataRow: {0}", ex.Message));
      }
    }

    /// <summary>
    /// Fills a new or existing row inside BeginEdit/EndEdit so the grid sees one change.
    /// Description and type come from looking up the conditional task. ConditionDescription is
    /// Conditions indexed by the integer condition, so a condition missing from the dictionary
    /// fails here and is rethrown wrapped.
    /// </summary>
    private DataRow ConditionalTaskInfoToDataRow(CLS_ConditionalTask_Info iConditionalTaskInfo, DataRow Row)
    {
      try
      {
        Row.BeginEdit();
        Row["Key"] = iConditionalTaskInfo.Key;
        Row["ScheduledTaskKey"] = iConditionalTaskInfo.ScheduledTaskKey;
        Row["ConditionalTaskKey"] = iConditionalTaskInfo.ConditionalTaskKey;
        Row["Condition"] = iConditionalTaskInfo.Condition;
        
        CLS_Task_Info TaskInfo = ConfigurationBal.GetEntityTask(iConditionalTaskInfo.ConditionalTaskKey);
        Row["TaskDescription"] = TaskInfo.TaskDescription;
        Row["ConditionDescription"] = Conditions[iConditionalTaskInfo.Condition];
        Row["TaskType"] = (int)TaskInfo.TaskType;
        
        Row.EndEdit();
        return Row;
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format("ConditionalTaskInfoToDataRow: {0}", ex.Message));
      }
    }

    /// <summary>
    /// Reads back only the four stored fields. TaskType and the two description columns are display
    /// data recomputed on the next conversion to a row.
    /// </summary>
    private CLS_ConditionalTask_Info DataRowToConditionalTaskInfo(DataRow ConditionalTaskRow)
    {
      try
      {
        return new CLS_ConditionalTask_Info
        {
          Key = ConditionalTaskRow["Key"].ToString(),

          ScheduledTaskKey = ConditionalTaskRow["ScheduledTaskKey"].ToString(),
          ConditionalTaskKey = ConditionalTaskRow["ConditionalTaskKey"].ToString(),
          Condition = Convert.ToInt32(ConditionalTaskRow["Condition"])
        };
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format("DataRowToConditionalTaskInfo: {0}", ex.Message));
      }
    }
  }
}
