/*
 * Reads and writes two XML files, a drawing pattern and the test settings, and supplies the
 * geometry and statistics helpers used on measured points. The XML pairs mirror each other.
 * SaveXmlForPattern writes the elements that ReadAllPatternXMLData queries, and LoadSetting and
 * SaveSetting both walk the SettingXML enum, so element names equal enum member names. Each loader
 * stores the path it read into the returned struct, so saving that struct overwrites the same
 * file. The helpers build a slope-intercept line from two points, scale pixel indices to
 * millimetres, measure point-to-line and point-to-point distances, and take a population standard
 * deviation after trimming by a setting.
 */
using System;
using System.Xml;
using System.Data;
using System.Collections.Generic;
using ThirdPartyTools;
using NPOI.SS.UserModel;
using CommonExt;
using System.Drawing;
using System.Linq;

namespace FuncMethodCmd
{
    public partial class PanelTestTool
    {
        /// <summary>
        /// Builds a Pattern_Format from a pattern file. The PattenFormat text picks the style,
        /// top-level elements give the draw count and flags, and the per-point elements are
        /// gathered from every PattenDot or PattenLine block. The method returns a partly filled
        /// result when PattenFormat is absent. It returns a fresh, empty Pattern_Format when any
        /// per-point list has a different count from DrawCount.
        /// </summary>
        public CommonExt.Pattern_Format ReadAllPatternXMLData(string sURLPath)
        {
            CommonExt.Pattern_Format re_pattenFormatForXml = new CommonExt.Pattern_Format();
            XmlDocument xmlDoc = new XmlDocument();
            // Keeping the source path lets SaveXmlForPattern write an edited pattern back to the
            // file it came from.
            re_pattenFormatForXml.sURL = sURLPath;
            // The lists start empty rather than null, so a file with no PattenFormat still yields
            // lists a caller can take Count of.
            re_pattenFormatForXml.iNumber = new List<int>();
            re_pattenFormatForXml.iMax_X = new List<int>();
            re_pattenFormatForXml.iMax_Y = new List<int>();
            re_pattenFormatForXml.StartX = new List<double>();
            re_pattenFormatForXml.StartY = new List<double>();
            re_pattenFormatForXml.EndX = new List<double>();
            re_pattenFormatForXml.EndY = new List<double>();
            re_pattenFormatForXml.isContinuouslyDrawing = false;
            re_pattenFormatForXml.isDrawingCircle = false;
            re_pattenFormatForXml.iRepeatCount = 1;

            xmlDoc.Load(sURLPath);
            XmlNodeReader xmlRead = new XmlNodeReader(xmlDoc);

            // The descendant axis finds PattenFormat at any depth under any Patten element, and
            // only the first match is used.
            XmlNodeList xmlNodes = xmlDoc.SelectNodes("//Patten//PattenFormat");
            XmlNode xmlNode = xmlNodes.Item(0);
            // Early exit: PatternStyle keeps its default, the lists stay empty, and the flags keep
            // the defaults set above.
            if (xmlNode == null) return re_pattenFormatForXml;
            // Enum.Parse needs the exact member name (case-sensitive) or a numeric string, and
            // throws ArgumentException for anything else.
            re_pattenFormatForXml.PatternStyle = (CommonExt.Pattern_Style)Enum.Parse(typeof(CommonExt.Pattern_Style), xmlNode.InnerText);
            int drawCount = 0;
            string pattenType = string.Empty;
            // The per-point cases compare against drawCount as it stands when they run, so
            // DrawCount must be visited before them; otherwise drawCount is still 0 and every
            // non-empty list fails the count check.
            foreach (CommonExt.PanelTestPatternXML enumValue in ThirdPartyTools.EnumTool.EnumToList<CommonExt.PanelTestPatternXML>())
            {
                switch (enumValue)
                {
                    case CommonExt.PanelTestPatternXML.DrawCount:
                        xmlNodes = xmlDoc.SelectNodes("//Patten//" + enumValue);
                        xmlNode = xmlNodes.Item(0);
                        // There is no null check here, so a file without a DrawCount element
                        // throws when InnerText is read, and non-numeric text throws
                        // FormatException.
                        drawCount = Convert.ToInt32(xmlNode.InnerText);
                        
                        break;
                    case CommonExt.PanelTestPatternXML.ContinuouslyDrawing:
                        xmlNodes = xmlDoc.SelectNodes("//Patten//" + enumValue);
                        xmlNode = xmlNodes.Item(0);
                        // Convert.ToBoolean accepts "True" or "False" in any case, which matches
                        // the bool.ToString text that SaveXmlForPattern writes.
                        re_pattenFormatForXml.isContinuouslyDrawing = Convert.ToBoolean(xmlNode.InnerText);
                        break;

                    case CommonExt.PanelTestPatternXML.DrawCircle:
                        xmlNodes = xmlDoc.SelectNodes("//Patten//" + enumValue);
                        xmlNode = xmlNodes.Item(0);
                        re_pattenFormatForXml.isDrawingCircle = Convert.ToBoolean(xmlNode.InnerText);
                        break;

                    case CommonExt.PanelTestPatternXML.RepeatCount:
                        xmlNodes = xmlDoc.SelectNodes("//Patten//" + enumValue);
                        xmlNode = xmlNodes.Item(0);
                        // RepeatCount is the only scalar that tolerates a missing or blank
                        // element: both fall back to 1, the same default as above.
                        if (xmlNode == null||xmlNode.InnerText=="")
                            re_pattenFormatForXml.iRepeatCount = 1;
                        else
                            re_pattenFormatForXml.iRepeatCount = Convert.ToInt32(xmlNode.InnerText);
                        break;

                    case CommonExt.PanelTestPatternXML.Number:
                        // Any style other than Dot is read from PattenLine blocks. This matches
                        // the element name SaveXmlForPattern picks for each point.
                        pattenType = re_pattenFormatForXml.PatternStyle == CommonExt.Pattern_Style.Dot ? "PattenDot" : "PattenLine";
                        // With the descendant axis, every Number under every block is returned in
                        // document order, so index i belongs to the i-th block. For example, three
                        // PattenDot blocks each with one Number give three nodes.
                        xmlNodes = xmlDoc.SelectNodes("//Patten//" + pattenType + "//" + enumValue);
                        // A mismatch such as DrawCount 3 with only two Number elements rejects the
                        // whole file.
                        if (xmlNodes.Count != drawCount)
                            return new CommonExt.Pattern_Format();
                        for (int i = 0; i < drawCount; i++)
                            re_pattenFormatForXml.iNumber.Add(Convert.ToInt32(xmlNodes.Item(i).InnerText));

                        break;
                    case CommonExt.PanelTestPatternXML.Max_X:
                        pattenType = re_pattenFormatForXml.PatternStyle == CommonExt.Pattern_Style.Dot ? "PattenDot" : "PattenLine";
                        xmlNodes = xmlDoc.SelectNodes("//Patten//" + pattenType + "//" + enumValue);
                        if (xmlNodes.Count != drawCount)
                            return new CommonExt.Pattern_Format();
                        for (int i = 0; i < drawCount; i++)
                            re_pattenFormatForXml.iMax_X.Add(Convert.ToInt32(xmlNodes.Item(i).InnerText));
                        break;
                    case CommonExt.PanelTestPatternXML.Max_Y:
                        pattenType = re_pattenFormatForXml.PatternStyle == CommonExt.Pattern_Style.Dot ? "PattenDot" : "PattenLine";
                        xmlNodes = xmlDoc.SelectNodes("//Patten//" + pattenType + "//" + enumValue);
                        if (xmlNodes.Count != drawCount)
                            return new CommonExt.Pattern_Format();
                        for (int i = 0; i < drawCount; i++)
                            re_pattenFormatForXml.iMax_Y.Add(Convert.ToInt32(xmlNodes.Item(i).InnerText));

                        break;
                    // Coordinates are parsed as doubles, while Number, Max_X and Max_Y are parsed
                    // as integers. Each list follows the same count rule.
                    case CommonExt.PanelTestPatternXML.StartPointX:
                        pattenType = re_pattenFormatForXml.PatternStyle == CommonExt.Pattern_Style.Dot ? "PattenDot" : "PattenLine";
                        xmlNodes = xmlDoc.SelectNodes("//Patten//" + pattenType + "//" + enumValue);
                        if (xmlNodes.Count != drawCount)
                            return new CommonExt.Pattern_Format();
                        for (int i = 0; i < drawCount; i++)
                            re_pattenFormatForXml.StartX.Add(Convert.ToDouble(xmlNodes.Item(i).InnerText));

                        break;
                    case CommonExt.PanelTestPatternXML.StartPointY:
                        pattenType = re_pattenFormatForXml.PatternStyle == CommonExt.Pattern_Style.Dot ? "PattenDot" : "PattenLine";
                        xmlNodes = xmlDoc.SelectNodes("//Patten//" + pattenType + "//" + enumValue);
                        if (xmlNodes.Count != drawCount)
                            return new CommonExt.Pattern_Format();
                        for (int i = 0; i < drawCount; i++)
                            re_pattenFormatForXml.StartY.Add(Convert.ToDouble(xmlNodes.Item(i).InnerText));

                        break;
                    case CommonExt.PanelTestPatternXML.EndPointX:
                        pattenType = re_pattenFormatForXml.PatternStyle == CommonExt.Pattern_Style.Dot ? "PattenDot" : "PattenLine";
                        xmlNodes = xmlDoc.SelectNodes("//Patten//" + pattenType + "//" + enumValue);
                        if (xmlNodes.Count != drawCount)
                            return new CommonExt.Pattern_Format();
                        for (int i = 0; i < drawCount; i++)
                            re_pattenFormatForXml.EndX.Add(Convert.ToDouble(xmlNodes.Item(i).InnerText));

                        break;
                    case CommonExt.PanelTestPatternXML.EndPointY:
                        pattenType = re_pattenFormatForXml.PatternStyle == CommonExt.Pattern_Style.Dot ? "PattenDot" : "PattenLine";
                        xmlNodes = xmlDoc.SelectNodes("//Patten//" + pattenType + "//" + enumValue);
                        if (xmlNodes.Count != drawCount)
                            return new CommonExt.Pattern_Format();
                        for (int i = 0; i < drawCount; i++)
                            re_pattenFormatForXml.EndY.Add(Convert.ToDouble(xmlNodes.Item(i).InnerText));

                        break;


                    // PatternType is deliberately skipped. Any enum member without a case also
                    // falls through with no effect.
                    case CommonExt.PanelTestPatternXML.PatternType:
                        break;
                }
            }
            // On success, every per-point list holds exactly drawCount entries in block order.
            return re_pattenFormatForXml;
        }

