/*
 * Edits a run-an-application task. ShowTask copies TaskInfo's path, parameters and background flag
 * into the three controls. ReadTask checks that a path was given, writes the controls back to
 * TaskInfo, and returns null when accepted or else the message to show. The browse button only
 * fills the path box, so nothing reaches TaskInfo until ReadTask runs.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ServerZeroCore.BusinessLayer;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZero.Forms.Tasks
{
    /// <summary>
    /// Editor of a task that runs an application: its path, parameters and whether it runs in
    /// the background.
    /// </summary>
    public class ExecuteApplicationForm : BaseForms.xDefaultTaskForm
    {
        private TextBox PathtextBox;
        private SimpleButton PathsimpleButton;
        private TextBox ParameterstextBox;
        private CheckBox BackgroundAppcheckBox;

        protected override eTipoTarea TaskType => eTipoTarea.EJECUTAR_APLICACION;

        public ExecuteApplicationForm(CLS_Configuration_BAL ConfigurationBal) : base(ConfigurationBal)
        {
            InitializeComponent();
        }

        protected override void ShowTask()
        {
            PathtextBox.Text = TaskInfo.Path;
            ParameterstextBox.Text = TaskInfo.Parameters;
            BackgroundAppcheckBox.Checked = TaskInfo.BackgroundApp;
        }

        protected override string ReadTask()
        {
            if (string.IsNullOrWhiteSpace(PathtextBox.Text))
            {
                return "No se recibió la ruta de la aplicación.";
            }

            // Only the path is trimmed. Parameters are stored as typed and may be empty, since
            // only the path is checked above.
            TaskInfo.Path = PathtextBox.Text.Trim();
            TaskInfo.Parameters = ParameterstextBox.Text;
            TaskInfo.BackgroundApp = BackgroundAppcheckBox.Checked;
            return null;
        }

        private void PathsimpleButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog Dialog = new OpenFileDialog())
                {
                    Dialog.Filter = "Aplicaciones (*.exe)|*.exe|Todos los archivos (*.*)|*.*";
                    // Seeding FileName with the current text opens the dialog on the path already
                    // entered; on cancel the box keeps its text.
                    Dialog.FileName = PathtextBox.Text;
                    if (Dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        PathtextBox.Text = Dialog.FileName;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while opening the dialog is shown as a warning instead of leaving the
                // click handler as an exception.
                MessageBox.Show(string.Format("PathsimpleButton_Click: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void InitializeComponent()
        {
            PathtextBox = new TextBox();
            PathsimpleButton = new SimpleButton();
            ParameterstextBox = new TextBox();
            BackgroundAppcheckBox = new CheckBox();
            Panel Pathpanel = new Panel();
            SuspendLayout();
            // 
            // PathtextBox
            // 
            PathtextBox.Dock = DockStyle.Fill;
            PathtextBox.Name = "PathtextBox";
            // 
            // PathsimpleButton
            // 
            PathsimpleButton.Dock = DockStyle.Right;
            PathsimpleButton.Name = "PathsimpleButton";
            PathsimpleButton.Text = "...";
            PathsimpleButton.Width = 30;
            PathsimpleButton.Click += PathsimpleButton_Click;
            // 
            // Pathpanel
            // 
            Pathpanel.Height = 23;
            Pathpanel.Controls.Add(PathtextBox);
            Pathpanel.Controls.Add(PathsimpleButton);
            AddField("Ruta:", Pathpanel);
            // 
            // ParameterstextBox
            // 
            ParameterstextBox.Name = "ParameterstextBox";
            AddField("Parámetros:", ParameterstextBox);
            // 
            // BackgroundAppcheckBox
            // 
            BackgroundAppcheckBox.Name = "BackgroundAppcheckBox";
            BackgroundAppcheckBox.Text = "Ejecutar en segundo plano";
            AddField(string.Empty, BackgroundAppcheckBox);
            // 
            // ExecuteApplicationForm
            // 
            ClientSize = new System.Drawing.Size(520, 165);
            Name = "ExecuteApplicationForm";
            Text = "Ejecutar aplicación";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
