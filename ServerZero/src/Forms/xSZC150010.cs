/*
 * Loads an outgoing mail account into the dialog's fields, sends a test message built from
 * whatever is typed, and on Aceptar checks the fields and saves them through the configuration
 * business layer. The caller sets EmailConfigInfo before showing the form; Load copies it into the
 * controls, and ReadEmailConfig turns the controls back into an entity for both the test and the
 * save. After a save, EmailConfigInfo holds the saved values with the returned Key and the dialog
 * result is OK.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ServerZeroCore.BusinessLayer;
using ServerZeroCore.EntityObjects;

namespace ServerZero.Forms
{
    /// <summary>
    /// Edits the outgoing mail account and sends a test mail with the values shown. Aceptar saves
    /// the account with SaveEmailConfig; an account opened with its Key is updated.
    /// </summary>
    public class xSZC150010 : Form
    {
        private readonly CLS_Configuration_BAL ConfigurationBal;

        /// <summary>
        /// The account being edited; null when none is saved yet.
        /// </summary>
        public CLS_EmailConfig_Info EmailConfigInfo { get; set; }

        private TableLayoutPanel FieldstableLayoutPanel;
        private TextBox ServertextBox;
        private SpinEdit PortspinEdit;
        private TextBox LogintextBox;
        private TextBox PasswordtextBox;
        private CheckBox EnableSSLcheckBox;
        /// <summary>
        /// Recipient for the test message only; its text is never copied into the saved account.
        /// </summary>
        private TextBox PruebatextBox;
        private SimpleButton PruebasimpleButton;
        private SimpleButton AceptarsimpleButton;
        private SimpleButton CancelarsimpleButton;

        /// <summary>
        /// The controls exist after InitializeComponent but are filled only on Load, so
        /// EmailConfigInfo may be set at any time before the form is shown.
        /// </summary>
        public xSZC150010(CLS_Configuration_BAL ConfigurationBal)
        {
            InitializeComponent();
            this.ConfigurationBal = ConfigurationBal;
        }

        private void xSZC150010_Load(object sender, EventArgs e)
        {
            try
            {
                // With no account the designer defaults stay: empty texts, port 25 and SSL off.
                if (EmailConfigInfo != null)
                {
                    ServertextBox.Text = EmailConfigInfo.Server;
                    PortspinEdit.Value = EmailConfigInfo.Port;
                    LogintextBox.Text = EmailConfigInfo.Login;
                    PasswordtextBox.Text = EmailConfigInfo.Password;
                    EnableSSLcheckBox.Checked = EmailConfigInfo.EnableSSL;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("xSZC150010_Load: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The account as shown, with the Key of the one being edited.
        /// </summary>
        private CLS_EmailConfig_Info ReadEmailConfig()
        {
            // Server and login are trimmed, but the password is kept exactly as typed, spaces
            // included; Key is null when no account was given.
            return new CLS_EmailConfig_Info
            {
                Key = EmailConfigInfo?.Key,
                Server = ServertextBox.Text.Trim(),
                Port = (int)PortspinEdit.Value,
                Login = LogintextBox.Text.Trim(),
                Password = PasswordtextBox.Text,
                EnableSSL = EnableSSLcheckBox.Checked
            };
        }

        private void PruebasimpleButton_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // Sends the unsaved values on screen without the checks Aceptar makes, so a blank
                // server or password reaches SendMailTest as it is.
                ServerZeroCore.Global.Funciones.SendMailTest(ReadEmailConfig(), PruebatextBox.Text);
                // The cursor is reset before either message box so it does not stay on the wait
                // cursor while the box is open.
                Cursor = Cursors.Default;
                MessageBox.Show("Correo de prueba enviado.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(string.Format("PruebasimpleButton_Click: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void AceptarsimpleButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the first missing field is reported, in the order server, login, password;
                // a password of only spaces passes because it is checked with IsNullOrEmpty.
                string Message = string.IsNullOrWhiteSpace(ServertextBox.Text) ? "No se recibió el servidor de correo."
                    : string.IsNullOrWhiteSpace(LogintextBox.Text) ? "No se recibió la cuenta de correo."
                    : string.IsNullOrEmpty(PasswordtextBox.Text) ? "No se recibió la contraseña de la cuenta de correo." : null;
                if (Message != null)
                {
                    MessageBox.Show(Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                CLS_EmailConfig_Info Config = ReadEmailConfig();
                // If saving throws, the catch shows the error and the form stays open with
                // EmailConfigInfo unchanged.
                Config.Key = ConfigurationBal.SaveEmailConfig(Config);
                EmailConfigInfo = Config;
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

        /// <summary>
        /// AcceptButton makes Enter run the same checks and save as clicking Aceptar, and Escape
        /// cancels through CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            FieldstableLayoutPanel = new TableLayoutPanel();
            ServertextBox = new TextBox();
            PortspinEdit = new SpinEdit();
            LogintextBox = new TextBox();
            PasswordtextBox = new TextBox();
            EnableSSLcheckBox = new CheckBox();
            PruebatextBox = new TextBox();
            PruebasimpleButton = new SimpleButton();
            AceptarsimpleButton = new SimpleButton();
            CancelarsimpleButton = new SimpleButton();
            FlowLayoutPanel ButtonsflowLayoutPanel = new FlowLayoutPanel();
            SuspendLayout();
            // 
            // ServertextBox, LogintextBox, PasswordtextBox, PruebatextBox
            // 
            ServertextBox.Dock = DockStyle.Fill;
            ServertextBox.Name = "ServertextBox";
            LogintextBox.Dock = DockStyle.Fill;
            LogintextBox.Name = "LogintextBox";
            PasswordtextBox.Dock = DockStyle.Fill;
            PasswordtextBox.Name = "PasswordtextBox";
            PasswordtextBox.UseSystemPasswordChar = true;
            PruebatextBox.Dock = DockStyle.Fill;
            PruebatextBox.Name = "PruebatextBox";
            // 
            // PortspinEdit: 25 until an account is shown.
            // 
            PortspinEdit.Dock = DockStyle.Fill;
            PortspinEdit.Name = "PortspinEdit";
            PortspinEdit.Properties.IsFloatValue = false;
            PortspinEdit.Properties.MinValue = 1;
            PortspinEdit.Properties.MaxValue = 65535;
            PortspinEdit.Value = 25;
            // 
            // EnableSSLcheckBox
            // 
            EnableSSLcheckBox.AutoSize = true;
            EnableSSLcheckBox.Name = "EnableSSLcheckBox";
            EnableSSLcheckBox.Text = "Usar SSL";
            // 
            // PruebasimpleButton
            // 
            PruebasimpleButton.Anchor = AnchorStyles.Right;
            PruebasimpleButton.AutoSize = true;
            PruebasimpleButton.Name = "PruebasimpleButton";
            PruebasimpleButton.Text = "Enviar correo de prueba";
            PruebasimpleButton.Click += PruebasimpleButton_Click;
            // 
            // FieldstableLayoutPanel
            // 
            FieldstableLayoutPanel.ColumnCount = 2;
            FieldstableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            FieldstableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            FieldstableLayoutPanel.Dock = DockStyle.Fill;
            FieldstableLayoutPanel.Padding = new Padding(8);
            FieldstableLayoutPanel.Name = "FieldstableLayoutPanel";
            FieldstableLayoutPanel.Controls.Add(new Label { Text = "Servidor SMTP:", AutoSize = true, Anchor = AnchorStyles.Left });
            FieldstableLayoutPanel.Controls.Add(ServertextBox);
            FieldstableLayoutPanel.Controls.Add(new Label { Text = "Puerto:", AutoSize = true, Anchor = AnchorStyles.Left });
            FieldstableLayoutPanel.Controls.Add(PortspinEdit);
            FieldstableLayoutPanel.Controls.Add(new Label { Text = "Cuenta de correo:", AutoSize = true, Anchor = AnchorStyles.Left });
            FieldstableLayoutPanel.Controls.Add(LogintextBox);
            FieldstableLayoutPanel.Controls.Add(new Label { Text = "Contraseña:", AutoSize = true, Anchor = AnchorStyles.Left });
            FieldstableLayoutPanel.Controls.Add(PasswordtextBox);
            FieldstableLayoutPanel.Controls.Add(new Label());
            FieldstableLayoutPanel.Controls.Add(EnableSSLcheckBox);
            FieldstableLayoutPanel.Controls.Add(new Label { Text = "Destinatario de prueba:", AutoSize = true, Anchor = AnchorStyles.Left });
            FieldstableLayoutPanel.Controls.Add(PruebatextBox);
            FieldstableLayoutPanel.Controls.Add(new Label());
            FieldstableLayoutPanel.Controls.Add(PruebasimpleButton);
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
            // xSZC150010
            // 
            AcceptButton = AceptarsimpleButton;
            CancelButton = CancelarsimpleButton;
            ClientSize = new System.Drawing.Size(440, 250);
            Controls.Add(FieldstableLayoutPanel);
            Controls.Add(ButtonsflowLayoutPanel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "xSZC150010";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Correo de salida";
            Load += xSZC150010_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
