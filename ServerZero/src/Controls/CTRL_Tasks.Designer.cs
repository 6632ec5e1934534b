namespace ServerZero.Controls
{
    partial class CTRL_Tasks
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

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.TareasgridControl = new DevExpress.XtraGrid.GridControl();
            this.TareasgridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.TaskKeygridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TaskTypegridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TaskDescriptiongridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.TaskpopupContainerEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            this.TaskspopupContainerControl = new DevExpress.XtraEditors.PopupContainerControl();
            ((System.ComponentModel.ISupportInitialize)(this.TareasgridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TareasgridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TaskpopupContainerEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TaskspopupContainerControl)).BeginInit();
            this.TaskspopupContainerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // TareasgridControl
            // 
            this.TareasgridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TareasgridControl.Location = new System.Drawing.Point(0, 0);
            this.TareasgridControl.MainView = this.TareasgridView;
            this.TareasgridControl.Name = "TareasgridControl";
            this.TareasgridControl.Size = new System.Drawing.Size(400, 210);
            this.TareasgridControl.TabIndex = 5;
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
            this.TareasgridView.OptionsView.ShowGroupPanel = false;
            this.TareasgridView.ViewCaption = "Lista de tareas";
            this.TareasgridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.TareasgridView_RowStyle);
            this.TareasgridView.Click += new System.EventHandler(this.TareasgridView_Click);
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
            // TaskpopupContainerEdit
            // 
            this.TaskpopupContainerEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TaskpopupContainerEdit.EditValue = "";
            this.TaskpopupContainerEdit.Location = new System.Drawing.Point(0, 0);
            this.TaskpopupContainerEdit.Name = "TaskpopupContainerEdit";
            this.TaskpopupContainerEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.TaskpopupContainerEdit.Properties.NullValuePrompt = "Seleccione una tarea";
            this.TaskpopupContainerEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this.TaskpopupContainerEdit.Properties.PopupControl = this.TaskspopupContainerControl;
            this.TaskpopupContainerEdit.Size = new System.Drawing.Size(400, 20);
            this.TaskpopupContainerEdit.TabIndex = 6;
            this.TaskpopupContainerEdit.Popup += new System.EventHandler(this.TaskpopupContainerEdit_Popup);
            this.TaskpopupContainerEdit.EditValueChanged += new System.EventHandler(this.TaskpopupContainerEdit_EditValueChanged);
            this.TaskpopupContainerEdit.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.TaskpopupContainerEdit_CustomDisplayText);
            // 
            // TaskspopupContainerControl
            // 
            this.TaskspopupContainerControl.Controls.Add(this.TareasgridControl);
            this.TaskspopupContainerControl.Location = new System.Drawing.Point(0, 26);
            this.TaskspopupContainerControl.Name = "TaskspopupContainerControl";
            this.TaskspopupContainerControl.Size = new System.Drawing.Size(400, 210);
            this.TaskspopupContainerControl.TabIndex = 7;
            // 
            // CTRL_Tasks
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TaskspopupContainerControl);
            this.Controls.Add(this.TaskpopupContainerEdit);
            this.Name = "CTRL_Tasks";
            this.Size = new System.Drawing.Size(400, 243);
            this.Load += new System.EventHandler(this.CTRL_Tasks_Load);
            ((System.ComponentModel.ISupportInitialize)(this.TareasgridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TareasgridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TaskpopupContainerEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TaskspopupContainerControl)).EndInit();
            this.TaskspopupContainerControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private DevExpress.XtraGrid.GridControl TareasgridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView TareasgridView;
        private DevExpress.XtraGrid.Columns.GridColumn TaskKeygridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn TaskTypegridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn TaskDescriptiongridColumn;
        private DevExpress.XtraEditors.PopupContainerControl TaskspopupContainerControl;
        public DevExpress.XtraEditors.PopupContainerEdit TaskpopupContainerEdit;
    }
}
