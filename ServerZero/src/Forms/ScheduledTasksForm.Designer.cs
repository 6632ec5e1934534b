namespace ServerZero.Forms
{
    partial class ScheduledTasksForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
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
            DevExpress.Utils.SuperToolTip superToolTip9 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem17 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem9 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem18 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.SuperToolTip superToolTip10 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem19 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem10 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduledTasksForm));
            this.TasksbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.MailConfigbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ScheduledTasksbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.TasksLogbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ScheduleTaskbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ReprogrambarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.UnprogrambarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.StartSchedulebarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ConnectedAppsbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.GeneralConfigbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ScheduledTasksgridControl = new DevExpress.XtraGrid.GridControl();
            this.ScheduledTasksgridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.KeygridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TaskTypegridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.DescriptiongridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.PeriodicitygridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.LastExecDategridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.NextExecDategridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.EnabledgridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.RetriesgridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.OcurrencesgridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.MonitorTimer = new System.Windows.Forms.Timer(this.components);
            this.LargeimageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.ServiceConnectionbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.SmallimageCollection = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScheduledTasksgridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScheduledTasksgridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LargeimageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallimageCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Images = this.SmallimageCollection;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.TasksbarButtonItem,
            this.MailConfigbarButtonItem,
            this.ScheduledTasksbarButtonItem,
            this.TasksLogbarButtonItem,
            this.ScheduleTaskbarButtonItem,
            this.ReprogrambarButtonItem,
            this.UnprogrambarButtonItem,
            this.StartSchedulebarButtonItem,
            this.ServiceConnectionbarButtonItem,
            this.GeneralConfigbarButtonItem,
            this.ConnectedAppsbarButtonItem});
            this.ribbonControl1.LargeImages = this.LargeimageCollection;
            this.ribbonControl1.MaxItemId = 14;
            this.ribbonControl1.PageHeaderItemLinks.Add(this.ServiceConnectionbarButtonItem);
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl1.Size = new System.Drawing.Size(784, 116);
            this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
            // 
            // TasksbarButtonItem
            // 
            this.TasksbarButtonItem.Caption = "Tareas";
            this.TasksbarButtonItem.Id = 1;
            this.TasksbarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("TasksbarButtonItem.ImageOptions.Image")));
            this.TasksbarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("TasksbarButtonItem.ImageOptions.LargeImage")));
            this.TasksbarButtonItem.Name = "TasksbarButtonItem";
            toolTipTitleItem1.Text = "Tareas";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Muestra la lista de tareas que están disponibles para programar.";
            toolTipTitleItem2.LeftIndent = 6;
            toolTipTitleItem2.Text = "RalleNia";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            superToolTip1.Items.Add(toolTipTitleItem2);
            this.TasksbarButtonItem.SuperTip = superToolTip1;
            this.TasksbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.TasksbarButtonItem_ItemClick);
            // 
            // MailConfigbarButtonItem
            // 
            this.MailConfigbarButtonItem.Caption = "Correos";
            this.MailConfigbarButtonItem.Id = 2;
            this.MailConfigbarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("MailConfigbarButtonItem.ImageOptions.Image")));
            this.MailConfigbarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("MailConfigbarButtonItem.ImageOptions.LargeImage")));
            this.MailConfigbarButtonItem.Name = "MailConfigbarButtonItem";
            toolTipTitleItem3.Text = "Plantillas de correo";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Lista de plantillas de correo";
            toolTipTitleItem4.LeftIndent = 6;
            toolTipTitleItem4.Text = "RalleNia";
            superToolTip2.Items.Add(toolTipTitleItem3);
            superToolTip2.Items.Add(toolTipItem2);
            superToolTip2.Items.Add(toolTipTitleItem4);
            this.MailConfigbarButtonItem.SuperTip = superToolTip2;
            this.MailConfigbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MailConfigbarButtonItem_ItemClick);
            // 
            // ScheduledTasksbarButtonItem
            // 
            this.ScheduledTasksbarButtonItem.Caption = "Tareas programadas";
            this.ScheduledTasksbarButtonItem.Id = 3;
            this.ScheduledTasksbarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ScheduledTasksbarButtonItem.ImageOptions.Image")));
            this.ScheduledTasksbarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("ScheduledTasksbarButtonItem.ImageOptions.LargeImage")));
            this.ScheduledTasksbarButtonItem.Name = "ScheduledTasksbarButtonItem";
            this.ScheduledTasksbarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // TasksLogbarButtonItem
            // 
            this.TasksLogbarButtonItem.Caption = "Bitácora de tareas";
            this.TasksLogbarButtonItem.Id = 4;
            this.TasksLogbarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("TasksLogbarButtonItem.ImageOptions.Image")));
            this.TasksLogbarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("TasksLogbarButtonItem.ImageOptions.LargeImage")));
            this.TasksLogbarButtonItem.Name = "TasksLogbarButtonItem";
            toolTipTitleItem5.Text = "Bitácora de tareas";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Muestra el resultado de la ejecución de las tareas.";
            toolTipTitleItem6.LeftIndent = 6;
            toolTipTitleItem6.Text = "RalleNia";
            superToolTip3.Items.Add(toolTipTitleItem5);
            superToolTip3.Items.Add(toolTipItem3);
            superToolTip3.Items.Add(toolTipTitleItem6);
            this.TasksLogbarButtonItem.SuperTip = superToolTip3;
            this.TasksLogbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.TasksLogbarButtonItem_ItemClick);
            // 
            // ScheduleTaskbarButtonItem
            // 
            this.ScheduleTaskbarButtonItem.Caption = "Programar tarea";
            this.ScheduleTaskbarButtonItem.Id = 6;
            this.ScheduleTaskbarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ScheduleTaskbarButtonItem.ImageOptions.Image")));
            this.ScheduleTaskbarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("ScheduleTaskbarButtonItem.ImageOptions.LargeImage")));
            this.ScheduleTaskbarButtonItem.Name = "ScheduleTaskbarButtonItem";
            toolTipTitleItem7.Text = "Programar tarea";
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = "Programae una tarea para que se ejecute en el horario especificado.";
            toolTipTitleItem8.LeftIndent = 6;
            toolTipTitleItem8.Text = "RalleNia";
            superToolTip4.Items.Add(toolTipTitleItem7);
            superToolTip4.Items.Add(toolTipItem4);
            superToolTip4.Items.Add(toolTipTitleItem8);
            this.ScheduleTaskbarButtonItem.SuperTip = superToolTip4;
            this.ScheduleTaskbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ScheduleTaskbarButtonItem_ItemClick);
            // 
            // ReprogrambarButtonItem
            // 
            this.ReprogrambarButtonItem.Caption = "Reprogramar tarea";
            this.ReprogrambarButtonItem.Id = 7;
            this.ReprogrambarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ReprogrambarButtonItem.ImageOptions.Image")));
            this.ReprogrambarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("ReprogrambarButtonItem.ImageOptions.LargeImage")));
            this.ReprogrambarButtonItem.Name = "ReprogrambarButtonItem";
            toolTipTitleItem9.Text = "Reprogramar tarea";
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = "Reprograma una tarea para que se ejecute en un horario diferente.";
            toolTipTitleItem10.LeftIndent = 6;
            toolTipTitleItem10.Text = "RalleNia";
            superToolTip5.Items.Add(toolTipTitleItem9);
            superToolTip5.Items.Add(toolTipItem5);
            superToolTip5.Items.Add(toolTipTitleItem10);
            this.ReprogrambarButtonItem.SuperTip = superToolTip5;
            this.ReprogrambarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ReprogrambarButtonItem_ItemClick);
            // 
            // UnprogrambarButtonItem
            // 
            this.UnprogrambarButtonItem.Caption = "Desprogramar tarea";
            this.UnprogrambarButtonItem.Id = 8;
            this.UnprogrambarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("UnprogrambarButtonItem.ImageOptions.Image")));
            this.UnprogrambarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("UnprogrambarButtonItem.ImageOptions.LargeImage")));
            this.UnprogrambarButtonItem.Name = "UnprogrambarButtonItem";
            toolTipTitleItem11.Text = "Desprogramar tarea";
            toolTipItem6.LeftIndent = 6;
            toolTipItem6.Text = "Desprograma una tarea para que ya no se ejecute nuevamente.";
            toolTipTitleItem12.LeftIndent = 6;
            toolTipTitleItem12.Text = "RalleNia";
            superToolTip6.Items.Add(toolTipTitleItem11);
            superToolTip6.Items.Add(toolTipItem6);
            superToolTip6.Items.Add(toolTipTitleItem12);
            this.UnprogrambarButtonItem.SuperTip = superToolTip6;
            this.UnprogrambarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.UnprogrambarButtonItem_ItemClick);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.ribbonPageGroup3,
            this.ribbonPageGroup2});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "Opciones";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.TasksbarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.MailConfigbarButtonItem);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "General";
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.ItemLinks.Add(this.StartSchedulebarButtonItem);
            this.ribbonPageGroup3.ItemLinks.Add(this.ScheduleTaskbarButtonItem);
            this.ribbonPageGroup3.ItemLinks.Add(this.ReprogrambarButtonItem);
            this.ribbonPageGroup3.ItemLinks.Add(this.UnprogrambarButtonItem);
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            this.ribbonPageGroup3.Text = "Programación de tareas";
            // 
            // StartSchedulebarButtonItem
            // 
            this.StartSchedulebarButtonItem.Caption = "Iniciar tarea programada";
            this.StartSchedulebarButtonItem.Id = 10;
            this.StartSchedulebarButtonItem.ImageOptions.LargeImageIndex = 1;
            this.StartSchedulebarButtonItem.Name = "StartSchedulebarButtonItem";
            toolTipTitleItem13.Text = "Iniciar/Detener tarea programada";
            toolTipItem7.LeftIndent = 6;
            toolTipItem7.Text = "Inicia/Detiene la tarea programada que este seleccionada";
            toolTipTitleItem14.LeftIndent = 6;
            toolTipTitleItem14.Text = "RalleNia";
            superToolTip7.Items.Add(toolTipTitleItem13);
            superToolTip7.Items.Add(toolTipItem7);
            superToolTip7.Items.Add(toolTipTitleItem14);
            this.StartSchedulebarButtonItem.SuperTip = superToolTip7;
            this.StartSchedulebarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.StartSchedulebarButtonItem_ItemClick);
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.ScheduledTasksbarButtonItem);
            this.ribbonPageGroup2.ItemLinks.Add(this.TasksLogbarButtonItem);
            this.ribbonPageGroup2.ItemLinks.Add(this.ConnectedAppsbarButtonItem);
            this.ribbonPageGroup2.ItemLinks.Add(this.GeneralConfigbarButtonItem);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "Configuración";
            // 
            // ConnectedAppsbarButtonItem
            // 
            this.ConnectedAppsbarButtonItem.Caption = "Aplicaciones conectadas";
            this.ConnectedAppsbarButtonItem.Id = 13;
            this.ConnectedAppsbarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ConnectedAppsbarButtonItem.ImageOptions.Image")));
            this.ConnectedAppsbarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("ConnectedAppsbarButtonItem.ImageOptions.LargeImage")));
            this.ConnectedAppsbarButtonItem.Name = "ConnectedAppsbarButtonItem";
            toolTipTitleItem15.Text = "Aplicaciones conectadas";
            toolTipItem8.LeftIndent = 6;
            toolTipItem8.Text = "Muestra la lista de aplicaciones que actualmente están conectadas a ServerZero.";
            toolTipTitleItem16.LeftIndent = 6;
            toolTipTitleItem16.Text = "RalleNia";
            superToolTip8.Items.Add(toolTipTitleItem15);
            superToolTip8.Items.Add(toolTipItem8);
            superToolTip8.Items.Add(toolTipTitleItem16);
            this.ConnectedAppsbarButtonItem.SuperTip = superToolTip8;
            this.ConnectedAppsbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ConnectedAppsbarButtonItem_ItemClick);
            // 
            // GeneralConfigbarButtonItem
            // 
            this.GeneralConfigbarButtonItem.Caption = "Configuración general";
            this.GeneralConfigbarButtonItem.Id = 12;
            this.GeneralConfigbarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("GeneralConfigbarButtonItem.ImageOptions.Image")));
            this.GeneralConfigbarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("GeneralConfigbarButtonItem.ImageOptions.LargeImage")));
            this.GeneralConfigbarButtonItem.Name = "GeneralConfigbarButtonItem";
            toolTipTitleItem17.Text = "Configuración general";
            toolTipItem9.LeftIndent = 6;
            toolTipItem9.Text = "Configuración de ServerZero.";
            toolTipTitleItem18.LeftIndent = 6;
            toolTipTitleItem18.Text = "RalleNia";
            superToolTip9.Items.Add(toolTipTitleItem17);
            superToolTip9.Items.Add(toolTipItem9);
            superToolTip9.Items.Add(toolTipTitleItem18);
            this.GeneralConfigbarButtonItem.SuperTip = superToolTip9;
            this.GeneralConfigbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.GeneralConfigbarButtonItem_ItemClick);
            // 
            // ScheduledTasksgridControl
            // 
            this.ScheduledTasksgridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScheduledTasksgridControl.Location = new System.Drawing.Point(0, 116);
            this.ScheduledTasksgridControl.MainView = this.ScheduledTasksgridView;
            this.ScheduledTasksgridControl.MenuManager = this.ribbonControl1;
            this.ScheduledTasksgridControl.Name = "ScheduledTasksgridControl";
            this.ScheduledTasksgridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.ScheduledTasksgridControl.Size = new System.Drawing.Size(784, 418);
            this.ScheduledTasksgridControl.TabIndex = 1;
            this.ScheduledTasksgridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ScheduledTasksgridView});
            // 
            // ScheduledTasksgridView
            // 
            this.ScheduledTasksgridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.KeygridColumn,
            this.TaskTypegridColumn,
            this.DescriptiongridColumn,
            this.PeriodicitygridColumn,
            this.LastExecDategridColumn,
            this.NextExecDategridColumn,
            this.EnabledgridColumn,
            this.RetriesgridColumn,
            this.OcurrencesgridColumn});
            this.ScheduledTasksgridView.GridControl = this.ScheduledTasksgridControl;
            this.ScheduledTasksgridView.Name = "ScheduledTasksgridView";
            this.ScheduledTasksgridView.OptionsBehavior.Editable = false;
            this.ScheduledTasksgridView.OptionsBehavior.ReadOnly = true;
            this.ScheduledTasksgridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.ScheduledTasksgridView.OptionsView.ShowFooter = true;
            this.ScheduledTasksgridView.OptionsView.ShowGroupPanel = false;
            this.ScheduledTasksgridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.ScheduledTasksgridView.OptionsView.ShowViewCaption = true;
            this.ScheduledTasksgridView.ViewCaption = "Tareas programadas";
            this.ScheduledTasksgridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.ScheduledTasksgridView_RowStyle);
            this.ScheduledTasksgridView.Click += new System.EventHandler(this.ScheduledTasksgridView_Click);
            this.ScheduledTasksgridView.DoubleClick += new System.EventHandler(this.ScheduledTasksgridView_DoubleClick);
            // 
            // KeygridColumn
            // 
            this.KeygridColumn.Caption = "Clave";
            this.KeygridColumn.FieldName = "Key";
            this.KeygridColumn.Name = "KeygridColumn";
            this.KeygridColumn.Width = 330;
            // 
            // TaskTypegridColumn
            // 
            this.TaskTypegridColumn.Caption = "Tipo de tarea";
            this.TaskTypegridColumn.FieldName = "TaskType";
            this.TaskTypegridColumn.Name = "TaskTypegridColumn";
            this.TaskTypegridColumn.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Count, "TaskType", "{0}")});
            this.TaskTypegridColumn.Visible = true;
            this.TaskTypegridColumn.VisibleIndex = 0;
            // 
            // DescriptiongridColumn
            // 
            this.DescriptiongridColumn.Caption = "Descripción";
            this.DescriptiongridColumn.FieldName = "TaskDescription";
            this.DescriptiongridColumn.Name = "DescriptiongridColumn";
            this.DescriptiongridColumn.Visible = true;
            this.DescriptiongridColumn.VisibleIndex = 1;
            this.DescriptiongridColumn.Width = 140;
            // 
            // PeriodicitygridColumn
            // 
            this.PeriodicitygridColumn.Caption = "Periodicidad";
            this.PeriodicitygridColumn.FieldName = "Periodicity";
            this.PeriodicitygridColumn.Name = "PeriodicitygridColumn";
            this.PeriodicitygridColumn.Visible = true;
            this.PeriodicitygridColumn.VisibleIndex = 2;
            this.PeriodicitygridColumn.Width = 87;
            // 
            // LastExecDategridColumn
            // 
            this.LastExecDategridColumn.Caption = "Última ejecución";
            this.LastExecDategridColumn.FieldName = "LastExecDate";
            this.LastExecDategridColumn.Name = "LastExecDategridColumn";
            this.LastExecDategridColumn.Visible = true;
            this.LastExecDategridColumn.VisibleIndex = 3;
            this.LastExecDategridColumn.Width = 101;
            // 
            // NextExecDategridColumn
            // 
            this.NextExecDategridColumn.Caption = "Próxima ejecución";
            this.NextExecDategridColumn.FieldName = "NextExecDate";
            this.NextExecDategridColumn.Name = "NextExecDategridColumn";
            this.NextExecDategridColumn.Visible = true;
            this.NextExecDategridColumn.VisibleIndex = 4;
            this.NextExecDategridColumn.Width = 103;
            // 
            // EnabledgridColumn
            // 
            this.EnabledgridColumn.Caption = "Activo";
            this.EnabledgridColumn.ColumnEdit = this.repositoryItemCheckEdit1;
            this.EnabledgridColumn.FieldName = "Enabled";
            this.EnabledgridColumn.Name = "EnabledgridColumn";
            this.EnabledgridColumn.Visible = true;
            this.EnabledgridColumn.VisibleIndex = 7;
            this.EnabledgridColumn.Width = 41;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Style15;
            this.repositoryItemCheckEdit1.DisplayValueChecked = "Si";
            this.repositoryItemCheckEdit1.DisplayValueGrayed = "Sin definir";
            this.repositoryItemCheckEdit1.DisplayValueUnchecked = "No";
            this.repositoryItemCheckEdit1.ImageOptions.ImageChecked = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit1.ImageOptions.ImageChecked")));
            this.repositoryItemCheckEdit1.ImageOptions.ImageGrayed = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit1.ImageOptions.ImageGrayed")));
            this.repositoryItemCheckEdit1.ImageOptions.ImageUnchecked = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit1.ImageOptions.ImageUnchecked")));
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // RetriesgridColumn
            // 
            this.RetriesgridColumn.Caption = "Reintentos";
            this.RetriesgridColumn.FieldName = "Retries";
            this.RetriesgridColumn.Name = "RetriesgridColumn";
            this.RetriesgridColumn.Visible = true;
            this.RetriesgridColumn.VisibleIndex = 6;
            this.RetriesgridColumn.Width = 59;
            // 
            // OcurrencesgridColumn
            // 
            this.OcurrencesgridColumn.Caption = "Ocurrencias";
            this.OcurrencesgridColumn.FieldName = "Ocurrences";
            this.OcurrencesgridColumn.Name = "OcurrencesgridColumn";
            this.OcurrencesgridColumn.Visible = true;
            this.OcurrencesgridColumn.VisibleIndex = 5;
            this.OcurrencesgridColumn.Width = 86;
            // 
            // MonitorTimer
            // 
            this.MonitorTimer.Interval = 1000;
            this.MonitorTimer.Tick += new System.EventHandler(this.MonitorTimer_Tick);
            // 
            // LargeimageCollection
            // 
            this.LargeimageCollection.ImageSize = new System.Drawing.Size(32, 32);
            this.LargeimageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("LargeimageCollection.ImageStream")));
            this.LargeimageCollection.Images.SetKeyName(0, "stop_32x32.png");
            this.LargeimageCollection.Images.SetKeyName(1, "play_32x32.png");
            // 
            // ServiceConnectionbarButtonItem
            // 
            this.ServiceConnectionbarButtonItem.Caption = "ServerZeroService";
            this.ServiceConnectionbarButtonItem.Id = 11;
            this.ServiceConnectionbarButtonItem.ImageOptions.ImageIndex = 0;
            this.ServiceConnectionbarButtonItem.Name = "ServiceConnectionbarButtonItem";
            toolTipTitleItem19.Text = "ServerZero Service";
            toolTipItem10.LeftIndent = 6;
            toolTipItem10.Text = "Sin conexión con el servicio.";
            superToolTip10.Items.Add(toolTipTitleItem19);
            superToolTip10.Items.Add(toolTipItem10);
            this.ServiceConnectionbarButtonItem.SuperTip = superToolTip10;
            // 
            // SmallimageCollection
            // 
            this.SmallimageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("SmallimageCollection.ImageStream")));
            this.SmallimageCollection.Images.SetKeyName(0, "Disconnected_16x16.png");
            this.SmallimageCollection.Images.SetKeyName(1, "Connected_16x16.png");
            // 
            // ScheduledTasksForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.ScheduledTasksgridControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ScheduledTasksForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ServerZero";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ScheduledTasksForm_FormClosed);
            this.Load += new System.EventHandler(this.ScheduledTasksForm_Load);
            this.Controls.SetChildIndex(this.ribbonControl1, 0);
            this.Controls.SetChildIndex(this.ScheduledTasksgridControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScheduledTasksgridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScheduledTasksgridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LargeimageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SmallimageCollection)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.BarButtonItem TasksbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem MailConfigbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ScheduledTasksbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem TasksLogbarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private DevExpress.XtraGrid.GridControl ScheduledTasksgridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView ScheduledTasksgridView;
        private DevExpress.XtraGrid.Columns.GridColumn KeygridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn TaskTypegridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn DescriptiongridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn NextExecDategridColumn;
        private System.Windows.Forms.Timer MonitorTimer;
        private DevExpress.XtraBars.BarButtonItem ScheduleTaskbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ReprogrambarButtonItem;
        private DevExpress.XtraBars.BarButtonItem UnprogrambarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        private DevExpress.XtraGrid.Columns.GridColumn PeriodicitygridColumn;
        private DevExpress.XtraBars.BarButtonItem StartSchedulebarButtonItem;
        private DevExpress.XtraGrid.Columns.GridColumn EnabledgridColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.Utils.ImageCollection LargeimageCollection;
        private DevExpress.Utils.ImageCollection SmallimageCollection;
        private DevExpress.XtraBars.BarButtonItem ServiceConnectionbarButtonItem;
        private DevExpress.XtraGrid.Columns.GridColumn LastExecDategridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn RetriesgridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn OcurrencesgridColumn;
        private DevExpress.XtraBars.BarButtonItem GeneralConfigbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem ConnectedAppsbarButtonItem;
    }
}
