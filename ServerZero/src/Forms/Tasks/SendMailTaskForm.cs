/*
 * Picks the e-mail template for a send-mail task. The grid is bound to the configuration's
 * EmailTemplate table. ShowTask focuses the row whose Key equals TaskInfo.EmailTemplateKey.
 * ReadTask stores the Key of the selected row, or returns a message when no row is selected.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using ServerZeroCore.BusinessLayer;
using static ServerZeroCore.Global.Enumeradores;
using Funciones = ServerZero.Global.Funciones;

namespace ServerZero.Forms.Tasks
{
    /// <summary>
    /// Editor of a task that sends an e-mail: the template picked from the configuration's
    /// EmailTemplate table.
    /// </summary>
    public class SendMailTaskForm : BaseForms.xDefaultTaskForm
    {
        private GridControl EmailgridControl;
        private GridView EmailgridView;
        private DevExpress.XtraGrid.Columns.GridColumn AsuntogridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn ClavegridColumn;

        protected override eTipoTarea TaskType => eTipoTarea.ENVIAR_CORREO;

        public SendMailTaskForm(CLS_Configuration_BAL ConfigurationBal) : base(ConfigurationBal)
        {
            try
            {
                InitializeComponent();
                EmailgridControl.DataSource = ConfigurationBal.Configuration.EmailTemplate;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("SendMailTaskForm: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected override void ShowTask()
        {
            DataTable Table = ConfigurationBal.Configuration.EmailTemplate;
            for (int i = 0; i < Table.Rows.Count; i++)
            {
                // Rows are scanned by their place in the table, and GetRowHandle maps that place
                // to the view's handle for the row. With no matching key the focus is left where
                // it was.
                if (Table.Rows[i]["Key"].ToString() == TaskInfo.EmailTemplateKey)
                {
                    EmailgridView.FocusedRowHandle = EmailgridView.GetRowHandle(i);
                }
            }
        }

        protected override string ReadTask()
        {
            DataRow Row = Funciones.GetSelectedRow(EmailgridView);
            if (Row == null)
            {
                return "No ha seleccionado una plantilla de correo.";
            }

            // Only the key is kept, so the task refers to the template by key rather than by its
            // place in the table.
            TaskInfo.EmailTemplateKey = Row["Key"].ToString();
            return null;
        }

        private void InitializeComponent()
        {
            EmailgridControl = new GridControl();
            EmailgridView = new GridView();
            AsuntogridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            ClavegridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)EmailgridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmailgridView).BeginInit();
            SuspendLayout();
            // 
            // EmailgridControl
            // 
            EmailgridControl.Height = 200;
            EmailgridControl.MainView = EmailgridView;
            EmailgridControl.Name = "EmailgridControl";
            EmailgridControl.ViewCollection.Add(EmailgridView);
            AddField("Plantilla:", EmailgridControl);
            // 
            // EmailgridView
            // 
            EmailgridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { AsuntogridColumn, ClavegridColumn });
            EmailgridView.GridControl = EmailgridControl;
            EmailgridView.Name = "EmailgridView";
            EmailgridView.OptionsBehavior.Editable = false;
            EmailgridView.OptionsBehavior.ReadOnly = true;
            EmailgridView.OptionsView.ShowGroupPanel = false;
            // 
            // AsuntogridColumn
            // 
            AsuntogridColumn.Caption = "Asunto";
            AsuntogridColumn.FieldName = "Subject";
            AsuntogridColumn.Name = "AsuntogridColumn";
            AsuntogridColumn.Visible = true;
            AsuntogridColumn.VisibleIndex = 0;
            AsuntogridColumn.Width = 300;
            // 
            // ClavegridColumn
            // 
            ClavegridColumn.Caption = "Clave";
            ClavegridColumn.FieldName = "Key";
            ClavegridColumn.Name = "ClavegridColumn";
            ClavegridColumn.Visible = true;
            ClavegridColumn.VisibleIndex = 1;
            ClavegridColumn.Width = 150;
            // 
            // SendMailTaskForm
            // 
            ClientSize = new System.Drawing.Size(520, 300);
            Name = "SendMailTaskForm";
            Text = "Enviar correo";
            ((System.ComponentModel.ISupportInitialize)EmailgridControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmailgridView).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
