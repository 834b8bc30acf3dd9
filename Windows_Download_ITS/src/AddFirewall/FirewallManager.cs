/*
 * Checks for, and adds, Windows Firewall allow rules for an executable through COM policy and rule
 * objects created by ProgID. CheckAppUseFirewall only reads the existing rules. NetFwAllowAppsAll
 * adds a new rule covering every profile and interface type, which needs administrative rights.
 */
using System;
using System.IO;
using Microsoft.VisualBasic;
using NetFwTypeLib;

namespace AddFirewall
{
    /// <summary>
    /// Windows 防火牆: 檢查程式是否已有允許規則, 沒有則加入 (所有 Profile).
    /// 物件以 ProgID 建立 (HNetCfg.FwPolicy2, HNetCfg.FWRule).
    /// </summary>
    public static class FirewallManager
    {
        private const string PROGID_POLICY2 = "HNetCfg.FwPolicy2";
        private const string PROGID_RULE = "HNetCfg.FWRule";

        /// <summary>
        /// Returns true only for an enabled allow rule whose application path equals appPath,
        /// ignoring case. Any COM failure is swallowed and reported as false, the same as finding
        /// no match.
        /// </summary>
        public static bool CheckAppUseFirewall(string appPath)
        {
            try
            {
                INetFwPolicy2 policy = (INetFwPolicy2)Interaction.CreateObject(PROGID_POLICY2);
                foreach (INetFwRule rule in policy.Rules)
                {
                    if (rule.Enabled && rule.Action == NET_FW_ACTION_.NET_FW_ACTION_ALLOW
                        && string.Equals(rule.ApplicationName, appPath, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        public static bool NetFwAllowAppsAll(string appPath, ref string err_msg)
        {
            try
            {
                INetFwPolicy2 policy = (INetFwPolicy2)Interaction.CreateObject(PROGID_POLICY2);
                INetFwRule rule = (INetFwRule)Interaction.CreateObject(PROGID_RULE);
                // The rule is named after the file name without extension: a path ending in
                // Downloader.exe gives the name Downloader and the description Allow
                // Downloader.exe.
                rule.Name = Path.GetFileNameWithoutExtension(appPath);
                rule.Description = "Allow " + Path.GetFileName(appPath);
                rule.ApplicationName = appPath;
                rule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                // NET_FW_PROFILE2_ALL applies the rule to the domain, private and public profiles
                // at once.
                rule.Profiles = (int)NET_FW_PROFILE_TYPE2_.NET_FW_PROFILE2_ALL;
                rule.InterfaceTypes = "All";
                rule.Enabled = true;
                // Adding does not look for an existing rule of the same name, which is why
                // MainFrom calls CheckAppUseFirewall first. err_msg is written only on failure.
                policy.Rules.Add(rule);
                return true;
            }
            catch (Exception ex)
            {
                err_msg = "Failed to add the firewall rule: " + ex.Message;
                return false;
            }
        }
    }
}
