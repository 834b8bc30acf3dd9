using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LogAnalysisTool_Lib.Func;
using CSharp_PlayBar;
using CommonExt;

namespace LogAnalysis_Tool.Func
{
    /// <summary>
    /// Reads back the CDC records that the CDC tool writes (CDCTool.RecordFile_Header and
    /// RecordCDC_RAW/RecordPen_RAW through CreateCdcHandle, UpdateCdcLogInfo, WriteFileHeader and
    /// WriteRawData). A record file starts with the log info, one CDC_INFO_TAG per line, where X
    /// Channel, Y Channel and Key Amounts are the sizes given to CreateCdcHandle. Each
    /// WriteRawData call then adds one record; the records of one frame_id make one frame.
    /// Info lines are "tag=value;" (the tag as its number, as format_str_helper gives it), records
    /// "F=frame_id;T=time_ms;D=data_type;X=x;Y=y;S=swap_xy(0/1);V=v,v,...;".
    /// Values run x per row; a record written with swap_xy holds them y per column and is turned
    /// back here, e.g. pen Y (x = Y channels, y = terms) is kept term by term. The short-line
    /// records (SC_LK_X/Y) and delta messages have no place in a replay frame and are skipped.
    /// </summary>
    public class CDC_Replay
    {
        /// <summary>
        /// Every imported file by full name. isValidFile is set once the file has been read.
        /// </summary>
        public Dictionary<string, CdcLogContent> m_AllLogs = new Dictionary<string, CdcLogContent>();

        /// <summary>
        /// _PlayBar_VAR, VarCDCTool_Multi and Var_Multi hold one entry per file at the file's
        /// m_idx, so the three lists stay the same length and order.
        /// </summary>
        public NotStaticVar LocalVariable = new NotStaticVar();

        /// <summary>
        /// The per-file lists of the replay, as in the CommonExt copy the CDC code was written
        /// with; the built CommonExt's NotStaticVar holds one device's state instead.
        /// </summary>
        public class NotStaticVar
        {
            public List<MultiCommon_VAR> Var_Multi = new List<MultiCommon_VAR>();
            public List<MultiCDCTool_VAR> VarCDCTool_Multi = new List<MultiCDCTool_VAR>();
            public List<PlayBar_Var> _PlayBar_VAR = new List<PlayBar_Var>();
        }

        /// <summary>
        /// One record file: its frames and the panel setup read from it.
        /// </summary>
        public class PlayBar_Var
        {
            public List<_PlayBar_Frame_New> PlayBar_Frame_New = new List<_PlayBar_Frame_New>();
            public CdcFunc.CdcInfo cdcinfo = new CdcFunc.CdcInfo();
            public string full_fn;
            public string fn;
        }

        private class CdcRecord
        {
            public int iFrameId;
            public double dTime;
            public CDC.CDC_DATA_TYPE DataType;
            public int iX;
            public int iY;
            public bool bSwap;
            public List<int> Val = new List<int>();
        }

        /// <summary>
        /// Adds one empty entry to each of the three lists and returns its index.
        /// </summary>
        public int Buffer_Init()
        {
            LocalVariable._PlayBar_VAR.Add(new PlayBar_Var());
            LocalVariable.VarCDCTool_Multi.Add(new MultiCDCTool_VAR());
            LocalVariable.Var_Multi.Add(new MultiCommon_VAR { DevPanelInfo = new Panel_Info() });
            return LocalVariable._PlayBar_VAR.Count - 1;
        }

