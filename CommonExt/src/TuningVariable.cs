/*
 * Keeps tuning-parameter state grouped into XML_DATA pages. Each page has a page ID, mode ID,
 * start address and a list of TuningParameter entries, and each entry has an offset, a length,
 * limits and display settings. The class also holds template and XML paths, version text, a copy
 * of the original tuning bytes, dummy-data values and firmware mode counts. It has no logic of its
 * own.
 */
using System;
using System.Collections.Generic;

namespace CommonExt
{
    public class TuningVariable
    {
        public struct TuningParameter
        {
            public string strName;
            public int inOffset;
            public int inLen;
            public List<int> alValue;
            /// <summary>
            /// The limits are uint while alValue holds int, so in C# a comparison between them
            /// promotes both sides to long.
            /// </summary>
            public uint inMin;
            public uint inMax;
            public string strClassify;
            public string strGroup;
            public ValueFormat inFormat;
            public ShowType inShowType;
            public List<int> inBoxValue;
            public string strFontColor;
            public bool boShare;
            public bool boVisible;
            public string strHint;
            /// <summary>
            /// Fields are assigned one by one. alValue and inBoxValue keep the caller's list
            /// references, so later changes to those lists show through the struct.
            /// </summary>
            public TuningParameter(String Name, int offset, int Len,
                List<int> Value, uint Min, uint Max, String Classify, string Group,
                ValueFormat Format, ShowType ShowType, List<int> BoxValue, string FontColor, bool Share, bool Visible, String Hint)
            {
                strName = Name;
                inOffset = offset;
                inLen = Len;
                alValue = Value;
                inMin = Min;
                inMax = Max;
                strClassify = Classify;
                strGroup = Group;
                inFormat = Format;
                inShowType = ShowType;
                inBoxValue = BoxValue;
                boShare = Share;
                boVisible = Visible;
                strFontColor = FontColor;
                strHint = Hint;
            }
        }
        public struct XML_DATA
        {
            public string strPageName;
            public int inPageID;
            public int inModeID;
            public uint inStartAddr;
            public List<TuningParameter> lsTuningVar;
        }

        /// <summary>
        /// The three lists start empty, while iTuningDataOriginal and strFileName start null.
        /// </summary>
        public List<XML_DATA> lsXML = new List<XML_DATA>();
        public List<XML_DATA> lsGroup = new List<XML_DATA>();
        public List<string> lsXMLGroups = new List<string>();

        public byte[] iTuningDataOriginal;//back up
        public string strTPLPathandFileName = "";
        public string strTPLPath = "";
        public string strXmlPath = "";
        public string strTuningVersionTPL = "";
        public string strTuningVersionHex = "";
        public bool bRunningStatus;
        //FRR Dummy Data
        public int inDummyDataAddr, inDummyDataLen, inDummyData;

        public string strFileName;

        public int inFWSupportModes, inFWEnabledModes, inFWCurrentModeNumber;

        public bool bFWSupportCRC;

        //20221103 Count read params times, It's too much and is redundant
        public bool bReadParams_done;
    }
}
