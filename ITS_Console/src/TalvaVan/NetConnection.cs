/*
 * Runs a TCP client to a host whose IP and port come from the "Tool Setting" section of an INI
 * file. ReadINISetting must run before ConnectServer, because ConnectServer parses those strings.
 * ConnectServer sets m_client and stream, which SendData and WaitData both use. WaitData runs as a
 * thread body and answers XML SET_LOT_NO messages, passing results back through a shared MyObject
 * and gbResult. Disconnect nulls the stream, which ends the WaitData loop.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml;
using System.Text;
using ThirdPartyTools;
using System.Collections.Specialized;
using CommonExt;


namespace TalvaVan
{
	public class NetConnection
	{
		public struct strcIniSettings
		{
			public string strIP;
			public string strPort;
		}

		public TcpClient m_client;
		public System.Threading.Thread m_thrWaitData;
		public NetworkStream stream;
		public strcIniSettings IniSetting = default(strcIniSettings);

		/// <summary>
		/// The port and IP are parsed outside the try block. A malformed or missing setting
		/// therefore throws to the caller instead of returning false. Only connection failures give
		/// false.
		/// </summary>
		public bool ConnectServer()
		{
			// Remote endpoint from the ini settings
            Int32 port = int.Parse(IniSetting.strPort);
            IPAddress localAddr = IPAddress.Parse(IniSetting.strIP); 
            IPEndPoint RemotEP = new IPEndPoint(localAddr, port);

            m_client = new TcpClient();

            try			
			{
                m_client.Connect(RemotEP);			// Connect the client

				if (m_client.Connected)		// Check if connected
				{
					string.Format("Connected!");
					
					// The stream is set only on a successful connect. Later sends and reads all go
					// through this one stream.
					stream = m_client.GetStream();

				}
				else
				{
					string.Format("Connect failed!");
					return false;
				}
			}			
			catch (Exception ex)	// Catch the exception
			{
				m_client.Close();
				string.Format("SocketException:{0}", ex);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Closes the stream before the client. The null checks make repeated calls harmless.
		/// </summary>
		public void Disconnect()
		{
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
			if(m_client != null)
			{
                m_client.Close();
                m_client = null;
			}
		}
		/// <summary>
		/// An empty report gives false without writing. Text is encoded as ASCII, so non-ASCII
		/// characters become '?'. A null stream raises an exception that is caught, so sending
		/// before a connect gives false.
		/// </summary>
		public bool SendData(string report)
		{
            if (report == "") {
                return false;
            }
			byte[] buff;
			buff = System.Text.Encoding.ASCII.GetBytes(report);
			try
			{
				if (stream.CanWrite)
				{
					stream.Write(buff, 0, buff.Length);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("Write Exception:{0}", e);
				return false;
			}
			return true;
		}
        /// <summary>
        /// Shared between the caller and the WaitData thread. The thread reads bBusy and writes
        /// result.
        /// </summary>
        public class MyObject
        {
            public bool bBusy { get; set; }
            public string data { get; set; }
            public string result { get; set; }
        }

        /// <summary>
        /// Set to true only after a SET_LOT_NO message with a Param1 element has been answered with
        /// OK.
        /// </summary>
        public bool gbResult = true;
        /// <summary>
        /// Thread entry that takes an object parameter, which must be a MyObject. It answers each
        /// SET_LOT_NO message with OK or ERR until the stream is nulled, stops being readable or
        /// the host closes the connection.
        /// </summary>
        public void WaitData(object obj)
		{
            MyObject myObj = obj as MyObject;
            String AckStr_OK = "<?xml version='1.0' encoding='UTF-8'?>" + "\r\n" +
                                "<Response>" + "\r\n" +
                                "<Result>OK</Result>" + "\r\n" +
                                "</Response>";
            byte[] msg_OK = System.Text.Encoding.ASCII.GetBytes(AckStr_OK);
            String AckStr_ERR = "<?xml version='1.0' encoding='UTF-8'?>" + "\r\n" +
                            "<Response>" + "\r\n" +
                            "<Result>ERR</Result>" + "\r\n" +
                            "</Response>";
            byte[] msg_ERR = System.Text.Encoding.ASCII.GetBytes(AckStr_ERR);
            gbResult = false;
            try {
                Byte[] bytes_data = new Byte[1024];
                String str_data = null;
                Int32 bytesRead;
                String str_Reason = "";
                while (stream != null && stream.CanRead)
                {
                    // When no bytes are buffered and Poll reports nothing readable, the loop
                    // sleeps for 50 ms. Poll also returns true on a closed connection, so Read
                    // then returns 0 and the loop ends.
                    if (m_client.Available <= 0 && !m_client.Client.Poll(0, SelectMode.SelectRead)) {
                        System.Threading.Thread.Sleep(50);
                        continue;
                    }
                    // Each Read result, up to 1024 bytes, is handled as one message.
                    bytesRead = stream.Read(bytes_data, 0, bytes_data.Length);
                    if (bytesRead == 0) {
                        break;
                    }
                    str_data = System.Text.Encoding.ASCII.GetString(bytes_data, 0, bytesRead);
                    // Messages without SET_LOT_NO get no reply at all.
                    if (!str_data.Contains("SET_LOT_NO")) {
                        gbResult = false;
                        continue;
                    }
                    XmlDocument xmld_data = new XmlDocument();
                    // With no resolver, external DTDs and entities are not fetched while parsing.
                    xmld_data.XmlResolver = null;
                    try {
                        // This load only checks that the text is well-formed XML. Malformed input
                        // is skipped without a reply.
                        xmld_data.LoadXml(str_data);
                    }
                    catch (Exception ex) {
                        Console.WriteLine("Write Exception:{0}", ex);
                        continue;
                    }
                    gbResult = false;
                    // The reader stops at the first Param1 start element, and ReadString returns
                    // its text content.
                    XmlReader reader_data = XmlReader.Create(new StringReader(str_data));
                    while (reader_data.Read()) {
                        if (reader_data.IsStartElement() && "Param1" == reader_data.Name.ToString()) {
                            str_Reason = reader_data.ReadString();
                            // While the caller is busy, no OK is sent and result keeps its old
                            // value. ERR then follows.
                            if (myObj.bBusy) {
                                break;
                            }
                            try {
                                stream.Write(msg_OK, 0, msg_OK.Length);
                            } catch (Exception ex) {
                                Console.WriteLine("Write Exception:{0}", ex);
                            }
                            myObj.result = str_Reason;
                            gbResult = true;
                            break;
                        }
                        Console.WriteLine("");
                    }
                    // ERR is sent when no Param1 was found or when the caller was busy.
                    if (gbResult == false) {
                        try {
                            stream.Write(msg_ERR, 0, msg_ERR.Length);
                        } catch (Exception ex) {
                            Console.WriteLine("Write Exception:{0}", ex);
                        }
                        continue;
                    }
                }
            } catch (SocketException e) {
                Console.WriteLine("SocketException: {0}", e);
                gbResult = false;
            } catch (IOException e) {
                Console.WriteLine("IOException: {0}", e);
                gbResult = false;
            }

		}

        /// <summary>
        /// Reads every section name and takes values only from "Tool Setting", using the given
        /// defaults for missing keys. If that section is absent, IniSetting keeps null strings. The
        /// method returns true in every case.
        /// </summary>
        public bool ReadINISetting()
        {
            INI_Tool procINI = new INI_Tool(CommonExt.ITS_Directory.CsvSetting);
            StringCollection sc = new StringCollection();
            procINI.ReadAllSections(ref sc);
            foreach (string sectionName in sc)
            {
                if (sectionName.ToString() == "Tool Setting")
                {
                    IniSetting.strIP = procINI.IniReadValue(sectionName.ToString(), "IP", "192.168.0.1");
                    IniSetting.strPort = procINI.IniReadValue(sectionName.ToString(), "PortBarcode", "12000");
                }
            }


            return (true);
        }
}
}
