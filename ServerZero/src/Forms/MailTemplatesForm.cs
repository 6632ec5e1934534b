/*
 * Shows the EmailTemplate table of a shared configuration object in a read-only grid and sends
 * each ribbon command to a dialog or a delete call on that same object. The constructor stores the
 * configuration object, and Load binds the grid to its EmailTemplate table. The add, edit and
 * outgoing-account handlers each build a dialog around that object and show it modally. Edit and
 * delete read the selected row's Key value and pass it to the configuration object, and a double
 * click on a row is forwarded to the edit button. Each handler catches its own exceptions and
 * shows them in a message box prefixed with the handler's name.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using ServerZero.Forms.BaseForms;
using ServerZeroCore.BusinessLayer;

namespace ServerZero.Forms
{
    /// <summary>
    /// Lists the e-mail templates held in the shared configuration and opens the add, edit, delete
    /// and outgoing-account dialogs for them. Every ribbon handler is guarded by bEnableEvents, so
    /// only one of them runs at a time.
    /// </summary>
    public class MailTemplatesForm : xDefaulForm
    {
        /// <summary>
        /// Passed unchanged to both dialog types and used for the template lookup and delete, so
        /// every action on this form works on one configuration instance.
        /// </summary>
        private readonly CLS_Configuration_BAL ConfigurationBal;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private BarButtonItem AgregarbarButtonItem;
        private BarButtonItem EditarbarButtonItem;
        private BarButtonItem EliminarbarButtonItem;
        private BarButtonItem ConfigbarButtonItem;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
        private GridControl EmailgridControl;
        private GridView EmailgridView;
        private DevExpress.XtraGrid.Columns.GridColumn ClavegridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn ReceptoresgridColumn;
        private DevExpress.XtraGrid.Columns.GridColumn AsuntogridColumn;

        /// <summary>
        /// Exceptions are not rethrown: the error is shown, Close is called from inside the
        /// constructor, and the constructor still returns an instance to the caller.
        /// </summary>
        public MailTemplatesForm(CLS_Configuration_BAL ConfigurationBal)
        {
            try
            {
                InitializeComponent();
                // Must follow InitializeComponent, which is what sets Name to "MailTemplatesForm".
                FormNamebarStaticItem.Caption = Name;
                // Assigned after InitializeComponent, so if that call throws, the field stays
                // null.
                this.ConfigurationBal = ConfigurationBal;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("MailTemplatesForm: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Close();
            }
        }

        /// <summary>
        /// Binding happens here rather than in the constructor, so the table is attached only when
        /// the form is about to be displayed for the first time.
        /// </summary>
        private void MailTemplatesForm_Load(object sender, EventArgs e)
        {
            // The grid is bound straight to this table and nothing rebinds it later, so the grid
            // only shows changes made to this same table.
            EmailgridControl.DataSource = ConfigurationBal.Configuration.EmailTemplate;
        }

        /// <summary>
        /// Opens the same xSZC160010 dialog as Editar but leaves MailTemplateInfo unset, which is
        /// the only difference between the two uses.
        /// </summary>
        private void AgregarbarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // When the flag is false the click is dropped, not queued, so a click during another
            // handler's dialog has no later effect.
            if (bEnableEvents)
            {
                // Cleared before the try, so the finally restores it on every path, including the
                // early return when no row is selected.
                bEnableEvents = false;
                try
                {
                    // The using block disposes the dialog once ShowDialog returns. The dialog
                    // result is never read, so every way of closing it ends the handler the same
                    // way.
                    using (var Form = new xSZC160010(ConfigurationBal))
                    {
                        Form.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("AgregarbarButtonItem_ItemClick: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        private void EditarbarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    var Row = ServerZero.Global.Funciones.GetSelectedRow(EmailgridView);
                    if (Row == null)
                    {
                        MessageBox.Show("No ha seleccionado una plantilla de correo.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // The dialog is constructed before the template lookup, so if
                    // GetEntityEmailTemplate throws, the using block still disposes it and the
                    // catch below reports the error.
                    using (var Form = new xSZC160010(ConfigurationBal))
                    {
                        // "Key" must match the FieldName of ClavegridColumn.
                        Form.MailTemplateInfo = ConfigurationBal.GetEntityEmailTemplate(Row["Key"].ToString());
                        Form.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("EditarbarButtonItem_ItemClick: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        /// <summary>
        /// Unlike the other commands, delete opens no dialog and acts directly on ConfigurationBal,
        /// using the selected row's Key value.
        /// </summary>
        private void EliminarbarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    var Row = ServerZero.Global.Funciones.GetSelectedRow(EmailgridView);
                    if (Row == null)
                    {
                        MessageBox.Show("No ha seleccionado una plantilla de correo.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // Nothing is deleted unless the user answers Yes. The prompt shows the key
                    // being removed.
                    if (MessageBox.Show(string.Format("¿Eliminar la plantilla de correo con la clave <{0}>?", Row["Key"].ToString()), "Información", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        // Any exception from the delete is reported by the catch below, and the
                        // finally still turns bEnableEvents back on.
                        ConfigurationBal.DeleteEmailTemplate(Row["Key"].ToString());
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("EliminarbarButtonItem_ItemClick: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        /// <summary>
        /// Edits the outgoing-mail account rather than a template, using a different dialog,
        /// xSZC150010, which also receives the shared ConfigurationBal.
        /// </summary>
        private void ConfigbarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (bEnableEvents)
            {
                bEnableEvents = false;
                try
                {
                    // The null checks below run after this constructor call, so they guard only
                    // the row lookup and not the construction of the dialog.
                    using (var Form = new xSZC150010(ConfigurationBal))
                    {
                        // Only the first EmailConfig row is used. With no rows, the dialog opens
                        // without EmailConfigInfo set.
                        if (ConfigurationBal != null && ConfigurationBal.Configuration != null && ConfigurationBal.Configuration.EmailConfig != null && ConfigurationBal.Configuration.EmailConfig.Rows.Count > 0)
                        {
                            // The "as" cast yields null if the row is not an EmailConfigRow.
                            Form.EmailConfigInfo = ConfigurationBal.GetEntityEmailConfig(ConfigurationBal.Configuration.EmailConfig.Rows[0] as ServerZeroCore.DS_Configuration.EmailConfigRow);
                        }
                        Form.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("ConfigbarButtonItem_ItemClick: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                finally
                {
                    bEnableEvents = true;
                }
            }
        }

        /// <summary>
        /// The wait cursor stays set on this form for the whole call, including whatever the Editar
        /// handler does when PerformClick raises its click.
        /// </summary>
        private void EmailgridView_DoubleClick(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // A double click only opens the editor when IsRow reports a row; otherwise nothing
                // happens.
                if (ServerZero.Global.Funciones.IsRow(EmailgridView))
                {
                    // Goes through the Editar handler, so its bEnableEvents guard and no-selection
                    // message still apply.
                    EditarbarButtonItem.PerformClick();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("EmailgridView_DoubleClick: {0}", ex.Message), "Información", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // Restored in finally, so the wait cursor never stays on after an error.
                Cursor = Cursors.Default;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it can be null here.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Called whether or not disposing is true, so the base form always gets its own
            // Dispose pass.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gives the four ribbon buttons Ids 1 to 4 under MaxItemId 5 and wires each one to its
        /// handler. Binds the three grid columns to the Key, Subject and Receivers fields, and
        /// makes the view non-editable and read-only so rows can only be selected, not changed in
        /// place.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MailTemplatesForm));
            var agregarSuperToolTip = new DevExpress.Utils.SuperToolTip();
            var agregarTitleItem = new DevExpress.Utils.ToolTipTitleItem();
            var agregarToolTipItem = new DevExpress.Utils.ToolTipItem();
            var agregarFooterItem = new DevExpress.Utils.ToolTipTitleItem();
            var editarSuperToolTip = new DevExpress.Utils.SuperToolTip();
            var editarTitleItem = new DevExpress.Utils.ToolTipTitleItem();
            var editarToolTipItem = new DevExpress.Utils.ToolTipItem();
            var editarFooterItem = new DevExpress.Utils.ToolTipTitleItem();
            var eliminarSuperToolTip = new DevExpress.Utils.SuperToolTip();
            var eliminarTitleItem = new DevExpress.Utils.ToolTipTitleItem();
            var eliminarToolTipItem = new DevExpress.Utils.ToolTipItem();
            var eliminarFooterItem = new DevExpress.Utils.ToolTipTitleItem();
            var configSuperToolTip = new DevExpress.Utils.SuperToolTip();
            var configTitleItem = new DevExpress.Utils.ToolTipTitleItem();
            var configToolTipItem = new DevExpress.Utils.ToolTipItem();
            var configFooterItem = new DevExpress.Utils.ToolTipTitleItem();
            AgregarbarButtonItem = new BarButtonItem();
            EditarbarButtonItem = new BarButtonItem();
            EliminarbarButtonItem = new BarButtonItem();
            ConfigbarButtonItem = new BarButtonItem();
            ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            EmailgridControl = new GridControl();
            EmailgridView = new GridView();
            ClavegridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            AsuntogridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            ReceptoresgridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)ribbonControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmailgridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)EmailgridView).BeginInit();
            SuspendLayout();
            // 
            // ribbonControl1
            // 
            ribbonControl1.ExpandCollapseItem.Id = 0;
            ribbonControl1.Items.AddRange(new BarItem[] { AgregarbarButtonItem, EditarbarButtonItem, EliminarbarButtonItem, ConfigbarButtonItem });
            ribbonControl1.MaxItemId = 5;
            ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] { ribbonPage1 });
            ribbonControl1.Size = new System.Drawing.Size(800, 116);
            ribbonControl1.Toolbar.ShowCustomizeItem = false;
            // 
            // AgregarbarButtonItem
            // 
            AgregarbarButtonItem.Caption = "Agregar";
            AgregarbarButtonItem.Id = 1;
            AgregarbarButtonItem.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("AgregarbarButtonItem.ImageOptions.Image");
            AgregarbarButtonItem.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("AgregarbarButtonItem.ImageOptions.LargeImage");
            AgregarbarButtonItem.Name = "AgregarbarButtonItem";
            agregarTitleItem.Text = "Agregar";
            agregarToolTipItem.LeftIndent = 6;
            agregarToolTipItem.Text = "Agrega una plantilla de correo.";
            agregarFooterItem.LeftIndent = 6;
            agregarFooterItem.Text = "Northwind";
            agregarSuperToolTip.Items.Add(agregarTitleItem);
            agregarSuperToolTip.Items.Add(agregarToolTipItem);
            agregarSuperToolTip.Items.Add(agregarFooterItem);
            AgregarbarButtonItem.SuperTip = agregarSuperToolTip;
            AgregarbarButtonItem.ItemClick += new ItemClickEventHandler(AgregarbarButtonItem_ItemClick);
            // 
            // EditarbarButtonItem
            // 
            EditarbarButtonItem.Caption = "Editar";
            EditarbarButtonItem.Id = 2;
            EditarbarButtonItem.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("EditarbarButtonItem.ImageOptions.Image");
            EditarbarButtonItem.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("EditarbarButtonItem.ImageOptions.LargeImage");
            EditarbarButtonItem.Name = "EditarbarButtonItem";
            editarTitleItem.Text = "Editar";
            editarToolTipItem.LeftIndent = 6;
            editarToolTipItem.Text = "Modifica la plantilla de correo seleccionada.";
            editarFooterItem.LeftIndent = 6;
            editarFooterItem.Text = "Northwind";
            editarSuperToolTip.Items.Add(editarTitleItem);
            editarSuperToolTip.Items.Add(editarToolTipItem);
            editarSuperToolTip.Items.Add(editarFooterItem);
            EditarbarButtonItem.SuperTip = editarSuperToolTip;
            EditarbarButtonItem.ItemClick += new ItemClickEventHandler(EditarbarButtonItem_ItemClick);
            // 
            // EliminarbarButtonItem
            // 
            EliminarbarButtonItem.Caption = "Eliminar";
            EliminarbarButtonItem.Id = 3;
            EliminarbarButtonItem.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("EliminarbarButtonItem.ImageOptions.Image");
            EliminarbarButtonItem.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("EliminarbarButtonItem.ImageOptions.LargeImage");
            EliminarbarButtonItem.Name = "EliminarbarButtonItem";
            eliminarTitleItem.Text = "Eliminar";
            eliminarToolTipItem.LeftIndent = 6;
            eliminarToolTipItem.Text = "Elimina la plantilla de correo seleccionada.";
            eliminarFooterItem.LeftIndent = 6;
            eliminarFooterItem.Text = "Northwind";
            eliminarSuperToolTip.Items.Add(eliminarTitleItem);
            eliminarSuperToolTip.Items.Add(eliminarToolTipItem);
            eliminarSuperToolTip.Items.Add(eliminarFooterItem);
            EliminarbarButtonItem.SuperTip = eliminarSuperToolTip;
            EliminarbarButtonItem.ItemClick += new ItemClickEventHandler(EliminarbarButtonItem_ItemClick);
            // 
            // ConfigbarButtonItem
            // 
            ConfigbarButtonItem.Caption = "Configurar correo de salida";
            ConfigbarButtonItem.Id = 4;
            ConfigbarButtonItem.ImageOptions.Image = (System.Drawing.Image)resources.GetObject("ConfigbarButtonItem.ImageOptions.Image");
            ConfigbarButtonItem.ImageOptions.LargeImage = (System.Drawing.Image)resources.GetObject("ConfigbarButtonItem.ImageOptions.LargeImage");
            ConfigbarButtonItem.Name = "ConfigbarButtonItem";
            configTitleItem.Text = "Configurar correo de salida";
            configToolTipItem.LeftIndent = 6;
            configToolTipItem.Text = "Configuración de correo que servirá como emisor, sin esta configuración no es posible el envío de correos.";
            configFooterItem.LeftIndent = 6;
            configFooterItem.Text = "Northwind";
            configSuperToolTip.Items.Add(configTitleItem);
            configSuperToolTip.Items.Add(configToolTipItem);
            configSuperToolTip.Items.Add(configFooterItem);
            ConfigbarButtonItem.SuperTip = configSuperToolTip;
            ConfigbarButtonItem.ItemClick += new ItemClickEventHandler(ConfigbarButtonItem_ItemClick);
            // 
            // ribbonPage1
            // 
            ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { ribbonPageGroup1, ribbonPageGroup2 });
            ribbonPage1.Name = "ribbonPage1";
            ribbonPage1.Text = "Opciones";
            // 
            // ribbonPageGroup1
            // 
            ribbonPageGroup1.ItemLinks.Add(AgregarbarButtonItem);
            ribbonPageGroup1.ItemLinks.Add(EditarbarButtonItem);
            ribbonPageGroup1.ItemLinks.Add(EliminarbarButtonItem);
            ribbonPageGroup1.Name = "ribbonPageGroup1";
            ribbonPageGroup1.Text = "Plantillas de correo";
            // 
            // ribbonPageGroup2
            // 
            ribbonPageGroup2.ItemLinks.Add(ConfigbarButtonItem);
            ribbonPageGroup2.Name = "ribbonPageGroup2";
            ribbonPageGroup2.Text = "Configuración";
            // 
            // EmailgridControl
            // 
            EmailgridControl.Dock = DockStyle.Fill;
            EmailgridControl.Location = new System.Drawing.Point(0, 116);
            EmailgridControl.MainView = EmailgridView;
            EmailgridControl.MenuManager = ribbonControl1;
            EmailgridControl.Name = "EmailgridControl";
            EmailgridControl.Size = new System.Drawing.Size(800, 307);
            EmailgridControl.TabIndex = 1;
            EmailgridControl.ViewCollection.AddRange(new BaseView[] { EmailgridView });
            // 
            // EmailgridView
            // 
            EmailgridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { ClavegridColumn, AsuntogridColumn, ReceptoresgridColumn });
            EmailgridView.GridControl = EmailgridControl;
            EmailgridView.Name = "EmailgridView";
            EmailgridView.OptionsBehavior.Editable = false;
            EmailgridView.OptionsBehavior.ReadOnly = true;
            EmailgridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            EmailgridView.OptionsView.ShowDetailButtons = false;
            EmailgridView.OptionsView.ShowFooter = true;
            EmailgridView.OptionsView.ShowGroupPanel = false;
            EmailgridView.OptionsView.ShowViewCaption = true;
            EmailgridView.ViewCaption = "Plantillas de correo";
            EmailgridView.DoubleClick += new EventHandler(EmailgridView_DoubleClick);
            // 
            // ClavegridColumn
            // 
            ClavegridColumn.Caption = "Clave";
            ClavegridColumn.FieldName = "Key";
            ClavegridColumn.Name = "ClavegridColumn";
            ClavegridColumn.Visible = true;
            ClavegridColumn.VisibleIndex = 0;
            ClavegridColumn.Width = 383;
            // 
            // AsuntogridColumn
            // 
            AsuntogridColumn.Caption = "Asunto";
            AsuntogridColumn.FieldName = "Subject";
            AsuntogridColumn.Name = "AsuntogridColumn";
            AsuntogridColumn.Visible = true;
            AsuntogridColumn.VisibleIndex = 1;
            AsuntogridColumn.Width = 745;
            // 
            // ReceptoresgridColumn
            // 
            ReceptoresgridColumn.Caption = "Receptores";
            ReceptoresgridColumn.FieldName = "Receivers";
            ReceptoresgridColumn.Name = "ReceptoresgridColumn";
            ReceptoresgridColumn.Visible = true;
            ReceptoresgridColumn.VisibleIndex = 2;
            ReceptoresgridColumn.Width = 494;
            // 
            // MailTemplatesForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(800, 450);
            Controls.Add(EmailgridControl);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MailTemplatesForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Correos";
            Load += new EventHandler(MailTemplatesForm_Load);
            Controls.SetChildIndex(ribbonControl1, 0);
            Controls.SetChildIndex(EmailgridControl, 0);
            ((System.ComponentModel.ISupportInitialize)ribbonControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmailgridControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)EmailgridView).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
