/*
 * A modal picker that fills a list view from the shared task-type combo items and images, each
 * item tagged with its eTipoTarea value. Aceptar checks that an item is selected, copies its tag
 * into TaskTypeSelected and closes with OK; a double click on a selected item and the Enter key
 * both go through that same handler, while Cancelar and Escape close with Cancel.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using static ServerZeroCore.Global.Enumeradores;
using Funciones = ServerZero.Global.Funciones;

namespace ServerZero.Forms
{
    /// <summary>
    /// Lists the eight task types with their icons; Aceptar, or a double click on a type, closes
    /// with OK and leaves the chosen type in TaskTypeSelected.
    /// </summary>
    public class TaskTypeSelectorForm : Form
    {
        /// <summary>
        /// The type chosen when the dialog closes with OK.
        /// </summary>
        public eTipoTarea TaskTypeSelected { get; set; }

        /// <summary>
        /// Owns the image list created in InitializeComponent, so Dispose releases it together with
        /// the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ListView TaskTypeslistView;
        private ImageList TaskTypesimageList;
        private SimpleButton AceptarsimpleButton;
        private SimpleButton CancelarsimpleButton;

        public TaskTypeSelectorForm()
        {
            // An exception while filling the list is shown, and the form still opens with whatever
            // items were added before it.
            try
            {
                InitializeComponent();
                // The item's ImageIndex points into the same order of images.
                TaskTypesimageList.Images.AddRange(Funciones.GetTaskTypesImages().Images.ToArray());
                foreach (ImageComboBoxItem Item in Funciones.GetTaskTypesImageComboBoxItem())
                {
                    // Convert.ToInt32 turns the item's boxed value into the enum's number, and the
                    // Tag keeps the enum itself so Aceptar can unbox it directly.
                    TaskTypeslistView.Items.Add(new ListViewItem(Item.Description, Item.ImageIndex) { Tag = (eTipoTarea)Convert.ToInt32(Item.Value) });
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("TaskTypeSelectorForm: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void AceptarsimpleButton_Click(object sender, EventArgs e)
        {
            try
            {
                // MultiSelect is off, so at most one item can be selected and index 0 is that
                // item.
                if (TaskTypeslistView.SelectedItems.Count == 0)
                {
                    MessageBox.Show("No ha seleccionado un tipo de tarea.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                TaskTypeSelected = (eTipoTarea)TaskTypeslistView.SelectedItems[0].Tag;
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

        private void TaskTypeslistView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (TaskTypeslistView.SelectedItems.Count > 0)
                {
                    // Going through the button keeps validation and closing in one place; a double
                    // click with nothing selected does nothing.
                    AceptarsimpleButton.PerformClick();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("TaskTypeslistView_DoubleClick: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            TaskTypeslistView = new ListView();
            TaskTypesimageList = new ImageList(components);
            AceptarsimpleButton = new SimpleButton();
            CancelarsimpleButton = new SimpleButton();
            FlowLayoutPanel ButtonsflowLayoutPanel = new FlowLayoutPanel();
            SuspendLayout();
            // 
            // TaskTypesimageList
            // 
            TaskTypesimageList.ColorDepth = ColorDepth.Depth32Bit;
            TaskTypesimageList.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // TaskTypeslistView
            // 
            TaskTypeslistView.Dock = DockStyle.Fill;
            TaskTypeslistView.FullRowSelect = true;
            TaskTypeslistView.HeaderStyle = ColumnHeaderStyle.None;
            TaskTypeslistView.HideSelection = false;
            TaskTypeslistView.MultiSelect = false;
            TaskTypeslistView.Name = "TaskTypeslistView";
            TaskTypeslistView.SmallImageList = TaskTypesimageList;
            TaskTypeslistView.View = View.Details;
            TaskTypeslistView.Columns.Add("Tipo de tarea", 260);
            TaskTypeslistView.DoubleClick += TaskTypeslistView_DoubleClick;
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
            ButtonsflowLayoutPanel.Dock = DockStyle.Bottom;
            ButtonsflowLayoutPanel.FlowDirection = FlowDirection.RightToLeft;
            ButtonsflowLayoutPanel.AutoSize = true;
            ButtonsflowLayoutPanel.Controls.Add(CancelarsimpleButton);
            ButtonsflowLayoutPanel.Controls.Add(AceptarsimpleButton);
            // 
            // TaskTypeSelectorForm
            // 
            AcceptButton = AceptarsimpleButton;
            CancelButton = CancelarsimpleButton;
            ClientSize = new System.Drawing.Size(300, 230);
            Controls.Add(TaskTypeslistView);
            Controls.Add(ButtonsflowLayoutPanel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TaskTypeSelectorForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Tipo de tarea";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
