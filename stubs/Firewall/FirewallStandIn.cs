// Stand-in for the Windows firewall behind the NetFwTypeLib interfaces (HNetCfg.FwPolicy2,
// HNetCfg.FWRule). Under Mono, Microsoft.VisualBasic.Interaction.CreateObject finds a class by
// its ProgId in the dlls beside the exe. The rules persist for the user, as the firewall's do for
// the machine, in <LocalApplicationData>/FirewallStandIn/FirewallRules.txt, one rule a line:
// Name|ApplicationName|Enabled|Action|Profiles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using NetFwTypeLib;

namespace FirewallStandIn
{
    [ProgId("HNetCfg.FWRule")]
    public class FwRule : INetFwRule
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string ApplicationName { get; set; }
        public string InterfaceTypes { get; set; }
        public bool Enabled { get; set; }
        public int Profiles { get; set; }
        public NET_FW_ACTION_ Action { get; set; }
    }

    public class FwRules : INetFwRules
    {
        private static string StoreFile
        {
            get
            {
                string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FirewallStandIn");
                Directory.CreateDirectory(dir);
                return Path.Combine(dir, "FirewallRules.txt");
            }
        }

        private List<INetFwRule> Load()
        {
            List<INetFwRule> rules = new List<INetFwRule>();
            if (!File.Exists(StoreFile))
                return rules;
            foreach (string line in File.ReadAllLines(StoreFile))
            {
                string[] f = line.Split('|');
                if (f.Length != 5)
                    continue;
                rules.Add(new FwRule() { Name = f[0], ApplicationName = f[1], Enabled = bool.Parse(f[2]), Action = (NET_FW_ACTION_)int.Parse(f[3]), Profiles = int.Parse(f[4]) });
            }
            return rules;
        }

        public void Add(INetFwRule rule)
        {
            // Only the name, application, enabled state, action and profiles are stored in this
            // stub, so Description, InterfaceTypes and the rest of the rule are lost when it is
            // read back, unlike in the Windows firewall.
            File.AppendAllText(StoreFile, string.Format("{0}|{1}|{2}|{3}|{4}\n", rule.Name, rule.ApplicationName, rule.Enabled, (int)rule.Action, rule.Profiles));
        }

        public void Remove(string Name)
        {
            List<string> kept = new List<string>();
            foreach (INetFwRule rule in Load())
            {
                if (rule.Name != Name)
                    kept.Add(string.Format("{0}|{1}|{2}|{3}|{4}", rule.Name, rule.ApplicationName, rule.Enabled, (int)rule.Action, rule.Profiles));
            }
            File.WriteAllLines(StoreFile, kept);
        }

        public IEnumerator GetEnumerator()
        {
            return Load().GetEnumerator();
        }
    }

    [ProgId("HNetCfg.FwPolicy2")]
    public class FwPolicy2 : INetFwPolicy2
    {
        private static readonly Dictionary<NET_FW_PROFILE_TYPE2_, bool> m_enabled = new Dictionary<NET_FW_PROFILE_TYPE2_, bool>();

        public bool this[NET_FW_PROFILE_TYPE2_ profileType]
        {
            // A profile that was never set reports enabled in this stub, and settings last only
            // for the process, whereas the Windows firewall reads and writes the system's own
            // state.
            get { bool on; return m_enabled.TryGetValue(profileType, out on) ? on : true; }
            set { m_enabled[profileType] = value; }
        }

        public INetFwRules Rules
        {
            get { return new FwRules(); }
        }
    }
}
