using System.Windows.Forms;
using ServerZeroCore.BusinessLayer;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZero.Forms.Tasks
{
    /// <summary>
    /// Editor of a "Monitorear equipo en red" task: the host name or IP address that the service
    /// pings.
    /// </summary>
    public class MonitorHostTaskForm : BaseForms.xDefaultTaskForm
    {
        private TextBox EquipotextBox;

        protected override eTipoTarea TaskType => eTipoTarea.MONITOREAR_EQUIPO_EN_RED;

        public MonitorHostTaskForm(CLS_Configuration_BAL ConfigurationBal) : base(ConfigurationBal)
        {
            InitializeComponent();
        }

        protected override void ShowTask()
        {
            EquipotextBox.Text = TaskInfo.Server;
        }

        protected override string ReadTask()
        {
            if (string.IsNullOrWhiteSpace(EquipotextBox.Text))
            {
                return "No se recibió el nombre o la IP del equipo.";
            }
            TaskInfo.Server = EquipotextBox.Text.Trim();
            return null;
        }

        private void InitializeComponent()
        {
            EquipotextBox = new TextBox();
            SuspendLayout();
            // 
            // EquipotextBox
            // 
            EquipotextBox.Name = "EquipotextBox";
            // Centred in its row like its label, so both stay in line when the last row takes
            // the form's spare height.
            AddField("Equipo (nombre o IP):", EquipotextBox).Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // 
            // MonitorHostTaskForm
            // 
            ClientSize = new System.Drawing.Size(480, 117);
            Name = "MonitorHostTaskForm";
            Text = "Monitorear equipo en red";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
