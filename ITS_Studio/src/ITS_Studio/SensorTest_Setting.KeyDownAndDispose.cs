using TalvaVan;
using ITS_Studio.AllForms.SensorTest;
using System;
using System.Windows.Forms;

namespace ITS_Studio
{
    public partial class SensorTest_Setting : Form
    {
        private void SensorTest_Setting_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Alt is checked, so Alt+Z also matches with Ctrl or Shift held.
            if (e.KeyCode == Keys.Z && e.Alt)
            {
                string useID = Environment.UserDomainName;
                if (useID != "CORPDOMAIN")
                    return; //only internal domain users can do it 

                //Show the Hide Profile setting GUI
                SensorTest_ProfileHideParams frm = new SensorTest_ProfileHideParams(((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).LocalVariable.VarSenTest_Multi.strProfileAbsolutePath);
                frm.ShowDialog();
                // Every result except Cancel, including None, reloads the profile.
                if (frm.ReturnDialogResult != DialogResult.Cancel)
                {
                    //Reload profiles after hide profile parameter
                    ((CtrlILIDevice_Base)UI_GBV.mDev[m_iSelectedDev]).m_GBV._SensorTestTool_.ResetAllTestContains(CommonExt.enReadFrom.File);
                    // The tree is rebuilt after the reset so it lists the reloaded profile tests.
                    Initial_treeView(CommonExt.TestItemNameDefine.enOpenTest);
                }
            }
        }

        #region Clean up any resources being used.--------------------------------------------------
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param> 
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer added no components, and base.Dispose runs in
            // every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion---------------------------------------------------------------------------------
    }
}
