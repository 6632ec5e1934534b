/*
 * Edits an Ejecutar proceso task. ShowTask loads TaskInfo's path and parameters into two text
 * boxes. ReadTask requires both and returns the first missing-field message; once both are present
 * it stores the trimmed path and the untrimmed parameters and returns null. The browse button only
 * changes the path box.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ServerZeroCore.BusinessLayer;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZero.Forms.Tasks
{
    /// <summary>
    /// Editor of an "Ejecutar proceso" task: the DLL whose CLS_Execute.ExecuteOption the service
    /// calls (the newest DLL of that name in its folder) and the parameters passed to it.
    /// </summary>
    public class ExecuteProcessTaskForm : BaseForms.xDefaultTaskForm
    {
        private TextBox RutatextBox;
        private SimpleButton ExaminarsimpleButton;
        private TextBox ParametrostextBox;

        protected override eTipoTarea TaskType => eTipoTarea.EJECUTAR_PROCESO;

        public ExecuteProcessTaskForm(CLS_Configuration_BAL ConfigurationBal) : base(ConfigurationBal)
        {
            InitializeComponent();
        }

        protected override void ShowTask()
        {
            RutatextBox.Text = TaskInfo.Path;
            ParametrostextBox.Text = TaskInfo.Parameters;
        }

        protected override string ReadTask()
        {
            if (string.IsNullOrWhiteSpace(RutatextBox.Text))
            {
                return "No se recibió la ruta del DLL.";
            }
            // Unlike the application task, parameters are mandatory here. Whitespace alone counts
            // as missing, yet accepted text is kept with its spaces.
            if (string.IsNullOrWhiteSpace(ParametrostextBox.Text))
            {
                return "No se recibieron los parámetros.";
            }
            TaskInfo.Path = RutatextBox.Text.Trim();
            TaskInfo.Parameters = ParametrostextBox.Text;
            return null;
        }

        private void ExaminarsimpleButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog opens on the current path and lists only .dll files; cancelling
                // leaves the box unchanged.
                using (OpenFileDialog Dialog = new OpenFileDialog { Filter = "DLL (*.dll)|*.dll", FileName = RutatextBox.Text })
                {
                    if (Dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        RutatextBox.Text = Dialog.FileName;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("ExaminarsimpleButton_Click: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void InitializeComponent()
        {
            RutatextBox = new TextBox();
            ExaminarsimpleButton = new SimpleButton();
            ParametrostextBox = new TextBox();
            Panel Rutapanel = new Panel();
            SuspendLayout();
            // 
            // RutatextBox
            // 
            RutatextBox.Dock = DockStyle.Fill;
            RutatextBox.Name = "RutatextBox";
            // 
            // ExaminarsimpleButton
            // 
            ExaminarsimpleButton.Dock = DockStyle.Right;
            ExaminarsimpleButton.Name = "ExaminarsimpleButton";
            ExaminarsimpleButton.Text = "...";
            ExaminarsimpleButton.Width = 30;
            ExaminarsimpleButton.Click += ExaminarsimpleButton_Click;
            // 
            // Rutapanel
            // 
            Rutapanel.Height = ExaminarsimpleButton.Height;
            Rutapanel.Controls.Add(RutatextBox);
            Rutapanel.Controls.Add(ExaminarsimpleButton);
            // Centred in its row like its label, so both stay in line when the last row takes
            // the form's spare height.
            AddField("DLL:", Rutapanel).Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // 
            // ParametrostextBox
            // 
            ParametrostextBox.Name = "ParametrostextBox";
            AddField("Parámetros:", ParametrostextBox).Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // 
            // ExecuteProcessTaskForm
            // 
            ClientSize = new System.Drawing.Size(480, 146);
            Name = "ExecuteProcessTaskForm";
            Text = "Ejecutar proceso";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
