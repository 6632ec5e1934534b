using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

namespace ServerZero.Forms.BaseForms
{
    /// <summary>
    /// Base of every window: the ribbon that the designers fill, the status bar that shows the
    /// form's name, and the flag that the handlers clear to ignore a second click while they run.
    /// </summary>
    public class xDefaulForm : Form
    {
        protected RibbonControl ribbonControl1;
        protected RibbonStatusBar ribbonStatusBar1;
        protected BarStaticItem FormNamebarStaticItem;
        protected bool bEnableEvents = true;

        public xDefaulForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            ribbonControl1 = new RibbonControl();
            ribbonStatusBar1 = new RibbonStatusBar();
            FormNamebarStaticItem = new BarStaticItem();
            ((ISupportInitialize)ribbonControl1).BeginInit();
            SuspendLayout();
            // 
            // ribbonControl1
            // 
            ribbonControl1.Items.Add(FormNamebarStaticItem);
            ribbonControl1.Name = "ribbonControl1";
            ribbonControl1.StatusBar = ribbonStatusBar1;
            // 
            // FormNamebarStaticItem
            // 
            FormNamebarStaticItem.Id = 0;
            FormNamebarStaticItem.Name = "FormNamebarStaticItem";
            // 
            // ribbonStatusBar1
            // 
            ribbonStatusBar1.ItemLinks.Add(FormNamebarStaticItem);
            ribbonStatusBar1.Name = "ribbonStatusBar1";
            ribbonStatusBar1.Ribbon = ribbonControl1;
            // 
            // xDefaulForm
            // 
            Controls.Add(ribbonStatusBar1);
            Controls.Add(ribbonControl1);
            Name = "xDefaulForm";
            ((ISupportInitialize)ribbonControl1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
