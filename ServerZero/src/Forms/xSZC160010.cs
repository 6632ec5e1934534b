/*
 * Loads a mail template into the dialog's fields when MailTemplateInfo is set before the form is
 * shown, and on Aceptar checks the receivers and subject before saving through the configuration
 * business layer. Receivers are normalised into a ';'-joined list of trimmed, non-empty addresses,
 * while CC, subject and body are stored with little or no processing. On success MailTemplateInfo
 * holds the saved template with the Key returned by the save, and the dialog result is OK.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LORVAVEX.PROCNASA.BusinessLayer;
using ServerZeroCore.BusinessLayer;
using ServerZeroCore.EntityObjects;

namespace ServerZero.Forms
{
    /// <summary>
    /// Edits a mail template: receivers separated by ';', CC, subject and HTML body. Aceptar saves
    /// it with SaveEmailTemplate, which gives a new template its Key.
    /// </summary>
    public class xSZC160010 : Form
    {
        private readonly CLS_Configuration_BAL ConfigurationBal;

        /// <summary>
        /// The template being edited; null for a new one.
        /// </summary>
        public CLS_EmailTemplate_Info MailTemplateInfo { get; set; }

        private TableLayoutPanel FieldstableLayoutPanel;
        private TextBox ReceiverstextBox;
        private TextBox CCtextBox;
        private TextBox SubjecttextBox;
        private TextBox BodytextBox;
        private SimpleButton AceptarsimpleButton;
        private SimpleButton CancelarsimpleButton;

        public xSZC160010(CLS_Configuration_BAL ConfigurationBal)
        {
            InitializeComponent();
            this.ConfigurationBal = ConfigurationBal;
        }

        private void xSZC160010_Load(object sender, EventArgs e)
        {
            try
            {
                if (MailTemplateInfo != null)
                {
                    ReceiverstextBox.Text = MailTemplateInfo.Receivers;
                    CCtextBox.Text = MailTemplateInfo.CC;
                    SubjecttextBox.Text = MailTemplateInfo.Subject;
                    BodytextBox.Text = MailTemplateInfo.Body;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("xSZC160010_Load: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void AceptarsimpleButton_Click(object sender, EventArgs e)
        {
            try
            {
                string[] Receivers = ReceiverstextBox.Text.Split(';').Select(r => r.Trim()).Where(r => r.Length > 0).ToArray();
                if (Receivers.Length == 0)
                {
                    MessageBox.Show("No se recibieron destinatarios.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                foreach (string Receiver in Receivers)
                {
                    // Stops at the first receiver that fails the check and names it in the
                    // message; CC is never checked.
                    if (!CLS_Email.IsValidEmailAddress(Receiver))
                    {
                        MessageBox.Show(string.Format("El destinatario <{0}> no es válido.", Receiver), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                if (string.IsNullOrWhiteSpace(SubjecttextBox.Text))
                {
                    MessageBox.Show("No se recibió el asunto.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // When a template was given, that same instance is changed, so the caller's object
                // holds the new values from here on, even if the save below throws.
                CLS_EmailTemplate_Info Template = MailTemplateInfo ?? new CLS_EmailTemplate_Info();
                Template.Receivers = string.Join(";", Receivers);
                Template.CC = CCtextBox.Text.Trim();
                Template.Subject = SubjecttextBox.Text.Trim();
                // Body is stored as typed, without trimming.
                Template.Body = BodytextBox.Text;
                Template.Key = ConfigurationBal.SaveEmailTemplate(Template);
                MailTemplateInfo = Template;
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
        /// No AcceptButton is set, so Enter stays in the text boxes and adds a new line in the
        /// multiline body, while Escape still cancels; the fourth row takes the remaining height
        /// for the body.
        /// </summary>
        private void InitializeComponent()
        {
            FieldstableLayoutPanel = new TableLayoutPanel();
            ReceiverstextBox = new TextBox();
            CCtextBox = new TextBox();
            SubjecttextBox = new TextBox();
            BodytextBox = new TextBox();
            AceptarsimpleButton = new SimpleButton();
            CancelarsimpleButton = new SimpleButton();
            FlowLayoutPanel ButtonsflowLayoutPanel = new FlowLayoutPanel();
            SuspendLayout();
            // 
            // ReceiverstextBox, CCtextBox, SubjecttextBox
            // 
            ReceiverstextBox.Dock = DockStyle.Fill;
            ReceiverstextBox.Name = "ReceiverstextBox";
            CCtextBox.Dock = DockStyle.Fill;
            CCtextBox.Name = "CCtextBox";
            SubjecttextBox.Dock = DockStyle.Fill;
            SubjecttextBox.Name = "SubjecttextBox";
            // 
            // BodytextBox
            // 
            BodytextBox.AcceptsReturn = true;
            BodytextBox.AcceptsTab = true;
            BodytextBox.Dock = DockStyle.Fill;
            BodytextBox.Multiline = true;
            BodytextBox.Name = "BodytextBox";
            BodytextBox.ScrollBars = ScrollBars.Both;
            BodytextBox.WordWrap = false;
            // 
            // FieldstableLayoutPanel
            // 
            FieldstableLayoutPanel.ColumnCount = 2;
            FieldstableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            FieldstableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            FieldstableLayoutPanel.RowCount = 4;
            FieldstableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            FieldstableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            FieldstableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            FieldstableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            FieldstableLayoutPanel.Dock = DockStyle.Fill;
            FieldstableLayoutPanel.Padding = new Padding(8);
            FieldstableLayoutPanel.Name = "FieldstableLayoutPanel";
            FieldstableLayoutPanel.Controls.Add(new Label { Text = "Destinatarios (separados por ;):", AutoSize = true, Anchor = AnchorStyles.Left });
            FieldstableLayoutPanel.Controls.Add(ReceiverstextBox);
            FieldstableLayoutPanel.Controls.Add(new Label { Text = "CC:", AutoSize = true, Anchor = AnchorStyles.Left });
            FieldstableLayoutPanel.Controls.Add(CCtextBox);
            FieldstableLayoutPanel.Controls.Add(new Label { Text = "Asunto:", AutoSize = true, Anchor = AnchorStyles.Left });
            FieldstableLayoutPanel.Controls.Add(SubjecttextBox);
            FieldstableLayoutPanel.Controls.Add(new Label { Text = "Cuerpo (HTML):", AutoSize = true, Anchor = AnchorStyles.Left | AnchorStyles.Top });
            FieldstableLayoutPanel.Controls.Add(BodytextBox);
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
            // xSZC160010
            // 
            CancelButton = CancelarsimpleButton;
            ClientSize = new System.Drawing.Size(640, 420);
            Controls.Add(FieldstableLayoutPanel);
            Controls.Add(ButtonsflowLayoutPanel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "xSZC160010";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Plantilla de correo";
            Load += xSZC160010_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
