namespace ServerZero.Forms
{
    partial class TaskListForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskListForm));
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
            this.AgregarbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.EditarbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.EliminarbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ScheduleTaskbarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.TareasgridControl = new DevExpress.XtraGrid.GridControl();
            this.TareasgridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.TaskKeygridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TaskTypegridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TaskDescriptiongridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TareasgridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TareasgridView)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl1
            // 
            this.ribbonControl1.ExpandCollapseItem.Id = 0;
            this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.AgregarbarButtonItem,
            this.EditarbarButtonItem,
            this.EliminarbarButtonItem,
            this.ScheduleTaskbarButtonItem});
            this.ribbonControl1.MaxItemId = 5;
            this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl1.Size = new System.Drawing.Size(693, 116);
            this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
            // 
            // AgregarbarButtonItem
            // 
            this.AgregarbarButtonItem.Caption = "Agregar";
            this.AgregarbarButtonItem.Id = 1;
            this.AgregarbarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("AgregarbarButtonItem.ImageOptions.Image")));
            this.AgregarbarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("AgregarbarButtonItem.ImageOptions.LargeImage")));
            this.AgregarbarButtonItem.Name = "AgregarbarButtonItem";
            toolTipTitleItem1.Text = "Agregar";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Agrega una nueva tarea a la lista.";
            toolTipTitleItem2.LeftIndent = 6;
            toolTipTitleItem2.Text = "RalleNia";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            superToolTip1.Items.Add(toolTipTitleItem2);
            this.AgregarbarButtonItem.SuperTip = superToolTip1;
            this.AgregarbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.AgregarbarButtonItem_ItemClick);
            // 
            // EditarbarButtonItem
            // 
            this.EditarbarButtonItem.Caption = "Editar";
            this.EditarbarButtonItem.Id = 2;
            this.EditarbarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("EditarbarButtonItem.ImageOptions.Image")));
            this.EditarbarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("EditarbarButtonItem.ImageOptions.LargeImage")));
            this.EditarbarButtonItem.Name = "EditarbarButtonItem";
            toolTipTitleItem3.Text = "Editar";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Mofica la tarea seleccionada.";
            toolTipTitleItem4.LeftIndent = 6;
            toolTipTitleItem4.Text = "RalleNia";
            superToolTip2.Items.Add(toolTipTitleItem3);
            superToolTip2.Items.Add(toolTipItem2);
            superToolTip2.Items.Add(toolTipTitleItem4);
            this.EditarbarButtonItem.SuperTip = superToolTip2;
            this.EditarbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.EditarbarButtonItem_ItemClick);
            // 
            // EliminarbarButtonItem
            // 
            this.EliminarbarButtonItem.Caption = "Eliminar";
            this.EliminarbarButtonItem.Id = 3;
            this.EliminarbarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("EliminarbarButtonItem.ImageOptions.Image")));
            this.EliminarbarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("EliminarbarButtonItem.ImageOptions.LargeImage")));
            this.EliminarbarButtonItem.Name = "EliminarbarButtonItem";
            toolTipTitleItem5.Text = "Eliminar";
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = "Elimina la tarea seleccionada.";
            toolTipTitleItem6.LeftIndent = 6;
            toolTipTitleItem6.Text = "RalleNia";
            superToolTip3.Items.Add(toolTipTitleItem5);
            superToolTip3.Items.Add(toolTipItem3);
            superToolTip3.Items.Add(toolTipTitleItem6);
            this.EliminarbarButtonItem.SuperTip = superToolTip3;
            this.EliminarbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.EliminarbarButtonItem_ItemClick);
            // 
            // ScheduleTaskbarButtonItem
            // 
            this.ScheduleTaskbarButtonItem.Caption = "Programar tarea";
            this.ScheduleTaskbarButtonItem.Id = 4;
            this.ScheduleTaskbarButtonItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("ScheduleTaskbarButtonItem.ImageOptions.Image")));
            this.ScheduleTaskbarButtonItem.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("ScheduleTaskbarButtonItem.ImageOptions.LargeImage")));
            this.ScheduleTaskbarButtonItem.Name = "ScheduleTaskbarButtonItem";
            this.ScheduleTaskbarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.ScheduleTaskbarButtonItem_ItemClick);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup1,
            this.ribbonPageGroup2});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "Opciones";
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.AgregarbarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.EditarbarButtonItem);
            this.ribbonPageGroup1.ItemLinks.Add(this.EliminarbarButtonItem);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.Text = "General";
            // 
            // ribbonPageGroup2
            // 
            this.ribbonPageGroup2.ItemLinks.Add(this.ScheduleTaskbarButtonItem);
            this.ribbonPageGroup2.Name = "ribbonPageGroup2";
            this.ribbonPageGroup2.Text = "Programar";
            // 
            // TareasgridControl
            // 
            this.TareasgridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TareasgridControl.Location = new System.Drawing.Point(0, 116);
            this.TareasgridControl.MainView = this.TareasgridView;
            this.TareasgridControl.MenuManager = this.ribbonControl1;
            this.TareasgridControl.Name = "TareasgridControl";
            this.TareasgridControl.Size = new System.Drawing.Size(693, 365);
            this.TareasgridControl.TabIndex = 4;
            this.TareasgridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.TareasgridView});
            // 
            // TareasgridView
            // 
            this.TareasgridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.TaskKeygridColumn,
            this.TaskTypegridColumn,
            this.TaskDescriptiongridColumn});
            this.TareasgridView.GridControl = this.TareasgridControl;
            this.TareasgridView.Name = "TareasgridView";
            this.TareasgridView.OptionsBehavior.Editable = false;
            this.TareasgridView.OptionsBehavior.ReadOnly = true;
            this.TareasgridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.TareasgridView.OptionsView.ShowDetailButtons = false;
            this.TareasgridView.OptionsView.ShowFooter = true;
            this.TareasgridView.OptionsView.ShowGroupPanel = false;
            this.TareasgridView.OptionsView.ShowViewCaption = true;
            this.TareasgridView.ViewCaption = "Lista de tareas";
            this.TareasgridView.DoubleClick += new System.EventHandler(this.TareasgridView_DoubleClick);
            // 
            // TaskKeygridColumn
            // 
            this.TaskKeygridColumn.Caption = "Clave";
            this.TaskKeygridColumn.FieldName = "Key";
            this.TaskKeygridColumn.Name = "TaskKeygridColumn";
            this.TaskKeygridColumn.Width = 286;
            // 
            // TaskTypegridColumn
            // 
            this.TaskTypegridColumn.Caption = "Tipo";
            this.TaskTypegridColumn.FieldName = "TaskType";
            this.TaskTypegridColumn.Name = "TaskTypegridColumn";
            this.TaskTypegridColumn.Visible = true;
            this.TaskTypegridColumn.VisibleIndex = 0;
            this.TaskTypegridColumn.Width = 329;
            // 
            // TaskDescriptiongridColumn
            // 
            this.TaskDescriptiongridColumn.Caption = "Descripción";
            this.TaskDescriptiongridColumn.FieldName = "TaskDescription";
            this.TaskDescriptiongridColumn.Name = "TaskDescriptiongridColumn";
            this.TaskDescriptiongridColumn.Visible = true;
            this.TaskDescriptiongridColumn.VisibleIndex = 1;
            this.TaskDescriptiongridColumn.Width = 1007;
            // 
            // TaskListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(693, 508);
            this.Controls.Add(this.TareasgridControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TaskListForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tareas";
            this.Load += new System.EventHandler(this.TaskListForm_Load);
            this.Controls.SetChildIndex(this.ribbonControl1, 0);
            this.Controls.SetChildIndex(this.TareasgridControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TareasgridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TareasgridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.BarButtonItem AgregarbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem EditarbarButtonItem;
        private DevExpress.XtraBars.BarButtonItem EliminarbarButtonItem;
        private DevExpress.XtraGrid.GridControl TareasgridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView TareasgridView;
        private DevExpress.XtraGrid.Columns.GridColumn TaskKeygridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn TaskTypegridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn TaskDescriptiongridColumn;
        private DevExpress.XtraBars.BarButtonItem ScheduleTaskbarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
    }
}