        public bool Load_RecordFile_CDC(string filename)
        {
            Dictionary<CDC.CDC_INFO_TAG, string> info = new Dictionary<CDC.CDC_INFO_TAG, string>();
            List<CdcRecord> records = new List<CdcRecord>();

            foreach (string line in GetLines(filename))
            {
                string str = line.Trim();
                if (str.StartsWith("F="))
                {
                    Dictionary<string, string> fields = new Dictionary<string, string>();
                    foreach (string item in str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        int pos = item.IndexOf('=');
                        if (pos > 0)
                            fields[item.Substring(0, pos)] = item.Substring(pos + 1);
                    }
                    CdcRecord rec = new CdcRecord();
                    int type;
                    if (!new string[] { "F", "T", "D", "X", "Y", "V" }.All(fields.ContainsKey) || !int.TryParse(fields["F"], out rec.iFrameId) || !double.TryParse(fields["T"], out rec.dTime)
                        || !int.TryParse(fields["D"], out type) || !int.TryParse(fields["X"], out rec.iX) || !int.TryParse(fields["Y"], out rec.iY)
                        || !AddValues(fields["V"], rec.Val))
                        return SetResult(filename, null, null);
                    rec.DataType = (CDC.CDC_DATA_TYPE)type;
                    rec.bSwap = fields.ContainsKey("S") && fields["S"] == "1";
                    records.Add(rec);
                }
                else if (str.EndsWith(";") && str.IndexOf('=') > 0)
                {
                    int tag;
                    if (int.TryParse(str.Substring(0, str.IndexOf('=')), out tag))
                        info[(CDC.CDC_INFO_TAG)tag] = str.Substring(str.IndexOf('=') + 1).TrimEnd(';');
                }
            }
            return SetResult(filename, info, records);
        }

        /// <summary>
        /// The .csv files are the later files of the same recording (RecordFile_Header names the
        /// first file .cdc and the following ones .N.csv), written the same way.
        /// </summary>
        public bool Load_RecordFile_CSV(string filename)
        {
            return Load_RecordFile_CDC(filename);
        }

        private IEnumerable<string> GetLines(string filename)
        {
            CdcLogContent log = m_AllLogs[filename];
            if (log.content != null)
                return log.content;
            return File.ReadAllLines(filename);
        }

        private bool AddValues(string str, List<int> val)
        {
            foreach (string item in str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int v;
                if (!int.TryParse(item.Trim(), out v))
                    return false;
                val.Add(v);
            }
            return true;
        }