        /// <summary>
        /// Serialises a Pattern_Format into the layout ReadAllPatternXMLData expects, then saves it
        /// to the struct's own sURL. It returns true after saving; any failure to write surfaces as
        /// an exception, never as false.
        /// </summary>
        public Boolean SaveXmlForPattern(CommonExt.Pattern_Format pattenFormatForXml)
        {

            XmlDocument xmlDoc = new XmlDocument();
            XmlDeclaration xmlDeclaration = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "");
            xmlDoc.AppendChild(xmlDeclaration);
            XmlElement xmlPatten = xmlDoc.CreateElement("Patten");
            xmlDoc.AppendChild(xmlPatten);

            XmlElement xmlTestItem = xmlDoc.CreateElement("TestItem");
            // TestItem is always the fixed text NonBorder, and ReadAllPatternXMLData never reads
            // it back.
            xmlTestItem.InnerText = "NonBorder";
            xmlPatten.AppendChild(xmlTestItem);

            XmlElement xmlPattenFormat = xmlDoc.CreateElement("PattenFormat");
            xmlPattenFormat.InnerText = pattenFormatForXml.PatternStyle.ToString();
            xmlPatten.AppendChild(xmlPattenFormat);

            XmlElement xmlDrawCount = xmlDoc.CreateElement("DrawCount");
            // DrawCount is derived from iNumber.Count rather than stored separately. This keeps
            // the reader's per-list count check consistent with the blocks written below.
            xmlDrawCount.InnerText = pattenFormatForXml.iNumber.Count.ToString();
            xmlPatten.AppendChild(xmlDrawCount);

