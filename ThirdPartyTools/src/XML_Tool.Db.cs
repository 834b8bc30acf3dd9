/*
 * Reads the two user-database XML files into lists owned by the caller. Both public parsers load
 * through Load_DB_Xml, which returns null for a missing or unparseable file. They then build one
 * object per matching element, with Child_Text supplying each field. A false return leaves the
 * lists untouched; a true return means they were cleared and rebuilt from the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ThirdPartyTools
{
    /// <summary>
    /// 使用者資料庫 (User_DB.xml, IXBENIXUser_DB.xml) 的解析.
    /// User_DB.xml:        root > Tools > Tool (idx, name); root > Customers > Customer (Applicant, Name, Password, Tools, ExpirationDate, Email)
    /// IXBENIXUser_DB.xml: root > Member (Applicant, Name, Password, Tools, SVN, Email, Group, ExpirationDate)
    /// </summary>
    public partial class XML_Tool
    {
        /// <summary>
        /// Tool and Customer elements are matched by tag name anywhere in the document. The Tools
        /// and Customers wrapper elements are therefore never checked, and a Tool element placed
        /// elsewhere would be collected too.
        /// </summary>
        public bool Parse_DB_Xml(string path, ref List<Customer_CV> customers, ref List<Tool_CV> tools)
        {
            XmlDocument doc = Load_DB_Xml(path);
            if (doc == null)
                return false;

            customers.Clear();
            tools.Clear();
            foreach (XmlNode node in doc.GetElementsByTagName("Tool"))
            {
                Tool_CV tool = new Tool_CV();
                tool.idx = Child_Text(node, "idx");
                tool.name = Child_Text(node, "name");
                tools.Add(tool);
            }
            foreach (XmlNode node in doc.GetElementsByTagName("Customer"))
            {
                Customer_CV customer = new Customer_CV();
                customer.Applicant = Child_Text(node, "Applicant");
                customer.Name = Child_Text(node, "Name");
                customer.Password = Child_Text(node, "Password");
                customer.Tools = Child_Text(node, "Tools");
                customer.ExpirationDate = Child_Text(node, "ExpirationDate");
                customer.Email = Child_Text(node, "Email");
                // Every parsed customer is marked Valid whatever its fields hold. Missing children
                // give empty strings, not an error.
                customer.Valid = true;
                customers.Add(customer);
            }
            return true;
        }

        /// <summary>
        /// Follows the same pattern for Member elements. The members list is cleared only once the
        /// file has loaded, so a failed load keeps the old members.
        /// </summary>
        public bool Parse_ILIDB_Xml(string path, ref List<ILI_Member_CV> members)
        {
            XmlDocument doc = Load_DB_Xml(path);
            if (doc == null)
                return false;

            members.Clear();
            foreach (XmlNode node in doc.GetElementsByTagName("Member"))
            {
                ILI_Member_CV member = new ILI_Member_CV();
                member.Applicant = Child_Text(node, "Applicant");
                member.Name = Child_Text(node, "Name");
                member.Password = Child_Text(node, "Password");
                member.Tools = Child_Text(node, "Tools");
                member.SVN = Child_Text(node, "SVN");
                member.Email = Child_Text(node, "Email");
                member.Group = Child_Text(node, "Group");
                member.ExpirationDate = Child_Text(node, "ExpirationDate");
                members.Add(member);
            }
            return true;
        }

        /// <summary>
        /// A missing file and any load or parse exception both become null, so callers cannot tell
        /// the two cases apart.
        /// </summary>
        private static XmlDocument Load_DB_Xml(string path)
        {
            if (!File.Exists(path))
                return null;
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, DTDs and external entities referenced by the file are not
                // fetched while loading.
                doc.XmlResolver = null;
                doc.Load(path);
                return doc;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string Child_Text(XmlNode node, string name)
        {
            // The indexer returns the first direct child element with that name, so deeper
            // descendants and later duplicates are ignored. A Name child whose text is padded with
            // spaces or newlines yields the trimmed text.
            XmlNode child = node[name];
            return child == null ? "" : child.InnerText.Trim();
        }
    }
}
