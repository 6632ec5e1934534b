/*
 * Edits a Monitorear base de datos task. ShowTask fills the login fields from TaskInfo and seeds
 * the database list with only the stored name, so it shows as selected before any query. Consultar
 * replaces the list with the names the server returns for the entered login. ReadTask and
 * Consultar share ReadLogin, so both demand the same three fields. ReadTask also requires a
 * selected database before writing all four values back to TaskInfo.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ServerZeroCore.BusinessLayer;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZero.Forms.Tasks
{
    /// <summary>
    /// Editor of a "Monitorear base de datos" task: the SQL Server, its login and the database,
    /// which Consultar lists from the server with that login.
    /// </summary>
    public class MonitorDataBaseTaskForm : BaseForms.xDefaultTaskForm
    {
        private TextBox ServidortextBox;
        private TextBox UsuariotextBox;
        private TextBox ContrasenatextBox;
        private ComboBox BaseDeDatoscomboBox;
        private SimpleButton ConsultarsimpleButton;

        protected override eTipoTarea TaskType => eTipoTarea.MONITOREAR_BASE_DE_DATOS;

        public MonitorDataBaseTaskForm(CLS_Configuration_BAL ConfigurationBal) : base(ConfigurationBal)
        {
            InitializeComponent();
        }

        protected override void ShowTask()
        {
            ServidortextBox.Text = TaskInfo.Server;
            UsuariotextBox.Text = TaskInfo.User;
            ContrasenatextBox.Text = TaskInfo.Password;
            if (!string.IsNullOrWhiteSpace(TaskInfo.DataBase))
            {
                // Items.Add returns the new index, so the stored name becomes the only item and is
                // selected. An empty stored name leaves the list empty with nothing selected.
                BaseDeDatoscomboBox.SelectedIndex = BaseDeDatoscomboBox.Items.Add(TaskInfo.DataBase);
            }
        }

        protected override string ReadTask()
        {
            string Message = ReadLogin();
            if (Message != null)
            {
                return Message;
            }
            if (BaseDeDatoscomboBox.SelectedItem == null)
            {
                return "No ha seleccionado una base de datos.";
            }
            // Server and user are stored trimmed, the same values Consultar queries with. The
            // password is kept exactly as typed, spaces included.
            TaskInfo.Server = ServidortextBox.Text.Trim();
            TaskInfo.User = UsuariotextBox.Text.Trim();
            TaskInfo.Password = ContrasenatextBox.Text;
            TaskInfo.DataBase = BaseDeDatoscomboBox.SelectedItem.ToString();
            return null;
        }

        /// <summary>
        /// The message of the first empty field among server, user and password, or null.
        /// </summary>
        private string ReadLogin()
        {
            // Checked in the order the fields appear on the form, so with all three empty only the
            // server message is returned.
            if (string.IsNullOrWhiteSpace(ServidortextBox.Text))
            {
                return "No se recibió el servidor.";
            }
            if (string.IsNullOrWhiteSpace(UsuariotextBox.Text))
            {
                return "No se recibió el usuario.";
            }
            if (string.IsNullOrWhiteSpace(ContrasenatextBox.Text))
            {
                return "No se recibió la contraseña.";
            }
            return null;
        }

        private void ConsultarsimpleButton_Click(object sender, EventArgs e)
        {
            // The wait cursor is set before the try so the finally restores it on every path,
            // including the early return for a missing login field.
            Cursor = Cursors.WaitCursor;
            try
            {
                string Message = ReadLogin();
                if (Message != null)
                {
                    MessageBox.Show(Message, "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Each row's NAME column becomes one list item, in the order the table returns
                // them.
                DataTable DataBases = CLS_SqlConnection_BAL.GetDataBases(ServidortextBox.Text.Trim(), UsuariotextBox.Text.Trim(), ContrasenatextBox.Text);
                // The chosen database stays chosen when the server still lists it.
                object Selected = BaseDeDatoscomboBox.SelectedItem;
                BaseDeDatoscomboBox.Items.Clear();
                foreach (DataRow Row in DataBases.Rows)
                {
                    BaseDeDatoscomboBox.Items.Add(Row["NAME"].ToString());
                }
                // IndexOf compares strings by value, so a name kept from ShowTask or an earlier
                // query stays selected when the server lists it again. For example, with 'Ventas'
                // chosen and the server returning 'master' and 'Ventas', index 1 is selected,
                // while a name no longer listed gives -1 and clears the selection.
                BaseDeDatoscomboBox.SelectedIndex = Selected == null ? -1 : BaseDeDatoscomboBox.Items.IndexOf(Selected);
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

        private void InitializeComponent()
        {
            ServidortextBox = new TextBox();
            UsuariotextBox = new TextBox();
            ContrasenatextBox = new TextBox();
            BaseDeDatoscomboBox = new ComboBox();
            ConsultarsimpleButton = new SimpleButton();
            Panel BaseDeDatospanel = new Panel();
            SuspendLayout();
            // 
            // ServidortextBox
            // 
            ServidortextBox.Name = "ServidortextBox";
            // Centred in its row like its label, so both stay in line when the last row takes
            // the form's spare height.
            AddField("Servidor:", ServidortextBox).Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // 
            // UsuariotextBox
            // 
            UsuariotextBox.Name = "UsuariotextBox";
            AddField("Usuario:", UsuariotextBox).Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // 
            // ContrasenatextBox
            // 
            ContrasenatextBox.Name = "ContrasenatextBox";
            ContrasenatextBox.UseSystemPasswordChar = true;
            AddField("Contraseña:", ContrasenatextBox).Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // 
            // BaseDeDatoscomboBox
            // 
            BaseDeDatoscomboBox.Dock = DockStyle.Fill;
            BaseDeDatoscomboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            BaseDeDatoscomboBox.Name = "BaseDeDatoscomboBox";
            // 
            // ConsultarsimpleButton
            // 
            ConsultarsimpleButton.Dock = DockStyle.Right;
            ConsultarsimpleButton.Name = "ConsultarsimpleButton";
            ConsultarsimpleButton.Text = "Consultar";
            ConsultarsimpleButton.Width = 80;
            ConsultarsimpleButton.Click += ConsultarsimpleButton_Click;
            // 
            // BaseDeDatospanel
            // 
            BaseDeDatospanel.Height = ConsultarsimpleButton.Height;
            BaseDeDatospanel.Controls.Add(BaseDeDatoscomboBox);
            BaseDeDatospanel.Controls.Add(ConsultarsimpleButton);
            AddField("Base de datos:", BaseDeDatospanel).Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // 
            // MonitorDataBaseTaskForm
            // 
            ClientSize = new System.Drawing.Size(480, 198);
            Name = "MonitorDataBaseTaskForm";
            Text = "Monitorear base de datos";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
