/*
 * Queries the task log for the date range chosen in the two date editors and shows it as a
 * master-detail pair of read-only grids. Each query clears an in-memory DataSet and fills two
 * tables built by CreateTable: one row per run, and one row per retry, list task or conditional
 * task carrying the Id of its run. Each table feeds its grid through its own binding source, and
 * whenever the current run changes the detail source is filtered down to that run's Id.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using ServerZeroCore.BusinessLayer;
using ServerZeroCore.EntityObjects;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZero.Forms
{
    /// <summary>
    /// Reads the bitácora of a date range: the upper grid lists each scheduled run and the lower
    /// grid the retries, list members and conditional runs of the selected one.
    /// </summary>
    public class TaskLogForm : Form
    {
        /// <summary>
        /// Holds the Ejecuciones and Detalle tables; it is only cleared between queries, never
        /// replaced, so both binding sources stay attached to it.
        /// </summary>
        private DataSet BitacoradataSet;
        private BindingSource EjecucionesbindingSource;
        private BindingSource DetallebindingSource;
        private DateEdit InicialdateEdit;
        private DateEdit FinaldateEdit;
        private SimpleButton ConsultarsimpleButton;
        private GridControl EjecucionesgridControl;
        private GridView EjecucionesgridView;
        private GridControl DetallegridControl;
        private GridView DetallegridView;

        public TaskLogForm()
        {
            InitializeComponent();
        }

        private void ConsultarsimpleButton_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                CLS_Bitacora_BAL BitacoraBal = new CLS_Bitacora_BAL();
                BitacoradataSet.Clear();
                foreach (CLS_Bitacora_Info Ejecucion in BitacoraBal.GetBitacora(BitacoraBal.GetBitacora(InicialdateEdit.DateTime, FinaldateEdit.DateTime)))
                {
                    // The run row's auto-numbered Id becomes the EjecucionId of each of its detail
                    // rows, added as retries first, then list tasks, then conditional tasks.
                    DataRow Row = AddRow("Ejecuciones", Ejecucion, null);
                    foreach (CLS_Bitacora_Info Detalle in Ejecucion.Reintentos.Concat(Ejecucion.Tareas).Concat(Ejecucion.Condicional))
                    {
                        AddRow("Detalle", Detalle, Row["Id"]);
                    }
                }
                // Refilling may leave the current position unchanged, in which case CurrentChanged
                // does not fire, so the handler is called here to reapply the filter to the new
                // rows.
                EjecucionesbindingSource_CurrentChanged(sender, e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("ConsultarsimpleButton_Click: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void EjecucionesbindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // The lower grid shows only the records of the current run; none without a run.
            DataRowView Ejecucion = EjecucionesbindingSource.Current as DataRowView;
            // Ids start at 0, so -1 matches no row; with the first run current the filter reads
            // EjecucionId = 0, and with no runs the lower grid is empty.
            DetallebindingSource.Filter = string.Format("EjecucionId = {0}", Ejecucion == null ? -1 : Ejecucion["Id"]);
        }

        /// <summary>
        /// Adds one bitácora record to the table; the task type is kept as its number so that the
        /// type column shows its caption and icon.
        /// </summary>
        private DataRow AddRow(string Table, CLS_Bitacora_Info Info, object EjecucionId)
        {
            // A TaskType that parses as an eTipoTarea is stored as its number to match the image
            // combo box; anything else is kept as the original string, which the object-typed
            // column accepts.
            object Tipo = Enum.TryParse(Info.TaskType, out eTipoTarea TaskType) ? (object)(int)TaskType : Info.TaskType;
            // Passing null for the auto-increment Id makes the table assign the next number; the
            // other values follow the column order of CreateTable.
            return BitacoradataSet.Tables[Table].Rows.Add(null, EjecucionId, Info.ExecutingMode, Info.ExecutionDate, Info.Description, Tipo, Info.Periodicity, Info.Status, Info.Success, Info.Message);
        }

        /// <summary>
        /// A table with the shown fields of a bitácora record, its own Id and the Id of its run.
        /// </summary>
        private static DataTable CreateTable(string Name)
        {
            DataTable Table = new DataTable(Name);
            Table.Columns.Add("Id", typeof(int)).AutoIncrement = true;
            Table.Columns.Add("EjecucionId", typeof(int));
            Table.Columns.Add("ExecutingMode");
            Table.Columns.Add("ExecutionDate", typeof(DateTime));
            Table.Columns.Add("Description");
            Table.Columns.Add("TaskType", typeof(object));
            Table.Columns.Add("Periodicity");
            Table.Columns.Add("Status");
            Table.Columns.Add("Success", typeof(bool));
            Table.Columns.Add("Message");
            return Table;
        }

        /// <summary>
        /// Adds the columns of fields (field name, caption) to a view, in that order.
        /// </summary>
        private static void AddColumns(GridView View, params string[] Fields)
        {
            // Fields come in pairs, so i steps by 2 and i / 2 gives the visible position: in
            // ExecutionDate, Fecha, Description, Tarea, the Description column lands at index 1,
            // and an odd count makes Fields[i + 1] throw.
            for (int i = 0; i < Fields.Length; i += 2)
            {
                GridColumn Column = new GridColumn { FieldName = Fields[i], Caption = Fields[i + 1], Name = View.Name + Fields[i], Visible = true, VisibleIndex = i / 2 };
                Column.Width = Fields[i] == "Success" ? 30 : Fields[i] == "Message" ? 200 : Fields[i] == "Status" ? 160 : 110;
                if (Fields[i] == "Success")
                {
                    // Success is drawn as a checkbox and TaskType through the shared image combo
                    // box, which is why AddRow stores the type as a number.
                    Column.ColumnEdit = new RepositoryItemCheckEdit();
                }
                else if (Fields[i] == "TaskType")
                {
                    Column.ColumnEdit = ServerZero.Global.Funciones.GetTaskTypesrepositoryItemImageComboBox();
                }
                View.Columns.Add(Column);
            }
            View.OptionsBehavior.Editable = false;
            View.OptionsBehavior.ReadOnly = true;
            View.OptionsView.ShowGroupPanel = false;
            View.OptionsView.ShowViewCaption = true;
        }

        private void InitializeComponent()
        {
            BitacoradataSet = new DataSet("Bitacora");
            EjecucionesbindingSource = new BindingSource();
            DetallebindingSource = new BindingSource();
            InicialdateEdit = new DateEdit();
            FinaldateEdit = new DateEdit();
            ConsultarsimpleButton = new SimpleButton();
            EjecucionesgridControl = new GridControl();
            EjecucionesgridView = new GridView();
            DetallegridControl = new GridControl();
            DetallegridView = new GridView();
            FlowLayoutPanel FiltroflowLayoutPanel = new FlowLayoutPanel();
            SuspendLayout();
            // 
            // BitacoradataSet: the runs and their detail records, which hold the Id of their run.
            // 
            BitacoradataSet.Tables.Add(CreateTable("Ejecuciones"));
            BitacoradataSet.Tables.Add(CreateTable("Detalle"));
            // 
            // EjecucionesbindingSource, DetallebindingSource: the detail follows the current run.
            // 
            EjecucionesbindingSource.DataSource = BitacoradataSet;
            EjecucionesbindingSource.DataMember = "Ejecuciones";
            EjecucionesbindingSource.CurrentChanged += EjecucionesbindingSource_CurrentChanged;
            DetallebindingSource.DataSource = BitacoradataSet;
            DetallebindingSource.DataMember = "Detalle";
            DetallebindingSource.Filter = "EjecucionId = -1";
            // 
            // InicialdateEdit, FinaldateEdit
            // 
            InicialdateEdit.Name = "InicialdateEdit";
            InicialdateEdit.DateTime = DateTime.Today;
            FinaldateEdit.Name = "FinaldateEdit";
            FinaldateEdit.DateTime = DateTime.Today;
            // 
            // ConsultarsimpleButton
            // 
            ConsultarsimpleButton.Name = "ConsultarsimpleButton";
            ConsultarsimpleButton.Text = "Consultar";
            ConsultarsimpleButton.Click += ConsultarsimpleButton_Click;
            // 
            // FiltroflowLayoutPanel
            // 
            FiltroflowLayoutPanel.AutoSize = true;
            FiltroflowLayoutPanel.Dock = DockStyle.Top;
            FiltroflowLayoutPanel.Controls.Add(new Label { Text = "Desde:", AutoSize = true, Anchor = AnchorStyles.Left });
            FiltroflowLayoutPanel.Controls.Add(InicialdateEdit);
            FiltroflowLayoutPanel.Controls.Add(new Label { Text = "Hasta:", AutoSize = true, Anchor = AnchorStyles.Left });
            FiltroflowLayoutPanel.Controls.Add(FinaldateEdit);
            FiltroflowLayoutPanel.Controls.Add(ConsultarsimpleButton);
            // 
            // EjecucionesgridControl
            // 
            EjecucionesgridControl.Dock = DockStyle.Fill;
            EjecucionesgridControl.MainView = EjecucionesgridView;
            EjecucionesgridControl.Name = "EjecucionesgridControl";
            EjecucionesgridControl.ViewCollection.AddRange(new BaseView[] { EjecucionesgridView });
            // 
            // EjecucionesgridView
            // 
            EjecucionesgridView.Name = "EjecucionesgridView";
            EjecucionesgridView.ViewCaption = "Ejecuciones programadas";
            AddColumns(EjecucionesgridView, "ExecutionDate", "Fecha", "Description", "Tarea", "TaskType", "Tipo", "Periodicity", "Periodicidad", "Status", "Estatus", "Success", "Éxito", "Message", "Mensaje");
            EjecucionesgridControl.DataSource = EjecucionesbindingSource;
            // 
            // DetallegridControl
            // 
            DetallegridControl.Dock = DockStyle.Bottom;
            DetallegridControl.Height = 200;
            DetallegridControl.MainView = DetallegridView;
            DetallegridControl.Name = "DetallegridControl";
            DetallegridControl.ViewCollection.AddRange(new BaseView[] { DetallegridView });
            // 
            // DetallegridView
            // 
            DetallegridView.Name = "DetallegridView";
            DetallegridView.ViewCaption = "Reintentos, tareas de la lista y tareas condicionales de la ejecución seleccionada";
            AddColumns(DetallegridView, "ExecutingMode", "Modo", "ExecutionDate", "Fecha", "Description", "Tarea", "TaskType", "Tipo", "Status", "Estatus", "Success", "Éxito", "Message", "Mensaje");
            DetallegridControl.DataSource = DetallebindingSource;
            // 
            // TaskLogForm
            // 
            ClientSize = new System.Drawing.Size(1000, 560);
            Controls.Add(EjecucionesgridControl);
            Controls.Add(DetallegridControl);
            Controls.Add(FiltroflowLayoutPanel);
            MinimizeBox = false;
            Name = "TaskLogForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Bitácora de tareas";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
