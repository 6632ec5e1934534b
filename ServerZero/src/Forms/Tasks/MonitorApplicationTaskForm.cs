using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ServerZeroCore.BusinessLayer;
using ServerZeroCore.EntityObjects;
using static ServerZeroCore.Global.Enumeradores;

namespace ServerZero.Forms.Tasks
{
    /// <summary>
    /// Editor of a "Monitorear aplicación" task: AppId is picked among the applications that have
    /// registered with the service (CONFIG/NASAAPPS).
    /// </summary>
    public class MonitorApplicationTaskForm : BaseForms.xDefaultTaskForm
    {
        private ComboBox AplicacioncomboBox;

        protected override eTipoTarea TaskType => eTipoTarea.MONITOREAR_APLICACION;

        public MonitorApplicationTaskForm(CLS_Configuration_BAL ConfigurationBal) : base(ConfigurationBal)
        {
            try
            {
                InitializeComponent();
                // Each item is Id → "Module - Name"; the Id is what the task stores.
                foreach (CLS_LorvavexApplication_Info App in CLS_LorvavexApplication_BAL.LoadLorvavexApplications())
                {
                    AplicacioncomboBox.Items.Add(new KeyValuePair<string, string>(App.Id, string.Format("{0} - {1}", App.Module, App.Name)));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("MonitorApplicationTaskForm: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected override void ShowTask()
        {
            if (string.IsNullOrWhiteSpace(TaskInfo.AppId))
            {
                return;
            }
            foreach (KeyValuePair<string, string> Item in AplicacioncomboBox.Items)
            {
                if (Item.Key == TaskInfo.AppId)
                {
                    AplicacioncomboBox.SelectedItem = Item;
                    return;
                }
            }
            // An application that is no longer registered is still shown, so saving keeps it.
            AplicacioncomboBox.SelectedIndex = AplicacioncomboBox.Items.Add(new KeyValuePair<string, string>(TaskInfo.AppId, string.Format("{0} (no registrada)", TaskInfo.AppId)));
        }

        protected override string ReadTask()
        {
            if (AplicacioncomboBox.SelectedItem == null)
            {
                return "No ha seleccionado una aplicación.";
            }
            TaskInfo.AppId = ((KeyValuePair<string, string>)AplicacioncomboBox.SelectedItem).Key;
            return null;
        }

        private void InitializeComponent()
        {
            AplicacioncomboBox = new ComboBox();
            SuspendLayout();
            // 
            // AplicacioncomboBox
            // 
            AplicacioncomboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            AplicacioncomboBox.DisplayMember = "Value";
            AplicacioncomboBox.Name = "AplicacioncomboBox";
            // Centred in its row like its label, so both stay in line when the last row takes
            // the form's spare height.
            AddField("Aplicación:", AplicacioncomboBox).Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // 
            // MonitorApplicationTaskForm
            // 
            ClientSize = new System.Drawing.Size(480, 118);
            Name = "MonitorApplicationTaskForm";
            Text = "Monitorear aplicación";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