            XmlElement xmlIsContinuouslyDrawing = xmlDoc.CreateElement("ContinuouslyDrawing");
            // bool.ToString yields "True" or "False", which Convert.ToBoolean in the reader parses
            // back.
            xmlIsContinuouslyDrawing.InnerText = pattenFormatForXml.isContinuouslyDrawing.ToString();
            xmlPatten.AppendChild(xmlIsContinuouslyDrawing);

            XmlElement xmlIsDrawCircle = xmlDoc.CreateElement("DrawCircle");
            xmlIsDrawCircle.InnerText = pattenFormatForXml.isDrawingCircle.ToString();
            xmlPatten.AppendChild(xmlIsDrawCircle);

            XmlElement xmlRepeatCount = xmlDoc.CreateElement("RepeatCount");
            xmlRepeatCount.InnerText = pattenFormatForXml.iRepeatCount.ToString();
            xmlPatten.AppendChild(xmlRepeatCount);

            // The loop runs over iNumber.Count but indexes iMax_X, iMax_Y and the four coordinate
            // lists with the same i. Each of those lists must hold at least that many entries, or
            // indexing throws ArgumentOutOfRangeException.
            for (int i = 0; i < pattenFormatForXml.iNumber.Count; i++)
            {

                XmlElement xmlPattenmounth;
                // One block element is written per point, named by the style with the same
                // Dot-versus-other rule the reader uses. For example, two Dot points produce two
                // PattenDot siblings under Patten.
                if (pattenFormatForXml.PatternStyle == CommonExt.Pattern_Style.Dot)
                {
                    xmlPattenmounth = xmlDoc.CreateElement("PattenDot");
                    xmlPatten.AppendChild(xmlPattenmounth);
                }
                else
                {
                    xmlPattenmounth = xmlDoc.CreateElement("PattenLine");
                    xmlPatten.AppendChild(xmlPattenmounth);
                }
                XmlElement xmlNum = xmlDoc.CreateElement("Number");
                xmlNum.InnerText = pattenFormatForXml.iNumber[i].ToString();
                xmlPattenmounth.AppendChild(xmlNum);

                XmlElement xmlMax_X = xmlDoc.CreateElement("Max_X");
                xmlMax_X.InnerText = pattenFormatForXml.iMax_X[i].ToString();
                xmlPattenmounth.AppendChild(xmlMax_X);

                XmlElement xmlMin_X = xmlDoc.CreateElement("Min_X");
                // Min_X and Min_Y are always written as 0. The reader has no case for them, so
                // they never reach a Pattern_Format.
                xmlMin_X.InnerText = "0";
                xmlPattenmounth.AppendChild(xmlMin_X);

                XmlElement xmlMax_Y = xmlDoc.CreateElement("Max_Y");
                xmlMax_Y.InnerText = pattenFormatForXml.iMax_Y[i].ToString();
                xmlPattenmounth.AppendChild(xmlMax_Y);

                XmlElement xmlMin_Y = xmlDoc.CreateElement("Min_Y");
                xmlMin_Y.InnerText = "0";
                xmlPattenmounth.AppendChild(xmlMin_Y);

                XmlElement xmlStartX = xmlDoc.CreateElement("StartPointX");
                // Doubles are written with the current culture's ToString, so the reader's
                // ToDouble must run under a culture with the same decimal separator.
                xmlStartX.InnerText = (pattenFormatForXml.StartX[i]).ToString();
                xmlPattenmounth.AppendChild(xmlStartX);

                XmlElement xmlStartY = xmlDoc.CreateElement("StartPointY");
                xmlStartY.InnerText = (pattenFormatForXml.StartY[i]).ToString();
                xmlPattenmounth.AppendChild(xmlStartY);

                XmlElement xmlEndX = xmlDoc.CreateElement("EndPointX");
                xmlEndX.InnerText = (pattenFormatForXml.EndX[i]).ToString();
                xmlPattenmounth.AppendChild(xmlEndX);

                XmlElement xmlEndY = xmlDoc.CreateElement("EndPointY");
                xmlEndY.InnerText = (pattenFormatForXml.EndY[i]).ToString();
                xmlPattenmounth.AppendChild(xmlEndY);
            }