        /// <summary>
        /// Fills the file's entries from its info and records. A file that cannot be read (info or
        /// records null, no channel size, no frame, or a record whose value count is not x*y)
        /// keeps isValidFile false.
        /// </summary>
        private bool SetResult(string filename, Dictionary<CDC.CDC_INFO_TAG, string> info, List<CdcRecord> records)
        {
            CdcLogContent log = m_AllLogs[filename];
            PlayBar_Var bar = LocalVariable._PlayBar_VAR[log.m_idx];
            bar.full_fn = filename;
            bar.fn = Path.GetFileName(filename);
            log.fn = bar.fn;
            log.isValidFile = false;

            int iX, iY, iKey = 0;
            if (info == null || records.Count == 0
                || !info.ContainsKey(CDC.CDC_INFO_TAG.CDC_INFO_X_CH) || !int.TryParse(info[CDC.CDC_INFO_TAG.CDC_INFO_X_CH], out iX)
                || !info.ContainsKey(CDC.CDC_INFO_TAG.CDC_INFO_Y_CH) || !int.TryParse(info[CDC.CDC_INFO_TAG.CDC_INFO_Y_CH], out iY)
                || records.Any(r => r.Val.Count != r.iX * r.iY))
                return false;
            if (info.ContainsKey(CDC.CDC_INFO_TAG.CDC_INFO_KEY_CNTS))
                int.TryParse(info[CDC.CDC_INFO_TAG.CDC_INFO_KEY_CNTS], out iKey);

            enCDCSMStyle style = enCDCSMStyle.None;
            _PlayBar_Frame_New frame = new _PlayBar_Frame_New();
            for (int i = 0; i < records.Count; i++)
            {
                CdcRecord rec = records[i];
                if (i == 0 || rec.iFrameId != records[i - 1].iFrameId)
                {
                    frame = new _PlayBar_Frame_New();
                    frame.FrameNo = rec.iFrameId;
                    frame.FrameTime = rec.dTime;
                    frame.Record_PenData = new Dictionary<enPenCDC, List<short>>();
                }
                int[] val = rec.Val.ToArray();
                if (rec.bSwap)
                {
                    // Value (x, y) is at x * Y + y in a swapped record and goes to y * X + x.
                    for (int x = 0; x < rec.iX; x++)
                        for (int y = 0; y < rec.iY; y++)
                            val[y * rec.iX + x] = rec.Val[x * rec.iY + y];
                }
                switch (rec.DataType)
                {
                    case CDC.CDC_DATA_TYPE.CDC_DATA_MC:
                        frame.AA_Mutual = new int[rec.iX, rec.iY];
                        for (int y = 0; y < rec.iY; y++)
                            for (int x = 0; x < rec.iX; x++)
                                frame.AA_Mutual[x, y] = val[y * rec.iX + x];
                        style |= enCDCSMStyle.Mutual;
                        break;
                    case CDC.CDC_DATA_TYPE.CDC_DATA_SC_X:
                        frame.AA_Self_X = val;
                        style |= enCDCSMStyle.Self_X;
                        break;
                    case CDC.CDC_DATA_TYPE.CDC_DATA_SC_Y:
                        frame.AA_Self_Y = val;
                        style |= enCDCSMStyle.Self_Y;
                        break;
                    case CDC.CDC_DATA_TYPE.CDC_DATA_PEN_X:
                        frame.Record_PenData[enPenCDC._X] = val.Select(v => (short)v).ToList();
                        bar.cdcinfo.iPenTermsRow = rec.iY;
                        style |= enCDCSMStyle.Pen;
                        break;
                    case CDC.CDC_DATA_TYPE.CDC_DATA_PEN_Y:
                        frame.Record_PenData[enPenCDC._Y] = val.Select(v => (short)v).ToList();
                        bar.cdcinfo.iPenTermsCol = rec.iY;
                        style |= enCDCSMStyle.Pen;
                        break;
                    case CDC.CDC_DATA_TYPE.CDC_DATA_KEY_MC:
                        frame.Key_Mutual = val;
                        style |= enCDCSMStyle.Key;
                        break;
                    case CDC.CDC_DATA_TYPE.CDC_DATA_KEY_SC_X:
                        frame.Key_Self_X = val;
                        style |= enCDCSMStyle.Key;
                        break;
                    case CDC.CDC_DATA_TYPE.CDC_DATA_KEY_SC_Y:
                        frame.Key_Self_Y = val;
                        style |= enCDCSMStyle.Key;
                        break;
                }
                if (i == records.Count - 1 || records[i + 1].iFrameId != rec.iFrameId)
                    bar.PlayBar_Frame_New.Add(frame);
            }

            bar.cdcinfo.iChannelX = iX;
            bar.cdcinfo.iChannelY = iY;
            bar.cdcinfo.iKeyAmounts = iKey;
            bar.cdcinfo.sMCU = info.ContainsKey(CDC.CDC_INFO_TAG.CDC_INFO_MCU_TYPE) ? info[CDC.CDC_INFO_TAG.CDC_INFO_MCU_TYPE] : "";
            bar.cdcinfo.Mutual_CDC_Name = info.ContainsKey(CDC.CDC_INFO_TAG.CDC_INFO_SENSING_METHOD) ? info[CDC.CDC_INFO_TAG.CDC_INFO_SENSING_METHOD] : "";
            bar.cdcinfo.CDC_Data_Style = style;

            LocalVariable.VarCDCTool_Multi[log.m_idx].CDC_Data_Style = style;
            LocalVariable.Var_Multi[log.m_idx].DevPanelInfo.iKeyAmounts = iKey;

            log.iChannelX = iX;
            log.iChannelY = iY;
            log.IC_type = info.ContainsKey(CDC.CDC_INFO_TAG.CDC_INFO_IC_TYPE) ? info[CDC.CDC_INFO_TAG.CDC_INFO_IC_TYPE] : "";
            log.isValidFile = true;
            return true;
        }
    }
}
