/*
 * Parses one log file, already loaded as lines, into its entry in m_AllLogs, and reads threshold
 * specs into GBV.m_Log_Thr. Parse_Data drives the flow. It rejects files that contain ",,,," lines
 * and takes the channel size from an "IC Channel" line or, failing that, from the daemon table
 * headers. It then reads the header fields and runs the charge-curve and noise-frequency scans
 * before handing off to GetRawData. The scanners share a ref now_idx cursor into the line list:
 * each starts reading at it and moves it for the next stage, so their call order matters. The row
 * helpers count rows in a caller-owned i_Ych against the expected Y size and move the cursor when
 * a block is complete, while GetLogSpec fills per-node threshold lists from item headers and
 * numeric rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace LogAnalysisTool_Lib.Func
{
    public partial class StatisticsFunc
    {
        /// <summary>
        /// Walks the charge-curve block from now_idx, which Find_ChargeCurve sets to the Max
        /// opening tag line. Rows before the Avg tag go into data[0] and NodeCoord; rows after it
        /// go into data[1]. Returns true only on the closing Avg tag, with now_idx at that line. A
        /// malformed Position line or the start of the noise section returns false, and running off
        /// the end of the list also returns false.
        /// </summary>
        private bool Parse_ChargeCurve(ref ChargeCurve _rawdata, ref int now_idx, List<string> data)
        {
            // isMax selects the target: true for the Max block's rows and coordinates, false once
            // the Avg opening tag is passed.
            bool isMax = true;
            int first_iter = 0;// y
            // GetRange copies the tail from now_idx, so writes to now_idx inside the loop do not
            // change which lines are visited.
            foreach (string line in data.GetRange(now_idx, data.Count - now_idx))
            {
                // Spaces are stripped before the test, so the marker matches however spaces are
                // placed around it. Every run of digits in the whole line is collected, including
                // any in the label before the comma.
                if (line.Replace(" ", "").Contains(",Position:{"))
                {
                    List<string> _temp = new List<string>();
                    System.Text.RegularExpressions.RegexOptions opt = System.Text.RegularExpressions.RegexOptions.Multiline;
                    foreach (System.Text.RegularExpressions.Match _m in System.Text.RegularExpressions.Regex.Matches(line, "[0-9]+", opt))
                    {
                        _temp.Add(_m.Value);
                    }
                    // Exactly three digit runs are required; any other count ends the parse with
                    // now_idx at the first line in the list with this exact text. A line whose
                    // runs are 12, 3 and 7 stores "12,3,7".
                    if (_temp.Count != 3)
                    {
                        now_idx = data.IndexOf(line);
                        return false;
                    }
                    else
                    {
                        // Coordinates are stored only while isMax is true; Position lines inside
                        // the Avg block are still checked for three numbers but not kept.
                        if (isMax)
                            _rawdata.NodeCoord.Add(string.Format("{0},{1},{2}", _temp[0], _temp[1], _temp[2]));
                    }
                    continue;
                }
                if (line.Replace(" ", "").Replace("\t", "").Contains("Value,"))
                {
                    // Spaces and asterisks are dropped and the rest is split on commas, so "Value,
                    // 12, *34, 56" gives [12, 34, 56]. Fields that fail int.TryParse are skipped
                    // rather than failing the line.
                    string[] _tmpArr = line.Replace(" ", string.Empty).Replace("*", string.Empty).Split(',');
                    List<int> _tmpDataSet = new List<int>();
                    foreach (string tmp in _tmpArr)
                    {
                        int _v;
                        if (tmp != "Value" && tmp != "" && int.TryParse(tmp, out _v))
                        {
                            _tmpDataSet.Add(_v);
                        }
                    }
                    // Rows are keyed by their order in the block: 0, 1, 2 and so on.
                    // Dictionary.Add throws on a repeated key. The counter grows with each row and
                    // resets to 0 only at the Avg opening tag, where the target switches to
                    // data[1].
                    if (isMax)
                        _rawdata.data[0].Add(first_iter, _tmpDataSet);
                    else
                        _rawdata.data[1].Add(first_iter, _tmpDataSet);


                    first_iter++;
                    continue;
                }
                // The opening Avg tag text comes from the description of ChargeCurveValue.Avg.
                // From here on, rows go to data[1], numbered from 0 again.
                if (line.Contains(string.Format("<{0}>", Utility.GetDescriptionFromEnumValue(ChargeCurveValue.Avg))))
                {
                    first_iter = 0;
                    isMax = false;// now parse charge curve avg
                    continue;
                }
                // The closing Avg tag is the only successful exit; now_idx is set to the first
                // line in the whole list equal to this text.
                if (line.Contains(string.Format("</{0}>", Utility.GetDescriptionFromEnumValue(ChargeCurveValue.Avg))))
                {
                    now_idx = data.IndexOf(line);
                    return true;
                }
                // Reaching the bracketed noise section header means no closing tag was seen.
                // now_idx is left one line before the header, so the noise scan that runs next
                // starts in front of it.
                if (line.Contains("[Noise_Frequency_Scan]"))// next section... finish
                {
                    now_idx = data.IndexOf(line) - 1;
                    return false;                    
                }
            }
            // Falling off the end of the list returns false with now_idx unchanged.
            return false;
        }

        /// <summary>
        /// Resets the entry's ChargeCurve, then looks from now_idx for the Charge_Curve_Scan marker
        /// and reads its settings lines until the Max tag, where Parse_ChargeCurve takes over.
        /// exist and valid become true only when that parse succeeds. On success, now_idx stays at
        /// the Max tag line, because Parse_ChargeCurve moves only the local copy idx. On failure it
        /// points at the offending line or one line before the noise section.
        /// </summary>
        private bool Find_ChargeCurve(string fullName, List<string> data, ref int now_idx)
        {
            // Both dictionaries are created fresh on every call, so a re-parse never mixes in rows
            // from an earlier run.
            m_AllLogs[fullName]._ChargeCurve = new ChargeCurve();
            m_AllLogs[fullName]._ChargeCurve.data[0] = new Dictionary<int, List<int>>();
            m_AllLogs[fullName]._ChargeCurve.data[1] = new Dictionary<int, List<int>>();
            m_AllLogs[fullName]._ChargeCurve.exist = false;
            m_AllLogs[fullName]._ChargeCurve.valid = false;
            bool find = false;
            foreach (string line in data.GetRange(now_idx, data.Count - now_idx))
            {
                // The marker line itself falls straight into the checks below in the same pass.
                if (line.Contains("Charge_Curve_Scan"))
                {
                    find = true;
                }
                if (find)
                {
                    if (line.Contains("Frame_Count"))
                    {
                        // The value is the second comma field; a missing field or non-numeric text
                        // throws, and the exception reaches the catch in Parse_Data.
                        m_AllLogs[fullName]._ChargeCurve.frm_cnt = short.Parse(line.Split(',')[1]);
                        continue;
                    }
                    // All digit runs in the line are taken in order as start, step and end, so
                    // "Frequency_Interval,100,10,300" gives iStart 100, iStep 10 and iEnd 300. Any
                    // count other than three fails the scan with now_idx on this line.
                    if (line.Contains("Frequency_Interval"))
                    {
                        List<string> _temp = new List<string>();
                        System.Text.RegularExpressions.RegexOptions opt = System.Text.RegularExpressions.RegexOptions.Multiline;
                        foreach (System.Text.RegularExpressions.Match _m in System.Text.RegularExpressions.Regex.Matches(line, "[0-9]+", opt))
                        {
                            _temp.Add(_m.Value);
                        }
                        if (_temp.Count == 3)
                        {
                            m_AllLogs[fullName]._ChargeCurve.iStart = int.Parse(_temp[0]);
                            m_AllLogs[fullName]._ChargeCurve.iStep = int.Parse(_temp[1]);
                            m_AllLogs[fullName]._ChargeCurve.iEnd = int.Parse(_temp[2]);
                        }
                        else
                        {
                            now_idx = data.IndexOf(line);
                            return false;
                        }
                        continue;                        
                    }
                    if (line.Contains("Shot Cnts"))
                    {
                        m_AllLogs[fullName]._ChargeCurve.shot_cnt = short.Parse(line.Split(',')[1]);
                        continue;                        
                    }
                    if (line.Contains(string.Format("<{0}>", Utility.GetDescriptionFromEnumValue(ChargeCurveValue.Max))))
                    {
                        // IndexOf gives the first line with this exact text, and the block parse
                        // starts there.
                        int idx = data.IndexOf(line);
                        now_idx = idx;
                        if (Parse_ChargeCurve(ref m_AllLogs[fullName]._ChargeCurve, ref idx, data))
                        {
                            m_AllLogs[fullName]._ChargeCurve.exist = true;
                            m_AllLogs[fullName]._ChargeCurve.valid = true;
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    // Reaching the noise scan before any Max block ends the search with now_idx
                    // one line before it. exist is still false here, because it is set true only
                    // on the success return.
                    if (line.Contains("Noise_Frequency_Scan"))
                    {
                        if (!m_AllLogs[fullName]._ChargeCurve.exist)
                        {
                            now_idx = data.IndexOf(line) - 1;
                            return false;
                        }
                    }
                }
                else
                {
                    // Without the marker, the noise scan also ends the search, leaving the cursor
                    // for the noise-frequency scan that Parse_Data runs next.
                    if(line.Contains("Noise_Frequency_Scan"))
                    {
                        now_idx = data.IndexOf(line) - 1;
                        return false;
                    }
                }
            }
            // Running out of lines returns false and leaves now_idx unchanged.
            return false;
        }

        /// <summary>
        /// Loads a file into a list of lines. Only FileNotFoundException is caught: it is printed
        /// to the console and turned into false, with lines set to null. Other I/O errors, such as
        /// a missing directory or denied access, propagate to the caller.
        /// </summary>
        public bool ReadAllLines(string fileName, out List<string>lines)
        {
            try
            {
                string[] _lines = File.ReadAllLines(fileName);
                lines = new List<string>();
                lines = _lines.ToList();
                return true;
            }
            catch (System.IO.FileNotFoundException e)
            {
                Console.WriteLine(e.Message);
                lines = null;
                return false;
            }
        }
        #region Daemon_special_parse
        /// <summary>
        /// Fallback channel-size reader, used by Parse_Data when no "IC Channel" line exists. It
        /// needs the daemon banner line, then counts the columns of the first X header row and the
        /// first Y row. Returns false without touching the sizes when the banner is absent.
        /// </summary>
        public bool Parse_Daemon_Channel_Size(List<string>lines, ref int xSize, ref int ySize)
        {
            string _temp = lines.Find(x => x.Contains("WELROVIK LINUX DAEMON "));
            if (_temp == null)
                return false;
            // The header is matched as an exact substring, including the run of spaces after
            // "Normal".
            _temp = lines.Find(x => x.Contains("Normal        ,(X_000),"));
            List<string> _tmpLst = _temp.Trim().Split(',').ToList();
            if(_tmpLst.Count() == 0)
                return false;
            // Split counts both the label field and the empty field after a trailing comma. For
            // example, "Normal        ,(X_000),(X_001),(X_002)," splits into five fields and gives
            // xSize 3.
            xSize = _tmpLst.Count() - 2;
            // The Y size is taken the same way, from the first line containing ",(Y_000)".
            _temp = lines.Find(x => x.Contains(",(Y_000)"));
            _tmpLst = _temp.Trim().Split(',').ToList();
            if (_tmpLst.Count() == 0)
                return false;
            ySize = _tmpLst.Count() - 2;

            return true;
        }
        #endregion
        #region Parse flow
        /// <summary>
        /// Entry point for one log already loaded into m_AllLogs[fullName].content. Returns the
        /// entry's data_fmt_ok, which becomes true only when GetRawData succeeds. Every earlier
        /// exit returns false, and m_ErrMessage is set when the channel size or a required profile
        /// field is missing. Any exception thrown along the way, by the helpers or while parsing
        /// numbers and versions, is caught and also gives false.
        /// </summary>
        public bool Parse_Data(string fullName, string filename)
        {
            try
            {
                bool special_case = false;
                int now_idx = 0;
                
                // Flags are reset first, so a re-parse of the same entry starts from false;
                // isValidFile mirrors data_fmt_ok at the end.
                m_AllLogs[fullName].full_fn = fullName;
                m_AllLogs[fullName].fn = filename;
                m_AllLogs[fullName].data_fmt_ok = false;
                m_AllLogs[fullName].isValidFile = false;
                m_AllLogs[fullName].fileDelete = false;
                m_AllLogs[fullName].Pass_BeforeOutlier = false;

                List<string> log_lines = m_AllLogs[fullName].content.ToList();

                // Any line containing four commas in a row rejects the whole file before anything
                // else is read.
                if (log_lines.Any(l => l.Contains(",,,,")))
                {
                    return false;
                }

                // Lines containing "IC Channel" carry the X and Y sizes. Without any, the file is
                // treated as daemon output and the header block below is replaced with
                // placeholders.
                List<string> data = log_lines.FindAll(x => x.Contains("IC Channel"));
                if (data.Count == 0)
                {
                    if (!Parse_Daemon_Channel_Size(log_lines, ref m_AllLogs[fullName].iChannelX, ref m_AllLogs[fullName].iChannelY))
                        return m_AllLogs[fullName].data_fmt_ok;
                    special_case = true;
                }
                else
                {
                    int idx_X = 0;
                    int idx_X_E = 0;
                    int idy = 0;
                    foreach (string ln in data)
                    {
                        // Each matching line overwrites the sizes, so the last one wins. The X
                        // number must follow the colon directly. For ",X:40 Y:30," the text from
                        // the colon is ":40 Y:30,", its first space is at 3, and the substring of
                        // length 3 - 1 = 2 after the colon is "40".
                        idx_X = ln.IndexOf(",X:");
                        if (idx_X == -1)
                            break;
                        idx_X_E = (ln.Substring(idx_X + 2)).IndexOf(" ");
                        if (idx_X_E == -1)
                            break;
                        m_AllLogs[fullName].iChannelX = Convert.ToInt32(ln.Substring(idx_X + 3, idx_X_E - 1));
                        idy = ln.IndexOf("Y:");
                        if (idy == -1)
                            break;
                        // Y is everything after "Y:", trimmed and with commas removed, so "30,"
                        // becomes 30; any other trailing text makes Convert.ToInt32 throw.
                        m_AllLogs[fullName].iChannelY = Convert.ToInt32(ln.Substring(idy + 2).Trim().Replace(",", ""));
                    }
                    
                    // A break leaves one of the three indexes at -1, and this check reports that
                    // as a missing size.
                    if (idx_X == -1 || idx_X_E == -1 || idy == -1)
                    {
                        m_ErrMessage = "IC Channel size(X: Y:) is not found\r\n";
                        return m_AllLogs[fullName].data_fmt_ok;
                    }
                }
                string text = log_lines.Find(x => x.Contains("WelroVik C-TP Utility "));
                if (special_case)
                {
                    m_AllLogs[fullName].PFVer = "Undefined";
                    m_AllLogs[fullName].LogVer = "0.0.0.0";
                    m_AllLogs[fullName].ICType = "Undefined";
                }
                else
                {
                    #region Get Profile information
                    // ProFile_Path and ProFile_Version are required; the fields after them fall
                    // back to defaults when absent. Each lookup takes the first line that contains
                    // the key anywhere in its text.
                    text = log_lines.Find(x => x.Contains("ProFile_Path"));

                    if (text == null)
                    {
                        m_ErrMessage = "ProFile_Path is not found\r\n";
                        return m_AllLogs[fullName].data_fmt_ok;
                    }
                    else
                    {
                        // Everything after the first comma is treated as a path and reduced to its
                        // file name.
                        m_AllLogs[fullName].ini_fn = Path.GetFileName(text.Substring(text.IndexOf(",") + 1));
                    }

                    text = log_lines.Find(x => x.Contains("ProFile_Version"));
                    if (text == null)
                    {
                        m_ErrMessage = "ProFile_Version is not found\r\n";
                        return m_AllLogs[fullName].data_fmt_ok;
                    }
                    else
                    {
                        // Value pattern shared by the fields below: take the text after the first
                        // comma, trim trailing whitespace and remove the remaining commas.
                        // "ProFile_Version,1.2.3," gives "1.2.3".
                        m_AllLogs[fullName].PFVer = text.Substring(text.IndexOf(",") + 1).TrimEnd().Replace(",", "");
                    }

                    text = log_lines.Find(x => x.Contains("Report_Format_Version"));
                    if (text == null)
                    {
                        m_AllLogs[fullName].LogVer = "0.0.0.0";//give lowest version
                    }
                    else
                    {
                        m_AllLogs[fullName].LogVer = text.Substring(text.IndexOf(",") + 1).TrimEnd().Replace(",", "");
                    }

                    text = log_lines.Find(x => x.Contains("IC Type"));
                    
                    if (text == null)
                    {
                        m_AllLogs[fullName].ICType = "";
                    }
                    else
                    {
                        m_AllLogs[fullName].ICType = text.Substring(text.IndexOf(",") + 1).TrimEnd().Replace(",", "");
                    }

                    text = log_lines.Find(x => x.Contains("Interface"));

                    if (text == null)
                    {
                        m_AllLogs[fullName].Interface = "";
                    }
                    else
                    {
                        m_AllLogs[fullName].Interface = text.Substring(text.IndexOf(",") + 1).TrimEnd().Replace(",", "");
                    }

                    text = log_lines.Find(x => x.Contains("EDID"));

                    if (text == null)
                    {
                        m_AllLogs[fullName].EDID = "";
                    }
                    else
                    {
                        m_AllLogs[fullName].EDID = text.Substring(text.IndexOf(",") + 1).TrimEnd().Replace(",", "");
                    }

                    text = log_lines.Find(x => x.Contains("IC Sensor ID"));
                    if (text == null)
                    {
                        m_AllLogs[fullName].SensorID = "";
                    }
                    else
                    {
                        // The "0x" prefix is removed anywhere in the line before the value is cut
                        // out, so a hex ID is stored without it.
                        text = text.Replace("0x", "");
                        m_AllLogs[fullName].SensorID = text.Substring(text.IndexOf(",") + 1).TrimEnd().Replace(",", "");
                    }

                    text = log_lines.Find(x => x.Contains("FWID"));

                    if (text == null)
                    {
                        m_AllLogs[fullName].FWID = "";
                    }
                    else
                    {
                        text = text.Replace("0x", "");
                        m_AllLogs[fullName].FWID = text.Substring(text.IndexOf(",") + 1).TrimEnd().Replace(",", "");
                    }

                    text = log_lines.Find(x => x.Contains("PID"));

                    if (text == null)
                    {
                        // PID alone defaults to null rather than an empty string.
                        m_AllLogs[fullName].PID = null;
                    }
                    else
                    {
                        text = text.Replace("0x", "");
                        m_AllLogs[fullName].PID = text.Substring(text.IndexOf(",") + 1);
                        m_AllLogs[fullName].PID = m_AllLogs[fullName].PID.Replace (",", "").TrimEnd().Replace(",","");
                    }
                    #endregion
                    #region Charge curve info
                    // The return values of both scans are not used; only now_idx, passed by ref
                    // through both and then to GetRawData, carries forward.
                    Find_ChargeCurve(fullName, log_lines, ref now_idx);
                    #endregion
                    #region Noise frequency
                    Find_NFData(fullName, log_lines, ref now_idx);
                    #endregion
                }
                // get default hard code
                GetLog_Thr_Default(m_AllLogs[fullName]);
                // System.Version accepts two to four numeric parts. Anything else, such as an
                // empty LogVer, throws, and the catch below marks the file invalid.
                Version curr_version = new Version(m_AllLogs[fullName].LogVer.Trim());
                m_AllLogs[fullName].data_fmt_ok = GetRawData(fullName, curr_version, m_AllLogs[fullName].iChannelX, m_AllLogs[fullName].iChannelY, log_lines, now_idx);
                m_AllLogs[fullName].isValidFile = m_AllLogs[fullName].data_fmt_ok;
            }
            catch (Exception)
            {
                // Any failure leaves the entry marked as not valid; the exception itself is
                // discarded.
                m_AllLogs[fullName].data_fmt_ok = false;
                m_AllLogs[fullName].isValidFile = m_AllLogs[fullName].data_fmt_ok;
            }
            return m_AllLogs[fullName].data_fmt_ok;
           
        }
        #endregion

        #region Get Raw data
        /// <summary>
        /// Reads one TX average-delta row, a line containing "D_" anywhere, and appends its single
        /// value to temp. i_Ych, owned by the caller, counts rows across calls. When it reaches
        /// real_y, the block is complete: now_idx moves past it, the counter resets and true is
        /// returned. Any other line, or a row with an empty value, returns false without counting.
        /// </summary>
        private bool GetMicroTXAvgDelta(string line, ref int i_Ych, int real_y, ref int now_idx, List<string> data, ref List<List<double>> temp)
        {
            bool bRet = false;
            // Spaces are removed from line for parsing; the stored text is kept for the later
            // IndexOf lookup.
            string raw_line = line;
            line = line.Trim().Replace(" ", "");
            int d_v = line.IndexOf("D_");
            if (d_v != -1)
            {
                string[] _tmpS = line.Split(',');
                if (_tmpS.Length > 1)
                {
                    List<double> _pTmp = new List<double>();
                    if (_tmpS[1].Trim() != "")
                    {
                        // Only the second field is read. An asterisk is stripped, and a
                        // non-integer value makes Convert.ToInt32 throw to the caller.
                        _pTmp.Add((double)Convert.ToInt32(_tmpS[1].Trim().Replace("*", "")));
                    }
                    if (_pTmp.Count != 0)
                    {
                        temp.Add(_pTmp);
                        i_Ych += 1;
                        if (i_Ych == real_y)
                        {
                            // The cursor goes one past the first line with this text. When that
                            // copy lies at or before the cursor, the cursor is set real_y + 1
                            // lines past it instead: with idx 10, now_idx 12 and real_y 3, now_idx
                            // becomes 14.
                            int idx = data.IndexOf(raw_line) + 1;
                            if (idx <= now_idx)
                            {
                                now_idx = idx + real_y + 1;
                            }
                            else
                            {
                                now_idx = idx;
                            }
                            i_Ych = 0;//reset y channel
                            bRet = true;
                        }
                        return bRet;
                    }
                }
            }
            return bRet;
        }

        /// <summary>
        /// Reads one data row (a line containing "Y_") of real_x columns into temp. When real_x
        /// equals x_cnt + 1, which Judgy_Index_Action sets for tables with an Average column, the
        /// last column goes to avg_temp instead. Row counting and cursor movement follow
        /// GetMicroTXAvgDelta. Returns true when the block is complete or the row holds no values,
        /// false otherwise.
        /// </summary>
        private bool GetData_withAvg(string line,  int real_x, int x_cnt, int real_y, ref int now_idx, ref int i_Ych, List<string> data, ref List<List<double>>temp, ref List<List<double>> avg_temp)
        {
            int _tmpIdx = line.Trim().Replace(" ", "").IndexOf("Y_");
            if (_tmpIdx != -1)
            {
                // The line text is split as it is. The last field is read only when real_x
                // covers it.
                string[] _tmpS = line.Split(',');
                if (_tmpS.Length > 1)
                {
                    List<double> _pTmp = new List<double>();
                    List<double> _avg = new List<double>();
                    // Field 0 is the row label, so column i is field i + 1, and a row with fewer
                    // than real_x + 1 fields throws IndexOutOfRangeException. With x_cnt 4 and
                    // real_x 5, fields 1 to 4 go into temp and field 5 into avg_temp. Empty fields
                    // are skipped.
                    for (int i = 0; i < real_x; i++)
                    {
                        if (_tmpS[i + 1].Trim() != "")
                        {
                            //data from xsize to xpadsize
                            if (i + 1 == real_x && real_x == (x_cnt + 1))
                            {
                                _avg.Add((double)Convert.ToInt32(_tmpS[i + 1].Trim().Replace("*", "")));
                            }
                            else
                            {
                                _pTmp.Add((double)Convert.ToInt32(_tmpS[i + 1].Trim().Replace("*", "")));
                            }
                        }
                    }
                    if (_pTmp.Count != 0)
                    {
                        temp.Add(_pTmp);
                        if (_avg.Count != 0)
                        {
                            avg_temp.Add(_avg);
                        }                        
                        i_Ych += 1;
                        if (i_Ych == real_y)
                        {
                            // This is the same cursor rule as in GetMicroTXAvgDelta: one past the
                            // first copy of this line, or real_y + 1 further when that copy is not
                            // beyond now_idx.
                            int idx = data.IndexOf(line) + 1;
                            if (idx <= now_idx)
                            {
                                now_idx = idx + real_y + 1;
                            }
                            else
                            {
                                now_idx = idx;
                            }
                            i_Ych = 0;//reset y channel
                            return true;
                        }
                    }
                    else
                    {
                        // A Y_ row with every field empty ends the block early, without counting a
                        // row or moving now_idx.
                        return true;
                    }
                }                
            }
            return false;
        }

        /// <summary>
        /// Reads one plain data row into temp and counts it in the caller's i_Ych. Returns true to
        /// stop reading the block: either real_y rows have been read (valid true) or a value failed
        /// to parse (valid false). Returns false with valid true when the line is not a data row or
        /// the block is not yet complete.
        /// </summary>
        private bool GetCommonData(string line, int real_x, int real_y, ref int i_Ych, ref int now_idx, List<string> data, ref List<List<double>> temp, ref bool valid)
        {
            try
            {
                string[] _tmpS = line.Split(',');
                // Only the first field is tested for "Y_", whereas GetData_withAvg searches the
                // whole line.
                if (_tmpS[0].IndexOf("Y_") != -1 && _tmpS.Length > 1)
                {//normal data
                    List<double> _pTmp = new List<double>();
                    for (int i = 0; i < real_x; i++)
                    {
                        if (_tmpS[i + 1].Trim() != "")
                        {
                            //data from xsize to xpadsize
                            _tmpS[i + 1] = _tmpS[i + 1].Trim().Replace("*", "");
                            _tmpS[i + 1] = _tmpS[i + 1].Trim().Replace("#", "");
                            _pTmp.Add(Convert.ToDouble(_tmpS[i + 1]));
                        }
                    }
                    if (_pTmp.Count != 0)
                    {
                        temp.Add(_pTmp);
                        i_Ych += 1;
                        if (i_Ych == real_y)
                        {
                            // The search for this line starts after the cursor, so an earlier copy
                            // is not found; if no copy lies beyond it, now_idx becomes -1.
                            now_idx = data.IndexOf(line, now_idx + 1);
                            i_Ych = 0;//reset y channel
                            valid = true;
                            return true;
                        }
                    }                    
                }
            }
            catch (Exception e)
            {
                // Parse errors are printed only outside UI mode; either way, the row ends the
                // block as invalid.
                if (!GBV.m_run_ui)
                {
                    Console.WriteLine("Error: {0} - {1}", line, e.Message);
                }
                valid = false;
                return true;
            }
            valid = true;
            return false;
        }

        /// <summary>
        /// Walks lines from the first copy of line, matching each row label against the Short_Test
        /// entries in GBV.m_TestItemName, and stores the first row found for each item in
        /// RawData_Set. Lines without a comma are skipped until an empty line, which ends the
        /// section with goto_nextSection. A matched label whose fields hold no values ends with
        /// getdata_error and bDataExist false. now_idx is left at the line where the walk stopped.
        /// </summary>
        private Enum_Parse_Short_Ret GetShortData(string fullName, 
            string line, 
            int xsize, 
            int ysize, 
            ref int now_idx, 
            List<string> data, ref bool bDataExist)
        {
            Enum_Parse_Short_Ret parse_ret = Enum_Parse_Short_Ret.getdata_error;
            string curr_line = line;
            int loop_i = 0;
            now_idx = data.IndexOf(line);
            List<double> rawdata;
            while (true)
            {
                string[] _tmpS = curr_line.Split(',');
                if (_tmpS.Length > 1)
                {
                    int idx = -1;
                    _tmpS[0] = _tmpS[0].Trim().Replace(" ", "");
                    // Empty labels are skipped before the lookup, because IndexOf("") returns 0
                    // and would match the first Short_Test entry for every such line.
                    if (_tmpS[0] == "")
                    {
                        curr_line = data[++now_idx];
                        continue;
                    }
                    foreach (key_info t_kinfo in GBV.m_TestItemName[Enum_Section.Short_Test])
                    {
                        // A label matches when it appears anywhere inside an entry's log_key_name;
                        // the first entry in list order wins.
                        if (t_kinfo.log_key_name.IndexOf(_tmpS[0]) != -1)
                        {
                            idx = GBV.m_TestItemName[Enum_Section.Short_Test].IndexOf(t_kinfo);
                            break;
                        }
                    }
                    if (idx != -1)
                    {//data section
                        rawdata = new List<double>();
                        rawdata.Clear();
                        // The first three Short_Test entries have xsize columns, the rest ysize.
                        if (idx < 3)
                            loop_i = xsize;
                        else
                            loop_i = ysize;

                        for (int idx_x = 0; idx_x < loop_i; idx_x++)
                        {
                            if (_tmpS[idx_x + 1].Trim() != "")
                                rawdata.Add(Convert.ToInt32(_tmpS[idx_x + 1].Trim().Replace("*", "")));
                        }
                        if (rawdata.Count != 0)
                        {
                            // The list position is cast directly to Enum_KeyName, so the
                            // Short_Test entries must be in the same order as those enum values.
                            // Only the first row per item is stored; later rows with the same
                            // label are read but dropped.
                            if (m_AllLogs[fullName].RawData_Set[(Enum_KeyName)idx].Count == 0)
                            {
                                m_AllLogs[fullName].RawData_Set[(Enum_KeyName)idx].Add(rawdata);
                            }
                            curr_line = data[++now_idx];
                            bDataExist = true;
                            parse_ret = Enum_Parse_Short_Ret.goto_nextSection;
                        }
                        else
                        {
                            bDataExist = false;
                            parse_ret = Enum_Parse_Short_Ret.getdata_error;
                            break;
                        }                        
                    }
                    else
                    {
                        curr_line = data[++now_idx];
                    }
                }
                else
                {
                    // Split returns one empty field for an empty line, so this branch is where the
                    // blank line that closes the section is detected.
                    if (curr_line == "")
                    {
                        parse_ret = Enum_Parse_Short_Ret.goto_nextSection;
                        break;
                    }
                    curr_line = data[++now_idx];
                    continue;
                }
            }
            return parse_ret;
        }
        #endregion

        /// <summary>
        /// Checks whether line is the column header for the item in element, and sets step to
        /// Goto_ShortRawData or Goto_RawData when it is. Returns true when the caller should stop
        /// waiting for this item: on a Uniformity header that names a different item, or on any
        /// line starting with "[", which sets step to ToGetSeciton. Returns false otherwise,
        /// including after a header match.
        /// </summary>
        private bool Judgy_Index_Action(key_info element, string line, ref Enum_ParseStatus step, int x_cnt, ref int real_x)
        {
            switch (element.key_idx)
            {
                case Enum_KeyName.Short_XSLK:
                case Enum_KeyName.Short_XLK:
                case Enum_KeyName.Short_XDiff:
                    if (line.Trim().Replace(" ", "").Contains("Normal,(X"))
                    {
                        step = Enum_ParseStatus.Goto_ShortRawData;
                    }
                    break;
                case Enum_KeyName.Short_YSLK:
                case Enum_KeyName.Short_YLK:
                case Enum_KeyName.Short_YDiff:
                    if (line.Trim().Replace(" ", "").Contains(",(Y_"))
                    {
                        step = Enum_ParseStatus.Goto_ShortRawData;
                    }
                    break;
                case Enum_KeyName.Uniformity_RawDataMax:
                case Enum_KeyName.Uniformity_RawDataMin:
                case Enum_KeyName.Uniformity_Win1:
                case Enum_KeyName.Uniformity_Win2:
                case Enum_KeyName.Uniformity_TxDiff:
                case Enum_KeyName.Uniformity_RxDiff:
                    // For the Uniformity items, a ",(X_" header without "Key" starts some item's
                    // table; only the one naming element.log_key_name is taken.
                    if (line.Trim().Replace(" ", "").Contains(",(X_") && !line.Trim().Replace(" ", "").Contains("Key"))
                    {
                        if (line.Trim().Replace(" ", "").Contains(element.log_key_name))
                        {
                            step = Enum_ParseStatus.Goto_RawData;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    break;
                case Enum_KeyName.MicroOpen_RXDelta:
                    if (line.Trim().Replace(" ", "").Contains("RX_Delta,(D_"))
                    {
                        step = Enum_ParseStatus.Goto_RawData;
                    }
                    break;
                case Enum_KeyName.MicroOpen_TXAvgDelta:
                    if (line.Trim().Replace(" ", "").Contains("TX_Avg_Delta,(Avg_D)"))
                    {
                        step = Enum_ParseStatus.Goto_RawData;
                    }
                    break;
                case Enum_KeyName.Open_Normal:
                case Enum_KeyName.P2P:
                    if (line.Trim().Replace(" ", "").Contains("Normal,(X"))
                    {
                        if (line.Trim().Replace(" ", "").Contains("Average"))
                        {
                            // An Average column adds one to the row width, which GetData_withAvg
                            // recognises by real_x == x_cnt + 1.
                            real_x = x_cnt + 1;
                        }
                        step = Enum_ParseStatus.Goto_RawData;
                    }
                    break;
                default:
                    break;
            }
            // This runs after every case, so a section header overrides any step chosen above.
            if (line.Trim().Replace(" ", "").IndexOf("[") == 0)
            {
                step = Enum_ParseStatus.ToGetSeciton;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads log threshold specs from now_idx into GBV.m_Log_Thr.frame_spec. An item header
        /// line (its enum description followed by a comma, without "Key") sizes and creates the
        /// item's spec list through GBV.judgy_testItem_size and GenLogThrSpecList. The pattern rows
        /// that follow then overwrite dmax node by node, and a Frame_Count line switches to reading
        /// single-value threshold lines. Returns true at End_Testing_Time, after a threshold run,
        /// or after a table followed by two empty lines. Returns false on a row that breaks the
        /// layout, on too many values, or at the end of the list.
        /// </summary>
        public bool GetLogSpec(List<string> data, int x, int y, ref int now_idx)
        {
            int temp_cnt = 0;
            int real_x = 0;
            int real_y = 0;
            Enum_KeyName tKNam = Enum_KeyName.Uniformity_RawDataMax;
            string t_pat = "";
            bool _pat_find = false;
            foreach (string line in data.GetRange(now_idx, data.Count - now_idx))
            {
                _pat_find = false;
                // Each enum value's description plus a comma is tried as a line prefix; the first
                // match in enum order is taken.
                foreach (Enum_KeyName a in Enum.GetValues(typeof(Enum_KeyName)))
                {
                    string m = line.Trim().Replace(" ", "");
                    if (m.IndexOf(Utility.GetDescriptionFromEnumValue(a) + ",") == 0
                        && !m.Contains("Key"))
                    {
                        tKNam = a;

                        GBV.judgy_testItem_size(tKNam, x, y, ref real_x, ref real_y);

                        // Values passed when a table header is seen: 4500 and 500 for the raw-data
                        // max and min tables, 50 and -1 for the rest.
                        if (a == Enum_KeyName.Uniformity_RawDataMax || a == Enum_KeyName.Uniformity_RawDataMin)
                        {
                            GenLogThrSpecList(tKNam, real_x, real_y, 4500, 500);
                        }
                        else
                        {
                            GenLogThrSpecList(tKNam, real_x, real_y, 50, -1);
                        }
                        // t_pat is the marker that the following data rows must carry in their
                        // first field: "D_" for TX average delta, "Y_" for the others.
                        if (a == Enum_KeyName.MicroOpen_TXAvgDelta)
                        {
                            t_pat = "D_";
                        }
                        else
                        {
                            t_pat = "Y_";//raw data
                        }
                        _pat_find = true;
                        break;
                    }
                    else if (m.Contains("Key"))
                    {
                        // A line with "Key" clears the pattern, so the rows below it are not read
                        // as spec values until the next item header.
                        t_pat = "";
                    }
                }
                if (!_pat_find)//find number
                {
                    // Frame_Count, with or without the underscore, starts the threshold block.
                    if (line.Trim().Replace(" ", "").Contains("Frame_Count,") || line.Trim().Replace(" ", "").Contains("FrameCount,")) //first can get max
                    {
                        int win1_find = 0;
                        bool multi_set = false;
                        // This inner scan restarts at now_idx, not at the current line, so
                        // threshold lines anywhere from the cursor on are seen.
                        foreach (string str in data.GetRange(now_idx, data.Count - now_idx))
                        {
                            string[] _tmpS = str.Trim().Replace(" ", "").Split(',');
                            // Threshold lines are compared on their whole first field, after
                            // spaces are removed; the value is the second field, read as an
                            // integer.
                            if (_tmpS[0] == "Uniformity_RawData_Max_Threshold")
                            {
                                tKNam = Enum_KeyName.Uniformity_RawDataMax;
                                win1_find = Convert.ToInt32(_tmpS[1]);
                                multi_set = true;
                            }
                            else if (_tmpS[0] == "Uniformity_RawData_Min_Threshold")
                            {
                                tKNam = Enum_KeyName.Uniformity_RawDataMin;
                                GBV.judgy_testItem_size(tKNam, x, y, ref real_x, ref real_y);
                                // The value saved from the earlier Max line is paired with this
                                // min in one call for the RawDataMax key; if no Max line came
                                // first, win1_find is still 0.
                                GenLogThrSpecList(Enum_KeyName.Uniformity_RawDataMax, real_x, real_y, win1_find, Convert.ToInt32(_tmpS[1]));
                                multi_set = true;
                            }
                            else if (_tmpS[0] == "Uniformity_Win1_Max_Threshold")
                            {
                                tKNam = Enum_KeyName.Uniformity_Win1;
                                GBV.judgy_testItem_size(tKNam, x, y, ref real_x, ref real_y);
                                GenLogThrSpecList(Enum_KeyName.Uniformity_Win1, real_x, real_y, Convert.ToInt32(_tmpS[1]), -1);
                                multi_set = true;
                            }
                            else if (_tmpS[0] == "Uniformity_Win2_Max_Threshold")
                            {
                                tKNam = Enum_KeyName.Uniformity_Win2;
                                GBV.judgy_testItem_size(tKNam, x, y, ref real_x, ref real_y);
                                GenLogThrSpecList(Enum_KeyName.Uniformity_Win2, real_x, real_y, Convert.ToInt32(_tmpS[1]), -1);
                                multi_set = true;
                            }
                            else if (_tmpS[0] == "TX_Avg_Delta_Threshold")
                            {
                                tKNam = Enum_KeyName.MicroOpen_TXAvgDelta;
                                GBV.judgy_testItem_size(tKNam, x, y, ref real_x, ref real_y);
                                GenLogThrSpecList(Enum_KeyName.MicroOpen_TXAvgDelta, real_x, real_y, Convert.ToInt32(_tmpS[1]), -1);
                                multi_set = true;
                            }
                            else if (_tmpS[0] == "RX_Delta_Threshold")
                            {
                                tKNam = Enum_KeyName.MicroOpen_RXDelta;
                                GBV.judgy_testItem_size(tKNam, x, y, ref real_x, ref real_y);
                                GenLogThrSpecList(Enum_KeyName.MicroOpen_RXDelta, real_x, real_y, Convert.ToInt32(_tmpS[1]), -1);
                                multi_set = true;
                            }
                            else if (_tmpS.Count() > 3)
                            {
                                // Once at least one threshold has been read, a line with more than
                                // three fields ends the block, and the cursor moves to the next
                                // copy of that line after now_idx. Before any threshold, such
                                // lines are passed over.
                                if (multi_set)
                                {
                                    now_idx = data.IndexOf(str, now_idx + 1);
                                    return true;
                                }                                
                                continue;
                            }
                        }
                    }
                    else if (line.Contains("End_Testing_Time"))
                    {
                        // End_Testing_Time ends the scan as a success.
                        return true;
                    }
                    else if (line != "" && t_pat != "")
                    {
                        // This is a data row for the current item. Column i of row temp_cnt goes
                        // to node temp_cnt * real_x + i, so with real_x 4 the second column of the
                        // third row is node 2 * 4 + 1 = 9. Empty fields are skipped, leaving that
                        // node's dmax unchanged.
                        string[] _tmpS = line.Split(',');
                        if (_tmpS[0].IndexOf(t_pat) != -1)
                        {
                            if (_tmpS.Length > 1)
                            {
                                for (int i = 0; i < real_x; i++)
                                {
                                    if (_tmpS[i + 1].Trim().Replace(" ", "") != "")
                                    {
                                        // An index beyond the list built by GenLogThrSpecList ends
                                        // the scan with false instead of throwing.
                                        if (temp_cnt * real_x + i >= GBV.m_Log_Thr.frame_spec[tKNam].Count())
                                        {
                                           return false;
                                        }
                                        GBV.m_Log_Thr.frame_spec[tKNam][temp_cnt * real_x + i].dmax = Convert.ToDouble(_tmpS[i + 1].Trim().Replace(" ", ""));                                        
                                    }
                                }                                
                                temp_cnt += 1;
                                // After real_y rows, the row counter resets for a possible next
                                // table.
                                if (temp_cnt == real_y)
                                {
                                    temp_cnt = 0;
                                    int idx = data.IndexOf(line, now_idx);
                                    // Two empty lines after the last row end the scan with now_idx
                                    // on that row; otherwise scanning goes on to the next item
                                    // header. IndexOf searches from now_idx, which still holds the
                                    // start position during this scan.
                                    if (data[idx + 1] == "" && data[idx + 2] == "")
                                    {
                                        now_idx = idx;
                                        return true;
                                    }                                        
                                }
                            }
                            else
                                return false;                            
                        }
                        else
                            return false;
                    }
                }
            }
            // Running past the last line without meeting any end condition returns false.
            return false;
        }
    }
}
