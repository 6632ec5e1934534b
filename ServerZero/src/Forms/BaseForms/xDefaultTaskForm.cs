using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ServerZeroCore.BusinessLayer;
using ServerZeroCore.EntityObjects;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZero.Forms.BaseForms
{
    /// <summary>
    /// Base of the eight task editors: the task's description, Aceptar and Cancelar. Each editor
    /// adds its own fields with AddField, shows them in ShowTask and copies them in ReadTask;
    /// Aceptar saves the task with the editor's own TaskType through SaveTask.
    /// </summary>
    public class xDefaultTaskForm : Form
    {
        protected readonly CLS_Configuration_BAL ConfigurationBal;

        /// <summary>
        /// The task being edited; null for a new task.
        /// </summary>
        public CLS_Task_Info TaskInfo { get; set; }

        /// <summary>
        /// The task type that this editor saves.
        /// </summary>
        protected virtual eTipoTarea TaskType => eTipoTarea.NINGUNO;

        protected TextBox TaskDescriptiontextBox;
        private TableLayoutPanel FieldstableLayoutPanel;
        private SimpleButton AceptarsimpleButton;
        private SimpleButton CancelarsimpleButton;

        public xDefaultTaskForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ConfigurationBal is readonly, so only this constructor sets it; Aceptar calls SaveTask
        /// through it.
        /// </summary>
        public xDefaultTaskForm(CLS_Configuration_BAL ConfigurationBal) : this()
        {
            this.ConfigurationBal = ConfigurationBal;
        }

        /// <summary>
        /// Adds one labelled field under the ones before it.
        /// </summary>
        protected T AddField<T>(string Caption, T Control) where T : Control
        {
            Control.Dock = DockStyle.Fill;
            FieldstableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // With two columns the panel fills cells in add order, so each label lands in the left
            // column only because it is added before its control.
            FieldstableLayoutPanel.Controls.Add(new Label { Text = Caption, AutoSize = true, Anchor = AnchorStyles.Left });
            FieldstableLayoutPanel.Controls.Add(Control);
            return Control;
        }

        /// <summary>
        /// Shows the editor's fields of TaskInfo, which is not null here.
        /// </summary>
        protected virtual void ShowTask() { }

        /// <summary>
        /// Copies the editor's fields into TaskInfo; returns the message of the first empty
        /// required field, or null when the task can be saved.
        /// </summary>
        protected virtual string ReadTask() { return null; }

        private void xDefaultTaskForm_Load(object sender, EventArgs e)
        {
            try
            {
                // A new task shows only the controls' defaults; ShowTask runs just when there is a
                // task to show.
                if (TaskInfo != null)
                {
                    TaskDescriptiontextBox.Text = TaskInfo.TaskDescription;
                    ShowTask();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("xDefaultTaskForm_Load: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void AceptarsimpleButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(TaskDescriptiontextBox.Text))
                {
                    MessageBox.Show("No se recibió la descripción de la tarea.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // ReadTask writes into TaskInfo, so it must exist first. If ReadTask then rejects,
                // the new object stays in TaskInfo with whatever was copied, and the next Aceptar
                // reuses it.
                if (TaskInfo == null)
                {
                    TaskInfo = new CLS_Task_Info();
                }
                string Message = ReadTask();
                if (Message != null)
                {
                    MessageBox.Show(Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The editor's type always overwrites the task's own; the base form saves NINGUNO.
                TaskInfo.TaskType = TaskType;
                TaskInfo.TaskDescription = TaskDescriptiontextBox.Text.Trim();
                // The key that SaveTask returns is kept so a caller reading TaskInfo after OK has
                // it.
                TaskInfo.Key = ConfigurationBal.SaveTask(TaskInfo);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("AceptarsimpleButton_Click: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void CancelarsimpleButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            FieldstableLayoutPanel = new TableLayoutPanel();
            TaskDescriptiontextBox = new TextBox();
            AceptarsimpleButton = new SimpleButton();
            CancelarsimpleButton = new SimpleButton();
            FlowLayoutPanel ButtonsflowLayoutPanel = new FlowLayoutPanel();
            SuspendLayout();
            // 
            // FieldstableLayoutPanel
            // 
            FieldstableLayoutPanel.ColumnCount = 2;
            FieldstableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            FieldstableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            FieldstableLayoutPanel.Dock = DockStyle.Top;
            FieldstableLayoutPanel.AutoSize = true;
            FieldstableLayoutPanel.Padding = new Padding(8);
            FieldstableLayoutPanel.Name = "FieldstableLayoutPanel";
            // 
            // TaskDescriptiontextBox
            // 
            TaskDescriptiontextBox.Name = "TaskDescriptiontextBox";
            AddField("Descripción:", TaskDescriptiontextBox);
            // 
            // AceptarsimpleButton
            // 
            AceptarsimpleButton.Name = "AceptarsimpleButton";
            AceptarsimpleButton.Text = "Aceptar";
            AceptarsimpleButton.Click += AceptarsimpleButton_Click;
            // 
            // CancelarsimpleButton
            // 
            CancelarsimpleButton.Name = "CancelarsimpleButton";
            CancelarsimpleButton.Text = "Cancelar";
            CancelarsimpleButton.Click += CancelarsimpleButton_Click;
            // 
            // ButtonsflowLayoutPanel
            // 
            ButtonsflowLayoutPanel.Dock = DockStyle.Bottom;
            ButtonsflowLayoutPanel.FlowDirection = FlowDirection.RightToLeft;
            ButtonsflowLayoutPanel.AutoSize = true;
            ButtonsflowLayoutPanel.Controls.Add(CancelarsimpleButton);
            ButtonsflowLayoutPanel.Controls.Add(AceptarsimpleButton);
            // 
            // xDefaultTaskForm
            // 
            AcceptButton = AceptarsimpleButton;
            CancelButton = CancelarsimpleButton;
            ClientSize = new System.Drawing.Size(520, 300);
            Controls.Add(FieldstableLayoutPanel);
            Controls.Add(ButtonsflowLayoutPanel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "xDefaultTaskForm";
            Load += xDefaultTaskForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
