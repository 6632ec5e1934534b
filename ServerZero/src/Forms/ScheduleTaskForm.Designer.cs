namespace ServerZero.Forms
{
  partial class ScheduleTaskForm
  {
    /// <summary> 
    /// Variable del diseñador necesaria.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public ServerZeroCore.EntityObjects.CLS_Task_Info TaskInfo { get; set; }

    public ServerZeroCore.EntityObjects.CLS_ScheduledTask_Info ScheduledTaskInfo { get; set; }

    public LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient Client { get; set; }

    public System.Data.DataTable dtConditionalTasks = new System.Data.DataTable();

    /// <summary> 
    /// Limpiar los recursos que se estén usando.
    /// </summary>
    /// <param name="disposing">true si los recursos administrados se deben desechar; false en caso contrario.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Código generado por el Diseñador de Windows Forms

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleTaskForm));
      DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem7 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem8 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem9 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem10 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem11 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem12 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.SuperToolTip superToolTip7 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem13 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem7 = new DevExpress.Utils.ToolTipItem();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem14 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.SuperToolTip superToolTip8 = new DevExpress.Utils.SuperToolTip();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem15 = new DevExpress.Utils.ToolTipTitleItem();
      DevExpress.Utils.ToolTipItem toolTipItem8 = new DevExpress.Utils.ToolTipItem();
      DevExpress.Utils.ToolTipTitleItem toolTipTitleItem16 = new DevExpress.Utils.ToolTipTitleItem();
      this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
      this.TareasctrL_Tasks = new ServerZero.Controls.CTRL_Tasks();
      this.QuitarTareaCondsimpleButton = new DevExpress.XtraEditors.SimpleButton();
      this.AgregarTareaCondsimpleButton = new DevExpress.XtraEditors.SimpleButton();
      this.ConditionalTasksgridControl = new DevExpress.XtraGrid.GridControl();
      this.ConditionalTasksgridView = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.TaskTypegridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.ConditionalTaskKeygridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.ConditiongridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.TaskDescriptiongridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.ConditionDescriptiongridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.CancelarsimpleButton = new DevExpress.XtraEditors.SimpleButton();
      this.AceptarsimpleButton = new DevExpress.XtraEditors.SimpleButton();
      this.RetryTimespinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.RetriesspinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.DatedateEdit = new DevExpress.XtraEditors.DateEdit();
      this.MonitorTimespinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.OcurrencesspinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.FrequencyspinEdit = new DevExpress.XtraEditors.SpinEdit();
      this.TimetimeEdit = new DevExpress.XtraEditors.TimeEdit();
      this.radioGroup1 = new DevExpress.XtraEditors.RadioGroup();
      this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
      this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
      this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.SemanaltabbedControlGroup = new DevExpress.XtraLayout.TabbedControlGroup();
      this.DiarialayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
      this.TimelayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
      this.FrequencylayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
      this.OcurrencelayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
      this.MonitorTimelayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
      this.DatelayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
      this.RetrylayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
      this.RetryTimelayoutControlItem = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
      ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
      this.layoutControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ConditionalTasksgridControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ConditionalTasksgridView)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.RetryTimespinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.RetriesspinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.DatedateEdit.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.DatedateEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.MonitorTimespinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.OcurrencesspinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.FrequencyspinEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.TimetimeEdit.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.SemanaltabbedControlGroup)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.DiarialayoutControlGroup)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.TimelayoutControlItem)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.FrequencylayoutControlItem)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.OcurrencelayoutControlItem)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.MonitorTimelayoutControlItem)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.DatelayoutControlItem)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.RetrylayoutControlItem)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.RetryTimelayoutControlItem)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
      this.SuspendLayout();
      // 
      // ribbonControl1
      // 
      // 
      // ribbonControl1.ExpandCollapseItem
      // 
      this.ribbonControl1.ExpandCollapseItem.Id = 0;
      this.ribbonControl1.Size = new System.Drawing.Size(484, 22);
      this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
      // 
      // layoutControl1
      // 
      this.layoutControl1.AllowCustomization = false;
      this.layoutControl1.Controls.Add(this.TareasctrL_Tasks);
      this.layoutControl1.Controls.Add(this.QuitarTareaCondsimpleButton);
      this.layoutControl1.Controls.Add(this.AgregarTareaCondsimpleButton);
      this.layoutControl1.Controls.Add(this.ConditionalTasksgridControl);
      this.layoutControl1.Controls.Add(this.CancelarsimpleButton);
      this.layoutControl1.Controls.Add(this.AceptarsimpleButton);
      this.layoutControl1.Controls.Add(this.RetryTimespinEdit);
      this.layoutControl1.Controls.Add(this.RetriesspinEdit);
      this.layoutControl1.Controls.Add(this.DatedateEdit);
      this.layoutControl1.Controls.Add(this.MonitorTimespinEdit);
      this.layoutControl1.Controls.Add(this.OcurrencesspinEdit);
      this.layoutControl1.Controls.Add(this.FrequencyspinEdit);
      this.layoutControl1.Controls.Add(this.TimetimeEdit);
      this.layoutControl1.Controls.Add(this.radioGroup1);
      this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.layoutControl1.Location = new System.Drawing.Point(0, 22);
      this.layoutControl1.Name = "layoutControl1";
      this.layoutControl1.OptionsView.UseDefaultDragAndDropRendering = false;
      this.layoutControl1.Root = this.layoutControlGroup1;
      this.layoutControl1.Size = new System.Drawing.Size(484, 512);
      this.layoutControl1.TabIndex = 0;
      this.layoutControl1.Text = "layoutControl1";
      // 
      // TareasctrL_Tasks
      // 
      this.TareasctrL_Tasks.Location = new System.Drawing.Point(123, 12);
      this.TareasctrL_Tasks.Name = "TareasctrL_Tasks";
      this.TareasctrL_Tasks.Size = new System.Drawing.Size(349, 20);
      this.TareasctrL_Tasks.TabIndex = 25;
      // 
      // QuitarTareaCondsimpleButton
      // 
      this.QuitarTareaCondsimpleButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("QuitarTareaCondsimpleButton.ImageOptions.Image")));
      this.QuitarTareaCondsimpleButton.Location = new System.Drawing.Point(124, 322);
      this.QuitarTareaCondsimpleButton.Name = "QuitarTareaCondsimpleButton";
      this.QuitarTareaCondsimpleButton.Size = new System.Drawing.Size(96, 22);
      this.QuitarTareaCondsimpleButton.StyleController = this.layoutControl1;
      this.QuitarTareaCondsimpleButton.TabIndex = 24;
      this.QuitarTareaCondsimpleButton.Text = "Quitar";
      this.QuitarTareaCondsimpleButton.Click += new System.EventHandler(this.QuitarTareaCondsimpleButton_Click);
      // 
      // AgregarTareaCondsimpleButton
      // 
      this.AgregarTareaCondsimpleButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("AgregarTareaCondsimpleButton.ImageOptions.Image")));
      this.AgregarTareaCondsimpleButton.Location = new System.Drawing.Point(24, 322);
      this.AgregarTareaCondsimpleButton.Name = "AgregarTareaCondsimpleButton";
      this.AgregarTareaCondsimpleButton.Size = new System.Drawing.Size(96, 22);
      this.AgregarTareaCondsimpleButton.StyleController = this.layoutControl1;
      this.AgregarTareaCondsimpleButton.TabIndex = 23;
      this.AgregarTareaCondsimpleButton.Text = "Agregar";
      this.AgregarTareaCondsimpleButton.Click += new System.EventHandler(this.AgregarTareaCondsimpleButton_Click);
      // 
      // ConditionalTasksgridControl
      // 
      this.ConditionalTasksgridControl.Location = new System.Drawing.Point(24, 348);
      this.ConditionalTasksgridControl.MainView = this.ConditionalTasksgridView;
      this.ConditionalTasksgridControl.MenuManager = this.ribbonControl1;
      this.ConditionalTasksgridControl.Name = "ConditionalTasksgridControl";
      this.ConditionalTasksgridControl.Size = new System.Drawing.Size(436, 114);
      this.ConditionalTasksgridControl.TabIndex = 20;
      this.ConditionalTasksgridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ConditionalTasksgridView});
      // 
      // ConditionalTasksgridView
      // 
      this.ConditionalTasksgridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.TaskTypegridColumn,
            this.ConditionalTaskKeygridColumn,
            this.ConditiongridColumn,
            this.TaskDescriptiongridColumn,
            this.ConditionDescriptiongridColumn});
      this.ConditionalTasksgridView.GridControl = this.ConditionalTasksgridControl;
      this.ConditionalTasksgridView.Name = "ConditionalTasksgridView";
      this.ConditionalTasksgridView.OptionsBehavior.Editable = false;
      this.ConditionalTasksgridView.OptionsBehavior.ReadOnly = true;
      this.ConditionalTasksgridView.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.ConditionalTasksgridView.OptionsSelection.EnableAppearanceFocusedRow = false;
      this.ConditionalTasksgridView.OptionsView.ShowFooter = true;
      this.ConditionalTasksgridView.OptionsView.ShowGroupPanel = false;
      this.ConditionalTasksgridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.ConditionalTasksgridView_RowStyle);
      this.ConditionalTasksgridView.DoubleClick += new System.EventHandler(this.ConditionalTasksgridView_DoubleClick);
      // 
      // TaskTypegridColumn
      // 
      this.TaskTypegridColumn.Caption = "Tipo de tarea";
      this.TaskTypegridColumn.FieldName = "TaskType";
      this.TaskTypegridColumn.Name = "TaskTypegridColumn";
      this.TaskTypegridColumn.Visible = true;
      this.TaskTypegridColumn.VisibleIndex = 0;
      // 
      // ConditionalTaskKeygridColumn
      // 
      this.ConditionalTaskKeygridColumn.Caption = "ClaveTarea";
      this.ConditionalTaskKeygridColumn.FieldName = "ConditionalTaskKey";
      this.ConditionalTaskKeygridColumn.Name = "ConditionalTaskKeygridColumn";
      // 
      // ConditiongridColumn
      // 
      this.ConditiongridColumn.Caption = "ClaveCondición";
      this.ConditiongridColumn.FieldName = "Condition";
      this.ConditiongridColumn.Name = "ConditiongridColumn";
      // 
      // TaskDescriptiongridColumn
      // 
      this.TaskDescriptiongridColumn.Caption = "Tarea";
      this.TaskDescriptiongridColumn.FieldName = "TaskDescription";
      this.TaskDescriptiongridColumn.Name = "TaskDescriptiongridColumn";
      this.TaskDescriptiongridColumn.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "TaskDescription", "{0}")});
      this.TaskDescriptiongridColumn.Visible = true;
      this.TaskDescriptiongridColumn.VisibleIndex = 1;
      // 
      // ConditionDescriptiongridColumn
      // 
      this.ConditionDescriptiongridColumn.Caption = "Condición";
      this.ConditionDescriptiongridColumn.FieldName = "ConditionDescription";
      this.ConditionDescriptiongridColumn.Name = "ConditionDescriptiongridColumn";
      this.ConditionDescriptiongridColumn.Visible = true;
      this.ConditionDescriptiongridColumn.VisibleIndex = 2;
      // 
      // CancelarsimpleButton
      // 
      this.CancelarsimpleButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("CancelarsimpleButton.ImageOptions.Image")));
      this.CancelarsimpleButton.Location = new System.Drawing.Point(356, 478);
      this.CancelarsimpleButton.Name = "CancelarsimpleButton";
      this.CancelarsimpleButton.Size = new System.Drawing.Size(116, 22);
      this.CancelarsimpleButton.StyleController = this.layoutControl1;
      this.CancelarsimpleButton.TabIndex = 17;
      this.CancelarsimpleButton.Text = "Cancelar";
      this.CancelarsimpleButton.Click += new System.EventHandler(this.CancelarsimpleButton_Click);
      // 
      // AceptarsimpleButton
      // 
      this.AceptarsimpleButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("AceptarsimpleButton.ImageOptions.Image")));
      this.AceptarsimpleButton.Location = new System.Drawing.Point(236, 478);
      this.AceptarsimpleButton.Name = "AceptarsimpleButton";
      this.AceptarsimpleButton.Size = new System.Drawing.Size(116, 22);
      this.AceptarsimpleButton.StyleController = this.layoutControl1;
      this.AceptarsimpleButton.TabIndex = 16;
      this.AceptarsimpleButton.Text = "Aceptar";
      this.AceptarsimpleButton.Click += new System.EventHandler(this.AceptarsimpleButton_Click);
      // 
      // RetryTimespinEdit
      // 
      this.RetryTimespinEdit.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.RetryTimespinEdit.Location = new System.Drawing.Point(282, 244);
      this.RetryTimespinEdit.Name = "RetryTimespinEdit";
      this.RetryTimespinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.RetryTimespinEdit.Properties.IsFloatValue = false;
      this.RetryTimespinEdit.Properties.Mask.EditMask = "N00";
      this.RetryTimespinEdit.Properties.MaxValue = new decimal(new int[] {
            36000,
            0,
            0,
            0});
      this.RetryTimespinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.RetryTimespinEdit.Size = new System.Drawing.Size(166, 20);
      this.RetryTimespinEdit.StyleController = this.layoutControl1;
      toolTipTitleItem1.Text = "Reintentar cada (min)";
      toolTipItem1.LeftIndent = 6;
      toolTipItem1.Text = "Tiempo en minutos que debe transcurrir para reintentar la ejecución de la tarea.";
      toolTipTitleItem2.LeftIndent = 6;
      toolTipTitleItem2.Text = "RalleNia";
      superToolTip1.Items.Add(toolTipTitleItem1);
      superToolTip1.Items.Add(toolTipItem1);
      superToolTip1.Items.Add(toolTipTitleItem2);
      this.RetryTimespinEdit.SuperTip = superToolTip1;
      this.RetryTimespinEdit.TabIndex = 12;
      // 
      // RetriesspinEdit
      // 
      this.RetriesspinEdit.EditValue = new decimal(new int[] {
            3,
            0,
            0,
            0});
      this.RetriesspinEdit.Location = new System.Drawing.Point(282, 220);
      this.RetriesspinEdit.Name = "RetriesspinEdit";
      this.RetriesspinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.RetriesspinEdit.Properties.IsFloatValue = false;
      this.RetriesspinEdit.Properties.Mask.EditMask = "N00";
      this.RetriesspinEdit.Size = new System.Drawing.Size(166, 20);
      this.RetriesspinEdit.StyleController = this.layoutControl1;
      toolTipTitleItem3.Text = "Reintentos";
      toolTipItem2.LeftIndent = 6;
      toolTipItem2.Text = "Número de reintentos que serán realizados para ejecutar la tarea condicional si l" +
    "a tarea principal no se ejecuta correctamente.";
      toolTipTitleItem4.LeftIndent = 6;
      toolTipTitleItem4.Text = "RalleNia";
      superToolTip2.Items.Add(toolTipTitleItem3);
      superToolTip2.Items.Add(toolTipItem2);
      superToolTip2.Items.Add(toolTipTitleItem4);
      this.RetriesspinEdit.SuperTip = superToolTip2;
      this.RetriesspinEdit.TabIndex = 11;
      // 
      // DatedateEdit
      // 
      this.DatedateEdit.EditValue = null;
      this.DatedateEdit.Location = new System.Drawing.Point(282, 100);
      this.DatedateEdit.Name = "DatedateEdit";
      this.DatedateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.DatedateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.DatedateEdit.Size = new System.Drawing.Size(166, 20);
      this.DatedateEdit.StyleController = this.layoutControl1;
      toolTipTitleItem5.Text = "Fecha";
      toolTipItem3.LeftIndent = 6;
      toolTipItem3.Text = "Fecha de ejecución de la tarea.";
      toolTipTitleItem6.LeftIndent = 6;
      toolTipTitleItem6.Text = "RalleNia";
      superToolTip3.Items.Add(toolTipTitleItem5);
      superToolTip3.Items.Add(toolTipItem3);
      superToolTip3.Items.Add(toolTipTitleItem6);
      this.DatedateEdit.SuperTip = superToolTip3;
      this.DatedateEdit.TabIndex = 10;
      // 
      // MonitorTimespinEdit
      // 
      this.MonitorTimespinEdit.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.MonitorTimespinEdit.Location = new System.Drawing.Point(282, 196);
      this.MonitorTimespinEdit.Name = "MonitorTimespinEdit";
      this.MonitorTimespinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.MonitorTimespinEdit.Properties.IsFloatValue = false;
      this.MonitorTimespinEdit.Properties.Mask.EditMask = "N00";
      this.MonitorTimespinEdit.Properties.MaxValue = new decimal(new int[] {
            36000,
            0,
            0,
            0});
      this.MonitorTimespinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.MonitorTimespinEdit.Size = new System.Drawing.Size(166, 20);
      this.MonitorTimespinEdit.StyleController = this.layoutControl1;
      toolTipTitleItem7.Text = "Ejecutar cada (min)";
      toolTipItem4.LeftIndent = 6;
      toolTipItem4.Text = "Ejecuta la tarea cada N minutos después de programarla.";
      toolTipTitleItem8.LeftIndent = 6;
      toolTipTitleItem8.Text = "RalleNia";
      superToolTip4.Items.Add(toolTipTitleItem7);
      superToolTip4.Items.Add(toolTipItem4);
      superToolTip4.Items.Add(toolTipTitleItem8);
      this.MonitorTimespinEdit.SuperTip = superToolTip4;
      this.MonitorTimespinEdit.TabIndex = 9;
      // 
      // OcurrencesspinEdit
      // 
      this.OcurrencesspinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.OcurrencesspinEdit.Location = new System.Drawing.Point(282, 172);
      this.OcurrencesspinEdit.Name = "OcurrencesspinEdit";
      this.OcurrencesspinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.OcurrencesspinEdit.Properties.IsFloatValue = false;
      this.OcurrencesspinEdit.Properties.Mask.EditMask = "N00";
      this.OcurrencesspinEdit.Size = new System.Drawing.Size(166, 20);
      this.OcurrencesspinEdit.StyleController = this.layoutControl1;
      toolTipTitleItem9.Text = "Ocurrencias";
      toolTipItem5.LeftIndent = 6;
      toolTipItem5.Text = resources.GetString("toolTipItem4.Text");
      toolTipTitleItem10.LeftIndent = 6;
      toolTipTitleItem10.Text = "RalleNia";
      superToolTip5.Items.Add(toolTipTitleItem9);
      superToolTip5.Items.Add(toolTipItem5);
      superToolTip5.Items.Add(toolTipTitleItem10);
      this.OcurrencesspinEdit.SuperTip = superToolTip5;
      this.OcurrencesspinEdit.TabIndex = 8;
      // 
      // FrequencyspinEdit
      // 
      this.FrequencyspinEdit.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.FrequencyspinEdit.Location = new System.Drawing.Point(282, 148);
      this.FrequencyspinEdit.Name = "FrequencyspinEdit";
      this.FrequencyspinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.FrequencyspinEdit.Properties.IsFloatValue = false;
      this.FrequencyspinEdit.Properties.Mask.EditMask = "N00";
      this.FrequencyspinEdit.Size = new System.Drawing.Size(166, 20);
      this.FrequencyspinEdit.StyleController = this.layoutControl1;
      toolTipTitleItem11.Text = "Frecuencia";
      toolTipItem6.LeftIndent = 6;
      toolTipItem6.Text = "Indica la frecuencia de ejecutación de la tarea.\r\nEjemplo: Si es una tarea diaria" +
    " y asigna 2 como frecuencia, la tarea se ejcutará cada 2 días.";
      toolTipTitleItem12.LeftIndent = 6;
      toolTipTitleItem12.Text = "RalleNia";
      superToolTip6.Items.Add(toolTipTitleItem11);
      superToolTip6.Items.Add(toolTipItem6);
      superToolTip6.Items.Add(toolTipTitleItem12);
      this.FrequencyspinEdit.SuperTip = superToolTip6;
      this.FrequencyspinEdit.TabIndex = 7;
      // 
      // TimetimeEdit
      // 
      this.TimetimeEdit.EditValue = new System.DateTime(2020, 1, 28, 0, 0, 0, 0);
      this.TimetimeEdit.Location = new System.Drawing.Point(282, 124);
      this.TimetimeEdit.Name = "TimetimeEdit";
      this.TimetimeEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.TimetimeEdit.Size = new System.Drawing.Size(166, 20);
      this.TimetimeEdit.StyleController = this.layoutControl1;
      toolTipTitleItem13.Text = "Hora de ejecución";
      toolTipItem7.LeftIndent = 6;
      toolTipItem7.Text = "Hora de ejecución de la tarea.";
      toolTipTitleItem14.LeftIndent = 6;
      toolTipTitleItem14.Text = "RalleNia";
      superToolTip7.Items.Add(toolTipTitleItem13);
      superToolTip7.Items.Add(toolTipItem7);
      superToolTip7.Items.Add(toolTipTitleItem14);
      this.TimetimeEdit.SuperTip = superToolTip7;
      this.TimetimeEdit.TabIndex = 6;
      // 
      // radioGroup1
      // 
      this.radioGroup1.Location = new System.Drawing.Point(24, 66);
      this.radioGroup1.Name = "radioGroup1";
      this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Tarea única"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Tarea diaria"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Tarea semanal", false),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Tarea mensual", false),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Monitorear tarea")});
      this.radioGroup1.Size = new System.Drawing.Size(131, 128);
      this.radioGroup1.StyleController = this.layoutControl1;
      toolTipTitleItem15.Text = "Periodicidad";
      toolTipItem8.LeftIndent = 6;
      toolTipItem8.Text = "Periodicidad de ejecución de las tareas.";
      toolTipTitleItem16.LeftIndent = 6;
      toolTipTitleItem16.Text = "RalleNia";
      superToolTip8.Items.Add(toolTipTitleItem15);
      superToolTip8.Items.Add(toolTipItem8);
      superToolTip8.Items.Add(toolTipTitleItem16);
      this.radioGroup1.SuperTip = superToolTip8;
      this.radioGroup1.TabIndex = 5;
      this.radioGroup1.SelectedIndexChanged += new System.EventHandler(this.radioGroup1_SelectedIndexChanged);
      // 
      // layoutControlGroup1
      // 
      this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup1.GroupBordersVisible = false;
      this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlItem11,
            this.layoutControlItem12,
            this.emptySpaceItem2,
            this.layoutControlGroup3,
            this.layoutControlItem2});
      this.layoutControlGroup1.Name = "Root";
      this.layoutControlGroup1.Size = new System.Drawing.Size(484, 512);
      this.layoutControlGroup1.TextVisible = false;
      // 
      // layoutControlGroup2
      // 
      this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.emptySpaceItem3});
      this.layoutControlGroup2.Location = new System.Drawing.Point(0, 280);
      this.layoutControlGroup2.Name = "layoutControlGroup2";
      this.layoutControlGroup2.Size = new System.Drawing.Size(464, 186);
      this.layoutControlGroup2.Text = "Tarea condicional";
      // 
      // layoutControlItem4
      // 
      this.layoutControlItem4.Control = this.ConditionalTasksgridControl;
      this.layoutControlItem4.Location = new System.Drawing.Point(0, 26);
      this.layoutControlItem4.Name = "layoutControlItem4";
      this.layoutControlItem4.Size = new System.Drawing.Size(440, 118);
      this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem4.TextVisible = false;
      // 
      // layoutControlItem5
      // 
      this.layoutControlItem5.Control = this.AgregarTareaCondsimpleButton;
      this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem5.MaxSize = new System.Drawing.Size(100, 26);
      this.layoutControlItem5.MinSize = new System.Drawing.Size(100, 26);
      this.layoutControlItem5.Name = "layoutControlItem5";
      this.layoutControlItem5.Size = new System.Drawing.Size(100, 26);
      this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem5.TextVisible = false;
      // 
      // layoutControlItem6
      // 
      this.layoutControlItem6.Control = this.QuitarTareaCondsimpleButton;
      this.layoutControlItem6.Location = new System.Drawing.Point(100, 0);
      this.layoutControlItem6.MaxSize = new System.Drawing.Size(100, 26);
      this.layoutControlItem6.MinSize = new System.Drawing.Size(100, 26);
      this.layoutControlItem6.Name = "layoutControlItem6";
      this.layoutControlItem6.Size = new System.Drawing.Size(100, 26);
      this.layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem6.TextVisible = false;
      // 
      // emptySpaceItem3
      // 
      this.emptySpaceItem3.AllowHotTrack = false;
      this.emptySpaceItem3.Location = new System.Drawing.Point(200, 0);
      this.emptySpaceItem3.Name = "emptySpaceItem3";
      this.emptySpaceItem3.Size = new System.Drawing.Size(240, 26);
      this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
      // 
      // layoutControlItem11
      // 
      this.layoutControlItem11.Control = this.CancelarsimpleButton;
      this.layoutControlItem11.Location = new System.Drawing.Point(344, 466);
      this.layoutControlItem11.MaxSize = new System.Drawing.Size(120, 26);
      this.layoutControlItem11.MinSize = new System.Drawing.Size(120, 26);
      this.layoutControlItem11.Name = "layoutControlItem11";
      this.layoutControlItem11.Size = new System.Drawing.Size(120, 26);
      this.layoutControlItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem11.TextVisible = false;
      // 
      // layoutControlItem12
      // 
      this.layoutControlItem12.Control = this.AceptarsimpleButton;
      this.layoutControlItem12.Location = new System.Drawing.Point(224, 466);
      this.layoutControlItem12.MaxSize = new System.Drawing.Size(120, 26);
      this.layoutControlItem12.MinSize = new System.Drawing.Size(120, 26);
      this.layoutControlItem12.Name = "layoutControlItem12";
      this.layoutControlItem12.Size = new System.Drawing.Size(120, 26);
      this.layoutControlItem12.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem12.TextVisible = false;
      // 
      // emptySpaceItem2
      // 
      this.emptySpaceItem2.AllowHotTrack = false;
      this.emptySpaceItem2.Location = new System.Drawing.Point(0, 466);
      this.emptySpaceItem2.Name = "emptySpaceItem2";
      this.emptySpaceItem2.Size = new System.Drawing.Size(224, 26);
      this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
      // 
      // layoutControlGroup3
      // 
      this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.SemanaltabbedControlGroup,
            this.layoutControlItem3});
      this.layoutControlGroup3.Location = new System.Drawing.Point(0, 24);
      this.layoutControlGroup3.Name = "layoutControlGroup3";
      this.layoutControlGroup3.Size = new System.Drawing.Size(464, 256);
      this.layoutControlGroup3.Text = "Periodicidad";
      // 
      // SemanaltabbedControlGroup
      // 
      this.SemanaltabbedControlGroup.Location = new System.Drawing.Point(135, 0);
      this.SemanaltabbedControlGroup.Name = "SemanaltabbedControlGroup";
      this.SemanaltabbedControlGroup.SelectedTabPage = this.DiarialayoutControlGroup;
      this.SemanaltabbedControlGroup.SelectedTabPageIndex = 0;
      this.SemanaltabbedControlGroup.Size = new System.Drawing.Size(305, 214);
      this.SemanaltabbedControlGroup.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.DiarialayoutControlGroup});
      // 
      // DiarialayoutControlGroup
      // 
      this.DiarialayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.TimelayoutControlItem,
            this.FrequencylayoutControlItem,
            this.OcurrencelayoutControlItem,
            this.MonitorTimelayoutControlItem,
            this.DatelayoutControlItem,
            this.RetrylayoutControlItem,
            this.RetryTimelayoutControlItem});
      this.DiarialayoutControlGroup.Location = new System.Drawing.Point(0, 0);
      this.DiarialayoutControlGroup.Name = "DiarialayoutControlGroup";
      this.DiarialayoutControlGroup.Size = new System.Drawing.Size(281, 168);
      this.DiarialayoutControlGroup.Text = "Programar tarea";
      // 
      // TimelayoutControlItem
      // 
      this.TimelayoutControlItem.AppearanceItemCaption.Options.UseTextOptions = true;
      this.TimelayoutControlItem.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.TimelayoutControlItem.Control = this.TimetimeEdit;
      this.TimelayoutControlItem.Location = new System.Drawing.Point(0, 24);
      this.TimelayoutControlItem.Name = "TimelayoutControlItem";
      this.TimelayoutControlItem.Size = new System.Drawing.Size(281, 24);
      this.TimelayoutControlItem.Text = "Hora de ejecución:";
      this.TimelayoutControlItem.TextSize = new System.Drawing.Size(108, 13);
      this.TimelayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      // 
      // FrequencylayoutControlItem
      // 
      this.FrequencylayoutControlItem.AppearanceItemCaption.Options.UseTextOptions = true;
      this.FrequencylayoutControlItem.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.FrequencylayoutControlItem.Control = this.FrequencyspinEdit;
      this.FrequencylayoutControlItem.Location = new System.Drawing.Point(0, 48);
      this.FrequencylayoutControlItem.Name = "FrequencylayoutControlItem";
      this.FrequencylayoutControlItem.Size = new System.Drawing.Size(281, 24);
      this.FrequencylayoutControlItem.Text = "Frecuencia:";
      this.FrequencylayoutControlItem.TextSize = new System.Drawing.Size(108, 13);
      this.FrequencylayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      // 
      // OcurrencelayoutControlItem
      // 
      this.OcurrencelayoutControlItem.AppearanceItemCaption.Options.UseTextOptions = true;
      this.OcurrencelayoutControlItem.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.OcurrencelayoutControlItem.Control = this.OcurrencesspinEdit;
      this.OcurrencelayoutControlItem.Location = new System.Drawing.Point(0, 72);
      this.OcurrencelayoutControlItem.Name = "OcurrencelayoutControlItem";
      this.OcurrencelayoutControlItem.Size = new System.Drawing.Size(281, 24);
      this.OcurrencelayoutControlItem.Text = "Ocurrencias:";
      this.OcurrencelayoutControlItem.TextSize = new System.Drawing.Size(108, 13);
      this.OcurrencelayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      // 
      // MonitorTimelayoutControlItem
      // 
      this.MonitorTimelayoutControlItem.AppearanceItemCaption.Options.UseTextOptions = true;
      this.MonitorTimelayoutControlItem.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.MonitorTimelayoutControlItem.Control = this.MonitorTimespinEdit;
      this.MonitorTimelayoutControlItem.Location = new System.Drawing.Point(0, 96);
      this.MonitorTimelayoutControlItem.Name = "MonitorTimelayoutControlItem";
      this.MonitorTimelayoutControlItem.Size = new System.Drawing.Size(281, 24);
      this.MonitorTimelayoutControlItem.Text = "Ejecutar cada (min):";
      this.MonitorTimelayoutControlItem.TextSize = new System.Drawing.Size(108, 13);
      this.MonitorTimelayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      // 
      // DatelayoutControlItem
      // 
      this.DatelayoutControlItem.AppearanceItemCaption.Options.UseTextOptions = true;
      this.DatelayoutControlItem.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.DatelayoutControlItem.Control = this.DatedateEdit;
      this.DatelayoutControlItem.Location = new System.Drawing.Point(0, 0);
      this.DatelayoutControlItem.Name = "DatelayoutControlItem";
      this.DatelayoutControlItem.Size = new System.Drawing.Size(281, 24);
      this.DatelayoutControlItem.Text = "Fecha:";
      this.DatelayoutControlItem.TextSize = new System.Drawing.Size(108, 13);
      this.DatelayoutControlItem.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
      // 
      // RetrylayoutControlItem
      // 
      this.RetrylayoutControlItem.AppearanceItemCaption.Options.UseTextOptions = true;
      this.RetrylayoutControlItem.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.RetrylayoutControlItem.Control = this.RetriesspinEdit;
      this.RetrylayoutControlItem.Location = new System.Drawing.Point(0, 120);
      this.RetrylayoutControlItem.Name = "RetrylayoutControlItem";
      this.RetrylayoutControlItem.Size = new System.Drawing.Size(281, 24);
      this.RetrylayoutControlItem.Text = "Reintentos:";
      this.RetrylayoutControlItem.TextSize = new System.Drawing.Size(108, 13);
      // 
      // RetryTimelayoutControlItem
      // 
      this.RetryTimelayoutControlItem.AppearanceItemCaption.Options.UseTextOptions = true;
      this.RetryTimelayoutControlItem.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.RetryTimelayoutControlItem.Control = this.RetryTimespinEdit;
      this.RetryTimelayoutControlItem.Location = new System.Drawing.Point(0, 144);
      this.RetryTimelayoutControlItem.Name = "RetryTimelayoutControlItem";
      this.RetryTimelayoutControlItem.Size = new System.Drawing.Size(281, 24);
      this.RetryTimelayoutControlItem.Text = "Reintentar cada (min):";
      this.RetryTimelayoutControlItem.TextSize = new System.Drawing.Size(108, 13);
      // 
      // layoutControlItem3
      // 
      this.layoutControlItem3.Control = this.radioGroup1;
      this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem3.MaxSize = new System.Drawing.Size(135, 132);
      this.layoutControlItem3.MinSize = new System.Drawing.Size(135, 132);
      this.layoutControlItem3.Name = "layoutControlItem3";
      this.layoutControlItem3.Size = new System.Drawing.Size(135, 214);
      this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem3.TextVisible = false;
      // 
      // layoutControlItem2
      // 
      this.layoutControlItem2.AppearanceItemCaption.ForeColor = System.Drawing.Color.Red;
      this.layoutControlItem2.AppearanceItemCaption.Options.UseForeColor = true;
      this.layoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
      this.layoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.layoutControlItem2.Control = this.TareasctrL_Tasks;
      this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem2.Name = "layoutControlItem2";
      this.layoutControlItem2.Size = new System.Drawing.Size(464, 24);
      this.layoutControlItem2.Text = "Tarea a ejecutar:";
      this.layoutControlItem2.TextSize = new System.Drawing.Size(108, 13);
      // 
      // ScheduleTaskForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(484, 561);
      this.Controls.Add(this.layoutControl1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ScheduleTaskForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Programar tarea";
      this.Load += new System.EventHandler(this.ScheduleTaskForm_Load);
      this.Controls.SetChildIndex(this.ribbonControl1, 0);
      this.Controls.SetChildIndex(this.layoutControl1, 0);
      ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
      this.layoutControl1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.ConditionalTasksgridControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ConditionalTasksgridView)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.RetryTimespinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.RetriesspinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.DatedateEdit.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.DatedateEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.MonitorTimespinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.OcurrencesspinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.FrequencyspinEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.TimetimeEdit.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.SemanaltabbedControlGroup)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.DiarialayoutControlGroup)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.TimelayoutControlItem)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.FrequencylayoutControlItem)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.OcurrencelayoutControlItem)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.MonitorTimelayoutControlItem)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.DatelayoutControlItem)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.RetrylayoutControlItem)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.RetryTimelayoutControlItem)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    private ServerZeroCore.BusinessLayer.CLS_Configuration_BAL ConfigurationBal;
    private DevExpress.XtraLayout.LayoutControl layoutControl1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraEditors.RadioGroup radioGroup1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
    private DevExpress.XtraLayout.TabbedControlGroup SemanaltabbedControlGroup;
    private DevExpress.XtraLayout.LayoutControlGroup DiarialayoutControlGroup;
    private DevExpress.XtraEditors.SpinEdit OcurrencesspinEdit;
    private DevExpress.XtraEditors.SpinEdit FrequencyspinEdit;
    private DevExpress.XtraEditors.TimeEdit TimetimeEdit;
    private DevExpress.XtraLayout.LayoutControlItem TimelayoutControlItem;
    private DevExpress.XtraLayout.LayoutControlItem FrequencylayoutControlItem;
    private DevExpress.XtraLayout.LayoutControlItem OcurrencelayoutControlItem;
    private DevExpress.XtraEditors.SpinEdit MonitorTimespinEdit;
    private DevExpress.XtraLayout.LayoutControlItem MonitorTimelayoutControlItem;
    private DevExpress.XtraEditors.SpinEdit RetriesspinEdit;
    private DevExpress.XtraEditors.DateEdit DatedateEdit;
    private DevExpress.XtraLayout.LayoutControlItem DatelayoutControlItem;
    private DevExpress.XtraLayout.LayoutControlItem RetrylayoutControlItem;
    private DevExpress.XtraEditors.SpinEdit RetryTimespinEdit;
    private DevExpress.XtraLayout.LayoutControlItem RetryTimelayoutControlItem;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
    private DevExpress.XtraEditors.SimpleButton CancelarsimpleButton;
    private DevExpress.XtraEditors.SimpleButton AceptarsimpleButton;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
    private DevExpress.XtraGrid.GridControl ConditionalTasksgridControl;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
    private DevExpress.XtraEditors.SimpleButton QuitarTareaCondsimpleButton;
    private DevExpress.XtraEditors.SimpleButton AgregarTareaCondsimpleButton;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
    private DevExpress.XtraGrid.Views.Grid.GridView ConditionalTasksgridView;
    private DevExpress.XtraGrid.Columns.GridColumn ConditionalTaskKeygridColumn;
    private DevExpress.XtraGrid.Columns.GridColumn ConditiongridColumn;
    private DevExpress.XtraGrid.Columns.GridColumn TaskDescriptiongridColumn;
    private DevExpress.XtraGrid.Columns.GridColumn ConditionDescriptiongridColumn;
    private DevExpress.XtraGrid.Columns.GridColumn TaskTypegridColumn;

    private System.Collections.Generic.Dictionary<int, string> Conditions;
    private Controls.CTRL_Tasks TareasctrL_Tasks;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
  }
}
