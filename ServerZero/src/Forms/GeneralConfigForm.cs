/*
 * Loads the general settings through the configuration business object given to the constructor,
 * lets the user change them and saves them back when Aceptar is pressed. Load fills the controls
 * and then syncs which client fields are enabled, and the checkbox keeps the host and client port
 * enabled only while monitoring is on. Aceptar validates, saves and closes with OK, while Cancelar
 * or Escape closes with Cancel without saving.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ServerZeroCore.BusinessLayer;
using ServerZeroCore.EntityObjects;

namespace ServerZero.Forms
{
    /// <summary>
    /// Edits the general settings: the service's port and, when the service is monitored, the
    /// host and port that its monitoring client connects to.
    /// </summary>
    public class GeneralConfigForm : Form
    {
        /// <summary>
        /// Supplied by the caller and used both to read the saved settings on Load and to write
        /// them back on Aceptar.
        /// </summary>
        private readonly CLS_Configuration_BAL ConfigurationBal;

        private TableLayoutPanel FieldstableLayoutPanel;
        private SpinEdit ServicePortspinEdit;
        private CheckBox IsMonitorablecheckBox;
        private TextBox ClientHostNametextBox;
        private SpinEdit ClientPortspinEdit;
        private SimpleButton AceptarsimpleButton;
        private SimpleButton CancelarsimpleButton;

        public GeneralConfigForm(CLS_Configuration_BAL ConfigurationBal)
        {
            InitializeComponent();
            this.ConfigurationBal = ConfigurationBal;
        }

        private void GeneralConfigForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Without a saved row the defaults of a new entity are shown.
                CLS_GeneralConfig_Info GeneralConfigInfo = ConfigurationBal.GetEntityGeneralConfig() ?? new CLS_GeneralConfig_Info();
                ServicePortspinEdit.Value = GeneralConfigInfo.ServicePort;
                IsMonitorablecheckBox.Checked = GeneralConfigInfo.IsMonitorable;
                ClientHostNametextBox.Text = GeneralConfigInfo.ClientHostName;
                ClientPortspinEdit.Value = GeneralConfigInfo.ClientPort;
                // Setting Checked to the value it already has raises no CheckedChanged, so the
                // handler is called directly to bring the enabled state of the client fields in
                // line with the loaded value.
                IsMonitorablecheckBox_CheckedChanged(sender, e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("GeneralConfigForm_Load: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void IsMonitorablecheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ClientHostNametextBox.Enabled = ClientPortspinEdit.Enabled = IsMonitorablecheckBox.Checked;
        }

        private void AceptarsimpleButton_Click(object sender, EventArgs e)
        {
            try
            {
                // A host name is required only while monitoring is on; with it off, whatever the
                // disabled client fields hold is still saved.
                if (IsMonitorablecheckBox.Checked && string.IsNullOrWhiteSpace(ClientHostNametextBox.Text))
                {
                    MessageBox.Show("No se recibió el nombre del equipo cliente.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The spin editors are limited to whole numbers from 1 to 65535, so the int casts
                // cannot lose a fraction or overflow.
                ConfigurationBal.SaveGeneralConfig(new CLS_GeneralConfig_Info
                {
                    ServicePort = (int)ServicePortspinEdit.Value,
                    IsMonitorable = IsMonitorablecheckBox.Checked,
                    ClientHostName = ClientHostNametextBox.Text.Trim(),
                    ClientPort = (int)ClientPortspinEdit.Value
                });
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // A failed save shows the message and leaves the dialog open with no result set.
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
            ServicePortspinEdit = new SpinEdit();
            IsMonitorablecheckBox = new CheckBox();
            ClientHostNametextBox = new TextBox();
            ClientPortspinEdit = new SpinEdit();
            AceptarsimpleButton = new SimpleButton();
            CancelarsimpleButton = new SimpleButton();
            FlowLayoutPanel ButtonsflowLayoutPanel = new FlowLayoutPanel();
            SuspendLayout();
            // 
            // ServicePortspinEdit, ClientPortspinEdit
            // 
            ServicePortspinEdit.Name = "ServicePortspinEdit";
            ClientPortspinEdit.Name = "ClientPortspinEdit";
            foreach (SpinEdit Port in new[] { ServicePortspinEdit, ClientPortspinEdit })
            {
                Port.Properties.IsFloatValue = false;
                Port.Properties.MinValue = 1;
                Port.Properties.MaxValue = 65535;
                Port.Dock = DockStyle.Fill;
            }
            // 
            // IsMonitorablecheckBox
            // 
            IsMonitorablecheckBox.AutoSize = true;
            IsMonitorablecheckBox.Name = "IsMonitorablecheckBox";
            IsMonitorablecheckBox.Text = "El servicio es monitoreado por un equipo cliente";
            IsMonitorablecheckBox.CheckedChanged += IsMonitorablecheckBox_CheckedChanged;
            // 
            // ClientHostNametextBox
            // 
            ClientHostNametextBox.Dock = DockStyle.Fill;
            ClientHostNametextBox.Name = "ClientHostNametextBox";
            // 
            // FieldstableLayoutPanel
            // 
            FieldstableLayoutPanel.ColumnCount = 2;
            FieldstableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            FieldstableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            FieldstableLayoutPanel.Dock = DockStyle.Fill;
            FieldstableLayoutPanel.Padding = new Padding(8);
            FieldstableLayoutPanel.Name = "FieldstableLayoutPanel";
            FieldstableLayoutPanel.Controls.Add(new Label { Text = "Puerto del servicio:", AutoSize = true, Anchor = AnchorStyles.Left });
            FieldstableLayoutPanel.Controls.Add(ServicePortspinEdit);
            FieldstableLayoutPanel.Controls.Add(new Label());
            FieldstableLayoutPanel.Controls.Add(IsMonitorablecheckBox);
            FieldstableLayoutPanel.Controls.Add(new Label { Text = "Equipo cliente:", AutoSize = true, Anchor = AnchorStyles.Left });
            FieldstableLayoutPanel.Controls.Add(ClientHostNametextBox);
            FieldstableLayoutPanel.Controls.Add(new Label { Text = "Puerto del cliente:", AutoSize = true, Anchor = AnchorStyles.Left });
            FieldstableLayoutPanel.Controls.Add(ClientPortspinEdit);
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
            ButtonsflowLayoutPanel.AutoSize = true;
            ButtonsflowLayoutPanel.Dock = DockStyle.Bottom;
            ButtonsflowLayoutPanel.FlowDirection = FlowDirection.RightToLeft;
            ButtonsflowLayoutPanel.Controls.Add(CancelarsimpleButton);
            ButtonsflowLayoutPanel.Controls.Add(AceptarsimpleButton);
            // 
            // GeneralConfigForm
            // 
            AcceptButton = AceptarsimpleButton;
            CancelButton = CancelarsimpleButton;
            ClientSize = new System.Drawing.Size(460, 170);
            Controls.Add(FieldstableLayoutPanel);
            Controls.Add(ButtonsflowLayoutPanel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GeneralConfigForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Configuración general";
            Load += GeneralConfigForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
