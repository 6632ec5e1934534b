/*
 * Displays a read-only grid of connected applications taken from a DataTable that the caller
 * assigns to ConnectedApps before showing the form. Load binds the grid to that table,
 * InitializeComponent builds the columns with their Spanish captions, and the close button is also
 * the Cancel button, so Escape closes the form too.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace ServerZero.Forms
{
    /// <summary>
    /// Shows the applications connected to the service. The grid is bound to the main window's
    /// table, so it follows the rows that the main window adds and removes while it is open.
    /// </summary>
    public class ConnectedAppsForm : Form
    {
        /// <summary>
        /// The main window's live table: Id, Module, Name, Description and EndPoint.
        /// </summary>
        public DataTable ConnectedApps { get; set; }

        private GridControl AppsgridControl;
        private GridView AppsgridView;
        private SimpleButton CerrarsimpleButton;

        public ConnectedAppsForm()
        {
            InitializeComponent();
        }

        private void ConnectedAppsForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The table object itself becomes the grid's source, so rows added to or removed
                // from it later appear in the grid; ConnectedApps has to be set before Load, since
                // the grid is bound only here.
                AppsgridControl.DataSource = ConnectedApps;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("ConnectedAppsForm_Load: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void CerrarsimpleButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            AppsgridControl = new GridControl();
            AppsgridView = new GridView();
            CerrarsimpleButton = new SimpleButton();
            FlowLayoutPanel ButtonsflowLayoutPanel = new FlowLayoutPanel();
            SuspendLayout();
            // 
            // AppsgridControl
            // 
            AppsgridControl.Dock = DockStyle.Fill;
            AppsgridControl.MainView = AppsgridView;
            AppsgridControl.Name = "AppsgridControl";
            AppsgridControl.ViewCollection.AddRange(new BaseView[] { AppsgridView });
            // 
            // AppsgridView
            // 
            string[,] Fields = { { "Id", "Id" }, { "Module", "Módulo" }, { "Name", "Nombre" }, { "Description", "Descripción" }, { "EndPoint", "Dirección" } };
            for (int i = 0; i < Fields.GetLength(0); i++)
            {
                AppsgridView.Columns.Add(new GridColumn { FieldName = Fields[i, 0], Caption = Fields[i, 1], Name = Fields[i, 0] + "gridColumn", Visible = true, VisibleIndex = i });
            }
            AppsgridView.Name = "AppsgridView";
            AppsgridView.OptionsBehavior.Editable = false;
            AppsgridView.OptionsBehavior.ReadOnly = true;
            AppsgridView.OptionsView.ShowGroupPanel = false;
            AppsgridView.OptionsView.ShowViewCaption = true;
            AppsgridView.ViewCaption = "Aplicaciones conectadas";
            // 
            // CerrarsimpleButton
            // 
            CerrarsimpleButton.Name = "CerrarsimpleButton";
            CerrarsimpleButton.Text = "Cerrar";
            CerrarsimpleButton.Click += CerrarsimpleButton_Click;
            // 
            // ButtonsflowLayoutPanel
            // 
            ButtonsflowLayoutPanel.AutoSize = true;
            ButtonsflowLayoutPanel.Dock = DockStyle.Bottom;
            ButtonsflowLayoutPanel.FlowDirection = FlowDirection.RightToLeft;
            ButtonsflowLayoutPanel.Controls.Add(CerrarsimpleButton);
            // 
            // ConnectedAppsForm
            // 
            CancelButton = CerrarsimpleButton;
            ClientSize = new System.Drawing.Size(700, 350);
            Controls.Add(AppsgridControl);
            Controls.Add(ButtonsflowLayoutPanel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ConnectedAppsForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Aplicaciones conectadas";
            Load += ConnectedAppsForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