            // XmlDocument.Save overwrites any existing file at sURL.
            xmlDoc.Save(pattenFormatForXml.sURL);
            return true;
        }

        /// <summary>
        /// Builds a Setting_Format by visiting every SettingXML key and parsing the first matching
        /// element under Setting into the field for that key. The path is recorded so SaveSetting
        /// writes back to the same file.
        /// </summary>
        public CommonExt.Setting_Format LoadSetting(string sURLPath)
        {
            CommonExt.Setting_Format re_settingFormat = new CommonExt.Setting_Format();
            XmlDocument xmlDoc = new XmlDocument();


            // The defaults here only survive for keys the loop does not handle, because every
            // handled key below overwrites its field or throws.
            re_settingFormat.iMachineSelectedIndex = -1;
            re_settingFormat.iColumns = 0;
            re_settingFormat.iRows = 0;
            re_settingFormat.iXRes = 0;
            re_settingFormat.iYRes = 0;
            re_settingFormat.dWidth = 0;
            re_settingFormat.dHeight = 0;
            re_settingFormat.dBorderWidth = 0;
            re_settingFormat.dBorderHeight = 0;

            re_settingFormat.sPattern_URL = string.Empty;
            // Stored so that SaveSetting, which saves to sSetting_URL, overwrites the file just
            // loaded.
            re_settingFormat.sSetting_URL = sURLPath;
            re_settingFormat.dEdgeLimit = 0;
            re_settingFormat.dCenterLimit = 0;
            re_settingFormat.iJudgementSelectedIndex = 0;
            re_settingFormat.dHoldingTime = 0;

            re_settingFormat.isIDEALMAPPING = false;
            re_settingFormat.iLCM_SCALE_X_Default = 0;
            re_settingFormat.iLCM_SCALE_Y_Default = 0;
            re_settingFormat.iLCM_SCALE_X = 0;
            re_settingFormat.iLCM_SCALE_Y = 0;
            re_settingFormat.iOFFSET_X = 0;
            re_settingFormat.iOFFSET_Y = 0;
            re_settingFormat.isSaveRawData = false;
            re_settingFormat.isCalculateScale = false;

            //New SunUP Rule Indentation
            re_settingFormat.NewSunUp_Indentation = false;
            // The iLCM_LCD_AA, iLCM_TP_AA and machine corner fields get no explicit default here;
            // they keep whatever Setting_Format starts with until the loop assigns them.
            re_settingFormat.dStDevP_StartIndex = 0;
            re_settingFormat.GenBriveriaReport = false;
            re_settingFormat.PassRateByID = false;

            // Load throws if the file is missing or is not well-formed XML. In that case nothing
            // is returned.
            xmlDoc.Load(sURLPath);
            XmlNodeReader xmlRead = new XmlNodeReader(xmlDoc);

            

            // Each enum member's name doubles as the XML element name, which is the same naming
            // SaveSetting uses when it writes.
            foreach (CommonExt.SettingXML enumValue in ThirdPartyTools.EnumTool.EnumToList<CommonExt.SettingXML>())
            {                
                // Only the first element with that name anywhere under Setting is used. Duplicates
                // are ignored.
                XmlNodeList xmlNodes = xmlDoc.SelectNodes(string.Format("//Setting//{0}",enumValue.ToString()));
                XmlNode xmlNode = xmlNodes.Item(0);
                switch (enumValue)
                {
                    case CommonExt.SettingXML.Machine:
                        // No case checks xmlNode for null, so a settings file lacking any handled
                        // element throws when InnerText is read, instead of keeping the default.
                        re_settingFormat.iMachineSelectedIndex= Convert.ToInt32(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.Cloumns:
                        re_settingFormat.iColumns = Convert.ToInt32(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.Rows:
                        re_settingFormat.iRows = Convert.ToInt32(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.X_Res:
                        re_settingFormat.iXRes = Convert.ToInt32(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.Y_Res:
                        re_settingFormat.iYRes = Convert.ToInt32(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.Width:
                        re_settingFormat.dWidth = Convert.ToDouble(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.Height:
                        re_settingFormat.dHeight = Convert.ToDouble(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.Border_Width:
                        re_settingFormat.dBorderWidth = Convert.ToDouble(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.Border_Height:
                        re_settingFormat.dBorderHeight = Convert.ToDouble(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.Patten_URL:
                        // The pattern path is kept as raw text without conversion, so an empty
                        // element gives an empty string rather than an error.
                        re_settingFormat.sPattern_URL = xmlNode.InnerText;
                        break;
                    case CommonExt.SettingXML.Edge_Limit:
                        re_settingFormat.dEdgeLimit = Convert.ToDouble(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.Center_Limit:
                        re_settingFormat.dCenterLimit = Convert.ToDouble(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.Judgement_Criteria:
                        re_settingFormat.iJudgementSelectedIndex = Convert.ToInt32(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.IDEAL_MAPPING:
                        re_settingFormat.isIDEALMAPPING = Convert.ToBoolean(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.LCM_SCALE_X_DEFAULT:
                        re_settingFormat.iLCM_SCALE_X_Default = Convert.ToInt32(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.LCM_SCALE_Y_DEFAULT:
                        re_settingFormat.iLCM_SCALE_Y_Default = Convert.ToInt32(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.LCM_SCALE_X:
                        re_settingFormat.iLCM_SCALE_X = Convert.ToInt32(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.LCM_SCALE_Y:
                        re_settingFormat.iLCM_SCALE_Y = Convert.ToInt32(xmlNode.InnerText);
                        break;
                    // Integer keys go through Convert.ToInt32, so text such as 1.5 throws
                    // FormatException rather than being rounded.
                    case CommonExt.SettingXML.LCM_LCD_AA_X:
                        re_settingFormat.iLCM_LCD_AA_X = Convert.ToInt32(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.LCM_LCD_AA_Y:
                        re_settingFormat.iLCM_LCD_AA_Y = Convert.ToInt32(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.LCM_TP_AA_X:
                        re_settingFormat.iLCM_TP_AA_X = Convert.ToInt32(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.LCM_TP_AA_Y:
                        re_settingFormat.iLCM_TP_AA_Y = Convert.ToInt32(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.OFFSET_X:
                        re_settingFormat.iOFFSET_X = Convert.ToInt32(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.OFFSET_Y:
                        re_settingFormat.iOFFSET_Y = Convert.ToInt32(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.Holding_Time:
                        re_settingFormat.dHoldingTime = Convert.ToDouble(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.Save_Raw:
                        re_settingFormat.isSaveRawData = Convert.ToBoolean(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.CalculateScale:
                        re_settingFormat.isCalculateScale = Convert.ToBoolean(xmlNode.InnerText);
                        break;                       
                    // Corner coordinates are doubles parsed with the current culture, the same
                    // culture ToString uses when SaveSetting writes them.
                    case CommonExt.SettingXML.MachineLeftTopX:
                        re_settingFormat.dLeftTopX = Convert.ToDouble(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.MachineLeftTopY:
                        re_settingFormat.dLeftTopY = Convert.ToDouble(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.MachineLeftDownX:
                        re_settingFormat.dLeftDownX = Convert.ToDouble(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.MachineLeftDownY:
                        re_settingFormat.dLeftDownY = Convert.ToDouble(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.MachineRightTopX:
                        re_settingFormat.dRightTopX = Convert.ToDouble(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.MachineRightTopY:
                        re_settingFormat.dRightTopY = Convert.ToDouble(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.MachineRightDownX:
                        re_settingFormat.dRightDownX = Convert.ToDouble(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.MachineRightDownY:
                        re_settingFormat.dRightDownY = Convert.ToDouble(xmlNode.InnerText);
                        break;

                    case CommonExt.SettingXML.NewSunUp_Indentation:
                        re_settingFormat.NewSunUp_Indentation = Convert.ToBoolean(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.StDevP_StartIndex:
                        // The start index is held as a double here; TrimForStdDevP truncates it to
                        // an int when it is used.
                        re_settingFormat.dStDevP_StartIndex = Convert.ToDouble(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.Gen_BRIVERIA_Report:
                        re_settingFormat.GenBriveriaReport = Convert.ToBoolean(xmlNode.InnerText);
                        break;
                    case CommonExt.SettingXML.Pass_Rate_ByID:
                        re_settingFormat.PassRateByID = Convert.ToBoolean(xmlNode.InnerText);
                        break;

                }
            }
            return re_settingFormat;
        }

        /// <summary>
        /// Writes one element per SettingXML member under a Setting root and saves to sSetting_URL.
        /// It returns true once saved, and errors surface as exceptions.
        /// </summary>
        public Boolean SaveSetting(CommonExt.Setting_Format settingFormat)
        {
            XmlDocument xmlDoc = new XmlDocument();
            XmlDeclaration xmlDeclaration = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "");
            xmlDoc.AppendChild(xmlDeclaration);
            XmlElement xmlSetting = xmlDoc.CreateElement("Setting");
            xmlDoc.AppendChild(xmlSetting);

            foreach (CommonExt.SettingXML enumValue in ThirdPartyTools.EnumTool.EnumToList<CommonExt.SettingXML>())
            {
                // Naming the element from enum ToString keeps it equal to the name LoadSetting
                // queries. Renaming an enum member therefore changes the file format both ways.
                XmlElement xmlNew = xmlDoc.CreateElement(enumValue.ToString());
                switch(enumValue)
                {
                    case CommonExt.SettingXML.Machine:
                        xmlNew.InnerText = settingFormat.iMachineSelectedIndex.ToString();
                        break;
                    case CommonExt.SettingXML.Cloumns:
                        xmlNew.InnerText = settingFormat.iColumns.ToString();
                        break;
                    case CommonExt.SettingXML.Rows:
                        xmlNew.InnerText = settingFormat.iRows.ToString();
                        break;
                    case CommonExt.SettingXML.X_Res:
                        xmlNew.InnerText = settingFormat.iXRes.ToString();
                        break;
                    case CommonExt.SettingXML.Y_Res:
                        xmlNew.InnerText = settingFormat.iYRes.ToString();
                        break;
                    case CommonExt.SettingXML.Width:
                        xmlNew.InnerText = settingFormat.dWidth.ToString();
                        break;
                    case CommonExt.SettingXML.Height:
                        xmlNew.InnerText = settingFormat.dHeight.ToString();
                        break;
                    case CommonExt.SettingXML.Border_Width:
                        xmlNew.InnerText = settingFormat.dBorderWidth.ToString();
                        break;
                    case CommonExt.SettingXML.Border_Height:
                        xmlNew.InnerText = settingFormat.dBorderHeight.ToString();
                        break;
                    case CommonExt.SettingXML.Patten_URL:
                        xmlNew.InnerText = settingFormat.sPattern_URL;
                        break;
                    case CommonExt.SettingXML.Edge_Limit:
                        xmlNew.InnerText = settingFormat.dEdgeLimit.ToString();
                        break;
                    case CommonExt.SettingXML.Center_Limit:
                        xmlNew.InnerText = settingFormat.dCenterLimit.ToString();
                        break;
                    case CommonExt.SettingXML.Judgement_Criteria:
                        xmlNew.InnerText = settingFormat.iJudgementSelectedIndex.ToString();
                        break;
                    case CommonExt.SettingXML.IDEAL_MAPPING:
                        xmlNew.InnerText = settingFormat.isIDEALMAPPING.ToString();
                        break;
                    case CommonExt.SettingXML.LCM_SCALE_X_DEFAULT:
                        xmlNew.InnerText = settingFormat.iLCM_SCALE_X_Default.ToString();
                        break;
                    case CommonExt.SettingXML.LCM_SCALE_Y_DEFAULT:
                        xmlNew.InnerText = settingFormat.iLCM_SCALE_Y_Default.ToString();
                        break;
                    case CommonExt.SettingXML.LCM_SCALE_X:
                        xmlNew.InnerText = settingFormat.iLCM_SCALE_X.ToString();
                        break;
                    case CommonExt.SettingXML.LCM_SCALE_Y:
                        xmlNew.InnerText = settingFormat.iLCM_SCALE_Y.ToString();
                        break;
                    case CommonExt.SettingXML.LCM_LCD_AA_X:
                        xmlNew.InnerText = settingFormat.iLCM_LCD_AA_X.ToString();
                        break;
                    case CommonExt.SettingXML.LCM_LCD_AA_Y:
                        xmlNew.InnerText = settingFormat.iLCM_LCD_AA_Y.ToString();
                        break;
                    case CommonExt.SettingXML.LCM_TP_AA_X:
                        xmlNew.InnerText = settingFormat.iLCM_TP_AA_X.ToString();
                        break;
                    case CommonExt.SettingXML.LCM_TP_AA_Y:
                        xmlNew.InnerText = settingFormat.iLCM_TP_AA_Y.ToString();
                        break;
                    case CommonExt.SettingXML.OFFSET_X:
                        xmlNew.InnerText = settingFormat.iOFFSET_X.ToString();
                        break;
                    case CommonExt.SettingXML.OFFSET_Y:
                        xmlNew.InnerText = settingFormat.iOFFSET_Y.ToString();
                        break;
                    case CommonExt.SettingXML.Holding_Time:
                        xmlNew.InnerText = settingFormat.dHoldingTime.ToString();
                        break;
                    case CommonExt.SettingXML.Save_Raw:
                        xmlNew.InnerText = settingFormat.isSaveRawData.ToString();
                        break;
                    case CommonExt.SettingXML.CalculateScale:
                        xmlNew.InnerText = settingFormat.isCalculateScale.ToString();
                        break;
                    case CommonExt.SettingXML.MachineLeftTopX:
                        xmlNew.InnerText = settingFormat.dLeftTopX.ToString();
                        break;
                    case CommonExt.SettingXML.MachineLeftTopY:
                        xmlNew.InnerText = settingFormat.dLeftTopY.ToString();
                        break;
                    case CommonExt.SettingXML.MachineLeftDownX:
                        xmlNew.InnerText = settingFormat.dLeftDownX.ToString();
                        break;
                    case CommonExt.SettingXML.MachineLeftDownY:
                        xmlNew.InnerText = settingFormat.dLeftDownY.ToString();
                        break;
                    case CommonExt.SettingXML.MachineRightTopX:
                        xmlNew.InnerText = settingFormat.dRightTopX.ToString();
                        break;
                    case CommonExt.SettingXML.MachineRightTopY:
                        xmlNew.InnerText = settingFormat.dRightTopY.ToString();
                        break;
                    case CommonExt.SettingXML.MachineRightDownX:
                        xmlNew.InnerText = settingFormat.dRightDownX.ToString();
                        break;
                    case CommonExt.SettingXML.MachineRightDownY:
                        xmlNew.InnerText = settingFormat.dRightDownY.ToString();
                        break;

                    case CommonExt.SettingXML.NewSunUp_Indentation:
                        xmlNew.InnerText = settingFormat.NewSunUp_Indentation.ToString();
                        break;
                    case CommonExt.SettingXML.StDevP_StartIndex:
                        xmlNew.InnerText = settingFormat.dStDevP_StartIndex.ToString();
                        break;
                    case CommonExt.SettingXML.Gen_BRIVERIA_Report:
                        xmlNew.InnerText = settingFormat.GenBriveriaReport.ToString();
                        break;
                    case CommonExt.SettingXML.Pass_Rate_ByID:
                        xmlNew.InnerText = settingFormat.PassRateByID.ToString();
                        break;

                }
                // The element is appended even when no case set its text, so a member without a
                // case is written as an empty element.
                xmlSetting.AppendChild(xmlNew);                
            }


            // Save overwrites the target file completely. Keys that are not in the enum are not
            // preserved from an earlier file.
            xmlDoc.Save(settingFormat.sSetting_URL);
            return true;
        }



        #region Calculate Core Algorithm

        /// <summary>
        ///  取得直線方程式中的 k, b 值
        /// </summary>
        /// <param name="p1">直線上的第一個點</param>
        /// <param name="p2">直線上的第二個點</param>
        /// <returns>回傳結構,內部有 k, b 值</returns>
        private LineEquation GetLineEquation(ThirdPartyTools.PointD p1, ThirdPartyTools.PointD p2)
        {
            LineEquation re_lineEquation = new LineEquation();
            // The slope is rise over run. For (0,1) and (2,5), k = 4/2 = 2. When both X values are
            // equal, double division gives infinity or NaN instead of throwing.
            re_lineEquation.k = (p2.Y - p1.Y) / (p2.X - p1.X);
            // The intercept comes from solving y = kx + b at p1; continuing the example, b = 1 −
            // 2·0 = 1.
            re_lineEquation.b = p1.Y - re_lineEquation.k * p1.X;

            return re_lineEquation;
        }
        /// <summary>
        /// The integer differences are cast to double before dividing, so (1,0) to (3,1) gives k =
        /// 0.5 instead of the integer result 0. Equal X values give infinity or NaN, not
        /// DivideByZeroException.
        /// </summary>
        private LineEquation GetLineEquation(Point p1, Point p2)
        {
            LineEquation re_lineEquation = new LineEquation();
            re_lineEquation.k = (double)(p2.Y - p1.Y) / (double)(p2.X - p1.X);
            re_lineEquation.b = p1.Y - re_lineEquation.k * p1.X;

            return re_lineEquation;
        }
        /// <summary>
        /// Same formula for float points. The float differences are widened to double before
        /// division, so k carries double precision from that point on.
        /// </summary>
        private LineEquation GetLineEquation(PointF p1, PointF p2)
        {
            LineEquation re_lineEquation = new LineEquation();
            re_lineEquation.k = (double)(p2.Y - p1.Y) / (double)(p2.X - p1.X);
            re_lineEquation.b = p1.Y - re_lineEquation.k * p1.X;

            return re_lineEquation;
        }

        /// <summary>
        /// 計算 每個Pixel 外切正矩形的 長寬 
        /// </summary>
        /// <param name="p">Pixel 的 位置</param>
        /// <returns>以 mm 為單位的 長寬 結構 PointD </returns>
        private ThirdPartyTools.PointD PixeltoMillimeter(ThirdPartyTools.PointD p)
        {
            // Pixel index 0 maps to 0 mm and index dICResX − 1 maps to the full dPanelWidth. For
            // example, a width of 100 with 1001 pixels gives 0.1 mm per step, so pixel 500 becomes
            // 50.0. Results are rounded to 3 decimals, with exact ties going to the even digit.
            // This overload reads the instance fields, which must be set beforehand.
            double x = Math.Round(p.X * (dPanelWidth / (dICResX - 1)), 3, MidpointRounding.ToEven);
            double y = Math.Round(p.Y * (dPanelHeight / (dICResY - 1)), 3, MidpointRounding.ToEven);
            return new PointD(x, y);
        }
        /// <summary>
        /// Same mapping as the field-based overload, but the panel size and resolution are passed
        /// in and shadow the instance fields. A resolution of 1 divides by zero and yields infinity
        /// or NaN.
        /// </summary>
        private ThirdPartyTools.PointD PixeltoMillimeter(ThirdPartyTools.PointD p,double dPanelWidth,double dPanelHeight,double dResX,double dResY)
        {
            double x = Math.Round(p.X * (dPanelWidth / (dResX - 1)), 3, MidpointRounding.ToEven);
            double y = Math.Round(p.Y * (dPanelHeight / (dResY - 1)), 3, MidpointRounding.ToEven);
            return new PointD(x, y);
        }
        /// <summary>
        ///  取得 一點 相對 一直線 的 距離
        /// </summary>
        /// <param name="p">目標點</param>
        /// <param name="line">目標線</param>
        /// <returns></returns>
        private double DotToLineDistance(ThirdPartyTools.PointD p, LineEquation line)
        {
            double re_dis = 0;
            // Rewrites y = kx + b as kx − y + b = 0 and applies |Ax0 + By0 + C| / √(A² + B²) with
            // B = −1. For the line k = 0, b = 2 and the point (5,5), the result is |0 − 5 + 2| / 1
            // = 3. A line from equal X values has an infinite k, which makes the result NaN.
            re_dis = Math.Abs(line.k * p.X - p.Y + line.b) / Math.Sqrt(Math.Pow(line.k, 2) + Math.Pow(-1, 2));
            return re_dis;
        }

        /// <summary>
        ///  計算  兩點距離
        /// </summary>
        /// <param name="p1">目標點 1</param>
        /// <param name="p2">目標點 2</param>
        /// <returns></returns>
        private double DotToDotDistance(ThirdPartyTools.PointD p1, ThirdPartyTools.PointD p2)
        {
            double re_dis = 0;
            // Euclidean distance; the points (0,0) and (3,4) give √(9 + 16) = 5.
            re_dis = Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));
            return re_dis;
        }

        /// <summary>
        /// The values left after dStDevP_StartIndex values are trimmed from each end, before the
        /// deviation is taken. For example, 20 values with a start index of 2 keep indices 2 to
        /// 17, which is 16 values. If fewer than twice the start index remain, no values are
        /// trimmed.
        /// </summary>
        private List<double> TrimForStdDevP(List<double> lsInput)
        {
            // Reads the start index from the shared settings and truncates it toward zero, so 2.7
            // trims 2 values from each end. A negative value makes GetRange throw.
            int iStart = (int)(double)m_Panel_LocalVar.PanelTestTool_Var.SettingVar.dStDevP_StartIndex;
            // At exactly twice the start index, GetRange returns an empty list; for example, 4
            // values with a start index of 2 keep nothing. CalculateStdDevP then reports −1.
            return lsInput.Count >= 2 * iStart ? lsInput.GetRange(iStart, lsInput.Count - 2 * iStart) : lsInput;
        }

        /// <summary>
        /// Population standard deviation, √(Σ(d − mean)² / N), dividing by N rather than N − 1. It
        /// is usually applied to the list TrimForStdDevP returns.
        /// </summary>
        private double CalculateStdDevP(List<double> lsInput)
        {
            // −1 is the result for an empty list, since a real deviation is never negative; a
            // single value gives 0.
            double re_StDevP = -1;
            if (lsInput.Count > 0)
            {
                double avg = lsInput.Average();
                double sum = lsInput.Sum(d => Math.Pow(d - avg, 2));
                // For {2,4,4,4,5,5,7,9}, the mean is 5 and the squared deviations sum to 32. Then
                // 32 / 8 = 4, whose square root is 2.
                re_StDevP = Math.Sqrt((sum) / (lsInput.Count()));
            }
            return re_StDevP;
        }
        #endregion





    }
}
