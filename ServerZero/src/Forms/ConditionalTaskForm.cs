using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ServerZero.Controls;
using ServerZeroCore.EntityObjects;

namespace ServerZero.Forms
{
    /// <summary>
    /// Picks a conditional task of a schedule: the follow-up task and the status of the scheduled
    /// task (one of Conditions) after which it runs. The result is ConditionalTaskinfo.
    /// </summary>
    public class ConditionalTaskForm : Form
    {
        /// <summary>
        /// The schedule that the conditional task belongs to.
        /// </summary>
        public CLS_ScheduledTask_Info ScheduledTaskInfo { get; set; }

        /// <summary>
        /// The tasks offered as follow-up.
        /// </summary>
        public ServerZeroCore.DS_Configuration.TaskDataTable dtTasks { get; set; }

        /// <summary>
        /// Status code → name of the scheduled task's type.
        /// </summary>
        public Dictionary<int, string> Conditions { get; set; }

        /// <summary>
        /// The conditional task being edited (null for a new one); on OK, the one chosen.
        /// </summary>
        public CLS_ConditionalTask_Info ConditionalTaskinfo { get; set; }

        private CTRL_Tasks TareasctrL_Tasks;
        private ComboBox CondicioncomboBox;
        private SimpleButton AceptarsimpleButton;
        private SimpleButton CancelarsimpleButton;

        public ConditionalTaskForm()
        {
            InitializeComponent();
        }

        private void ConditionalTaskForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The tasks are bound before an edited task's key is selected in the control.
                TareasctrL_Tasks.SetDataSource(dtTasks);
                if (Conditions != null)
                {
                    foreach (KeyValuePair<int, string> Condition in Conditions)
                    {
                        // Each item is the pair itself: DisplayMember Value shows the name, and
                        // Aceptar casts the item back to read the code.
                        CondicioncomboBox.Items.Add(Condition);
                    }
                }

                if (ConditionalTaskinfo != null)
                {
                    TareasctrL_Tasks.SetSelectedTaskKey(ConditionalTaskinfo.ConditionalTaskKey);
                    // Dictionary keys are unique, so at most one item matches. A saved code
                    // missing from Conditions leaves nothing selected, and Aceptar then asks for a
                    // condition.
                    foreach (KeyValuePair<int, string> Condition in CondicioncomboBox.Items)
                    {
                        if (Condition.Key == ConditionalTaskinfo.Condition)
                        {
                            CondicioncomboBox.SelectedItem = Condition;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("ConditionalTaskForm_Load: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void AceptarsimpleButton_Click(object sender, EventArgs e)
        {
            try
            {
                // A key of only white space counts as no task.
                if (string.IsNullOrWhiteSpace(TareasctrL_Tasks.SelectedTaskKey))
                {
                    MessageBox.Show("No ha seleccionado una tarea.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (CondicioncomboBox.SelectedItem == null)
                {
                    MessageBox.Show("No ha seleccionado una condición.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // An edited one keeps its Key and ScheduledTaskKey; without one it belongs to the
                // schedule (whose Key is still null while the schedule itself is new).
                CLS_ConditionalTask_Info Previous = ConditionalTaskinfo;
                // A new object replaces ConditionalTaskinfo, so the instance the caller passed in
                // is never changed; on Cancel ConditionalTaskinfo keeps that instance. Key stays
                // null when there was none before.
                ConditionalTaskinfo = new CLS_ConditionalTask_Info
                {
                    Key = Previous?.Key,
                    ScheduledTaskKey = string.IsNullOrEmpty(Previous?.ScheduledTaskKey) ? ScheduledTaskInfo?.Key : Previous.ScheduledTaskKey,
                    ConditionalTaskKey = TareasctrL_Tasks.SelectedTaskKey,
                    Condition = ((KeyValuePair<int, string>)CondicioncomboBox.SelectedItem).Key
                };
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
            TareasctrL_Tasks = new CTRL_Tasks();
            CondicioncomboBox = new ComboBox();
            AceptarsimpleButton = new SimpleButton();
            CancelarsimpleButton = new SimpleButton();
            Label Tarealabel = new Label();
            Label Condicionlabel = new Label();
            SuspendLayout();
            // 
            // Tarealabel
            // 
            Tarealabel.AutoSize = true;
            Tarealabel.Location = new System.Drawing.Point(12, 15);
            Tarealabel.Text = "Tarea:";
            // 
            // TareasctrL_Tasks
            // 
            TareasctrL_Tasks.Location = new System.Drawing.Point(90, 12);
            TareasctrL_Tasks.Name = "TareasctrL_Tasks";
            TareasctrL_Tasks.Size = new System.Drawing.Size(330, 20);
            TareasctrL_Tasks.TabIndex = 0;
            // 
            // Condicionlabel
            // 
            Condicionlabel.AutoSize = true;
            Condicionlabel.Location = new System.Drawing.Point(12, 45);
            Condicionlabel.Text = "Condición:";
            // 
            // CondicioncomboBox
            // 
            CondicioncomboBox.DisplayMember = "Value";
            CondicioncomboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            CondicioncomboBox.Location = new System.Drawing.Point(90, 42);
            CondicioncomboBox.Name = "CondicioncomboBox";
            CondicioncomboBox.Size = new System.Drawing.Size(330, 21);
            CondicioncomboBox.TabIndex = 1;
            // 
            // AceptarsimpleButton
            // 
            AceptarsimpleButton.Location = new System.Drawing.Point(264, 80);
            AceptarsimpleButton.Name = "AceptarsimpleButton";
            AceptarsimpleButton.Size = new System.Drawing.Size(75, 23);
            AceptarsimpleButton.TabIndex = 2;
            AceptarsimpleButton.Text = "Aceptar";
            AceptarsimpleButton.Click += AceptarsimpleButton_Click;
            // 
            // CancelarsimpleButton
            // 
            CancelarsimpleButton.Location = new System.Drawing.Point(345, 80);
            CancelarsimpleButton.Name = "CancelarsimpleButton";
            CancelarsimpleButton.Size = new System.Drawing.Size(75, 23);
            CancelarsimpleButton.TabIndex = 3;
            CancelarsimpleButton.Text = "Cancelar";
            CancelarsimpleButton.Click += CancelarsimpleButton_Click;
            // 
            // ConditionalTaskForm
            // 
            AcceptButton = AceptarsimpleButton;
            CancelButton = CancelarsimpleButton;
            ClientSize = new System.Drawing.Size(432, 115);
            Controls.Add(Tarealabel);
            Controls.Add(TareasctrL_Tasks);
            Controls.Add(Condicionlabel);
            Controls.Add(CondicioncomboBox);
            Controls.Add(AceptarsimpleButton);
            Controls.Add(CancelarsimpleButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ConditionalTaskForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Tarea condicional";
            Load += ConditionalTaskForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
