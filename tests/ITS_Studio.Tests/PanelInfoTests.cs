using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ITS_Studio.Tests.JobTests;

namespace ITS_Studio.Tests
{
    /// <summary>
    /// Load Panel Info against the touch-controller stand-in (touchdev.ini: 40 x 24).
    /// </summary>
    [Collection("ITS_Studio")]
    public class PanelInfoTests
    {
        [Fact]
        public void LoadPanelInfo_ProfileOfAnotherSize_IsRebuiltFromTheDevicesPanel()
        {
            string dir = Site.NewRunFolder();
            string profile = dir + "Profile.ini";
            // A 6 x 5 profile as the studio saves it: no line settings of the slash patterns but
            // Slash's old five-field one.
            string text = File.ReadAllText(profile);
            File.WriteAllText(profile, text.Remove(text.IndexOf("[Slash]")) + "[Slash]\r\nLineSetting=0,10,15,15,Translate\r\n");
            ITS_Tool main = Site.StartMainWindow(profile);
            SensorTest_Setting fm = null;
            Site.Answering(() => { fm = main.LoadSensorTestSetting(); fm.Show(); Application.DoEvents(); });
            Site.Click(fm, "ToolStripMenuItem_SaveProfile");

            // Asked to rebuild and whether to keep the adjusted layout: OK, OK.
            Assert.Equal(2, Site.Click(fm, "m_btPanelInfoLoad").Count);
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.Text == "Success" && f.Controls[0].Text == "Panel info loaded into the profile.");
            Assert.Equal("40", Key(profile, "Panel_Info", "XChannel"));
            Assert.Equal("24", Key(profile, "Panel_Info", "YChannel"));
            Assert.Equal("40", Key(profile, "Block_Setting", "Width"));
            Assert.Equal("24", Key(profile, "Block_Setting", "Height"));
            Assert.Equal(24, new ThirdPartyTools.INI_Tool(profile).IniReadAllContains("Uniformity_RawData").Count(l => l.Split(';').Length == 41));
            // Keys the device does not give keep their own values.
            Assert.Equal("16383", Key(profile, "Panel_Info", "X_resolution"));
            Assert.Equal("", Key(profile, "Panel_Info", "Fingers_counts"));
            Assert.Equal("", Key(profile, "Panel_Info", "Panel_Code"));
            Assert.Equal("", Key(profile, "Panel_Info", "ScreenInfo_Ymax"));
            string page = Site.F<RichTextBox>(fm, "richTextBox_PanelInfo").Text;
            Assert.Contains("XChannel : 40\n", page);
            Assert.Contains("Fingers_counts : \n", page);

            // The profile now matches the device: nothing is asked, the channels stay.
            Assert.Empty(Site.Click(fm, "m_btPanelInfoLoad"));
            Assert.Equal("40", Key(profile, "Panel_Info", "XChannel"));

            // The rebuilt profile (with its [GPIO_Test] section) opens again, on its GPIO page too.
            main = Site.StartMainWindow(profile);
            Site.Answering(() => { fm = main.LoadSensorTestSetting(); fm.Show(); Application.DoEvents(); });
            TreeView tree = Site.F<TreeView>(fm, "treeView_MainSettings");
            Site.Answering(() => tree.SelectedNode = tree.Nodes.Find("enGpio_Test", true).Single());
            Assert.Equal("tpGpio_Test", Site.F<TabControl>(fm, "tbSPEC_Settings").SelectedTab.Name);
        }
    }
}
