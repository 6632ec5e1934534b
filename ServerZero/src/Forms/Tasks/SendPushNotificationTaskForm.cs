/*
 * Edits a send-push-notification task. ShowTask copies every TaskInfo field into its control.
 * ReadTask normalises the receivers list, checks the required fields, then writes every control
 * back and returns null, or else the first failing message. The radio group's index decides
 * whether a receivers list is needed at all.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ServerZeroCore.BusinessLayer;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZero.Forms.Tasks
{
    /// <summary>
    /// Editor of a task that sends a push notification: the service's credentials, the
    /// notification's texts and its receivers (users, a project and priority, or device tokens).
    /// </summary>
    public class SendPushNotificationTaskForm : BaseForms.xDefaultTaskForm
    {
        private TextBox AuthorizationtextBox;
        private TextBox AppIdtextBox;
        private TextBox TitletextBox;
        private TextBox MessagetextBox;
        private TextBox DescriptiontextBox;
        private TextBox ParameterstextBox;
        private RadioGroup IndexradioGroup;
        private TextBox UsertextBox;
        private SpinEdit ProjectIdspinEdit;
        private SpinEdit PriorityspinEdit;

        protected override eTipoTarea TaskType => eTipoTarea.ENVIAR_NOTIFICACION_PUSH;

        public SendPushNotificationTaskForm(CLS_Configuration_BAL ConfigurationBal) : base(ConfigurationBal)
        {
            InitializeComponent();
        }

        protected override void ShowTask()
        {
            AuthorizationtextBox.Text = TaskInfo.Authorization;
            AppIdtextBox.Text = TaskInfo.AppId;
            TitletextBox.Text = TaskInfo.Title;
            MessagetextBox.Text = TaskInfo.Message;
            DescriptiontextBox.Text = TaskInfo.Description;
            ParameterstextBox.Text = TaskInfo.Parameters;
            IndexradioGroup.SelectedIndex = TaskInfo.Index;
            // A null list becomes one empty line. ReadTask joins stored receivers with NewLine, so
            // splitting on it restores one receiver per line.
            UsertextBox.Lines = (TaskInfo.User ?? string.Empty).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            ProjectIdspinEdit.Value = TaskInfo.ProjectId;
            PriorityspinEdit.Value = TaskInfo.Priority;
        }

        protected override string ReadTask()
        {
            // One user or device token a line, as the service splits them.
            string Users = string.Join(Environment.NewLine, UsertextBox.Lines.Select(l => l.Trim()).Where(l => l.Length > 0));
            // Users is built before any check so the receivers test below sees lines already
            // trimmed, with blank ones dropped. For example, '  ana ', '' and 'luis' become 'ana'
            // and 'luis' joined by NewLine.
            if (string.IsNullOrWhiteSpace(AuthorizationtextBox.Text))
            {
                return "No se recibió la autorización.";
            }
            if (string.IsNullOrWhiteSpace(AppIdtextBox.Text))
            {
                return "No se recibió el id de la aplicación.";
            }
            if (string.IsNullOrWhiteSpace(MessagetextBox.Text))
            {
                return "No se recibió el mensaje.";
            }
            // Index 1, project and priority, needs no receivers. Indexes 0 and 2 need at least one
            // non-blank line.
            if (IndexradioGroup.SelectedIndex != 1 && Users.Length == 0)
            {
                return "No se recibieron los usuarios o tokens de dispositivo.";
            }

            TaskInfo.Authorization = AuthorizationtextBox.Text.Trim();
            TaskInfo.AppId = AppIdtextBox.Text.Trim();
            TaskInfo.Title = TitletextBox.Text;
            TaskInfo.Message = MessagetextBox.Text;
            TaskInfo.Description = DescriptiontextBox.Text;
            TaskInfo.Parameters = ParameterstextBox.Text;
            // The index is stored as the selection's position, 0 to 2 in the order the radio items
            // were added.
            TaskInfo.Index = IndexradioGroup.SelectedIndex;
            TaskInfo.User = Users;
            // The editors' decimal values are cast to int, which drops any fractional part.
            // IsFloatValue is off on both editors, so they take whole numbers.
            TaskInfo.ProjectId = (int)ProjectIdspinEdit.Value;
            TaskInfo.Priority = (int)PriorityspinEdit.Value;
            return null;
        }

        private void InitializeComponent()
        {
            AuthorizationtextBox = new TextBox();
            AppIdtextBox = new TextBox();
            TitletextBox = new TextBox();
            MessagetextBox = new TextBox();
            DescriptiontextBox = new TextBox();
            ParameterstextBox = new TextBox();
            IndexradioGroup = new RadioGroup();
            UsertextBox = new TextBox();
            ProjectIdspinEdit = new SpinEdit();
            PriorityspinEdit = new SpinEdit();
            SuspendLayout();
            // 
            // AuthorizationtextBox
            // 
            AuthorizationtextBox.Name = "AuthorizationtextBox";
            AddField("Autorización:", AuthorizationtextBox);
            // 
            // AppIdtextBox
            // 
            AppIdtextBox.Name = "AppIdtextBox";
            AddField("Id de la aplicación:", AppIdtextBox);
            // 
            // TitletextBox
            // 
            TitletextBox.Name = "TitletextBox";
            AddField("Título:", TitletextBox);
            // 
            // MessagetextBox
            // 
            MessagetextBox.Name = "MessagetextBox";
            AddField("Mensaje:", MessagetextBox);
            // 
            // DescriptiontextBox
            // 
            DescriptiontextBox.Name = "DescriptiontextBox";
            AddField("Detalle:", DescriptiontextBox);
            // 
            // ParameterstextBox
            // 
            ParameterstextBox.Name = "ParameterstextBox";
            AddField("Prioridad (texto):", ParameterstextBox);
            // 
            // IndexradioGroup
            // 
            IndexradioGroup.Height = 72;
            IndexradioGroup.Name = "IndexradioGroup";
            IndexradioGroup.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(0, "Usuarios"),
                new RadioGroupItem(1, "Proyecto y prioridad"),
                new RadioGroupItem(2, "Tokens de dispositivo")});
            IndexradioGroup.SelectedIndex = 0;
            AddField("Enviar a:", IndexradioGroup);
            // 
            // UsertextBox
            // 
            UsertextBox.Height = 70;
            UsertextBox.Multiline = true;
            UsertextBox.AcceptsReturn = true;
            UsertextBox.Name = "UsertextBox";
            UsertextBox.ScrollBars = ScrollBars.Vertical;
            AddField("Usuarios o tokens:", UsertextBox);
            // 
            // ProjectIdspinEdit
            // 
            ProjectIdspinEdit.Name = "ProjectIdspinEdit";
            ProjectIdspinEdit.Properties.IsFloatValue = false;
            AddField("Id del proyecto:", ProjectIdspinEdit);
            // 
            // PriorityspinEdit
            // 
            PriorityspinEdit.Name = "PriorityspinEdit";
            PriorityspinEdit.Properties.IsFloatValue = false;
            AddField("Prioridad:", PriorityspinEdit);
            // 
            // SendPushNotificationTaskForm
            // 
            ClientSize = new System.Drawing.Size(520, 434);
            Name = "SendPushNotificationTaskForm";
            Text = "Enviar notificación push";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
