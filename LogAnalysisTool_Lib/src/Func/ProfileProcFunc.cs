using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace LogAnalysisTool_Lib.Func
{
    /// <summary>
    /// Upgrades a profile to the template's layout: every section and item of the template is
    /// written, and each item the original profile holds keeps its value. The profile version
    /// becomes the template's.
    /// </summary>
    public class ProfileProcFunc
    {
        private string m_orifile = "";
        private TemplateProfile_Proc m_template = null;
        private Dictionary<string, Dictionary<string, string>> m_PFData = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Builds the upgraded content in memory from the template and the original profile.
        /// Returns false when the file is missing or has no [Uniformity_RawData] spec, the one
        /// section a profile must hold.
        /// </summary>
        public bool UpdatePF_Flow(string orifile, ref TemplateProfile_Proc template)
        {
            if (!File.Exists(orifile))
                return false;

            INI_Tool_LAT ori = new INI_Tool_LAT(orifile);
            if (ori.IniReadAllContains(Profile_SpecName.Uniformity_RawData.ToString()) == null)
                return false;

            m_orifile = orifile;
            m_template = template;

            // Start from a copy of the template, so the caller's template stays untouched.
            m_PFData = new Dictionary<string, Dictionary<string, string>>();
            foreach (var section in template.m_TemplateData)
            {
                m_PFData.Add(section.Key, new Dictionary<string, string>(section.Value));
            }

            // The panel size of the original decides the spec grids and the block layouts.
            Overlay_KeyValues(ori, _enumSection.Panel_Info.ToString());
            template.Update_BlockLayout(ref m_PFData);
            template.Update_TestItem_Spec(ref m_PFData);

            foreach (var section in m_PFData)
            {
                if (Enum.IsDefined(typeof(Profile_SpecName), section.Key))
                    Overlay_SpecRows(ori, section.Key, section.Value);
                else
                    Overlay_KeyValues(ori, section.Key);
            }

            m_PFData[_enumSection.System.ToString()][_System.ProfileVersion.ToString()] =
                template.m_TemplateData[_enumSection.System.ToString()][_System.ProfileVersion.ToString()];
            return true;
        }

        /// <summary>
        /// Writes the content built by UpdatePF_Flow. When it replaces the original file, the
        /// original is first kept as "&lt;file&gt;.bak".
        /// </summary>
        public void SavePF(string filename, bool overwrite)
        {
            if (m_template == null)
                throw new InvalidOperationException("No profile has been upgraded.");

            if (overwrite && File.Exists(filename))
                File.Copy(filename, filename + ".bak", true);

            m_template.Save_Profile(filename, m_PFData);
        }

        /// <summary>
        /// Takes every "key=value" line of the original section; keys the template lacks are kept
        /// too.
        /// </summary>
        private void Overlay_KeyValues(INI_Tool_LAT ori, string section)
        {
            List<string> lines = ori.IniReadAllContains(section);
            if (lines == null)
                return;

            foreach (string line in lines)
            {
                int pos = line.IndexOf('=');
                if (pos <= 0)
                    continue;
                m_PFData[section][line.Substring(0, pos).Trim()] = line.Substring(pos + 1).Trim();
            }
        }

        /// <summary>
        /// Spec sections hold one bare line per node row. The original rows are kept when their
        /// count matches the generated grid; otherwise the generated defaults stay.
        /// </summary>
        private void Overlay_SpecRows(INI_Tool_LAT ori, string section, Dictionary<string, string> rows)
        {
            List<string> lines = ori.IniReadAllContains(section);
            if (lines == null)
                return;

            lines = lines.Where(x => x.Trim() != "").ToList();
            if (lines.Count != rows.Count)
                return;

            rows.Clear();
            for (int i = 0; i < lines.Count; i++)
            {
                rows.Add(i.ToString(), lines[i].Trim());
            }
        }
    }
}
