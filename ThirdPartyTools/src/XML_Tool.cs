using System;
using System.Collections.Generic;
using System.Xml;

namespace ThirdPartyTools
{
    /// <summary>
    /// XML 設定檔讀取
    /// </summary>
    public partial class XML_Tool
    {
        private string m_strPath = string.Empty;

        public XML_Tool()
        {
        }

        public XML_Tool(string path)
        {
            m_strPath = path;
        }

        /// <summary>
        /// 節點 (例如 "Root/MCU/Item") 底下所有子節點的名稱與內容; 檔案或節點不存在時回傳 null
        /// </summary>
        public List<KeyValuePair<string, string>> GetAllValue(string NodePath)
        {
            if (!System.IO.File.Exists(m_strPath))
                return null;
            XmlDocument doc = new XmlDocument();
            // Read through a stream: a file name given to XmlDocument.Load becomes a URI, where a
            // backslash in the name turns into a folder separator.
            using (System.IO.FileStream fs = System.IO.File.OpenRead(m_strPath))
                doc.Load(fs);
            XmlNode node = doc.SelectSingleNode(NodePath);
            if (node == null)
                return null;
            List<KeyValuePair<string, string>> lsValue = new List<KeyValuePair<string, string>>();
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element)
                    lsValue.Add(new KeyValuePair<string, string>(child.Name, child.InnerText.Trim()));
            }
            return lsValue;
        }
    }
}
